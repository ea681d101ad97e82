/*
 * Carries a single database name as a mutable value-type record.
 */
namespace SelviRa.Entity
{
    public struct DataBaseEntity
    {
        public string database_name { get; set; }
    }
}
