/*
 * Defines a sqlite-net row for a user with a caller-supplied UsersID, name and description text,
 * nullable rights flags, a cash desk document counter and an IsDeleted mark.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_Users
    {
        [PrimaryKey]
        public int UsersID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Every flag is bool?, so null is stored apart from false, and each reader decides what an
        /// unset right means.
        /// </summary>
        public bool? Access_denied_to_all_databases { get; set; }
        public bool? Access_denied_to_distributor_database { get; set; }
        public bool? Is_dorvotro_market_administrator { get; set; }
        public int? Counter_for_cash_desk_document_number { get; set; }
        public string Year_for_cash_desk_document_number_counter { get; set; }
        public bool? HasRightForFreeSupply { get; set; }
        public bool? HasRightForPriceChange { get; set; }
        public bool? HasRightForPriceChangeInCashDesk { get; set; }
        public bool? HasRightForPriceTypeChangeInCashDesk { get; set; }
        public bool? ReadOnlyModeInWebMarket { get; set; }
        public bool? PrintCheckOnCashMachine { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
