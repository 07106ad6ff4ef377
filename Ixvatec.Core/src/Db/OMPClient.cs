/*
 * Maps a client record to a sqlite-net row with a caller-supplied key, contact and address text,
 * lookup IDs, discount and balance figures, and coordinates. One property, VatType, is computed
 * from OMPVatTypesID on each read and is kept out of the table.
 */
using System;
using SQLite;
using Android.Runtime;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OMPClient
    {
        /// <summary>
        /// The key is not auto-incremented, so the caller sets the ID and a duplicate fails on
        /// insert.
        /// </summary>
        [PrimaryKey]
        public int OMPClientsID { get; set; }
        /// <summary>
        /// ClientIsAddedByDistributor and DiscountPercent are non-nullable, so rows without values
        /// read back as false and 0 rather than null.
        /// </summary>
        public bool ClientIsAddedByDistributor { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public double DiscountPercent { get; set; }
        public int? DefaultBankAccountIDForRelationship { get; set; }
        public string Email { get; set; }
        public string FirstPerson1 { get; set; }
        public string FirstPerson2 { get; set; }
        public bool? Insider { get; set; }
        public string LegalAddress { get; set; }
        public string Name { get; set; }
        public int? OMPCitiesID { get; set; }
        public int? OMPClientsGroupID { get; set; }
        public int? OMPClientsOtherInfoID { get; set; }
        public int? OMPClientTypeID { get; set; }
        public int? OMPCountriesID { get; set; }
        public int? OMPRegionID { get; set; }
        public int? OMPVatTypesID { get; set; }
        public int? OMPZipCodesID { get; set; }
        public bool? OwnClient { get; set; }
        public int? ParentCompanyID { get; set; }
        public DateTime? RegDate { get; set; }
        public bool? Resident { get; set; }
        public string SecondPerson1 { get; set; }
        public string SecondPerson2 { get; set; }
        public string ShortName { get; set; }
        public string Street { get; set; }
        public DateTime? VATRegistrationDate { get; set; }
        public string VATRegistrationNumber { get; set; }
        public string WebPage { get; set; }
        public bool? Accumulative_discount { get; set; }
        public DateTime? Accumulative_discount_action_date { get; set; }
        public double? BlockedBalance { get; set; }
        public int? BlockedBalanceCurrencyID { get; set; }
        public bool? Customer { get; set; }
        public double? Discount__ { get; set; }
        public int? SAP_SalePriceTypesID { get; set; }
        public bool? Supplier { get; set; }
        public string UCode { get; set; }
        public string UName { get; set; }
        public string ULegalAddress { get; set; }
        public string UShortName { get; set; }
        public double? Current_balance { get; set; }
        public string URealAddress { get; set; }
        public int? ForPPC { get; set; }
        public bool? NeedsVATInvoice { get; set; }
        public string GUID { get; set; }
        public bool? IsSynchronized { get; set; }
        public string UComment { get; set; }
        public double? Lat { get; set; }
        public double? Long { get; set; }
        [Ignore]
        public VatTypes VatType
        {
            // Maps OMPVatTypesID 1, 2 and 3 to Default, Untaxed and Zero, and any other value to
            // None. For example, null compares unequal to every number, so a client with no VAT
            // type gives None, and so do 0 and 4.
            get
            {
                if (OMPVatTypesID == 1)
                {
                    return VatTypes.Default;
                }
                if (OMPVatTypesID == 2)
                {
                    return VatTypes.Untaxed;
                }
                if (OMPVatTypesID == 3)
                {
                    return VatTypes.Zero;
                }
                return VatTypes.None;
            }
        }
    }
}
