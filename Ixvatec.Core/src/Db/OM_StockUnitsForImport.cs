/*
 * Stages stock units in a table of their own and converts each one into an OM_StockUnits object.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_StockUnitsForImport
    {
        [PrimaryKey]
        public int StockUnitsID { get; set; }
        public string Comment { get; set; }
        public string UnitName { get; set; }
        public string UUnitName { get; set; }

        /// <summary>
        /// Copies all four properties, key included, into a new OM_StockUnits that the caller still
        /// has to save.
        /// </summary>
        public OM_StockUnits GetOMStockUnits()
        {
            return new OM_StockUnits
            {
                Comment = Comment,
                StockUnitsID = StockUnitsID,
                UnitName = UnitName,
                UUnitName = UUnitName
            };
        }
    }
}
