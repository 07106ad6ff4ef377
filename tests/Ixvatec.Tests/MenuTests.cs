/*
 * Drives the app's main menu through the simulated phone: the storage permission asked at first
 * start, import from a phone folder or a Drive folder chosen in Settings, export to either, and
 * the screen behind each menu button. The helpers compose the recurring steps: StartGranted
 * launches and grants, Choose sets a folder through Settings, Drive builds the served folder tree,
 * and Export taps and confirms. Each test reads the rendered Screen text, then checks the files
 * under the ORIS folder and the rows the core services see. Files and rows a test needs are
 * prepared before the app starts, and the servers are started before a Drive folder is chosen.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Xunit;
using static Ixvatec.Tests.ImportExportTests;

namespace Ixvatec.Tests
{
    public class MenuTests : DeviceTest
    {
        /// <summary>
        /// The invoices button as Screen renders it; tests append " [disabled]" or "\n" to tell its
        /// state, because an enabled button's line ends right after the quoted caption (compare
        /// btnImport's check in the first test).
        /// </summary>
        const string Buttons = "btnInvoices (Button) \"მიწოდებები\"";
        /// <summary>
        /// Folder under Storage that a granted start fills with the input, output and waybill
        /// folders (each with a log.txt) and the database file; the denied start leaves it absent.
        /// </summary>
        string Oris => Path.Combine(Storage, "ORIS");

        void StartGranted()
        {
            Start();
            // Start raises the storage permission request first, so granting straight after it
            // reaches the main menu.
            Phone.Grant();
        }

        /// <summary>
        /// Picks the import or export folder in Settings: the first folder on the phone (source 0)
        /// or the Drive (1); returns the Settings screen as it then shows.
        /// </summary>
        string Choose(string path, int source)
        {
            Phone.Tap("btnSettings");
            Phone.Tap("btnSelect" + path + "Path");
            // The dialog answer is the source index as text, so 0 or 1 picks the matching option
            // of the source question.
            Phone.Dialog(source.ToString());
            // The two sources use different list and button ids. Row 0 is the first folder listed:
            // for the phone that makes ImportFilePath ORIS/input, and for the Drive it is the
            // folder Drive() created.
            Phone.Item(source == 0 ? "lvFolders" : "listView", 0);
            Phone.Tap(source == 0 ? "btnFolderSelect" : "btnSelectFolder");
            // Captured before Up so the caller sees Settings with the new path, e.g. txtExportPath
            // "Google Drive/Exports".
            var screen = Screen;
            Phone.Up();
            return screen;
        }

        /// <summary>
        /// Builds the tree StartServers is given: servers/drive/&lt;folder&gt; is the Drive folder.
        /// It returns the servers root, which the tests also use for trashed.txt and for reading
        /// uploaded files.
        /// </summary>
        string Drive(string folder)
        {
            var data = Path.Combine(Storage, "servers");
            Directory.CreateDirectory(Path.Combine(data, "drive", folder));
            return data;
        }

        /// <summary>
        /// Payment of 3 for client 1 with check number CH-1. An unexported payment makes import
        /// refuse, and the Drive export test looks for CH-1 in the uploaded file.
        /// </summary>
        static void SavePayment() => Injection.GetPaymentService().SavePayment(new PaymentModel { ClientId = 1, Date = DateTime.Today, Amount = 3, CheckDocumentNumber = "CH-1" });

        /// <summary>
        /// The default is the success toast; tests pass the refusal text when the export folder is
        /// not set yet. Positive confirms the export question.
        /// </summary>
        void Export(string shown = "[toast] ფაილი წარმატებით გაექსპორტდა")
        {
            Phone.Tap("btnExport");
            Phone.Dialog("positive");
            Assert.Contains(shown, Screen);
        }

        [Fact]
        public void StartAsksForStorageAndSetsUpTheAppWhenGranted()
        {
            // The first start is denied and answered with negative: the app closes and ORIS is
            // never created. The second start is denied, then positive asks again, and the grant
            // sets everything up.
            Start();
            Assert.Contains("[permission request] android.permission.READ_EXTERNAL_STORAGE, android.permission.WRITE_EXTERNAL_STORAGE", Screen);
            Phone.Deny();
            Assert.Contains("[dialog] წაკითხვა/ჩაწერის უფლება უარყოფილია", Screen);
            Phone.Dialog("negative");
            Assert.Contains("(the app is closed)", Screen);
            Assert.False(Directory.Exists(Oris));

            Start();
            Phone.Deny();
            Phone.Dialog("positive");
            Assert.Contains("[permission request]", Screen);
            Phone.Grant();

            var screen = Screen;
            Assert.Contains("== ორის დისტრიბუცია  [MainActivity]", screen);
            // With no data imported yet, invoices and visits are disabled while import is enabled.
            Assert.Contains(Buttons + " [disabled]", screen);
            Assert.Contains("btnVisits (Button) \"ვიზიტები\" [disabled]", screen);
            Assert.Contains("btnImport (Button) \"იმპორტი\"\n", screen);
            foreach (var folder in new[] { "input", "output", "waybill" })
                Assert.True(File.Exists(Path.Combine(Oris, folder, "log.txt")));
            Assert.True(File.Exists(Path.Combine(Oris, "IxvatecDb.db3")));
        }

        [Fact]
        public void ImportFromThePhoneFolderSetInSettings()
        {
            StartGranted();
            Phone.Tap("btnImport");
            // Import is refused while the import path is empty; neutral dismisses the refusal so
            // Settings can be reached.
            Assert.Contains("იმპორტი შეუძლებელია, პარამეტრებში იმპორტის საქაღალდის მისამართი ცარიელია.", Screen);
            Phone.Dialog("neutral");

            Choose("Import", 0);
            Assert.Equal(Path.Combine(Oris, "input"), Config("ImportFilePath"));
            File.Copy(SamplePath, Path.Combine(Oris, "input", "To_Distr_7.XML"));
            Phone.Tap("btnImport");
            // Phone files are listed as "index: name", and picking one needs a positive
            // confirmation.
            Assert.Contains("0: To_Distr_7.XML", Screen);
            Phone.Item("xmlFileList", 0);
            Phone.Dialog("positive");

            var screen = Screen;
            Assert.Contains("== შპს სატესტო დისტრიბუცია  [MainActivity]", screen);
            Assert.Contains(Buttons + "\n", screen);
            Assert.Contains("[toast] მონაცემები წარმატებით დაიმპორტდა", screen);
            // Values the sample file carries: 3 commodities, price round grade 3, client radius
            // 100, and a required check document number.
            Assert.Equal(3, Injection.Database.Table<GJ_Commodity>().Count());
            Assert.Equal(3, ConfigValues.PriceRoundGrade);
            Assert.Equal(100, Injection.GetClientService().GetValidRadius());
            Assert.True(Injection.GetConfigService().Get("CheckDocNoIsRequired").ConvertedValue(typeof(bool)));

            // After a saved payment the import is refused until the data has been exported.
            SavePayment();
            Phone.Tap("btnImport");
            Assert.Contains("იმპორტი შეუძლებელია, ჯერ უნდა მოხდეს ბაზაში არსებული მონაცემების ექსპორტი.", Screen);
        }

        [Fact]
        public void AnotherDistributorsFileIsImportedOnlyAfterBothQuestions()
        {
            // The sample (distributor 7) is imported and the path set before the app starts; the
            // file in input is the sample rewritten as distributor 8 with another name.
            ImportSample();
            Injection.GetConfigService().Update("ImportFilePath", Path.Combine(Oris, "input"));
            var other = XDocument.Load(SamplePath);
            other.Root.Element("TMP_Distributors").Element("TMP_DistributorsID").Value = "8";
            other.Root.Element("TMP_Distributors").Element("UName").Value = "შპს სხვა";
            Directory.CreateDirectory(Path.Combine(Oris, "input"));
            other.Save(Path.Combine(Oris, "input", "To_Distr_8.XML"));
            StartGranted();

            Phone.Tap("btnImport");
            Phone.Item("xmlFileList", 0);
            Phone.Dialog("positive");
            Assert.Contains("ფაილი სხვა დისტრიბუტორის მონაცემებს შეიცავს (შპს სხვა). გსურთ იმპორტი?", Screen);
            // Answering negative to the other-distributor question keeps the single distributor
            // row 7.
            Phone.Dialog("negative");
            Assert.Equal(7, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);

            Phone.Item("xmlFileList", 0);
            // The second try answers positive to the pick and to the first question; a second
            // warning follows, and only its positive leaves distributor 8 as the single row.
            Phone.Dialog("positive");
            Phone.Dialog("positive");
            Assert.Contains("ბაზაში არსებული დისტრიბუტორის (შპს სატესტო დისტრიბუცია) მონაცემები ჩანაცვლდება.", Screen);
            Phone.Dialog("positive");
            Assert.Contains("== შპს სხვა  [MainActivity]", Screen);
            Assert.Equal(8, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);
        }

        [Fact]
        public void ImportFromAGoogleDriveFolder()
        {
            var data = Drive("Imports");
            File.Copy(SamplePath, Path.Combine(data, "drive", "Imports", "To_Distr_7.XML"));
            StartGranted();
            StartServers(data);
            Choose("Import", 1);
            Phone.Tap("btnImport");
            Assert.Contains("0: To_Distr_7.XML", Screen);
            // Tapping a Drive row imports at once, with none of the confirmation that phone files
            // get.
            Phone.Item("listView", 0);

            var screen = Screen;
            Assert.Contains("== შპს სატესტო დისტრიბუცია  [MainActivity]", screen);
            Assert.Contains(Buttons + "\n", screen);
            Assert.Contains("[toast] მონაცემები წარმატებით დაიმპორტდა", screen);
            // The Drive file is downloaded into ORIS, and exactly one To_Distr file lies there
            // afterwards.
            Assert.Single(Directory.GetFiles(Oris, "To_Distr_*.XML"));

            // A folder of more than one page, with a file in the trash.
            var imports = Path.Combine(data, "drive", "Imports");
            // 100 empty Old_000..Old_099 files come before To_Distr_7 in the listing, so it
            // appears at row 100 only if every page is read.
            for (int i = 0; i < 100; i++)
                File.WriteAllText(Path.Combine(imports, $"Old_{i:D3}.XML"), "");
            File.Copy(SamplePath, Path.Combine(imports, "To_Distr_6.XML"));
            // To_Distr_6 is named in trashed.txt by its path under drive; the test expects it
            // missing from the list.
            File.WriteAllText(Path.Combine(data, "trashed.txt"), "Imports/To_Distr_6.XML\n");
            Phone.Tap("btnImport");
            Assert.DoesNotContain("To_Distr_6.XML", Screen);
            Assert.Contains("100: To_Distr_7.XML", Screen);
            Phone.Item("listView", 100);
            Assert.Contains("[toast] მონაცემები წარმატებით დაიმპორტდა", Screen);

            // The folder is gone from the Drive: the failure is shown, and Back lists the root.
            Directory.Move(imports, Path.Combine(data, "drive", "Moved"));
            Phone.Tap("btnImport");
            screen = Screen;
            // The HTTP 404 from the server is shown in a dialog that neutral dismisses, with no
            // app error.
            Assert.Contains("404", screen);
            Assert.DoesNotContain("[app error]", screen);
            Phone.Dialog("neutral");
            Phone.Back();
            Assert.Contains("0: Moved", Screen);
            // No progress indicator stays on screen after the failed listing.
            Assert.DoesNotContain("[progress]", Screen);
        }

        [Fact]
        public void ExportToAPhoneFolderWritesCopiesAndMarksTheWorkThatTheNextImportArchives()
        {
            // The work to export is prepared before start: an invoice, a payment and a new client,
            // plus a copy folder, which the export also writes to.
            ImportSample();
            var invoiceId = Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 1.5m) }.ToList());
            SavePayment();
            var clientId = Injection.GetClientService().Add(new AddClientModel { IdentificationNumber = "01001000001", Name = "ახალი კლიენტი" });
            Injection.GetConfigService().Update("ImportFilePath", Path.Combine(Oris, "input"));
            Directory.CreateDirectory(Path.Combine(Oris, "copy"));
            StartGranted();
            // Export is refused while its path is empty.
            Export("ექსპორტი შეუძლებელია, პარამეტრებში ექსპორტის საქაღალდის მისამართი ცარიელია.");
            Phone.Dialog("neutral");

            Choose("Export", 0);
            Export();
            // The export writes From_Distr_7_<suffix>.XML into output; the same name is read back
            // from copy to check the ids of the invoice and the new client.
            var file = Path.GetFileName(Directory.GetFiles(Path.Combine(Oris, "output"), "From_Distr_7_*.XML").Single());
            var exported = XDocument.Load(Path.Combine(Oris, "copy", file)).Root;
            Assert.Equal(invoiceId.ToString(), exported.Element("PPC_Operation").Element("PPC_OperationID").Value);
            Assert.Equal(clientId.ToString(), exported.Element("OMPClient").Element("OMPClientsID").Value);
            // After export the sent invoice and payment are recorded in SentOperation and
            // SentPayment, so nothing is left to export.
            Assert.Equal(invoiceId, Injection.Database.Table<SentOperation>().Single().PPC_OperationID);
            Assert.Single(Injection.Database.Table<SentPayment>());
            Assert.False(Injection.GetImportExportService().DataExistsForExport());

            File.Copy(SamplePath, Path.Combine(Oris, "input", "To_Distr_7.XML"));
            Phone.Tap("btnImport");
            Phone.Item("xmlFileList", 0);
            Phone.Dialog("positive");
            // Importing again moves the exported work into the archive tables, A_PPC_Operation and
            // A_PPC_Payments, leaving PPC_Operation empty.
            Assert.Empty(Injection.Database.Table<PPC_Operation>());
            Assert.Equal(invoiceId, Injection.Database.Table<A_PPC_Operation>().Single().PPC_OperationID);
            Assert.Single(Injection.Database.Table<A_PPC_Payments>());
        }

        [Fact]
        public void ExportToAGoogleDriveFolderUploadsTheFile()
        {
            ImportSample();
            SavePayment();
            var data = Drive("Exports");
            StartServers(data);
            StartGranted();
            // The Settings screen returned by Choose shows the Drive path as "Google
            // Drive/Exports".
            Assert.Contains("txtExportPath (EditText) \"Google Drive/Exports\"", Choose("Export", 1));
            Export();
            Assert.Contains("[MainActivity]", Screen);
            var file = Path.GetFileName(Directory.GetFiles(Path.Combine(Oris, "output"), "From_Distr_7_*.XML").Single());
            // The uploaded file keeps the local output file's name and carries the payment's check
            // number.
            Assert.Equal("CH-1", XDocument.Load(Path.Combine(data, "drive", "Exports", file)).Root.Element("PPC_Payments").Element("CheckNo").Value);
            Assert.Single(Injection.Database.Table<SentPayment>());
        }

        [Fact]
        public void EachMenuButtonOpensItsScreen()
        {
            ImportSample();
            StartGranted();
            // Each pair is a menu button and the activity name it must show in brackets; Up must
            // lead back to MainActivity before the next tap.
            foreach (var (button, screen) in new[] { ("btnInvoices", "InvoiceListActivity"), ("btnOrders", "OrderListActivity"), ("btnRMAs", "RMAListActivity"), ("btnPayments", "PaymentListActivity"),
                ("btnBalances", "QuantityOnHandListActivity"), ("btnClients", "ClientListActivity"), ("btnVisits", "VisitsActivity"), ("btnSettings", "SettingsActivity") })
            {
                Phone.Tap(button);
                Assert.Contains($"[{screen}]", Screen);
                Phone.Up();
                Assert.Contains("[MainActivity]", Screen);
            }
        }

        [Fact]
        public void StockBalancesShowTheMovementsAndKeepTheSort()
        {
            ImportSample();
            // Invoice of 2 of product 1 and a return of 5 of product 2. Current stock = opening −
            // sold + returned: 120 − 2 = 118 and 30 + 5 = 35, with each side's operation count.
            Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 1.5m) }.ToList());
            Injection.GetRMAService().SaveRMA(new RMAClientModel { ClientId = 1, ClientName = "შპს ნიკორა", DocumentNumber = "3/PD7", Date = DateTime.Now }, new[] { Line(2, 5, 2.4m) }.ToList());
            Start("QuantityOnHandListActivity");
            var screen = Screen;
            Assert.Contains("0: 1001 - წყალი - მინერალური წყალი 0.5ლ | ერთეული: Piece | საწყისი ნაშთი: 120 | გაყიდული: 2 (1 ოპერაცია) | დაბრუნებული: 0 (0 ოპერაცია) | მიმდინარე ნაშთი: 118", screen);
            Assert.Contains("1: 1002 - ლიმონათი - ლიმონათი 1ლ | ერთეული: Piece | საწყისი ნაშთი: 30 | გაყიდული: 0 (0 ოპერაცია) | დაბრუნებული: 5 (1 ოპერაცია) | მიმდინარე ნაშთი: 35", screen);

            Phone.Tap("btnFilter_QOH");
            // The name filter leaves only 1002.
            Phone.Type("txtName_QOH", "ლიმონათი");
            Phone.Tap("btnSearch_QOH");
            Assert.Contains("0: 1002", Screen);
            Assert.DoesNotContain("1001", Screen);

            Phone.Tap("btnFilter_QOH");
            Phone.Select("spinnerSort_QOH", 1);
            Phone.Tap("btnClear_QOH");
            // Sort option 1 followed by clear brings all three products back in the order 1002,
            // 9001, 1001.
            Assert.Matches(@"0: 1002[^\n]*\n *1: 9001[^\n]*\n *2: 1001", Screen);
            Phone.Up();
            // By the time Up returns, the sort choice is stored in ProductListSortField, so a
            // fresh start opens with 1002 first.
            Assert.Equal("c.[UShort_name]", Config("ProductListSortField"));

            Start("QuantityOnHandListActivity");
            Assert.Contains("0: 1002", Screen);
        }
    }
}
