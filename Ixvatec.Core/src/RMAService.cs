/*
 * Stores and edits customer return documents in the local SQLite database: a return is a
 * PPC_Operation header of the RMA operation type plus its PPC_OperationData lines. Saving and
 * deleting keep PPC_Balances in step with the lines. Each non-service line's default-unit quantity
 * is added on save and taken out on delete or before a re-save. The returns document number
 * counter in PPC_Counters is also moved. GetAll, GetRMAClient and GetRMAProducts read returns back
 * into list, header and line models, and GetProducts lists commodities with their selectable
 * quantities. Every method shares the one database connection taken in the constructor.
 */
using Android.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core
{
	public class RMAService : IRMAService
	{
		/// <summary>
		/// Set once in the constructor. SaveRMA's BeginTransaction and Commit wrap every write made
		/// through it in between.
		/// </summary>
		private IxvatecDatabase _db;

		public RMAService()
		{
			_db = Injection.Database;
		}

		public void Delete(int rmaId)
		{
			// Each line's default-unit quantity is taken back out of its commodity balance before
			// the line is deleted; services, whose quantity saving never added, are left alone. The
			// header row and the return number counter are changed in the same transaction.
			_db.RunInTransaction(() =>
			{
				// A return with no lines still has its header deleted, and the counter is lowered when
				// the return held the last number issued.
				foreach (PPC_OperationData o in _db.Query<PPC_OperationData>("select * from PPC_OperationData where PPC_OperationID = ?", rmaId))
				{
					PPC_Balances b = _db.Query<PPC_Balances>("select * from PPC_Balances where GJ_CommodityID = ?", o.GJ_CommodityID).FirstOrDefault();
					// A missing commodity row or a null Service flag counts as goods, so the
					// balance is still reduced; only Service == true skips it. Only the first
					// balance row found for the commodity is changed.
					if (b != null && _db.Find<GJ_Commodity>(o.GJ_CommodityID)?.Service != true)
					{
						b.Balance = b.Balance - o.QuantityInDefaultUnit;
						_db.Update(b);
					}
					_db.Delete<PPC_OperationData>(o.PPC_OperationDataID);
				}
				// The header is read before it is deleted because its document number is needed
				// afterwards. If no header exists, rma is null, a null number is passed on, and
				// the counter check never matches.
				PPC_Operation rma = _db.Find<PPC_Operation>(rmaId);
				_db.Delete<PPC_Operation>(rmaId);
				ReduceDocumentNumberCounter(rma?.DocumentNumber);
			});
		}

		public List<RMAListItemModel> GetAll(RMAListFilterModel filter)
		{
			// Every return header is loaded and the filters below run in memory. The operation
			// type is written into the SQL text as its integer value.
			List<PPC_Operation> rmas = _db.Query<PPC_Operation>($"select * from PPC_Operation where Operation_type = {(int)InvoiceOperation.RMA}");

			if (!string.IsNullOrWhiteSpace(filter.Client))
			{
				// Matching is case-insensitive and by substring, so "abc" matches a client named
				// "XABCY".
				rmas = rmas.Where(o => o.ClientUName.ToLower().Contains(filter.Client.ToLower())).ToList();
			}

			if (filter.StartDate.HasValue)
			{
				// Both date bounds compare calendar dates only and are inclusive. With StartDate
				// and EndDate on the same day, every return dated that day is kept, whatever its
				// time.
				rmas = rmas.Where(x => x.Date.Value.Date >= filter.StartDate.Value.Date).ToList();
			}

			if (filter.EndDate.HasValue)
			{
				rmas = rmas.Where(x => x.Date.Value.Date <= filter.EndDate.Value.Date).ToList();
			}

			// All lines of all operations are loaded once, then counted and summed per header in
			// memory.
			List<PPC_OperationData> operationsData = _db.Query<PPC_OperationData>($"select * from PPC_OperationData");

			// ItemCount counts every line of the return, free-supply lines included. SumAmount
			// adds Final_price only from lines whose FreeSupply is null or false. For lines priced
			// 50, 30 (free supply) and 20, ItemCount is 3 and SumAmount is 70.
			return rmas.Select(op => new RMAListItemModel
			{
				DocumentNumber = op.DocumentNumber,
				ContractorName = op.ClientUName,
				CreateDate = op.Date,
				RMAId = op.PPC_OperationID,
				ItemCount = operationsData.Count(data => data.PPC_OperationID == op.PPC_OperationID),
				SumAmount = operationsData.Where(data => data.PPC_OperationID == op.PPC_OperationID && (data.FreeSupply == null || data.FreeSupply == false)).Sum(x => x.Final_price) ?? 0
			}).ToList();
		}

		public List<ProductListItemModel> GetProducts(ProductSelectorFilterModel filter, int rmaId = 0)
		{
			// Quantity is the stock balance plus whatever this return already holds. A product
			// already on the return therefore stays selectable up to its original amount when it
			// is edited. SQLite-net binds parameters by position, so @rmaId takes rmaId and
			// the two LIKE placeholders take the code and name. With rmaId 0 no line matches, and
			// Quantity is the plain balance.
			string qr = @"
				SELECT
				ifnull(c.[Sale_price],0) AS ItemPrice,
				c.UName AS [Name],
				c.UCode as [Code],
				c.UShort_name as [ShortName],
				c.GJ_CommodityID as ProductId,
				ifnull(bal.Balance,0) + ifnull(opdata.Quantity,0) AS [Quantity],
				ifnull(st_u.UUnitName, st_u.UnitName) AS DefaultStockUnitName,
                c.Service 		
				FROM GJ_Commodity c
				LEFT JOIN OM_StockUnits st_u ON c.StockUnitsID = st_u.StockUnitsID
				LEFT JOIN PPC_Balances bal ON c.GJ_CommodityID = bal.GJ_CommodityID
				LEFT JOIN 
				(
				SELECT
				opd_i.Quantity,
				opd_i.GJ_CommodityID 
				FROM 
				PPC_OperationData opd_i WHERE opd_i.PPC_OperationID = @rmaId
				) opdata on c.GJ_CommodityID = opdata.GJ_CommodityID
				
                WHERE c.UCode LIKE ?
                And c.UName LIKE ?";

            // If the query throws, the exception is swallowed and this empty list is returned
            // instead.
            List<ProductListItemModel> products = new List<ProductListItemModel>();
            try
            {
                products = _db.Query<ProductListItemModel>(qr, rmaId, filter.Code.ToQueryParam(), filter.Name.ToQueryParam());
            }
            catch(Exception)
            {

            }

			return products;
		}

		/// <summary>
		/// Returns the saved return's PPC_OperationID, or -1 when anything in the try block throws.
		/// In that case the transaction is rolled back and the exception is written to the Android
		/// debug log. A null or non-positive client.RMAId means a new return.
		/// </summary>
		public int SaveRMA(RMAClientModel client, List<ProductListItemModel> products)
		{
			try
			{
				// The first distributor row supplies the source warehouse and distributor id. If
				// that row or the client row is missing, the property reads below throw and the
				// save ends with -1.
				TMP_Distributors distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault();
				OMPClient ompClient = _db.Query<OMPClient>("select * from OMPClient where OMPClientsID = ?", client.ClientId).FirstOrDefault();

				// The header discount compares list prices with charged prices. For example, list
				// prices summing to 200 and charged prices summing to 180 give (200 - 180) * 100 /
				// 200 = 10%. When the list prices sum to 0, the discount is 0.
				decimal discountPercent = products.Sum(x => x.DefaultItemPrice) == 0 ? 0 : (products.Sum(x => x.DefaultItemPrice) - products.Sum(x => x.ItemPrice)) * 100 / products.Sum(x => x.DefaultItemPrice);

				// PPC_OperationID is client.RMAId, or 0 for a new return; the update branch writes
				// the header back under that id.
				PPC_Operation operation = new PPC_Operation
				{
					DiscountPercent = Math.Round((double)discountPercent, ConfigValues.PriceRoundGrade),
					Operation_type = (int)InvoiceOperation.RMA,
					DocumentNumber = client.DocumentNumber,
					ClientUName = client.ClientName,
					OMPClientsID = client.ClientId,
					ClientULegalAddress = ompClient.ULegalAddress,
					ClientGUID = ompClient.GUID,
					ClientURealAddress = ompClient.URealAddress,
					ClientUShortName = ompClient.UShortName,
					Date = client.Date, // RMA Date
					ClientUCode = client.IdentificationNumber,
					SalePriceTypesID = client.SalesPriceTypeId,
					Comment = client.Comment,
					WarehouseFromID = distributor.WarehousesID,
					TMP_DistributorsID = distributor.TMP_DistributorsID,
					RegistrationDate = client.Date, //RMA Date
					PPC_OperationID = client.RMAId ?? 0
				};

				// Header, lines, balances and counter are written in one transaction, so a failure
				// part way leaves nothing changed.
				_db.BeginTransaction();
				// Update
				if (client.RMAId != null && client.RMAId.Value > 0)
				{
					// Update writes every column of operation, and this freshly built object
					// carries none of the RS_ waybill and VAT fields. They are therefore copied
					// from the stored row so they keep their values. If the stored row is missing,
					// oldOperation is null and the save ends with -1.
					PPC_Operation oldOperation = _db.Query<PPC_Operation>("select * from PPC_Operation where PPC_OperationID = ?", client.RMAId).FirstOrDefault();

					operation.RS_ACTIVATE_DATE = oldOperation.RS_ACTIVATE_DATE;
					operation.RS_BEGIN_DATE = oldOperation.RS_BEGIN_DATE;
					operation.RS_CAR_NUMBER = oldOperation.RS_CAR_NUMBER;
					operation.RS_CLOSE_DATE = oldOperation.RS_CLOSE_DATE;
					operation.RS_COMMENT = oldOperation.RS_COMMENT;
					operation.RS_CREATE_DATE = oldOperation.RS_CREATE_DATE;
					operation.RS_DELIVERY_DATE = oldOperation.RS_DELIVERY_DATE;
					operation.RS_DRIVER_ISRESIDENT = oldOperation.RS_DRIVER_ISRESIDENT;
					operation.RS_DRIVER_NAME = oldOperation.RS_DRIVER_NAME;
					operation.RS_DRIVER_PIN = oldOperation.RS_DRIVER_PIN;
					operation.RS_END_ADDRESS = oldOperation.RS_END_ADDRESS;
					operation.RS_OTHER_TRANSPORT = oldOperation.RS_OTHER_TRANSPORT;
					operation.RS_PARENT_WAYBILL_ID = oldOperation.RS_PARENT_WAYBILL_ID;
					operation.RS_PASSEDBY = oldOperation.RS_PASSEDBY;
					operation.RS_RECEIVEDBY = oldOperation.RS_RECEIVEDBY;
					operation.RS_SENDER = oldOperation.RS_SENDER;
					operation.RS_SENDER_CODE = oldOperation.RS_SENDER_CODE;
					operation.RS_START_ADDRESS = oldOperation.RS_START_ADDRESS;
					operation.RS_STATUS_CODE = oldOperation.RS_STATUS_CODE;
					operation.RS_STATUS_DESCRIPTION = oldOperation.RS_STATUS_DESCRIPTION;
					operation.RS_TRANSPORT_COST = oldOperation.RS_TRANSPORT_COST;
					operation.RS_TRANSPORT_MODE = oldOperation.RS_TRANSPORT_MODE;
					operation.RS_TRANSPORT_PAYER = oldOperation.RS_TRANSPORT_PAYER;
					operation.RS_VAT_ID = oldOperation.RS_VAT_ID;
					operation.RS_VAT_NUMBER = oldOperation.RS_VAT_NUMBER;
					operation.RS_VAT_REGDATE = oldOperation.RS_VAT_REGDATE;
					operation.RS_VAT_SERIAL = oldOperation.RS_VAT_SERIAL;
					operation.RS_VAT_Status = oldOperation.RS_VAT_Status;
					operation.RS_WAYBILL_ID = oldOperation.RS_WAYBILL_ID;
					operation.RS_WAYBILL_NUMBER = oldOperation.RS_WAYBILL_NUMBER;
					operation.RS_WAYBILL_TYPE = oldOperation.RS_WAYBILL_TYPE;

					_db.Update(operation);

					// The old lines' quantities are removed from the balances before the new lines
					// add theirs back, services aside as when saving. After this, the balances
					// reflect only the newly saved lines.
					foreach (PPC_OperationData oldOpData in _db.Query<PPC_OperationData>("select * from PPC_OperationData where PPC_OperationID = ?", client.RMAId.Value))
					{
						PPC_Balances balance = _db.Query<PPC_Balances>("select * from PPC_Balances where GJ_CommodityID = ?", oldOpData.GJ_CommodityID).FirstOrDefault();
						if (balance != null && _db.Find<GJ_Commodity>(oldOpData.GJ_CommodityID)?.Service != true)
						{
							balance.Balance = balance.Balance - oldOpData.QuantityInDefaultUnit;
							_db.Update(balance);
						}

						_db.Delete(oldOpData);
					}
				}
				else // Insert
				{
					// The new lines below take operation.PPC_OperationID as it stands after this
					// insert.
					_db.Insert(operation);
				}

				foreach (ProductListItemModel product in products)
				{
					// The commodity is used only for its Service flag further down. A product id
					// with no commodity row makes that read throw, and the whole save is rolled
					// back.
					GJ_Commodity commodity = _db.Query<GJ_Commodity>("select * from GJ_Commodity where GJ_CommodityID = ?", product.ProductId).FirstOrDefault();

					// QuantityInDefaultUnit converts the chosen quantity to the default unit: 3
					// boxes with a measure of 12 give 36, and a measure of 0 or less counts as 1.
					// Final_price is quantity times ItemPrice, so 3 at 4.50 gives 13.50. RealPrice
					// and Default_unit_price fall back to ItemPrice when
					// ItemPriceWithoutClientDiscount is 0. The line discount is the client's
					// discount, not the header's computed one.
					PPC_OperationData opData = new PPC_OperationData
					{
						PPC_OperationID = operation.PPC_OperationID,
						FreeSupply = false,
						Final_price = (double)(product.SelectedQuantity * product.ItemPrice),
						Quantity = (double)product.SelectedQuantity,
						GJ_CommodityID = product.ProductId,
						QuantityInDefaultUnit = (double)(product.SelectedQuantity * (product.SelectedStockUnitMeasure > 0 ? product.SelectedStockUnitMeasure : 1)),
						RealPrice = (double)(product.ItemPriceWithoutClientDiscount == 0 ? product.ItemPrice : product.ItemPriceWithoutClientDiscount),
						Price = (double)product.ItemPrice,
						Default_unit_price = (double)(product.ItemPriceWithoutClientDiscount == 0 ? product.ItemPrice : product.ItemPriceWithoutClientDiscount),
						StockUnitsID = product.SelectedUnitsID,
						StockUnitMeasure = (double)(product.SelectedStockUnitMeasure > 0 ? product.SelectedStockUnitMeasure : 1),
						VAT = 0,
						VAT_Rate = 0,
						DiscountPercent = client.DiscountPercent
					};

					// With a SalesPriceTypeId of 0, SAP_SalePriceTypesID keeps its default instead
					// of being set to 0.
					if (product.SalesPriceTypeId != 0)
					{
						opData.SAP_SalePriceTypesID = product.SalesPriceTypeId;
					}

					_db.Insert(opData);

					// The inserted line is read back to check its StockUnitsID. A line built
					// without a unit, or one whose stored row lacks it, is appended to
					// RMAService_log.txt in the database directory. Any exception here, including
					// a null read-back, is ignored, so logging never cancels the save.
					try
					{
						PPC_OperationData checkOpData = _db.Query<PPC_OperationData>("select * from PPC_OperationData where PPC_OperationDataID = ?", opData.PPC_OperationDataID).FirstOrDefault();

						if (opData.StockUnitsID == null || opData.StockUnitsID == 0)
						{
							// LOG:
							string log = $@"
Save Date: {DateTime.Now}; 
PPC_OperationID: {opData.PPC_OperationID}; 
PPC_OperationDataID: {opData.PPC_OperationDataID}; 
Product Name: {product.Name}";

							using (StreamWriter writer = new StreamWriter(System.IO.Path.Combine(IxvatecDatabase.DirectoryPath, "RMAService_log.txt"), true))
							{
								writer.WriteLine(log);
							}
						}
						else if (checkOpData.StockUnitsID == null || checkOpData.StockUnitsID == 0)
						{
							//LOG:
							string log = $@"
Save Date: {DateTime.Now}; 
PPC_OperationID: {opData.PPC_OperationID}; 
PPC_OperationDataID: {opData.PPC_OperationDataID}; 
Product Name: {product.Name}; 
StockUnitValue: {opData.StockUnitsID}; 
Comment: StockUnitsId was damaged while saving.";

							using (StreamWriter writer = new StreamWriter(System.IO.Path.Combine(IxvatecDatabase.DirectoryPath, "RMAService_log.txt"), true))
							{
								writer.WriteLine(log);
							}
						}
					}
					catch (Exception)
					{
						// Silent
					}

					// When the commodity has no balance row, one is created at 0 with an id one
					// above the current maximum, or 1 for an empty table. With ids 3 and 8
					// present, the new row gets 9.
					PPC_Balances balance = _db.Query<PPC_Balances>("select * from PPC_Balances where GJ_CommodityID = ?", opData.GJ_CommodityID).FirstOrDefault();
					if (balance == null)
					{
						int balanceId = 1;
						List<PPC_Balances> list = _db.Query<PPC_Balances>("select * from PPC_Balances");

						if (list != null && list.Count > 0)
						{
							balanceId = list.Max(x => x.PPC_BalancesID) + 1;
						}

						PPC_Balances newBalance = new PPC_Balances
						{
							PPC_BalancesID = balanceId,
							Balance = 0,
							CalcDate = DateTime.Now,
							GJ_CommodityID = opData.GJ_CommodityID,
							TMP_DistributorsID = distributor.TMP_DistributorsID
						};

						_db.Insert(newBalance);
						balance = newBalance;
					}

					// balance is never null here. A service commodity still gets a new balance row
					// left at 0, and continue skips only the quantity update for it.
					if (balance != null)
					{
						if (commodity.Service != null && (bool)commodity.Service)
                        {
							continue;
                        }

						balance.Balance = balance.Balance + opData.QuantityInDefaultUnit;
						_db.Update(balance);
					}
				}

				// Update doc num counter
				if (client.RMAId == null || client.RMAId <= 0)
				{
					RiseDocumentNumberCounter();
				}
				_db.Commit();

				return operation.PPC_OperationID;
			}
			catch (Exception ex)
			{
				_db.Rollback();
				Android.Util.Log.Debug("Save Exception", ex.ToString());
				return -1;
			}
		}

		/// <summary>
		/// Builds the header model for editing. When the return is not found or the query fails, a
		/// blank model is returned that still carries rmaId and any invoice data.
		/// </summary>
		public RMAClientModel GetRMAClient(int rmaId)
		{
			// Get Invoice
			Invoice invoice = _db.Query<Invoice>("select ID, INV_NUMBER from Invoice where PPC_OperationID = ?", rmaId).FirstOrDefault();

			RMAClientModel client = new RMAClientModel();
			// @rmaId is bound to rmaId. The inner join means a return whose client row is
			// missing yields no row.
			string qr = $@"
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
			op.RS_WAYBILL_NUMBER AS WaybillNumber
			FROM PPC_Operation op
			INNER JOIN OMPClient cl ON op.OMPClientsID = cl.OMPClientsID
			LEFT JOIN SAP_SalePriceTypes pr ON op.SalePriceTypesID = pr.SAP_SalePriceTypesID
			WHERE op.PPC_OperationID = @rmaId";

			try
			{
				client = _db.Query<RMAClientModel>(qr, rmaId).FirstOrDefault() ?? client;
			}
			catch (Exception)
			{
			}

			client.RMAId = rmaId;
			client.InvoiceId = invoice?.ID;
			// An INV_NUMBER of 0 is reported as no number. An invoice numbered 0 gives InvoiceId
			// set and InvoiceNumber null, and no invoice gives both null.
			client.InvoiceNumber = invoice?.INV_NUMBER == 0 ? null : invoice?.INV_NUMBER;

			return client;
		}

		/// <summary>
		/// Returns null, not an empty list, when the query throws. ItemPrice comes from the line's
		/// RealPrice, while DefaultItemPrice is the commodity's Sale_price; SaveRMA compares the
		/// sums of the two to derive the header discount.
		/// </summary>
		public List<ProductListItemModel> GetRMAProducts(int rmaId)
		{
            try
            {
				// With rmaId 0 no line matches and the Quantity filter is dropped, so every
				// commodity is listed with nothing selected. For an existing return, only the
				// commodities with a positive quantity on it are returned.
				string filter = rmaId == 0 ? "" : "where opdata.Quantity > 0";
				// The single ? in the subquery is bound to rmaId. Quantity here is the plain
				// balance, unlike in GetProducts. SelectedStockUnitMeasure defaults to 1, and the
				// unit name and id come from the line's unit, so they are null for commodities not
				// on the return.
				string qr = @"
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
				opdata.SAP_SalePriceTypesID AS SalesPriceTypeId,
                c.Service 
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
                " + filter;

				return _db.Query<ProductListItemModel>(qr, rmaId);
			}
			catch(Exception)
            {
				return null;
            }
			
		}

		/// <summary>
		/// Increments the first PPC_Counters row by one. SaveRMA calls it inside its transaction,
		/// so a save that fails does not consume a number.
		/// </summary>
		private void RiseDocumentNumberCounter()
		{
			PPC_Counters counter = _db.Query<PPC_Counters>("Select * from PPC_Counters").FirstOrDefault();
			counter.DocNoCounterForReturns = counter.DocNoCounterForReturns + 1;
			_db.Update(counter);
		}

		private void ReduceDocumentNumberCounter(string documentNumber)
		{
			PPC_Counters counter = _db.Query<PPC_Counters>("Select * from PPC_Counters").FirstOrDefault();
			// Only the last number issued goes back, so no later return's number is issued again.
			if (documentNumber != $"{counter.DocNoCounterForReturns}/P{_db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault()?.UCode}")
			{
				return;
			}
			counter.DocNoCounterForReturns = counter.DocNoCounterForReturns - 1;
			// The counter never falls below 1: at 1, deleting the return that holds that number
			// leaves it at 1.
			if(counter.DocNoCounterForReturns < 1)
            {
				counter.DocNoCounterForReturns = 1;
            }
			_db.Update(counter);
		}
	}
}
