/*
 * Defines a sqlite-net row that holds a DBName under an ID SQLite assigns on insert.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class L_Database
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string DBName { get; set; }
    }
}
