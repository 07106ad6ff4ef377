/*
 * Sets up the app's main screen: on creation it starts Firebase and App Center and shows the menu
 * layout. On Android 6 and later it waits for storage permission before running InitApplication;
 * on older versions it runs InitApplication at once. InitApplication creates the data folders and
 * database under external storage and copies the folder paths into the static App fields. It then
 * connects a media scanner whose connected callback creates and scans a log.txt in each folder and
 * the database file, adds the menu fragment, binds the view model to the action bar title and
 * loads two round-grade config values. A picked XML file returns through OnActivityResult and is
 * copied into App.Directory and imported through the fragment; other results are passed to the
 * fragment.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Java.IO;
using System;
using AndroidNet = Android.Net;
using Android.Support.V4.View;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Support.V4.Widget;
using Firebase;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter;
using Firebase.Crash;
using Ixvatec.Core.Services;
using Ixvatec.Core;
using Microsoft.AppCenter.Crashes;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;
using Android.Gms.Common.Apis;
using Android.Media;
using Path = System.IO.Path;
using File = System.IO.File;
using Directory = System.IO.Directory;
using Environment = Android.OS.Environment;
using Android.Content.PM;
using Android.Animation;
using Android.Text;

namespace Ixvatec
{
    /// <summary>
    /// Declared as the launcher entry; SingleTask keeps a single instance, so a relaunch brings the
    /// existing one back through OnResume instead of creating another.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, MainLauncher = true)]
    public class MainActivity : Activity, MediaScannerConnection.IMediaScannerConnectionClient, MediaScannerConnection.IOnScanCompletedListener
    {

        /// <summary>
        /// Kept alongside the matching static App fields, which CreateDBFolders fills from these.
        /// </summary>
        private string ExportFileDirectory { get; set; }
        private string ImportFileDirectory { get; set; }
        private string WaybillFileDirectory { get; set; }

        /// <summary>
        /// Created in InitApplication, so it stays null until storage permission has been granted.
        /// </summary>
        public MenusFragment fragment { get; set; }

        private MainScreenViewModel ViewModel { get; set; }

        /// <summary>
        /// From Android 6 (M) storage access is a runtime permission, so setup waits on the grant;
        /// earlier versions grant it at install, so setup runs at once.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            FirebaseApp.InitializeApp(this);

            AppCenter.Start("<appcenter-app-secret>",
                  typeof(Analytics), typeof(Crashes));

            SetContentView(Resource.Layout.MenuActivityLayout);
            ActionBar.SetIcon(new ColorDrawable(Color.Transparent));

            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                RequestStoragePermission();
            }
            else
            {
                this.InitApplication();
            }
        }

        readonly string[] PermissionsStorage = {
                                  Android.Manifest.Permission.ReadExternalStorage,
                                  Android.Manifest.Permission.WriteExternalStorage
        };

        /// <summary>
        /// Setup runs right away when write access is already held; otherwise the answer arrives in
        /// OnRequestPermissionsResult under RequestReadWritePermission. The retry button of the
        /// denial dialog calls this again.
        /// </summary>
        public void RequestStoragePermission()
        {
            if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
            {
                InitApplication();
            }
            else
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.WriteExternalStorage))
                {
                    ActivityCompat.RequestPermissions(this, PermissionsStorage, RequestReadWritePermission);
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, PermissionsStorage, RequestReadWritePermission);
                }
            }
        }

        public static int STORAGE_Permission_REQUEST_CODE = 1;

        const int RequestReadWritePermission = 0;

        /// <summary>
        /// Request code for the file picker result handled in OnActivityResult; results with any
        /// other code are passed to the fragment.
        /// </summary>
        const int READ_REQUEST_CODE = 42;

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            switch (requestCode)
            {

                case RequestReadWritePermission:
                    // Only the first result is checked; read and write storage are requested
                    // together, so they are taken to be granted or denied together. An
                    // interrupted request brings no results and counts as denied.
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    {
                        InitApplication();
                    }
                    else
                    {
                        // The dialog offers two ways out: close the activity, or ask again through
                        // RequestStoragePermission, which can lead back here.
                        new Android.App.AlertDialog.Builder(this)
                            .SetTitle("წაკითხვა/ჩაწერის უფლება უარყოფილია")
                            .SetMessage("ამ უფლების შეზღუდვით თქვენ ვერ შეძლებთ აპლიკაციით სარგებლობას")
                            .SetNegativeButton("აპლიკაციის დახურვა", (sender, e) =>
                            {
                                this.Finish();
                            })
                            .SetPositiveButton("თავიდან ვცადოთ", (sender, e) =>
                            {
                                this.RequestStoragePermission();
                            })
                            .Show();

                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Set only between InitMediaScanner and DisposeScanner; ScanFolders uses null to tell
        /// whether a connection must be made first.
        /// </summary>
        MediaScannerConnection _mediaScanner;

        #region media scanner connection
        /// <summary>
        /// The activity is both the connection client and the scan listener, so
        /// OnMediaScannerConnected runs once the connection is up. A failure is shown as an alert
        /// with the exception text, posted to the UI thread.
        /// </summary>
        void InitMediaScanner()
        {
            try
            {
                _mediaScanner = new MediaScannerConnection(this, this);
                if (!_mediaScanner.IsConnected)
                    _mediaScanner.Connect();
            }
            catch (System.Exception ex)
            {
                RunOnUiThread(() =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(ex.ToString());
                    alert.SetNeutralButton("OK", (senderAlert, args) =>
                    {
                    });
                    alert.Show();
                });
            }
        }

        /// <summary>
        /// Scanning is started from this callback; errors are logged rather than rethrown.
        /// </summary>
        public void OnMediaScannerConnected()
        {
            try
            {
                ScanFolders();
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("Oris OnMediaScannerConnected", ex.ToString());
            }
        }
        /// <summary>
        /// Needs CreateDBFolders to have run, since it reads the folder paths from App. The export,
        /// import and waybill folders, plus the secondary export folder when one is set, each get
        /// an empty log.txt if they have none, and that file is scanned; the database file is
        /// scanned too. A null MIME type lets the scanner infer it from the extension. The
        /// connection is dropped at the end, so a later scan needs a new one.
        /// </summary>
        private void ScanFolders()
        {
            if (_mediaScanner != null)
            {
                if (!File.Exists(Path.Combine(App.ExportFileDirectory, "log.txt")))
                {
                    // File.Create returns an open stream, closed at once as only the file is needed.
                    File.Create(Path.Combine(App.ExportFileDirectory, "log.txt")).Dispose();
                }
                _mediaScanner.ScanFile(Path.Combine(App.ExportFileDirectory, "log.txt"), null);

                if (!File.Exists(Path.Combine(App.ImportFileDirectory, "log.txt")))
                {
                    File.Create(Path.Combine(App.ImportFileDirectory, "log.txt")).Dispose();
                }
                _mediaScanner.ScanFile(Path.Combine(App.ImportFileDirectory, "log.txt"), null);

                if (!File.Exists(Path.Combine(App.WaybillFileDirectory, "log.txt")))
                {
                    File.Create(Path.Combine(App.WaybillFileDirectory, "log.txt")).Dispose();
                }

                _mediaScanner.ScanFile(Path.Combine(App.WaybillFileDirectory, "log.txt"), null);

                if (!App.SecondaryExportFileDirectory.IsNull())
                {
                    if (!File.Exists(Path.Combine(App.SecondaryExportFileDirectory, "log.txt")))
                    {
                        File.Create(Path.Combine(App.SecondaryExportFileDirectory, "log.txt")).Dispose();
                    }
                    _mediaScanner.ScanFile(Path.Combine(App.SecondaryExportFileDirectory, "log.txt"), null);
                }

                _mediaScanner.ScanFile(Path.Combine(App.Directory, "IxvatecDb.db3"), null);

                DisposeScanner();
            }
            else
            {
                // With no connection, one is made and the method calls itself again to scan
                // through it.
                InitMediaScanner();
                ScanFolders();
            }
        }

        /// <summary>
        /// Nothing is done per file when a scan completes.
        /// </summary>
        public void OnScanCompleted(string path, AndroidNet.Uri uri)
        {
        }
        /// <summary>
        /// Disconnects, releases and clears the field, so a second call does nothing.
        /// </summary>
        void DisposeScanner()
        {
            if (_mediaScanner != null)
            {
                _mediaScanner.Disconnect();
                _mediaScanner.Dispose();
                _mediaScanner = null;
            }
        }

        #endregion

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// The title follows the distributor after an import done in XMLActivity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // ViewModel is null until InitApplication has run, so before permission is granted
            // nothing is refreshed.
            ViewModel?.PopulateDistributorName();
        }

        /// <summary>
        /// The whole title is passed as a formatted char sequence through TitleFormatted.
        /// </summary>
        private void SetActionBarTitle(string title)
        {
            SpannableString ss = new SpannableString(title);
            this.ActionBar.TitleFormatted = ss.SubSequenceFormatted(0, ss.Length());
        }

        /// <summary>
        /// A successful pick under READ_REQUEST_CODE is copied into a timestamped file in
        /// App.Directory and imported from there. The name fields are not zero-padded: day 5, month
        /// 3 at 9:07:03 gives To_Distr_5_3_&lt;year&gt;_9_7_3.XML.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {

            if (requestCode == READ_REQUEST_CODE)
            {
                if (data != null && resultCode == Result.Ok)
                {
                    AndroidNet.Uri uri = data.Data;

                    //start progress bar
                    fragment.ProgressBar.Visibility = ViewStates.Visible;

                    var now = DateTime.Now;
                    var fileName = $"To_Distr_{now.Day}_{now.Month}_{now.Year}_{now.Hour}_{now.Minute}_{now.Second}.XML";
                    fragment.importFilePath = Path.Combine(App.Directory, fileName);
                    System.IO.File.WriteAllText(fragment.importFilePath, fragment.ReadTextFromURI(uri));
                    fragment.ImportViewModel.ImportXml(fragment.importFilePath, false);
                }
            }
            else
            {
                fragment.OnActivityResult(requestCode, resultCode, data);
            }
        }

        #region methods for initial purposes
        /// <summary>
        /// Order matters: the folders, the database and the App paths must be in place before the
        /// media scanner's connected callback reads them.
        /// </summary>
        private void InitApplication()
        {
            Injection.Firebase = new FirebaseCrashHandler();
            CreateDBFolders();
            InitMediaScanner();
            fragment = new MenusFragment();
            CreateFragment(fragment);
            InitViewModel();
            SetupGradeConfigValues();
        }

        /// <summary>
        /// The base folder is ORIS at the root of external storage, and the database is set up
        /// there before config values are read through the config service. Export and waybill
        /// folders are fixed subfolders. The import folder comes from the ImportFilePath setting,
        /// with input under the base folder given to ReplaceIfNull as the replacement. Configured
        /// import and secondary export folders are not created when IsDriveFolder reports true, and
        /// the secondary path is stored on App whatever its value.
        /// </summary>
        private void CreateDBFolders()
        {
            App.Directory = Path.Combine(Environment.ExternalStorageDirectory.ToString(), "ORIS");
            if (!Directory.Exists(App.Directory))
            {
                Directory.CreateDirectory(App.Directory);
            }

            IxvatecDatabase.DirectoryPath = App.Directory;
            Injection.Database = new IxvatecDatabase(IxvatecDatabase.DatabaseFilePath);

            IConfigService configService = Injection.GetConfigService();
            ConfigModel importFilePathConfig = configService.Get("ImportFilePath");
            ConfigModel secondaryExportFilePathConfig = configService.Get("SecondaryExportFilePath");

            ExportFileDirectory = Path.Combine(App.Directory, "output");
            if (!Directory.Exists(ExportFileDirectory))
            {
                Directory.CreateDirectory(ExportFileDirectory);
            }
            App.ExportFileDirectory = ExportFileDirectory;

            if (!secondaryExportFilePathConfig.Value.IsNull() && (!Directory.Exists(secondaryExportFilePathConfig.Value)) && !secondaryExportFilePathConfig.Value.IsDriveFolder())
            {
                Directory.CreateDirectory(secondaryExportFilePathConfig.Value);
            }
            App.SecondaryExportFileDirectory = secondaryExportFilePathConfig.Value;

            ImportFileDirectory = importFilePathConfig.Value.ReplaceIfNull(Path.Combine(App.Directory, "input"));
            if (!Directory.Exists(ImportFileDirectory) && !ImportFileDirectory.IsDriveFolder())
            {
                Directory.CreateDirectory(ImportFileDirectory);
            }
            App.ImportFileDirectory = ImportFileDirectory;

            WaybillFileDirectory = Path.Combine(App.Directory, "waybill");
            if (!Directory.Exists(WaybillFileDirectory))
            {
                Directory.CreateDirectory(WaybillFileDirectory);
            }
            App.WaybillFileDirectory = WaybillFileDirectory;
        }

        /// <summary>
        /// Static, so it uses no activity state; it copies the two int config entries into the
        /// static ConfigValues and runs last in InitApplication.
        /// </summary>
        private static void SetupGradeConfigValues()
        {
            var configAdapter = ConfigAdapter.GetConfigAdapter();
            var config = configAdapter.Config;

            int amountRoundGrade = config["AmountRoundGrade"];
            int priceRoundGrade = config["PriceRoundGrade"];

            ConfigValues.AmountRoundGrade = amountRoundGrade;
            ConfigValues.PriceRoundGrade = priceRoundGrade;
        }

        /// <summary>
        /// The handler is attached before the first PopulateDistributorName call so that the
        /// initial result sets the title; a blank or missing name falls back to a fixed default
        /// title. OnResume triggers the same handler again.
        /// </summary>
        private void InitViewModel()
        {
            ViewModel = new MainScreenViewModel();
            ViewModel.DistributorNamePopulated += (object sender, string distributorName) =>
            {
                if (!string.IsNullOrWhiteSpace(distributorName))
                {
                    SetActionBarTitle(distributorName);
                }
                else
                {
                    SetActionBarTitle("ორის დისტრიბუცია");
                }
            };
            ViewModel.PopulateDistributorName();
        }

        /// <summary>
        /// The fragment is added to FragmentContainer only when the new transaction holds no
        /// operations yet.
        /// </summary>
        private void CreateFragment(Android.App.Fragment fragment)
        {
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            if (transaction.IsEmpty)
            {
                transaction.Add(Resource.Id.FragmentContainer, fragment);
                transaction.Commit();
            }
        }
        #endregion
    }
}
