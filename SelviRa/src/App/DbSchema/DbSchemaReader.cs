/*
 * Reads Sybase catalog metadata (database list, tables and views, columns, key columns) and
 * returns it as DataTables for the DBPersistent base type. Each method builds a connection from
 * ProviderName through the provider factory resolver, opens it with the inherited
 * ConnectionString, and then either reads a schema collection or hands catalog SQL to GetRecord.
 * Any failure is logged by message and the method returns null rather than throwing. Table names
 * are embedded in the SQL text after EscapeLiteral doubles their single quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using SelviRa.DBUtility;
using System.Data.Common;
using SelviRa.Logger;
namespace App.DbSchema
{
    /// <summary>
    /// Sybase数据库访问类
    /// </summary>
    class DbSchemaReader : DBPersistent
    {      
        /// <summary>
        /// 获取数据库列表
        /// </summary>
        public override DataTable GetDbList()
        {
            // Everything inside this try, from creating the factory to reading the schema, reports
            // failure the same way: the exception message is logged and null is returned, so
            // callers must treat null as an error.
            try
            {
                DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection();
                try
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    // The provider's "Databases" schema collection is trimmed to its remaining
                    // columns; if either named column is absent, Remove throws, and the catch
                    // turns that into a null result.
                    DataTable dt = con.GetSchema("Databases");
                    dt.Columns.Remove("CATALOG_NAME");
                    dt.Columns.Remove("DESCRIPTION");
                    return dt;
                }
                finally
                {
                    // The null check only matters if the factory hands back no connection; setting
                    // ConnectionString would then throw, and Dispose is skipped.
                    if (con != null) con.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取表列表
        /// </summary>
        public override DataTable GetTableList()
        {
            try
            {
                DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection();
                try
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder strcommand = new StringBuilder();
                    // The trailing spaces on each fragment keep the appended pieces apart, so
                    // "TABLE_NAME" and "FROM" do not run together. TABLE_COMMENT is always an
                    // empty string because the query reads no comment source.
                    strcommand.Append("SELECT '' AS TABLE_COMMENT, name AS TABLE_NAME                 ");
                    strcommand.Append("FROM sysobjects                                              ");
                    // Types 'U' and 'V' select user tables and views, so both kinds appear in the
                    // list.
                    strcommand.Append("WHERE type in ('U','V')                                        "); 
                    // The query text is run by GetRecord; the connection opened above is not
                    // passed to it.
                    return GetRecord(strcommand.ToString());
                }
                finally
                {
                    if (con != null) con.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取指定库的表列表
        /// </summary>
        public override DataTable GetTableList(string currentdb)
        {
            try
            {
                // The query names no database, so the chosen database can only take effect through
                // this shared state. The value is set before Initialize runs and is not restored
                // when the method returns.
                DBEntity.CurrentDB = currentdb;
                DBUtiity.Instance.Initialize();
                DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection();
                try
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder strcommand = new StringBuilder();
                    strcommand.Append("SELECT '' AS TABLE_COMMENT, name AS TABLE_NAME                 ");
                    strcommand.Append("FROM sysobjects                                              ");
                    strcommand.Append("WHERE type in ('U','V')                                        ");
                    return GetRecord(strcommand.ToString());
                }
                finally
                {
                    if (con != null) con.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取该数据表所有的字段
        /// </summary>
        /// <param name="tablename"></param>
        public override DataTable GetCloumnList(string tablename)
        {
            try
            {
                DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection();
                try
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder strcommand = new StringBuilder();
                    // IS_PK is always the literal 'FALSE', and key information is carried by
                    // CONSTRAINT_TYPE instead. Most other columns here are fixed literals that are
                    // identical on every row.
                    strcommand.Append("SELECT 'FALSE' AS IS_PK,                           				                                             ");
                    strcommand.Append("col.name AS COLUMN_NAME,                                                                                      ");
                    strcommand.Append("'' AS COLUMN_COMMENT,	                                                                                     ");
                    // Columns that do not match the key derived table below get 'N/A' in both
                    // CONSTRAINT_TYPE and CONSTRAINT_NAME, not NULL.
                    strcommand.Append("ISNULL(dri_cdt.constraint_type, 'N/A') AS CONSTRAINT_TYPE,                                                    ");
                    strcommand.Append("ISNULL(dri_cdt.constraint_name, 'N/A') AS CONSTRAINT_NAME,                                                    ");
                    strcommand.Append("'' AS REFERENCED_TABLE_SCHEMA,	                                                                             ");
                    strcommand.Append("'' AS REFERENCED_TABLE_NAME,	                                                                                 ");
                    strcommand.Append("'' AS REFERENCED_COLUMN_NAME,	                                                                             ");
                    // The name for the column's user type is tried first, and the base type's name
                    // is used only when that lookup yields NULL.
                    strcommand.Append("ISNULL(system_type_name(col.usertype), system_type_name(col.type)) AS COLUMN_TYPE,                           ");
                    strcommand.Append("'' AS EXTRA,                                                                                                  ");
                    strcommand.Append("'' AS DATA_TYPE,                                                                                              ");
                    // The value labelled NUMERIC_PRECISION is the column's stored length, so it
                    // holds the length for every column, numeric or not.
                    strcommand.Append("col.length AS NUMERIC_PRECISION,	                                                                             ");
                    strcommand.Append("'0' AS NUMERIC_SCALE,		                                                                                 ");
                    strcommand.Append("'0' AS NUMERIC_SCALE1,		                                                                                 ");
                    strcommand.Append("'-1' AS CHARACTER_MAXIMUM_LENGTH,                                                                             ");
                    strcommand.Append("'0' AS CHARACTER_MAXIMUM_LENGTH1,                                                                             ");
                    strcommand.Append("'' AS IS_NULLABLE                                                                                             ");
                    strcommand.Append("FROM syscolumns col                                                                                           ");
                    strcommand.Append("LEFT OUTER JOIN systypes AS t1 ON col.usertype = t1.usertype                                                 ");
                    strcommand.Append("LEFT OUTER JOIN syscomments sc ON col.cdefault = sc.id                                                        ");
                    strcommand.Append("LEFT OUTER JOIN syscolumns syscol ON col.id = syscol.id AND col.colid = syscol.cdefault                       ");
                    strcommand.Append("LEFT OUTER JOIN sysobjects syso ON syscol.id = syso.id AND syso.type = 'U' AND syso.name <> 'dtproperties'    ");
                    // The derived table lists each index key column of the named table with the
                    // index name and the label 'PRIMARY KEY'. It is joined to the outer columns on
                    // table id and column name.
                    strcommand.Append("LEFT OUTER JOIN (select ind.name constraint_name, 'PRIMARY KEY' constraint_type, ik.key_number KEY_ID, ik.table_id, colm.name COLUMN_NAME from systableind ind, sysindexkey ik, syscolumns colm where ind.name = ik.name AND ik.table_id = ind.table_id AND ik.table_id = colm.id AND ik.column_id = colm.colid AND ind.table_id = OBJECT_ID('" + EscapeLiteral(tablename) + "')) as dri_cdt ON dri_cdt.table_id = col.id AND dri_cdt.COLUMN_NAME = col.name                                                                                                                              ");
                    // The table name is escaped before it is placed inside the quoted OBJECT_ID
                    // argument, here and in the subquery above. Both copies must name the same
                    // table for the key join to match.
                    strcommand.Append("WHERE (col.id = OBJECT_ID('" + EscapeLiteral(tablename) + "'))                                                               ");
                    return GetRecord(strcommand.ToString());
                }
                finally
                {
                    if (con != null) con.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Every method in this class passes this provider name to the factory resolver to create
        /// its connection.
        /// </summary>
        protected override string ProviderName
        {
            get { return "System.Data.SybaseClient"; }
        }

        /// <summary>
        /// 通过表名获取该数据表的主键字段
        /// </summary>
        /// <param name="tablename"></param>
        public override DataTable GetKeys(string tablename)
        {
            try
            {
                DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection();
                try
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder strcommand = new StringBuilder();
                    strcommand.Append("SELECT col.name AS COLUMN_NAME,		             ");
                    strcommand.Append("'' AS REFERENCED_TABLE_NAME,			             ");
                    strcommand.Append("'' AS REFERENCED_COLUMN_NAME                      ");
                    strcommand.Append("FROM sysindexes ind,syscolumns col,sysobjects obj ");
                    // "1 = 1" lets every following condition start with AND.
                    strcommand.Append("WHERE 1 = 1                                       ");
                    // Index and object rows are paired on both name and table id, and a column is
                    // selected where its colid equals the index's key_cnt.
                    strcommand.Append("AND (ind.name = obj.name)                         ");
                    strcommand.Append("AND (ind.table_id = obj.id)                       ");
                    strcommand.Append("AND (ind.table_id = col.id)                       ");
                    strcommand.Append("AND (ind.key_cnt = col.colid)                     ");
                    strcommand.Append("AND (obj.id = OBJECT_ID('" + EscapeLiteral(tablename) + "'))     ");
                    return GetRecord(strcommand.ToString());
                }
                finally
                {
                    if (con != null) con.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A single quote is doubled so the value stays inside a quoted SQL literal; for example,
        /// a'b becomes a''b. A null value is returned unchanged as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
