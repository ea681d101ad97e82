/*
 * A throwaway server for tests. A unique folder under the temp path is created on construction and
 * deleted with everything in it on Dispose. CreateDatabase adds a database file and runs SQL in it
 * through the provider factory for "System.Data.SybaseClient". Connect points the static DBEntity
 * settings at the folder as a caller would and returns the reader.
 */
using System;
using System.Data.Common;
using System.IO;
using SelviRa.DBUtility;

namespace SelviRaTests
{
    /// <summary>A server folder on the stand-in provider, deleted at the end of a test.</summary>
    public sealed class StandInServer : IDisposable
    {
        /// <summary>
        /// Schema most tests use: Customer with key Id and three other columns, Orders with key
        /// OrderId and two others.
        /// </summary>
        public const string Shop =
            "CREATE TABLE Customer (Id int PRIMARY KEY, Name varchar(40), Joined datetime, Balance money);" +
            "CREATE TABLE Orders (OrderId int PRIMARY KEY, CustomerId int, Amount money);";

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));

        public StandInServer()
        {
            Directory.CreateDirectory(Folder);
        }

        public void CreateDatabase(string database, string sql)
        {
            // An empty file must exist first, because opening a database whose file is missing
            // fails.
            File.WriteAllBytes(Path.Combine(Folder, database + ".db"), new byte[0]);
            using (DbConnection con = DbProviderFactories.GetFactory("System.Data.SybaseClient").CreateConnection())
            {
                con.ConnectionString = "Data Source=" + Folder + ";Initial Catalog=" + database;
                con.Open();
                // The whole multi-statement text runs in one ExecuteNonQuery, so Shop creates both
                // tables at once.
                DbCommand command = con.CreateCommand();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Signs in to the folder as a caller does and returns the reader.</summary>
        public DBPersistent Connect(string database)
        {
            // DBEntity is static and shared, so each call overwrites settings left by earlier
            // tests in the same process. A null database leaves the connection with no catalog.
            DBEntity.CurrentDbType = DbType.Mssql.ToString();
            DBEntity.Server = Folder;
            DBEntity.CurrentDB = database;
            DBEntity.Uid = "sa";
            DBEntity.Password = "secret";
            DBUtiity.Instance.Initialize();
            return DBFactory.Instance.GetPersistent();
        }

        public void Dispose()
        {
            // The recursive delete removes every database file along with the folder.
            Directory.Delete(Folder, true);
        }
    }
}
