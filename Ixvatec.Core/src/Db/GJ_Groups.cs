/*
 * Defines a sqlite-net row that pairs a caller-supplied GJ_GroupsID key with a Group string.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class GJ_Groups
    {
        [PrimaryKey]
        public int GJ_GroupsID { get; set; }
        public string Group { get; set; }
    }
}
