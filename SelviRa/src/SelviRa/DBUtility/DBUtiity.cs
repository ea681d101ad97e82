/*
 * Builds DBEntity.ConnectionString and ProviderName from the other DBEntity settings for the
 * current database type. It must run after those settings are filled and before any connection is
 * made.
 */
using System.Text;

namespace SelviRa.DBUtility
{
    public class DBUtiity
    {
        public static DBUtiity Instance = new DBUtiity();

        private DBUtiity() { }

        public void Initialize()
        {
            StringBuilder stb = new StringBuilder();
            switch (DBEntity.CurrentDbType)
            {
                case "Mssql":
                    stb.Append(string.Format("{0}={1};", "Data Source", DBEntity.Server));
                    stb.Append(string.Format("{0}={1};", "Initial Catalog", DBEntity.CurrentDB));
                    stb.Append(string.Format("{0}={1};", "User ID", DBEntity.Uid));
                    stb.Append(string.Format("{0}={1};", "pwd", DBEntity.Password));
                    DBEntity.ProviderName = "System.Data.SqlClient";
                    DBEntity.CurrentDbType = DbType.Mssql.ToString();
                    break;
                case "Oracle":
                    // Example: Server db1, Uid app and Password x give "Data Source=db1;user
                    // id=app;password=x;". The Oracle string takes no catalog.
                    stb.Append(string.Format("{0}={1};", "Data Source", DBEntity.Server));
                    stb.Append(string.Format("{0}={1};", "user id", DBEntity.Uid));
                    stb.Append(string.Format("{0}={1};", "password", DBEntity.Password));
                    DBEntity.ProviderName = "System.Data.OracleClient";
                    DBEntity.CurrentDbType = DbType.Oracle.ToString();
                    break;
            }
            // For any other type nothing is appended and ProviderName keeps its old value, yet
            // ConnectionString is still overwritten.
            DBEntity.ConnectionString = stb.ToString();
        }
    }
}
