using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Xunit;

namespace Ixvatec.Tests
{
    public class ImportExportTests : CoreTest
    {
        [Fact]
        public void NewDatabaseHoldsTheDefaultSettingsAndNoData()
        {
            var config = Injection.GetConfigService();

            Assert.NotNull(config.Get("LastRSInvoiceType"));
            Assert.True(config.Get("ShouldAddPayment").ConvertedValue(typeof(bool)));
            Assert.Null(config.Get("LastWaybillStatus").ConvertedValue(typeof(int)));
            Assert.True(ConfigAdapter.GetConfigAdapter().Config["RSUploadType"] == 0);

            config.Update("RSUploadType", "1");
            Assert.True(ConfigAdapter.GetConfigAdapter().Config["RSUploadType"] == 1);
            Assert.False(new MenuViewModel().DataIsImported());
            Assert.False(Injection.GetImportExportService().PathExists());
        }

        [Fact]
        public void ImportFillsTheDatabaseAndTheBackOfficeSettings()
        {
            ImportSample();

            Assert.True(new MenuViewModel().DataIsImported());
            var mainScreen = new MainScreenViewModel();
            mainScreen.PopulateDistributorName();
            Assert.Equal("შპს სატესტო დისტრიბუცია", mainScreen.DistributorName);

            var clients = Injection.GetClientService().GetAll(new ClientListFilterModel());
            Assert.Equal(new[] { "404000001", "404000002", "404000003" }, clients.Select(c => c.IdentificationNumber));
            Assert.Equal(120.5m, clients[0].CurrentDebt);
            Assert.Equal(80m, clients[0].CurrentDistributorDebt);

            var products = Injection.GetInvoiceService().GetProducts(new ProductSelectorFilterModel(), priceTypeid: 3);
            Assert.Equal(3, products.Count);
            Assert.Equal(1.8m, products.Single(p => p.ProductId == 1).ItemPrice);
            Assert.Equal(30m, products.Single(p => p.ProductId == 2).Quantity);
            Assert.Single(Injection.Database.Table<GJ_CommodityForImport>().Where(c => c.GJ_CommodityID == 3));

            var config = Injection.GetConfigService();
            Assert.Equal("3", config.Get("PriceRoundGrade").Value);
            Assert.Equal(3, ConfigValues.PriceRoundGrade);
            Assert.Equal(100, Injection.GetClientService().GetValidRadius());
            Assert.True(config.Get("CheckDocNoIsRequired").ConvertedValue(typeof(bool)));
            Assert.False(config.Get("SetSingleCommodityPriceMode").ConvertedValue(typeof(bool)));
            Assert.Equal("1/PD7", Injection.GetInvoiceService().GenerateDocumentNumber());
        }

        [Fact]
        public void ImportAsksBeforeAnotherDistributorsFileAndRefusesAnUnreadableOne()
        {
            ImportSample();
            var service = Injection.GetImportExportService();

            var other = XDocument.Load(SamplePath);
            other.Root.Element("TMP_Distributors").Element("TMP_DistributorsID").Value = "8";
            other.Root.Element("TMP_Distributors").Element("UName").Value = "შპს სხვა";
            var otherPath = Path.Combine(Folder, "To_Distr_other.XML");
            other.Save(otherPath);

            var asked = service.ImportXML(otherPath, false);
            Assert.False(asked.Imported);
            Assert.Contains("შპს სხვა", asked.Question1);
            Assert.False(string.IsNullOrEmpty(asked.Question2));
            Assert.Equal(7, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);

            Assert.True(service.ImportXML(otherPath, true).Imported);
            Assert.Equal(8, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);

            var broken = Path.Combine(Folder, "broken.XML");
            File.WriteAllText(broken, "<NewDataSet><TMP_Distributors><TMP_DistributorsID>7");
            var refused = service.ImportXML(broken, false);
            Assert.False(refused.Imported);
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));

            File.WriteAllText(broken, "<NewDataSet><GJ_Commodity><GJ_CommodityID>1</GJ_CommodityID></GJ_Commodity></NewDataSet>");
            Assert.False(string.IsNullOrEmpty(service.ImportXML(broken, false).ErrorMessage));
            Assert.Equal(8, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);
        }

        [Fact]
        public void ExportWritesTheUnsentWorkAndTheNextImportArchivesIt()
        {
            ImportSample();
            var service = Injection.GetImportExportService();
            App.SecondaryExportFileDirectory = Path.Combine(Folder, "copy");
            var invoiceId = Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 1.5m) }.ToList());
            var paymentId = Injection.GetPaymentService().SavePayment(new PaymentModel { ClientId = 1, Date = DateTime.Today, Amount = 3, CheckDocumentNumber = "CH-1" });
            var clientId = Injection.GetClientService().Add(new AddClientModel { IdentificationNumber = "01001000001", Name = "ახალი კლიენტი" });
            Assert.True(service.DataExistsForExport());

            var path = Path.Combine(App.ExportFileDirectory, "From_Distr_7.XML");
            var result = service.ExportXML(path, false);

            Assert.True(result.Exported, result.ErrorMessage);
            var file = XDocument.Load(path).Root;
            Assert.Equal(invoiceId.ToString(), file.Element("PPC_Operation").Element("PPC_OperationID").Value);
            Assert.Equal("2", file.Element("PPC_OperationData").Element("Quantity").Value);
            Assert.Equal("CH-1", file.Element("PPC_Payments").Element("CheckNo").Value);
            Assert.Equal(clientId.ToString(), file.Element("OMPClient").Element("OMPClientsID").Value);
            Assert.True(File.Exists(Path.Combine(Folder, "copy", "From_Distr_7.XML")));
            Assert.False(service.DataExistsForExport());
            Assert.Equal(paymentId, Injection.Database.Table<SentPayment>().Single().PPC_PaymentsID);
            Assert.Equal(invoiceId, Injection.Database.Table<SentOperation>().Single().PPC_OperationID);

            ImportSample();
            Assert.Empty(Injection.Database.Table<PPC_Operation>());
            Assert.Equal(invoiceId, Injection.Database.Table<A_PPC_Operation>().Single().PPC_OperationID);
            Assert.Single(Injection.Database.Table<A_PPC_OperationData>());
            Assert.Equal(paymentId, Injection.Database.Table<A_PPC_Payments>().Single().PPC_PaymentsID);
        }

        internal static InvoiceClientModel NewInvoice(int clientId)
        {
            return new InvoiceClientModel { ClientId = clientId, ClientName = "შპს ნიკორა", IdentificationNumber = "404000001", DocumentNumber = "15/PD7", Date = DateTime.Now, SalesPriceTypeId = 1 };
        }

        internal static ProductListItemModel Line(int productId, decimal quantity, decimal price, int unitId = 1, decimal measure = 1)
        {
            return new ProductListItemModel { ProductId = productId, SelectedQuantity = quantity, ItemPrice = price, DefaultItemPrice = price, SelectedUnitsID = unitId, SelectedStockUnitMeasure = measure };
        }
    }
}
