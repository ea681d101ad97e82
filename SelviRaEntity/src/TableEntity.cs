/*
 * Pairs a table name with its description in a mutable value-type struct.
 */
using System;

namespace SelviRa.Entity {
    public struct TableEntity {
        public String TableName {
            get;
            set;
        }

        public String TableDesc {
            get;
            set;
        }
    }
}
