/*
 * Defines a sqlite-net row for an order form whose fields, Amount included, are stored mostly as
 * strings. SQLite assigns the ID on insert.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class InputOrder
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Organization { get; set; }
        public string OrderNo { get; set; }
        /// <summary>
        /// The date is held twice, as three nullable ints and as the OrderDate string, and nothing
        /// here keeps the two in step.
        /// </summary>
        public int? DayDate { get; set; }
        public int? MonthDate { get; set; }
        public int? YearDate { get; set; }
        public string CorrAcount { get; set; }
        public string AnalyticalCode { get; set; }
        public string Amount { get; set; }
        public string PurposeCode { get; set; }
        public string ReceivedFrom { get; set; }
        public string Base { get; set; }
        public string AmountInWords { get; set; }
        public string Appendix { get; set; }
        public string OrderDate { get; set; }
    }
}
