/*
 * Stages commodity rows in a sqlite-net table of their own and turns each one into a GJ_Commodity.
 * The class repeats every GJ_Commodity column with the same name and type. With no Table
 * attribute, sqlite-net names the table after the class, so imported rows stay apart from the main
 * commodity table until GetGJ_Commodity produces an object that can be stored there. The copy is
 * made field by field, so the two classes must gain or lose properties together.
 */
using SQLite;
using System;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    /// <summary>
    /// Members are preserved from linker trimming because sqlite-net reads and writes them through
    /// reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class GJ_CommodityForImport
    {
        /// <summary>
        /// The key is not auto-incremented, so it carries the commodity's ID from the source and
        /// passes unchanged to the GJ_Commodity that GetGJ_Commodity produces. Two staged rows with
        /// the same ID cannot coexist in this table.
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

        /// <summary>
        /// Builds a new GJ_Commodity holding this row's values in all 46 of its properties, nulls
        /// included, and leaves this object untouched. Nullable numbers, flags and dates are copied
        /// as values and strings are immutable, so later changes to the result do not reach the
        /// staged row. The result is not saved; the caller decides whether to insert or update it.
        /// </summary>
        public GJ_Commodity GetGJ_Commodity()
        {
            // Every GJ_Commodity property is assigned here by name. A property added to both
            // classes but left out of this list would come out null in the result, even when the
            // staged row has a value for it.
            return new GJ_Commodity
            {
                Batch_Number = Batch_Number,
                Closed = Closed,
                Code = Code,
                CodeContainsWeight = CodeContainsWeight,
                Comment = Comment,
                CurrenciesID = CurrenciesID,
                DateExpire = DateExpire,
                DisabledVAT = DisabledVAT,
                Excise = Excise,
                ExciseStockUnitsID = ExciseStockUnitsID,
                Excise_Number = Excise_Number,
                Expiration_period__months_ = Expiration_period__months_,
                GJ_ClassifierID = GJ_ClassifierID,
                GJ_CommodityAccountsID = GJ_CommodityAccountsID,
                GJ_CommodityID = GJ_CommodityID,
                GJ_CommodityTypesID = GJ_CommodityTypesID,
                GJ_GroupsID = GJ_GroupsID,
                GJ_ManufacturersID = GJ_ManufacturersID,
                MinStorage = MinStorage,
                Name = Name,
                NameInUnicode = NameInUnicode,
                Numeric = Numeric,
                OMPCountriesID = OMPCountriesID,
                OMPVatTypesID = OMPVatTypesID,
                OwnStockUnitSystemsID = OwnStockUnitSystemsID,
                Package = Package,
                Purchase_CurrenciesID = Purchase_CurrenciesID,
                Purchase_price = Purchase_price,
                Sale_CurrenciesID = Sale_CurrenciesID,
                Sale_price = Sale_price,
                Service = Service,
                Short_name = Short_name,
                StockUnitsID = StockUnitsID,
                StockUnitSystemsID = StockUnitSystemsID,
                Tax_on_imported_goods__ = Tax_on_imported_goods__,
                TMP_ResponsiblePersonsID = TMP_ResponsiblePersonsID,
                TMP_SpecInvoiceGroupsID = TMP_SpecInvoiceGroupsID,
                UCode = UCode,
                UName = UName,
                Unit = Unit,
                UnitPrice = UnitPrice,
                Unit_excise = Unit_excise,
                Unit_gross_weight = Unit_gross_weight,
                Unit_volume = Unit_volume,
                Unit_weight = Unit_weight,
                UShort_name = UShort_name
            };
        }
    }
}
