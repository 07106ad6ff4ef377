/*
 * Plain data shapes for clients: a list row filled by the client list query, the filter that
 * narrows that query, and the input used to create a client. Only the two debt properties do any
 * work, rounding each value assigned to them.
 */
using Android.OS;
using System;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    public class ClientListItemModel
    {
        private decimal _currentDebt;
        private decimal _currentDistributorDebt;

        public int ClientId { get; set; }
        public Guid ClientGuid { get; set; }
        public double? Lat { get; set; }
        public double? Long { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string RealAddress { get; set; }
        public string LegalAddress { get; set; }
        public string IdentificationNumber { get; set; }
        public double DiscountPercent { get; set; }
        /// <summary>
        /// Rounding happens in the setter, so values mapped straight from query results are rounded
        /// as well. Decimal Math.Round sends midpoints to the even digit, so with a grade of 2,
        /// 10.125 becomes 10.12.
        /// </summary>
        public decimal CurrentDebt { get { return this._currentDebt; } set { this._currentDebt = System.Math.Round(value, ConfigValues.AmountRoundGrade); } }
        public decimal CurrentDistributorDebt { get { return this._currentDistributorDebt; } set { this._currentDistributorDebt = System.Math.Round(value, ConfigValues.AmountRoundGrade); } }        
        public bool CanDelete { get; set; }
    }

    public class ClientListFilterModel
    {
        public string Code { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The service inserts this text into an ORDER BY clause only after checking its
        /// characters, and falls back to sorting by code otherwise.
        /// </summary>
        public string SortBy { get; set; }
    }

    public class AddClientModel
    {
        public string IdentificationNumber { get; set; }
        public double DiscountPercent { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string LegalAddress { get; set; }
        public string RealAddress { get; set; }
        public string Comment { get; set; }
    }
}
