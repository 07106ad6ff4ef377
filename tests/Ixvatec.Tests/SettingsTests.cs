using System.IO;
using Xunit;

namespace Ixvatec.Tests
{
    public class SettingsTests : DeviceTest
    {
        [Fact]
        public void EveryFieldSavesItsSetting()
        {
            Start("SettingsActivity");
            Assert.Contains("txtRSServiceAddress (EditText) \"http://services.rs.ge/WayBillService/WayBillService.asmx\"", Screen);

            Phone.Type("txtDriverName", "გიორგი ბერიძე");
            Phone.Type("txtSellerCode", "205000100");
            Phone.Check("chkPayment");

            Assert.Equal("გიორგი ბერიძე", Config("DefaultDriverName"));
            Assert.Equal("205000100", Config("SellerCode"));
            Assert.Equal("False", Config("ShouldAddPayment"));

            Phone.Type("txtRSServiceAddress", "http://127.0.0.1:1/");
            Phone.Tap("restoreDefaultWaybild");
            Assert.Equal("http://services.rs.ge/WayBillService/WayBillService.asmx", Config("WaybillServiceEndPointAddress"));
        }

        [Fact]
        public void TheDocumentTypeRadioStoresWaybillAsZeroAndTaxInvoiceAsOne()
        {
            Start("SettingsActivity");
            Assert.Contains("chkSaveInvoiceJsonSetting (CheckBox) [hidden]", Screen);

            Phone.Tap("rsDocumentTypeInvoice");
            Assert.Equal("1", Config("RSUploadType"));
            Assert.DoesNotContain("chkSaveInvoiceJsonSetting (CheckBox) [hidden]", Screen);

            Phone.Tap("rsDocumentTypeWaybill");
            Assert.Equal("0", Config("RSUploadType"));
        }

        [Fact]
        public void ThePhoneFolderPickerReturnsTheChosenFolder()
        {
            Directory.CreateDirectory(Path.Combine(Storage, "ORIS", "input"));
            Start("SettingsActivity");

            Phone.Tap("btnSelectImportPath");
            Phone.Dialog("0");
            Assert.Contains("[SelectFolderActivity]", Screen);
            Phone.Item("lvFolders", 0);
            Phone.Tap("btnFolderSelect");

            var chosen = Path.Combine(Storage, "ORIS", "input");
            Assert.Contains("[SettingsActivity]", Screen);
            Assert.Equal(chosen, Config("ImportFilePath"));
            Assert.Equal(chosen, App.ImportFileDirectory);
        }

        [Fact]
        public void TheGoogleDriveChoiceSignsInAndKeepsTheChosenFolder()
        {
            ImportSample();
            var data = Path.Combine(Storage, "servers");
            Directory.CreateDirectory(Path.Combine(data, "drive", "Exports", "2026"));
            StartServers(data);
            Start("SettingsActivity");

            Phone.Tap("btnSelectExportPath");
            Phone.Dialog("1");
            Assert.Contains("0: Exports", Screen);
            Phone.Item("listView", 0);
            Assert.Contains("0: 2026", Screen);
            Phone.Tap("btnSelectFolder");

            Assert.Contains("txtExportPath (EditText) \"Google Drive/Exports\"", Screen);
            Assert.Matches(@"^Google Drive/Exports \[1[0-9a-f]{32}\]$", Config("SecondaryExportFilePath"));
            Assert.False(string.IsNullOrEmpty(new SharedPreferencesProvider().RefreshToken));
        }
    }
}
