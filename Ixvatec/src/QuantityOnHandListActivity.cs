/*
 * Shows the stock balance list and its filter drawer. OnCreate wires the drawer's fields, the sort
 * spinner, the search box and the view model, restores the sort from config, and runs Populate.
 * Populate copies the drawer's values into the view model's FilterModel, shows a progress dialog
 * and starts loading. HandleDataPopulated builds a new adapter over the loaded model on the UI
 * thread and dismisses that dialog, so each Populate expects one DataPopulated in return. OnPause
 * writes the spinner's sort back to config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Firebase.Crash;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// The stock balances: read-only, filtered and sorted in the end-side drawer; the sort is kept
    /// in the config ProductListSortField.
    /// </summary>
    [Activity(Label = "ნაშთები", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ParentActivity = typeof(MainActivity))]
    public class QuantityOnHandListActivity : Activity
    {
        private QuantityOnHandListViewModel _viewModel;
        private QuantityOnHandListAdapter _adapter;
        private ListView _listView;
        private ProgressDialog _progressDialog;
        private DrawerLayout _drawerLayout;
        private EditText _txtCode, _txtShortName, _txtName;
        private Spinner _spinnerSort;
        private IConfigService _configService;
        /// <summary>
        /// Each ObjectId is a sort expression handed to the view model's filter; the spinner shows
        /// this list in the same order, so a spinner position indexes this list directly.
        /// </summary>
        private readonly List<SpinnerItemModel2> _sortItems = new List<SpinnerItemModel2>
        {
            new SpinnerItemModel2 { ObjectId = "c.UCode", ObjectText = "კოდი" },
            new SpinnerItemModel2 { ObjectId = "c.[UShort_name]", ObjectText = "მოკლე დასახელება" },
            new SpinnerItemModel2 { ObjectId = "c.UName", ObjectText = "დასახელება" }
        };

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.QuantityOnHandList);
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.QuantityOnHandActionBar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.Title = "ნაშთები";

            _configService = Injection.GetConfigService();
            _listView = FindViewById<ListView>(Resource.Id.quantityOnHandListView);
            _listView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.emptyList_QOH);
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout_QOH);
            _txtCode = FindViewById<EditText>(Resource.Id.txtCode_QOH);
            _txtShortName = FindViewById<EditText>(Resource.Id.txtShortName_QOH);
            _txtName = FindViewById<EditText>(Resource.Id.txtName_QOH);
            _spinnerSort = FindViewById<Spinner>(Resource.Id.spinnerSort_QOH);
            _spinnerSort.Adapter = new SpinnerAdapter2(this, _sortItems);

            _viewModel = new QuantityOnHandListViewModel(Injection.GetProductService());
            // The saved sort is read here only to choose the spinner's row; Populate then
            // overwrites SortBy from the spinner.
            _viewModel.FilterModel.SortBy = _configService.Get("ProductListSortField")?.Value;
            // FindIndex gives -1 when the saved value is missing or matches no item, and Math.Max
            // turns that into 0, the first item, sort by code.
            _spinnerSort.SetSelection(Math.Max(0, _sortItems.FindIndex(x => x.ObjectId == _viewModel.FilterModel.SortBy)));
            _viewModel.DataPopulated += HandleDataPopulated;

            ActionBar.CustomView.FindViewById<Button>(Resource.Id.btnFilter_QOH).Click += (s, e) =>
            {
                // The filter button toggles the drawer that slides in from the end edge.
                if (_drawerLayout.IsDrawerVisible((int)GravityFlags.End))
                    _drawerLayout.CloseDrawer((int)GravityFlags.End);
                else
                    _drawerLayout.OpenDrawer((int)GravityFlags.End);
            };
            FindViewById<Button>(Resource.Id.btnSearch_QOH).Click += (s, e) => Populate();
            FindViewById<Button>(Resource.Id.btnClear_QOH).Click += (s, e) =>
            {
                // Clearing empties the three text filters but keeps the chosen sort, then reloads.
                _txtCode.Text = _txtShortName.Text = _txtName.Text = string.Empty;
                Populate();
            };

            var searchView = FindViewById<SearchView>(Resource.Id.searchview_QOH);
            searchView.SubmitButtonEnabled = true;
            searchView.QueryTextSubmit += (s, e) =>
            {
                // Search returns the position of the matching row, or 0 when nothing matches or
                // the list hasn't loaded; SetSelection jumps straight there instead of scrolling
                // smoothly.
                _listView.SetSelection(_adapter?.Search(e.Query) ?? 0);
                e.Handled = true;
            };
            searchView.Close += (s, e) =>
            {
                // Empty text clears the adapter's highlight, and the list goes back to the top.
                _listView.SetSelection(_adapter?.Search("") ?? 0);
                e.Handled = true;
            };

            // The first load runs at once, with empty text fields and the restored sort.
            Populate();
        }

        /// <summary>
        /// Loads the list for the drawer's fields and sort, closing the drawer.
        /// </summary>
        private void Populate()
        {
            var filter = _viewModel.FilterModel;
            filter.Code = _txtCode.Text;
            filter.ShortName = _txtShortName.Text;
            filter.ProductName = _txtName.Text;
            // SelectedItemPosition is -1 when nothing is selected; Math.Max then falls back to the
            // first sort.
            filter.SortBy = _sortItems[Math.Max(0, _spinnerSort.SelectedItemPosition)].ObjectId;
            _drawerLayout.CloseDrawer((int)GravityFlags.End);
            // Only the three text fields decide the subtitle, so a chosen sort alone doesn't show
            // the filter as on.
            Utility.CheckFilterCondition(ActionBar, _txtCode.Text, _txtShortName.Text, _txtName.Text);
            // The dialog can't be cancelled, so the screen stays blocked until HandleDataPopulated
            // dismisses it.
            _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
            _viewModel.PopulateData();
        }

        private void HandleDataPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                // A fresh adapter also starts with no search, which drops any earlier match
                // position and highlight.
                _adapter = new QuantityOnHandListAdapter(this, _viewModel.Model);
                _listView.Adapter = _adapter;
                _progressDialog.Dismiss();
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                // The sort is saved on every pause, so the next visit reopens with it. A failed
                // write is reported to Firebase Crash and doesn't interrupt the pause.
                _configService.Update("ProductListSortField", _sortItems[Math.Max(0, _spinnerSort.SelectedItemPosition)].ObjectId);
            }
            catch (Exception e)
            {
                FirebaseCrash.Report(e);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, the up arrow included, closes the screen.
            Finish();
            return true;
        }
    }
}
