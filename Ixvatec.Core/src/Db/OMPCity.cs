/*
 * Defines a sqlite-net row for a city with a caller-supplied OMPCitiesID key, a Name and a UName.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OMPCity
    {
        [PrimaryKey]
        public int OMPCitiesID { get; set; }
        public string Name { get; set; }
        public string UName { get; set; }
    }
}
