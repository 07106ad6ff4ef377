/*
 * Defines a sqlite-net lookup row that pairs a caller-supplied GJ_CommodityTypesID key with its
 * Name.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class GJ_CommodityTypes
    {
        [PrimaryKey]
        public int GJ_CommodityTypesID { get; set; }
        public string Name { get; set; }
    }
}
