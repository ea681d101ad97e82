/*
 * Tests the reader that DBFactory returns for the Mssql type against temporary server folders made
 * by StandInServer. They cover connecting, listing databases, tables, columns and keys, and how a
 * failing query is reported. The reader takes its settings from the static DBEntity fields, so
 * each test calls Connect first to set them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelviRa.DBUtility;
using Xunit;

namespace SelviRaTests
{
    public class DbSchemaReaderTests
    {
        /// <summary>
        /// Reads one named column from every row as strings, in row order, so an assertion can
        /// compare the whole list at once.
        /// </summary>
        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(row => row[name].ToString()).ToArray();
        }

        [Fact]
        public void IsConnected_opens_the_server_and_fails_for_a_missing_one()
        {
            using (StandInServer server = new StandInServer())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                Assert.True(server.Connect("shop").IsConnected);
                // A database with no file fails to open, and IsConnected reports false instead of
                // throwing.
                Assert.False(server.Connect("nosuch").IsConnected);

                // Only Server changes here; the other DBEntity fields keep the values from the
                // last Connect.
                DBEntity.Server = Path.Combine(server.Folder, "missing");
                DBUtiity.Instance.Initialize();
                Assert.False(DBFactory.Instance.GetPersistent().IsConnected);
            }
        }

        [Fact]
        public void Reader_lists_databases_tables_columns_and_keys()
        {
            using (StandInServer server = new StandInServer())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                server.CreateDatabase("archive", "CREATE TABLE Note (Id int PRIMARY KEY)");
                // With a null database the connection holds no catalog, yet the databases can
                // still be listed from the folder.
                DBPersistent reader = server.Connect(null);

                DataTable databases = reader.GetDbList();
                // Databases come in ordinal order of their file names. CATALOG_NAME, which the
                // provider returns, is not in the reader's table.
                Assert.Equal(new[] { "archive", "shop" }, Column(databases, "database_name"));
                Assert.False(databases.Columns.Contains("CATALOG_NAME"));

                Assert.Equal(new[] { "Customer", "Orders" }, Column(reader.GetTableList("shop"), "TABLE_NAME"));
                // GetTableList also makes the named database the current one in
                // DBEntity.CurrentDB.
                Assert.Equal("shop", DBEntity.CurrentDB);

                DataTable columns = reader.GetCloumnList("Customer");
                Assert.Equal(new[] { "Id", "Name", "Joined", "Balance" }, Column(columns, "COLUMN_NAME"));
                // Types are listed without size, so Name, declared varchar(40), shows as varchar.
                Assert.Equal(new[] { "int", "varchar", "datetime", "money" }, Column(columns, "COLUMN_TYPE"));
                Assert.Equal(new[] { "PRIMARY KEY", "N/A", "N/A", "N/A" }, Column(columns, "CONSTRAINT_TYPE"));

                Assert.Equal(new[] { "OrderId" }, Column(reader.GetKeys("Orders"), "COLUMN_NAME"));
                // An unknown table gives an empty table rather than null.
                Assert.Empty(reader.GetCloumnList("Missing").Rows);
            }
        }

        [Fact]
        public void A_failing_query_comes_back_null_and_is_logged()
        {
            using (StandInServer server = new StandInServer())
            {
                server.CreateDatabase("shop", StandInServer.Shop);
                // A unique table name lets the log check find this run's entry among others
                // written the same day.
                string table = "Missing" + Guid.NewGuid().ToString("N");

                // GetRecord returns null on a failed query instead of throwing, and writes the
                // error to the day's log.
                Assert.Null(server.Connect("shop").GetRecord("SELECT * FROM " + table));

                // The log file is named yyyyMMdd.txt and sits under the 日志 folder of the
                // application's start folder.
                string log = Path.Combine(Application.StartupPath, "日志", DateTime.Now.ToString("yyyyMMdd") + ".txt");
                Assert.Contains(table, File.ReadAllText(log));
            }
        }
    }
}
