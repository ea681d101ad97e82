// STAND-IN, not the real provider or server. It replaces the Sybase-dialect database server and
// its ADO.NET provider "System.Data.SybaseClient", which cannot be had on these machines, so
// that DbSchemaReader (the reader for DbType Mssql) runs its own SQL unchanged. The SQL is handed
// to SQLite through Mono.Data.Sqlite from Debian's Mono.
// - Connection string (as DBUtiity.Initialize builds it): "Data Source" is a folder (the server),
//   "Initial Catalog" a database, the SQLite file FOLDER/DATABASE.db. A missing folder or file
//   fails to open; with no catalog the connection holds an empty in-memory database.
// - Sign-in is not rebuilt: User ID and password are not checked.
// - The catalog is made at each open as TEMP views over sqlite_master and pragma_table_info.
//   An object's id is its name, so OBJECT_ID(name) gives the name back; a primary key is an
//   index named after its table.
// - ISNULL( is rewritten to IFNULL( before SQLite sees a query; nothing else is rewritten.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SybaseStandIn
{
    /// <summary>The provider factory that DbProviderFactories hands out for "System.Data.SybaseClient".</summary>
    public sealed class SybaseStandInFactory : DbProviderFactory
    {
        public static readonly SybaseStandInFactory Instance = new SybaseStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new SybaseStandInConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new SybaseStandInDataAdapter();
        }
    }

    /// <summary>A connection to one database file of a server folder.</summary>
    public sealed class SybaseStandInConnection : DbConnection
    {
        private const string CatalogSql =
            "CREATE TEMP VIEW sysobjects AS SELECT name AS id, name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type " +
            "FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\';" +
            "CREATE TEMP VIEW syscolumns AS SELECT o.id AS id, c.name AS name, c.cid + 1 AS colid, c.type AS usertype, c.type AS type, " +
            "CASE WHEN instr(c.type, '(') > 0 THEN CAST(substr(c.type, instr(c.type, '(') + 1) AS INTEGER) END AS length, 0 AS cdefault " +
            "FROM sysobjects o JOIN pragma_table_info(o.name) c;" +
            "CREATE TEMP VIEW systypes AS SELECT DISTINCT usertype, system_type_name(usertype) AS name FROM syscolumns;" +
            "CREATE TEMP VIEW syscomments AS SELECT name AS id, sql AS text FROM main.sqlite_master WHERE sql IS NOT NULL;" +
            "CREATE TEMP VIEW sysindexkey AS SELECT o.name AS name, o.id AS table_id, c.cid + 1 AS column_id, c.pk AS key_number " +
            "FROM sysobjects o JOIN pragma_table_info(o.name) c WHERE o.type = 'U' AND c.pk > 0;" +
            "CREATE TEMP VIEW sysindexes AS SELECT name, table_id, count(*) AS key_cnt FROM sysindexkey GROUP BY name, table_id;" +
            "CREATE TEMP VIEW systableind AS SELECT name, table_id FROM sysindexes;";

        private string m_connectionString;
        private string m_folder;
        private string m_database;
        private SqliteConnection m_connection;

        static SybaseStandInConnection()
        {
            SqliteFunction.RegisterFunction(typeof(ObjectIdFunction));
            SqliteFunction.RegisterFunction(typeof(SystemTypeNameFunction));
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        public override string Database { get { return m_database; } }

        public override string DataSource { get { return m_folder; } }

        public override string ServerVersion { get { return m_connection.ServerVersion; } }

        public override ConnectionState State
        {
            get { return m_connection == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public override void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = m_connectionString;
            m_folder = Value(builder, "Data Source");
            m_database = Value(builder, "Initial Catalog");
            if (!Directory.Exists(m_folder))
                throw new DirectoryNotFoundException("Server not found: " + m_folder);

            string file = ":memory:";
            if (m_database.Length > 0)
            {
                file = Path.Combine(m_folder, m_database + ".db");
                if (!File.Exists(file))
                    throw new FileNotFoundException("Database not found: " + m_database, file);
            }

            m_connection = new SqliteConnection("Data Source=" + file);
            m_connection.Open();
            using (SqliteCommand command = m_connection.CreateCommand())
            {
                command.CommandText = CatalogSql;
                command.ExecuteNonQuery();
            }
        }

        private static string Value(DbConnectionStringBuilder builder, string key)
        {
            object value;
            return builder.TryGetValue(key, out value) ? value.ToString() : "";
        }

        public override void Close()
        {
            if (m_connection != null)
                m_connection.Dispose();
            m_connection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        /// <summary>"Databases": one row per database file in the server folder.</summary>
        public override DataTable GetSchema(string collectionName)
        {
            if (collectionName != "Databases")
                throw new NotSupportedException("Schema collection not served: " + collectionName);
            DataTable table = new DataTable(collectionName);
            table.Columns.Add("CATALOG_NAME", typeof(string));
            table.Columns.Add("DESCRIPTION", typeof(string));
            table.Columns.Add("database_name", typeof(string));
            string[] files = Directory.GetFiles(m_folder, "*.db");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string name = Path.GetFileNameWithoutExtension(file);
                table.Rows.Add(name, "", name);
            }
            return table;
        }

        protected override DbCommand CreateDbCommand()
        {
            return m_connection.CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return m_connection.BeginTransaction(isolationLevel);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Hands a query to SQLite, its ISNULL( calls rewritten to IFNULL(.</summary>
    public sealed class SybaseStandInDataAdapter : DbDataAdapter
    {
        public override int Fill(DataSet dataSet)
        {
            SelectCommand.CommandText = SelectCommand.CommandText.Replace("ISNULL(", "IFNULL(");
            return base.Fill(dataSet);
        }
    }

    /// <summary>OBJECT_ID(name): an object's id, which here is its name.</summary>
    [SqliteFunction(Name = "OBJECT_ID", Arguments = 1, FuncType = FunctionType.Scalar)]
    public sealed class ObjectIdFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0];
        }
    }

    /// <summary>system_type_name(type): a declared type in lower case without its size.</summary>
    [SqliteFunction(Name = "system_type_name", Arguments = 1, FuncType = FunctionType.Scalar)]
    public sealed class SystemTypeNameFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            string type = args[0] as string;
            if (type == null)
                return null;
            int size = type.IndexOf('(');
            return (size < 0 ? type : type.Substring(0, size)).Trim().ToLowerInvariant();
        }
    }
}
