/*
 * Declares the sqlite-net row for a GJ_Commodity record. It has an integer key supplied by the
 * caller and a wide set of nullable columns for codes, names, prices, currencies, units, excise
 * and tax figures. GJ_CommodityForImport.GetGJ_Commodity builds instances of this type by copying
 * each of its properties one for one, so the two property lists must stay identical.
 */
using SQLite;
using System;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    /// <summary>
    /// Preserve keeps every property through the Android linker, because sqlite-net finds the
    /// columns by reflection and would miss any that were stripped.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class GJ_Commodity
    {
        /// <summary>
        /// There is no AutoIncrement, so the ID comes from the source data, and inserting a second
        /// row with the same value fails on the key.
        /// </summary>
        [PrimaryKey]
        public int GJ_CommodityID { get; set; }
        public string Code { get; set; }
        public string Comment { get; set; }
        public int? CurrenciesID { get; set; }
        public DateTime? DateExpire { get; set; }
        public bool? DisabledVAT { get; set; }
        public double? Expiration_period__months_ { get; set; }
        public int? GJ_CommodityAccountsID { get; set; }
        public int? GJ_CommodityTypesID { get; set; }
        public int? GJ_GroupsID { get; set; }
        public int? GJ_ManufacturersID { get; set; }
        public double? MinStorage { get; set; }
        public string Name { get; set; }
        public double? Numeric { get; set; }
        public int? Purchase_CurrenciesID { get; set; }
        public double? Purchase_price { get; set; }
        public int? Sale_CurrenciesID { get; set; }
        public double? Sale_price { get; set; }
        public int? StockUnitsID { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// UnitPrice is the only decimal column; Purchase_price and Sale_price are double.
        /// </summary>
        public decimal? UnitPrice { get; set; }
        public string Batch_Number { get; set; }
        public bool? Excise { get; set; }
        public int? OMPCountriesID { get; set; }
        public int? OMPVatTypesID { get; set; }
        public bool? Package { get; set; }
        public string Short_name { get; set; }
        public int? StockUnitSystemsID { get; set; }
        public int? TMP_ResponsiblePersonsID { get; set; }
        public int? TMP_SpecInvoiceGroupsID { get; set; }
        public double? Unit_excise { get; set; }
        public double? Unit_gross_weight { get; set; }
        public double? Unit_volume { get; set; }
        public double? Unit_weight { get; set; }
        public string UCode { get; set; }
        public string UName { get; set; }
        public string UShort_name { get; set; }
        public bool? Closed { get; set; }
        public int? Excise_Number { get; set; }
        public int? ExciseStockUnitsID { get; set; }
        public int? OwnStockUnitSystemsID { get; set; }
        public double? Tax_on_imported_goods__ { get; set; }
        public bool? CodeContainsWeight { get; set; }
        public int? GJ_ClassifierID { get; set; }
        public bool? Service { get; set; }
        public string NameInUnicode { get; set; }
    }
}
