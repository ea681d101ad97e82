/*
 * Checks that WriteLog appends rather than overwrites. Two writes of one unique message must leave
 * two matching lines in the day's yyyyMMdd.txt under the 日志 folder of the start folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelviRa.Logger;
using Xunit;

namespace SelviRaTests
{
    public class LogHelperTests
    {
        [Fact]
        public void WriteLog_appends_a_line_to_the_days_file_under_the_start_folder()
        {
            string file = Path.Combine(Application.StartupPath, "日志", DateTime.Now.ToString("yyyyMMdd") + ".txt");
            string message = "log test " + Guid.NewGuid();

            LogHelper.WriteLog(message);
            LogHelper.WriteLog(message);

            Assert.Equal(2, Array.FindAll(File.ReadAllLines(file), line => line.Contains(message)).Length);
        }
    }
}
