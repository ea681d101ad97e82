/*
 * Appends timestamped messages to a per-day text file in a folder under the application's startup
 * directory. WriteLog makes sure the folder exists, names the file from the current local date,
 * opens it for appending and writes one line built by BuildMessage from a title, the current time
 * and the message.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SelviRa.Logger
{
    /// <summary>
    /// 日志管理类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// 错误日志生成目录
        /// </summary>
        static string logPath = Application.StartupPath + "\\日志";

        /// <summary>
        /// 写错误日志
        /// </summary>
        public static void WriteLog(string strErrorMsg)
        {
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            // The eight-digit date means all calls on one calendar day share a file, and a new
            // file starts after midnight.
            string fileName = logPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";//文件名            

            // Append mode adds to an existing file and creates it when absent.
            StreamWriter sw = new StreamWriter(fileName, true);
            try
            {
                sw.WriteLine(BuildMessage(""/*错误*/, strErrorMsg));
                sw.Close();
                sw.Dispose();
            }
            finally
            {
                // Runs even if WriteLine throws, so the file handle is released on failure too.
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// 生成错误日志信息
        /// </summary>
        /// <param name="title">错误</param>
        /// <param name="message">错误信息</param>
        /// <returns></returns>
        private static string BuildMessage(string title, string message)
        {
            string separator = "";

            string text = "";
            text += title + separator;
            // Read separately from the file-name date, so a call near midnight can record a time
            // from the next day.
            text += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + separator;
            text += message + separator;
            text += "";
            return text;
        }
    }
}
