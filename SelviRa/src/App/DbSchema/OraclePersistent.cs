/*
 * Reads Oracle schema metadata for the current connection and returns each result as a DataTable:
 * the user's tables, a table's columns with key, identity and type details, and its primary-key
 * columns. Every method gets a factory for ProviderName from ProviderFactoryResolver, builds a
 * connection from the inherited ConnectionString and opens it. It then either fills a table in
 * memory or hands SQL text to the inherited GetRecord. Names placed in SQL go through Escape
 * first. Any exception, including a null factory that makes CreateConnection throw, is logged and
 * turned into a null result, so callers must check for null.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using SelviRa.DBUtility;
using SelviRa.Logger;
namespace App.DbSchema
{
    class OraclePersistent : DBPersistent
    {
        /// <summary>
        /// Opens a connection only to prove that the settings work. The connected user id is then
        /// reported as the single database entry, so a failed open gives null instead of a one-row
        /// table.
        /// </summary>
        public override DataTable  GetDbList()
        {
            try
            {
                using (DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection())
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("database", typeof(string));
                    DataRow row = dt.NewRow();
                    row["database"] = DBEntity.Uid;
                    dt.Rows.Add(row);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists the tables owned by the login user, with rownum as a running number and each
        /// table's comment.
        /// </summary>
        public override DataTable GetTableList()
        {
            try
            {
                using (DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection())
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder stb = new StringBuilder();
                    stb.Append("SELECT");
                    stb.Append("         rownum,");
                    stb.Append("         TABLE_NAME NAME,");
                    stb.Append("         COMMENTS, NAME NAME1");
                    stb.Append(" FROM");
                    stb.Append("       ALL_TAB_COMMENTS t");
                    stb.Append(" WHERE OWNER='" + Escape(DBEntity.Uid) + "';");
                    stb.Append("         ");
                    return GetRecord(stb.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Sets CurrentDB and rebuilds DBEntity.ConnectionString before querying. The Oracle branch
        /// of Initialize does not use CurrentDB, so the SQL and the owner filter match the
        /// parameterless overload.
        /// </summary>
        public override DataTable GetTableList(string dbname)
        {
            try
            {
                DBEntity.CurrentDB = dbname;
                DBUtiity.Instance.Initialize();
                using (DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection())
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder stb = new StringBuilder();
                    stb.Append("SELECT");
                    stb.Append("         rownum,");
                    stb.Append("         TABLE_NAME NAME,");
                    stb.Append("         COMMENTS, NAME NAME1");
                    stb.Append(" FROM");
                    stb.Append("       ALL_TAB_COMMENTS t");
                    stb.Append(" WHERE OWNER='" + Escape(DBEntity.Uid) + "';");
                    stb.Append("         ");
                    return GetRecord(stb.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns one row per column of the named table, in column_id order. iskey is 'true' when
        /// the column belongs to a constraint whose name has 'P' as its third character. incr is
        /// the matched trigger text or '0', and BZ is the column comment or ''.
        /// </summary>
        public override DataTable GetCloumnList(string tablename)
        {
            try
            {
                using (DbConnection con = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection())
                {
                    con.ConnectionString = ConnectionString;
                    con.Open();
                    StringBuilder stb = new StringBuilder();
                    stb.Append("SELECT case when p.position is null then 'false' else 'true' end iskey, nvl(l.AUTOINCREMENT,'0') incr, ");
                    stb.Append("uc1.COLUMN_NAME NAME,");
                    stb.Append("DECODE(UC1.DATA_TYPE,'DATE','DATETIME',");
                    stb.Append("UC1.DATA_TYPE)||");
                    // MS_TYPE example: DATE gives DATETIME. NUMBER with precision 10 and scale 2
                    // gives NUMBER(10,2), and with scale 0 or null it gives NUMBER(10). VARCHAR2
                    // of length 50 gives VARCHAR2(50).
                    stb.Append("DECODE(UC1.DATA_TYPE,'DATE','','NUMBER','('||UC1.DATA_PRECISION||DECODE(NVL(UC1.DATA_SCALE,0),0,'',','||UC1.DATA_SCALE)||')','(' || UC1.DATA_LENGTH || ')') MS_TYPE,");
                    stb.Append("nvl((SELECT COMMENTS FROM ALL_COL_COMMENTS WHERE TABLE_NAME=UC1.TABLE_NAME AND COLUMN_NAME=UC1.COLUMN_NAME),'') BZ ");
                    stb.Append("FROM ");
                    stb.Append("user_tab_cols uc1 ");
                    stb.Append("LEFT OUTER JOIN user_col_comments cm ON uc1.table_name = cm.table_name ");
                    stb.Append("AND uc1.column_name = cm.column_name ");
                    stb.Append("left join user_cons_columns p on upper(uc1.TABLE_NAME)=upper(p.table_name) and upper(uc1.COLUMN_NAME)=upper(p.COLUMN_NAME) and substr(p.CONSTRAINT_NAME,3,1)='P' ");
                    // Identity detection looks at triggers whose name contains BI and takes the
                    // first case-insensitive match of the marker text, a colon and an identifier
                    // from each trigger body. That match joins only when it equals the marker, a
                    // colon and this column's name with no spaces between them.
                    stb.Append(" LEFT JOIN (select TABLE_NAME,TRIGGER_NAME,regexp_Substr(Trigger_Body, '标识列\\s*\\:\\s*[a-zA-Z0-9_]+',1 ,1 ,'i', 0 ) AUTOINCREMENT from user_triggers  where Trigger_Name like '%BI%') l ON l.TABLE_NAME=uc1.TABLE_NAME AND l.AUTOINCREMENT='标识列:'||uc1.COLUMN_NAME ");
                    stb.Append("WHERE ");
                    // The table name is compared exactly, so it must be given in the case Oracle
                    // stores it. Tables whose names start with BIN are left out.
                    stb.Append("uc1.table_name = '" + Escape(tablename) + "' and uc1.TABLE_NAME NOT LIKE'BIN%'  ");
                    stb.Append("ORDER BY uc1.column_id ");
                    return GetRecord(stb.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// This invariant name is passed to DbProviderFactories.GetFactory and is the same string
        /// that DBUtiity.Initialize stores for Oracle.
        /// </summary>
        protected override string ProviderName
        {
            get
            {
                return "System.Data.OracleClient";
            }
        }

        /// <summary>
        /// Returns the primary-key columns of the named table with the constraint name and
        /// POSITION, which is each column's place within the key.
        /// </summary>
        public override DataTable GetKeys(string tablename)
        {
            try
            {
                using (DbConnection conn = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection())
                {
                    conn.ConnectionString = ConnectionString;
                    conn.Open();
                    StringBuilder stb = new StringBuilder();

                    stb.Append("SELECT  a.CONSTRAINT_NAME pk_name,a.COLUMN_NAME name,a.POSITION FROM user_cons_columns a,user_constraints b ");
                    stb.Append(" WHERE a.CONSTRAINT_NAME=b.CONSTRAINT_NAME AND b.CONSTRAINT_TYPE='P' AND  a.TABLE_NAME ='" + Escape(tablename) + "'");
                    return GetRecord(stb.ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its SQL literal: O'Neil becomes O''Neil. A
        /// null value is returned as null.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
