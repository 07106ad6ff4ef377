/*
 * Checks orders and returns (RMA) through their list, new and edit screens, then the stored
 * operation, its lines and the per-product Stock. The constructor imports the sample before each
 * test, so products and clients are always there. Seed, Save and Ones write documents through the
 * core services directly, to set up lists, numbering checks and failures without the screens.
 * ListFiltersSearchesAndDeletes is shared by both lists, told apart only by the control ids passed
 * in. Across the tests, orders never change the stock, while returns raise it and deleting or
 * editing one moves it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Xunit;

namespace Ixvatec.Tests
{
    /// <summary>
    /// Orders and returns as an agent makes them. Product selector row 0 is 1001 (1.5, Horeca 1.8,
    /// stock 120), 1 is 1002 (2.4, stock 30); client selector row 0 is შპს ნიკორა (5%), 2 შპს ფრესკო.
    /// </summary>
    public class OrderTests : DeviceTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a fresh sample
        /// import.
        /// </summary>
        public OrderTests() => ImportSample();

        /// <summary>
        /// An order or return as the app stores one: 12 of 1001 at 1.5 and 5 of 1002 at 2.4, 30 GEL.
        /// </summary>
        static void Seed(bool rma, int client, string number, DateTime date)
        {
            // The client's name and code are copied into the header; First throws if the id is
            // missing.
            var c = Db.Table<OMPClient>().First(x => x.OMPClientsID == client);
            // Unit 1 with measure 1 means pieces, and each price equals its default, so the lines
            // carry no discount.
            var lines = new[] { (1, 12m, 1.5m), (2, 5m, 2.4m) }.Select(l => new ProductListItemModel { ProductId = l.Item1, SelectedQuantity = l.Item2, ItemPrice = l.Item3, DefaultItemPrice = l.Item3, SelectedUnitsID = 1, SelectedStockUnitMeasure = 1 }).ToList();
            if (rma)
                Injection.GetRMAService().SaveRMA(new RMAClientModel { ClientId = client, ClientName = c.UName, IdentificationNumber = c.UCode, DocumentNumber = number, Date = date, SalesPriceTypeId = 1 }, lines);
            else
                Injection.GetOrderService().SaveOrder(new OrderClientModel { ClientId = client, ClientName = c.UName, IdentificationNumber = c.UCode, DocumentNumber = number, Date = date, DeliveryDate = date.AddDays(1), SalesPriceTypeId = 1 }, lines);
        }

        void Refused(string message)
        {
            Assert.Contains(message, Screen);
            // Neutral dismisses the refusal and leaves the form open for the next step.
            Phone.Dialog("neutral");
        }

        /// <summary>
        /// The list (screen, list, search, filter button, start date, client, search button) shows
        /// today's, finds by search, filters from yesterday by client and deletes the first row.
        /// </summary>
        void ListFiltersSearchesAndDeletes(bool rma, params string[] ids)
        {
            // Three documents: client 1 today, client 3 yesterday and client 3 today. The list
            // opens on today's only, so 21/PD7 is hidden at first.
            Seed(rma, 1, "20/PD7", DateTime.Now);
            Seed(rma, 3, "21/PD7", DateTime.Now.AddDays(-1));
            Seed(rma, 3, "22/PD7", DateTime.Now);
            Start(ids[0]);
            var s = Screen;
            // Row format: client | number | date | total | line count, here 30 and 2 lines.
            Assert.Contains($"0: შპს ნიკორა | 20/PD7 | {Today} | 30 | 2", s);
            Assert.Contains($"1: შპს ფრესკო | 22/PD7 | {Today} | 30 | 2", s);
            Assert.DoesNotContain("21/PD7", s);
            Phone.Search(ids[2], "22/");
            // Searching "22/" moves the selection to the matching row (row 1) instead of narrowing
            // the list.
            Assert.Equal(1, Selected(ids[1]));

            Phone.Tap(ids[3]);
            Phone.Tap(ids[4]);
            Phone.Date(DateTime.Today.AddDays(-1));
            Phone.Type(ids[5], "ფრესკო");
            Phone.Tap(ids[6]);
            s = Screen;
            Assert.Contains("0: შპს ფრესკო | 21/PD7", s);
            Assert.Contains("1: შპს ფრესკო | 22/PD7", s);
            Assert.DoesNotContain("20/PD7", s);

            // The id is taken before the delete, because Op returns null afterwards; it is then
            // used to check the lines are gone too.
            var id = Op("21/PD7").PPC_OperationID;
            Phone.Hold(ids[1], 0);
            // A long press opens the row menu, option 0 deletes, and positive confirms.
            Phone.Dialog("0");
            Phone.Dialog("positive");
            Assert.DoesNotContain("21/PD7", Screen);
            Assert.Null(Op("21/PD7"));
            Assert.Empty(Lines(id));
        }

        [Fact]
        public void TheOrderListShowsTodaysOrdersSearchesFiltersAndDeletesOneLeavingTheStock()
        {
            ListFiltersSearchesAndDeletes(false, "OrderListActivity", "orderListView", "searchMenuItem", "btnFilter", "btnStartDate", "txtClient", "btnSearch");
            // Orders never touched the stock, so it stays at the opening 120 and 30.
            Assert.Equal(new double?[] { 120, 30 }, Stock);
        }

        [Fact]
        public void TheReturnListShowsTodaysReturnsSearchesFiltersAndADeletedOneTakesItsStockBack()
        {
            ListFiltersSearchesAndDeletes(true, "RMAListActivity", "RMAListView", "filterText", "Ml_RMASettings", "RMAFilterStartDateBtn", "RMAFilterTasNumbertxt", "RMAFilterActionSearch");
            // Three returns each added 12 and 5, and deleting one took its share back: 120 + 2 ×
            // 12 = 144 and 30 + 2 × 5 = 40.
            Assert.Equal(new double?[] { 144, 40 }, Stock);
        }

        [Fact]
        public void ANewOrderKeepsItsDatesTimesNumberClientAndPriceTypeAndTakesMoreThanTheStockLeavingIt()
        {
            Start("OrderListActivity");
            Phone.Tap("btnAddOrder");
            Phone.Tap("calendarImage");
            Phone.Date(DateTime.Today.AddDays(-1));
            // The document time is 09:30 yesterday and the delivery is 14:00 three days on; 150
            // pieces exceeds the 120 in stock.
            Phone.Select("SpinnerHour", 9);
            Phone.Select("SpinnerMinute", 30);
            Phone.Tap("buttonCalendarDeliveryDateImage");
            Phone.Date(DateTime.Today.AddDays(3));
            Phone.Select("spinnerDeliveryDateHour", 14);
            Phone.Select("spinnerDeliveryDateMinute", 0);
            Phone.Type("OrderHeaderTitle", "5/PD7");
            Phone.Tap("OrderClientSelectBtn");
            Phone.Item("customerListView", 0);
            Phone.Select("spinnerPriceType", 2);
            Phone.Tab(1);
            Quantity("productsListView", 0, "150");
            Phone.Tap("btnSave");
            var s = Screen;
            // Price type row 2 is Horeca, so 1.8 less the client's 5% gives 1.71, and 150 × 1.71 =
            // 256.50.
            Assert.Contains("0: 1001 - წყალი - მინერალური წყალი 0.5ლ | ნაშთი: 270 | 1.71 | 150 | Piece | 256.50", s);
            Assert.Contains("თანხა: 256.50 GEL", s);

            // Saving returns to the list, which shows today only; clearing the filter reveals the
            // order dated yesterday.
            Phone.Tap("btnSave");
            Assert.Contains("ჩანაწერები არ არის", Screen);
            Phone.Tap("btnFilter");
            Phone.Tap("btnClear");
            Assert.Contains($"0: შპს ნიკორა | 5/PD7 | {DateTime.Today.AddDays(-1):dd/MM/yyyy} | 256.5 | 1", Screen);
            var op = Op("5/PD7");
            Assert.Equal(1, op.Operation_type);
            Assert.Equal(1, op.OMPClientsID);
            // Operation_type 1 marks an order; price type row 2 is stored as SalePriceTypesID 3.
            Assert.Equal(3, op.SalePriceTypesID);
            // The stored times carry the seconds of the moment of saving, so the seconds are
            // stripped before comparing.
            Assert.Equal(DateTime.Today.AddDays(-1).AddHours(9).AddMinutes(30), op.Date.Value.AddSeconds(-op.Date.Value.Second));
            Assert.Equal(DateTime.Today.AddDays(3).AddHours(14), op.OrderDeliveryDate.Value.AddSeconds(-op.OrderDeliveryDate.Value.Second));
            var line = Lines(op.PPC_OperationID).Single();
            Assert.Equal((150d, 1.71), (line.Quantity.Value, line.Price.Value));
            // The order was saved although it exceeded the stock, and the stock is unchanged.
            Assert.Equal(new double?[] { 120, 30 }, Stock);
        }

        [Fact]
        public void EditingAnOrderChangesItsClientPricesAndAQuantity()
        {
            Seed(false, 3, "20/PD7", DateTime.Now);
            Start("OrderListActivity");
            Phone.Item("orderListView", 0);
            Assert.Contains("txtDocumentNumber (EditText) \"20/PD7\"", Screen);
            Phone.Tap("txtClientButton");
            Phone.Item("customerListView", 0);
            Phone.Tab(1);
            Quantity("selectedProductList", 1, "8");
            // Switching to client row 0 applies its 5% to both lines: 12 × 1.5 × 0.95 + 8 × 2.4 ×
            // 0.95 = 17.1 + 18.24 = 35.34.
            Assert.Contains("თანხა: 35.34 GEL", Screen);
            Phone.Tap("btnSave");

            Assert.Contains($"0: შპს ნიკორა | 20/PD7 | {Today} | 35.34 | 2", Screen);
            // After the save the edited order is still the selected row.
            Assert.Equal(0, Selected("orderListView"));
            var op = Op("20/PD7");
            Assert.Equal(1, op.OMPClientsID);
            Assert.Equal(new double?[] { 12, 8 }, Lines(op.PPC_OperationID).Select(l => l.Quantity));
            Assert.Equal(new double?[] { 120, 30 }, Stock);
        }

        [Fact]
        public void ANewReturnRaisesTheStockIsPaidOutAndItsWaybillCanBeLeft()
        {
            Start("RMAListActivity");
            Phone.Tap("Ml_CloseRMA");
            Phone.Tap("add_rma_select_client_button");
            // Client row 2 is client 3 and price type row 2 is id 3; 12 × 1.8 = 21.6 with no
            // client discount.
            Phone.Item("customerListView", 2);
            Phone.Select("add_rma__spinner_sales_price_select", 2);
            Phone.Tab(1);
            Quantity("productsListView", 0, "12");
            Phone.Tap("btnSave");
            Assert.Contains("თანხა: 21.6 GEL", Screen);
            // This save opens the payment screen with the client locked, the payout option chosen
            // and the amount prefilled.
            Phone.Tap("editButton");
            var s = Screen;
            Assert.Contains("btnPaymentClient (Button) \"შპს ფრესკო (404000003)\" [disabled]", s);
            Assert.Contains("items: მიღება | გაცემა*", s);
            Assert.Contains("txtPaymentAmount (EditText) \"21.6\"", s);
            Phone.Type("txtPaymentCheckNo", "77");
            Phone.Tap("btnSave");
            // Saving the payment opens the waybill screen with the return type preselected; Up
            // goes back to the list.
            Assert.Contains("wbType (Spinner)\n    items: შიდა გადაზიდვა | ტრანსპორტირებით | ტრანსპორტირების გარეშე | დისტრიბუცია | უკან დაბრუნება*", Screen);
            Phone.Up();

            Assert.Contains($"0: შპს ფრესკო | 1/PD7 | {Today} | 21.6 | 1", Screen);
            var op = Op("1/PD7");
            // Operation_type 2 marks a return. Its payment is linked through PaymentId, and the
            // stock of 1001 rises by 12 to 132.
            Assert.Equal((2, 3, 3), (op.Operation_type, op.OMPClientsID, op.SalePriceTypesID));
            var payment = Db.Table<PPC_Payments>().Single();
            Assert.Equal((21.6, "77", 1), (payment.Amount, payment.CheckNo, payment.Type));
            Assert.Equal(payment.PPC_PaymentsID, op.PaymentId);
            Assert.Equal(new double?[] { 132, 30 }, Stock);
        }

        [Fact]
        public void EditingAReturnMovesTheStockAndItsWaybillGoesToTheServiceAsAReturnThenTheTaxInvoiceOpens()
        {
            var data = Directory.CreateDirectory(Path.Combine(Storage, "servers")).FullName;
            // The service is started with one tab-separated taxpayer line for the client's code,
            // which the waybill and tax invoice screens use.
            StartServers(data, "404000003\tშპს ფრესკო");
            Seed(true, 3, "20/PD7", DateTime.Now);
            Start("RMAListActivity");
            Phone.Item("RMAListView", 0);
            // The tax invoice button is hidden until RSUploadType is changed further down.
            Assert.Contains("btnInvoice (Button) [hidden]", Screen);
            Phone.Tab(1);
            Quantity("selected_product_list", 1, "3");
            // 1002 goes from 5 to 3: 12 × 1.5 + 3 × 2.4 = 25.2, and the stock becomes 120 + 12 =
            // 132 and 30 + 3 = 33.
            Assert.Contains("თანხა: 25.2 GEL", Screen);
            Phone.Tap("btn_Save");
            Assert.Contains($"0: შპს ფრესკო | 20/PD7 | {Today} | 25.2 | 2", Screen);
            Assert.Equal(new double?[] { 132, 33 }, Stock);

            Phone.Item("RMAListView", 0);
            Phone.Tap("btnWaybill");
            Phone.Type("wbEndAddress", "თბილისი, ვაჟა-ფშაველას 1");
            Phone.Type("wbDriverName", "გიორგი მძღოლი");
            Phone.Type("wbDriverId", "01001000002");
            Phone.Type("wbCarNumber", "AA-001-AA");
            Phone.Tap("btnSave");
            Assert.Contains("wbNumber (TextView) \"ზედნადები 1, N:0000000001, აქტივირებული\"", Screen);
            // Reads the TYPE the service received in the posted waybill file 1.xml.
            Assert.Equal("5", (string)System.Xml.Linq.XElement.Load(Path.Combine(data, "waybills", "1.xml")).Element("TYPE"));
            Phone.Up();
            Assert.Contains("btnWaybill (Button) \"ზედნადები 1, N:0000000001\"", Screen);
            // The waybill number the service returned is kept on the operation and shown on its
            // button.
            Assert.Equal("0000000001", Op("20/PD7").RS_WAYBILL_NUMBER);

            Injection.GetConfigService().Update("RSUploadType", "1");
            // RSUploadType is set before a fresh start so the edit screen shows the invoice
            // button.
            Start("RMAListActivity");
            Phone.Item("RMAListView", 0);
            Phone.Tap("btnInvoice");
            var s = Screen;
            Assert.Contains("invBuyer (TextView) \"მყიდველი: 404000003\"", s);
            Assert.Contains("invAmount (TextView) \"თანხა: 25.2 GEL", s);
        }

        [Fact]
        public void SavingAnOrderOrAReturnRefusesNoClientNoProductsAndAUsedNumber()
        {
            foreach (var (rma, list, add, save, client, number) in new[] {
                (false, "OrderListActivity", "btnAddOrder", "btnSave", "OrderClientSelectBtn", "OrderHeaderTitle"),
                (true, "RMAListActivity", "Ml_CloseRMA", "editButton", "add_rma_select_client_button", "add_rma_document_no_field") })
            {
                // For each type a document numbered 20/PD7 is seeded first, so typing that number
                // later must be refused.
                Seed(rma, 3, "20/PD7", DateTime.Now);
                Start(list);
                Phone.Tap(add);
                Phone.Tap(save);
                Refused("აირჩიეთ კლიენტი!");
                Phone.Tap(client);
                Phone.Item("customerListView", 2);
                // The checks come in order: no client, then no products, then a used number.
                Phone.Tap(save);
                Refused("საქონელი არ არის არჩეული!");
                Phone.Tab(1);
                Quantity("productsListView", 1, "1");
                // The product selector's own save always uses btnSave, whatever the document's
                // save button is called.
                Phone.Tap("btnSave");
                Phone.Tab(0);
                Phone.Type(number, "20/PD7");
                Phone.Tap(save);
                Refused("ამ ნომრით უკვე არსებობს, გთხოვთ მიუთითოთ სხვა");
            }
            // Only the two seeded documents exist; the order left the stock alone and the return
            // raised it to 132 and 35.
            Assert.Equal(2, Db.Table<PPC_Operation>().Count());
            Assert.Equal(new double?[] { 132, 35 }, Stock);
        }

        /// <summary>
        /// Takes 2 boxes of 1001 in the product selector and goes back to the document.
        /// </summary>
        void TwoBoxes()
        {
            Phone.Item("productsListView", 0);
            // Unit row 1 is the box, and the keypad enters 2.
            Phone.Select("unitType", 1);
            Phone.Tap("btn2");
            Phone.Tap("btnOK");
            Phone.Tap("btnSave");
        }

        /// <summary>
        /// შპს ფრესკო with its own price type, wholesale: 10% off, 1001 at 1.35 (1002 keeps 2.4).
        /// </summary>
        static void WholesaleClient()
        {
            var client = Db.Table<OMPClient>().First(x => x.OMPClientsID == 3);
            // Client 3 gets price type 2, which is made non-dynamic so the fixed 1.35 row for
            // commodity 1 applies.
            client.SAP_SalePriceTypesID = 2;
            Db.Update(client);
            Db.Execute("update SAP_SalePriceTypes set Dynamic = 0 where SAP_SalePriceTypesID = 2");
            Db.Insert(new PPC_NonDynamicSalePrices { PPC_NonDynamicSalePricesID = 2, FieldName = "SalePrice_Wholesale", Price = 1.35, GJ_CommodityID = 1 });
        }

        /// <summary>
        /// The client's own price type stays chosen and its discount comes off the whole box: 2
        /// boxes of 1001 at 12 × 1.35. In single-price mode a box is 12 × 1.5 less the client's 5%,
        /// and a client with a price type of its own takes only its discount.
        /// </summary>
        [Fact]
        public void ANewReturnKeepsTheClientsPriceTypeOffWholeBoxesAndInSinglePriceModeTakesTheClientDiscountOffTheBoxPrice()
        {
            WholesaleClient();
            // Each case gives the single-price flag, the total after picking the client row, that
            // row, and the total after switching to client row 2.
            foreach (var (single, total, client, next) in new[] { (false, "32.40", 2, "32.40"), (true, "34.2", 0, "36.0") })
            {
                // The mode is stored before Start, so each pass opens the screen under its own
                // setting.
                Injection.GetConfigService().Update("SetSingleCommodityPriceMode", single.ToString());
                Start("RMAListActivity");
                Phone.Tap("Ml_CloseRMA");
                Phone.Tap("add_rma_select_client_button");
                Phone.Item("customerListView", client);
                Phone.Tab(1);
                TwoBoxes();
                // Multi-price: 2 × 12 × 1.35 = 32.40. Single-price with client row 0: 2 × 12 × 1.5
                // × 0.95 = 34.2, and after switching to the wholesale client 2 × 12 × 1.5 = 36.0.
                Assert.Contains($"თანხა: {total} GEL", Screen);
                Phone.Tab(0);
                Phone.Tap("add_rma_select_client_button");
                Phone.Item("customerListView", 2);
                if (!single)
                    Assert.Contains("items: საცალო | საბითუმო* | სარესტორნო", Screen);
                Phone.Tab(1);
                Assert.Contains($"თანხა: {next} GEL", Screen);
            }
        }

        /// <summary>
        /// A return of 2 boxes of 1001 and 5 of 1002 changes to a client with its own price type:
        /// 2 × 12 × 1.35 + 5 × 2.4. A save that fails is reported and the screen stays.
        /// </summary>
        [Fact]
        public void EditingAReturnKeepsTheNewClientsPriceTypeOffWholeBoxesAndReportsASaveThatFails()
        {
            WholesaleClient();
            var c = Db.Table<OMPClient>().First(x => x.OMPClientsID == 1);
            // Each tuple is product, quantity, price, unit id and unit measure: 2 boxes of 12 of
            // 1001 and 5 pieces of 1002.
            var lines = new[] { (1, 2m, 1.5m, 2, 12m), (2, 5m, 2.4m, 1, 1m) }.Select(l => new ProductListItemModel { ProductId = l.Item1, SelectedQuantity = l.Item2, ItemPrice = l.Item3, DefaultItemPrice = l.Item3, SelectedUnitsID = l.Item4, SelectedStockUnitMeasure = l.Item5 }).ToList();
            Injection.GetRMAService().SaveRMA(new RMAClientModel { ClientId = 1, ClientName = c.UName, IdentificationNumber = c.UCode, DocumentNumber = "20/PD7", Date = DateTime.Now, SalesPriceTypeId = 1 }, lines);
            Start("RMAListActivity");
            Phone.Item("RMAListView", 0);
            Phone.Tap("select_client");
            Phone.Item("customerListView", 2);
            Assert.Contains("items: საცალო | საბითუმო* | სარესტორნო", Screen);
            Phone.Tab(1);
            // 2 × 12 × 1.35 + 5 × 2.4 = 32.4 + 12 = 44.40.
            Assert.Contains("თანხა: 44.40 GEL", Screen);
            Phone.Tap("btn_Save");
            Assert.Contains($"0: შპს ფრესკო | 20/PD7 | {Today} | 44.4 | 2", Screen);
            var op = Op("20/PD7");
            Assert.Equal((3, 2), (op.OMPClientsID, op.SalePriceTypesID));

            // The client is gone (an import without it), so saving fails.
            Phone.Item("RMAListView", 0);
            // The client row is deleted while the edit screen is open, so the next save fails and
            // the screen stays.
            Db.Delete<OMPClient>(3);
            Phone.Tap("btn_Save");
            var s = Screen;
            Assert.Contains("ოპერაციის შენახვისას დაფიქსირდა შეცდომა", s);
            Assert.Contains("[EditRMAActivity]", s);
        }

        /// <summary>
        /// Picks a client whose own price type is საბითუმო (10% off), which the spinner keeps, and
        /// checks the products tab.
        /// </summary>
        void PickWholesaleClient(string button, int row, string text)
        {
            Phone.Tap(button);
            Phone.Item("customerListView", row);
            Assert.Contains("items: საცალო | საბითუმო* | სარესტორნო", Screen);
            Phone.Tab(1);
            Assert.Contains(text, Screen);
        }

        [Fact]
        public void ANewOrderTakesTheClientsPriceTypeWithItsDiscountOnWholeBoxes()
        {
            // Here price type 2 stays dynamic: 10% off 12 × 1.5 gives 16.2 per box, and 2 boxes
            // make 32.4.
            Db.Execute("update OMPClient set SAP_SalePriceTypesID = 2 where OMPClientsID = 3");
            Start("OrderListActivity");
            Phone.Tap("btnAddOrder");
            Phone.Tab(1);
            TwoBoxes();
            Phone.Tab(0);
            PickWholesaleClient("OrderClientSelectBtn", 2, "| 16.2 | 2 | Box | 32.4");
            Phone.Tap("btnSave");
            var op = Db.Table<PPC_Operation>().Single();
            Assert.Equal(2, op.SalePriceTypesID);
            Assert.Equal(16.2, Lines(op.PPC_OperationID).Single().Price);
        }

        [Fact]
        public void EditingAnOrderTakesTheClientsPriceTypeOnBoxesAndReportsAFailedSave()
        {
            Seed(false, 3, "20/PD7", DateTime.Now);
            // The seeded line of 1001 becomes 12 boxes of 12, and client 1 gets price type 2.
            Db.Execute("update PPC_OperationData set StockUnitsID = 2, StockUnitMeasure = 12 where GJ_CommodityID = 1");
            Db.Execute("update OMPClient set SAP_SalePriceTypesID = 2 where OMPClientsID = 1");
            Start("OrderListActivity");
            Phone.Item("orderListView", 0);
            // The discounts stack: 1001 at 12 × 1.5 × 0.9 × 0.95 = 15.39 for 12 boxes is 184.68,
            // and 1002 at 2.4 × 0.9 × 0.95 = 2.052 for 5 is 10.26, giving 194.94.
            PickWholesaleClient("txtClientButton", 0, "თანხა: 194.94 GEL");

            // While the client is missing from the clients table the save fails and says so.
            Db.Execute("update OMPClient set OMPClientsID = 99 where OMPClientsID = 1");
            Phone.Tap("btnSave");
            Refused("ოპერაციის შენახვისას დაფიქსირდა შეცდომა");
            // The failed save left the order with its old client 3; the client's id is restored
            // before the retry succeeds.
            Assert.Equal(3, Op("20/PD7").OMPClientsID);
            Db.Execute("update OMPClient set OMPClientsID = 1 where OMPClientsID = 99");
            Phone.Tap("btnSave");
            Assert.Contains($"0: შპს ნიკორა | 20/PD7 | {Today} | 194.94 | 2", Screen);
            Assert.Equal(new double?[] { 15.39, 2.052 }, Lines(Op("20/PD7").PPC_OperationID).Select(l => l.Price));
        }

        /// <summary>
        /// One piece at 1 GEL of each product given.
        /// </summary>
        static List<ProductListItemModel> Ones(params int[] products) => products.Select(id => new ProductListItemModel { ProductId = id, SelectedQuantity = 1, ItemPrice = 1, DefaultItemPrice = 1, SelectedUnitsID = 1, SelectedStockUnitMeasure = 1 }).ToList();

        /// <summary>
        /// Saves an invoice, order or return for შპს ფრესკო through the core; the id or -1.
        /// </summary>
        static int Save(InvoiceOperation type, string number, params int[] products)
        {
            // Type picks the service; the header carries only client 3, the number and the current
            // time.
            var lines = Ones(products);
            if (type == InvoiceOperation.Supply)
                return Injection.GetInvoiceService().SaveInvoice(new InvoiceClientModel { ClientId = 3, DocumentNumber = number, Date = DateTime.Now }, lines);
            if (type == InvoiceOperation.Orders)
                return Injection.GetOrderService().SaveOrder(new OrderClientModel { ClientId = 3, DocumentNumber = number, Date = DateTime.Now }, lines);
            return Injection.GetRMAService().SaveRMA(new RMAClientModel { ClientId = 3, DocumentNumber = number, Date = DateTime.Now }, lines);
        }

        [Fact]
        public void DeletingAnEarlierDocumentKeepsTheNextNumberNewAndDeletingTheLastGivesItsNumberBack()
        {
            var invoices = Injection.GetInvoiceService();
            foreach (var (type, delete) in new (InvoiceOperation, Action<int>)[] {
                (InvoiceOperation.Supply, invoices.Delete), (InvoiceOperation.Orders, Injection.GetOrderService().Delete), (InvoiceOperation.RMA, Injection.GetRMAService().Delete) })
            {
                // For each type, two documents are saved under consecutive generated numbers, then
                // deleted first-to-last. After the first delete the next number still follows the
                // second document; once the second is gone, its own number is handed out again.
                var first = Save(type, invoices.GenerateDocumentNumber((int)type), 1);
                var second = Save(type, invoices.GenerateDocumentNumber((int)type), 1);
                delete(first);
                Assert.Equal("3/PD7", invoices.GenerateDocumentNumber((int)type));
                delete(second);
                Assert.Equal("2/PD7", invoices.GenerateDocumentNumber((int)type));
            }
        }

        [Fact]
        public void ASaveFailingPartWayLeavesNothingBehindAndReportsTheFailure()
        {
            Seed(false, 1, "20/PD7", DateTime.Now);
            var order = Op("20/PD7").PPC_OperationID;
            // An SQLite trigger aborts any line insert for product 2, so every save below fails
            // after its header and first line.
            Db.Execute("CREATE TRIGGER fail BEFORE INSERT ON PPC_OperationData WHEN NEW.GJ_CommodityID = 2 BEGIN SELECT RAISE(ABORT, 'disk full'); END");
            foreach (var type in new[] { InvoiceOperation.Supply, InvoiceOperation.Orders, InvoiceOperation.RMA })
                Assert.Equal(-1, Save(type, "30/PD7", 1, 2));
            // An edit of the existing order fails the same way.
            Assert.Equal(-1, Injection.GetOrderService().SaveOrder(new OrderClientModel { OrderId = order, ClientId = 3, DocumentNumber = "20/PD7", Date = DateTime.Now }, Ones(1, 2)));

            // No header of the failed new documents remains. The edited order keeps client 1 and
            // its quantities 12 and 5, and the stock is unchanged even though the invoice attempt
            // would have sold.
            Assert.Null(Op("30/PD7"));
            Assert.Equal(1, Op("20/PD7").OMPClientsID);
            Assert.Equal(new double?[] { 12, 5 }, Lines(order).Select(l => l.Quantity));
            Assert.Equal(new double?[] { 120, 30 }, Stock);
        }

        [Fact]
        public void ANewDocumentListsEveryProductWithNothingSelected()
        {
            Seed(false, 3, "20/PD7", DateTime.Now);
            Seed(true, 3, "20/PD7", DateTime.Now);
            // Even with an order and a return on file, asking for document id 0 lists all three
            // products with nothing selected.
            foreach (var products in new[] { Injection.GetOrderService().GetOrderProducts(0), Injection.GetRMAService().GetRMAProducts(0), Injection.GetInvoiceService().GetInvoiceProducts(0) })
                Assert.Equal(new[] { (1, 0m), (2, 0m), (3, 0m) }, products.Select(p => (p.ProductId, p.SelectedQuantity)).OrderBy(p => p.Item1));
        }

        [Fact]
        public void EditingOrDeletingAReturnWithAServiceLeavesTheServicesBalance()
        {
            var rmas = Injection.GetRMAService();
            var client = new RMAClientModel { ClientId = 3, DocumentNumber = "20/PD7", Date = DateTime.Now };
            // Product 3 has no stock (its balance stays 0), and the line sets no unit.
            var lines = new[] { new ProductListItemModel { ProductId = 3, SelectedQuantity = 2, ItemPrice = 10, DefaultItemPrice = 10 } }.ToList();
            client.RMAId = rmas.SaveRMA(client, lines);
            // The second save carries the RMAId from the first, so it edits the same return.
            rmas.SaveRMA(client, lines);
            Assert.Equal(new double?[] { 120, 30, 0 }, Stock);
            rmas.Delete(client.RMAId.Value);
            Assert.Equal(new double?[] { 120, 30, 0 }, Stock);
        }
    }
}
