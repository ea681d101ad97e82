/*
 * Oracle dialect for the procedure generator. Parameters are p_-prefixed column names declared IN
 * with the %TYPE of the table column, so the reader's column type is not used. Each procedure is
 * CREATE OR REPLACE with the parameters in parentheses, a BEGIN…END block holding the statement
 * ended by a semicolon, and a lone slash line.
 */
using System.Collections.Generic;
using System.Text;

namespace SelviRa.Core
{
    /// <summary>
    /// Oracle存储过程生成器
    /// </summary>
    public class GenerateProcedureOracle : GenerateProcedure
    {
        public GenerateProcedureOracle(string database) : base(database)
        {
        }

        protected override string ParameterName(string column)
        {
            return "p_" + column;
        }

        protected override string ParameterDeclaration(string tableName, string column, string columnType)
        {
            // For example, column Id of table Customer gives "p_Id IN Customer.Id%TYPE".
            return "p_" + column + " IN " + tableName + "." + column + "%TYPE";
        }

        protected override string Procedure(string name, List<string> parameters, string body)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE OR REPLACE PROCEDURE " + name + " (\r\n");
            sb.Append("    " + string.Join(",\r\n    ", parameters) + "\r\n");
            sb.Append(") AS\r\n");
            sb.Append("BEGIN\r\n");
            sb.Append("    " + body + ";\r\n");
            sb.Append("END;\r\n/\r\n\r\n");
            return sb.ToString();
        }
    }
}
