/*
 * Checks that Initialize rebuilds DBEntity.ConnectionString and ProviderName from the shared
 * static DBEntity fields for the Mssql and Oracle types. It also checks that the connection string
 * is left empty for Class.
 */
using SelviRa.DBUtility;
using Xunit;

namespace SelviRaTests
{
    public class DBUtiityTests
    {
        [Fact]
        public void Initialize_builds_the_connection_string_of_each_database_type()
        {
            DBEntity.Server = "srv";
            DBEntity.CurrentDB = "shop";
            DBEntity.Uid = "sa";
            DBEntity.Password = "pw";

            DBEntity.CurrentDbType = DbType.Mssql.ToString();
            DBUtiity.Instance.Initialize();
            Assert.Equal("Data Source=srv;Initial Catalog=shop;User ID=sa;pwd=pw;", DBEntity.ConnectionString);
            Assert.Equal("System.Data.SqlClient", DBEntity.ProviderName);

            // Server, database and sign-in stay set and only the type changes, so each Initialize
            // must replace the previous result. The Oracle string carries no catalog.
            DBEntity.CurrentDbType = DbType.Oracle.ToString();
            DBUtiity.Instance.Initialize();
            Assert.Equal("Data Source=srv;user id=sa;password=pw;", DBEntity.ConnectionString);
            Assert.Equal("System.Data.OracleClient", DBEntity.ProviderName);

            // For Class only the connection string is asserted, not ProviderName.
            DBEntity.CurrentDbType = DbType.Class.ToString();
            DBUtiity.Instance.Initialize();
            Assert.Equal("", DBEntity.ConnectionString);
        }
    }
}
