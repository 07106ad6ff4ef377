using System.IO;
using Xunit;

namespace Ixvatec.Tests
{
    public class ClientTests : DeviceTest
    {
        [Fact]
        public void Explore()
        {
            ImportSample();
            Start("ClientListActivity");
            var s = Screen;
            Phone.Hold("customerListView", 0); s += "\n#### hold0\n" + Screen;
            Phone.Back();
            Phone.Item("customerListView", 0); s += "\n#### item0\n" + Screen;
            Phone.Back();
            Phone.Tap("ActionBarFilter"); s += "\n#### filter\n" + Screen;
            Phone.Tap("AddCustomer"); s += "\n#### add\n" + Screen;
            File.WriteAllText("/tmp/ct/list.txt", s);
            Start("VisitsActivity");
            s = Screen;
            Phone.Tap("btnAdd"); s += "\n#### add\n" + Screen;
            Phone.Item("customerListView", 0); s += "\n#### pick\n" + Screen;
            File.WriteAllText("/tmp/ct/visits.txt", s);
        }
    }
}
