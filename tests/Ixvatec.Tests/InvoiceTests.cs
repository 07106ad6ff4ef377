/*
 * UI tests for invoices, payments, waybills and tax invoices, driven through the phone's screens
 * and checked against the rendered screen and the database. Every test starts from the imported
 * sample. Seed stores deliveries through the invoice service, AddInvoice and OpenFromInvoice open
 * the screens, and Servers starts the replacement revenue services. Stock, the balances of 1001
 * and 1002, shows what each save or delete took or gave back, and the sample delivery takes 12 and
 * 5 of them. Settings changed through Set, such as ShouldAddPayment and RSUploadType, decide which
 * screen follows a save.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;
using Xunit;

namespace Ixvatec.Tests
{
    /// <summary>
    /// Invoices, payments, waybills and tax invoices as an agent makes them. In the product
    /// selector row 0 is 1001 (1.5, stock 120, pieces or boxes of 12), 1 is 1002 (2.4, stock 30),
    /// 2 the service 9001; in the client selector 0 is შპს ნიკორა (5% discount), 2 შპს ფრესკო.
    /// </summary>
    public class InvoiceTests : DeviceTest
    {
        public InvoiceTests() => ImportSample();

        /// <summary>
        /// Changes a setting in the database, and screens started afterwards read it.
        /// </summary>
        static void Set(string code, string value) => Injection.GetConfigService().Update(code, value);

        /// <summary>
        /// A delivery stored as the app stores one: 12 of 1001 at 1.5 and 5 of 1002 at 2.4, 30 GEL.
        /// </summary>
        static void Seed(int clientId, string number, DateTime date)
        {
            var client = Db.Table<OMPClient>().First(c => c.OMPClientsID == clientId);
            // This goes through the invoice service, so stock is taken just as it is for a
            // delivery saved from the screen. The total is 12 × 1.5 + 5 × 2.4 = 30.
            Injection.GetInvoiceService().SaveInvoice(
                new InvoiceClientModel { ClientId = clientId, ClientName = client.UName, IdentificationNumber = client.UCode, DocumentNumber = number, Date = date, SalesPriceTypeId = 1 },
                new[] { (1, 12m, 1.5m), (2, 5m, 2.4m) }.Select(l => new ProductListItemModel { ProductId = l.Item1, SelectedQuantity = l.Item2, ItemPrice = l.Item3, DefaultItemPrice = l.Item3, SelectedUnitsID = 1, SelectedStockUnitMeasure = 1 }).ToList());
        }

        /// <summary>
        /// Opens a new invoice from the list, picks the client in that selector row (none for -1)
        /// and goes to the products tab, which opens the product selector.
        /// </summary>
        void AddInvoice(int client)
        {
            Start("InvoiceListActivity");
            // This button opens a new invoice from the list.
            Phone.Tap("ib_camera");
            if (client >= 0)
            {
                Phone.Tap("selectClient");
                Phone.Item("customerListView", client);
            }
            // Tab 1 is the products tab.
            Phone.Tab(1);
        }

        /// <summary>
        /// Starts the replacement servers with the agent's service user; 404000003 is a taxpayer.
        /// </summary>
        void Servers()
        {
            var data = Directory.CreateDirectory(Path.Combine(Storage, "servers")).FullName;
            // Only 404000003, the code of client 3, is listed as a taxpayer.
            StartServers(data, "404000003\tშპს ფრესკო");
        }

        void OpenFromInvoice(string button)
        {
            Start("InvoiceListActivity");
            // Row 0 is the seeded delivery, since these tests seed only one.
            Phone.Item("invoicesListView", 0);
            Phone.Tap(button);
        }

        [Fact]
        public void TheListShowsTodaysInvoicesSearchesFiltersAndADeletedOneGivesBackItsStock()
        {
            Seed(1, "20/PD7", DateTime.Now);
            Seed(3, "21/PD7", DateTime.Now.AddDays(-1));
            Seed(3, "22/PD7", DateTime.Now);
            Start("InvoiceListActivity");
            var s = Screen;
            // The totals count only today's deliveries, 2 × 30 = 60, so 21/PD7, dated yesterday,
            // is left out until the start date is moved back.
            Assert.Contains("მიწოდების ოპერაციების რაოდენობა: 2", s);
            Assert.Contains("ჯამური თანხა: 60 ლარი", s);
            Assert.Contains($"0: შპს ნიკორა | 20/PD7 | {Today} | 30 | 2", s);
            Assert.Contains($"1: შპს ფრესკო | 22/PD7 | {Today} | 30 | 2", s);
            Phone.Search("lstSerach", "22/");
            Assert.Equal(1, Selected("invoicesListView"));

            Phone.Tap("imgFilter");
            Phone.Tap("btnStartDate");
            Phone.Date(DateTime.Today.AddDays(-1));
            Phone.Type("txtClient", "ფრესკო");
            Phone.Tap("btnSearch");
            s = Screen;
            Assert.Contains("0: შპს ფრესკო | 21/PD7", s);
            Assert.Contains("1: შპს ფრესკო | 22/PD7", s);
            Assert.DoesNotContain("20/PD7", s);

            // Three seeded deliveries take 3 × 12 and 3 × 5 from stocks of 120 and 30, which
            // leaves 84 and 15.
            Assert.Equal(new double?[] { 84, 15 }, Stock);
            Phone.Hold("invoicesListView", 0);
            Phone.Dialog("0");
            // Deleting 21/PD7 gives its 12 and 5 back, so 84 becomes 96 and 15 becomes 20.
            Phone.Dialog("positive");
            s = Screen;
            Assert.DoesNotContain("21/PD7", s);
            Assert.Contains("მიწოდების ოპერაციების რაოდენობა: 1", s);
            Assert.Contains("ჯამური თანხა: 30 ლარი", s);
            Assert.Null(Op("21/PD7"));
            Assert.Equal(new double?[] { 96, 20 }, Stock);
        }

        [Fact]
        public void ANewInvoiceIsPaidThenItsWaybillOpensThenTheListShowsIt()
        {
            AddInvoice(0);
            Phone.Item("productsListView", 0);
            // Unit choice 1 is the box of 12, so the single 1 entered next means 12 pieces.
            Phone.Select("unitType", 1);
            Assert.Contains("quantityHeader (TextView) \"10\"", Screen);
            Phone.Tap("btn1");
            Phone.Tap("btnOK");
            Quantity("productsListView", 1, "5");
            Quantity("productsListView", 2, "1");
            Phone.Tap("btnSave");
            Assert.Contains("2: 9001 - მიტანა - მიტანის მომსახურება | ნაშთი: 1 | 9.5 | 1", Screen);

            Quantity("selectedProductsList", 0, "2");
            Phone.Hold("selectedProductsList", 2);
            Phone.Dialog("1");
            var s = Screen;
            Assert.Contains("0: 1001 - წყალი - მინერალური წყალი 0.5ლ | ნაშთი: 12 | 17.1 | 2 | Box | 34.2", s);
            Assert.Contains("1: 1002 - ლიმონათი - ლიმონათი 1ლ | ნაშთი: 35 | 2.28 | 5 | Piece | 11.40", s);
            Assert.DoesNotContain("9001", s);
            // With the client's 5% off, a box costs 12 × 1.5 × 0.95 = 17.1 and a bottle of 1002
            // costs 2.28. The total is 2 × 17.1 + 5 × 2.28 = 45.60.
            Assert.Contains("თანხა: 45.60 GEL", s);

            Phone.Tap("saveInvoiceButton");
            s = Screen;
            // With ShouldAddPayment left on, saving opens a payment for the invoice's client with
            // its total already filled in. Saving that payment then opens the waybill with the
            // client's address as the end address.
            Assert.Contains("btnPaymentClient (Button) \"შპს ნიკორა (404000001)\" [disabled]", s);
            Assert.Contains("txtPaymentAmount (EditText) \"45.6\"", s);
            Phone.Type("txtPaymentCheckNo", "77");
            Phone.Tap("btnSave");
            s = Screen;
            Assert.Contains("[CreateWaybillActivity]", s);
            Assert.Contains("wbEndAddress (EditText) \"თბილისი, აღმაშენებლის 12\"", s);

            Phone.Up();
            Assert.Contains($"0: შპს ნიკორა | 1/PD7 | {Today} | 45.6 | 2", Screen);
            Assert.Equal(0, Selected("invoicesListView"));
            var payment = Db.Table<PPC_Payments>().Single();
            Assert.Equal(45.6, payment.Amount);
            Assert.Equal("77", payment.CheckNo);
            Assert.Equal(payment.PPC_PaymentsID, Op("1/PD7").PaymentId);
            // The invoice gets number 1/PD7 and is linked to the payment. Stock drops by 24 and 5,
            // from 120 and 30 to 96 and 25.
            Assert.Equal(new double?[] { 96, 25 }, Stock);
        }

        [Fact]
        public void SavingRefusesNoClientNoProductsAUsedNumberAndMoreThanTheStockThenOpensTheTaxInvoice()
        {
            Seed(3, "20/PD7", DateTime.Now);
            Set("ShouldAddPayment", "False");
            // With payments off and RSUploadType 1, a successful save goes to the tax invoice
            // screen.
            Set("RSUploadType", "1");
            AddInvoice(-1);
            Phone.Tap("btnSave");
            Phone.Tap("saveInvoiceButton");
            // Saving is refused without a client first and then without products, each time with
            // its own dialog.
            Assert.Contains("აირჩიეთ კლიენტი!", Screen);
            Phone.Dialog("neutral");
            Phone.Tab(0);
            Phone.Tap("selectClient");
            Phone.Item("customerListView", 2);
            Phone.Tap("saveInvoiceButton");
            Assert.Contains("საქონელი არ არის არჩეული!", Screen);
            Phone.Dialog("neutral");

            Phone.Tab(1);
            Quantity("productsListView", 1, "26");
            // The selector refuses 26, because the seeded delivery left only 30 − 5 = 25.
            // Backspace then turns 26 into 2, and 5 makes it 25.
            Assert.Contains("გასაყიდი რაოდენობა აღემატება არსებულ ნაშთს!", Screen);
            Phone.Dialog("neutral");
            Phone.Tap("btnBackSpace");
            Phone.Tap("btn5");
            Phone.Tap("btnOK");
            Phone.Tap("btnSave");
            // An over-stock quantity typed in the selected list is let through here and caught
            // only when the invoice is saved.
            Quantity("selectedProductsList", 0, "26");
            Phone.Tab(0);
            Phone.Type("documentNumber", "20/PD7");
            Phone.Tap("saveInvoiceButton");
            // The number check comes before the stock check, so the stock message shows only once
            // the number is changed.
            Assert.Contains("დოკუმენტის ამ ნომრით უკვე არსებობს, გთხოვთ მიუთითოთ სხვა", Screen);
            Phone.Dialog("neutral");
            Phone.Type("documentNumber", "23/PD7");
            Phone.Tap("saveInvoiceButton");
            Assert.Contains("საქონლის: ლიმონათი 1ლ მითითებული ჯამური რაოდენობა: 26 ცალი აღემატება არსებულ ნაშთს 25", Screen);
            Phone.Dialog("neutral");
            // No operation is stored after a refused save.
            Assert.Null(Op("23/PD7"));

            Phone.Tab(1);
            Quantity("selectedProductsList", 0, "25");
            Phone.Tap("saveInvoiceButton");
            Assert.Contains("მყიდველი: 404000003", Screen);
            Phone.Up();
            Assert.Contains("1: შპს ფრესკო | 23/PD7", Screen);
            // The saved 25 takes the rest of 1002, and 1001 stays at 120 − 12 = 108.
            Assert.Equal(new double?[] { 108, 0 }, Stock);
        }

        [Fact]
        public void ProductsCodedWithADashGetTheirLinesOnAnInvoiceAndAnOrder()
        {
            // The products are given codes and a short name that contain a dash, to check that
            // such products still save as separate lines.
            Db.Execute("UPDATE GJ_Commodity SET UCode = ?, UShort_name = ? WHERE GJ_CommodityID = 1", "A-310", "წყალი-მინი");
            Db.Execute("UPDATE GJ_Commodity SET UCode = ? WHERE GJ_CommodityID = 2", "B-100");
            Set("ShouldAddPayment", "False");
            AddInvoice(0);
            Quantity("productsListView", 1, "12");
            Quantity("productsListView", 2, "5");
            Phone.Tap("btnSave");
            var s = Screen;
            // 1.425 is 1.5 less the client's 5%.
            Assert.Contains("0: A-310 - წყალი-მინი - მინერალური წყალი 0.5ლ | ნაშთი: 132 | 1.425 | 12", s);
            Assert.Contains("1: B-100 - ლიმონათი", s);
            Phone.Tap("saveInvoiceButton");
            Assert.Equal(2, Lines(Op("1/PD7").PPC_OperationID).Length);

            Start("OrderListActivity");
            Phone.Tap("btnAddOrder");
            Phone.Tap("OrderClientSelectBtn");
            Phone.Item("customerListView", 0);
            Phone.Tab(1);
            Quantity("productsListView", 1, "3");
            Phone.Tap("btnSave");
            Assert.Contains("0: A-310 - წყალი-მინი", Screen);
            Phone.Tap("btnSave");
            // The order is stored as operation type 1 with a single line of quantity 3.
            Assert.Equal(3, Lines(Db.Table<PPC_Operation>().Single(o => o.Operation_type == 1).PPC_OperationID).Single().Quantity);
        }

        [Fact]
        public void APriceTypeChosenInTheCalculatorKeepsItsPriceOnTheSavedInvoice()
        {
            Set("ShouldAddPayment", "False");
            AddInvoice(0);
            Phone.Item("productsListView", 0);
            // Price type choice 2 gives 1.71 for 1001. The saved line keeps that price and price
            // type ID 3, not the invoice's type 1.
            Phone.Select("spinnerPriceType", 2);
            Phone.Tap("btn4");
            Phone.Tap("btnOK");
            Phone.Tap("btnSave");
            Assert.Contains("0: 1001 - წყალი - მინერალური წყალი 0.5ლ | ნაშთი: 124 | 1.71 | 4 | Piece | 6.84", Screen);
            Phone.Tap("saveInvoiceButton");
            var line = Lines(Op("1/PD7").PPC_OperationID).Single();
            Assert.Equal((1.71, 3), (line.Price.Value, line.SAP_SalePriceTypesID.Value));
        }

        [Fact]
        public void TheCalculatorsMinusStopsAtZeroAndTextThatIsNoNumberCountsAsNone()
        {
            AddInvoice(0);
            Phone.Item("productsListView", 0);
            Phone.Tap("btn0");
            Phone.Tap("btnDot");
            Phone.Tap("btn5");
            Phone.Tap("btnMinus1");
            // Minus 1 on 0.5 would go below zero, so the value stays 0.5.
            Assert.Contains("text (EditText) \"0.5\"", Screen);
            Phone.Type("text", "-");
            // A lone minus sign counts as no quantity, so plus 1 gives 1.
            Phone.Tap("btnPlus1");
            Assert.Contains("text (EditText) \"1\"", Screen);
        }

        [Fact]
        public void EditingChangesAQuantityAndTheDocumentButtonsOpenTheirScreens()
        {
            Seed(3, "20/PD7", DateTime.Now);
            Start("InvoiceListActivity");
            Phone.Item("invoicesListView", 0);
            // With RSUploadType at its default of 0 the tax invoice button is hidden. It appears
            // once the setting is 1.
            Assert.Contains("btnInvoice (Button) [hidden]", Screen);
            Phone.Tab(1);
            Quantity("invoice_products", 1, "8");
            // 12 × 1.5 + 8 × 2.4 = 18 + 19.2 = 37.2, with no discount for this client.
            Assert.Contains("თანხა: 37.2 GEL", Screen);
            Phone.Tap("save");
            Assert.Contains($"0: შპს ფრესკო | 20/PD7 | {Today} | 37.2 | 2", Screen);
            // Lowering 1002 from 5 to 8 on the edit takes 3 more, so 30 − 8 = 22.
            Assert.Equal(new double?[] { 108, 22 }, Stock);

            Phone.Item("invoicesListView", 0);
            Phone.Tap("btnWaybill");
            Assert.Contains("wbEndAddress (EditText) \"ბათუმი, გორგილაძის 22\"", Screen);
            Set("RSUploadType", "1");
            OpenFromInvoice("btnInvoice");
            Assert.Contains("invAmount (TextView) \"თანხა: 37.2", Screen);
        }

        [Fact]
        public void AnEditedBoxTakesItsPriceTypesDiscountOnAllTwelveAndAFailedSaveIsReported()
        {
            Seed(3, "20/PD7", DateTime.Now);
            // The 1001 line becomes one box of 12 at price type 2.
            Db.Execute("UPDATE PPC_OperationData SET Quantity = 1, StockUnitsID = 2, StockUnitMeasure = 12, SAP_SalePriceTypesID = 2 WHERE GJ_CommodityID = 1");
            Start("InvoiceListActivity");
            Phone.Item("invoicesListView", 0);
            Phone.Tab(1);
            // 16.20 is 0.9 × 12 × 1.5, which is the price type's reduction applied to all twelve
            // pieces.
            Assert.Contains("0: 1001 - წყალი - მინერალური წყალი 0.5ლ | ნაშთი: 10 | 16.20 | 1 | ყუთი | 16.20", Screen);

            // Removing the invoice's client makes the save fail. The editor stays open and shows
            // the error in place of returning to the list.
            Db.Execute("DELETE FROM OMPClient WHERE OMPClientsID = 3");
            Phone.Tap("save");
            var s = Screen;
            Assert.Contains("[EditInvoiceActivity]", s);
            Assert.Contains("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.", s);
        }

        [Fact]
        public void ThePaymentListFiltersByDateAndClientSearchesAndDeletes()
        {
            var payments = Injection.GetPaymentService();
            payments.SavePayment(new PaymentModel { ClientId = 1, Date = DateTime.Now, Amount = 50, CheckDocumentNumber = "11" });
            payments.SavePayment(new PaymentModel { ClientId = 3, Date = DateTime.Now.AddDays(-2), Amount = 20, CheckDocumentNumber = "12", PaymentTypeId = 1 });
            Start("PaymentListActivity");
            var s = Screen;
            // The list first shows only today's payments, so the one from two days ago is absent.
            // PaymentTypeId 1 is shown as გაცემა and the default as მიღება.
            Assert.Contains($"0: 404000001 - ნიკორა - შპს ნიკორა | 11 | {Today} | მიღება | 50", s);
            Assert.DoesNotContain("1: ", s);

            Phone.Tap("btnFilter");
            Phone.Tap("btnStartDate");
            Phone.Date(DateTime.Today.AddDays(-2));
            Phone.Tap("btnSearch");
            Assert.Contains($"0: 404000003 - ფრესკო - შპს ფრესკო | 12 | {DateTime.Today.AddDays(-2):dd/MM/yyyy} | გაცემა | 20", Screen);
            Phone.Search("searchMenuItem", "ნიკორა");
            // The search selects the matching row 1 rather than filtering the list.
            Assert.Equal(1, Selected("orderListView"));

            Phone.Tap("btnFilter");
            Phone.Type("txtClient", "ფრესკო");
            Phone.Tap("btnSearch");
            Assert.DoesNotContain("1: ", Screen);
            Phone.Hold("orderListView", 0);
            Phone.Dialog("0");
            Phone.Dialog("positive");
            Assert.Contains("ჩანაწერები არ არის", Screen);
            // Only the ფრესკო payment is deleted, and payment 11 remains.
            Assert.Equal("11", Db.Table<PPC_Payments>().Single().CheckNo);
        }

        [Fact]
        public void APaymentForAClientNeedsTheClientAmountAndCheckNumberAndIsListed()
        {
            Start("PaymentListActivity");
            Phone.Tap("btnAddOrder");
            Phone.Tap("btnSave");
            Assert.Contains("აირჩიეთ კლიენტი!", Screen);
            Phone.Dialog("neutral");
            Phone.Tap("btnPaymentClient");
            Phone.Item("customerListView", 2);
            Phone.Tap("btnSave");
            Assert.Contains("მიუთითეთ თანხა!", Screen);
            Phone.Dialog("neutral");
            // A comma decimal is accepted and stored as 12.5.
            Phone.Type("txtPaymentAmount", "12,5");
            Phone.Tap("btnSave");
            Assert.Contains("მიუთითეთ ჩეკის ნომერი!", Screen);
            Phone.Dialog("neutral");
            Phone.Type("txtPaymentCheckNo", "99");
            Phone.Select("spinnerPaymentType", 1);
            Phone.Tap("btnSave");

            Assert.Contains($"0: 404000003 - ფრესკო - შპს ფრესკო | 99 | {Today} | გაცემა | 12.5", Screen);
            Assert.Equal(0, Selected("orderListView"));
            var payment = Db.Table<PPC_Payments>().Single();
            Assert.Equal(3, payment.OMPClientsID);
            Assert.Equal(12.5, payment.Amount);
            Assert.Equal(1, payment.Type);
        }

        [Fact]
        public void TheWaybillShowsTheServicesErrorThenIsSavedSentAndClosedWithItsNumber()
        {
            Servers();
            Seed(3, "20/PD7", DateTime.Now);
            OpenFromInvoice("btnWaybill");
            Phone.Tap("btnSave");
            // The end address comes from the client, but the start address is empty. The service's
            // error code and text are shown as they came back.
            Assert.Contains("-1004 ტრანსპორტირების დაწყების ან დასრულების ადგილი ცარიელია", Screen);
            Phone.Dialog("neutral");

            Phone.Type("wbStartAddress", "თბილისი, ვაჟა-ფშაველას 1");
            Phone.Type("wbDriverName", "გიორგი მძღოლი");
            Phone.Type("wbDriverId", "01001000002");
            Phone.Type("wbCarNumber", "AA-001-AA");
            // Status 0 saves the waybill without activating it, so it has an ID but no number yet.
            Phone.Select("wbStatus", 0);
            Phone.Tap("btnSave");
            var s = Screen;
            Assert.Contains("wbNumber (TextView) \"ზედნადები 1, N:, შენახული\"", s);
            Assert.Contains("[toast] ზედნადები აიტვირთა", s);
            Phone.Tap("btnSave");
            // A second save activates it and gets a ten-digit number. A third save closes it,
            // after which Save is disabled.
            Assert.Contains("\"ზედნადები 1, N:0000000001, აქტივირებული\"", Screen);
            Phone.Tap("btnSave");
            s = Screen;
            Assert.Contains("\"ზედნადები 1, N:0000000001, დასრულებული\"", s);
            Assert.Contains("bar btnSave (Button) \"შენახვა\" [disabled]", s);
            var op = Op("20/PD7");
            Assert.Equal(2, op.RS_STATUS_CODE);
            Assert.Equal("0000000001", op.RS_WAYBILL_NUMBER);
            // The waybill ID kept on the operation matches the one in the waybill file written
            // under ORIS/waybill.
            Assert.Equal(op.RS_WAYBILL_ID.ToString(), (string)XElement.Load(Path.Combine(Storage, "ORIS", "waybill", "Waybill.XML")).Element("ID"));
            Phone.Up();
            Assert.Contains("btnWaybill (Button) \"ზედნადები 1, N:0000000001\"", Screen);
        }

        [Fact]
        public void TheTaxInvoiceIsSavedAndActivatedWithItsStatusAndNumberShown()
        {
            Servers();
            Set("RSUploadType", "1");
            Seed(3, "20/PD7", DateTime.Now);
            OpenFromInvoice("btnInvoice");
            var s = Screen;
            Assert.Contains("invStatus (TextView) \"საგადასახადო დოკუმენტი ატვირთული არ არის\"", s);
            Assert.Contains("invBuyer (TextView) \"მყიდველი: 404000003\"", s);
            Phone.Tap("invSave");
            // Save uploads the tax invoice as saved. Activate then gives it number 1, marks it as
            // sent and disables the button.
            Assert.Contains("\"საგადასახადო დოკუმენტი 1, შენახული\"", Screen);
            Phone.Tap("invActivate");
            s = Screen;
            Assert.Contains("\"საგადასახადო დოკუმენტი 1, N:1, გააქტიურებული\"", s);
            Assert.Contains("invActivate (Button) \"გააქტიურება\" [disabled]", s);
            var invoice = Db.Table<Invoice>().Single();
            Assert.Equal((int)SellerAction.Sent, invoice.SELLER_ACTION);
            Assert.Equal(1, invoice.INV_NUMBER);
            Phone.Up();
            Assert.Contains("btnInvoice (Button) \"საგადასახადო დოკუმენტი 1, N:1\"", Screen);
        }

        [Fact]
        public void TheTaxInvoiceTakesATypesDiscountOffAWholeBoxAndAnInvoiceWhoseClientIsGoneStillOpens()
        {
            var invoices = Injection.GetInvoiceService();
            var id = invoices.SaveInvoice(new InvoiceClientModel { ClientId = 3, DocumentNumber = "20/PD7", Date = DateTime.Now, SalesPriceTypeId = 2 },
                new[] { new ProductListItemModel { ProductId = 1, SelectedQuantity = 2, ItemPrice = 16.2m, DefaultItemPrice = 18, SelectedUnitsID = 2, SelectedStockUnitMeasure = 12, SalesPriceTypeId = 2 } }.ToList());
            var good = invoices.GetInvoiceTemplate(id).INVOICE_GOODS.Single();
            // Two boxes at 16.2 each give a unit price of 16.2 and an amount of 32.4, so the tax
            // invoice prices per box.
            Assert.Equal((16.2m, 32.4m), (good.UNIT_PRICE, good.AMOUNT));

            Db.Delete<OMPClient>(3);
            var client = invoices.GetInvoiceClient(id);
            // Once the client is deleted, the invoice's client model still comes back, with the
            // operation ID set and a client ID of 0.
            Assert.Equal((id, 0), (client.InvoiceOperationId.Value, client.ClientId));
        }
    }
}
