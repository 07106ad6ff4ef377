/*
 * Base class for tests that call the app's services directly, without screens. Its constructor
 * points the database, the app folders and the two rounding settings at a new temporary folder,
 * and Dispose closes that database and deletes the folder. Because these are static settings
 * shared by every test, test parallelization is disabled for the whole assembly.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Ixvatec.Core;
using Ixvatec.Servers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixvatec.Tests
{
    /// <summary>
    /// Each test gets a new storage folder with its own database, set up as the app's start does.
    /// </summary>
    public abstract class CoreTest : IDisposable
    {
        protected readonly string Folder;

        protected static string SamplePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "To_Distr_sample.XML");

        protected CoreTest()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ixvatec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The directory is set before the database is created from
            // IxvatecDatabase.DatabaseFilePath.
            IxvatecDatabase.DirectoryPath = Folder;
            Injection.Database = new IxvatecDatabase(IxvatecDatabase.DatabaseFilePath);
            App.Directory = Folder;
            App.ExportFileDirectory = Path.Combine(Folder, "output");
            App.ImportFileDirectory = Path.Combine(Folder, "input");
            App.SecondaryExportFileDirectory = null;
            // Prices and amounts are rounded to two places, which the tests' expected totals
            // assume.
            ConfigValues.PriceRoundGrade = 2;
            ConfigValues.AmountRoundGrade = 2;
        }

        protected void ImportSample()
        {
            var result = Injection.GetImportExportService().ImportXML(SamplePath, false);
            Assert.True(result.Imported, result.ErrorMessage ?? result.Question1);
        }

        /// <summary>
        /// Starts the replacement servers on a free loopback port with their data in the folder, the
        /// service user agent/secret and the given taxpayer line, and points the app at them.
        /// </summary>
        internal static ReplacementServers StartServers(string data, string taxpayer = "")
        {
            Directory.CreateDirectory(data);
            // The service user and password written here match the WaybillServiceUser and
            // WaybillServicePassword settings made below.
            File.WriteAllText(Path.Combine(data, "users.txt"), "agent\tsecret\t731\t12\n");
            File.WriteAllText(Path.Combine(data, "taxpayers.txt"), taxpayer + "\n");
            // Binding to port 0 makes the system choose a free loopback port. The probe is stopped
            // right away so the replacement servers can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var servers = new ReplacementServers(data).Start(port);
            var config = Injection.GetConfigService();
            // Every service address the app uses, whether waybill, invoice or Google, is pointed
            // at the same local port.
            config.Update("WaybillServiceEndPointAddress", $"http://127.0.0.1:{port}/WayBillService/WayBillService.asmx");
            config.Update("InvoiceServiceEndPointAddress", $"http://127.0.0.1:{port}//");
            config.Update("GoogleTokenEndPointAddress", $"http://127.0.0.1:{port}/token");
            config.Update("GoogleApisEndPointAddress", $"http://127.0.0.1:{port}/");
            config.Update("WaybillServiceUser", "agent");
            config.Update("WaybillServicePassword", "secret");
            config.Update("SellerCode", "205000100");
            return servers;
        }

        public void Dispose()
        {
            // The database is closed before the folder is deleted, because deleting the folder
            // while the file is still open can fail.
            Injection.Database.Close();
            Directory.Delete(Folder, true);
        }
    }
}
