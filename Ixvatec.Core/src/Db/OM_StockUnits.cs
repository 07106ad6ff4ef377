/*
 * Defines a sqlite-net row for a stock unit with a caller-supplied key, a Comment, a UnitName and
 * a UUnitName.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_StockUnits
    {
        [PrimaryKey]
        public int StockUnitsID { get; set; }
        public string Comment { get; set; }
        public string UnitName { get; set; }
        public string UUnitName { get; set; }
    }
}
