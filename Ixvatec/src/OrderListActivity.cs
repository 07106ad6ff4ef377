/*
 * Shows a list of orders filtered by date and client, with a side filter drawer, an action-bar
 * search and an add button. The view model loads data and raises DataPopulated, after which a
 * fresh adapter is bound. Deletion goes through the view model and comes back as ItemDeleted,
 * which removes the row from the adapter. An order id passed in the intent as "id" is scrolled to
 * and highlighted once after the next load. Both filter dates start at today, and every search or
 * clear reloads the list with the current filter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// SingleTop makes a repeat launch reuse this instance and deliver the new intent to
    /// OnNewIntent instead of stacking a second list.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ParentActivity = typeof(MainActivity))]
    public class OrderListActivity : Android.App.Activity
    {
        private ListView _orderListView;
        private OrderListViewModel _viewModel { get; set; }
        private OrderListAdapter _adapter;
        private ProgressBar _progressBar;
        private Button _addOrder;
        private int _selectedItemId;
        private ListView _mDrawerList;
        private ActionBarDrawerToggle _mDrawerToggle;
        private DrawerLayout _mDrawerLayout;
        private TextView _txtStartDate;
        private TextView _txtEndDate;
        private TextView _txtError;
        private ImageButton _btnStartDate;
        private ImageButton _btnEndDate;
        private Button _btnSearch;
        private Button _btnClear;
        private EditText _txtClient;



        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OrderListActivityLayout);

            // Zero means no order to highlight; the id is cleared after the first load that uses
            // it.
            _selectedItemId = this.Intent.GetIntExtra("id", 0);

            this.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            this.ActionBar.SetDisplayShowCustomEnabled(true);
            this.ActionBar.SetCustomView(Resource.Layout.OrderListActionBarLayout);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            this.ActionBar.SetDisplayShowHomeEnabled(false);


            this.ActionBar.SetTitle(Resource.String.order_list);

            var filterButton = this.ActionBar.CustomView.FindViewById<Button>(Resource.Id.btnFilter);
            // The filter button only toggles the end-side drawer while the drawer indicator is
            // enabled; _mDrawerToggle is set by DrawerSetup later in OnCreate, before any click
            // can arrive.
            filterButton.Click += (o, e) =>
           {
               if (_mDrawerToggle.DrawerIndicatorEnabled)
               {
                   if (_mDrawerLayout.IsDrawerVisible(GravityCompat.End))
                   {
                       _mDrawerLayout.CloseDrawer(GravityCompat.End);
                   }
                   else
                   {
                       _mDrawerLayout.OpenDrawer(GravityCompat.End);
                   }
               }
           };

            _progressBar = this.FindViewById<ProgressBar>(Resource.Id.loadingOrdersProgressBar);
            // Stays visible until the first DataPopulated hides it.
            _progressBar.Visibility = ViewStates.Visible;

            _orderListView = FindViewById<ListView>(Resource.Id.orderListView);
            _orderListView.EmptyView = this.FindViewById<RelativeLayout>(Resource.Id.noOrdersPlaceholder);
            _orderListView.ItemClick += OrderItemClick;
            _orderListView.ItemLongClick += OrderItemLongClick;

            _addOrder = (Button)this.ActionBar.CustomView.FindViewById(Resource.Id.btnAddOrder);
            _addOrder.Click += AddOrderClick;

            _viewModel = new OrderListViewModel(Injection.GetInvoiceService(), Injection.GetOrderService());
            // Both filter dates start at today, matching the text DrawerSetup writes into the date
            // fields.
            _viewModel.FilterModel.StartDate = DateTime.Today;
            _viewModel.FilterModel.EndDate = DateTime.Today;

            // Attached here so they are in place before OnResume triggers the first load.
            _viewModel.DataPopulated += HandleDataPopulated;
            _viewModel.ItemDeleted += HandleItemDeleted;

            DrawerSetup();



            SearchView searchView = FindViewById<SearchView>(Resource.Id.searchMenuItem);
            searchView.SubmitButtonEnabled = true;
            searchView.QueryTextSubmit += (object sender, SearchView.QueryTextSubmitEventArgs e) =>
            {
                // _adapter is created only after the first DataPopulated, so a submit before data
                // arrives scrolls to the top.
                _orderListView.SmoothScrollToPosition(_adapter?.Search(e.Query) ?? 0);

                e.Handled = true;
            };
            searchView.Close += (object sender, SearchView.CloseEventArgs e) =>
            {
                // An empty query resets the adapter's match state and returns 0, so closing the
                // search removes the highlight and scrolls to the top.
                _orderListView.SmoothScrollToPosition(_adapter?.Search("") ?? 0);

                e.Handled = true;
            };

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item, including the home-as-up arrow, just finishes the activity.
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
            // Reloads on every resume, so the list also refreshes after returning from the add or
            // edit screens; the first load also starts here, right after OnCreate.
            _viewModel.PopulateData();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces the stored intent so later reads see the new one; the new id takes effect
            // at the reload that OnResume starts next.
            this.Intent = intent;
            _selectedItemId = intent.GetIntExtra("id", 0);
        }

        private void HandleItemDeleted(object sender, int itemIndex)
        {
            // UI work is posted to the UI thread, whichever thread raises the event.
            RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;

                // The adapter holds the same List object as _viewModel.Model, so this removal
                // changes that list too.
                _adapter.RemoveView(itemIndex);
            });
        }

        private void OrderItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var order = _adapter[e.Position];

            if (order != null)
            {
                // A long press opens a two-item menu; only the first item acts, and it asks for
                // confirmation before deleting.
                var alertDialog = new Android.App.AlertDialog.Builder(this);
                alertDialog.SetTitle("შესაძლო ოპერაციები");
                alertDialog.SetItems(new string[] { "წაშლა", "გაუქმება" }, delegate (object s, DialogClickEventArgs de)
                {
                    switch (de.Which)
                    {
                        case 0:

                            var builder = new Android.App.AlertDialog.Builder(this);

                            builder.SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?");

                            builder.SetNegativeButton("არა", delegate (object senderAlert, DialogClickEventArgs args)
                            {
                            });

                            builder.SetPositiveButton("დიახ", delegate (object senderAlert, DialogClickEventArgs args)
                            {
                                // Progress stays visible until ItemDeleted hides it; the position
                                // and order id both come from the long-pressed row captured in
                                // this closure.
                                _progressBar.Visibility = ViewStates.Visible;

                                _viewModel.DeleteItem(e.Position, order.OrderId);
                            });

                            builder.Show();
                            break;
                        case 1:
                            break;
                    }
                });
                alertDialog.Create().Show();


            }
        }


        private void OrderItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var model = _adapter[e.Position];

            if (model != null)
            {
                // Opens the edit screen with the order id under "order_id"; a null row does
                // nothing.
                Intent i = new Intent(this.BaseContext, typeof(EditOrderActivity));
                i.PutExtra("order_id", model.OrderId);
                this.StartActivity(i);
            }
        }

        private void AddOrderClick(object sender, EventArgs e)
        {
            Intent i = new Intent(this.BaseContext, typeof(AddOrderActivity));
            this.StartActivity(i);
        }
        private void HandleDataPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {


                // A new adapter is made on every load, so search state is dropped and the
                // highlight id is whatever _selectedItemId holds now.
                _adapter = new OrderListAdapter(this, _viewModel.Model, _selectedItemId);
                _orderListView.Adapter = _adapter;
                if (_selectedItemId > 0 && _viewModel.Model != null)
                {
                    // FirstOrDefault returns null when the id is not in the list, and
                    // IndexOf(null) then gives -1 when the list holds no null entry, so the
                    // selection is skipped.
                    var index = _viewModel.Model.IndexOf(_viewModel.Model.FirstOrDefault(x => x.OrderId == _selectedItemId));
                    if (index >= 0)
                    {
                        _orderListView.SetSelection(index);
                    }
                    // Cleared after one use so later reloads neither jump back nor highlight this
                    // order; the adapter just built still keeps the id.
                    _selectedItemId = 0;
                }
                _progressBar.Visibility = ViewStates.Gone;
            });
        }

        private void DrawerSetup()
        {
            _mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.mDrawerLayout);


            _mDrawerToggle = new ActionBarDrawerToggle(this, _mDrawerLayout, Resource.Drawable.ic_drawer, Resource.String.OpenDrawer, Resource.String.CloseDrawer);
            // The toggle is registered as the drawer listener so its indicator state follows the
            // drawer.
            _mDrawerLayout.SetDrawerListener(_mDrawerToggle);

            _txtStartDate = FindViewById<TextView>(Resource.Id.txtStartDate);
            _txtEndDate = FindViewById<TextView>(Resource.Id.txtEndDate);
            _txtError = FindViewById<TextView>(Resource.Id.txtError);
            _txtClient = FindViewById<EditText>(Resource.Id.txtClient);
            _btnStartDate = FindViewById<ImageButton>(Resource.Id.btnStartDate);
            _btnEndDate = FindViewById<ImageButton>(Resource.Id.btnEndDate);
            _btnSearch = FindViewById<Button>(Resource.Id.btnSearch);
            _btnClear = FindViewById<Button>(Resource.Id.btnClear);
            var today = DateTime.Today;
            // Both date fields show today in dd/MM/yyyy, the same format OnSetStartDate and
            // OnSetEndDate write.
            _txtStartDate.Text = DateTime.Today.ToString("dd/MM/yyyy");
            _txtEndDate.Text = DateTime.Today.ToString("dd/MM/yyyy");

            Utility.CheckFilterCondition(this.ActionBar,new string[] { _txtClient.Text,_txtStartDate.Text,_txtEndDate.Text});
            _btnStartDate.Click += (o, e) =>
            {
                // DatePickerDialog months are zero-based while DateTime.Month runs 1 to 12, hence
                // Month - 1: a March date opens the picker at month 2. A null filter date opens
                // the picker at today.
                var dlg = new DatePickerDialog(this, OnSetStartDate, (_viewModel.FilterModel.StartDate ?? today).Year, (_viewModel.FilterModel.StartDate ?? today).Month - 1, (_viewModel.FilterModel.StartDate ?? today).Day);
                dlg.Show();
            };
            _btnEndDate.Click += (o, e) =>
            {
                var dlg = new DatePickerDialog(this, OnSetEndDate, (_viewModel.FilterModel.EndDate ?? today).Year, (_viewModel.FilterModel.EndDate ?? today).Month - 1, (_viewModel.FilterModel.EndDate ?? today).Day);
                dlg.Show();



            };
            _btnSearch.Click += (o, e) =>
            {
                // Only the client text is copied here; the dates are already in the filter from
                // the picker callbacks.
                _viewModel.FilterModel.Client = _txtClient.Text;
                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (_mDrawerLayout.IsDrawerVisible(GravityCompat.End))
                    {
                        _mDrawerLayout.CloseDrawer(GravityCompat.End);
                    }
                }

                Utility.CheckFilterCondition(this.ActionBar, new string[] { _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text });
                _progressBar.Visibility = ViewStates.Visible;
                _viewModel.PopulateData();
            };
            _btnClear.Click += (o, e) => {

                _txtError.Visibility = ViewStates.Gone;
                // Sets both dates to null and the client to empty, then reloads at once with that
                // filter; the error line is hidden because no range is left to check.
                _viewModel.FilterModel.EndDate = null;
                _viewModel.FilterModel.StartDate = null;
                _viewModel.FilterModel.Client = string.Empty;
                _txtClient.Text = string.Empty;
                _txtStartDate.Text = string.Empty;
                _txtEndDate.Text = string.Empty;

                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (_mDrawerLayout.IsDrawerVisible(GravityCompat.End))
                    {
                        _mDrawerLayout.CloseDrawer(GravityCompat.End);
                    }                
                }

                Utility.CheckFilterCondition(this.ActionBar, new string[] { _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text });
                _progressBar.Visibility = ViewStates.Visible;
                _viewModel.PopulateData();
            };



        }
        public void OnSetStartDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The start date is stored without comparing it to the end date.
            _viewModel.FilterModel.StartDate = e.Date;
            _txtStartDate.Text = _viewModel.FilterModel.StartDate.Value.ToString("dd/MM/yyyy");
        }
        public void OnSetEndDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            var date = e.Date;
            // When StartDate is null the lifted comparison is false, so any end date is accepted.
            // An end date before the start shows the error and leaves the previous EndDate and its
            // text unchanged.
            if (date < _viewModel.FilterModel.StartDate)
            {
                _txtError.Visibility = ViewStates.Visible;
                return;
            }
            else
            {
                _viewModel.FilterModel.EndDate = date;
                _txtEndDate.Text = _viewModel.FilterModel.EndDate.Value.ToString("dd/MM/yyyy");
                _txtError.Visibility = ViewStates.Gone;
            }

        }


    }
}
