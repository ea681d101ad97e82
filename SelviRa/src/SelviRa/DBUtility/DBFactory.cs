/*
 * Picks the schema reader for CurrentDbType: "Mssql" gives a DbSchemaReader and "Oracle" gives an
 * OraclePersistent. Any other value, including null, gives null.
 */
using System.Data.Common;
using App.DbSchema;

namespace SelviRa.DBUtility
{
    public class DBFactory
    {

        public static readonly DBFactory Instance = new DBFactory();

        private DBFactory() { }

        /// <summary>
        /// A new reader is created on each call.
        /// </summary>
        public DBPersistent GetPersistent()
        {
            DBPersistent dbPersistent = null;

            switch (DBEntity.CurrentDbType)
            {
                case "Mssql":
                    dbPersistent = new DbSchemaReader();
                    break;
                case "Oracle":
                    dbPersistent = new OraclePersistent();
                    break;
            }
            return dbPersistent;
        }

    }
}
