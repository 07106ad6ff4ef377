/*
 * Shows a list of RMA items that a view model loads, and lets the user search it, open or add
 * items, and delete them after confirming. The user filters by date range and client in a drawer
 * that opens from the end edge. OnCreate wires the action bar, list events and view-model events,
 * then DrawerSetup builds the filter drawer, which reads and writes the same FilterModel. Loads
 * start in OnResume or from the drawer's buttons, and deletes start from a long press. The view
 * model answers with DataPopulated or ItemDeleted, whose handlers rebind or shrink the list on the
 * UI thread and dismiss the progress dialog shown before the request. An "id" extra marks one item
 * to highlight and scroll to on the next bind, after which it is cleared.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// SingleTop makes a relaunch that targets an existing top instance go to OnNewIntent instead
    /// of creating a second activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop,
        ParentActivity = typeof(MainActivity))]
    public class RMAListActivity : Activity
    {
        ListView _rmaListView;
        RMAListAdapter _adapter;
        /// <summary>
        /// Owns the loaded Model list and the FilterModel that both the drawer and the reloads use.
        /// </summary>
        private RMAListViewModel _viewModel { get; set; }
        private ProgressDialog _progressDialog;
        private Button _addRMA;
        /// <summary>
        /// RMAId to highlight and scroll to on the next bind; 0 means none.
        /// </summary>
        private int _selectedItemId;
        public RMAListActivity()
        {
        }
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RMAListActivity);

            // Defaults to 0 when the extra is absent, so nothing is preselected.
            _selectedItemId = Intent.GetIntExtra("id", 0);

            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayShowCustomEnabled(true);
            // The custom view holds the filter and add buttons, so it must be set before the
            // CustomView lookups below.
            ActionBar.SetCustomView(Resource.Layout.RMAMenu);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);

            ActionBar.SetTitle(Resource.String.RMA);

            Button filterButton = ActionBar.CustomView.FindViewById<Button>(Resource.Id.Ml_RMASettings);
            filterButton.Click += (o, e) =>
            {
                // Toggles the end-side filter drawer only while the drawer indicator is enabled.
                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (_mDrawerLayout.IsDrawerVisible(Android.Support.V4.View.GravityCompat.End))
                    {
                        _mDrawerLayout.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
                    }
                    else
                    {
                        _mDrawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.End);
                    }
                }
            };

            // Non-cancelable; it stays up until the first BindList, which follows the load started
            // in OnResume.
            _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
            _rmaListView = FindViewById<ListView>(Resource.Id.RMAListView);

            // The progress holder shows in place of the list while the list has no rows.
            _rmaListView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.ProgressBarHolder);


            _rmaListView.ItemClick += RMAItemClick;
            _rmaListView.ItemLongClick += RMAItemLongClick;

            _addRMA = (Button)ActionBar.CustomView.FindViewById(Resource.Id.Ml_CloseRMA);
            _addRMA.Click += AddRMAClick;

            // The filter defaults to today through today, so the first load covers only today's
            // items.
            _viewModel = new RMAListViewModel(Injection.GetInvoiceService(), Injection.GetRMAService());
            _viewModel.FilterModel.StartDate = System.DateTime.Today;
            _viewModel.FilterModel.EndDate = System.DateTime.Today;
            // Handlers are subscribed here, before OnResume calls PopulateData, so the first
            // result is not missed.
            _viewModel.DataPopulated += HandleDataPopulated;
            _viewModel.ItemDeleted += HandleItemDeleted;
            // Must run after the view model exists, because the drawer's date pickers read
            // FilterModel.
            DrawerSetup();

            SearchView search = FindViewById<SearchView>(Resource.Id.filterText);
            search.SubmitButtonEnabled = true;

            search.QueryTextSubmit += (sender, e) => {
                // Search returns the position to scroll to, and submitting the same query again
                // steps to the next match.
                _rmaListView.SmoothScrollToPosition(_adapter.Search(e.Query));
                e.Handled = true;
            };
            search.Close += (sender, e) => {
                // An empty query clears the search state and returns 0, which scrolls back to the
                // top.
                _rmaListView.SmoothScrollToPosition(_adapter.Search(""));
                e.Handled = true;
            };
        }



        /// <summary>
        /// Every menu item, including Up, just finishes this activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return true;
        }

        public override void OnBackPressed()
        {
            Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloads each time the activity comes to the front, so changes made in the edit or
            // add screens appear on return.
            _viewModel.PopulateData();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces the stored Intent so later reads of Intent see the new extras; the
            // following OnResume reload applies the new id in BindList.
            Intent = intent;

            _selectedItemId = intent.GetIntExtra("id", 0);
        }

        private void HandleItemDeleted(object sender, int itemIndex)
        {
            // The adapter and views are changed only on the UI thread, so the view-model event is
            // marshalled there.
            this.RunOnUiThread(() =>
                {
                    _progressDialog.Dismiss();
                    _adapter.RemoveView(itemIndex);
                });
        }

        void RMAItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var data = _adapter[e.Position];

            if (data != null)
            {
                // Instantiate an AlertDialog.Builder with its constructor.
                AlertDialog.Builder builder = new AlertDialog.Builder(this);

                // Set the dialog title.
                builder.SetTitle("შესაძლო ოპერაციები");

                // Specify the list array and the listener through which to receive callbacks when items are selected.
                builder.SetItems(new[] { "წაშლა", "გაუქმება" }, (s, de) =>
                {
                    // Option 0 asks for confirmation before deleting; option 1 only closes the
                    // dialog.
                    switch (de.Which)
                    {
                        case 0:
                            var deleteBuilder = new AlertDialog.Builder(this);
                            deleteBuilder.SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?");
                            deleteBuilder.SetNegativeButton("არა", (senderAlert, args) => { });
                            deleteBuilder.SetPositiveButton("დიახ", (senderAlert, args) =>
                            {
                                // This dialog is dismissed by HandleItemDeleted once the view
                                // model reports the delete.
                                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);

                                // The list position is passed along so the view model can hand it
                                // back as itemIndex, which is the row the adapter removes.
                                _viewModel.DeleteItem(e.Position, data.RMAId);
                            });
                            deleteBuilder.Show();
                            break;
                        case 1:
                            break;
                    }
                });

                // Get the AlertDialog from create() 
                builder.Create().Show();
            }
        }

        void RMAItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var data = _adapter[e.Position];

            if (data != null)
            {
                // The edit screen receives the item's RMAId under "rma_id".
                Intent intent = new Intent(BaseContext, typeof(EditRMAActivity));
                intent.PutExtra("rma_id", data.RMAId);
                StartActivity(intent);
            }
        }

        void AddRMAClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(AddRMAActivity));


            StartActivity(intent);
        }

        private void HandleDataPopulated(object sender, EventArgs e)
        {

            this.RunOnUiThread(BindList);
        }
        void BindList()
        {
            // A new adapter on each bind starts with empty search state and carries the selected
            // id for its gray highlight.
            _adapter = new RMAListAdapter(this, _viewModel.Model, _selectedItemId);
            _rmaListView.Adapter = _adapter;

            if (_selectedItemId > 0 && _viewModel.Model != null)
            {
                // FirstOrDefault yields null when no item has that id, and IndexOf then gives -1,
                // so no scrolling happens.
                var index = _viewModel.Model.IndexOf(_viewModel.Model.FirstOrDefault(x => x.RMAId == _selectedItemId));

                if (index >= 0)
                {
                    _rmaListView.SetSelection(index);
                }

                // Cleared so later reloads from resume or the filter do not scroll again or
                // highlight again.
                _selectedItemId = 0;
            }
            // Dismisses whichever progress dialog started this load.
            _progressDialog.Dismiss();
        }


        private Android.Support.V4.App.ActionBarDrawerToggle _mDrawerToggle;
        private DrawerLayout _mDrawerLayout;

        private ListView _mDrawerList;
        TextView _txtStartDate;
        TextView _txtEndDate;
        TextView _txtError;
        ImageButton _btnStartDate;
        ImageButton _btnEndDate;
        Button _btnSearch;
        Button _btnClear;
        EditText _txtClient;
        /// <summary>
        /// Binds the drawer's date, client, search and clear controls to FilterModel; the date
        /// labels show dd/MM/yyyy text that mirrors the stored dates.
        /// </summary>
        private void DrawerSetup()
        {
            _mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);

            _mDrawerToggle = new Android.Support.V4.App.ActionBarDrawerToggle(this,
                                                                          _mDrawerLayout,
                                                                          Resource.Drawable.ic_launcher,
                                                                          Resource.String.DrawerOpen,
                                                                          Resource.String.DrawerClose
                                                                          );
            // Registering the toggle as listener keeps the drawer indicator in step with the
            // drawer's open state.
            _mDrawerLayout.SetDrawerListener(_mDrawerToggle);



            _txtStartDate = FindViewById<TextView>(Resource.Id.RMAFilterStartDatetxt);
            _txtEndDate = FindViewById<TextView>(Resource.Id.RMAFilterEndDatetxt);
            _txtError = FindViewById<TextView>(Resource.Id.RMAFilterEndDateErrorTxt);
            _txtClient = FindViewById<EditText>(Resource.Id.RMAFilterTasNumbertxt);
            _btnStartDate = FindViewById<ImageButton>(Resource.Id.RMAFilterStartDateBtn);
            _btnEndDate = FindViewById<ImageButton>(Resource.Id.RMAFilterEndDateBtn);
            _btnSearch = FindViewById<Button>(Resource.Id.RMAFilterActionSearch);
            _btnClear = FindViewById<Button>(Resource.Id.RMAFilterActionClear);

            DateTime today = DateTime.Today;

            // Matches the today-to-today defaults set on FilterModel in OnCreate.
            _txtStartDate.Text = DateTime.Today.ToString("dd/MM/yyyy");
            _txtEndDate.Text = DateTime.Today.ToString("dd/MM/yyyy");

            Utility.CheckFilterCondition(ActionBar, new string[]
            {
                _txtClient.Text,
                _txtStartDate.Text,
                _txtEndDate.Text,
            });

            _btnStartDate.Click += (o, e) =>
            {
                // DatePickerDialog takes a zero-based month, hence Month - 1 (March gives 2); it
                // starts at today when StartDate is null after Clear.
                DatePickerDialog dateDialog = new DatePickerDialog(this, OnSetStartDate, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Year, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Month - 1, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Day);
                dateDialog.Show();
            };

            _btnEndDate.Click += (o, e) =>
            {
                DatePickerDialog dateDialog = new DatePickerDialog(this, OnSetEndDate, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Year, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Month - 1, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Day);
                dateDialog.Show();
            };

            // Only the client text is copied here; the dates were already stored by OnSetStartDate
            // and OnSetEndDate.
            _btnSearch.Click += (o, e) =>
            {
                _viewModel.FilterModel.Client = _txtClient.Text;

                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (_mDrawerLayout.IsDrawerVisible(Android.Support.V4.View.GravityCompat.End))
                    {
                        _mDrawerLayout.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
                    }
                }


                Utility.CheckFilterCondition(ActionBar, new string[]
                {
                _txtClient.Text,
                _txtStartDate.Text,
                _txtEndDate.Text,
                });

                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);

                _viewModel.PopulateData();
            };

            // Resets the dates to null and the client to empty in both the model and the labels,
            // hides the date error, then reloads.
            _btnClear.Click += (o, e) =>
            {
                _txtError.Visibility = ViewStates.Gone;

                _viewModel.FilterModel.EndDate = null;
                _viewModel.FilterModel.StartDate = null;
                _viewModel.FilterModel.Client = string.Empty;

                _txtClient.Text = string.Empty;
                _txtStartDate.Text = string.Empty;
                _txtEndDate.Text = string.Empty;

                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (_mDrawerLayout.IsDrawerVisible(Android.Support.V4.View.GravityCompat.End))
                    {
                        _mDrawerLayout.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
                    }
                }

                Utility.CheckFilterCondition(ActionBar, new string[]
                {
                _txtClient.Text,
                _txtStartDate.Text,
                _txtEndDate.Text,
                });

                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
                _viewModel.PopulateData();
            };
        }

        public void OnSetStartDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The picked date is stored at once and the label is refreshed from the stored value.
            _viewModel.FilterModel.StartDate = e.Date;

            _txtStartDate.Text = _viewModel.FilterModel.StartDate.Value.ToString("dd/MM/yyyy");
        }


        public void OnSetEndDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            DateTime date = e.Date;
            // Comparing with a nullable StartDate is false when it is null, so any end date is
            // accepted when no start date is set; an earlier date only shows the error and leaves
            // EndDate unchanged.
            if (date < _viewModel.FilterModel.StartDate)
            {
                _txtError.Visibility = ViewStates.Visible;
                return;
            }

            _viewModel.FilterModel.EndDate = date;

            _txtEndDate.Text = _viewModel.FilterModel.EndDate.Value.ToString("dd/MM/yyyy");
            _txtError.Visibility = ViewStates.Gone;
        }
    }
}
