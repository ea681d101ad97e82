/*
 * Holds process-wide static connection settings shared by every caller, with no validation.
 * DBUtiity.Initialize reads Server, Uid, Password and CurrentDB and writes ConnectionString and
 * ProviderName, so those two stay stale until it runs again after the inputs change.
 */
namespace SelviRa.DBUtility
{
    public class DBEntity
    {
        private static string _connectionstring;
        public static string ConnectionString
        {
            get { return _connectionstring; }
            set { _connectionstring = value; }
        }

        private static string _providername;
        public static string ProviderName
        {
            get { return _providername; }
            set { _providername = value; }
        }

        private static string _currentDB;
        public static string CurrentDB
        {
            get { return _currentDB; }
            set { _currentDB = value; }
        }

        private static string _currentDBType;
        /// <summary>
        /// DBFactory and DBUtiity compare this as text with "Mssql" and "Oracle", so it must match
        /// those DbType names exactly, including case.
        /// </summary>
        public static string CurrentDbType
        {
            get { return _currentDBType; }
            set { _currentDBType = value; }
        }
        private static string _currentTable;
        public static string CurrentTable
        {
            get { return _currentTable; }
            set { _currentTable = value; }
        }
        private static string _server;
        public static string Server
        {
            get { return _server; }
            set { _server = value; }
        }
        private static string _uid;
        /// <summary>
        /// OraclePersistent also uses this value as the owner filter and as the single database
        /// name.
        /// </summary>
        public static string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private static string _pwd;
        public static string Password
        {
            get { return _pwd; }
            set { _pwd = value; }
        }
    }

}
