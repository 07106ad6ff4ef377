/*
 * Runs one of three data file moves, chosen by the starting intent: uploading a finished export,
 * importing a file picked on Google Drive, or importing a file picked from the local import
 * folder. Both import paths end in Import, which records the path and hands it to the import view
 * model. HandleImported then finishes on success, shows the error, or asks the view model's
 * questions and runs Import again with force set. _importDrive decides whether a refusal or an
 * error closes the screen, since a Drive import has no file list to go back to. Uploads and
 * downloads run on a worker thread through Task.Run and report problems in alerts that finish the
 * activity.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;
using Ixvatec.Helpers;

namespace Ixvatec
{
    /// <summary>
    /// Moves the data file. No extras: the import folder's XML files, one picked is imported.
    /// "importDrive": a file picked on the Google Drive folder is downloaded and imported.
    /// "exportPath": the written export is uploaded to the Google Drive export folder.
    /// </summary>
    [Activity(Label = "იმპორტი", ParentActivity = typeof(MainActivity))]
    public class XMLActivity : Activities.MediaScannerActivity
    {
        /// <summary>
        /// Request code for the Drive picker; OnActivityResult ignores results with any other code.
        /// </summary>
        const int SelectDriveFileRequestCode = 1;

        private ProgressBar _progressBar;
        private ListView _fileList;
        private FileListAdapter _adapter;
        private ImportViewModel _importViewModel;
        /// <summary>
        /// Kept so that a forced re-import after the questions uses the same file.
        /// </summary>
        private string _importFilePath;
        private bool _importDrive;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.XMLActivityLayout);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.Title = "იმპორტი";
            _progressBar = FindViewById<ProgressBar>(Resource.Id.xmlProgressBar);
            _fileList = FindViewById<ListView>(Resource.Id.xmlFileList);
            _importViewModel = new ImportViewModel(Injection.GetImportExportService());
            _importViewModel.Imported += HandleImported;

            _importDrive = Intent.GetBooleanExtra("importDrive", false);
            var exportPath = Intent.GetStringExtra("exportPath");
            // exportPath wins over importDrive when both are given.
            if (exportPath != null)
            {
                ActionBar.Title = "ექსპორტი";
                Upload(exportPath);
            }
            else if (_importDrive)
            {
                var intent = new Intent(this, typeof(Activities.SelectDriveFolderActivity));
                // The picker is asked to select files, not a folder, and its result is read from
                // the fileId extra.
                intent.PutExtra("shouldSelectFiles", true);
                StartActivityForResult(intent, SelectDriveFileRequestCode);
            }
            else
            {
                ListImportFiles();
            }
        }

        /// <summary>
        /// The import folder's XML files, the newest first; a tap asks before importing.
        /// </summary>
        private void ListImportFiles()
        {
            var folder = new DirectoryInfo(App.ImportFileDirectory);
            FindViewById<TextView>(Resource.Id.txtXmlFolder).Text = folder.FullName;
            _fileList.EmptyView = FindViewById(Resource.Id.xmlEmptyList);
            // A missing folder gives an empty list and the empty view instead of an exception. The
            // extension test ignores case, so .XML files are listed too.
            var files = folder.Exists ? folder.GetFiles().Where(f => f.Extension.Equals(".xml", StringComparison.OrdinalIgnoreCase)).OrderByDescending(f => f.LastWriteTime).ToArray() : new FileInfo[0];
            _adapter = new FileListAdapter(this, files);
            _fileList.Adapter = _adapter;
            _fileList.ItemClick += (s, e) =>
            {
                var path = _adapter.GetItem(e.Position).FullName;
                // The first import runs without force; force is set only after the questions from
                // HandleImported are answered yes.
                Ask("ნამდვილად გსურთ ფაილის იმპორტი?\n" + Path.GetFileName(path), () => Import(path, false));
            };
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // data can be null, for example when the picker is left with back, and fileId is then
            // null as well.
            var fileId = data?.GetStringExtra("fileId");
            if (requestCode != SelectDriveFileRequestCode)
                return;
            // Anything other than an Ok result with a file id closes the screen, because a Drive
            // import has nothing else to show.
            if (resultCode != Result.Ok || fileId.IsNull())
                Finish();
            else
                Download(fileId);
        }

        /// <summary>
        /// The Drive file is kept in the app folder under a timestamped name, then imported.
        /// </summary>
        private async void Download(string fileId)
        {
            _progressBar.Visibility = ViewStates.Visible;
            try
            {
                // The download runs on a worker thread; after the await, the file writing and the
                // import continue on the calling UI context.
                var contents = await Task.Run(() => DriveServiceHelper.DownloadFile(fileId));
                if (contents == null)
                    throw new IOException("ფაილის ჩამოტვირთვა ვერ მოხერხდა.");
                var now = DateTime.Now;
                // The date and time parts are not zero-padded, so a single-digit day, hour or
                // minute gives a one-digit field.
                var path = Path.Combine(App.Directory, $"To_Distr_{now.Day}_{now.Month}_{now.Year}_{now.Hour}_{now.Minute}_{now.Second}.XML");
                File.WriteAllBytes(path, contents);
                ScanFile(path);
                // Import leaves the progress bar visible; HandleImported hides it once the view
                // model reports back.
                Import(path, false);
            }
            catch (Exception ex)
            {
                _progressBar.Visibility = ViewStates.Gone;
                // Any failure, including a download that returns null, shows the message and
                // closes the screen once the alert is dismissed.
                this.ShowAlert("შეცდომა", ex.Message, "გასაგებია", true);
            }
        }

        private async void Upload(string path)
        {
            _progressBar.Visibility = ViewStates.Visible;
            string error = null;
            try
            {
                // The drive's root has an empty id; the upload then names no parent folder.
                var folderId = App.SecondaryExportFileDirectory.ToDriveId().ReplaceIfNull(null);
                // The response is disposed after its status is read; a status that is not a
                // success becomes the status code followed by the reason phrase.
                using (var response = await Task.Run(() => DriveServiceHelper.UploadFile(path, folderId)))
                {
                    if (!response.IsSuccessStatusCode)
                        error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            _progressBar.Visibility = ViewStates.Gone;
            if (error == null)
            {
                Toast.MakeText(this, "ფაილი წარმატებით გაექსპორტდა", ToastLength.Short).Show();
                Finish();
            }
            else
            {
                // finishActivity is true, so the screen closes after this alert as well.
                this.ShowAlert("შეცდომა", "ფაილის ატვირთვა Google Drive-ზე ვერ მოხერხდა: " + error, "გასაგებია", true);
            }
        }

        private void Import(string path, bool force)
        {
            _importFilePath = path;
            _progressBar.Visibility = ViewStates.Visible;
            // The outcome arrives through the Imported event, not as a return value.
            _importViewModel.ImportXml(path, force);
        }

        /// <summary>
        /// As MenusFragment.HandleImported: the error, or the questions about another distributor's
        /// file, both answered yes to import anyway.
        /// </summary>
        private void HandleImported(object sender, ImportResultModel e)
        {
            // The handler switches to the UI thread before it touches the progress bar or shows
            // any dialog.
            RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                // The cases are checked in order: success, then error, then questions. A result
                // with none of these only hides the progress bar.
                if (e.Imported)
                {
                    Toast.MakeText(this, "მონაცემები წარმატებით დაიმპორტდა", ToastLength.Short).Show();
                    Finish();
                }
                else if (!e.ErrorMessage.IsNull())
                {
                    // For a local import the alert leaves the file list open so another file can
                    // be tried; for a Drive import it closes the screen.
                    this.ShowAlert("შეცდომა", e.ErrorMessage, "გასაგებია", _importDrive);
                }
                else if (!e.Question1.IsNull())
                {
                    Ask(e.Question1, () =>
                    {
                        // When there is a second question, both need a yes before the forced
                        // import, and a no to either stops there.
                        if (e.Question2.IsNull())
                            Import(_importFilePath, true);
                        else
                            Ask(e.Question2, () => Import(_importFilePath, true));
                    });
                }
            });
        }

        /// <summary>
        /// A yes/no question; no leaves a Drive import.
        /// </summary>
        private void Ask(string message, Action yes)
        {
            new AlertDialog.Builder(this)
                .SetMessage(message)
                .SetPositiveButton("დიახ", (s, e) => yes())
                .SetNegativeButton("არა", (s, e) =>
                {
                    // A local import stays on the file list after a no.
                    if (_importDrive)
                        Finish();
                })
                .Show();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, the up arrow included, closes the screen.
            Finish();
            return true;
        }
    }
}
