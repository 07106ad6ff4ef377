/*
 * UI tests for the client list, the add and edit client screens and client visits, each driven
 * through the phone's screens and checked both on the rendered screen text and in the database.
 * The constructor imports the sample data, so every test starts from the sample's three clients,
 * which appear at list rows 0, 1 and 2. Tests that need a taxpayer name from the revenue service
 * start the replacement servers with a one-line taxpayers file first. Visit tests set a device
 * location before each add, and the result depends on how far that point lies from the client.
 */
using System;
using System.IO;
using System.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Xunit;

namespace Ixvatec.Tests
{
    public class ClientTests : DeviceTest
    {
        public ClientTests() => ImportSample();

        /// <summary>
        /// Returns null when no client has that code, which the delete test relies on to prove the
        /// row is gone.
        /// </summary>
        static OMPClient Client(string code) => Injection.Database.Table<OMPClient>().Where(c => c.UCode == code).FirstOrDefault();

        [Fact]
        public void TheListShowsDebtsSearchesFiltersAndKeepsTheSort()
        {
            Start("ClientListActivity");
            // The row text gives the client's own debt and, after it, the distributor's debt for
            // the same client.
            Assert.Contains("0: შპს ნიკორა | საიდ: 404000001 | თბილისი, აღმაშენებლის 12 | დავალიანება: 120.5 | დისტრიბუტორის დავალიანება: 80", Screen);
            // Searching moves the selection to the first matching row (row 2) and leaves the other
            // rows in the list.
            Phone.Search("searchview", "ფრესკო");
            Assert.Equal(2, Selected("customerListView"));

            Phone.Tap("ActionBarFilter");
            Phone.Type("txtCode_CL2", "4040");
            Phone.Type("txtName_CL2", "შპს");
            Phone.Type("txtShortName_CL2", "ფრესკო");
            // All three filter fields together match only one client, so no row 1 is rendered and
            // the filter banner is shown.
            Phone.Tap("btnSearch_CL2");
            var s = Screen;
            Assert.Contains("ფილტრი ჩართულია", s);
            Assert.Contains("0: შპს ფრესკო", s);
            Assert.DoesNotContain("1: ", s);

            Phone.Tap("ActionBarFilter");
            // Clear drops the filter but keeps the chosen sort. Sort choice 2 orders rows by name,
            // which puts the individual entrepreneur ahead of the two companies.
            Phone.Select("spinnerSort_CL2", 2);
            Phone.Tap("btnClear_CL2");
            Assert.Matches("0: ი/მ გიორგი ბერიძე.*\n.*1: შპს ნიკორა.*\n.*2: შპს ფრესკო", Screen);
            Phone.Back();
            // Leaving the screen stores the chosen sort as the column expression c.UName in the
            // ClientListSortField setting.
            Assert.Equal("c.UName", Config("ClientListSortField"));
        }

        [Fact]
        public void AddingAClientRefusesBlanksWarnsOfAHeldNumberFillsTheNameFromRSAndListsIt()
        {
            var data = Directory.CreateDirectory(Path.Combine(Storage, "servers")).FullName;
            // The taxpayers file lists only 404000009, so the RS check further down can fill in a
            // name only for that code.
            StartServers(data, "404000009\tშპს ახალი ხედვა");
            Start("ClientListActivity");
            Phone.Tap("AddCustomer");

            // Blank fields are refused one at a time, identification number first and then name,
            // each with its own dialog.
            Phone.Tap("saveBtnNoScan");
            Assert.Contains("შეავსეთ საიდენტიფიკაციო კოდი!", Screen);
            Phone.Dialog("neutral");
            Phone.Type("txtIdentificationNumber_addClient", "404000001");
            Phone.Tap("saveBtnNoScan");
            Assert.Contains("შეავსეთ დასახელება!", Screen);
            Phone.Dialog("neutral");
            Phone.Type("txtName_addClient", "ნიკორა 2");
            Phone.Tap("saveBtnNoScan");
            // The existing client is found by identification number alone, even though the typed
            // name differs. Choosing negative closes the warning and leaves the form open without
            // saving.
            Assert.Contains("ორგანიზაცია ამ საიდენტიფიკაციო ნომრით უკვე არსებობს: 'შპს ნიკორა'", Screen);
            Phone.Dialog("negative");

            Phone.Type("txtIdentificationNumber_addClient", "404000009");
            Phone.Tap("btnRSCheck_addClient");
            // The RS check writes the taxpayer's name into the name field.
            Assert.Contains("txtName_addClient (EditText) \"შპს ახალი ხედვა\"", Screen);
            Phone.Type("txtRealAddress_addClient", "თბილისი, ჭავჭავაძის 3");
            Phone.Type("txtDiscountPercent_addClient", "7.5");
            Phone.Type("txtComment_addClient", "ახალი");
            // The new client is appended as list row 3, after the three sample clients.
            Phone.Tap("saveBtnNoScan");

            Assert.Contains("3: შპს ახალი ხედვა | საიდ: 404000009 | თბილისი, ჭავჭავაძის 3", Screen);
            var client = Client("404000009");
            Assert.True(client.ClientIsAddedByDistributor);
            Assert.Equal(7.5, client.DiscountPercent);
            Assert.Equal("ახალი", client.UComment);
            // Exactly one client still carries 404000001, so the warned-of duplicate was never
            // saved.
            Assert.Equal(1, Injection.Database.Table<OMPClient>().Count(c => c.UCode == "404000001"));
        }

        [Fact]
        public void OnlyADistributorsOwnClientIsEditedOrDeleted()
        {
            StartServers(Directory.CreateDirectory(Path.Combine(Storage, "servers")).FullName, "404000001\tშპს ნიკორა");
            // A client added through the client service counts as added by the distributor, unlike
            // the imported sample clients.
            Injection.GetClientService().Add(new AddClientModel { IdentificationNumber = "404000009", Name = "შპს ახალი" });
            Start("ClientListActivity");
            Phone.Item("customerListView", 0);
            // Opening a sample client shows a refusal in place of the editor, and holding it
            // refuses deletion in the same way.
            Assert.Contains("კლიენტი არ არის დამატებული დისტრიბუტორის მიერ", Screen);
            Phone.Dialog("neutral");
            Phone.Hold("customerListView", 0);
            Assert.Contains("ჩანაწერის წაშლა შეუძლებელია", Screen);
            Phone.Dialog("neutral");

            Phone.Item("customerListView", 3);
            Assert.Contains("txtName (EditText) \"შპს ახალი\"", Screen);
            Phone.Type("txtIdentificationNumber", "404000001");
            Phone.Type("txtName", "");
            // Running the RS check on a number that another client already holds warns with that
            // client's name.
            Phone.Tap("btnRSCheck");
            Assert.Contains("ორგანიზაცია ამ საიდენტიფიკაციო ნომრით უკვე არსებობს: 'შპს ნიკორა'", Screen);
            // Choosing positive only copies the held client's name into the form, while the stored
            // name stays unchanged until Save.
            Phone.Dialog("positive");
            Assert.Contains("txtName (EditText) \"შპს ნიკორა\"", Screen);
            Assert.Equal("შპს ახალი", Client("404000009").UName);
            Phone.Type("txtIdentificationNumber", "404000009");
            Phone.Type("txtName", "შპს ძველი");
            Phone.Tap("btnSave");
            Assert.Contains("3: შპს ძველი | საიდ: 404000009", Screen);
            Assert.Equal("შპს ძველი", Client("404000009").UName);

            Phone.Hold("customerListView", 3);
            Phone.Dialog("0");
            // Delete is option 0 of the hold menu, and positive confirms it. Afterwards there is
            // no row 3 on screen and no client in the database.
            Phone.Dialog("positive");
            Assert.DoesNotContain("3: ", Screen);
            Assert.Null(Client("404000009"));
        }

        [Fact]
        public void TheSelectorListsSearchesAndReturnsAClientAddedFromIt()
        {
            Start("VisitsActivity");
            // Setting a location before adding lets the visit be checked against the client's
            // stored position.
            Phone.Location(41.7151, 44.8271);
            Phone.Tap("btnAdd");
            Assert.Contains("2: შპს ფრესკო", Screen);
            Phone.Search("searchview", "ფრესკო");
            Assert.Equal(2, Selected("customerListView"));
            Phone.Item("customerListView", 2);
            // Picking the client brings up the location permission request, which is granted here.
            Phone.Grant();

            Phone.Tap("btnAdd");
            Phone.Tap("AddCustomer");
            Phone.Type("txtIdentificationNumber_addClient", "404000009");
            Phone.Type("txtName_addClient", "შპს ახალი");
            // A client saved from inside the selector is returned straight to the visits screen
            // and is used for the new visit.
            Phone.Tap("saveBtnNoScan");

            var s = Screen;
            Assert.Contains("[VisitsActivity]", s);
            Assert.Contains("კლიენტის ადგილმდებარეობა მითითებული არ არის", s);
            Assert.Contains("0: შპს ახალი", s);
            var visit = Injection.Database.Table<ClientVisit>().Single();
            Assert.Equal(Client("404000009").OMPClientsID, visit.ClientID);
            // The new client has no location, so the app warns about it and stores the visit as
            // not valid.
            Assert.False(visit.IsValid);
        }

        [Fact]
        public void AVisitIsValidWithinTheRadiusAndEitherCanBeDeleted()
        {
            Start("VisitsActivity");
            Phone.Tap("btnAdd");
            Phone.Item("customerListView", 0);
            Phone.Grant();
            // This point lies close enough to the client for the visit to count as valid, while
            // 41.72, 44.84 is reported as too far away.
            Phone.Location(41.7158, 44.8271);
            Phone.Tap("btnAdd");
            Phone.Item("customerListView", 0);
            Assert.Contains("ვიზიტი დაემატა\n", Screen);
            Phone.Dialog("neutral");
            Phone.Location(41.72, 44.84);
            Phone.Tap("btnAdd");
            Phone.Item("customerListView", 0);
            var s = Screen;
            Assert.Contains("კლიენტის მისამართიდან მოშორებით იმყოფებით", s);
            Assert.Contains("1: შპს ნიკორა | ვიზიტის დრო:", s);
            // Three picks leave only two stored visits, the near one valid and the far one not, so
            // the first pick, made before a location was set, stored none.
            Assert.Equal(new[] { true, false }, Injection.Database.Table<ClientVisit>().Select(v => v.IsValid).ToArray());

            Phone.Dialog("neutral");
            Phone.Hold("VisitsListView", 1);
            Phone.Dialog("0");
            Phone.Dialog("positive");
            Assert.DoesNotContain("1: ", Screen);
            var visit = Injection.Database.Table<ClientVisit>().Single();
            Assert.True(visit.IsValid);
            // The date is changed directly in the database so the list's date format can be
            // checked against a fixed value, dd.MM.yyyy HH:mm.
            visit.VisitDate = new DateTime(2026, 3, 5, 15, 30, 0);
            Injection.Database.Update(visit);
            Start("VisitsActivity");
            Assert.Contains("0: შპს ნიკორა | ვიზიტის დრო: 05.03.2026 15:30", Screen);
            Phone.Hold("VisitsListView", 0);
            Phone.Dialog("0");
            Phone.Dialog("positive");
            Assert.DoesNotContain("0: ", Screen);
            // Both the invalid visit and the valid one can be deleted through the same hold,
            // option 0 and positive sequence.
            Assert.Empty(Injection.Database.Table<ClientVisit>());
        }
    }
}
