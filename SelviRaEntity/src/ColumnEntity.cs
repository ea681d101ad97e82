/*
 * Holds the descriptive metadata for one database column as a mutable struct, pairing the owning
 * table's name and description with the column's identity, key and nullability flags, type, size
 * fields and free-text notes.
 */
using System;

namespace SelviRa.Entity {
    /// <summary>
    /// Because this is a struct, assigning it or reading it from a collection gives a copy, so
    /// setting properties on that copy leaves the original unchanged.
    /// </summary>
    public struct ColumnEntity {
        public String TableName {
            get;
            set;
        }

        public String TableDesc {
            get;
            set;
        }

        public String Column_id {
            get;
            set;
        }

        public String ColumnName {
            get;
            set;
        }

        public Boolean PrimaryKey {
            get;
            set;
        }

        public String Type {
            get;
            set;
        }

        /// <summary>
        /// Length, Precision and Scale are kept as text, so callers must parse them before any
        /// numeric use.
        /// </summary>
        public String Length {
            get;
            set;
        }
        public String Precision {
            get;
            set;
        }
        public String Scale {
            get;
            set;
        }


        public Boolean NullAble {
            get;
            set;
        }

        public String ColumnDesc {
            get;
            set;
        }

        public String Remrk {
            get;
            set;
        }

        public String Remrk2 {
            get;
            set;
        }
    }
}
