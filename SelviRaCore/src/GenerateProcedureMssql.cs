/*
 * SQL Server dialect for the procedure generator. A parameter is the column name prefixed with @
 * and declared with the column's listed type. Each procedure is CREATE PROCEDURE, the parameters
 * one per line, AS, the statement and a GO separator, all with CRLF line ends.
 */
using System.Collections.Generic;
using System.Text;

namespace SelviRa.Core
{
    /// <summary>
    /// SqlServer存储过程生成器
    /// </summary>
    public class GenerateProcedureMssql : GenerateProcedure
    {
        public GenerateProcedureMssql(string database) : base(database)
        {
        }

        protected override string ParameterName(string column)
        {
            return "@" + column;
        }

        protected override string ParameterDeclaration(string tableName, string column, string columnType)
        {
            // The type comes straight from COLUMN_TYPE, which the reader lists without size. So a
            // varchar(40) column gives "@Name varchar", as the tests expect.
            return "@" + column + " " + columnType;
        }

        protected override string Procedure(string name, List<string> parameters, string body)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE PROCEDURE " + name + "\r\n");
            sb.Append("    " + string.Join(",\r\n    ", parameters) + "\r\n");
            sb.Append("AS\r\n");
            sb.Append("    " + body + "\r\n");
            sb.Append("GO\r\n\r\n");
            return sb.ToString();
        }
    }
}
