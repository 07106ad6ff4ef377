/*
 * Service-level tests of a new database's defaults and of import, built on CoreTest's per-test
 * folder. It also supplies two builders for an invoice header and an invoice line.
 */
using System;
using System.IO;
using System.Linq;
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
            // ShouldAddPayment defaults to true and LastWaybillStatus has no value. The config
            // adapter reports RSUploadType as 0.
            Assert.True(config.Get("ShouldAddPayment").ConvertedValue(typeof(bool)));
            Assert.Null(config.Get("LastWaybillStatus").ConvertedValue(typeof(int)));
            Assert.True(ConfigAdapter.GetConfigAdapter().Config["RSUploadType"] == 0);

            config.Update("RSUploadType", "1");
            // A value updated through the config service is seen at once by the config adapter.
            Assert.True(ConfigAdapter.GetConfigAdapter().Config["RSUploadType"] == 1);
            Assert.False(new MenuViewModel().DataIsImported());
            Assert.False(Injection.GetImportExportService().PathExists());
        }

        [Fact]
        public void ImportRefusesAnUnreadableFileAndKeepsTheData()
        {
            ImportSample();
            var service = Injection.GetImportExportService();

            var broken = Path.Combine(Folder, "broken.XML");
            // A file cut off mid-element cannot be parsed, so the import reports that nothing was
            // imported along with an error message.
            File.WriteAllText(broken, "<NewDataSet><TMP_Distributors><TMP_DistributorsID>7");
            var refused = service.ImportXML(broken, false);
            Assert.False(refused.Imported);
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));

            File.WriteAllText(broken, "<NewDataSet><GJ_Commodity><GJ_CommodityID>1</GJ_CommodityID></GJ_Commodity></NewDataSet>");
            Assert.False(string.IsNullOrEmpty(service.ImportXML(broken, false).ErrorMessage));
            // After both refused imports, the three commodities and distributor 7 from the sample
            // are still there.
            Assert.Equal(3, Injection.Database.Table<GJ_Commodity>().Count());
            Assert.Equal(7, Injection.Database.Table<TMP_Distributors>().Single().TMP_DistributorsID);
        }

        /// <summary>
        /// An invoice header for the sample client შპს ნიკორა, numbered 15/PD7, dated now and using
        /// sales price type 1.
        /// </summary>
        internal static InvoiceClientModel NewInvoice(int clientId)
        {
            return new InvoiceClientModel { ClientId = clientId, ClientName = "შპს ნიკორა", IdentificationNumber = "404000001", DocumentNumber = "15/PD7", Date = DateTime.Now, SalesPriceTypeId = 1 };
        }

        internal static ProductListItemModel Line(int productId, decimal quantity, decimal price, int unitId = 1, decimal measure = 1)
        {
            // The given price serves as both the line price and its default price, with a unit
            // measure of 1 unless one is given.
            return new ProductListItemModel { ProductId = productId, SelectedQuantity = quantity, ItemPrice = price, DefaultItemPrice = price, SelectedUnitsID = unitId, SelectedStockUnitMeasure = measure };
        }
    }
}
