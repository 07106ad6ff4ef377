/*
 * Defines a sqlite-net row for a warehouse with a caller-supplied key, contact text, nullable
 * ParentID and SequenceNumber, and a nullable IsDeleted flag whose null is distinct from false.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_Warehouses
    {
        [PrimaryKey]
        public int WarehousesID { get; set; }
        public string Address { get; set; }
        public string Comment { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public string Phone { get; set; }
        public int? SequenceNumber { get; set; }
        public bool? SpecificCost { get; set; }
        public int? WarehouseGroupsID { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
