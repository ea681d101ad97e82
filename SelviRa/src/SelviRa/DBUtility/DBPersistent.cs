/*
 * Defines a base for database-specific schema readers. Subclasses name a provider and list
 * databases, tables, columns and keys, while this class tests connections and runs ad-hoc queries.
 * Both shared members resolve a factory from ProviderName, open a fresh connection with the
 * connection string read at call time, and dispose it afterwards. Errors are logged and returned
 * as false or null rather than thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using App.DbSchema;
using SelviRa.DBUtility;
using SelviRa.Logger;

namespace SelviRa.DBUtility {
    /// <summary>
    /// 数据库持久化操作抽象类
    /// </summary>
    public abstract class DBPersistent {

        /// <summary>
        /// 获取当前类所使用的数据库类型
        /// </summary>
        protected abstract string ProviderName { get; }

        /// <summary>
        /// 获取数据库列表
        /// </summary>
        public abstract DataTable GetDbList();

        /// <summary>
        /// 获取表列表
        /// </summary>
        public abstract DataTable GetTableList();

        /// <summary>
        /// 获取表列表
        /// </summary>
        /// <param name="dbname">数据库名</param>
        public abstract DataTable GetTableList(string dbname);

        /// <summary>
        /// 获取字段列表
        /// </summary>
        /// <param name="tablename">表名</param>
        public abstract DataTable GetCloumnList(string tablename);

        /// <summary>
        /// 获取主键和外键
        /// </summary>
        /// <param name="tablename">表名</param>
        public abstract DataTable GetKeys(string tablename);

        /// <summary>
        /// 当前默认的数据库连接字符串
        /// </summary>
        protected string ConnectionString {
            // Read on every access, so a new DBEntity.ConnectionString applies to the next
            // connection.
            get { return DBEntity.ConnectionString; }
        }

        /// <summary>
        /// 通过连接字符串和驱动程序名称测试数据库连接是否有效
        /// </summary>
        public bool IsConnected {
            get {
                try {
                    // Opening the connection only proves it is reachable; it is disposed
                    // immediately.
                    using ( DbConnection conn = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection() ) {
                        conn.ConnectionString = ConnectionString;
                        conn.Open();
                    }
                    return true;
                } catch ( Exception e ) {
                    // Any failure, including an unknown provider name or a malformed connection
                    // string, is logged and reported as false.
                    LogHelper.WriteLog(e.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// 给定的sql语句获取结果集
        /// </summary>
        /// <param name="sql">sql语句</param>
        public DataTable GetRecord(string sql) {
            try {
                using ( DbConnection conn = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateConnection() ) {
                    conn.ConnectionString = ConnectionString;
                    conn.Open();
                    // A second lookup with the same ProviderName supplies the adapter that runs
                    // the command.
                    using ( DbDataAdapter da = ProviderFactoryResolver.Instance.CreateDbProviderFactory(ProviderName).CreateDataAdapter() )
                    using ( DbCommand cmd = conn.CreateCommand() ) {
                        cmd.CommandText = sql;
                        da.SelectCommand = cmd;
                        DataSet ds = new DataSet();
                        da.Fill(ds);
                        conn.Close();
                        // Only the first result set is returned; a statement that yields none
                        // makes Tables[0] throw, which the catch handles.
                        return ds.Tables[0];
                    }
                }
            } catch ( Exception e ) {
                LogHelper.WriteLog(e.Message);
                // Null signals any failure, so callers must check for it.
                return null;
            }
        }
    }
}
