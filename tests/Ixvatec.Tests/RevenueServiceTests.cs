using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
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
        readonly string data;
        readonly int operationId;

        public RevenueServiceTests()
        {
            ImportSample();
            data = Path.Combine(Folder, "servers");
            servers = StartServers(data, "404000001\tშპს ნიკორა");
            App.WaybillFileDirectory = Directory.CreateDirectory(Path.Combine(Folder, "waybills")).FullName;
            operationId = Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 18m, unitId: 2, measure: 12), Line(2, 5, 2.4m) }.ToList());
        }

        public new void Dispose()
        {
            servers.Stop();
            base.Dispose();
        }

        static PPC_Operation Operation(int id) => Injection.Database.Table<PPC_Operation>().Single(o => o.PPC_OperationID == id);

        WaybillViewModel OpenWaybill()
        {
            var vm = new WaybillViewModel(Injection.GetInvoiceService(), operationId, App.WaybillFileDirectory);
            var loaded = new TaskCompletionSource<bool>();
            vm.DataPopulated += (s, e) => loaded.TrySetResult(true);
            vm.PopulateData();
            Assert.True(loaded.Task.Wait(30000));
            return vm;
        }

        /// <summary>
        /// Opens the waybill, lets the user fill it, saves and uploads it; returns the message.
        /// </summary>
        string SaveWaybill(Action<WaybillModel> fill)
        {
            var vm = OpenWaybill();
            vm.Model.Address_Start = "თბილისი, ვაჟა-ფშაველას 1";
            vm.Model.DriverPersonalId = "01001000002";
            vm.Model.DriverName = "გიორგი მძღოლი";
            vm.Model.CarNumber = "AA-001-AA";
            vm.Model.TransportationType = Core.WBS.TransportationType.Car;
            vm.Model.WaybillStatusId = "0";
            fill(vm.Model);
            var saved = new TaskCompletionSource<string>();
            vm.DataSaved += (s, message) => saved.TrySetResult(message);
            vm.SaveData();
            Assert.True(saved.Task.Wait(30000));
            return saved.Task.Result;
        }

        string ChangeWaybillStatus(string status)
        {
            var vm = OpenWaybill();
            vm.Model.WaybillStatusId = status;
            var changed = new TaskCompletionSource<string>();
            vm.WaybillStatusChanged += (s, message) => changed.TrySetResult(message);
            vm.ChangeWaybillStatus();
            Assert.True(changed.Task.Wait(30000));
            return changed.Task.Result;
        }

        [Fact]
        public void AnInvoicesWaybillIsSavedSentAndClosed()
        {
            Assert.Equal("", SaveWaybill(model => { }));
            var op = Operation(operationId);
            Assert.True(op.RS_WAYBILL_ID > 0);
            Assert.Equal("", op.RS_WAYBILL_NUMBER);
            Assert.Equal(0, op.RS_STATUS_CODE);
            var file = XElement.Load(Path.Combine(App.WaybillFileDirectory, "Waybill.XML"));
            Assert.Equal(op.RS_WAYBILL_ID.ToString(), (string)file.Element("ID"));
            // A piece is the service's unit 1; the box it does not know goes as 99 with its name.
            Assert.Equal(new[] { "99 ყუთი", "1 ცალი" }, file.Element("GOODS_LIST").Elements().Select(g => g.Element("UNIT_ID").Value + " " + g.Element("UNIT_TXT").Value));

            Assert.Equal("", ChangeWaybillStatus("1"));
            op = Operation(operationId);
            Assert.Equal(1, op.RS_STATUS_CODE);
            Assert.Equal("0000000001", op.RS_WAYBILL_NUMBER);

            Assert.Equal("", ChangeWaybillStatus("2"));
            Assert.Equal(2, Operation(operationId).RS_STATUS_CODE);
            var stored = XElement.Load(Path.Combine(data, "waybills", op.RS_WAYBILL_ID + ".xml"));
            Assert.Equal("2", (string)stored.Element("STATUS"));
            Assert.Equal("0000000001", (string)stored.Element("WAYBILL_NUMBER"));
        }

        [Fact]
        public void AWrongPasswordIsReported()
        {
            Injection.GetConfigService().Update("WaybillServicePassword", "wrong");

            Assert.Equal("შემოსავლების სამსახურის შეტყობინება: -100 სერვისის მომხმარებელი ან პაროლი არასწორია", SaveWaybill(model => { }));
            Assert.Null(Operation(operationId).RS_WAYBILL_ID);
        }

        [Fact]
        public void AnIncompleteWaybillIsRejectedWithTheServicesText()
        {
            Assert.Equal("შემოსავლების სამსახურის შეტყობინება: -1004 ტრანსპორტირების დაწყების ან დასრულების ადგილი ცარიელია",
                SaveWaybill(model => model.Address_End = ""));
            Assert.Null(Operation(operationId).RS_WAYBILL_ID);
        }

        [Fact]
        public void ATaxInvoiceIsSavedAndActivated()
        {
            var vm = new UploadInvoiceViewModel(operationId, Folder);
            vm.GetInvoiceTemplate();
            Assert.Equal(0, vm.SaveInvoice(vm.Model).Id);
            var saved = Injection.Database.Table<Invoice>().Single();
            Assert.True(saved.ID > 0);
            Assert.Equal(operationId, saved.PPC_OperationID);
            Assert.Equal((int)SellerAction.Saved, saved.SELLER_ACTION);
            Assert.Null(saved.INV_NUMBER);

            vm.GetInvoiceTemplate();
            Assert.Equal(0, vm.ActivateInvoice(vm.Model).Id);
            var sent = Injection.Database.Table<Invoice>().Single();
            Assert.Equal(saved.ID, sent.ID);
            Assert.Equal((int)SellerAction.Sent, sent.SELLER_ACTION);
            Assert.Equal(1, sent.INV_NUMBER);
            // The dates come from the service's copy (GetInvoice).
            Assert.NotNull(sent.CREATE_DATE);
            Assert.NotNull(sent.ACTIVATE_DATE);
        }

        [Fact]
        public void AWrongInvoiceServicePasswordStopsTheUpload()
        {
            Injection.GetConfigService().Update("WaybillServicePassword", "wrong");
            var vm = new UploadInvoiceViewModel(operationId, Folder);
            vm.GetInvoiceTemplate();

            Assert.Equal(-999, vm.SaveInvoice(vm.Model).Id);
            Assert.Empty(Injection.Database.Table<Invoice>());
        }
    }
}
