/*
 * UI tests of the settings screen through the device harness. They type into, check and tap named
 * controls, then read the stored configuration values or the screen dump back.
 */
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
            // The import and export path fields reject typing, so the harness throws.
            Assert.Throws<System.InvalidOperationException>(() => Phone.Type("txtImportPath", "/sdcard/ORIS"));
            Assert.Throws<System.InvalidOperationException>(() => Phone.Type("txtExportPath", "/sdcard/ORIS"));

            Assert.Equal("გიორგი ბერიძე", Config("DefaultDriverName"));
            Assert.Equal("205000100", Config("SellerCode"));
            // After chkPayment is checked, ShouldAddPayment is stored as False.
            Assert.Equal("False", Config("ShouldAddPayment"));

            Phone.Type("txtRSServiceAddress", "http://127.0.0.1:1/");
            // The restore button overwrites the typed endpoint with the default service address.
            Phone.Tap("restoreDefaultWaybild");
            Assert.Equal("http://services.rs.ge/WayBillService/WayBillService.asmx", Config("WaybillServiceEndPointAddress"));
        }

        [Fact]
        public void TheDocumentTypeRadioStoresWaybillAsZeroAndTaxInvoiceAsOne()
        {
            Start("SettingsActivity");
            // The JSON-saving checkbox stays hidden until the tax invoice type is chosen.
            Assert.Contains("chkSaveInvoiceJsonSetting (CheckBox) [hidden]", Screen);

            Phone.Tap("rsDocumentTypeInvoice");
            Assert.Equal("1", Config("RSUploadType"));
            Assert.DoesNotContain("chkSaveInvoiceJsonSetting (CheckBox) [hidden]", Screen);

            Phone.Tap("rsDocumentTypeWaybill");
            Assert.Equal("0", Config("RSUploadType"));
        }
    }
}
