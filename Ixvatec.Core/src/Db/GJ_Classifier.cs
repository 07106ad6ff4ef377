/*
 * Defines a sqlite-net row with a caller-supplied key, a Name, and nullable ParentID and
 * SequenceNumber. Inserting a duplicate key makes the insert fail.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class GJ_Classifier
    {
        [PrimaryKey]
        public int GJ_ClassifierID { get; set; }
        public string Name { get; set; }
        public int? ParentID { get; set; }
        public int? SequenceNumber { get; set; }
    }
}
