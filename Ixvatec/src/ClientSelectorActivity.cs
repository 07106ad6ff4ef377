/*
 * Shows the client list loaded through ClientSelectorViewModel and returns the chosen client to
 * the caller as intent extras. Load copies the drawer's code, name, short name and sort field into
 * the view model's filter, shows a progress dialog and starts PopulateClients; the DataPopulated
 * event then rebuilds the adapter on the UI thread in HandleDataPopulated. The search box only
 * moves through the loaded rows via the adapter, while the drawer's filter reloads them. A client
 * added through AddClientActivity is found by its identification number after a reload and
 * returned at once. The sort field is read from config on start and written back on pause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Firebase.Crash;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// Picks a client for a document or a visit: the list, search, the filter drawer and adding a
    /// client. A picked or newly added client goes back to the caller as the client_* extras.
    /// "client_id" in the intent is the caller's current client, shown gray.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Locked, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class ClientSelectorActivity : Activity
    {
        private ClientSelectorViewModel _viewModel;
        /// <summary>
        /// Rebuilt on each load, so search state starts fresh after every filter.
        /// </summary>
        private ClientListAdapter _adapter;
        private ListView _listView;
        /// <summary>
        /// Created in Load and dismissed in HandleDataPopulated; each load shows a new one.
        /// </summary>
        private ProgressDialog _progressDialog;
        private DrawerLayout _drawerLayout;
        private EditText _txtCode, _txtName, _txtShortName;
        private Spinner _spinnerSort;
        /// <summary>
        /// Its ObjectId values are the sort columns handed to the view model's filter.
        /// </summary>
        private SpinnerAdapter2 _sortAdapter;
        private IConfigService _configService;
        /// <summary>
        /// The caller's current client; its row is gray and scrolled to after loading.
        /// </summary>
        private int _selectedItemId;
        /// <summary>
        /// Set only between an add-client result and the next load; while not null,
        /// HandleDataPopulated returns that client instead of showing the list.
        /// </summary>
        private string _addedClientCode;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ClientListView);
            _selectedItemId = Intent.GetIntExtra("client_id", 0);
            _configService = Injection.GetConfigService();

            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarLayout);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.Title = "კლიენტის არჩევა";

            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout2);
            // The filter button opens the drawer when it is hidden and closes it when it is
            // visible.
            ActionBar.CustomView.FindViewById<Button>(Resource.Id.ActionBarFilter).Click += (o, e) => ToggleDrawer(!_drawerLayout.IsDrawerVisible((int)GravityFlags.End));
            ((Button)ActionBar.CustomView.FindViewById(Resource.Id.AddCustomer)).Click += (o, e) =>
            {
                var intent = new Intent(this, typeof(AddClientActivity));
                // Request code 1 is the only request this activity starts, so OnActivityResult
                // does not check the code.
                intent.PutExtra("source_is_client_selector", true);
                StartActivityForResult(intent, 1);
            };

            _listView = FindViewById<ListView>(Resource.Id.customerListView);
            _listView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.emptyList);
            // The position indexes _viewModel.Clients directly, which matches because the adapter
            // rows are built from that list in the same order and no rows are removed here.
            _listView.ItemClick += (o, e) => ReturnClient(_viewModel.Clients[e.Position]);

            var searchView = FindViewById<SearchView>(Resource.Id.searchview);
            searchView.SubmitButtonEnabled = true;
            searchView.QueryTextSubmit += (o, e) =>
            {
                // Search returns the row of the current match, 0 when nothing matches; submitting
                // the same text again moves to the next match.
                _listView.SetSelection(_adapter.Search(e.Query));
                e.Handled = true;
            };
            searchView.Close += (o, e) =>
            {
                // Closing the search clears the highlight and scrolls to the top, since a blank
                // search returns 0.
                _listView.SmoothScrollToPosition(_adapter.Search(""));
                e.Handled = true;
            };

            _viewModel = new ClientSelectorViewModel(Injection.GetInvoiceService());
            // The saved sort is set before the spinner is built, so the spinner can select it.
            _viewModel.FilterModel.SortBy = _configService.Get("ClientSelectorSortField").Value;
            _viewModel.DataPopulated += HandleDataPopulated;

            _txtCode = FindViewById<EditText>(Resource.Id.txtCode_CL2);
            _txtName = FindViewById<EditText>(Resource.Id.txtName_CL2);
            _txtShortName = FindViewById<EditText>(Resource.Id.txtShortName_CL2);
            _spinnerSort = FindViewById<Spinner>(Resource.Id.spinnerSort_CL2);
            var sortItems = new List<SpinnerItemModel2>
            {
                new SpinnerItemModel2 { ObjectId = "c.UCode", ObjectText = "კოდი" },
                new SpinnerItemModel2 { ObjectId = "c.UShortName", ObjectText = "მოკლე დასახელება" },
                new SpinnerItemModel2 { ObjectId = "c.UName", ObjectText = "დასახელება" }
            };
            _sortAdapter = new SpinnerAdapter2(this, sortItems);
            _spinnerSort.Adapter = _sortAdapter;
            // FindIndex gives -1 for a stored field not in the list, and Math.Max turns that into
            // the first item, sort by code.
            _spinnerSort.SetSelection(Math.Max(0, sortItems.FindIndex(x => x.ObjectId == _viewModel.FilterModel.SortBy)));
            FindViewById<Button>(Resource.Id.btnSearch_CL2).Click += (o, e) => Filter();
            FindViewById<Button>(Resource.Id.btnClear_CL2).Click += (o, e) =>
            {
                // Empties all three fields and reloads, giving the unfiltered list.
                _txtCode.Text = _txtName.Text = _txtShortName.Text = string.Empty;
                Filter();
            };

            // The first load runs with empty filter fields and the restored sort.
            Load();
        }

        private void Filter()
        {
            // Closes the drawer and passes the three filter texts to CheckFilterCondition before
            // reloading.
            ToggleDrawer(false);
            Utility.CheckFilterCondition(ActionBar, _txtCode.Text, _txtName.Text, _txtShortName.Text);
            Load();
        }

        private void ToggleDrawer(bool open)
        {
            // Closing touches only a visible drawer, so ToggleDrawer(false) is safe to call
            // whether or not it is open.
            if (open)
                _drawerLayout.OpenDrawer((int)GravityFlags.End);
            else if (_drawerLayout.IsDrawerVisible((int)GravityFlags.End))
                _drawerLayout.CloseDrawer((int)GravityFlags.End);
        }

        private void Load()
        {
            _viewModel.FilterModel.Code = _txtCode.Text;
            _viewModel.FilterModel.Name = _txtName.Text;
            _viewModel.FilterModel.ShortName = _txtShortName.Text;
            // The sort comes from the spinner, so a new sort takes effect on the next load.
            _viewModel.FilterModel.SortBy = _sortAdapter[_spinnerSort.SelectedItemPosition].ObjectId;
            // The dialog cannot be cancelled, so the screen waits until HandleDataPopulated
            // dismisses it.
            _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
            _viewModel.PopulateClients();
        }

        /// <summary>
        /// A client added from here comes back as its identification number: the list is loaded
        /// again without the filter and the newest client with that number is returned.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok && data != null)
            {
                // Any Ok result with data counts as a new client; the code is kept and the filter
                // cleared so the new client is in the reloaded list.
                _addedClientCode = data.GetStringExtra("clientCode");
                _txtCode.Text = _txtName.Text = _txtShortName.Text = string.Empty;
                Filter();
            }
        }

        private void HandleDataPopulated(object sender, EventArgs e)
        {
            // View work is posted with RunOnUiThread because DataPopulated is raised by the view
            // model, not by a view.
            RunOnUiThread(() =>
            {
                _progressDialog.Dismiss();
                var clients = _viewModel.Clients;
                if (_addedClientCode != null)
                {
                    // Several clients can share an identification number; the highest ClientId is
                    // taken as the newest, so ids 40 and 57 with the same number give 57.
                    var added = clients.Where(c => c.IdentificationNumber == _addedClientCode).OrderByDescending(c => c.ClientId).FirstOrDefault();
                    // Cleared before returning so later loads show the list; with no match the
                    // list is shown as usual.
                    _addedClientCode = null;
                    if (added != null)
                    {
                        ReturnClient(added);
                        return;
                    }
                }
                // The adapter gets its own list of the display fields, and _selectedItemId makes
                // the caller's client gray.
                _adapter = new ClientListAdapter(this, clients.Select(c => new ClientListItemModel
                {
                    ClientId = c.ClientId, Name = c.Name, ShortName = c.ShortName, IdentificationNumber = c.IdentificationNumber,
                    RealAddress = c.RealAddress, CurrentDebt = c.CurrentDebt, CurrentDistributorDebt = c.CurrentDistributorDebt
                }).ToList(), _selectedItemId);
                _listView.Adapter = _adapter;
                _listView.FastScrollEnabled = true;
                // Scrolls to the caller's client when it was loaded; -1 leaves the list at the
                // top.
                var index = clients.FindIndex(c => c.ClientId == _selectedItemId);
                if (index >= 0)
                    _listView.SetSelection(index);
            });
        }

        private void ReturnClient(ClientSelectorItemModel client)
        {
            var intent = new Intent();
            intent.PutExtra("client_id", client.ClientId);
            intent.PutExtra("client_name", client.Name);
            intent.PutExtra("client_ident_no", client.IdentificationNumber);
            intent.PutExtra("client_short_name", client.ShortName);
            intent.PutExtra("client_legal_address", client.LegalAddress);
            intent.PutExtra("client_real_address", client.RealAddress);
            intent.PutExtra("client_discount_percent", client.DiscountPercent);
            // The sale price type is not on the list item and is asked from the view model for
            // this client.
            intent.PutExtra("client_salepricetype", _viewModel.SalePriceTypeId(client.ClientId));
            intent.PutExtra("client_guid", client.ClientGuid);
            intent.PutExtra("client_address", client.Address);
            // Missing coordinates are sent as 0.
            intent.PutExtra("client_lat", client.Lat ?? 0);
            intent.PutExtra("client_long", client.Long ?? 0);
            SetResult(Result.Ok, intent);
            Finish();
        }

        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                // Saving the sort on pause makes the next opening start in the same order; a
                // failure is reported to Firebase Crash rather than ending the activity.
                _configService.Update("ClientSelectorSortField", _sortAdapter[_spinnerSort.SelectedItemPosition].ObjectId);
            }
            catch (Exception e)
            {
                FirebaseCrash.Report(e);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any options item, Up included, closes without a result.
            Finish();
            return true;
        }
    }
}
