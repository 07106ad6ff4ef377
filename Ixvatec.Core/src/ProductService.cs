/*
 * Answers product questions against the local database: whether selected quantities fit the stock
 * balance, which sale price applies for each price type, stock and movement totals per product,
 * and the price of each stock unit a product can be sold in. Each method builds SQL, runs it
 * through the injected database and maps rows to models. Most methods catch exceptions and return
 * an empty or null result instead. GetSalesPriceTypesByProduct also calls the invoice service once
 * for each price type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    public class ProductService : IProductService
    {
        private IxvatecDatabase _db;

        public ProductService()
        {
            _db = Injection.Database;
        }

        /// <summary>
        /// Quantities are grouped by product and compared, in default units, with the stored
        /// balance. Available starts true and becomes false at the first shortfall, with one
        /// message added for each short product. Products marked as a service are never reported.
        /// </summary>
        public QuantityAvailabilityCheckResultModel CheckQuantityAvailability(int ppcOperationId, List<ProductListItemModel> products)
        {
            var result = new QuantityAvailabilityCheckResultModel();
            result.Available = true;
            result.NotAvailableProductNames = new List<string>();
            var grouped = (products.GroupBy(x => x.ProductId));

            foreach (var item in grouped)
            {
                decimal balanceQuantity = 0;

                // A product with no balance row is treated as having zero in stock.
                var balance = _db.Query<PPC_Balances>($"select * from PPC_Balances where GJ_CommodityID = {item.Key}").FirstOrDefault();

                if (balance != null)
                {
                    balanceQuantity = (decimal)balance.Balance.GetValueOrDefault();
                }

                //if current operationId is passed, then add to balance calculation
                //count of products of current operation
                if (ppcOperationId > 0)
                {
                    // The operation's lines are queried again for each product group and only this
                    // product's lines are kept. Their default-unit quantities are added back, so
                    // amounts already recorded on the operation being edited count as available.
                    var currentOperationData = _db.Query<PPC_OperationData>($"select * from PPC_OperationData where PPC_OperationID = {ppcOperationId}");

                    if (currentOperationData != null)
                    {
                        var currentOperationProductData = currentOperationData.Where(x => x.GJ_CommodityID == item.Key).ToList();
                        if (currentOperationProductData != null && currentOperationProductData.Count > 0)
                        {
                            balanceQuantity = balanceQuantity + (decimal)currentOperationProductData.Sum(x => x.QuantityInDefaultUnit).GetValueOrDefault();
                        }
                    }
                }

                // Each line is converted to default units by multiplying by its unit measure, and
                // a measure of 0 or less counts as 1. For example, 3 boxes with measure 12 plus 5
                // lines with measure 0 give 36 + 5 = 41.
                var quantity = (item.Sum(x => x.SelectedQuantity * (x.SelectedStockUnitMeasure > 0 ? x.SelectedStockUnitMeasure : 1)));

                if (quantity > balanceQuantity)
                {
                    if (!item.Any(x => x.Service.HasValue && x.Service.Value))
                    {
                        // The message includes the product name, the summed quantity and the
                        // balance it exceeds.
                        result.NotAvailableProductNames.Add($"საქონლის: {item.FirstOrDefault().Name} მითითებული ჯამური რაოდენობა: {quantity} ცალი აღემატება არსებულ ნაშთს {balanceQuantity}");
                        result.Available = false;
                    }
                }
            }

            return result;
        }

        public List<SalesPriceTypeWithProductModel> GetSalesPriceTypesByProduct(int productId)
        {
            // The join condition compares the price type id with itself, so the product is paired
            // with each price type row. A non-default, non-dynamic type takes the stored price
            // named "SalePrice_" plus the type and falls back to the sale price. A dynamic type
            // with a discount takes sale price minus that percent (200 with 15 gives 170). Any
            // other type takes the plain sale price.
            string sql = $@"
			SELECT
			spt.SAP_SalePriceTypesID AS SalesPriceTypeId,
			spt.UComment AS Name,
            spt.Sale_price_type as FieldName,
			CASE			
			WHEN ifnull(spt.[System_default],0) = 0 AND spt.[Dynamic] = 0 THEN ifnull(d.Price,c.[Sale_price])
			WHEN spt.[Dynamic] <> 0 AND ifnull(spt.[DiscountPercent],0) <> 0 THEN  c.[Sale_price] - (c.[Sale_price] * (spt.[DiscountPercent] /100))
			ELSE c.[Sale_price] END AS DefaultPrice,
			ifnull(spt.[DiscountPercent],0) AS DiscountPercent
			FROM GJ_Commodity c
			LEFT JOIN SAP_SalePriceTypes spt on spt.SAP_SalePriceTypesID= spt.SAP_SalePriceTypesID
			LEFT JOIN PPC_NonDynamicSalePrices d ON ('SalePrice_' || spt.[Sale_price_type]) = d.FieldName AND c.GJ_CommodityID = d.GJ_CommodityID
			WHERE c.GJ_CommodityID = @productId
			";
            try
            {
                var priceTypes = _db.Query<SalesPriceTypeWithProductModel>(sql, productId).ToList();

                var invoiceSvc = Injection.GetInvoiceService();

                foreach (var item in priceTypes)
                {
                    // Called once for each price type, using the field name selected above.
                    item.ProductHasNonDynamicPriceType = invoiceSvc.ProductHasPriceType(productId, item.FieldName);
                }

                return priceTypes;
            }
            catch (Exception e)
            {
                // Any failure, including in the invoice service calls, yields an empty list.
                return new List<SalesPriceTypeWithProductModel>();
            }
        }
		
		public SalesPriceTypeWithProductModel GetSalesPriceByTypeAndProduct(int productId, int salesPriceTypeId)
        {
            // Uses the same price rules as GetSalesPriceTypesByProduct, narrowed to one price type
            // id. Returns null when nothing matches or the query throws.
            string sql = $@"
			SELECT
			spt.SAP_SalePriceTypesID AS SalesPriceTypeId,
			spt.UComment AS Name,
			CASE			
			WHEN ifnull(spt.[System_default],0) = 0 AND spt.[Dynamic] = 0 THEN ifnull(d.Price,c.[Sale_price])
			WHEN spt.[Dynamic] <> 0 AND ifnull(spt.[DiscountPercent],0) <> 0 THEN  c.[Sale_price] - (c.[Sale_price] * (spt.[DiscountPercent] /100))
			ELSE c.[Sale_price] END AS DefaultPrice,
			ifnull(spt.[DiscountPercent],0) AS DiscountPercent
			FROM GJ_Commodity c
			LEFT JOIN SAP_SalePriceTypes spt on spt.SAP_SalePriceTypesID = spt.SAP_SalePriceTypesID
			LEFT JOIN PPC_NonDynamicSalePrices d ON ('SalePrice_' || spt.[Sale_price_type]) = d.FieldName AND c.GJ_CommodityID = d.GJ_CommodityID
			WHERE c.GJ_CommodityID = @productId 
			AND spt.SAP_SalePriceTypesID = " + salesPriceTypeId.ToString();

            try
            {
                return _db.Query<SalesPriceTypeWithProductModel>(sql, productId).FirstOrDefault();
            }
            catch (Exception e)
            {
                return null;
            }
        }
        public List<QuantityOnHandModel> GetAll(QuantityOnHandFilterModel filter)
        {
            // Sort text is checked with the same pattern as the client list and falls back to
            // "c.UCode".
            var sortBy = string.IsNullOrWhiteSpace(filter.SortBy) || !Regex.IsMatch(filter.SortBy, @"^[\w\.\[\] ,]+$") ? "c.UCode" : filter.SortBy;

            List <QuantityOnHandModel> quantities = new List<QuantityOnHandModel>();

            // StartingBalance rebuilds stock before any movement: current + sold − returned, for
            // example 20 + 15 − 3 = 32. Sold and Returned sum default-unit quantities. SoldCount
            // and ReturnCount count operations, using distinct operation–product pairs, so two
            // lines of one product on one operation count once.
            string sql = $@"
			SELECT
			c.GJ_CommodityID AS ProductId,
			c.UCode AS Code,
			c.[UShort_name] AS ShortName,
			c.UName AS Name,
			un.UnitName as UnitOfMeasureName,
			ifnull(bal.Balance,0) + ifnull(counts.CountItems_Supply,0) - ifnull(counts.CountItems_RMA,0) AS StartingBalance,
			ifnull(counts.CountItems_Supply,0) AS Sold,
			ifnull(counts.CountItems_RMA,0) AS Returned,
			ifnull(bal.Balance,0) AS CurrentBalance,
			ifnull(op_counts.Count_Supply,0) AS SoldCount,
			ifnull(op_counts.Count_RMA,0) AS ReturnCount
			FROM 
			GJ_Commodity c
			LEFT JOIN OM_StockUnits un ON c.StockUnitsID = un.StockUnitsID
			LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
			LEFT JOIN 
			(
			SELECT
			da_i.GJ_CommodityID,			
			SUM(CASE WHEN op_i.[Operation_type] = 0 THEN da_i.QuantityInDefaultUnit ELSE 0 END) AS CountItems_Supply,
			SUM(CASE WHEN op_i.[Operation_type] = 1 THEN da_i.QuantityInDefaultUnit ELSE 0 END) AS CountItems_Order,
			SUM(CASE WHEN op_i.[Operation_type] = 2 THEN da_i.QuantityInDefaultUnit ELSE 0 END) AS CountItems_RMA
			FROM PPC_OperationData da_i
			INNER JOIN PPC_Operation op_i ON da_i.PPC_OperationID = op_i.PPC_OperationID
			WHERE op_i.[Operation_type] IN (0,1,2) 
			GROUP BY da_i.GJ_CommodityID
			) counts ON c.GJ_CommodityID = counts.GJ_CommodityID

			LEFT JOIN 
			(
			SELECT			
			da_i.GJ_CommodityID,
			SUM(CASE WHEN op_i.[Operation_type] = 0 THEN 1 ELSE 0 END) AS Count_Supply,
			SUM(CASE WHEN op_i.[Operation_type] = 1 THEN 1 ELSE 0 END) AS Count_Order,
			SUM(CASE WHEN op_i.[Operation_type] = 2 THEN 1 ELSE 0 END) AS Count_RMA			
			FROM 
			(
    			SELECT
    			DISTINCT
    			da_i_i.PPC_OperationID AS PPC_OperationID,
    			da_i_i.GJ_CommodityID AS GJ_CommodityID
    			FROM
    			PPC_OperationData da_i_i
			) AS da_i
    			INNER JOIN PPC_Operation op_i ON da_i.PPC_OperationID = op_i.PPC_OperationID
    			WHERE op_i.[Operation_type] IN (0,1,2) 
    			GROUP BY da_i.GJ_CommodityID
			) op_counts ON c.GJ_CommodityID = op_counts.GJ_CommodityID
			WHERE c.UCode LIKE ?
            And c.UShort_name LIKE ?
            And c.UName LIKE ?";
			
			sql = sql + " ORDER BY "+ sortBy;

            try
            {
                // The filter values are bound to the code, short name and product name
                // placeholders in that order. Any exception leaves the list empty.
                quantities = _db.Query<QuantityOnHandModel>(sql, filter.Code.ToQueryParam(), filter.ShortName.ToQueryParam(),filter.ProductName.ToQueryParam());
            }
            catch (Exception e)
            {
            }

            return quantities;
        }

        /// <summary>
        /// Lists each stock unit the product can be sold in, with a conversion measure and a price.
        /// Measure is 1 for the default unit, the relation's measure for a unit that is the
        /// relation's source, and its reciprocal otherwise. UnitPrice is the sale price times that
        /// measure: with a default piece price of 2.5 and a box that is the source of a 12-piece
        /// relation, the box costs 30.
        /// </summary>
        public ProductListItemPriceDetailModel GetPriceDetails(ProductListItemModel productModel)
        {
            var model = new ProductListItemPriceDetailModel();

            model.ProductId = productModel.ProductId;
            model.StockUnits = new List<StockUnitModel>();
			
						string sql = @"
			  SELECT 
			  DISTINCT
			  final.StockUnitsID,
				final.UnitName AS Name,
				CASE WHEN 	final.StockUnitsID = sour.StockUnitsID and final.StockUnitsID != def.StockUnitsID 
					THEN rel.Measure 
				    WHEN 	final.StockUnitsID = def.StockUnitsID 
					THEN 1 
				   ELSE 1/rel.Measure
				 END AS Measure,
				c.[Sale_price] * CASE WHEN 	
					final.StockUnitsID = sour.StockUnitsID and final.StockUnitsID != def.StockUnitsID 
					THEN rel.Measure 
				    WHEN 	final.StockUnitsID = def.StockUnitsID 
					THEN 1 
				   ELSE 1/rel.Measure
				 END  as UnitPrice,
				ifnull(c.[Sale_price],0) AS DefaultUnitPrice
			  FROM GJ_Commodity c
			  LEFT JOIN OM_StockUnits def on c.StockUnitsID = def.StockUnitsID
			  LEFT JOIN OM_StockUnitSystems syst on c.StockUnitSystemsID = syst.StockUnitSystemsID
			  LEFT JOIN OM_StockRelations rel on syst.StockUnitSystemsID = rel.StockUnitSystemsID
			  LEFT JOIN OM_StockUnits dest on rel.DestStockUnitID = dest.StockUnitsID
			  LEFT JOIN OM_StockUnits sour on rel.StockUnitsID = sour.StockUnitsID
			  LEFT JOIN OM_StockUnits final on final.StockUnitsID = dest.StockUnitsID OR final.StockUnitsID = sour.StockUnitsID
			  WHERE
			  (	 
			  c.StockUnitsID = dest.StockUnitsID 
			  OR
			  c.StockUnitsID = sour.StockUnitsID 
			  )
			  AND c.GJ_CommodityID = @productId";

			var result = _db.Query<StockUnitModel>(sql, productModel.ProductId).ToList();


			// When the product has no unit relations, a single entry is built from the list item:
			// its default unit, measure 1 and its own item price.
			if (result != null && result.Count > 0)
			{
				model.StockUnits = result;
			}
			else
			{
				model.StockUnits.Add(new StockUnitModel()
				{
					Measure = 1,
					UnitPrice = productModel.ItemPrice,
					DefaultUnitPrice = productModel.ItemPrice,
					StockUnitsID = productModel.StockUnitsID.GetValueOrDefault(),
					Name = productModel.DefaultStockUnitName
				});
			}

            return model;
        }
    }
}
