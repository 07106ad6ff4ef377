/*
 * Lists client visits and records new ones with a location check. The add button opens a client
 * selector, and its result becomes a pending visit. After location permission is checked, a Google
 * API client connects and requests high-accuracy fixes. The third fix is compared with the
 * client's stored coordinates to mark the visit valid or invalid, and the visit is then passed to
 * the view model, whose events update the list and show an outcome message. A timer ends the
 * attempt with an error if no fix arrives in time, and long-pressing a row offers deletion.
 */
using System;


using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using Ixvatec.Core;

namespace Ixvatec
{
    [Activity(Label = "კლიენტთან ვიზიტები", ParentActivity = typeof(MainActivity), ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class VisitsActivity : Activity,
        GoogleApiClient.IConnectionCallbacks,
        GoogleApiClient.IOnConnectionFailedListener,
        ILocationListener, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        public static int LOCATION_Permission_REQUEST_CODE = 1;
        public static int CAMERA_Permission_REQUEST_CODE = 3;
        /// <summary>
        /// Only the GPS provider is checked, both before connecting and on resume.
        /// </summary>
        private string _locProvider = Android.Locations.LocationManager.GpsProvider;

        #region Fields

        /// <summary>
        /// Requested together in one permission dialog.
        /// </summary>
        private readonly string[] PermissionsLocation =
{
            Android.Manifest.Permission.AccessCoarseLocation,
            Android.Manifest.Permission.AccessFineLocation
        };

        private Button _addVisit;
        private ListView _visitsListView;
        private ProgressBar _progressBar;
        private ProgressDialog _progressDialog;
        private VisitsViewModel _viewModel;
        private VisitsAdapter _adapter;

        private bool requestLocationStarted = false;
        private GoogleApiClient _googleApiClient;
        private LocationRequest _locRequest;
        /// <summary>
        /// Posts _expAction in OnConnected; the callback is removed once a visit is recorded or the
        /// attempt expires.
        /// </summary>
        private Handler _requestExpirationHandler;
        private Handler _connectTimeOutHandler;
        private Action _expAction;
        private Action _timeoutAction;
        private Android.Locations.LocationManager _locManager;

        private const int RequestLocationId = 0;

        /// <summary>
        /// Counts fixes received in the current attempt; the first two are discarded.
        /// </summary>
        private int locationUpdateCount = 0;
        /// <summary>
        /// The visit being located: set from the selector result and cleared after it is added or
        /// the attempt fails.
        /// </summary>
        private ClientVisitModel visit;
        /// <summary>
        /// The GPS prompt shown in OnResume, kept so GetLocation can close it once the provider is
        /// on.
        /// </summary>
        private AlertDialog _locAlert;

        private int _lastVisitedClientId;

        #endregion

        #region LifeCycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.activity_visits);

            this.ActionBar.NavigationMode = Android.App.ActionBarNavigationMode.Standard;

            this.ActionBar.SetDisplayShowCustomEnabled(true);
            this.ActionBar.SetCustomView(Resource.Layout.layout_action_bar_visits);
            
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            this.ActionBar.SetDisplayShowHomeEnabled(false);
            this.ActionBar.Title = "კლიენტთან ვიზიტები";

            Android.Widget.Button saveButton = this.ActionBar.CustomView.FindViewById<Android.Widget.Button>(Resource.Id.btnVisitsSave);
            saveButton.Visibility = Android.Views.ViewStates.Gone;


            this._visitsListView = this.FindViewById<ListView>(Resource.Id.VisitsListView);
            this._visitsListView.ItemLongClick += this.VisitsItemLongClick;
            this._progressBar = this.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            this._progressBar.Visibility = Android.Views.ViewStates.Visible;


            this._locManager = (Android.Locations.LocationManager)this.GetSystemService(Context.LocationService);

            // Kept in a field so RemoveCallbacks receives the same delegate instance that was
            // posted.
            this._expAction = () => { this.LocationRequestExpired(); };
            this._timeoutAction = () => { this.ConnectionTimedOut(); };
            this._viewModel = new VisitsViewModel(Injection.GetClientService());
            // Handlers are attached before PopulateData so the first load reaches the list.
            this._viewModel.DataPopulated += this.HandleDataPopulated;
            this._viewModel.ItemAdded += this.HandleItemAdded;
            this._viewModel.ItemDeleted += this.HandleItemDeleted;
            this._viewModel.PopulateData();

            this._addVisit = this.ActionBar.CustomView.FindViewById<Button>(Resource.Id.btnAdd);
            this._addVisit.Click += this.AddVisit;
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any successful result is taken as a client selection; the request code is not
            // checked.
            if (resultCode == Result.Ok)
            {
                this.visit = new ClientVisitModel();
                this.visit.ClientID = data.GetIntExtra("client_id", 0);
                this.visit.ClientGUID = data.GetStringExtra("client_guid");
                this.visit.ClientName = data.GetStringExtra("client_name");
                this.visit.IdentificationNumber = data.GetStringExtra("client_ident_no");
                this.visit.RealAddress = data.GetStringExtra("client_address");
                // The visit time is taken when the client is chosen, not when the location fix
                // arrives.
                this.visit.VisitDate = DateTime.Now;
                this._lastVisitedClientId = this.visit.ClientID;

                double lat = data.GetDoubleExtra("client_lat", 0);
                double lon = data.GetDoubleExtra("client_long", 0);

                // A coordinate of exactly 0, which is also the default when the extra is missing,
                // is stored as unknown.
                this.visit.ClientLAT = lat == 0 ? null : (double?)lat;
                this.visit.ClientLONG = lon == 0 ? null : (double?)lon;

                // Only the coarse permission is checked; when it is missing the permission dialog
                // is shown, and the visit proceeds only after the user adds a client again.
                if (PermissionChecker.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation) == (int)Android.Content.PM.Permission.Granted)
                {
                    this.RegisterLocationListener();
                }
                else
                {
                    this.RequestLocationPermission();
                }
            }
        }
        private void GetLocation()
        {

            // With GPS off nothing happens here; OnResume shows the prompt to enable it.
            if (this._locManager.IsProviderEnabled(this._locProvider))
            {
                if (this._locAlert != null && this._locAlert.IsShowing)
                {
                    this._locAlert.Dismiss();
                }
                // A connected client means an attempt is in progress, so a second one is not
                // started.
                if (this._googleApiClient.IsConnected) { return; }

                this._progressDialog = ProgressDialog.Show(this, null, "მიმდინარეობს ადგილმდებარეობის მიღება...");

                // Fixes are requested in OnConnected once this connection completes.
                this._googleApiClient.Connect();


     
            }
        }

        #endregion

        #region Methods

        private void AddVisit(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.BaseContext, typeof(ClientSelectorActivity));
            // Request code 1; OnActivityResult reads the selected client's id, name,
            // identification number, address and coordinates from the returned extras.
            this.StartActivityForResult(intent, 1);
        }

        #endregion

        #region Item Long Click
        private void VisitsItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {

            ClientVisitModel itemObj = this._adapter[e.Position];
            if (itemObj != null)
            {

                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("შესაძლო ოპერაციები");
                // Item 0 deletes after a confirmation; item 1 only closes the menu.
                builder.SetItems(new string[] { "წაშლა", "გაუქმება" }, (s, de) =>
                {
                    switch (de.Which)
                    {
                        case 0:
                            var delBuilder = new Android.App.AlertDialog.Builder(this);
                            delBuilder.SetMessage("ნამდვილად გსურთ ჩანაწერის წაშლა?");
                            delBuilder.SetNegativeButton("არა", (senderAlert, args) => { });
                            delBuilder.SetPositiveButton("დიახ", (senderAlert, args) =>
                            {
                                this._progressBar.Visibility = Android.Views.ViewStates.Visible;
                                // The list position is passed with the visit id, and
                                // HandleItemDeleted removes the row at the index the view model
                                // reports.
                                this._viewModel.DeleteItem(e.Position, itemObj.VisitId);
                            });
                            delBuilder.Show();
                            break;
                        default:
                            break;
                    }
                });

                builder.Create().Show();
            }
        }

        private void HandleItemDeleted(object sender, int itemIndex)
        {
            base.RunOnUiThread(() =>
            {
                this._progressBar.Visibility = Android.Views.ViewStates.Gone;
                this._adapter.RemoveView(itemIndex);
            });

        }
        private void HandleItemAdded(object sender, ClientVisitModel e)
        {
            base.RunOnUiThread(() =>
            {
                this._progressDialog.Dismiss();
                this._adapter.AddItem(e);



                // When both client coordinates are missing the no-location message is shown;
                // otherwise a visit marked invalid, including one with only one coordinate, gets
                // the outside message.
                if (!e.ClientLAT.HasValue && !e.ClientLONG.HasValue)
                {
                    ShowAlert(this.Resources.GetString(Resource.String.msg_client_outside_doesnt_have_location));
                    return;
                }
                else if (!e.IsValid)
                {
                    ShowAlert(this.Resources.GetString(Resource.String.msg_client_outside));
                    return;
                }
                else
                {
                    ShowAlert(this.Resources.GetString(Resource.String.msg_client_visit_added));
                }

            });
        }
        private void HandleDataPopulated(object sender, EventArgs e)
        {

            base.RunOnUiThread(() =>
            {
                // The adapter keeps a reference to the list that Model returns, not a copy.
                this._adapter = new VisitsAdapter(this, this._viewModel.Model);
                this._visitsListView.Adapter = this._adapter;
                this._progressBar.Visibility = Android.Views.ViewStates.Gone;
            });
        }

        #endregion

        #region Alert
        private void ShowAlert(string message)
        {
            // Posted to the UI thread so that location and timer callbacks can call it.
            base.RunOnUiThread(() =>
            {

                AlertDialog.Builder builder = new AlertDialog.Builder(this);

                builder.SetMessage(message);
                builder.SetNeutralButton("OK", (a, b) => { });

                builder.Show();
            });
        }
        #endregion

        #region Location

        private void RegisterLocationListener()
        {
            if (this._googleApiClient == null)
            {

                // The activity serves as context, connection callbacks and failure listener; the
                // client is built once and reused for later visits.
                this._googleApiClient = new GoogleApiClient.Builder(this, this, this)
                        .AddApi(LocationServices.API)
                        .Build();
                this._googleApiClient.Disconnect();
                // Create the LocationRequest object
                this._locRequest = new LocationRequest();

            }
            this.GetLocation();
        }
        public void OnLocationChanged(Android.Locations.Location location)
        {
            // The first two fixes only raise the count, from 0 to 1 to 2; the third, arriving with
            // the count at 2, is the one used.
            if (this.locationUpdateCount == 2)
            {
                // Updates stop and the client disconnects before the visit is stored, so later
                // fixes are not counted.
                LocationServices.FusedLocationApi.RemoveLocationUpdates(this._googleApiClient, this);
                this._googleApiClient.Disconnect(); // We're done.


                if (this.visit.ClientLAT.HasValue && this.visit.ClientLONG.HasValue)
                {
                    var clientLocation = new Android.Locations.Location(location.Provider);
                    {
                        clientLocation.Latitude = this.visit.ClientLAT.Value;
                        clientLocation.Longitude = this.visit.ClientLONG.Value;
                    }
                    var distanceInMeters = clientLocation.DistanceTo(location);
                    // A fix counts as inside when its distance minus its accuracy is within the
                    // radius: with a distance of 120 m, an accuracy of 30 m and a 100 m radius, 90
                    // is within it and the visit is valid.
                    this.visit.IsValid = (distanceInMeters - location.Accuracy) <= _viewModel.ValidRadiusMeters;

                }
                else
                {
                    // With either client coordinate missing, the visit is invalid.
                    this.visit.IsValid = false;
                }
                this.visit.UserLAT = location.Latitude;
                this.visit.UserLONG = location.Longitude;

                this._viewModel.AddItem(this.visit);


                this._progressDialog.Dismiss();
                // Resets the attempt for the next visit; clearing visit also makes a later
                // LocationRequestExpired do nothing.
                this.locationUpdateCount = 0;
                this.visit = null;
                this._requestExpirationHandler.RemoveCallbacks(this._expAction);
            }
            else
                this.locationUpdateCount++;
        }
        public void OnConnected(Bundle bundle)
        {
            this.locationUpdateCount = 0;
            this._requestExpirationHandler = new Handler();
            this._locRequest = LocationRequest.Create();
            this._locRequest.SetPriority(LocationRequest.PriorityHighAccuracy);



            // A 50 ms interval asks for fixes in quick succession, so the three fixes needed can
            // arrive well inside the expiry.
            this._locRequest.SetInterval(50);



            // The request ends after 18000 ms.
            this._locRequest.SetExpirationDuration(18000);


            // The timeout fires 180 ms after the request's own expiry, at 18180 ms, and reports a
            // failure if no visit was recorded.
            this._requestExpirationHandler.PostDelayed(this._expAction, 18180);




            LocationServices.FusedLocationApi.RequestLocationUpdates(this._googleApiClient, this._locRequest, this);

        }

        /// <summary>
        /// Runs on timeout. It closes the progress dialog, and if a visit is still waiting with no
        /// user coordinates, it shows an error, disconnects and resets the attempt.
        /// </summary>
        public void LocationRequestExpired()
        {
            if (this._progressDialog != null && _progressDialog.IsShowing)
            {
                this._progressDialog.Dismiss();
            }
            if (this.visit != null)
            {
                if (!this.visit.UserLAT.HasValue && !this.visit.UserLONG.HasValue)
                {
                    this.ShowAlert("მოხდა შეცდომა ადგილმდებარეობის დაფიქსირებისას");
                    this._googleApiClient.Disconnect();
                    this.locationUpdateCount = 0;
                    this.visit = null;

                    this._requestExpirationHandler.RemoveCallbacks(this._expAction);
                }
            }
        }
        /// <summary>
        /// Treats a client that is still connecting or not connected as a failed attempt.
        /// </summary>
        public void ConnectionTimedOut()
        {
            if (this._googleApiClient.IsConnecting || !this._googleApiClient.IsConnected)
            {
                this.LocationRequestExpired();
            }
        }

        public void OnDisconnected()
        { }

        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        { }

        public void OnConnectionSuspended(int cause)
        { }
        #endregion

        #region Permissions

        public void RequestLocationPermission()
        {
            // Both branches request the same permissions with RequestLocationId; when Android asks
            // for a rationale, a toast is shown first.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.AccessCoarseLocation))
            {
                Toast.MakeText(this, "Location Permission needed. Please allow in App Settings for additional functionality.", ToastLength.Long).Show();
                ActivityCompat.RequestPermissions(this, PermissionsLocation, RequestLocationId);
            }
            else
            {
                ActivityCompat.RequestPermissions(this, PermissionsLocation, RequestLocationId);
            }
        }
        /// <summary>
        /// Only request code 0 is handled. A denial closes the activity. A grant, or a request
        /// interrupted with no results, does nothing, so the user must start the visit again.
        /// </summary>
        public async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            switch (requestCode)
            {
                case RequestLocationId:
                    {
                        // An empty grantResults array means the request was interrupted, not
                        // denied.
                        if (grantResults.Length == 0 || grantResults[0] == Android.Content.PM.Permission.Granted)
                        {
                        }
                        else
                        {
                            Toast.MakeText(this, "Location permission was denied", ToastLength.Short).Show();
                            this.Finish();
                        }
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion
        protected override void OnResume()
        {
            base.OnResume();


            // Runs on every resume, so the prompt reappears after returning from settings while
            // GPS is still off; it cannot be dismissed except by its button.
            if (!this._locManager.IsProviderEnabled(this._locProvider))
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("გთხოვთ გაააქტიუროთ GPS სერვისი");
                builder.SetPositiveButton("დიახ", (senderAlert, args) =>
                {
                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                    this.StartActivity(intent);
                });
                builder.SetCancelable(false);
                this._locAlert = builder.Create();
                this._locAlert.Show();
            }

        }


        /// <summary>
        /// Any menu item, including the up button, only finishes the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            this.Finish();
            return true;
        }
        public override void OnBackPressed()
        {
            this.Finish();
        }
    }
}
