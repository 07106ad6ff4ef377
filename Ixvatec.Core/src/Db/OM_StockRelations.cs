/*
 * Defines a sqlite-net row that links StockUnitsID to DestStockUnitID with a nullable Measure
 * within a StockUnitSystemsID. Its key is supplied by the caller.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_StockRelations
    {
        [PrimaryKey]
        public int StockRelationsID { get; set; }
        public int? DestStockUnitID { get; set; }
        public double? Measure { get; set; }
        public int? StockUnitsID { get; set; }
        public int? StockUnitSystemsID { get; set; }
    }
}
