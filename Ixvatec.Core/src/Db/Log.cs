/*
 * Defines a sqlite-net log entry with an auto-assigned ID. Date is not nullable, so an unset one
 * is saved as DateTime.MinValue.
 */
using System;
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class Log
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public string ComputerName { get; set; }
        public string LogText { get; set; }
    }
}
