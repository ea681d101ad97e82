/*
 * The first two names, through ToString, are the CurrentDbType strings.
 */
namespace SelviRa.DBUtility
{
    public enum DbType
    {
        Mssql,
        Oracle,
        Class,
    }
}
