using System;
using System.Collections.Generic;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core
{
    /// <summary>
    /// A product as the selectors and document editors show it, and one line of a document once a
    /// quantity is chosen. Quantity is the stock in the default unit.
    /// </summary>
    public class ProductListItemModel
    {
        public int ProductId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string DefaultStockUnitName { get; set; }
        public string SelectedUnitsName { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal DefaultItemPrice { get; set; }
        public decimal ItemPriceWithoutClientDiscount { get; set; }
        public decimal ItemPriceBasedOnSalePriceType { get; set; }
        public decimal Quantity { get; set; }
        public decimal SelectedQuantity { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal SelectedStockUnitMeasure { get; set; }
        public int? SelectedUnitsID { get; set; }
        public int? StockUnitsID { get; set; }
        public int? StockUnitSystemsID { get; set; }
        public int? SalesPriceTypeId { get; set; }
        public int? PrioritySalesPriceTypeId { get; set; }
        public int? OMPVatTypesID { get; set; }
        public int? ExciseId { get; set; }
        public double? ExciseUnitPrice { get; set; }
        public bool ProductHasPriceType { get; set; }
        public bool? Service { get; set; }

        /// <summary>
        /// The stock counted in the selected unit: a balance of 36 pieces is 3 boxes of 12.
        /// </summary>
        public decimal AvailableQuantity => Quantity / (SelectedStockUnitMeasure > 0 ? SelectedStockUnitMeasure : 1);

        /// <summary>
        /// Same mapping as OMPClient.VatType.
        /// </summary>
        public VatTypes VatType => OMPVatTypesID == 1 ? VatTypes.Default : OMPVatTypesID == 2 ? VatTypes.Untaxed : OMPVatTypesID == 3 ? VatTypes.Zero : VatTypes.None;

        /// <summary>
        /// The waybill service's unit code for the selected unit; a unit it does not know is Other,
        /// sent with the unit's name.
        /// </summary>
        public int RSUnitId => Enum.TryParse(SelectedUnitsName, true, out RSUnitTypes unit) && Enum.IsDefined(typeof(RSUnitTypes), unit) ? (int)unit : (int)RSUnitTypes.Other;

        /// <summary>
        /// The '-'-separated record the product selector hands back to the document editors:
        /// id, quantity, unit id, unit name, unit measure, price, price type id (blank for none),
        /// default price, code, name, short name ('-' written as '^' in these three), stock, service, price
        /// before the client's discount. Numbers use the current culture, as the editors parse
        /// them; a stock below zero (a sale past it) goes as 0, since '-' separates the fields.
        /// </summary>
        public override string ToString()
        {
            return string.Join("-", ProductId, SelectedQuantity, SelectedUnitsID ?? StockUnitsID ?? 0, SelectedUnitsName,
                SelectedStockUnitMeasure, ItemPrice, SalesPriceTypeId, DefaultItemPrice, Code?.Replace('-', '^'), Name?.Replace('-', '^'),
                ShortName?.Replace('-', '^'), Math.Max(Quantity, 0), Service.GetValueOrDefault(), ItemPriceWithoutClientDiscount);
        }

        public static ProductListItemModel FromString(string value)
        {
            var fields = value.Split('-');
            var model = new ProductListItemModel
            {
                ProductId = int.Parse(fields[0]),
                SelectedQuantity = decimal.Parse(fields[1]),
                SelectedUnitsID = int.Parse(fields[2]),
                SelectedUnitsName = fields[3],
                SelectedStockUnitMeasure = decimal.Parse(fields[4]),
                ItemPrice = decimal.Parse(fields[5]),
                SalesPriceTypeId = string.IsNullOrWhiteSpace(fields[6]) ? (int?)null : int.Parse(fields[6]),
                DefaultItemPrice = decimal.Parse(fields[7]),
                Code = fields[8].Replace('^', '-'),
                Name = fields[9].Replace('^', '-'),
                ShortName = fields[10].Replace('^', '-'),
                Quantity = decimal.Parse(fields[11]),
                Service = bool.Parse(fields[12]),
                ItemPriceWithoutClientDiscount = fields.Length > 13 ? decimal.Parse(fields[13]) : 0
            };
            model.PrioritySalesPriceTypeId = model.SalesPriceTypeId;
            model.TotalPrice = model.SelectedQuantity * model.ItemPrice;
            return model;
        }
    }

    public class ProductListItemPriceDetailModel
    {
        public int ProductId { get; set; }
        public List<StockUnitModel> StockUnits { get; set; }
    }

    /// <summary>
    /// A unit a product can be sold in; Measure is how many default units it holds.
    /// </summary>
    public class StockUnitModel
    {
        public int StockUnitsID { get; set; }
        public string Name { get; set; }
        public decimal Measure { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal DefaultUnitPrice { get; set; }
    }

    public class SalesPriceTypeWithProductModel
    {
        public int SalesPriceTypeId { get; set; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public decimal DefaultPrice { get; set; }
        public decimal DiscountPercent { get; set; }
        public bool ProductHasNonDynamicPriceType { get; set; }
    }

    public class SalePriceTypeModel
    {
        public int SalePriceTypeId { get; set; }
        public string Name { get; set; }
        public string FieldName { get; set; }
    }

    public class QuantityAvailabilityCheckResultModel
    {
        public bool Available { get; set; }
        public List<string> NotAvailableProductNames { get; set; }
    }

    public class QuantityOnHandModel
    {
        public int ProductId { get; set; }
        public string Code { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string UnitOfMeasureName { get; set; }
        public decimal StartingBalance { get; set; }
        public decimal Sold { get; set; }
        public decimal Returned { get; set; }
        public decimal CurrentBalance { get; set; }
        public int SoldCount { get; set; }
        public int ReturnCount { get; set; }
    }

    /// <summary>
    /// Code, ShortName and ProductName go through ToQueryParam into LIKE filters.
    /// </summary>
    public class QuantityOnHandFilterModel
    {
        public string Code { get; set; }
        public string ShortName { get; set; }
        public string ProductName { get; set; }
        public string SortBy { get; set; }
    }
}
