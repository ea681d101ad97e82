/*
 * Holds a single column name in a mutable reference-type object.
 */
using System;

namespace SelviRa.Entity {
    public class KeyEntity {
        public String ColumnName {
            get;
            set;
        }
    }
}
