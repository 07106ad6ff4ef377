/*
 * Defines a sqlite-net row for a stock unit system. Its caller-supplied key is copied in by
 * OM_StockUnitSystemsForImport.GetOMStockUnitSystems.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_StockUnitSystems
    {
        [PrimaryKey]
        public int StockUnitSystemsID { get; set; }
        public string Comment { get; set; }
        public string Name { get; set; }
        public string UComment { get; set; }
        public string UName { get; set; }
    }
}
