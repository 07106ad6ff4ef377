/*
 * Lists payments through PaymentListViewModel, reloading on every resume and after each drawer
 * filter. The view model raises DataPopulated after PopulateData and ItemDeleted after DeleteItem,
 * and both handlers touch views on the UI thread. _selectedItemId carries the payment to
 * highlight, from the starting intent, a new intent or AddPaymentActivity's result, into the next
 * HandleDataPopulated, which then resets it to 0. Search goes through the adapter and only
 * scrolls, while the date pickers and client text set the view model's filter.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// The payments, today's at first: search, the date and client filter in the drawer, adding
    /// one and, by a long press, deleting one. A payment just added is shown gray.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ParentActivity = typeof(MainActivity))]
    public class PaymentListActivity : Activity
    {
        /// <summary>
        /// The only request code this activity starts and checks in OnActivityResult.
        /// </summary>
        private const int _addPaymentRequestCode = 1;
        private PaymentListViewModel _viewModel;
        private PaymentListAdapter _adapter;
        private ListView _listView;
        private ProgressBar _progressBar;
        private DrawerLayout _drawer;
        private TextView _txtStartDate, _txtEndDate, _txtError;
        private EditText _txtClient;
        /// <summary>
        /// 0 means there is nothing to highlight.
        /// </summary>
        private int _selectedItemId;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OrderListActivityLayout);
            _selectedItemId = Intent.GetIntExtra("id", 0);

            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.OrderListActionBarLayout);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.Title = "ანგარიშსწორებები";
            _drawer = FindViewById<DrawerLayout>(Resource.Id.mDrawerLayout);
            ActionBar.CustomView.FindViewById<Button>(Resource.Id.btnFilter).Click += (o, e) => ToggleDrawer(!_drawer.IsDrawerVisible(GravityCompat.End));
            ((Button)ActionBar.CustomView.FindViewById(Resource.Id.btnAddOrder)).Click += (o, e) =>
                StartActivityForResult(new Intent(BaseContext, typeof(AddPaymentActivity)), _addPaymentRequestCode);

            _progressBar = FindViewById<ProgressBar>(Resource.Id.loadingOrdersProgressBar);
            _listView = FindViewById<ListView>(Resource.Id.orderListView);
            _listView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.noOrdersPlaceholder);
            // A long press offers deletion; plain taps are not handled here.
            _listView.ItemLongClick += ItemLongClick;

            _viewModel = new PaymentListViewModel(Injection.GetPaymentService());
            // Starts filtered to today; DrawerSetup sets the date texts to match.
            _viewModel.FilterModel.StartDate = _viewModel.FilterModel.EndDate = DateTime.Today;
            _viewModel.DataPopulated += HandleDataPopulated;
            // index is the position passed to DeleteItem, used to drop the row without a reload.
            _viewModel.ItemDeleted += (o, index) => RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                _adapter.RemoveView(index);
            });

            var search = FindViewById<SearchView>(Resource.Id.searchMenuItem);
            search.SubmitButtonEnabled = true;
            search.QueryTextSubmit += (o, e) =>
            {
                // _adapter is null until the first load ends, so searching before then scrolls to
                // 0.
                _listView.SmoothScrollToPosition(_adapter?.Search(e.Query) ?? 0);
                e.Handled = true;
            };
            search.Close += (o, e) =>
            {
                _listView.SmoothScrollToPosition(_adapter?.Search("") ?? 0);
                e.Handled = true;
            };
            DrawerSetup();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Also runs after returning from AddPaymentActivity; Android calls OnActivityResult
            // before OnResume, so the new payment_id is already in _selectedItemId when this
            // reload ends.
            _viewModel.PopulateData();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // SingleTop delivers a new intent here instead of a new activity; storing it keeps
            // Intent current and takes the payment to highlight, which the following OnResume
            // loads.
            Intent = intent;
            _selectedItemId = intent.GetIntExtra("id", 0);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == _addPaymentRequestCode && resultCode == Result.Ok)
            {
                // A cancelled add leaves the highlight unchanged.
                _selectedItemId = data.GetIntExtra("payment_id", 0);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return true;
        }

        private void HandleDataPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                // A new adapter on each load, with _selectedItemId making that payment gray.
                _adapter = new PaymentListAdapter(this, _viewModel.Model, _selectedItemId);
                _listView.Adapter = _adapter;
                var index = _viewModel.Model.FindIndex(x => x.PaymentId == _selectedItemId);
                if (index >= 0)
                {
                    _listView.SetSelection(index);
                }
                // Reset so the highlight is shown once; later reloads show no gray row unless a
                // new id arrives.
                _selectedItemId = 0;
                _progressBar.Visibility = ViewStates.Gone;
            });
        }

        private void ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // The payment is taken when pressed, and both its id and e.Position are captured for
            // the confirmed delete.
            var payment = _adapter[e.Position];
            new AlertDialog.Builder(this)
                .SetTitle("შესაძლო ოპერაციები")
                .SetItems(new[] { "წაშლა", "გაუქმება" }, (s, de) =>
                {
                    // Item 0 asks for confirmation before deleting; item 1 just closes the menu.
                    if (de.Which == 0)
                    {
                        new AlertDialog.Builder(this)
                            .SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?")
                            .SetNegativeButton("არა", (a, b) => { })
                            .SetPositiveButton("დიახ", (a, b) =>
                            {
                                // The progress bar stays until the ItemDeleted handler hides it.
                                _progressBar.Visibility = ViewStates.Visible;
                                _viewModel.DeleteItem(e.Position, payment.PaymentId);
                            })
                            .Show();
                    }
                })
                .Show();
        }

        private void ToggleDrawer(bool open)
        {
            if (open)
                _drawer.OpenDrawer(GravityCompat.End);
            else if (_drawer.IsDrawerVisible(GravityCompat.End))
                _drawer.CloseDrawer(GravityCompat.End);
        }

        private void DrawerSetup()
        {
            _txtStartDate = FindViewById<TextView>(Resource.Id.txtStartDate);
            _txtEndDate = FindViewById<TextView>(Resource.Id.txtEndDate);
            _txtError = FindViewById<TextView>(Resource.Id.txtError);
            _txtClient = FindViewById<EditText>(Resource.Id.txtClient);
            // Both dates start as today to match the filter set in OnCreate.
            _txtStartDate.Text = _txtEndDate.Text = DateTime.Today.ToString("dd/MM/yyyy");
            Utility.CheckFilterCondition(ActionBar, _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text);
            FindViewById<ImageButton>(Resource.Id.btnStartDate).Click += (o, e) =>
            {
                // A cleared date opens the picker on today; Month - 1 gives the picker's
                // zero-based month.
                var date = _viewModel.FilterModel.StartDate ?? DateTime.Today;
                new DatePickerDialog(this, (s, a) =>
                {
                    _viewModel.FilterModel.StartDate = a.Date;
                    _txtStartDate.Text = a.Date.ToString("dd/MM/yyyy");
                }, date.Year, date.Month - 1, date.Day).Show();
            };
            FindViewById<ImageButton>(Resource.Id.btnEndDate).Click += (o, e) =>
            {
                var date = _viewModel.FilterModel.EndDate ?? DateTime.Today;
                new DatePickerDialog(this, (s, a) =>
                {
                    // An end date before the start date is refused and the previous one kept.
                    _txtError.Visibility = a.Date < _viewModel.FilterModel.StartDate ? ViewStates.Visible : ViewStates.Gone;
                    // After Clear, StartDate is null and the lifted comparison is false, so any
                    // end date is accepted.
                    if (_txtError.Visibility == ViewStates.Gone)
                    {
                        _viewModel.FilterModel.EndDate = a.Date;
                        _txtEndDate.Text = a.Date.ToString("dd/MM/yyyy");
                    }
                }, date.Year, date.Month - 1, date.Day).Show();
            };
            FindViewById<Button>(Resource.Id.btnSearch).Click += (o, e) => Filter();
            FindViewById<Button>(Resource.Id.btnClear).Click += (o, e) =>
            {
                _txtError.Visibility = ViewStates.Gone;
                // Null dates remove the date limits from the filter.
                _viewModel.FilterModel.StartDate = _viewModel.FilterModel.EndDate = null;
                _txtClient.Text = _txtStartDate.Text = _txtEndDate.Text = string.Empty;
                Filter();
            };
        }

        private void Filter()
        {
            // The client text reaches the filter only here, so typing without pressing search does
            // not filter.
            _viewModel.FilterModel.Client = _txtClient.Text;
            ToggleDrawer(false);
            Utility.CheckFilterCondition(ActionBar, _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text);
            // Shown here and hidden again by HandleDataPopulated.
            _progressBar.Visibility = ViewStates.Visible;
            _viewModel.PopulateData();
        }
    }
}
