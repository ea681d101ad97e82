/*
 * Generates stored-procedure scripts for every table of one database. BuildCode gets the table
 * list for the database given to the constructor, then each table's columns and primary-key
 * columns, and adds one procedure per GenerateSqlTypeEnum value. BuildProcedure builds the
 * parameter list and the SQL statement from the columns, and subclasses supply the dialect through
 * ParameterName, ParameterDeclaration and Procedure. The result is all procedures joined in table
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using SelviRa.DBUtility;

namespace SelviRa.Core
{
    /// <summary>
    /// 存储过程生成器抽象类，每张表生成Insert、Update、Delete存储过程
    /// </summary>
    public abstract class GenerateProcedure : IBuilder
    {
        private string m_database;

        /// <summary>
        /// 存储过程生成器
        /// </summary>
        /// <param name="database">数据库名</param>
        protected GenerateProcedure(string database)
        {
            m_database = database;
        }

        /// <summary>
        /// 当前数据库类型的数据库访问对象
        /// </summary>
        protected DBPersistent Persistence
        {
            get { return DBFactory.Instance.GetPersistent(); }
        }

        /// <summary>
        /// 生成代码
        /// </summary>
        public string BuildCode()
        {
            StringBuilder sb = new StringBuilder();
            DataTable tables = Persistence.GetTableList(m_database);
            foreach (DataRow table in tables.Rows)
            {
                string tableName = table["TABLE_NAME"].ToString();
                DataTable columns = Persistence.GetCloumnList(tableName);
                // Key names are gathered first so that BuildProcedure can test each column against
                // them by exact string match.
                List<string> keys = new List<string>();
                foreach (DataRow key in Persistence.GetKeys(tableName).Rows)
                    keys.Add(key["COLUMN_NAME"].ToString());

                // Emits one procedure for each enum value, in the order Enum.GetValues returns
                // them, which is sorted by underlying value. The tests count six procedures for
                // two tables.
                foreach (GenerateSqlTypeEnum sqlType in Enum.GetValues(typeof(GenerateSqlTypeEnum)))
                    sb.Append(BuildProcedure(tableName, sqlType, columns, keys));
            }
            return sb.ToString();
        }

        private string BuildProcedure(string tableName, GenerateSqlTypeEnum sqlType, DataTable columns, List<string> keys)
        {
            List<string> parameters = new List<string>();
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            List<string> sets = new List<string>();
            List<string> wheres = new List<string>();
            foreach (DataRow row in columns.Rows)
            {
                string column = row["COLUMN_NAME"].ToString();
                bool isKey = keys.Contains(column);
                // Delete declares only the key columns as parameters, while the other statement
                // types declare every column. For Orders with key OrderId, Orders_Delete takes
                // only @OrderId.
                if (sqlType != GenerateSqlTypeEnum.Delete || isKey)
                    parameters.Add(ParameterDeclaration(tableName, column, row["COLUMN_TYPE"].ToString()));
                // The names and values lists get every column whatever the statement type, but
                // only the Insert text uses them.
                names.Add(column);
                values.Add(ParameterName(column));
                // Key columns go to the WHERE list and all other columns to SET. For Orders on SQL
                // Server this gives SET "CustomerId = @CustomerId, Amount = @Amount" and WHERE
                // "OrderId = @OrderId".
                if (isKey)
                    wheres.Add(column + " = " + ParameterName(column));
                else
                    sets.Add(column + " = " + ParameterName(column));
            }

            string body;
            switch (sqlType)
            {
                case GenerateSqlTypeEnum.Insert:
                    body = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tableName, string.Join(", ", names), string.Join(", ", values));
                    break;
                case GenerateSqlTypeEnum.Update:
                    body = string.Format("UPDATE {0} SET {1} WHERE {2}", tableName, string.Join(", ", sets), string.Join(" AND ", wheres));
                    break;
                // The default branch covers Delete and any enum value other than Insert or Update.
                default:
                    body = string.Format("DELETE FROM {0} WHERE {1}", tableName, string.Join(" AND ", wheres));
                    break;
            }
            // The procedure name is the table name, an underscore and the enum value's name, e.g.
            // Customer_Insert.
            return Procedure(tableName + "_" + sqlType, parameters, body);
        }

        /// <summary>
        /// 字段对应的参数名
        /// </summary>
        protected abstract string ParameterName(string column);

        /// <summary>
        /// 字段对应的参数声明
        /// </summary>
        protected abstract string ParameterDeclaration(string tableName, string column, string columnType);

        /// <summary>
        /// 存储过程全文
        /// </summary>
        protected abstract string Procedure(string name, List<string> parameters, string body);
    }
}
