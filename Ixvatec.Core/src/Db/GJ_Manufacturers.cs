/*
 * Defines a sqlite-net row that pairs a caller-supplied GJ_ManufacturersID key with a Name.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class GJ_Manufacturers
    {
        [PrimaryKey]
        public int GJ_ManufacturersID { get; set; }
        public string Name { get; set; }
    }
}
