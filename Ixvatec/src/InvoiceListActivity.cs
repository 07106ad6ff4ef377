/*
 * Shows a portrait, single-instance list of invoices loaded through InvoiceListViewModel, with a
 * right-side drawer for filtering by client and date range and a search box that steps through
 * matching rows. OnCreate wires the views and the view-model events, then calls PopulateData. The
 * view model answers through DataPopulated, which builds a fresh InvoiceListAdapter over its Model
 * and refreshes the count and total labels, and through ItemDeleted after a long-press delete. The
 * adapter holds the search state that both Search and GetView read, so every reload starts with no
 * search highlight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// SingleInstance means a second launch reuses this activity and arrives through OnNewIntent
    /// instead of OnCreate.
    /// </summary>
    [Activity(ScreenOrientation=ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance, ParentActivity= typeof(MainActivity))]
    public class InvoiceListActivity : Activity
    {
        private ListView _invoicesListView;
        private InvoiceListAdapter _adapter;
        private ProgressBar _progressBar;
        private Button _addInvoice;
        /// <summary>
        /// Created once in OnCreate; OnResume checks it for null before reloading.
        /// </summary>
        private InvoiceListViewModel _viewModel { get; set; }

        /// <summary>
        /// Invoice id from the "id" extra. Zero means none. HandleDataPopulated scrolls to it on
        /// the next load and then resets it.
        /// </summary>
        private int _selectedItemId;
        private TextView txtInvoiceCount;
        private TextView txtTotalInvoiceCost;
        protected override  void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.InvoiceListAll);

            // A missing extra gives 0, which HandleDataPopulated treats as no row to select.
            _selectedItemId = Intent.GetIntExtra("id", 0);


            //ADD CUSTOM ACTION BAR

            this.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            this.ActionBar.SetDisplayShowCustomEnabled(true);
            this.ActionBar.SetCustomView(Resource.Layout.CustomActionBar);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            this.ActionBar.SetDisplayShowHomeEnabled(false);
            this.ActionBar.SetTitle(Resource.String.app_name);

            var imgFilter = this.ActionBar.CustomView.FindViewById<Button>(Resource.Id.imgFilter);

            // The filter button only toggles the end-side drawer while the toggle's indicator is
            // enabled; otherwise the tap does nothing.
            imgFilter.Click += delegate
            {
                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (this._mDrawerLayout.IsDrawerVisible((int)GravityFlags.End))
                    {
                        this._mDrawerLayout.CloseDrawer((int)GravityFlags.End);
                    }
                    else
                    {
                        this._mDrawerLayout.OpenDrawer((int)GravityFlags.End);
                    }
                }
            };

            txtInvoiceCount = FindViewById<TextView>(Resource.Id.txtInvoiceCount);
            txtTotalInvoiceCost= FindViewById<TextView>(Resource.Id.txtTotalInvoiceCost);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.listPrigressbar);
            // The bar stays visible until HandleDataPopulated hides it after the first load.
            _progressBar.Visibility = ViewStates.Visible;

            _invoicesListView = FindViewById<ListView>(Resource.Id.invoicesListView);
            _invoicesListView.ItemClick += InvoiceItemClick;
            _invoicesListView.ItemLongClick += InvoiceItemLongClick;
            // When the adapter has no rows, the list shows this layout instead.
            _invoicesListView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.lstEmpty);

            _addInvoice = ((Button)ActionBar.CustomView.FindViewById(Resource.Id.ib_camera));
            _addInvoice.Click += AddInvoiceClick;

            _viewModel = new InvoiceListViewModel(Injection.GetInvoiceService());
            // Both filter dates start at today, matching the text DrawerSetup writes, so the first
            // load is for today only.
            _viewModel.FilterModel.StartDate = DateTime.Today;
            _viewModel.FilterModel.EndDate = DateTime.Today;
            _viewModel.DataPopulated += HandleDataPopulated;
            _viewModel.ItemDeleted += HandleItemDeleted;

            // Must run before the search handlers and PopulateData, because the filter button
            // handler and the filter buttons use the drawer fields it assigns.
            DrawerSetup();


            SearchView search = FindViewById<SearchView>(Resource.Id.lstSerach);
            search.SubmitButtonEnabled = true;
            
            search.QueryTextSubmit += (object sender, SearchView.QueryTextSubmitEventArgs e) =>
            {
                // Before the first load the adapter is null, so the list scrolls to 0. Submitting
                // the same query again moves to the next match, as Search counts repeats.
                _invoicesListView.SmoothScrollToPosition(_adapter?.Search(e.Query) ?? 0);
                e.Handled = true;
            };

     
            search.Close += (object sender, SearchView.CloseEventArgs e) =>
            {
                // Search("") clears the stored matches and highlight and returns 0, so closing the
                // box scrolls back to the top.
                _invoicesListView.SmoothScrollToPosition(_adapter?.Search("") ?? 0);
                e.Handled = true;
            };
            
            // Starts the load whose result reaches HandleDataPopulated.
            _viewModel.PopulateData();
        }
        
       
        /// <summary>
        /// Runs after the view model deletes an item. itemIndex is the list position that
        /// InvoiceItemLongClick passed to DeleteItem, and it is used to drop the matching adapter
        /// row.
        /// </summary>
        void HandleItemDeleted(object sender, int itemIndex)
        {
            // Views are touched only inside RunOnUiThread, so this works whichever thread raises
            // the event.
            RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                _adapter.RemoveView(itemIndex);
                // Count and total are taken again from the view model's Model after the row is
                // removed.
                txtInvoiceCount.Text = String.Format("მიწოდების ოპერაციების რაოდენობა: {0}", _viewModel.Model.Count);
                txtTotalInvoiceCost.Text = String.Format("ჯამური თანხა: {0} ლარი", _viewModel.Model.Sum(x => x.SumAmount));
            });

        }
        public override void OnBackPressed()
        {
            // Back closes the activity directly.
            Finish();
        }

        /// <summary>
        /// Every menu item, including the home/up button enabled in OnCreate, just closes the
        /// activity.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            Finish();
            return true;
        }

       
        
        /// <summary>
        /// Reloads each time the activity returns to the front, for example after
        /// EditInvoiceActivity or AddInvoiceActivity finishes, so the list reflects their changes.
        /// PopulateData keeps the current filter.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (_viewModel!=null)
            {
                _viewModel.PopulateData();
            }

        }

        /// <summary>
        /// Android calls this before OnResume on a repeated launch, so the new id is in place when
        /// OnResume reloads and HandleDataPopulated scrolls to it.
        /// </summary>
        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces Intent so later reads of it see the latest launch and not the first one.
            Intent = intent;
            _selectedItemId = intent.GetIntExtra("id", 0);
        }

        /// <summary>
        /// The long-press menu has two items. The first asks for confirmation and then deletes; the
        /// second, or any other choice, closes without action.
        /// </summary>
        void InvoiceItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // The row is read once here. The delete callback uses this captured model's InvoiceId
            // together with the original e.Position.
            InvoiceListItemModel itemModel = this._adapter[e.Position];
            if (itemModel != null)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("შესაძლო ოპერაციები");
                alert.SetItems(new string[] { "წაშლა", "გაუქმება" }, (s, de) =>
                {
                    switch (de.Which)
                    {
                        case 0:
                            AlertDialog.Builder deleteAlert = new AlertDialog.Builder(this);
                            deleteAlert.SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?");
                            deleteAlert.SetNegativeButton("არა", (senderAlert, args) =>
                            {
                                // Nothing
                            });
                            deleteAlert.SetPositiveButton("დიახ", (senderAlert, args) =>
                            {
                                // Shows the progress bar for the delete. HandleItemDeleted hides
                                // it when the view model reports the removal.
                                _progressBar.Visibility = ViewStates.Visible;
                                _viewModel.DeleteItem(e.Position, itemModel.InvoiceId);
                            });
                            deleteAlert.Show();
                            break;
                        case 1:
                        default:
                            break;

                    }
                });
                alert.Create().Show();
            }
        }

        void InvoiceItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var item = _adapter[e.Position];
            if (item != null)
            {
                // Opens the editor with the row's InvoiceId as the "invoice_id" extra.
                var intent = new Intent(this.BaseContext, typeof(EditInvoiceActivity));
                intent.PutExtra("invoice_id", item.InvoiceId);
                StartActivity(intent);
            }
        }

        void AddInvoiceClick(object sender, EventArgs e)
        {
            var intent = new Intent(this.BaseContext, typeof (AddInvoiceActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Builds a new adapter on every load, which drops any previous search state. The adapter
        /// also receives the pending selected id so that row is shaded.
        /// </summary>
        void HandleDataPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                _adapter = new InvoiceListAdapter(this, _viewModel.Model, _selectedItemId);
                _invoicesListView.Adapter = _adapter;
                // The id is used once. After the scroll it is reset to 0, so later reloads neither
                // scroll nor shade again unless OnNewIntent sets a new one. If no row has that id,
                // IndexOf(null) gives -1 and no scroll happens.
                if (_selectedItemId > 0 && _viewModel.Model != null)
                {
                    var selected = _viewModel.Model.IndexOf(_viewModel.Model.FirstOrDefault(x => x.InvoiceId == _selectedItemId));
                    if (selected >= 0)
                    {
                        _invoicesListView.SetSelection(selected);
                    }
                    _selectedItemId = 0;
                }
                _progressBar.Visibility = ViewStates.Gone;
                // The total is the sum of SumAmount over the loaded rows.
                txtInvoiceCount.Text = String.Format("მიწოდების ოპერაციების რაოდენობა: {0}", _viewModel.Model.Count); 
                txtTotalInvoiceCost.Text = String.Format("ჯამური თანხა: {0} ლარი", _viewModel.Model.Sum(x => x.SumAmount)); 
            });
        }

        #region Drawer

        private TextView _txtStartDate;
        private TextView _txtEndDate;
        private TextView _txtError;
        private ImageButton _btnStartDate;
        private ImageButton _btnEndDate;
        private Button _btnSearch;
        private Button _btnClear;
        private EditText _txtClient;

        private ListView _mDrawerList;
        private ActionBarDrawerToggle _mDrawerToggle;
        private DrawerLayout _mDrawerLayout;

        /// <summary>
        /// Sets up the drawer toggle and the filter panel. The date pickers write into FilterModel
        /// directly. The search and clear buttons copy or reset the client text, close the drawer
        /// if it is open, and reload.
        /// </summary>
        private void DrawerSetup()
        {
            _mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            _mDrawerToggle = new ActionBarDrawerToggle(this, _mDrawerLayout, Resource.Drawable.ic_drawer, Resource.String.drawer_open, Resource.String.app_name);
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

            // The text shows today to match the FilterModel dates set in OnCreate.
            _txtStartDate.Text = DateTime.Today.ToString("dd/MM/yyyy");
            _txtEndDate.Text = DateTime.Today.ToString("dd/MM/yyyy");

            // Called again after every change to the three fields, each time with their current
            // text.
            Utility.CheckFilterCondition(ActionBar, new string[] { _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text });

            _btnStartDate.Click += (o, e) =>
            {
                // Opens at the current start date, or today if it is null. Month is reduced by 1
                // because Android's DatePickerDialog counts months from 0.
                DatePickerDialog dateDiag = new DatePickerDialog(this, OnSetStartDate, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Year, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Month - 1, (_viewModel.FilterModel.StartDate.HasValue ? _viewModel.FilterModel.StartDate.Value : today).Day);
                dateDiag.Show();
            };

            _btnEndDate.Click += (o, e) =>
            {
                DatePickerDialog dateDiag = new DatePickerDialog(this, OnSetEndDate, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Year, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Month - 1, (_viewModel.FilterModel.EndDate.HasValue ? _viewModel.FilterModel.EndDate.Value : today).Day);
                dateDiag.Show();
            };

            _btnSearch.Click += (o, e) =>
            {
                // Only the client is copied here. The dates already live in FilterModel, set by
                // OnSetStartDate and OnSetEndDate.
                _viewModel.FilterModel.Client = _txtClient.Text;
                if (_mDrawerToggle.DrawerIndicatorEnabled)
                {
                    if (this._mDrawerLayout.IsDrawerVisible((int)GravityFlags.End))
                    {
                        this._mDrawerLayout.CloseDrawer((int)GravityFlags.End);
                    }
                }
                Utility.CheckFilterCondition(ActionBar, new string[] { _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text });
                _progressBar.Visibility = ViewStates.Visible;
                _viewModel.PopulateData();
            };

            // Clears both dates and the client in the model and in the text fields, hides any date
            // error, then reloads with both dates null and an empty client.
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
                    if (this._mDrawerLayout.IsDrawerVisible((int)GravityFlags.End))
                    {
                        this._mDrawerLayout.CloseDrawer((int)GravityFlags.End);
                    }
                }
                Utility.CheckFilterCondition(ActionBar, new string[] { _txtClient.Text, _txtStartDate.Text, _txtEndDate.Text });
                _progressBar.Visibility = ViewStates.Visible;
                _viewModel.PopulateData();
            };
        }
        /// <summary>
        /// Accepts any date. It is not checked against the end date; only OnSetEndDate does that
        /// comparison.
        /// </summary>
        public void OnSetStartDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            _viewModel.FilterModel.StartDate = e.Date;
            _txtStartDate.Text = _viewModel.FilterModel.StartDate.Value.ToString("dd/MM/yyyy");
        }
        public void OnSetEndDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            DateTime date = e.Date;
            // If StartDate is null, the lifted comparison is false, so any end date is accepted.
            // An earlier end date shows the error and leaves EndDate and its text unchanged.
            if (date < _viewModel.FilterModel.StartDate)
            {
                _txtError.Visibility = ViewStates.Visible;
            }
            else
            {
                _viewModel.FilterModel.EndDate = date;
                _txtEndDate.Text = _viewModel.FilterModel.EndDate.Value.ToString("dd/MM/yyyy");
                _txtError.Visibility = ViewStates.Gone;
            }

        }

        #endregion
    }

    /// <summary>
    /// Binds the loaded invoice list to rows. The row at the current search match is shaded yellow,
    /// and the row whose InvoiceId equals the selected id is shaded light gray.
    /// </summary>
    public class InvoiceListAdapter : BaseAdapter<InvoiceListItemModel>
    {
        /// <summary>
        /// The list object is the one handed in, so RemoveView removes from that same list.
        /// </summary>
        private List<InvoiceListItemModel> _model;
        private Activity _context;
        private int _selectedItemId;

        #region Search
        /// <summary>
        /// The lowered query that SearchPositions were built for. Empty means no search is active.
        /// </summary>
        public string LastSearch
        {
            get;
            set;
        }
        /// <summary>
        /// Row indices whose contractor name or document number contains the query, in list order.
        /// </summary>
        public List<int> SearchPositions
        {
            get;
            set;
        }
        /// <summary>
        /// How many times the same query has been resubmitted. It picks which entry of
        /// SearchPositions is current and wraps around by modulo.
        /// </summary>
        public int SameSearchClick
        {
            get;
            set;
        }
        /// <summary>
        /// Returns the row to scroll to and redraws so GetView moves the highlight. Example:
        /// matches at rows 2, 5 and 9 give 2 on the first submit, then 5 and 9, then
        /// SameSearchClick 3 % 3 = 0 gives 2 again. With no match the result is 0.
        /// </summary>
        public int Search(string search)
        {
            int searchPosition = 0;
            if (string.IsNullOrWhiteSpace(search))
            {
                this.LastSearch = "";
                this.SameSearchClick = 0;
                this.SearchPositions = new List<int>();

                NotifyDataSetChanged();
                return  searchPosition;
            }

            // The comparison ignores case, so a query that differs only in case counts as a repeat
            // and advances to the next match instead of rebuilding.
            if (!search.Equals(this.LastSearch, StringComparison.InvariantCultureIgnoreCase))
            {
                this.LastSearch = search.ToLower();
                this.SameSearchClick = 0;
                this.SearchPositions=new List<int>();
                for (int i = 0; i < _model.Count; i++)
                {

                    // Matching is a case-insensitive substring test. A null DocumentNumber is
                    // treated as empty, so such a row can match only by contractor name.
                    if (_model[i].ContractorName.ToLower().Contains(search.ToLower()) || (_model[i].DocumentNumber ?? "").ToLower().Contains(search.ToLower()))
                    {
                        this.SearchPositions.Add(i);
                    }
                }
            }
            else
            {
                this.SameSearchClick++;
            }

            if (this.SearchPositions.Count == 0)
                searchPosition = 0;
            else if (this.SameSearchClick >= this.SearchPositions.Count)
            {
                // Wraps the repeat counter so repeated submits cycle through the matches.
                searchPosition = this.SearchPositions[(this.SameSearchClick % this.SearchPositions.Count)];
             }

            else
            {
                searchPosition = this.SearchPositions[this.SameSearchClick];
            }
            NotifyDataSetChanged();

            return searchPosition;
        }

        #endregion
        /// <summary>
        /// The search state starts empty, so no row is yellow until Search finds a match.
        /// </summary>
        public InvoiceListAdapter(Activity context, List<InvoiceListItemModel> model, int selectedItemId = 0)
        {
            _selectedItemId = selectedItemId;

            this.SameSearchClick = 0;
            this.LastSearch = "";
            this.SearchPositions = new List<int>();

            _model = model;
            _context = context;
        }

        public void RemoveView(int index)
        {
            // RemoveAt throws if index is outside the list.
            this._model.RemoveAt(index);
            // Later rows shift up, so the highlight is dropped and the next search finds its matches anew.
            this.LastSearch = "";
            this.NotifyDataSetChanged();
        }

        public override InvoiceListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        public override int Count
        {
            get
            {
                return _model.Count;
            }
        }

        /// <summary>
        /// Row ids are the invoice ids, not positions.
        /// </summary>
        public override long GetItemId(int position)
        {
            return _model[position].InvoiceId;
        }

        public override global::Android.Views.View GetView(int position, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent)
        {
            var view = convertView;
            // Recycled rows are reused as they are. Every field and the background are set below
            // so no old value carries over.
            if (view == null) view = _context.LayoutInflater.Inflate(Resource.Layout.InvoiceListallItem, null);

            var model = _model[position];

            view.FindViewById<TextView>(Resource.Id.invoiceContractorTxt).Text = model.ContractorName;
            view.FindViewById<TextView>(Resource.Id.invoiceNoTxt).Text = model.DocumentNumber;
            view.FindViewById<TextView>(Resource.Id.invoiceAmountTxt).Text = model.SumAmount.ToString();
            view.FindViewById<TextView>(Resource.Id.invoiceBuyerTxt).Text = model.CreateDate.HasValue ? model.CreateDate.Value.ToString("dd/MM/yyyy") : "";
            view.FindViewById<TextView>(Resource.Id.invoiceItemCountTxt).Text = model.ItemCount.ToString();
            // The current match is found the same way Search finds it, so the yellow row is the
            // one the list scrolled to.
            if (!string.IsNullOrWhiteSpace (this.LastSearch)&&this.SearchPositions.Count!=0)
            {
                int matchPosition=0;
                if (this.SameSearchClick < this.SearchPositions.Count)
                {
                    matchPosition = this.SearchPositions[this.SameSearchClick];
                }
                else{
                    matchPosition = this.SearchPositions[(this.SameSearchClick % this.SearchPositions.Count)];
                 }
                if(matchPosition==position)
                {
                    view.SetBackgroundColor(Color.Yellow);
                }
                else{
                    view.SetBackgroundColor(Color.White);
                }
            }
            else{
                view.SetBackgroundColor(Color.White);
            }

            // Checked last, so the selected invoice's light gray wins over the yellow search
            // highlight on the same row.
            if (model.InvoiceId == _selectedItemId)
            {
                view.SetBackgroundColor(Color.LightGray);
            }


            return view;
        }
    }
}
