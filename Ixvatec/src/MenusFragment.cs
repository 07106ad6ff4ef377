/*
 * Runs the main menu screen. It opens the other screens, and it turns the data-list buttons on or
 * off depending on whether imported data exists. Export and XML import go through two view models
 * that share one import/export service, and their results come back through events. After an
 * export, the new file and any log files are handed to a media scanner connection. That connection
 * opens when the view is created, closes after each scan and reopens for the next export.
 * `ExportClicked` sets `_exportFileName` and `exportFilePath`, and the export handler and scanner
 * code later read them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android;
using Android.Runtime;
using Android.App;

using Ixvatec.Core;
using Android.Media;
using System.Net.Http;
using Android.Net;
using Java.IO;
using Android.Util;

namespace Ixvatec
{
    public class MenusFragment : Android.App.Fragment, MediaScannerConnection.IMediaScannerConnectionClient, MediaScannerConnection.IOnScanCompletedListener
    {
        /// <summary>
        /// Becomes null after `DisposeScanner`, and `ScanFolders` then creates a new connection.
        /// </summary>
        MediaScannerConnection _mediaScanner;
        /// <summary>
        /// Stays null until the first export, so `OnMediaScannerConnected` scans nothing on the
        /// connection opened at view creation.
        /// </summary>
        string _exportFileName;
        private const int READ_REQUEST_CODE = 42;
        /// <summary>
        /// `HandleImported` passes this to `ImportXml` when the user answers yes to an import
        /// question.
        /// </summary>
        public string importFilePath { get; set; }
        /// <summary>
        /// Full path of the latest export under `App.ExportFileDirectory`, given to `XMLActivity`
        /// as "exportPath".
        /// </summary>
        public string exportFilePath { get; set; }
        private Android.Gms.Common.Apis.GoogleApiClient _googleApiClient;
        private const string TAG = "DorvotroGDrive";
        private const int REQUEST_CODE_RESOLUTION = 3;
        private const int REQUEST_CODE_OPENER = 2;



        private Button _btnSettings;
        private Button _btnInvoices;
        private Button _btnOrders;
        private Button _btnRMAs;
        private Button _btnPayments;
        private Button _btnBalances;
        private Button _btnClients;
        private Button _btnImport;
        private Button _btnExport;
        private Button _btnVisits;

        private Ixvatec.Core.IImportExportService _importExportService;

        public ExportViewModel ExportViewModel { get; set; }
        public ImportViewModel ImportViewModel { get; set; }
        public ProgressBar ProgressBar { get; set; }
        private MenuViewModel ViewModel;
        /// <summary>
        /// Starts as null, which equals neither true nor false, so the first `UpdateDataButtons`
        /// call always applies a state and attaches or detaches handlers.
        /// </summary>
        private bool? _dataButtonsEnabled;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The same service instance backs both view models and the checks in `ImportClicked`.
            _importExportService = Injection.GetImportExportService();
            var view = inflater.Inflate(Resource.Layout.menu, container, false);

            ProgressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            // Stays hidden until an export or a retried import starts; the result handlers hide it
            // again with Gone.
            ProgressBar.Visibility = ViewStates.Invisible;
            ExportViewModel = new ExportViewModel(_importExportService);
            // The handlers wrap their UI changes in `RunOnUiThread`, so these events may be raised
            // off the UI thread.
            ExportViewModel.Exported += HandleExported;

            ImportViewModel = new ImportViewModel(_importExportService);
            ImportViewModel.Imported += HandleImported;

            _btnSettings = view.FindViewById<Button>(Resource.Id.btnSettings);
            _btnSettings.Click += SettingsClicked;
            //init Media Scanner
            InitMediaScanner();

            _btnInvoices = view.FindViewById<Button>(Resource.Id.btnInvoices);
            _btnOrders = view.FindViewById<Button>(Resource.Id.btnOrders);
            _btnRMAs = view.FindViewById<Button>(Resource.Id.btnRMAs);
            _btnPayments = view.FindViewById<Button>(Resource.Id.btnPayments);
            _btnBalances = view.FindViewById<Button>(Resource.Id.btnBalances);
            _btnClients = view.FindViewById<Button>(Resource.Id.btnClients);
            _btnVisits = view.FindViewById<Button>(Resource.Id.btnVisits);

            _btnImport = view.FindViewById<Button>(Resource.Id.btnImport);
            _btnImport.Click += ImportClicked;

            _btnExport = view.FindViewById<Button>(Resource.Id.btnExport);
            _btnExport.Click += ExportClicked;

            // Must be created before `UpdateDataButtons`, which asks it whether data is imported.
            ViewModel = new MenuViewModel();

            // Needs every data button looked up first, since it sets `Enabled` and `Click` on each
            // one.
            UpdateDataButtons();
            TextView txtVersion = view.FindViewById<TextView>(Resource.Id.version);
            ShowVersion(txtVersion);

            return view;
        }

        /// <summary>
        /// An import done in XMLActivity changes the data, so the buttons follow it on return.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            UpdateDataButtons();
        }


        /// <summary>
        /// Hides the progress bar, then branches on the export result. On success it indexes the
        /// files and either opens `XMLActivity` or shows a toast. On failure it shows an error
        /// dialog.
        /// </summary>
        private void HandleExported(object sender, ExportResultModel e)
        {
            Activity.RunOnUiThread(() =>
            {
                ProgressBar.Visibility = ViewStates.Gone;
            });
            if (e.Exported)
            {
                // An exception from scanning or from starting the activity is only written to the
                // debug log; the user gets no message.
                try
                {
                    // Relies on `_exportFileName` from `ExportClicked` to find the new file.
                    ScanFolders();
                    // When the secondary export directory counts as a Drive folder, `XMLActivity`
                    // receives the local export path; otherwise the user only sees a short success
                    // toast.
                    if (App.SecondaryExportFileDirectory.IsDriveFolder())
                    {
                        Intent intent = new Intent(Activity.BaseContext, typeof(XMLActivity));
                        intent.PutExtra("exportPath", exportFilePath);
                        StartActivity(intent);
                    }
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(this.Activity, "ფაილი წარმატებით გაექსპორტდა", ToastLength.Short).Show();
                        });
                    }
                }
                catch (Exception exp)
                {
                    Log.Debug("Dorvotro Mediascanner Message:", exp.Message);
                }

            }
            else
            {
                // A failed export with an empty `ErrorMessage` shows nothing at all.
                if (!string.IsNullOrEmpty(e.ErrorMessage))
                {
                    AlertDialog.Builder errorAlert = new AlertDialog.Builder(Activity);
                    errorAlert.SetTitle("შეცდომა");
                    errorAlert.SetMessage(e.ErrorMessage);
                    errorAlert.SetNeutralButton("გასაგებია", (alert, args) =>
                    {
                    });
                    Activity.RunOnUiThread(() =>
                    {
                        errorAlert.Show();
                    });
                }
            }
        }

        /// <summary>
        /// On success, refreshes the data buttons. On failure, it shows the error message if there
        /// is one. If not, and `Question1` is set, it asks one or two yes/no questions before
        /// importing the same file again.
        /// </summary>
        private void HandleImported(object sender, ImportResultModel e)
        {
            Activity.RunOnUiThread(() =>
            {
                ProgressBar.Visibility = ViewStates.Gone;
            });
            if (e.Imported)
            {
                UpdateDataButtons();
            }
            else
            {
                if (!string.IsNullOrEmpty(e.ErrorMessage))
                {
                    AlertDialog.Builder errorAlert = new AlertDialog.Builder(Activity);
                    errorAlert.SetTitle("შეცდომა");
                    errorAlert.SetMessage(e.ErrorMessage);
                    errorAlert.SetNeutralButton("გასაგებია", (alert, args) =>
                    {
                    });
                    Activity.RunOnUiThread(() =>
                    {
                        errorAlert.Show();
                    });
                }
                else if (!string.IsNullOrEmpty(e.Question1))
                {
                    // Only "yes" continues. If `Question2` is null or whitespace, the import
                    // reruns at once; otherwise a second dialog must also be confirmed. Any "no"
                    // ends the import with no further action.
                    AlertDialog.Builder questionAlert = new AlertDialog.Builder(Activity);
                    questionAlert.SetMessage(e.Question1);
                    questionAlert.SetPositiveButton("დიახ", (alert, args) =>
                    {
                        // `Question1` is tested with `IsNullOrEmpty` but this with
                        // `IsNullOrWhiteSpace`, so a whitespace-only second question skips the
                        // second dialog.
                        if (!string.IsNullOrWhiteSpace(e.Question2))
                        {
                            AlertDialog.Builder questionAlert2 = new AlertDialog.Builder(Activity);
                            questionAlert2.SetMessage(e.Question2);
                            questionAlert2.SetPositiveButton("დიახ", (alert2, args2) =>
                            {
                                Activity.RunOnUiThread(() =>
                                {
                                    ProgressBar.Visibility = ViewStates.Visible;
                                });
                                // Imports the same file again with the second argument true; its
                                // result comes back through `HandleImported`, which can ask again.
                                ImportViewModel.ImportXml(importFilePath, true);
                            });
                            questionAlert2.SetNegativeButton("არა", (alert2, args2) =>
                            {
                            });
                            questionAlert2.Show();
                        }
                        else
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                ProgressBar.Visibility = ViewStates.Visible;
                            });
                            ImportViewModel.ImportXml(importFilePath, true);
                        }
                    });
                    questionAlert.SetNegativeButton("არა", (alert, args) =>
                    {
                    });
                    Activity.RunOnUiThread(() =>
                    {
                        questionAlert.Show();
                    });

                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then checks the secondary export directory setting, builds a
        /// timestamped file name and starts the export. The result arrives later in
        /// `HandleExported`.
        /// </summary>
        private async void ExportClicked(object sender, EventArgs e)
        {
            AlertDialog.Builder confirm = new AlertDialog.Builder(Activity);
            confirm.SetMessage("ნამდვილად გსურთ მონაცემების ექსპორტი?");
            confirm.SetNegativeButton("არა", (alert, args) =>
            {

            });
            confirm.SetPositiveButton("დიახ", (alert, args) =>
            {
                // Only the secondary directory is checked here, yet the file itself is written
                // under `App.ExportFileDirectory`.
                if (App.SecondaryExportFileDirectory.IsNull())
                {
                    AlertDialog.Builder errorAlert = new AlertDialog.Builder(Activity);
                    errorAlert.SetTitle("შეცდომა");
                    errorAlert.SetMessage("ექსპორტი შეუძლებელია, პარამეტრებში ექსპორტის საქაღალდის მისამართი ცარიელია.");
                    errorAlert.SetNeutralButton("გასაგებია", (a, ar) =>
                    {
                    });
                    Activity.RunOnUiThread(() =>
                    {
                        errorAlert.Show();
                    });
                }
                else
                {
                    // Set directly because dialog button callbacks run on the UI thread;
                    // `HandleExported` hides it again.
                    ProgressBar.Visibility = ViewStates.Visible;

                    DateTime now = DateTime.Now;
                    // Fields are not zero-padded: hour 9, minute 5 and second 3 end the name with
                    // "_9_5_3.XML". Two exports within the same second get the same name.
                    _exportFileName = string.Format("From_Distr_{0}_{1}_{2}_{3}_{4}_{5}_{6}.XML",
                                ExportViewModel.TMP_DistributorsId, now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second);
                    string newFilePath = Path.Combine(App.ExportFileDirectory, _exportFileName);
                    // Stored so that `HandleExported` can pass it on to `XMLActivity`.
                    exportFilePath = newFilePath;
                    ExportViewModel.ExportXml(newFilePath, false);
                }
            });
            confirm.Show();
        }

        /// <summary>
        /// Checks run in order. Data still waiting for export blocks import first. Next, an import
        /// path that `PathExists` rejects blocks it. Only then does `XMLActivity` open, with
        /// "importDrive" set to true when the import directory counts as a Drive folder.
        /// </summary>
        private void ImportClicked(object sender, EventArgs e)
        {
            if (_importExportService.DataExistsForExport())
            {
                AlertDialog.Builder errorAlert = new AlertDialog.Builder(Activity);
                errorAlert.SetTitle("შეცდომა");
                errorAlert.SetMessage("იმპორტი შეუძლებელია, ჯერ უნდა მოხდეს ბაზაში არსებული მონაცემების ექსპორტი.");
                errorAlert.SetNeutralButton("გასაგებია", (alert, args) =>
                {

                });
                Activity.RunOnUiThread(() =>
                {
                    errorAlert.Show();
                });
            }
            else if (!_importExportService.PathExists())
            {
                AlertDialog.Builder errorAlert = new AlertDialog.Builder(Activity);
                errorAlert.SetTitle("შეცდომა");
                errorAlert.SetMessage("იმპორტი შეუძლებელია, პარამეტრებში იმპორტის საქაღალდის მისამართი ცარიელია.");
                errorAlert.SetNeutralButton("გასაგებია", (alert, args) =>
                {

                });
                Activity.RunOnUiThread(() =>
                {
                    errorAlert.Show();
                });
            }
            else
            {
                if (App.ImportFileDirectory.IsDriveFolder())
                {
                    try
                    {
                        Intent intent = new Intent(Activity.BaseContext, typeof(XMLActivity));
                        intent.PutExtra("importDrive", true);
                        StartActivity(intent);
                    }
                    catch (Exception exv)
                    {
                        // The dialog shows the full exception text, including its stack trace.
                        AlertDialog.Builder errAlert = new AlertDialog.Builder(Activity);
                        errAlert.SetMessage(exv.ToString());
                        errAlert.SetNegativeButton("გასაგებია", (ss, dd) =>
                        {

                        });
                        errAlert.Show();
                    }

                }
                else
                {
                    Intent intent = new Intent(Activity.BaseContext, typeof(XMLActivity));
                    StartActivity(intent);
                }

            }
        }

        private void SettingsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(SettingsActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// The six list handlers here and `VisitsClicked` below are attached only while
        /// `UpdateDataButtons` sees imported data, so disabled buttons have no handler.
        /// </summary>
        private void InvoicesClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(InvoiceListActivity));
            StartActivity(intent);
        }

        private void OrdersClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(OrderListActivity));
            StartActivity(intent);
        }

        private void RMAsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(RMAListActivity));
            StartActivity(intent);
        }


        private void PaymentsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(PaymentListActivity));
            StartActivity(intent);
        }


        private void BalancesClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(QuantityOnHandListActivity));
            StartActivity(intent);
        }


        private void ClientsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(this.Activity.BaseContext, typeof(ClientListActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Switches seven data buttons together: each one gets `Enabled` and its `Click` handler
        /// when data is imported, and loses both when it is not. Settings, import and export stay
        /// wired no matter what.
        /// </summary>
        private void UpdateDataButtons()
        {
            bool dataExists = ViewModel.DataIsImported();
            // Handlers change only with the state, so a repeated check never attaches them twice.
            if (dataExists == _dataButtonsEnabled) return;
            _dataButtonsEnabled = dataExists;
            if (dataExists)
            {
                _btnInvoices.Enabled = true;
                _btnInvoices.Click += InvoicesClicked;

                _btnOrders.Enabled = true;
                _btnOrders.Click += OrdersClicked;

                _btnRMAs.Enabled = true;
                _btnRMAs.Click += RMAsClicked;

                _btnPayments.Enabled = true;
                _btnPayments.Click += PaymentsClicked;

                _btnBalances.Enabled = true;
                _btnBalances.Click += BalancesClicked;

                _btnClients.Enabled = true;
                _btnClients.Click += ClientsClicked;

                _btnVisits.Enabled = true;
                _btnVisits.Click += VisitsClicked;
            }
            else
            {
                _btnInvoices.Enabled = false;
                _btnInvoices.Click -= InvoicesClicked;

                _btnOrders.Enabled = false;
                _btnOrders.Click -= OrdersClicked;

                _btnRMAs.Enabled = false;
                _btnRMAs.Click -= RMAsClicked;

                _btnPayments.Enabled = false;
                _btnPayments.Click -= PaymentsClicked;

                _btnBalances.Enabled = false;
                _btnBalances.Click -= BalancesClicked;

                _btnClients.Enabled = false;
                _btnClients.Click -= ClientsClicked;

                _btnVisits.Enabled = false;
                _btnVisits.Click -= VisitsClicked;

            }

        }

        /// <summary>
        /// Unlike the other list handlers, this one builds its intent from the fragment's
        /// `Activity` rather than from its `BaseContext`.
        /// </summary>
        public void VisitsClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(VisitsActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Shows the version name and version code joined by a dot; for example, name "1.2" with
        /// code 15 gives "1.2.15" after the label. If the fragment has no activity, the label keeps
        /// its layout text.
        /// </summary>
        private void ShowVersion(TextView txtVersion)
        {
            Context context = this.Activity;
            if (context != null)
            {
                Android.Content.PM.PackageInfo pinfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                if (pinfo != null)
                {
                    txtVersion.Text = string.Format("ვერსია: {0}.{1}", pinfo.VersionName, pinfo.VersionCode);
                }
            }
        }

        /// <summary>
        /// Reads the whole document as text; ReadLine strips line terminators, so each line gets a
        /// newline back.
        /// </summary>
        public string ReadTextFromURI(Android.Net.Uri uri)
        {
            // Output always ends with a newline when there is at least one line, so "a\nb" becomes
            // "a\nb\n"; an empty document returns an empty string.
            var stream = Activity.ContentResolver.OpenInputStream(uri);
            var reader = new BufferedReader(
                new InputStreamReader(stream));
            StringBuilder str_builder = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                str_builder.Append(line).Append('\n');
            }
            reader.Close();
            stream.Close();
            return str_builder.ToString();
        }

        #region - Media Scanner -
        /// <summary>
        /// `Connect` returns before the connection is ready. The scan waits for
        /// `OnMediaScannerConnected`, and a construction or connect error is only logged.
        /// </summary>
        private void InitMediaScanner()
        {
            try
            {
                _mediaScanner = new MediaScannerConnection(Activity, this);
                if (!_mediaScanner.IsConnected)
                {
                    _mediaScanner.Connect();
                }
            }
            catch (Exception exp)
            {
                Log.Debug("Dorvotro Mediascanner Message:", exp.Message);
            }
        }

        /// <summary>
        /// When the connection is ready, it scans the export file and each of four log files that
        /// exists, then closes the connection. If there is no connection, it opens one and the scan
        /// waits for the connect callback. If a connection exists but is not ready yet, nothing
        /// happens here.
        /// </summary>
        private void ScanFolders()
        {
            if (_mediaScanner != null)
            {
                if (_mediaScanner.IsConnected)
                {
                    // A null MIME type lets the scanner infer the type from the file extension.
                    _mediaScanner.ScanFile(Path.Combine(App.ExportFileDirectory, _exportFileName), null);

                    // The export log sits beside the export files, while the other three logs live
                    // in `App.Directory`.
                    var exportServiceLog = Path.Combine(App.ExportFileDirectory, "ExportService_log.txt");
                    var invoiceServiceLog = Path.Combine(App.Directory, "InvoiceOperation_log.txt");
                    var orderServiceLog = Path.Combine(App.Directory, "OrderService_log.txt");
                    var rmaServiceLog = Path.Combine(App.Directory, "RMAService_log.txt");

                    if (System.IO.File.Exists(exportServiceLog))
                    {
                        _mediaScanner.ScanFile(exportServiceLog, null);
                    }

                    if (System.IO.File.Exists(invoiceServiceLog))
                    {
                        _mediaScanner.ScanFile(invoiceServiceLog, null);
                    }

                    if (System.IO.File.Exists(orderServiceLog))
                    {
                        _mediaScanner.ScanFile(orderServiceLog, null);
                    }

                    if (System.IO.File.Exists(rmaServiceLog))
                    {
                        _mediaScanner.ScanFile(rmaServiceLog, null);
                    }

                    // Closing here means the next export goes through the reconnect path in the
                    // else branch.
                    DisposeScanner();
                }
            }
            else
            {
                // The scan runs once connected, in OnMediaScannerConnected.
                InitMediaScanner();
            }
        }

        /// <summary>
        /// Android calls this once the connection is ready, so this is where a scan deferred by
        /// `ScanFolders` runs.
        /// </summary>
        public void OnMediaScannerConnected()
        {
            // After an earlier export the scanner reconnects for this one; its scan runs now.
            if (_exportFileName != null) ScanFolders();
        }

        public void OnScanCompleted(string path, Android.Net.Uri uri)
        {

        }

        /// <summary>
        /// Setting the field to null after disposal is what makes `ScanFolders` create a new
        /// connection next time.
        /// </summary>
        private void DisposeScanner()
        {
            if (_mediaScanner != null)
            {
                _mediaScanner.Disconnect();
                _mediaScanner.Dispose();
                _mediaScanner = null;
            }
        }
        #endregion
    }
}
