/*
 * Defines a sqlite-net row for a client's bank account, keyed by a caller-supplied ID and linked
 * through nullable OMPClientsID, OMPBanksID and CurrenciesID values.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OMPClientAccount
    {
        [PrimaryKey]
        public int OMPClientAccountsID { get; set; }
        public string AccountNumber { get; set; }
        public int? CurrenciesID { get; set; }
        public int? OMPBanksID { get; set; }
        public int? OMPClientsID { get; set; }
        public string SubAccount { get; set; }
        public string TreasuryCode { get; set; }
        public string TreasuryCodeName { get; set; }
    }
}
