using System;
using System.IO;
using System.Linq;
using Ixvatec.Core.Db;
using Ixvatec.Core;
using Ixvatec.Servers;
using Xunit;

namespace Ixvatec.Tests
{
    /// <summary>
    /// Each test gets a new storage folder for the phone; screens are driven through the Device.
    /// </summary>
    public abstract class DeviceTest : IDisposable
    {
        protected readonly string Storage = Path.Combine(Path.GetTempPath(), "ixvatec-phone-" + Guid.NewGuid().ToString("N"));
        protected Device.Phone Phone;

        protected static string SamplePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "To_Distr_sample.XML");

        protected string Screen => Phone.Screen();

        /// <summary>
        /// Sets up the app's storage and database as the app does, with the sample data imported.
        /// </summary>
        protected void ImportSample()
        {
            Directory.CreateDirectory(Storage);
            Android.StandIn.Phone.StorageRoot = Storage;
            DBInjectionHelper.CreateDB();
            var result = Injection.GetImportExportService().ImportXML(SamplePath, false);
            Assert.True(result.Imported, result.ErrorMessage);
        }

        protected Device.Phone Start(string activity = null)
        {
            Phone = Device.Phone.Start(Storage, activity);
            return Phone;
        }

        protected static readonly string Today = DateTime.Today.ToString("dd/MM/yyyy");
        protected static IxvatecDatabase Db => Injection.Database;
        protected static double?[] Stock => Db.Table<PPC_Balances>().OrderBy(b => b.GJ_CommodityID).Select(b => b.Balance).ToArray();
        protected static PPC_Operation Op(string number) => Db.Table<PPC_Operation>().FirstOrDefault(o => o.DocumentNumber == number);
        protected static PPC_OperationData[] Lines(int id) => Db.Table<PPC_OperationData>().Where(d => d.PPC_OperationID == id).OrderBy(d => d.GJ_CommodityID).ToArray();
        protected int Selected(string list) => Phone.Find<Android.Widget.ListView>(list).SelectedItemPosition;

        /// <summary>
        /// Taps a product (in the selector) or holds a chosen one and takes "change quantity" (in
        /// an editor's list), then enters the quantity in the calculator.
        /// </summary>
        protected void Quantity(string list, int row, string keys)
        {
            if (list == "productsListView")
                Phone.Item(list, row);
            else
            {
                Phone.Hold(list, row);
                Phone.Dialog("0");
            }
            foreach (var _ in Phone.Find<Android.Widget.TextView>("text").Text)
                Phone.Tap("btnBackSpace");
            foreach (var key in keys)
                Phone.Tap("btn" + key);
            Phone.Tap("btnOK");
        }

        protected static string Config(string code) => Injection.GetConfigService().Get(code).Value;

        ReplacementServers servers;

        /// <summary>
        /// The replacement servers for this test (CoreTest.StartServers), stopped at its end.
        /// </summary>
        protected void StartServers(string data, string taxpayer = "") => servers = CoreTest.StartServers(data, taxpayer);

        public void Dispose()
        {
            Android.StandIn.Phone.Do(() => Android.StandIn.Phone.Reset());
            servers?.Stop();
            Injection.Database?.Close();
            Directory.Delete(Storage, true);
        }
    }
}
