/*
 * Tests uploading waybills and tax invoices to locally started replacement servers. The
 * constructor imports sample data and starts the servers with one service user. It then places the
 * waybill file directory under the test folder and saves an invoice with two lines, whose id every
 * test uses. SaveWaybill drives the waybill view model through its event-signalled load and save,
 * blocking on completion sources. Dispose stops the servers before the base cleanup runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;
using Ixvatec.Core.ViewModels;
using Ixvatec.Servers;
using Xunit;
using static Ixvatec.Tests.ImportExportTests;

namespace Ixvatec.Tests
{
    /// <summary>
    /// Waybills and tax invoices uploaded to the revenue service's replacement servers, started on
    /// a free loopback port with one service user.
    /// </summary>
    public class RevenueServiceTests : CoreTest, IDisposable
    {
        readonly ReplacementServers servers;
        readonly int operationId;

        public RevenueServiceTests()
        {
            ImportSample();
            servers = StartServers(Path.Combine(Folder, "servers"), "404000001\tშპს ნიკორა");
            App.WaybillFileDirectory = Directory.CreateDirectory(Path.Combine(Folder, "waybills")).FullName;
            // The later expected template amount of 45.60 depends on these two lines and their
            // unit and measure arguments.
            operationId = Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 18m, unitId: 2, measure: 12), Line(2, 5, 2.4m) }.ToList());
        }

        /// <summary>
        /// Hides the base Dispose so the servers are stopped before the base cleanup runs.
        /// </summary>
        public new void Dispose()
        {
            servers.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Single throws unless exactly one operation row has this id.
        /// </summary>
        static PPC_Operation Operation(int id) => Injection.Database.Table<PPC_Operation>().Single(o => o.PPC_OperationID == id);

        /// <summary>
        /// Opens the waybill, fills it as a user does, saves and uploads it; returns the message.
        /// </summary>
        string SaveWaybill()
        {
            var vm = new WaybillViewModel(Injection.GetInvoiceService(), operationId, App.WaybillFileDirectory);
            var loaded = new TaskCompletionSource<bool>();
            // Subscribed before PopulateData so an early raise is not missed; TrySetResult ignores
            // repeated raises.
            vm.DataPopulated += (s, e) => loaded.TrySetResult(true);
            vm.PopulateData();
            // Wait returns false after 30 seconds, so a load that never finishes fails the test
            // instead of hanging it.
            Assert.True(loaded.Task.Wait(30000));
            vm.Model.Address_Start = "თბილისი, ვაჟა-ფშაველას 1";
            vm.Model.DriverPersonalId = "01001000002";
            vm.Model.DriverName = "გიორგი მძღოლი";
            vm.Model.CarNumber = "AA-001-AA";
            vm.Model.TransportationType = Core.WBS.TransportationType.Car;
            vm.Model.WaybillStatusId = "0";
            var saved = new TaskCompletionSource<string>();
            // The save result arrives only through this event, carrying the user-facing message.
            vm.DataSaved += (s, message) => saved.TrySetResult(message);
            vm.SaveData();
            Assert.True(saved.Task.Wait(30000));
            return saved.Task.Result;
        }

        [Fact]
        public void AWrongPasswordIsReported()
        {
            Injection.GetConfigService().Update("WaybillServicePassword", "wrong");

            // The server's -100 code and text come back behind a fixed prefix, and no waybill id
            // is stored on the operation.
            Assert.Equal("შემოსავლების სამსახურის შეტყობინება: -100 სერვისის მომხმარებელი ან პაროლი არასწორია", SaveWaybill());
            Assert.Null(Operation(operationId).RS_WAYBILL_ID);
        }

        [Fact]
        public void ANewTaxInvoiceTakesItsTypeAndSellerFromTheSettings()
        {
            Injection.GetConfigService().Update("SellerName", "შპს დისტრიბუტორი");
            var invoice = Injection.GetInvoiceService().GetInvoiceTemplate(operationId);

            Assert.Equal(InvoiceType.Shipping, invoice.InvoiceType);
            Assert.Equal("205000100", invoice.TIN_SELLER);
            Assert.Equal("404000001", invoice.TIN_BUYER);
            Assert.Equal("205000100", invoice.TRANS_COMPANY_TIN);
            Assert.Equal("შპს დისტრიბუტორი", invoice.TRANS_COMPANY_NAME);
            // The seller and transport company come from the settings, while the buyer comes from
            // the saved operation.
            Assert.Equal(45.60m, invoice.AMOUNT_FULL);
        }

        [Fact]
        public void AWrongInvoiceServicePasswordStopsTheUpload()
        {
            Injection.GetConfigService().Update("WaybillServicePassword", "wrong");
            var vm = new UploadInvoiceViewModel(operationId, Folder);
            vm.GetInvoiceTemplate();

            // An id of -999 reports the rejected upload, and no Invoice row is written locally.
            Assert.Equal(-999, vm.SaveInvoice(vm.Model).Id);
            Assert.Empty(Injection.Database.Table<Invoice>());
        }
    }
}
