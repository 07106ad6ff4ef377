/*
 * Two Android activities for managing clients: a client list with a slide-out filter drawer,
 * in-list search, long-press delete and tap-to-edit, and a form for adding a client. The list
 * creates a ClientListViewModel, seeds its sort field from config, subscribes to DataPopulated and
 * ItemDeleted, and asks it to load. The view model answers through those events, and the handlers
 * rebuild the adapter or remove a row inside RunOnUiThread. Each load or delete first shows a
 * progress dialog, and the matching event handler dismisses it. The add form validates input,
 * saves through AddClientViewModel, and in DataSaved either relaunches the list with an "id" extra
 * so the new row is selected, or returns the identification number to the caller as an activity
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Firebase.Crash;
using Ixvatec.Core;

namespace Ixvatec
{

    /// <summary>
    /// SingleTop means that when AddClientActivity relaunches this screen with ClearTop and it is
    /// already in the stack, the existing instance gets OnNewIntent instead of a fresh OnCreate.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Locked, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ParentActivity = typeof(MainActivity))]
    public class ClientListActivity : Activity
        {
            private ListView _clientListView;
            private ClientListAdapter _adapter;
            private ClientListViewModel _viewModel{ get; set; }
            private ProgressDialog _progressDialog;
            private Button _addClient;
            /// <summary>
            /// Id of the client to scroll to after the next load. Zero means none. It is read from
            /// the "id" extra in OnCreate and OnNewIntent, and reset to 0 in HandleDataPopulated
            /// once used.
            /// </summary>
            private int _selectedItemId;
            /// <summary>
            /// The three sort choices shown in the drawer spinner. Their ObjectId values are what
            /// is stored in config and passed as FilterModel.SortBy.
            /// </summary>
            private List<SpinnerItemModel2> _sortItems;
            private ListView _mDrawerList;
            private ActionBarDrawerToggle _mDrawerToggle;
            private DrawerLayout _mDrawerLayout;
            private Button _btnSearch, _btnClear;
            private EditText _txtCode, _txtName, _txtShortName;
            private Spinner _spinnerSort;
            private SpinnerAdapter2 _sortAdapter;
            private IConfigService _configService;
            /// <summary>
            /// Read from config once in OnCreate and used only to seed FilterModel.SortBy.
            /// </summary>
            private string _sortByValue;
            protected override void OnCreate(Android.OS.Bundle bundle)
            {
                base.OnCreate(bundle);
                SetContentView(Resource.Layout.ClientListView);

                // AddClientActivity.DataSaved puts the saved client's id here. The default 0 means
                // no row is preselected.
                _selectedItemId = Intent.GetIntExtra("id", 0);
                _configService = Injection.GetConfigService();

                ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
                ActionBar.SetDisplayShowCustomEnabled(true);
                ActionBar.SetCustomView(Resource.Layout.CustomActionBarLayout);
                ActionBar.SetDisplayHomeAsUpEnabled(true);
                ActionBar.SetDisplayShowHomeEnabled(false);
                ActionBar.SetTitle(Resource.String.clientListHeader);

            // Toggles the end-side drawer that holds the filter controls. _mDrawerToggle is only
            // assigned in DrawerSetup later in OnCreate, but clicks cannot arrive before OnCreate
            // returns.
            var btnFilter = ActionBar.CustomView.FindViewById<Button>(Resource.Id.ActionBarFilter);

            btnFilter.Click += (o,e) =>
            {
                if (_mDrawerToggle.DrawerIndicatorEnabled) {
                    if (_mDrawerLayout.IsDrawerVisible ((int) GravityFlags.End)) {
                        _mDrawerLayout.CloseDrawer ((int) GravityFlags.End);
                    }
                    else {
                       _mDrawerLayout.OpenDrawer ((int) GravityFlags.End); 
                    }
                } 
            };

                // Not cancelable, so the screen stays blocked until HandleDataPopulated dismisses
                // it after the first load.
                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
                _clientListView = FindViewById<ListView>(Resource.Id.customerListView);
                _clientListView.ItemClick += ClientListItemClicked;
                _clientListView.ItemLongClick += ClientItemLongClick;
                // ListView shows this layout whenever the adapter has no rows.
                _clientListView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.emptyList);
                _addClient = (Button)ActionBar.CustomView.FindViewById(Resource.Id.AddCustomer);
                _addClient.Click += AddClientClick;
                _viewModel = new ClientListViewModel(Injection.GetClientService());

                // "ClientListSortField" holds the ObjectId of the sort option chosen last time,
                // written back in OnPause. It must be in FilterModel before PopulateClients so the
                // first load is already sorted.
                _sortByValue = _configService.Get("ClientListSortField").Value;
                _viewModel.FilterModel.SortBy = _sortByValue;
                // Both handlers are attached before PopulateClients so no DataPopulated raised by
                // that call is missed.
                _viewModel.DataPopulated += HandleDataPopulated;
                _viewModel.ItemDeleted += HandleItemDeleted;
                _viewModel.PopulateClients();
           
                // DrawerSetup selects the spinner item matching FilterModel.SortBy, so it has to
                // run after SortBy is set above.
                DrawerSetup ();

                var searchView = FindViewById<SearchView>(Resource.Id.searchview);
                searchView.SubmitButtonEnabled = true;
                // The adapter's Search returns a list position for the query, and the list jumps
                // straight to it. Setting Handled stops the SearchView's own submit handling.
                searchView.QueryTextSubmit += (sender, e) => {

                _clientListView.SetSelection (_adapter.Search(e.Query));
                e.Handled = true;
                };

                // Closing the search box scrolls smoothly to the position Search returns for an
                // empty query.
                searchView.Close += (sender, e) =>
                {
                    _clientListView.SmoothScrollToPosition(_adapter.Search(""));
                    e.Handled = true;
                };
            }


            /// <summary>
            /// Back only finishes the screen once the view model holds a client list. While the
            /// first load is still running, the press is ignored, and base.OnBackPressed is never
            /// called.
            /// </summary>
            public override void OnBackPressed()
            {
                if (_viewModel != null && _viewModel.Clients != null)
                {
                    this.Finish();
                }
            }

            /// <summary>
            /// Every menu item, the Up button included, is treated as finish once the list has
            /// loaded. It returns true so the item counts as consumed even when nothing happens.
            /// </summary>
            public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
            {
                if (_viewModel != null && _viewModel.Clients != null)
                {
                    this.Finish ();
                }
                return true;
            }

            protected override void OnResume()
            {
                base.OnResume();
            }

            /// <summary>
            /// Reached when AddClientActivity relaunches the list with ClearTop. Replacing Intent
            /// keeps later Intent reads consistent. The new "id" is stored before reloading so
            /// HandleDataPopulated can select the added client.
            /// </summary>
            protected override void OnNewIntent(Intent intent)
            {
                base.OnNewIntent(intent);
                this.Intent = intent;
                _selectedItemId = intent.GetIntExtra("id", 0);
                _viewModel.PopulateClients();
            }

            /// <summary>
            /// Saves the spinner's current sort choice, even if Search was never pressed, so the
            /// next OnCreate starts with it. Any exception, for example from ElementAt when the
            /// spinner has no selection, is reported to Firebase Crash and otherwise swallowed.
            /// </summary>
            protected override void OnPause()
            {
                base.OnPause();
                try
                {
                    _configService.Update("ClientListSortField", _sortAdapter.SpinnerItemList.ElementAt(_spinnerSort.SelectedItemPosition).ObjectId);
                }
                catch (Exception e)
                {
                    FirebaseCrash.Report(e);
                }
            }

            /// <summary>
            /// itemIndex is the list position the long-click passed to DeleteItem. The dialog
            /// dismissed here is the one shown in the delete confirmation.
            /// </summary>
            private void HandleItemDeleted(object sender, int itemIndex)
            {
                RunOnUiThread(() =>
                {

                    _progressDialog.Dismiss();
                    _adapter.RemoveView(itemIndex);
                });
            }

            /// <summary>
            /// Long press on a row. A client with CanDelete false only gets an error alert.
            /// Otherwise a two-entry menu appears in which only entry 0 (delete) acts, and entry 1
            /// just closes the menu. Delete asks for confirmation before anything is sent to the
            /// view model.
            /// </summary>
            void ClientItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
            {

            ClientListItemModel customerInfo = _adapter[e.Position];
            if (customerInfo != null)
            {
              if (!customerInfo.CanDelete)
                {
                    var alert = new AlertDialog.Builder(this);
                    alert.SetTitle("შეცდომა");
                    alert.SetMessage("ჩანაწერის წაშლა შეუძლებელია");
                    alert.SetNeutralButton("გასაგებია", delegate { });
                    alert.Show();
                }
                else
                {
                    var alert = new AlertDialog.Builder(this);
                    alert.SetTitle("შესაძლო ოპერაციები");
                    alert.SetItems(new[] { "წაშლა", "გაუქმება" }, delegate (object s, DialogClickEventArgs de)
                    {
                        switch (de.Which)
                        {
                            case 0:
                                var deleteAlert = new AlertDialog.Builder(this);
                                deleteAlert.SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?");
                                deleteAlert.SetNegativeButton("არა", delegate { });
                                deleteAlert.SetPositiveButton("დიახ", delegate
                                {
                                    _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
                                    // Both the row position and the client id are passed. The
                                    // position comes back through ItemDeleted so HandleItemDeleted
                                    // can remove that row from the adapter.
                                    _viewModel.DeleteItem(e.Position, customerInfo.ClientId);

                                });
                                deleteAlert.Show();
                                break;
                        }
                    });
                    alert.Create().Show();
                }


            }
        }
            /// <summary>
            /// Tapping a row opens EditClientActivity with a "client_id" extra, but only for
            /// clients the view model reports as added by the distributor. All others get the error
            /// alert instead.
            /// </summary>
            private void ClientListItemClicked(object sender, AdapterView.ItemClickEventArgs e)
            {
                var customer = _adapter[e.Position];
                if (customer != null)
                {
                 var clientAddedByDistributor = _viewModel.ClientIsAddedByDistributor(customer.ClientId);
                 if (!clientAddedByDistributor)
                 {
                     ShowValidationErrorMessage("მიმდინარე ჩანაწერის რედაქტირება შეუძლებელია, რადგან კლიენტი არ არის დამატებული დისტრიბუტორის მიერ");
                 }
                 else
                 {
                     var intent = new Intent(BaseContext, typeof(EditClientActivity));
                     intent.PutExtra("client_id", customer.ClientId);
                     this.StartActivity(intent);
                 }
                }
            }

            /// <summary>
            /// AddClientActivity later returns here with ClearTop, landing in OnNewIntent with the
            /// new client's "id".
            /// </summary>
            void AddClientClick(object sender, EventArgs e)
            {

                var intent = new Intent(BaseContext, typeof(AddClientActivity));
                this.StartActivity(intent);

            }

            /// <summary>
            /// Runs after every load: initial, Search, Clear and OnNewIntent. It replaces the
            /// adapter rather than updating it. If _selectedItemId is 57 and that client is at
            /// index 12, the list selects row 12 and the id drops to 0, so later filter reloads
            /// don't jump back. If no client matches, the lookup gives a negative index and no
            /// selection is made.
            /// </summary>
            private void HandleDataPopulated(object sender, EventArgs e)
            {
                RunOnUiThread(() =>
                {
                    _adapter = new ClientListAdapter(this, _viewModel.Clients, _selectedItemId);
                    _clientListView.Adapter = _adapter;
                    _clientListView.FastScrollEnabled = true;
                    if (_selectedItemId > 0 && _viewModel.Clients != null)
                    {

                        var index =
                        _viewModel.Clients.IndexOf(_viewModel.Clients.FirstOrDefault(x => x.ClientId == _selectedItemId));
                        if (index >= 0)
                            _clientListView.SetSelection(index);
                        _selectedItemId = 0;
                    }
                    _progressDialog.Dismiss();
                });

            }

            private void ShowValidationErrorMessage(string message)
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetTitle("შეცდომა");
                alert.SetMessage(message);
                alert.SetNeutralButton("გასაგებია", delegate { });
                alert.Show();
            }

            //DrawerSetup---------------

            private void DrawerSetup()
            {
            // Wires the end-side filter drawer: toggle, filter text boxes, sort spinner and the
            // Search and Clear buttons.
            _mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout2);

            _mDrawerToggle = new ActionBarDrawerToggle (
                this,                           /* host Activity */
                _mDrawerLayout,                  /* DrawerLayout object */
                Resource.Drawable.ic_drawer,    /* nav drawer icon to replace 'Up' caret */
                Resource.String.drawer_open,    /* "open drawer" description */
                Resource.String.drawer_close    /* "close drawer" description */
            );

                // Registering the toggle as the drawer listener keeps its indicator state in step
                // with the drawer opening and closing.
                _mDrawerLayout.SetDrawerListener (_mDrawerToggle);

            _txtCode = FindViewById<EditText> (Resource.Id.txtCode_CL2);
            _txtName = FindViewById<EditText> (Resource.Id.txtName_CL2);
            _txtShortName = FindViewById<EditText> (Resource.Id.txtShortName_CL2);
            _spinnerSort = FindViewById<Spinner> (Resource.Id.spinnerSort_CL2);
            // ObjectId values are field expressions passed as FilterModel.SortBy and persisted as
            // the config sort field. ObjectText is the label shown in the spinner.
            _sortItems = new List<SpinnerItemModel2> {

                new SpinnerItemModel2{
                    ObjectId = "c.UCode",
                    ObjectText = "კოდი"
                },
                new SpinnerItemModel2{
                    ObjectId = "c.UShortName",
                    ObjectText = "მოკლე დასახელება"
                },
                new SpinnerItemModel2{
                    ObjectId = "c.UName",
                    ObjectText = "დასახელება"
                }

            };
            _sortAdapter = new SpinnerAdapter2 (this, _sortItems);
            _spinnerSort.Adapter = _sortAdapter;

            // Selects the option whose ObjectId equals the current SortBy. If config holds a value
            // not in the list, FirstOrDefault gives null and the position passed becomes -1.
            _spinnerSort.SetSelection (_sortItems.IndexOf (_sortItems.FirstOrDefault (x => x.ObjectId == _viewModel.FilterModel.SortBy)));

            _btnSearch = FindViewById<Button> (Resource.Id.btnSearch_CL2);
            _btnClear = FindViewById<Button> (Resource.Id.btnClear_CL2);

            // Utility.CheckFilterCondition gets the action bar and the three current filter texts.
            // It is called again after Search and Clear with the updated texts.
            Utility.CheckFilterCondition (ActionBar, _txtCode.Text, _txtName.Text, _txtShortName.Text);

            // Search copies the three texts and the spinner's sort choice into FilterModel, closes
            // the drawer if open, shows the progress dialog and reloads. HandleDataPopulated then
            // rebuilds the list and dismisses the dialog.
            _btnSearch.Click += (o, e) =>
            {
                _viewModel.FilterModel.Code = _txtCode.Text;
                _viewModel.FilterModel.Name = _txtName.Text;
                _viewModel.FilterModel.ShortName = _txtShortName.Text;
                _viewModel.FilterModel.SortBy = _sortAdapter [_spinnerSort.SelectedItemPosition].ObjectId;

                if (_mDrawerToggle.DrawerIndicatorEnabled) {
                    if (_mDrawerLayout.IsDrawerVisible ((int) GravityFlags.End)) {
                        _mDrawerLayout.CloseDrawer ((int) GravityFlags.End);
                    } 
                } 

							Utility.CheckFilterCondition (ActionBar, _txtCode.Text, _txtName.Text, _txtShortName.Text);

                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);

                _viewModel.PopulateClients();
            };

            // Clear empties both the FilterModel texts and the text boxes but keeps the selected
            // sort option, then reloads the same way as Search.
            _btnClear.Click += (o,e) => {
                _viewModel.FilterModel.Code = string.Empty;
                _viewModel.FilterModel.Name = string.Empty;
                _viewModel.FilterModel.ShortName = string.Empty;
                _viewModel.FilterModel.SortBy = _sortAdapter[_spinnerSort.SelectedItemPosition].ObjectId;

                _txtCode.Text = string.Empty;
                _txtName.Text = string.Empty;
                _txtShortName.Text = string.Empty;

                if (_mDrawerToggle.DrawerIndicatorEnabled) {
                    if (_mDrawerLayout.IsDrawerVisible ((int) GravityFlags.End)) {
                        _mDrawerLayout.CloseDrawer ((int) GravityFlags.End);
                    }
                }

							Utility.CheckFilterCondition (ActionBar, _txtCode.Text, _txtName.Text, _txtShortName.Text);

                _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);

                _viewModel.PopulateClients();
            };          
            }
    }

    /// <summary>
    /// No ParentActivity is declared. Up and Back are both routed through OnOptionsItemSelected,
    /// which picks the destination itself.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Locked, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class AddClientActivity : Activity
    {
        /// <summary>
        /// Set by any TextChanged on the six input fields, including when RSChecked writes the
        /// looked-up name. It is never reset, so one edit makes leaving ask for confirmation.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// True when the caller is the client selector. It decides where HandleBackClick and
        /// DataSaved send the user.
        /// </summary>
        private bool source_is_client_selector;
        private ProgressDialog _progressDialog;
        private EditText _txtIdentificationNumber, _txtName, _txtRealAddress, _txtLegalAddress, _txtComment, _txtDiscountPercent;
        private Button _btnRSCheck, _save;
        private AddClientViewModel ViewModel { get; set; }
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);


            source_is_client_selector = this.Intent.GetBooleanExtra("source_is_client_selector", false);

            SetContentView(Resource.Layout.AddClientView);
            ViewModel = new AddClientViewModel(Injection.GetClientService());

            InitActionBar();
            InitUIControls();
            // Handlers are attached after InitUIControls, because both write to or close views
            // that must already be bound.
            ViewModel.DataSaved += DataSaved;
            ViewModel.RSChecked += RSChecked;
        }
        /// <summary>
        /// Back takes the same path as Up, so unsaved edits trigger the confirmation. A null item
        /// is passed because no menu item exists.
        /// </summary>
        public override void OnBackPressed()
        {
           
            OnOptionsItemSelected (null);
        }

        /// <summary>
        /// With edits, the user confirms before leaving, and "no" keeps the form open. Without
        /// edits, it navigates immediately and still lets the base class handle the item.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (dataChanged)
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                alert.SetNegativeButton("არა", delegate { });
                alert.SetPositiveButton("დიახ", delegate { HandleBackClick(); });
                alert.Show();
                return true;
            }
            else
            {
                HandleBackClick();
                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// ClearTop brings the existing target activity to the top and clears activities above it,
        /// this one included. For the list, that reaches OnNewIntent without an "id", so nothing is
        /// preselected.
        /// </summary>
        private void HandleBackClick()
        {
            if (source_is_client_selector)
            {
                var intent = new Intent(this, typeof(ClientSelectorActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent);
            }
            else
            {
                var intent = new Intent(this, typeof(ClientListActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent);
            }
        }

        /// <summary>
        /// result is the name the remote lookup returned. Null or whitespace means nothing was
        /// found, and the alert shows ViewModel.Error when IsNull reports false, else a not-found
        /// message. A non-empty result fills the name field, which also sets dataChanged.
        /// </summary>
        private void RSChecked(object sender, string result)
        {
            RunOnUiThread(() =>
            {

                _progressDialog.Dismiss();
                if (string.IsNullOrWhiteSpace(result))
                {
                    var alert = new AlertDialog.Builder(this);
                    var message = ViewModel.Error.IsNull() ? "კლიენტი ვერ მოიძებნა" : ViewModel.Error;
                    alert.SetMessage(message);
                    alert.SetNeutralButton("გასაგებია", delegate { });
                    alert.Show();
                }
                else
                {
                    _txtName.Text = result;
                }
            });
        }


        /// <summary>
        /// The int argument is the saved client's id, or -1 when the save failed. The list receives it as "id" so it can scroll
        /// to the new row. The selector instead gets the identification number through SetResult,
        /// which only reaches a caller that started this screen for a result.
        /// </summary>
        private void DataSaved(object sender, int savedClientId)
        {
            RunOnUiThread(() =>
            {
                _progressDialog.Dismiss();
                    if (savedClientId < 0)
                    {
                        ShowValidationErrorMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    }
                    else if (!source_is_client_selector)
                    {
                        var intent = new Intent(BaseContext, typeof(ClientListActivity));
                        // Combined with the list's SingleTop mode, this reuses the existing list
                        // instance, whose OnNewIntent reads the "id" extra and reloads.
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.PutExtra("id", savedClientId);
                        StartActivity(intent);
                        Finish();
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(ClientSelectorActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        intent.PutExtra("clientCode", ViewModel.Client.IdentificationNumber);
                        SetResult(Result.Ok, intent);
                        Finish();
                    }
            });
        }

        /// <summary>
        /// Requires identification number and name, checked in that order, each failure showing one
        /// alert. If the number already exists, the user sees the matching client's name and must
        /// confirm. Either path shows the progress dialog, copies the form into the model and
        /// saves, and DataSaved dismisses the dialog.
        /// </summary>
        void SaveClick(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {

                if (string.IsNullOrWhiteSpace(_txtIdentificationNumber.Text))
                {
                    ShowValidationErrorMessage("შეავსეთ საიდენტიფიკაციო კოდი!");
                    return;
                }
                if (string.IsNullOrWhiteSpace(_txtName.Text))
                {
                    ShowValidationErrorMessage("შეავსეთ დასახელება!");
                    return;
                }


                // This check runs synchronously before any dialog is shown.
                // ViewModel.IDMatchingClientName is read only when it returns true.
                if (ViewModel.IdentificationNumberExists(_txtIdentificationNumber.Text))
                {

                    var alert = new AlertDialog.Builder(this);
                    alert.SetTitle(Resource.String.ixvatec);
                    alert.SetMessage("ორგანიზაცია ამ საიდენტიფიკაციო ნომრით უკვე არსებობს: '" + ViewModel.IDMatchingClientName + "'\nმაინც დავამატოთ ორგანიზაცია?");
                    alert.SetPositiveButton("დიახ", delegate
                    {
                        _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
                        UpdateModelFromUI();
                        ViewModel.Save();
                    });
                    alert.SetNegativeButton("არა", delegate { });
                    alert.Show();
                }
                else
                {
                    _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);
                    UpdateModelFromUI();
                    ViewModel.Save();
                }
            });

        }

        /// <summary>
        /// The checks run on a background task. Each failing check posts its own dismiss-and-alert
        /// to the UI thread. The return inside those lambdas leaves only the lambda, so later
        /// checks still run and more than one alert can appear. Only the error flag keeps RSCheck
        /// from being called.
        /// </summary>
        private void RSCheckClicked(object sender, EventArgs e)
        {
            _progressDialog = ProgressDialog.Show(this, null, "Loading..", false, false);

            Task.Run(() =>
            {
                bool error = false;
                if (string.IsNullOrWhiteSpace(_txtIdentificationNumber.Text))
                {
                    error = true;
                    RunOnUiThread(() =>
                    {
                        _progressDialog.Dismiss();
                        ShowValidationErrorMessage("შეავსეთ საიდენტიფიკაციო კოდი!");
                        return;
                    });
                }
                if (ViewModel.RSUserOrPassIsEmpty())
                {
                    error = true;
                    RunOnUiThread(() =>
                    {
                        _progressDialog.Dismiss();
                        ShowValidationErrorMessage("პარამეტრებში არ არის მითითებული მომხმარებლის სახელი და პაროლი!");
                        return;
                    });
                }
                // Offline means no active connected Wi-Fi or mobile network, as decided by
                // CheckInternet.
                var connected = CheckInternet();
                if (!connected)
                {
                    error = true;
                    RunOnUiThread(() =>
                    {
                        _progressDialog.Dismiss();
                        ShowValidationErrorMessage("ინტერნეტთან კავშირი ვერ დამყარდა. შეამოწმეთ არის თუ არა თქვენი მოწყობილობიდან ინტერნეტთან კავშირი");
                        return;
                    });
                }
                if (!ViewModel.RSAddressIsCorrect())
                {
                    error = true;
                    RunOnUiThread(() =>
                    {
                        _progressDialog.Dismiss();
                        ShowValidationErrorMessage("პარამეტრებში სერვისის მისამართი არასწორედ არის მითითებული");
                        return;
                    });
                }
                if (!ViewModel.RSUserIsCorrect())
                {
                    error = true;
                    RunOnUiThread(() =>
                    {
                        _progressDialog.Dismiss();
                        ShowValidationErrorMessage("პარამეტრებში სერვისის მომხმარებელი არასწორედ არის მითითებული");
                        return;
                    });
                }

                // Reached only when every check passed. The lookup's answer arrives through
                // RSChecked, which dismisses the progress dialog.
                if (!error)
                {
                    ViewModel.Client.IdentificationNumber = _txtIdentificationNumber.Text;
                    ViewModel.RSCheck();

                }
            });
        }


        /// <summary>
        /// Returns true only for an active, connected network whose type is Wi-Fi or mobile. Any
        /// other connected type, such as Ethernet, counts as offline, as does having no active
        /// network.
        /// </summary>
        private bool CheckInternet()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
            return (networkInfo != null && networkInfo.IsConnected && (networkInfo.Type == ConnectivityType.Wifi || networkInfo.Type == ConnectivityType.Mobile));
        }

        /// <summary>
        /// Copies every form field into ViewModel.Client just before Save.
        /// </summary>
        private void UpdateModelFromUI()
        {
            ViewModel.Client.IdentificationNumber = _txtIdentificationNumber.Text;
            ViewModel.Client.Name = _txtName.Text;
            ViewModel.Client.RealAddress = _txtRealAddress.Text;
            ViewModel.Client.LegalAddress = _txtLegalAddress.Text;
            ViewModel.Client.Comment = _txtComment.Text;
            double converted;
            // Double.TryParse uses the current culture. "12.5" gives 12.5 under a culture with a
            // dot decimal separator, and empty or non-numeric text like "abc" becomes 0 instead of
            // failing validation.
            ViewModel.Client.DiscountPercent = Double.TryParse(_txtDiscountPercent.Text, out converted) ? converted : 0;
        }

        /// <summary>
        /// Uses the custom action bar layout whose save button InitUIControls binds. A failure
        /// loading the title string is swallowed, leaving the default title.
        /// </summary>
        private void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarLayoutNoScan);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            try
            {
                ActionBar.Title = this.Resources.GetString(Resource.String.addClientHeader);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Binds the save button from the custom action bar and the six input fields. Every field
        /// marks dataChanged on each text change, so even an edit that is later undone still
        /// prompts on leaving.
        /// </summary>
        private void InitUIControls()
        {
            _save = (Button)ActionBar.CustomView.FindViewById(Resource.Id.saveBtnNoScan);
            _save.Click += SaveClick;

            _txtIdentificationNumber = FindViewById<EditText>(Resource.Id.txtIdentificationNumber_addClient);
            _txtIdentificationNumber.TextChanged += (a, b) => { dataChanged = true; };

            _txtName = FindViewById<EditText>(Resource.Id.txtName_addClient);
            _txtName.TextChanged += (a, b) => { dataChanged = true; };

            _txtRealAddress = FindViewById<EditText>(Resource.Id.txtRealAddress_addClient);
            _txtRealAddress.TextChanged += (a, b) => { dataChanged = true; };

            _txtLegalAddress = FindViewById<EditText>(Resource.Id.txtLegalAddress_addClient);
            _txtLegalAddress.TextChanged += (a, b) => { dataChanged = true; };

            _txtDiscountPercent = FindViewById<EditText>(Resource.Id.txtDiscountPercent_addClient);
            _txtDiscountPercent.TextChanged += (a, b) => { dataChanged = true; };

            _txtComment = FindViewById<EditText>(Resource.Id.txtComment_addClient);
            _txtComment.TextChanged += (a, b) => { dataChanged = true; };

            _btnRSCheck = FindViewById<Button>(Resource.Id.btnRSCheck_addClient);
            _btnRSCheck.Click += RSCheckClicked;
        }

        /// <summary>
        /// Shows a single-button error alert. Each validation failure calls it separately.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("შეცდომა");
            alert.SetMessage(message);
            alert.SetNeutralButton("გასაგებია", delegate { });
            alert.Show();
        }


    }
}
