/*
 * Defines a sqlite-net row that pairs a DBName with a DBID, which SQLite assigns on insert.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class DBInfo
    {
        [PrimaryKey, AutoIncrement]
        public int DBID { get; set; }
        public string DBName { get; set; }
    }
}
