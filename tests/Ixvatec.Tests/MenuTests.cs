using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Ixvatec.Tests
{
    public class MenuTests : DeviceTest
    {
        [Fact]
        public void Explore()
        {
            Start();
            Phone.Deny(); Phone.Dialog("negative");
            var s = "#### closed\n" + Screen + "|" + (Phone.Top == null);
            Start(); Phone.Grant();
            Phone.Tap("btnImport"); s += "\n#### noimportfolder\n" + Screen;
            Phone.Dialog("neutral");
            Phone.Tap("btnExport"); s += "\n#### export?\n" + Screen;
            Phone.Dialog("positive"); s += "\n#### noexportfolder\n" + Screen;
            Phone.Dialog("neutral");
            Phone.Tap("btnSettings");
            Phone.Tap("btnSelectImportPath"); Phone.Dialog("0"); Phone.Item("lvFolders", 0); Phone.Tap("btnFolderSelect");
            s += "\n#### settings\n" + Screen;
            Phone.Up(); s += "\n#### up\n" + Screen;
            var input = Path.Combine(Storage, "ORIS", "input");
            var other = XDocument.Load(SamplePath);
            other.Root.Element("TMP_Distributors").Element("TMP_DistributorsID").Value = "8";
            other.Root.Element("TMP_Distributors").Element("UName").Value = "შპს სხვა";
            File.Copy(SamplePath, Path.Combine(input, "To_Distr_7.XML"));
            Phone.Tap("btnImport"); s += "\n#### xml\n" + Screen;
            Phone.Item("xmlFileList", 0); s += "\n#### ask\n" + Screen;
            Phone.Dialog("positive"); s += "\n#### imported\n" + Screen;
            other.Save(Path.Combine(input, "To_Distr_8.XML"));
            Phone.Tap("btnImport"); s += "\n#### xml2\n" + Screen;
            Phone.Item("xmlFileList", 0); Phone.Dialog("positive"); s += "\n#### q1\n" + Screen;
            Phone.Dialog("positive"); s += "\n#### q2\n" + Screen;
            Phone.Dialog("positive"); s += "\n#### imported2\n" + Screen;
            Phone.Tap("btnBalances"); s += "\n#### balances\n" + Screen;
            Phone.Tap("btnFilter_QOH"); s += "\n#### filter\n" + Screen;
            File.WriteAllText("/tmp/mt/import.txt", s);
        }
    }
}
