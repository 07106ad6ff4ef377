/*
 * Reads and writes sales orders held in PPC_Operation, with their lines in PPC_OperationData,
 * using the database from Injection.Database. SaveOrder and Delete keep the order number counter
 * in PPC_Counters in step: saving a new order raises it inside the save transaction, and deleting
 * the most recently numbered order lowers it. GetAll builds list rows with line counts and totals.
 * GetOrderClient and GetOrderProducts load an existing order for editing, and GetProducts lists
 * commodities with stock for picking. Every public method except GetAll catches exceptions; those
 * that return a value give an empty model or list, null, or -1 instead.
 */
using Ixvatec.Core.Db;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvatec.Core
{
    public class OrderService : IOrderService
    {
        private IxvatecDatabase _db;
        public OrderService()
        {
            _db = Injection.Database;
        }

        /// <summary>
        /// Deletes an order's lines, then the order, and steps the order number counter back down
        /// when the order held the last number issued, all in one transaction.
        /// </summary>
        public void Delete(int orderId)
        {
            var query = "select * from PPC_OperationData where PPC_OperationID = ?";
            // Exceptions are caught and discarded, so Delete reports neither success nor failure
            // to its caller.
            try
            {
                _db.RunInTransaction(() =>
                {
                    // ToList reads all the lines into memory before any are deleted, so no
                    // deletion runs while the query result is still being read.
                    foreach (var operationData in _db.Query<PPC_OperationData>(query, orderId).ToList())
                    {
                        _db.Delete<PPC_OperationData>(operationData.PPC_OperationDataID);
                    }

                    // The order is fetched before it is deleted because its DocumentNumber is
                    // needed for the counter. When no order has this id, null is passed, and the
                    // counter stays unchanged because null never equals the number built from the
                    // counter.
                    var order = _db.Find<PPC_Operation>(orderId);
                    _db.Delete<PPC_Operation>(orderId);
                    ReduceDocumentNumberCounter(order?.DocumentNumber);
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Only rows whose Operation_type equals the Order enum value are read, and the filter is
        /// then applied in memory. The filter itself must not be null, although each of its fields
        /// may be.
        /// </summary>
        public List<OrderListItemModel> GetAll(OrderListFilterModel filter)
        {
            List<PPC_Operation> orders = _db.Query<PPC_Operation>($"select * from PPC_Operation where Operation_type = {(int)OperationTypeEnum.Order}");

            if (!string.IsNullOrWhiteSpace(filter.Client))
            {
                // The client filter is a case-insensitive substring match on the client name; for
                // example, "ab" matches "Tabula".
                orders = orders.Where(o => o.ClientUName.ToLower().Contains(filter.Client.ToLower())).ToList();
            }
            if (filter.StartDate.HasValue)
            {
                // Only the date part is compared, and both bounds are inclusive. For example, a
                // StartDate of the 5th at 18:00 still keeps an order dated the 5th at 09:00;
                // EndDate works the same way.
                orders = orders.Where(x => x.Date.Value.Date >= filter.StartDate.Value.Date).ToList();
            }
            if (filter.EndDate.HasValue)
            {
                orders = orders.Where(x => x.Date.Value.Date <= filter.EndDate.Value.Date).ToList();
            }


            // The lines of every operation are loaded once and then matched to each order below by
            // PPC_OperationID.
            var operationsData = _db.Query<PPC_OperationData>("select * from PPC_OperationData");


            // ItemCount counts every line of the order, while SumAmount adds Final_price only over
            // lines not marked FreeSupply. A free line therefore counts toward ItemCount but not
            // toward the total.
            return orders.Select(op => new OrderListItemModel
            {
                DocumentNumber = op.DocumentNumber,
                ContractorName = op.ClientUName,
                CreateDate = op.Date,
                OrderId = op.PPC_OperationID,
                ItemCount = operationsData.Count(d => d.PPC_OperationID == op.PPC_OperationID),
                SumAmount = operationsData.Where(d => d.PPC_OperationID == op.PPC_OperationID && d.FreeSupply != true).Sum(x => x.Final_price) ?? 0,
            }).ToList();
        }

        
        public List<ProductListItemModel> GetProducts(ProductSelectorFilterModel filter, int orderId = 0)
        {
            // Quantity adds the commodity's balance to the amount already on the given order, so
            // stock held by the order being edited counts as available; for example, a balance of
            // 4 plus 3 on the order shows 7. A missing balance, order quantity or sale price
            // becomes 0, and the unit name prefers UUnitName over UnitName.
            var query = @"
				SELECT
				ifnull(c.[Sale_price],0) AS ItemPrice,
				c.UName AS [Name],
				c.UCode as [Code],
				c.UShort_name as [ShortName],
				c.GJ_CommodityID as ProductId,
				ifnull(bal.Balance,0) + ifnull(opdata.Quantity,0) AS [Quantity],
				ifnull(st_u.UUnitName, st_u.UnitName) AS DefaultStockUnitName		
				FROM GJ_Commodity c
				LEFT JOIN OM_StockUnits st_u ON c.StockUnitsID = st_u.StockUnitsID
				LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
				LEFT JOIN 
				(
				SELECT
				opd_i.Quantity,
				opd_i.GJ_CommodityID 
				FROM 
				PPC_OperationData opd_i WHERE opd_i.PPC_OperationID = @orderId
				) opdata on c.GJ_CommodityID = opdata.GJ_CommodityID
                WHERE c.UCode LIKE ?
                And c.UName LIKE ?";

            var productList = new List<ProductListItemModel>();
            try
            {
                // The first argument binds @orderId, the next two the two ? placeholders in
                // order; any error yields an empty list.
                productList = _db.Query<ProductListItemModel>(query, orderId, filter.Code.ToQueryParam(), filter.Name.ToQueryParam());
            }
            catch (Exception ex)
            {

            }

            return productList;
        }

        /// <summary>
        /// Writes the order header and replaces all its lines from products, returning the order
        /// id, or -1 on a failure caught after the header is built. An OrderId above 0 updates that
        /// order; an OrderId that is null, 0 or below inserts a new one and raises the number
        /// counter.
        /// </summary>
        public int SaveOrder(OrderClientModel client, List<ProductListItemModel> products)
        {
            try
            {
                // Expects at least one distributor row and an OMPClient row for client.ClientId.
                // The distributor supplies the warehouse and distributor ids, and the client row
                // supplies the address, GUID and short name copied onto the header.
                TMP_Distributors distributor = _db.Table<TMP_Distributors>().FirstOrDefault();

                OMPClient ompClient = _db.Query<OMPClient>("select * from OMPClient where OMPClientsID = ?", client.ClientId).FirstOrDefault();


                // The overall discount is the percent by which the sum of ItemPrice falls below
                // the sum of DefaultItemPrice: defaults summing to 200 and prices summing to 150
                // give (200 - 150) * 100 / 200 = 25. A zero default sum gives 0 instead of
                // dividing by zero. The result is rounded to ConfigValues.PriceRoundGrade decimal
                // places.
                var discountPercent = products.Sum(x => x.DefaultItemPrice) == 0 ? 0 : ((products.Sum(x => x.DefaultItemPrice) - products.Sum(x => x.ItemPrice)) * 100) / (products.Sum(x => x.DefaultItemPrice));

                // PPC_OperationID is the existing id when editing and 0 for a new order. The lines
                // below read it after Insert, so a new order relies on Insert filling in the
                // generated key.
                var operation = new PPC_Operation()
                {
                    DiscountPercent = Math.Round((double)discountPercent, ConfigValues.PriceRoundGrade),
                    Operation_type = (int)OperationTypeEnum.Order,
                    DocumentNumber = client.DocumentNumber,
                    ClientUName = client.ClientName,
                    OMPClientsID = client.ClientId,
                    ClientULegalAddress = ompClient.ULegalAddress,
                    ClientGUID = ompClient.GUID,
                    ClientURealAddress = ompClient.URealAddress,
                    ClientUShortName = ompClient.UShortName,
                    Date = client.Date,
                    OrderDeliveryDate = client.DeliveryDate,
                    ClientUCode = client.IdentificationNumber,
                    PPC_OperationID = client.OrderId.GetValueOrDefault(),
                    SalePriceTypesID = client.SalesPriceTypeId,
                    Comment = client.Comment,
                    WarehouseFromID = distributor.WarehousesID,
                    TMP_DistributorsID = distributor.TMP_DistributorsID,
                    RegistrationDate = client.Date
                };

                // Header, lines and counter are written in one transaction, so a failure part
                // way leaves nothing changed.
                _db.BeginTransaction();
                // Editing updates the header and deletes every existing line, so the order's lines
                // end up exactly as in products rather than merged with the old ones.
                if (client.OrderId.HasValue && client.OrderId > 0)
                {
                    _db.Update(operation);
                    foreach (var item in _db.Query<PPC_OperationData>("select * from PPC_OperationData where PPC_OperationID = ?", client.OrderId.Value))
                    {
                        _db.Delete(item);
                    }
                }
                else
                {
                    _db.Insert(operation);
                }

                foreach (var product in products)
                {
                    PPC_OperationData operationData = new PPC_OperationData();

                    operationData.PPC_OperationID = operation.PPC_OperationID;

                    operationData.FreeSupply = false;
                    // Final_price is the quantity times the discounted price; for example, 3 at
                    // 2.5 gives 7.5.
                    operationData.Final_price = (double)(product.SelectedQuantity * product.ItemPrice);
                    operationData.Quantity = (double)product.SelectedQuantity;
                    operationData.GJ_CommodityID = product.ProductId;
                    // A measure of 0 or less counts as 1. So 2 of a unit measuring 12 gives 24 in
                    // the default unit, and 2 with measure 0 gives 2.
                    operationData.QuantityInDefaultUnit = (double)(product.SelectedQuantity * (product.SelectedStockUnitMeasure > 0 ? product.SelectedStockUnitMeasure : 1));
                    // RealPrice is the price before client discount, falling back to ItemPrice
                    // when that price is 0. Default_unit_price repeats RealPrice.
                    operationData.RealPrice = (double)(product.ItemPriceWithoutClientDiscount == 0 ? product.ItemPrice : product.ItemPriceWithoutClientDiscount);
                    operationData.Price = (double)product.ItemPrice;
                    operationData.Default_unit_price = operationData.RealPrice;
                    operationData.StockUnitsID = product.SelectedUnitsID;
                    operationData.StockUnitMeasure = (double)(product.SelectedStockUnitMeasure > 0 ? product.SelectedStockUnitMeasure : 1);
                    operationData.VAT = 0;
                    operationData.VAT_Rate = 0;
                    // Each line takes the client's discount percent, not the overall
                    // discountPercent computed above.
                    operationData.DiscountPercent = client.DiscountPercent;
                    // A price type of 0 leaves SAP_SalePriceTypesID at its default.
                    if (product.SalesPriceTypeId != 0)
                    {
                        operationData.SAP_SalePriceTypesID = product.SalesPriceTypeId;
                    }
                    _db.Insert(operationData);

                    try
                    {
                        // The saved line is read back to check its stock unit. A line built
                        // without a unit, or one whose stored unit is missing although it was set,
                        // appends an entry to OrderService_log.txt in the database directory.
                        // Errors in this check are caught, so logging never aborts the save.
                        var savedOperationData = _db.Query<PPC_OperationData>("select * from PPC_OperationData where PPC_OperationDataID = ?", operationData.PPC_OperationDataID).FirstOrDefault();
                        if (operationData.StockUnitsID == null || operationData.StockUnitsID == 0)
                        {
                            string log = $"\nSave Date: {DateTime.Now}; \nPPC_OperationID: {operationData.PPC_OperationID}; \nPPC_OperationDataID: {operationData.PPC_OperationDataID}; \nProduct Name: {product.Name}";
                            using (System.IO.StreamWriter tw = new System.IO.StreamWriter(System.IO.Path.Combine(IxvatecDatabase.DirectoryPath, "OrderService_log.txt"), true))
                            {
                                tw.WriteLine(log);
                            }
                        }
                        else if (savedOperationData.StockUnitsID == null || savedOperationData.StockUnitsID == 0)
                        {
                            string log = $"\nSave Date: {DateTime.Now}; \nPPC_OperationID: {operationData.PPC_OperationID}; \nPPC_OperationDataID: {operationData.PPC_OperationDataID}; \nProduct Name: {product.Name}; \nStockUnitValue: {operationData.StockUnitsID}; \nComment: StockUnitsId was damaged while saving.";
                            using (System.IO.StreamWriter tw = new System.IO.StreamWriter(System.IO.Path.Combine(IxvatecDatabase.DirectoryPath, "OrderService_log.txt"), true))
                            {
                                tw.WriteLine(log);
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }


                }

                // The counter is raised only for new orders and inside the same transaction, so it
                // is rolled back along with the rest on failure.
                if (!client.OrderId.HasValue || client.OrderId <= 0)
                {
                    RiseDocumentNumberCounter();

                }
                _db.Commit();

                return operation.PPC_OperationID;

            }
            catch (Exception ex)
            {
                // Any caught failure rolls back, writes the exception to the Android debug log and
                // returns -1 in place of an id.
                _db.Rollback();
                Android.Util.Log.Debug("Save Exception", ex.ToString());
                return -1;
            }

        }

        /// <summary>
        /// Loads an order's header for editing, joining the client for its name, code and discount
        /// percent. Because of the inner join, an order whose client row is missing yields no row.
        /// The price type name comes from UComment and is null when no price type matches.
        /// </summary>
        public OrderClientModel GetOrderClient(int orderId)
        {
            var client = new OrderClientModel();
            var query = @"
			SELECT 
			cl.OMPClientsID AS ClientId,
			cl.UName AS ClientName,
cl.DiscountPercent as DiscountPercent,
			op.[Date] AS [Date],
			op.DocumentNumber AS DocumentNumber,
			cl.UCode AS IdentificationNumber,
			op.SalePriceTypesID AS SalesPriceTypeId,
			pr.UComment AS SalesPriceTypeName,
			op.Comment AS Comment,
			op.RS_WAYBILL_ID AS WaybillId,
			op.OrderDeliveryDate AS DeliveryDate
			FROM PPC_Operation op
			INNER JOIN OMPClient cl ON op.OMPClientsID = cl.OMPClientsID
			LEFT JOIN SAP_SalePriceTypes pr ON op.SalePriceTypesID = pr.SAP_SalePriceTypesID
			WHERE op.PPC_OperationID = @orderId";
            try
            {
                client = _db.Query<OrderClientModel>(query, orderId).FirstOrDefault() ?? client;
            }
            catch (Exception ex)
            {


            }
            // When no row was found, the empty model still carries orderId.
            client.OrderId = orderId;
            return client;
        }

        /// <summary>
        /// With orderId 0 no line matches and all commodities are returned with nothing selected;
        /// otherwise only commodities with a positive quantity on that order.
        /// </summary>
        public List<ProductListItemModel> GetOrderProducts(int orderId)
        {

            try
            {
                // The filter is one of two fixed strings, so the interpolation inserts no caller
                // data; orderId itself is bound to the ? placeholder.
                var whereOrderAmount = orderId == 0 ? "" : "where opdata.Quantity > 0";

                // Unlike GetProducts, Quantity here is the balance alone, and ItemPrice is the
                // line's RealPrice. TotalPrice is the selected quantity times that price, so 2 at
                // 5 gives 10, and a missing measure reads as 1.
                var query = $@"
				SELECT
				ifnull(opdata.RealPrice,0) AS ItemPrice,
				c.UName AS Name,
				c.UCode as Code,
				c.UShort_name as [ShortName],
				c.GJ_CommodityID as ProductId,
				ifnull(bal.Balance,0) AS Quantity,
				ifnull(opdata.Quantity,0) AS SelectedQuantity,
				ifnull(opdata.Quantity,0) * ifnull(opdata.RealPrice,0) AS TotalPrice,
				ifnull(opdata.StockUnitMeasure ,1) AS SelectedStockUnitMeasure,
				st_u.UUnitName AS SelectedUnitsName,
				st_u.StockUnitsID AS SelectedUnitsID,
				c.StockUnitsID AS StockUnitsID,
				c.Sale_price AS DefaultItemPrice,
				opdata.SAP_SalePriceTypesID AS SalesPriceTypeId
				FROM GJ_Commodity c
				LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
				LEFT JOIN 
				(
				SELECT
				opd_i.Quantity,
				opd_i.GJ_CommodityID,
				opd_i.StockUnitsID,
				opd_i.RealPrice,
				opd_i.SAP_SalePriceTypesID,
				opd_i.StockUnitMeasure
				FROM 
				PPC_OperationData opd_i WHERE opd_i.PPC_OperationID = ?
				) opdata on c.GJ_CommodityID = opdata.GJ_CommodityID
				LEFT JOIN OM_StockUnits st_u on opdata.StockUnitsID = st_u.StockUnitsID
				LEFT JOIN OM_StockRelations rel 
				ON opdata.StockUnitsID = rel.DestStockUnitID 
				AND c.StockUnitSystemsID = rel.StockUnitSystemsID	
				AND c.StockUnitsID != opdata.StockUnitsID
                {whereOrderAmount}";

                return _db.Query<ProductListItemModel>(query, orderId);
            }
            catch (Exception ex)
            {

                // Errors return null rather than an empty list, so callers must check for null.
                return null;
            }

        }

        /// <summary>
        /// Increments the first PPC_Counters row by one; the table is expected to hold a row.
        /// </summary>
        private void RiseDocumentNumberCounter()
        {
            var counter = _db.Query<PPC_Counters>("Select * from PPC_Counters").FirstOrDefault();
            counter.DocNoCounterForOrders += 1;
            _db.Update(counter);
        }
        private void ReduceDocumentNumberCounter(string documentNumber)
        {
            // Numbers take the form of the counter, then /P, then the first distributor's UCode.
            // With counter 57 and UCode D1, the last issued number is 57/PD1, and only that value
            // lowers the counter.
            var counter = _db.Query<PPC_Counters>("Select * from PPC_Counters").FirstOrDefault();
            // Only the last number issued goes back, so no later order's number is issued again.
            if (documentNumber != $"{counter.DocNoCounterForOrders}/P{_db.Table<TMP_Distributors>().FirstOrDefault()?.UCode}")
            {
                return;
            }
            counter.DocNoCounterForOrders -= 1;
            // The counter never goes below 1: at 1, a match lowers it to 0 and it is then set back
            // to 1.
            if (counter.DocNoCounterForOrders < 1)
            {
                counter.DocNoCounterForOrders = 1;
            }
            _db.Update(counter);
        }
    }
}
