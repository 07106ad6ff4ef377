/*
 * Defines a sqlite-net row with an auto-assigned ID and one nullable RegisterCurrenciesID.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_Parameters
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int? RegisterCurrenciesID { get; set; }
    }
}
