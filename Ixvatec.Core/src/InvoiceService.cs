/*
 * Keeps supply documents in the device database: each is a PPC_Operation header with
 * Operation_type Supply plus its PPC_OperationData lines. Saving and deleting one moves the
 * commodity balances in PPC_Balances and the supply document-number counter in PPC_Counters.
 * Listing reads products, clients and price types for the selectors. The class also builds the
 * revenue service's invoice and waybill templates from a saved operation, Config settings and the
 * distributor row. It writes waybill details back, and stores the last choices in Config so the
 * next template starts from them. The database is the only shared state. Before an operation's
 * lines are removed, their quantities go back to stock. GenerateDocumentNumber only offers the
 * next number; SaveInvoice raises the counter for a new document, and Delete lowers it when the
 * last issued number is removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Util;
using System.Linq;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;
using Ixvatec.Core.Models;
using Ixvatec.Core.WBS;

namespace Ixvatec.Core
{
    public class InvoiceService : IInvoiceService
    {
        /// <summary>
        /// The device database taken from Injection when the service is made; every query, update
        /// and transaction of the service goes through it.
        /// </summary>
        IxvatecDatabase _db;

        public InvoiceService()
        {
            _db = Injection.Database;
        }

        /// <summary>
        /// Removes one supply document in a single transaction, so either all of its lines,
        /// balances, header and counter change or none do. Stock is given back per line. For
        /// example, a line of 3 boxes with a measure of 12 adds 36 to the commodity's balance.
        /// </summary>
        public void Delete(int invoiceId)
        {
            _db.RunInTransaction(() =>
            {
                // The document's lines are read first, since each one carries the quantity that
                // has to return to stock.
                var ppcOps = _db.Query<PPC_OperationData>($"select * from PPC_OperationData " +
                                                          $"where PPC_OperationID = {invoiceId}");

                foreach (var op in ppcOps)
                {
                    var balance = _db.Query<PPC_Balances>($"select * from PPC_Balances " +
                                                          $"where GJ_CommodityID = {op.GJ_CommodityID}").FirstOrDefault();

                    // A commodity that cannot be found counts as not a service, so its balance is
                    // restored. A line with no balance row restores nothing, but the line is still
                    // deleted.
                    if (balance != null && _db.Find<GJ_Commodity>(op.GJ_CommodityID)?.Service != true)
                    {
                        balance.Balance = balance.Balance + op.QuantityInDefaultUnit;
                        _db.Update(balance);
                    }

                    _db.Delete(op);
                }

                // The header is read before it is deleted so that its number can go to the
                // counter. An unknown id passes null, which matches no issued number, so the
                // counter stays as it is.
                var supply = _db.Find<PPC_Operation>(invoiceId);
                _db.Delete<PPC_Operation>(invoiceId);
                ReduceDocumentNumberCounter(supply?.DocumentNumber);
            });
        }

        /// <summary>
        /// Lists supplies only, with the filters applied in memory after the query. The client
        /// filter keeps names that contain the text in any letter case. Dates are compared by
        /// calendar day, so an EndDate at any hour still includes the whole of that day.
        /// </summary>
        public List<InvoiceListItemModel> GetAll(InvoiceListFilterModel filter)
        {
            var query = $"select * from PPC_Operation " +
                        $"where Operation_type = {(int)InvoiceOperation.Supply}";

            var supplies = _db.Query<PPC_Operation>(query);

            if (!string.IsNullOrWhiteSpace(filter.Client))
            {
                // Both sides are lowercased, so "abc" finds a client named "ABC Ltd". A blank
                // filter keeps every supply.
                supplies = supplies.Where(o => o.ClientUName.ToLower().Contains(filter.Client.ToLower())).ToList();
            }

            if (filter.StartDate != null)
            {
                supplies = supplies.Where(x => x.Date.Value.Date >= filter.StartDate.Value.Date).ToList();
            }

            if (filter.EndDate != null)
            {
                supplies = supplies.Where(x => x.Date.Value.Date <= filter.EndDate.Value.Date).ToList();
            }

            // All lines of all operations are read in one query and matched to each supply in
            // memory, instead of one query per supply.
            var operationsData = _db.Query<PPC_OperationData>($"select * from PPC_OperationData");

            // ItemCount counts every line, free ones included. SumAmount adds Final_price only for
            // lines whose FreeSupply is not true, with null counting as false; a null Final_price
            // adds nothing. For example, lines of 10, 5 (free) and 7 give a count of 3 and a sum
            // of 17.
            return supplies.Select(op => new InvoiceListItemModel()
            {
                DocumentNumber = op.DocumentNumber,
                ContractorName = op.ClientUName,
                CreateDate = op.Date,
                InvoiceId = op.PPC_OperationID,
                ItemCount = operationsData.Count(data => data.PPC_OperationID == op.PPC_OperationID),
                SumAmount = operationsData.Where(data => data.PPC_OperationID == op.PPC_OperationID &&
                                                         !data.FreeSupply.GetValueOrDefault())
                    .Sum(x => x.Final_price).GetValueOrDefault()
            }).ToList();
        }

        /// <summary>
        /// Links a payment to a supply header. An id with no matching operation changes nothing.
        /// </summary>
        public void UpdatePaymentIdOnInvoice(int invoiceId, int paymentId)
        {
            var op = _db
                .Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {invoiceId}")
                .FirstOrDefault();

            if (op != null)
            {
                op.PaymentId = paymentId;
                _db.Update(op);
            }
        }

        /// <summary>
        /// Returns every commodity that matches the filter's code, short name and name; blank
        /// fields match all. Each row has its stock balance (0 when there is no row), its default
        /// stock unit, and its Sale_price as DefaultItemPrice. ItemPrice is the chosen price type's
        /// DefaultPrice when the subquery yields one, otherwise Sale_price. ProductHasPriceType is
        /// then set for each row.
        /// </summary>
        public List<ProductListItemModel> GetProducts(ProductSelectorFilterModel filter, int invoiceId = 0, bool quantityMoreThanZero = true, int? priceTypeId = null)
        {
            // SortBy is placed in ORDER BY as written, so it must name a column under the query's
            // aliases, such as c.UName. A blank value sorts by commodity code.
            var sortBy = !string.IsNullOrWhiteSpace(filter.SortBy) ? filter.SortBy : $"c.UCode";

            try
            {
                // The subquery prices each commodity under the price type whose id is priceTypeId,
                // with null becoming 0. A type with no discount and Dynamic = 0 uses the stored
                // PPC_NonDynamicSalePrices row whose FieldName is 'SalePrice_' plus the type's
                // Sale_price_type, falling back to Sale_price. A dynamic type with a discount
                // takes that percent off Sale_price. Any other type keeps Sale_price. For example,
                // Sale_price 50 under a dynamic 10 percent type gives 45.
                var query = @$"
				SELECT
				    coalesce(pr_det.DefaultPrice, c.[Sale_price]) AS ItemPrice,
    			c.UName AS [Name],
    			c.UCode as [Code],
    			c.UShort_name as [ShortName],
    			c.GJ_CommodityID as ProductId,
    			ifnull(bal.Balance,0) AS [Quantity],
    			def_st.UUnitName AS DefaultStockUnitName,
    			def_st.StockUnitsID as StockUnitsID,
    			c.StockUnitSystemsID,
    			c.Sale_price AS DefaultItemPrice,
    			c.Service 
				FROM GJ_Commodity c
				LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
				LEFT JOIN OM_StockUnits def_st ON c.StockUnitsID = def_st.StockUnitsID
				LEFT JOIN
				(
    			SELECT		
    			    c.GJ_CommodityID,
    			CASE	
        			WHEN ifnull(spt.[DiscountPercent],0) = 0 AND spt.[Dynamic] = 0 THEN ifnull(d.Price,c.[Sale_price])
        			WHEN spt.[Dynamic] <> 0 AND ifnull(spt.[DiscountPercent],0) <> 0 THEN  c.[Sale_price] - (c.[Sale_price] * (spt.[DiscountPercent] /100))
    			ELSE c.[Sale_price] END AS DefaultPrice
    			FROM GJ_Commodity c
    			LEFT JOIN SAP_SalePriceTypes spt on spt.SAP_SalePriceTypesID = spt.SAP_SalePriceTypesID
    			LEFT JOIN PPC_NonDynamicSalePrices d ON ('SalePrice_' || spt.[Sale_price_type]) = d.FieldName AND c.GJ_CommodityID = d.GJ_CommodityID
    			WHERE spt.SAP_SalePriceTypesID = " + priceTypeId.GetValueOrDefault().ToString()+") as pr_det ON c.GJ_CommodityID = pr_det.GJ_CommodityID" +
                    @"
                    WHERE c.UCode LIKE ?
                    And c.UShort_name LIKE ?
                    And c.UName LIKE ?";

                query += $" ORDER BY {sortBy}";

                // The three filter texts fill the LIKE placeholders in order: code, then short
                // name, then name. ToQueryParam wraps each one as %text%.
                List<ProductListItemModel> list = _db.Query<ProductListItemModel>(query, filter.Code.ToQueryParam(), filter.ShortName.ToQueryParam(), filter.Name.ToQueryParam());
                // The flag is checked against the FieldName of the requested price type. When no
                // type is found, the name is null and the lookup is for 'SalePrice_' alone.
                SalePriceTypeModel priceType = GetSalePriceTypes(priceTypeId).FirstOrDefault();
                    foreach (var product in list)
                    {
                         product.ProductHasPriceType = ProductHasPriceType(product.ProductId, priceType?.FieldName);
                    }
                    return list;
            }
            catch (Exception e)
            {
                // Any error in the query or in the mapping gives an empty list, the same result as
                // no match.
                return new List<ProductListItemModel>();
            }
        }

        /// <summary>
        /// True when a stored price row exists for the commodity under 'SalePrice_' followed by the
        /// given type name, that is, the product has its own fixed price for that type.
        /// </summary>
        public bool ProductHasPriceType(int productId, string priceTypeName)
        {
            var query =
                "select * from PPC_NonDynamicSalePrices where FieldName = ? and GJ_CommodityID = ?";
            return _db.Query<PPC_NonDynamicSalePrices>(query, $"SalePrice_{priceTypeName}", productId).FirstOrDefault() != null;
        }

        /// <summary>
        /// Selling without stock is allowed only when a PPC_Counters row exists and its
        /// DontPermitNoCommodityBalanceSale equals false. No row, or any other value, forbids it.
        /// </summary>
        public bool AllowDisbalance()
        {
            var retval = false;
            var counter = _db.Query<PPC_Counters>("select * from PPC_Counters")?.FirstOrDefault();
            if (counter != null)
            {
                retval = counter.DontPermitNoCommodityBalanceSale == false;
            }

            return retval;
        }

        /// <summary>
        /// Writes a supply header from the client model and its lines from the selected products.
        /// With InvoiceOperationId above 0 it replaces that document's lines; otherwise it creates
        /// a new document. It returns the operation id, or -1 after a rollback on any failure.
        /// </summary>
        public int SaveInvoice(InvoiceClientModel client, List<ProductListItemModel> products)
        {
            int invoiceId = -1;

            try
            {
                // The first distributor row gives the warehouse and distributor ids. The client
                // row gives the addresses, GUID and short name copied onto the header.
                var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault();
                var ompClient =
                    _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {client.ClientId}")
                        .FirstOrDefault();
                // The header discount is the share by which the chosen prices fall below the
                // default prices, summed per unit and not weighted by quantity: (sum of defaults −
                // sum of chosen) × 100 / sum of defaults, and 0 when the defaults sum to 0. For
                // example, defaults 100 and 50 with chosen prices 90 and 45 give 15 × 100 / 150 =
                // 10, rounded to PriceRoundGrade.
                var discountPercent = products.Sum(x => x.DefaultItemPrice) == 0 ? 0 :
                    ((products.Sum(x => x.DefaultItemPrice) - products.Sum(x => x.ItemPrice)) * 100) /
                    products.Sum(x => x.DefaultItemPrice);
                // For an edit the header keeps the stored PPC_OperationID, so Update targets that
                // row. For a new document the id is 0, and the id that Insert gives the object is
                // then used by the lines and returned.
                var invoice = new PPC_Operation
                {
                    DiscountPercent = Math.Round((double)discountPercent,ConfigValues.PriceRoundGrade),
                    Operation_type = (int) InvoiceOperation.Supply,
                    DocumentNumber = client.DocumentNumber,
                    ClientUName = client.ClientName,
                    OMPClientsID = client.ClientId,
                    ClientULegalAddress = ompClient.ULegalAddress,
                    ClientGUID = ompClient.GUID,
                    ClientURealAddress = ompClient.URealAddress,
                    ClientUShortName = ompClient.UShortName,
                    Date = client.Date,
                    ClientUCode = client.IdentificationNumber,
                    SalePriceTypesID = client.SalesPriceTypeId,
                    Comment = client.Comment,
                    WarehouseFromID = distributor.WarehousesID,
                    TMP_DistributorsID = distributor.TMP_DistributorsID,
                    RegistrationDate = client.Date,
                    PPC_OperationID = client.InvoiceOperationId.GetValueOrDefault(),
                    PaymentId = client.PaymentId
                };

                // Header, lines, balances and counter are written in one transaction, so a failure
                // part way leaves nothing changed and no id is handed back.
                _db.BeginTransaction();
                // An edit copies every RS_ field and Trailer from the stored row. The new header
                // object starts with them empty, and Update writes whole rows, so without the copy
                // the waybill data already recorded would be cleared.
                if (client.InvoiceOperationId != null && client.InvoiceOperationId > 0)
                {
                    var existingInvoice = _db.Query<PPC_Operation>(
                        $"select * from PPC_Operation where PPC_OperationID = {client.InvoiceOperationId}").FirstOrDefault();
                    invoice.RS_ACTIVATE_DATE = existingInvoice.RS_ACTIVATE_DATE;
                    invoice.Trailer = existingInvoice.Trailer;
                    invoice.RS_BEGIN_DATE = existingInvoice.RS_BEGIN_DATE;
                    invoice.RS_CAR_NUMBER = existingInvoice.RS_CAR_NUMBER;
                    invoice.RS_CLOSE_DATE = existingInvoice.RS_CLOSE_DATE;
                    invoice.RS_COMMENT = existingInvoice.RS_COMMENT;
                    invoice.RS_CREATE_DATE = existingInvoice.RS_CREATE_DATE;
                    invoice.RS_DELIVERY_DATE = existingInvoice.RS_DELIVERY_DATE;
                    invoice.RS_DRIVER_ISRESIDENT = existingInvoice.RS_DRIVER_ISRESIDENT;
                    invoice.RS_DRIVER_NAME = existingInvoice.RS_DRIVER_NAME;
                    invoice.RS_DRIVER_PIN = existingInvoice.RS_DRIVER_PIN;
                    invoice.RS_END_ADDRESS = existingInvoice.RS_END_ADDRESS;
                    invoice.RS_OTHER_TRANSPORT = existingInvoice.RS_OTHER_TRANSPORT;
                    invoice.RS_PARENT_WAYBILL_ID = existingInvoice.RS_PARENT_WAYBILL_ID;
                    invoice.RS_PASSEDBY = existingInvoice.RS_PASSEDBY;
                    invoice.RS_RECEIVEDBY = existingInvoice.RS_RECEIVEDBY;
                    invoice.RS_SENDER = existingInvoice.RS_SENDER;
                    invoice.RS_SENDER_CODE = existingInvoice.RS_SENDER_CODE;
                    invoice.RS_START_ADDRESS = existingInvoice.RS_START_ADDRESS;
                    invoice.RS_STATUS_CODE = existingInvoice.RS_STATUS_CODE;
                    invoice.RS_STATUS_DESCRIPTION = existingInvoice.RS_STATUS_DESCRIPTION;
                    invoice.RS_TRANSPORT_COST = existingInvoice.RS_TRANSPORT_COST;
                    invoice.RS_TRANSPORT_MODE = existingInvoice.RS_TRANSPORT_MODE;
                    invoice.RS_TRANSPORT_PAYER = existingInvoice.RS_TRANSPORT_PAYER;
                    invoice.RS_VAT_ID = existingInvoice.RS_VAT_ID;
                    invoice.RS_VAT_NUMBER = existingInvoice.RS_VAT_NUMBER;
                    invoice.RS_VAT_REGDATE = existingInvoice.RS_VAT_REGDATE;
                    invoice.RS_VAT_SERIAL = existingInvoice.RS_VAT_SERIAL;
                    invoice.RS_VAT_Status = existingInvoice.RS_VAT_Status;
                    invoice.RS_WAYBILL_ID = existingInvoice.RS_WAYBILL_ID;
                    invoice.RS_WAYBILL_NUMBER = existingInvoice.RS_WAYBILL_NUMBER;
                    invoice.RS_WAYBILL_TYPE = existingInvoice.RS_WAYBILL_TYPE;
                    
                    _db.Update(invoice);

                    // The old lines go back to stock exactly as in Delete and are then removed, so
                    // the new lines below take their quantities from the restored balances.
                    foreach (var op in _db.Query<PPC_OperationData>(
                                 $"select * from PPC_OperationData where PPC_OperationID = {client.InvoiceOperationId.Value}")
                             )
                    {
                        var balance = _db.Query<PPC_Balances>($"select * from PPC_Balances where GJ_CommodityID = {op.GJ_CommodityID}").FirstOrDefault();

                        if (balance != null && _db.Find<GJ_Commodity>(op.GJ_CommodityID)?.Service != true)
                        {
                            balance.Balance = balance.Balance + op.QuantityInDefaultUnit;
                            _db.Update(balance);
                        }

                        _db.Delete(op);
                    }
                }
                else
                {
                    _db.Insert(invoice);
                }

                // One PPC_OperationData line is inserted per product, in list order, each under
                // the header's id.
                foreach (var p in products)
                {
                    var commQuery = $"select * from GJ_Commodity where GJ_CommodityID = {p.ProductId}";
                    var commodity = _db.Query<GJ_Commodity>(commQuery).FirstOrDefault();
                    
                    // Final_price is quantity times the chosen unit price. QuantityInDefaultUnit
                    // scales the quantity by the chosen unit's measure, using 1 when the measure
                    // is not positive. For example, 2 units with measure 6 at price 3 give
                    // Final_price 6 and 12 default units. RealPrice is the price before the
                    // client's discount when that is known (nonzero), otherwise the chosen price.
                    var invoiceData = new PPC_OperationData
                    {
						PPC_OperationID = invoice.PPC_OperationID,
						FreeSupply = false,
						Final_price = (double)(p.SelectedQuantity * p.ItemPrice),
						Quantity = (double)p.SelectedQuantity,
						GJ_CommodityID = p.ProductId,
						QuantityInDefaultUnit = (double)(p.SelectedQuantity * (p.SelectedStockUnitMeasure > 0 ? p.SelectedStockUnitMeasure : 1)), 
						RealPrice = (double)(p.ItemPriceWithoutClientDiscount == 0 ? p.ItemPrice : p.ItemPriceWithoutClientDiscount),
						Price = (double)p.ItemPrice
                    };

                    // Default_unit_price mirrors RealPrice, the measure follows the same rule of 1
                    // for non-positive values, VAT fields are stored as 0, and the client's
                    // discount percent goes on every line.
                    invoiceData.Default_unit_price = invoiceData.RealPrice;
					invoiceData.StockUnitsID = p.SelectedUnitsID;
                    invoiceData.StockUnitMeasure = (double)(p.SelectedStockUnitMeasure > 0 ? p.SelectedStockUnitMeasure : 1);
                    invoiceData.VAT = 0;
                    invoiceData.VAT_Rate = 0;

					invoiceData.DiscountPercent = client.DiscountPercent;
					// The line keeps a price type only when the product carries a nonzero one;
					// otherwise the column keeps its default.
					if (p.SalesPriceTypeId != null && p.SalesPriceTypeId != 0)
                    {
                        invoiceData.SAP_SalePriceTypesID = p.SalesPriceTypeId;
                    }

                    _db.Insert(invoiceData);

                    var balQuery = $"select * from PPC_Balances where GJ_CommodityID = {invoiceData.GJ_CommodityID}";
                    
                    // The balance is read again for each line, so two lines of the same commodity
                    // both reduce it, one after the other.
                    var balance = _db.Query<PPC_Balances>(balQuery).FirstOrDefault();

                    // Stock drops by the default-unit quantity only when a balance row exists and
                    // the commodity is not a service. The continue skips only this balance step,
                    // because the line has already been inserted.
                    if (balance != null)
                    {
                        if (commodity.Service != null && commodity.Service == true)
                        {
                            continue;
                        }
                        
                        balance.Balance = balance.Balance - invoiceData.QuantityInDefaultUnit;
                        _db.Update(balance);
                    }
                }

                // Only a new document raises the supply counter, taking the number
                // GenerateDocumentNumber offered. An edit keeps its number and leaves the counter
                // unchanged.
                if (client.InvoiceOperationId == null ||
                    (client.InvoiceOperationId != null && client.InvoiceOperationId <= 0))
                {
                    RiseDocumentNumberCounter();
                }
                _db.Commit();

                return invoice.PPC_OperationID;
            }
            catch (Exception e)
            {
                // The rollback undoes the header, lines, balances and counter together. The error
                // then goes to the debug log and is appended to InvoiceOperation_log.txt in the
                // database directory. Any error while logging is ignored, so -1 is still returned.
                _db.Rollback();
                try
                {
                    Android.Util.Log.Debug("Save Exception", e.ToString());

                    using StreamWriter outputFile = new StreamWriter(Path.Combine(IxvatecDatabase.DirectoryPath, "InvoiceOperation_log.txt"), true);
                    outputFile.WriteLine(e.ToString());
                }
                catch (Exception)
                {

                }

                return invoiceId;
            }
        }

        /// <summary>
        /// With a nonzero id, GetInvoiceProducts keeps only commodities that have a positive
        /// quantity on the document. This therefore asks whether all of the document's goods are
        /// services; a document with no such lines counts as all services.
        /// </summary>
        public bool IsServiceOp(int invoiceId)
        {
            return GetInvoiceProducts(invoiceId).All(x => x.Service != null && (bool) x.Service);
        }

        /// <summary>
        /// Lists clients for the selector with two debt figures each. Any client listed in
        /// OMPClientsParameter is left out; that is where GetGoodsForInvoice finds the seller.
        /// Code, short name and name filter as in GetProducts, SortBy works the same way, and a
        /// query error is swallowed so an empty list comes back.
        /// </summary>
        public List<ClientSelectorItemModel> GetClients(ClientSelectorFilterModel filter)
        {
            var sortBy = !string.IsNullOrWhiteSpace(filter.SortBy) ? filter.SortBy : $"c.UCode";

            var clients = new List<ClientSelectorItemModel>();

                // CurrentDebt starts from the client's Current_balance, and CurrentDistributorDebt
                // from its PPC_DistrClientDebt row. Both then add the totals of supply lines (type
                // 0), subtract return lines (type 2), subtract income payments (Type 0) and add
                // outgoing payments (Type 1); any missing part counts as 0. For example, balance
                // 100 with supplies 40, returns 10 and income 50 gives 80.
                var query = @$"
				SELECT
				c.OMPClientsID AS ClientId,
				c.UCode AS IdentificationNumber,
				c.UName AS Name,    
                c.GUID as ClientGuid,
                c.Lat,
                c.Long, 
				c.URealAddress AS [Address],
                c.DiscountPercent as DiscountPercent,
				ifnull(c.[Current_balance],0) 
				+ ifnull(dept.FinalPrice_Supply,0)
				- ifnull(dept.FinalPrice_RMA,0) 
				- ifnull(pmt.Amount_Income,0)
				+ ifnull(pmt.Amount_Outcome,0)
				AS CurrentDebt,				
				ifnull(cl_de.Debt,0) 
				+ ifnull(dept.FinalPrice_Supply,0)
				- ifnull(dept.FinalPrice_RMA,0) 
				- ifnull(pmt.Amount_Income,0)
				+ ifnull(pmt.Amount_Outcome,0)
				AS CurrentDistributorDebt,
				c.UShortName AS  ShortName,
				c.URealAddress AS RealAddress,
				c.ULegalAddress AS LegalAddress
				FROM OMPClient c
				LEFT JOIN PPC_DistrClientDebt cl_de on c.OMPClientsID = cl_de.OMPClientsID
				LEFT JOIN 
				(
				SELECT
				op_i.OMPClientsID,
				SUM(CASE WHEN op_i.[Operation_type] = 0 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_Supply,
				SUM(CASE WHEN op_i.[Operation_type] = 1 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_Order,
				SUM(CASE WHEN op_i.[Operation_type] = 2 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_RMA
				FROM PPC_OperationData da_i
				INNER JOIN PPC_Operation op_i ON da_i.PPC_OperationID = op_i.PPC_OperationID
				WHERE op_i.[Operation_type] IN (0,1,2) 
				GROUP BY op_i.OMPClientsID
				) dept ON c.OMPClientsID = dept.OMPClientsID
				LEFT JOIN 
				(
    			SELECT
    			p_i.OMPClientsID,
    			SUM(CASE WHEN p_i.[Type] = 0 THEN p_i.[Amount] ELSE 0 END) AS Amount_Income,
    			SUM(CASE WHEN p_i.[Type] = 1 THEN p_i.[Amount] ELSE 0 END) AS Amount_Outcome
    			FROM PPC_Payments p_i				
    			GROUP BY p_i.OMPClientsID
				) pmt 
                ON c.OMPClientsID = pmt.OMPClientsID
				WHERE c.OMPClientsID NOT IN
				(SELECT cl_par.OMPClientsID FROM OMPClientsParameter cl_par)
                And c.UCode LIKE ?
                And c.UShortName LIKE ?
                And c.UName LIKE ?";

                query += $" ORDER BY {sortBy}";
            
                try
                {
                    clients = _db.Query<ClientSelectorItemModel>(query, filter.Code.ToQueryParam(),
                        filter.ShortName.ToQueryParam(),
                        filter.Name.ToQueryParam());
                }
                catch (Exception e)
                {

                }
            
            return clients;
        }

        /// <summary>
        /// Returns all sale price types, or only the one with the given id. The columns are renamed
        /// to SalePriceTypeModel's SalePriceTypeId, Name and FieldName.
        /// </summary>
        public List<SalePriceTypeModel> GetSalePriceTypes(int? priceTypeId = null)
        {
            var query = $"";
            if (priceTypeId != null)
            {
                query = $"where SAP_SalePriceTypesID = {priceTypeId}";
            }
            return _db.Query<SalePriceTypeModel>(@$"select SAP_SalePriceTypesID as SalePriceTypeId, 
UComment as Name, 
Sale_price_type as FieldName from SAP_SalePriceTypes " + query);
        }

        /// <summary>
        /// Offers the next number for the operation type as counter + 1, then "/P", then the
        /// distributor's UCode. For example, counter 41 and UCode 7 give "42/P7"; a null counter
        /// gives 1. The count itself is not raised here; only a new-year reset is stored. The
        /// result is null when storing the counters fails, and empty for a type other than Supply,
        /// Orders or RMA.
        /// </summary>
        public string GenerateDocumentNumber(int operationType = (int) InvoiceOperation.Supply)
        {
            string retval = "";
            var counters = _db.Query<PPC_Counters>("select * from PPC_Counters")
                ?.FirstOrDefault();
            var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors")?.FirstOrDefault();
			
            if (operationType == (int) InvoiceOperation.Supply)
            {
                // When the calendar year differs from the stored one, the year is recorded and the
                // count set to 0, so the first number of the year is 1. Orders and returns keep
                // their own year and count in the same way.
                if (DateTime.Today.Year != counters.YearForSupplyOperationsCounter)
                {
                    counters.YearForSupplyOperationsCounter = DateTime.Today.Year;
                    counters.DocNoCounterForSupplyOperations = 0;
                }
                
                retval = $@"{(counters.DocNoCounterForSupplyOperations == null ? 1 : counters.DocNoCounterForSupplyOperations + 1)}/P{distributor.UCode}";
            }
            
            if (operationType == (int) InvoiceOperation.Orders)
            {
                if (DateTime.Today.Year != counters.YearForOrdersCounter)
                {
                    counters.YearForOrdersCounter = DateTime.Today.Year;
                    counters.DocNoCounterForOrders = 0;
                }
                
                retval = $@"{(counters.DocNoCounterForOrders == null ? 1 : counters.DocNoCounterForOrders + 1)}/P{distributor.UCode}";
            }
            
            if (operationType == (int) InvoiceOperation.RMA)
            {
                if (DateTime.Today.Year != counters.YearForReturns)
                {
                    counters.YearForReturns = DateTime.Today.Year;
                    counters.DocNoCounterForReturns = 0;
                }
                
                retval = $@"{(counters.DocNoCounterForReturns == null ? 1 : counters.DocNoCounterForReturns + 1)}/P{distributor.UCode}";
            }
			
            // The counters row is written back so that a year reset sticks even when no document
            // is saved afterwards.
            try
            {
                _db.Update(counters);
            }
            catch (Exception e)
            {
                return null;
            }

            return retval;
        }

        /// <summary>
        /// Compares numbers without regard to letter case, only among operations of the same type.
        /// It skips the operation with the given id, so an edited document does not clash with its
        /// own number; a null id compares against every operation.
        /// </summary>
        public bool DocumentNumberExists(int? ppc_operationId, string number, int operationType)
        {
            //Check if any operation with this number that is not current operation exists 
            return _db.Table<PPC_Operation>()
                .Any(x => x.DocumentNumber.Equals(number, StringComparison.OrdinalIgnoreCase) 
                          && operationType == x.Operation_type
                          && ppc_operationId != x.PPC_OperationID);
        }

        /// <summary>
        /// Builds the header model for an operation. Client and operation fields come from one
        /// joined query, then the revenue-service invoice id and number from the Invoice row, then
        /// the amount of the linked payment. When the operation or its client is missing, or the
        /// query fails, the model holds only the ids set below.
        /// </summary>
        public InvoiceClientModel GetInvoiceClient(int invoiceOperationId)
        {
            var invoice = _db.Query<Invoice>(
                    $"select ID, INV_NUMBER from Invoice where PPC_OperationID = {invoiceOperationId}")
                .FirstOrDefault();
            
            var client = new InvoiceClientModel();
            
            var query = @$"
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
			op.RS_WAYBILL_NUMBER AS WaybillNumber,
			op.PaymentId,
			cl.OMPVatTypesID
			FROM PPC_Operation op
			INNER JOIN OMPClient cl ON op.OMPClientsID = cl.OMPClientsID
			LEFT JOIN SAP_SalePriceTypes pr ON op.SalePriceTypesID = pr.SAP_SalePriceTypesID
			WHERE op.PPC_OperationID = @invoiceId";

            try
            {
                client = _db.Query<InvoiceClientModel>(query, invoiceOperationId).FirstOrDefault() ?? client;
            }
            catch (Exception e)
            {

            }

            client.InvoiceOperationId = invoiceOperationId;
            client.InvoiceId = invoice?.ID;
            // An INV_NUMBER of 0 means no number has been issued yet, so it is shown as null.
            client.InvoiceNumber = invoice?.INV_NUMBER == 0 ? null : invoice?.INV_NUMBER;
            // PaymentAmount is filled only for a nonzero PaymentId whose payment row exists; a
            // null Amount counts as 0.
            if (client.PaymentId != null && client.PaymentId != 0)
            {
                var payment = _db.Query<PPC_Payments>($"select * from PPC_Payments where PPC_PaymentsID = {client.PaymentId}").FirstOrDefault();

                if (payment != null)
                {
                    client.PaymentAmount = (decimal) payment.Amount.GetValueOrDefault();
                }
            }

            return client;
        }

        /// <summary>
        /// Lists commodities joined with the operation's line data: quantity, chosen unit and
        /// measure, price type, and RealPrice as ItemPrice, plus balance, VAT type and excise. With
        /// a nonzero id, only commodities with a positive line quantity are returned. With 0 the
        /// filter is dropped, so every commodity comes back joined to lines stored under id 0. Any
        /// error gives null.
        /// </summary>
        public List<ProductListItemModel> GetInvoiceProducts(int invoiceId)
        {
            try
            {
                var invoiceFilter = invoiceId == 0 ? "" : "where opdata.Quantity > 0";


                // A commodity with no line gets price 0, quantity 0 and measure 1. TotalPrice is
                // quantity times RealPrice. Both SalesPriceTypeId and PrioritySalesPriceTypeId
                // carry the line's own price type, which GetGoodsForInvoice prefers over the
                // header's.
                var query = @$"
				SELECT
				ifnull(opdata.RealPrice,0) AS ItemPrice,
				c.UName AS Name,
				c.UCode as Code,
				c.UShort_name as [ShortName],
				c.GJ_CommodityID as ProductId,
                c.Excise_Number as ExciseId,
                c.Unit_excise as ExciseUnitPrice,
				c.OMPVatTypesID,				
				ifnull(bal.Balance,0) AS [Quantity],
				ifnull(opdata.Quantity,0) AS SelectedQuantity,
				ifnull(opdata.Quantity,0) * ifnull(opdata.RealPrice,0) AS TotalPrice,
				ifnull(opdata.StockUnitMeasure ,1) AS SelectedStockUnitMeasure,
				st_u.UUnitName AS SelectedUnitsName,
				st_u.StockUnitsID AS SelectedUnitsID,
				c.StockUnitsID AS StockUnitsID,
				c.Sale_price AS DefaultItemPrice,
				opdata.SAP_SalePriceTypesID AS SalesPriceTypeId,
				opdata.SAP_SalePriceTypesID AS PrioritySalesPriceTypeId,
				c.Service 
				FROM GJ_Commodity c
				LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
				left JOIN 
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
                {invoiceFilter}";

                return _db.Query<ProductListItemModel>(query, invoiceId);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns an operation's lines into goods for the revenue-service invoice. Each line's price
        /// is recomputed from its price type, then VAT type, VAT amount and excise are set per line
        /// against the client and the seller.
        /// </summary>
        public List<Good> GetGoodsForInvoice(int ppc_operationId, int invoiceId, int invoiceCategory,
            InvoiceType invoiceType)
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {ppc_operationId}")
                .FirstOrDefault();
            var client = GetInvoiceClient(ppc_operationId);
            // The seller is the client whose id is stored in OMPClientsParameter row 1.
            var clientParam = _db.Get<OMPClientsParameter>(1)?.OMPClientsID;
            var seller =
                _db.Query<OMPClient>($"select * from OMPClient where OMPClientsId = {clientParam}").FirstOrDefault();
            var productList = GetInvoiceProducts(ppc_operationId);
            var defaultPriceType = _db.Query<SAP_SalePriceTypes>("select * from SAP_SalePriceTypes").FirstOrDefault();
            // Price-type order for a line: its own type first, then the header's, then the first
            // SAP_SalePriceTypes row, then 1.
            var priceTypeId = op.SalePriceTypesID ?? defaultPriceType?.SAP_SalePriceTypesID ?? 1;

            foreach (var p in productList)
            {
                var priceProvider = new ProductService();
                var priceType = priceProvider.GetSalesPriceByTypeAndProduct(p.ProductId, p.PrioritySalesPriceTypeId ?? priceTypeId);

                if (priceType != null)
                {
                    // DefaultItemPrice is rebuilt by dividing the type's discount back out of the
                    // discounted DefaultPrice; at a 100 percent discount it stays as it was.
                    // ItemPrice applies the type's discount per unit measure, then the client's
                    // discount, rounded to PriceRoundGrade. TotalPrice is ItemPrice times
                    // quantity, rounded to AmountRoundGrade. For example, DefaultPrice 90 at 10
                    // percent gives 100, measure 1 gives 90, a 5 percent client discount gives
                    // 85.5, and quantity 2 gives 171.
                    p.DefaultItemPrice = priceType.DiscountPercent == 100 ? p.DefaultItemPrice : priceType.DefaultPrice / (1 - (priceType.DiscountPercent/100));
                    p.ItemPriceWithoutClientDiscount = priceType.DefaultPrice;
                    
                    var priceVat = (p.DefaultItemPrice * p.SelectedStockUnitMeasure) - (p.DefaultItemPrice * priceType.DiscountPercent / 100 * p.SelectedStockUnitMeasure);
                    
                    p.ItemPrice = Math.Round( (priceVat) - ( (priceVat) * (decimal)client.DiscountPercent / 100 ),ConfigValues.PriceRoundGrade);
                    var totalPrice = p.ItemPrice * p.SelectedQuantity;
                    p.TotalPrice = Math.Round(totalPrice,ConfigValues.AmountRoundGrade);
                }
            }

            // A product whose price type was not found keeps the prices from the line. Each good
            // carries the line's unit, quantity, price and total, excise as unit excise times
            // quantity (0 when none), and the invoice id, category and type passed in.
            return productList.Select(x => new Good()
            {
                VAT_TYPE = CalculateVatType(client, seller, x).ToInt(),
                ProductId = x.ProductId,
                GOODS_NAME = x.Name,
                BARCODE = x.Code,
                UNIT_PRICE = x.ItemPrice,
                UNIT_ID = x.RSUnitId,
                UNIT_TXT = x.SelectedUnitsName,
                QUANTITY = x.SelectedQuantity,
                AMOUNT = x.TotalPrice,
                VAT_AMOUNT = CalculateVatAmount(client, seller, x),
                INVOICE_ID = invoiceId,
                INV_CATEGORY = invoiceCategory,
                INV_TYPE = (int)invoiceType,
                EXCISE_AMOUNT = (decimal)(x.ExciseUnitPrice ?? 0) * x.SelectedQuantity,
                EXCISE_ID = x.ExciseId??0,
                EXCISE_UNIT_PRICE = x.ExciseUnitPrice ?? 0
            }).ToList();
        }

        /// <summary>
        /// Returns Default (ordinary VAT) when the client, product and seller all have Default or
        /// None. Otherwise it returns Untaxed when any of the three is Untaxed, and Zero in every
        /// other case. For example, a Default client and product with a Zero seller give Zero.
        /// </summary>
        public VatTypes CalculateVatType(InvoiceClientModel client, OMPClient seller, ProductListItemModel product)
        {
            bool isZeroVatType = (client.VatType == VatTypes.Default || client.VatType == VatTypes.None) &&
                                 (product.VatType == VatTypes.Default || product.VatType == VatTypes.None) &&
                                 (seller.VatType == VatTypes.Default || seller.VatType == VatTypes.None);

            bool isUntaxed = client.VatType == VatTypes.Untaxed ||
                             product.VatType == VatTypes.Untaxed ||
                             seller.VatType == VatTypes.Untaxed;

            if (isZeroVatType)
            {
                return VatTypes.Default; 
            }
            
            if (isUntaxed)
            {
                return VatTypes.Untaxed;
            }

            return VatTypes.Zero;
        }
        
        /// <summary>
        /// Loads the revenue-service invoice stored for the operation, or starts a new one, and
        /// fills its goods and the three totals. For a new invoice (ID 0) it also sets addresses,
        /// vehicle, driver, seller and buyer from Config, and the type, transport and status from
        /// the last choices saved by SaveLastInvoiceDetails.
        /// </summary>
        public Invoice GetInvoiceTemplate(int ppc_operationId)
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {ppc_operationId}")
                .FirstOrDefault();
                
            var invoice =
                _db.Query<Invoice>(
                        $"select * from Invoice where PPC_OperationID = {ppc_operationId}")
                    .FirstOrDefault() ?? new Invoice();

            invoice.INVOICE_GOODS = GetGoodsForInvoice(ppc_operationId, invoice.ID, invoice.INV_CATEGORY,
                invoice.InvoiceType);

            // The full, excise and VAT totals are plain sums over the goods just built.
            invoice.AMOUNT_FULL = invoice.INVOICE_GOODS.Sum(x => x.AMOUNT);
            invoice.AMOUNT_EXCISE = invoice.INVOICE_GOODS.Sum(x => x.EXCISE_AMOUNT);
            invoice.AMOUNT_VAT = invoice.INVOICE_GOODS.Sum(x => x.VAT_AMOUNT);

            if (invoice.ID == 0)
            {
                // A new invoice starts from the SellerAddress setting.
                invoice.TRANS_START_ADDRESS = _db.Query<Config>("select * from Config where Code = 'SellerAddress'")
                    .FirstOrDefault().Value;
            }

            var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors")?.FirstOrDefault();
            var client = _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {op.OMPClientsID}")?.FirstOrDefault();

            if (invoice.ID == 0)
            {
                try
                {
                    // Only settings that hold a value are read. Any error in this block ends the
                    // seeding, and the invoice comes back filled as far as it got.
                    var configs = _db.Query<ConfigModel>(@"select * from Config where (Code = 'LastRSInvoiceStatus'
                                                                                   or Code = 'LastRSInvoiceType' 
                                                                                   or Code = 'LastRSInvoiceTransportMode' 
                                                                                   or Code = 'LastRSInvoiceOtherTransport'
                                                                                   or Code = 'LastInvoiceRSInvoiceType'
                                                                                   or Code = 'LastInvoiceRSInvoiceStatus'
                                                                                   or Code = 'LastRMARSInvoiceType'
                                                                                   or Code = 'LastRMARSInvoiceStatus') 
                                                                                   and Value is not null");
                    var config = ConfigAdapter.GetConfigAdapter().Config;
                    invoice.TRANS_END_ADDRESS = client.URealAddress;

                    // For a return the two addresses swap: the goods travel from the client's real
                    // address back to the seller's address.
                    if (op.Operation_type == (int) InvoiceOperation.RMA)
                    {
                        var tempStartAddress = invoice.TRANS_START_ADDRESS;
                        invoice.TRANS_START_ADDRESS = invoice.TRANS_END_ADDRESS;
                        invoice.TRANS_END_ADDRESS = tempStartAddress;
                    }

                    Android.Util.Log.Debug("Ixvatec Wabill Settings", config["DefaultVehicleNumber"]);
                    invoice.TRANS_CAR_NO = config["DefaultVehicleNumber"];
                    invoice.TRANS_CAR_MODEL = config["DefaultVehicleModel"];
                    invoice.TRANS_DRIVER_NAME = config["DefaultDriverName"];
                    invoice.TRANS_DRIVER_TIN = config["DefaultDriverPersonalId"];
                    invoice.TRANS_DRIVER_FOREIGN = false;
                    // PARENT_ID is the distributor's RS_PARENT_WAYBILL_ID, and both dates are set
                    // to the present moment.
                    invoice.PARENT_ID = distributor.RS_PARENT_WAYBILL_ID;
                    invoice.TRANS_START_DATE = DateTime.Now;
                    invoice.DELIVERY_DATE = DateTime.Now;
                    invoice.TIN_SELLER = config["SellerCode"];
                    invoice.NAME_SELLER = config["SellerName"];
                    if (client != null) invoice.TIN_BUYER = client.Code ?? client.UCode;

                    string rmaInvoiceType = "";
                    string supplyInvoiceType = "";

                    // The general last type, transport mode (1 when unset) and status apply first.
                    // The per-kind type below then overrides the type for returns and supplies,
                    // falling back to RMA or Shipping when none was saved.
                    if (configs != null)
                    {
                        rmaInvoiceType = configs.FirstOrDefault(x => x.Code == "LastRMARSInvoiceType")?.Value;
                        supplyInvoiceType = configs.FirstOrDefault(x => x.Code == "LastInvoiceRSInvoiceType")?.Value;

                        invoice.InvoiceType =
                            (InvoiceType) (configs.FirstOrDefault(x => x.Code == "LastRSInvoiceType")
                                .ConvertedValue(typeof(int)) ?? 0);
                        invoice.TransportationType = (InvoiceTransportationType) (
                            configs.FirstOrDefault(x => x.Code == "LastRSInvoiceTransportMode")
                                .ConvertedValue(typeof(int)) ?? 1);
                        invoice.TRANS_TYPE_TXT =
                            configs.FirstOrDefault(x => x.Code == "LastRSInvoiceOtherTransport")?.Value;
                        invoice.LastSavedInvoiceStatus =
                            configs.FirstOrDefault(x => x.Code == "LastRSInvoiceStatus").ConvertedValue(typeof(int)) ?? 0;
                    }

                    if (op.Operation_type == (int) InvoiceOperation.RMA)
                    {
                        if (!string.IsNullOrWhiteSpace(rmaInvoiceType))
                        {
                            invoice.InvoiceType = (InvoiceType) int.Parse(rmaInvoiceType);
                        }
                        else
                        {
                            invoice.InvoiceType = InvoiceType.RMA;
                        }
                    }

                    if (op.Operation_type == (int) InvoiceOperation.Supply)
                    {
                        if (!string.IsNullOrWhiteSpace(supplyInvoiceType))
                        {
                            invoice.InvoiceType = (InvoiceType) int.Parse(supplyInvoiceType);
                        }
                        else
                        {
                            invoice.InvoiceType = InvoiceType.Shipping;
                        }
                    }
                }
                catch (Exception e)
                {

                }
            }

            return invoice;
        }

        public decimal CalculateVatAmount(InvoiceClientModel client, OMPClient seller, ProductListItemModel product)
        {
            decimal vatAmount = 0;
            
            var tax = _db.Query<OMPVatType>($"select * from OMPVatType where OMPVatTypesID = {product.OMPVatTypesID}").FirstOrDefault();

            if (client == null || seller == null || tax == null)
            {
                return 0;
            }

            bool isZeroVatType = (client.VatType == VatTypes.Default || client.VatType == VatTypes.None) &&
                                 (product.VatType == VatTypes.Default || product.VatType == VatTypes.None) &&
                                 (seller.VatType == VatTypes.Default || seller.VatType == VatTypes.None);

            bool isUntaxed = client.VatType == VatTypes.Untaxed ||
                             product.VatType == VatTypes.Untaxed ||
                             seller.VatType == VatTypes.Untaxed;

            if (isZeroVatType && !isUntaxed)
            {
                if (tax.VATPercent != null)
                {
                    vatAmount = product.TotalPrice * (decimal) tax.VATPercent.Value / 100;
                }
            }

            return vatAmount;
        }

        /// <summary>
        /// When the operation has no uploaded waybill (RS_WAYBILL_ID null or not positive), builds
        /// a fresh waybill from Config, the distributor and the last saved choices. When one was
        /// uploaded, it reloads the stored RS_ fields and offers only the status steps still ahead.
        /// WaybillAlreadyUploaded tells the caller which case applied.
        /// </summary>
        public WaybillModel GetWaybillModelTemplate(int invoiceId)
        {
            WaybillModel retval = new WaybillModel();
            
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {invoiceId}")
                .FirstOrDefault();

            bool waybillAlreadyUploaded = op.RS_WAYBILL_ID != null && op.RS_WAYBILL_ID > 0;

            if (!waybillAlreadyUploaded)
            {
                // A fresh waybill starts at the SellerAddress setting; an uploaded one keeps the
                // start address it was sent with.
                retval.Address_Start = _db.Query<Config>("select * from Config where Code = 'SellerAddress'").FirstOrDefault().Value;
            }
            else
            {
                retval.Address_Start = op.RS_START_ADDRESS;   
            }
            
            var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors")?.FirstOrDefault();
            var client = _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {op.OMPClientsID}")?.FirstOrDefault();

            if (!waybillAlreadyUploaded)
            {
                try
                {
                    var configs = _db.Query<ConfigModel>(@"select * from Config where (Code = 'LastWaybillStatus'
                                                                                   or Code = 'LastWaybillType' 
                                                                                   or Code = 'LastWaybillTransportMode' 
                                                                                   or Code = 'LastWaybillOtherTransport'
                                                                                   or Code = 'LastInvoiceWaybillType'
                                                                                   or Code = 'LastInvoiceWaybillStatus'
                                                                                   or Code = 'LastRMAWaybillType'
                                                                                   or Code = 'LastRMAWaybillStatus') 
                                                                                   and Value is not null");
                    var config = ConfigAdapter.GetConfigAdapter().Config;
                    // A fresh waybill may be saved, activated or completed, keyed "0", "1" and
                    // "2", the same codes GetTextForWaybillStatusId reads.
                    retval.AvailableWaybillStatuses = new Dictionary<string, string>
                    {
                        {"0", "შეინახე"},
                        {"1", "გაააქტიურე"},
                        {"2", "დაასრულე"},
                    };
                    retval.Address_End = client.URealAddress;

                    // For a return the addresses swap, as in the invoice template.
                    if (op.Operation_type == (int) InvoiceOperation.RMA)
                    {
                        var tempStartAddress = retval.Address_Start;
                        retval.Address_Start = retval.Address_End;
                        retval.Address_End = tempStartAddress;
                    }

                    Android.Util.Log.Debug("Ixvatec Wabill Settings", config["DefaultVehicleNumber"]);
                    retval.CarNumber = config["DefaultVehicleNumber"];
                    retval.DriverName = config["DefaultDriverName"];
                    retval.DriverPersonalId = config["DefaultDriverPersonalId"];
                    retval.DriverIsForeigner = false;
                    // An unset parent waybill id becomes an empty string, which SaveWaybillDetails
                    // stores as null.
                    retval.ParentWaybillId = distributor.RS_PARENT_WAYBILL_ID == null
                        ? ""
                        : distributor.RS_PARENT_WAYBILL_ID.ToString();
                    retval.BeginDate = DateTime.Now;
                    retval.DeliveryDate = DateTime.Now;

                    string rmaWaybillType = "", rmaWaybillStatus = "";
                    string invoiceWaybillType = "";
                    string invoiceWaybillStatus = "";
                    
                    // The general last status, type, transport mode (1 when unset) and
                    // other-transport text apply first, and the per-kind values below override
                    // them.
                    if (configs != null)
                    {
                        rmaWaybillType = configs.FirstOrDefault(x => x.Code == "LastRMAWaybillType")?.Value;
                        rmaWaybillStatus = configs.FirstOrDefault(x => x.Code == "LastRMAWaybillStatus")?.Value;
                        invoiceWaybillType = configs.FirstOrDefault(x => x.Code == "LastInvoiceWaybillType")?.Value;
                        invoiceWaybillStatus = configs.FirstOrDefault(x => x.Code == "LastInvoiceWaybillStatus")?.Value;
                        
                        retval.WaybillStatusId =
                            configs.FirstOrDefault(x => x.Code == "LastWaybillStatus")?.Value;
                        retval.WaybillType =
                            (WayBillType) (configs.FirstOrDefault(x => x.Code == "LastWaybillType")
                                .ConvertedValue(typeof(int)) ?? 0);
                        retval.TransportationType = (TransportationType) (
                            configs.FirstOrDefault(x => x.Code == "LastWaybillTransportMode")
                                .ConvertedValue(typeof(int)) ?? 1);
                        retval.OtherTransportationType =
                            configs.FirstOrDefault(x => x.Code == "LastWaybillOtherTransport")?.Value;
                    }

                    // For returns and supplies the per-kind last type and status win. When none is
                    // saved, the type falls back to RMA or SubWayBill and the status to "1".
                    if (op.Operation_type == (int) InvoiceOperation.RMA)
                    {
                        if (!string.IsNullOrWhiteSpace(rmaWaybillType))
                        {
                            retval.WaybillType = (WayBillType) int.Parse(rmaWaybillType);
                        }
                        else
                        {
                            retval.WaybillType = WayBillType.RMA;
                        }
                        
                        if (!string.IsNullOrWhiteSpace(rmaWaybillStatus))
                        {
                            retval.WaybillStatusId = rmaWaybillStatus;
                        }
                        else
                        {
                            retval.WaybillStatusId = "1";
                        }
                    }

                    if (op.Operation_type == (int) InvoiceOperation.Supply)
                    {
                        if (!string.IsNullOrWhiteSpace(invoiceWaybillType))
                        {
                            retval.WaybillType = (WayBillType) int.Parse(invoiceWaybillType);
                        }
                        else
                        {
                            retval.WaybillType = WayBillType.SubWayBill;
                        }
                        
                        if (!string.IsNullOrWhiteSpace(invoiceWaybillStatus))
                        {
                            retval.WaybillStatusId = invoiceWaybillStatus;
                        }
                        else
                        {
                            retval.WaybillStatusId = "1";
                        }
                    }
                }
                catch (Exception e)
                {

                }
            }
            else
            {
                // From status 0 the waybill may go to 1 or 2, and from 1 only to 2. Any other
                // status offers no step.
                retval.AvailableWaybillStatuses = new Dictionary<string, string>();
                if (op.RS_STATUS_CODE == 0)
                {
                    retval.AvailableWaybillStatuses.Add("1", "გაააქტიურე");
                    retval.AvailableWaybillStatuses.Add("2", "დაასრულე");
                }

                if (op.RS_STATUS_CODE == 1)
                {
                    retval.AvailableWaybillStatuses.Add("2", "დაასრულე");
                }
                
                retval.WaybillStatusId = op.RS_STATUS_CODE.GetValueOrDefault().ToString();
                retval.Address_End = op.RS_END_ADDRESS;
                retval.CarNumber = op.RS_CAR_NUMBER;
                retval.DeliveryPersonName = op.RS_SENDER;
                retval.DriverName = op.RS_DRIVER_NAME;
                retval.DriverPersonalId = op.RS_DRIVER_PIN;
                // The model's DriverIsForeigner is read from RS_DRIVER_ISRESIDENT, the same column
                // SaveWaybillDetails writes it to, so the flag round-trips unchanged.
                retval.DriverIsForeigner = op.RS_DRIVER_ISRESIDENT.GetValueOrDefault() == true;
                retval.ParentWaybillId = op.RS_PARENT_WAYBILL_ID == null ? "" : op.RS_PARENT_WAYBILL_ID.Value.ToString();
                retval.ReceiverName = op.RS_RECEIVEDBY;
                retval.BeginDate = op.RS_BEGIN_DATE;
                retval.DeliveryDate = op.RS_DELIVERY_DATE;
                retval.RS_WAYBILL_ID = op.RS_WAYBILL_ID;
                retval.TransportationCost = op.RS_TRANSPORT_COST == null? null : (decimal) op.RS_TRANSPORT_COST;
                retval.Note = op.RS_COMMENT;
                // DeliveryPersonName ends up as RS_PASSEDBY, the column SaveWaybillDetails writes
                // it to.
                retval.DeliveryPersonName = op.RS_PASSEDBY;
                retval.TransportationType = (TransportationType)(op.RS_TRANSPORT_MODE ?? 1);
                retval.OtherTransportationType = op.RS_OTHER_TRANSPORT;
                retval.CarTrailerNumber = op.Trailer;
                if (op.RS_WAYBILL_TYPE != null) retval.WaybillType = (WayBillType) op.RS_WAYBILL_TYPE.Value;
                retval.WaybillNumber = op.RS_WAYBILL_NUMBER;
            }

            retval.WaybillAlreadyUploaded = waybillAlreadyUploaded;

            return retval;
        }

        /// <summary>
        /// Stores a status code and its text on the operation; the waybill number changes only when
        /// one is given. An unknown id changes nothing.
        /// </summary>
        public void UpdateWaybillRSStatus(int invoiceId, int waybillStatusId, string waybillNumber = "")
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {invoiceId}")
                .FirstOrDefault();
            if (op != null)
            {
                op.RS_STATUS_CODE = waybillStatusId;
                if (!string.IsNullOrWhiteSpace(waybillNumber))
                {
                    op.RS_WAYBILL_NUMBER = waybillNumber;
                }
                op.RS_STATUS_DESCRIPTION = GetTextForWaybillStatusId(waybillStatusId);
                _db.Update(op);
            }
        }

        /// <summary>
        /// Returns the text for status codes 0 to 2, and an empty string for any other code.
        /// </summary>
        public string GetTextForWaybillStatusId(int waybillStatusId)
        {
            switch (waybillStatusId)
            {
                case 0:
                    return "შენახული";
                case 1:
                    return "აქტივირებული";
                case 2:
                    return "დასრულებული";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Copies the waybill model onto the operation's RS_ columns. A blank parent id or status
        /// is stored as null, with empty status text, and DeliveryDate also goes to
        /// OrderDeliveryDate. An error while updating is ignored.
        /// </summary>
        public void SaveWaybillDetails(WaybillModel model, int invoiceId)
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {invoiceId}")
                .FirstOrDefault();

            op.RS_START_ADDRESS = model.Address_Start;
            op.RS_DRIVER_PIN = model.DriverPersonalId;
            op.RS_DRIVER_NAME = model.DriverName;
            op.RS_TRANSPORT_COST = model.TransportationCost ==null? null : (double) model.TransportationCost;
            op.RS_CAR_NUMBER = model.CarNumber;
            op.RS_BEGIN_DATE = model.BeginDate;
            op.Trailer = model.CarTrailerNumber;
            op.RS_TRANSPORT_MODE = (int) model.TransportationType;
            op.RS_END_ADDRESS = model.Address_End;
            op.RS_WAYBILL_TYPE = (int) model.WaybillType;
            op.RS_PARENT_WAYBILL_ID =
                !string.IsNullOrWhiteSpace(model.ParentWaybillId) ? int.Parse(model.ParentWaybillId) : null;
            op.RS_RECEIVEDBY = model.ReceiverName;
            op.RS_DELIVERY_DATE = model.DeliveryDate;
            op.RS_STATUS_CODE =
                string.IsNullOrWhiteSpace(model.WaybillStatusId) ? null : int.Parse(model.WaybillStatusId);
            op.RS_STATUS_DESCRIPTION = string.IsNullOrWhiteSpace(model.WaybillStatusId)
                ? string.Empty
                : GetTextForWaybillStatusId(int.Parse(model.WaybillStatusId));
            op.OrderDeliveryDate = model.DeliveryDate;

            op.RS_RECEIVEDBY = model.ReceiverName;
            op.RS_PASSEDBY = model.DeliveryPersonName;
            op.RS_COMMENT = model.Note;
            op.RS_OTHER_TRANSPORT = model.OtherTransportationType;
            op.RS_DRIVER_ISRESIDENT = model.DriverIsForeigner;
            
            try
            {
                _db.Update(op);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Records this operation's waybill status, type, transport mode and other-transport text
        /// as the last choices, and the status and type also under the supply or return keys.
        /// GetWaybillModelTemplate offers them next time. A null value is written as empty text,
        /// which the template treats as unset.
        /// </summary>
        public void SaveLastWaybillDetails(int ppc_operationId)
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {ppc_operationId}")
                .FirstOrDefault();

            try
            {
                _db.Execute($"Update Config set [Value] = '{op.RS_STATUS_CODE}' where Code = 'LastWaybillStatus'");
                _db.Execute($"Update Config set [Value] = '{op.RS_WAYBILL_TYPE}' where Code = 'LastWaybillType'");
                _db.Execute(
                    $"Update Config set [Value] = '{op.RS_TRANSPORT_MODE}' where Code = 'LastWaybillTransportMode'");
                _db.Execute(
                    "Update Config set [Value] = ? where Code = 'LastWaybillOtherTransport'", op.RS_OTHER_TRANSPORT ?? "");
                
                if (op.Operation_type == (int) InvoiceOperation.Supply)
                {
                    _db.Execute($"Update Config set [Value] = '{op.RS_STATUS_CODE}' where Code = 'LastInvoiceWaybillStatus'");
                    _db.Execute($"Update Config set [Value] = '{op.RS_WAYBILL_TYPE}' where Code = 'LastInvoiceWaybillType'");
                }
                
                if (op.Operation_type == (int) InvoiceOperation.RMA)
                {
                    _db.Execute($"Update Config set [Value] = '{op.RS_STATUS_CODE}' where Code = 'LastRMAWaybillStatus'");
                    _db.Execute($"Update Config set [Value] = '{op.RS_WAYBILL_TYPE}' where Code = 'LastRMAWaybillType'");
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Records the invoice choices in the same way: status 1 when the seller action is Sent and
        /// 0 otherwise, the invoice type, the transport mode (the waybill's when the invoice has
        /// none) and the transport text. A missing Invoice row is replaced by a new one, so its
        /// default values are what get recorded. The per-kind status keys take the operation's
        /// waybill status code.
        /// </summary>
        public void SaveLastInvoiceDetails(int ppc_operationId)
        {
            var op = _db.Query<PPC_Operation>($"select * from PPC_Operation where PPC_OperationID = {ppc_operationId}")
                .FirstOrDefault();
            var invoice =
                _db.Query<Invoice>(
                        $"select * from Invoice where PPC_OperationID = {ppc_operationId}")
                    .FirstOrDefault() ?? new Invoice();

            try
            {
                _db.Execute(
                    $"Update Config set [Value] = '{(invoice?.SellerAction == SellerAction.Sent ? 1 : 0)}' where Code = 'LastRSInvoiceStatus'");
                _db.Execute(
                    $"Update Config set [Value] = '{(invoice != null ? invoice.INV_TYPE : op.RS_WAYBILL_TYPE)}' where Code = 'LastRSInvoiceType'");
                _db.Execute(
                    $"Update Config set [Value] = '{(invoice?.TRANS_TYPE == null ? op.RS_TRANSPORT_MODE : invoice.TRANS_TYPE)}' where Code = 'LastRSInvoiceTransportMode'");
                _db.Execute(
                    "Update Config set [Value] = ? where Code = 'LastRSInvoiceOtherTransport'", invoice?.TRANS_TYPE_TXT ?? op.RS_OTHER_TRANSPORT ?? "");
                
                if (op.Operation_type == (int) InvoiceOperation.Supply)
                {
                    _db.Execute($"Update Config set [Value] = '{op.RS_STATUS_CODE}' where Code = 'LastInvoiceRSInvoiceStatus'");
                    _db.Execute($"Update Config set [Value] = '{(invoice != null ? invoice.INV_TYPE : op.RS_WAYBILL_TYPE)}' where Code = 'LastInvoiceRSInvoiceType'");
                }
                
                if (op.Operation_type == (int) InvoiceOperation.RMA)
                {
                    _db.Execute($"Update Config set [Value] = '{op.RS_STATUS_CODE}' where Code = 'LastRMARSInvoiceStatus'");
                    _db.Execute($"Update Config set [Value] = '{(invoice != null ? invoice.INV_TYPE : op.RS_WAYBILL_TYPE)}' where Code = 'LastRMARSInvoiceType'");
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// The first PPC_Counters row, read as the price-type settings; null when there is none.
        /// </summary>
        public PriceTypeConfigurationModel GetPriceTypeConfiguration()
        {
            return _db
                .Query<PriceTypeConfigurationModel>(
                    $"Select * from PPC_Counters")
                .FirstOrDefault();
        }
        
        /// <summary>
        /// Adds one to the supply counter. SaveInvoice calls it inside its transaction, so a failed
        /// save issues no number.
        /// </summary>
        void RiseDocumentNumberCounter()
        {
            var counter = _db
                .Query<PPC_Counters>(
                    $"Select * from PPC_Counters")
                .FirstOrDefault();
            
            counter.DocNoCounterForSupplyOperations = counter.DocNoCounterForSupplyOperations + 1;

            _db.Update(counter);
        }

        void ReduceDocumentNumberCounter(string documentNumber)
        {
            var counter = _db
                .Query<PPC_Counters>(
                    $"Select * from PPC_Counters")
                .FirstOrDefault();

            // Only the last number issued goes back, so no later supply's number is issued again.
            if (documentNumber != $"{counter.DocNoCounterForSupplyOperations}/P{_db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault()?.UCode}")
            {
                return;
            }

            // The counter never drops below 1. For example, deleting "42/P7" while the counter is
            // 42 and the UCode is 7 sets it to 41, so the next number offered is 42 again.
            counter.DocNoCounterForSupplyOperations = counter.DocNoCounterForSupplyOperations - 1;
            
            if (counter.DocNoCounterForSupplyOperations < 1)
            {
                counter.DocNoCounterForSupplyOperations = 1;
            }

            _db.Update(counter);
        }
    }
}
