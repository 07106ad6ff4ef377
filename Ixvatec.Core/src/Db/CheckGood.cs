/*
 * Defines a sqlite-net table row with a Name and nullable Quantity, Price, Amount, SessionID and
 * TS values, keyed by an ID that SQLite assigns on insert.
 */
using System;
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class CheckGood
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Name { get; set; }
        public double? Quantity { get; set; }
        public double? Price { get; set; }
        public double? Amount { get; set; }
        public int? SessionID { get; set; }
        public DateTime? TS { get; set; }
    }
}
