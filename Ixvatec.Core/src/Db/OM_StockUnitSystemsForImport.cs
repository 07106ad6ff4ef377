/*
 * Stages stock unit systems in a table named after this class and converts each one into an
 * OM_StockUnitSystems row.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_StockUnitSystemsForImport
    {
        [PrimaryKey]
        public int StockUnitSystemsID { get; set; }
        public string Comment { get; set; }
        public string Name { get; set; }
        public string UComment { get; set; }
        public string UName { get; set; }

        /// <summary>
        /// Copies all five properties, key included, into a new unsaved OM_StockUnitSystems. Any
        /// property added to both classes later must be added here too.
        /// </summary>
        public OM_StockUnitSystems GetOMStockUnitSystems()
        {
            return new OM_StockUnitSystems
            {
                Comment = this.Comment,
                Name = this.Name,
                StockUnitSystemsID = this.StockUnitSystemsID,
                UComment = this.UComment,
                UName = this.UName
            };
        }
    }
}
