/*
 * Lets the user browse directories and hand one chosen path back to the activity that started it.
 * OnCreate wires up the list, the back button and the action-bar select button, then loads the
 * starting directory from App.Directory. Every navigation, whether tapping a row or going up,
 * passes through RefreshFilesList. That method replaces _directory and the list only after the new
 * directory has been read, and puts the path label back if the read fails. The select button
 * returns _directory as the "path" extra with Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixvatec.Activities
{
    /// <summary>
    /// SingleTop reuses this instance when it is launched again while already on top, instead of
    /// stacking a second copy.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class SelectFolderActivity : Activity
    {
        /// <summary>
        /// Starts empty and is refilled by RefreshFilesList; its items are the rows the user taps.
        /// </summary>
        private FileListAdapter _adapter;
        /// <summary>
        /// The directory whose contents are shown. It changes only after a successful read, so it
        /// is what FolderSelected returns and what NavigateUp climbs from.
        /// </summary>
        private DirectoryInfo _directory;
        private ListView _foldersListview;
        private Button btnSelect;
        private ImageButton btnBack;
        private TextView txtPath;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SelectFolder);
            InitActionBar();

            _foldersListview = FindViewById<ListView>(Resource.Id.lvFolders);
            _foldersListview.ItemClick += OnListItemClick;

            btnBack = FindViewById<ImageButton>(Resource.Id.btnBackFolder);
            txtPath = FindViewById<TextView>(Resource.Id.txtFolderPath);

            btnBack.Click += NavigateUp;

            // An empty adapter is attached first, so the ListView already has one when the first
            // listing is added.
            _adapter = new FileListAdapter(this, new FileSystemInfo[0]);
            _foldersListview.Adapter = _adapter;

            // The label is set here because RefreshFilesList writes it only on failure.
            _directory = new DirectoryInfo(App.Directory);
            txtPath.Text = _directory.FullName;
            RefreshFilesList(_directory.FullName);
        }

        /// <summary>
        /// Returns the directory currently shown, not the last row tapped. Intent is the one that
        /// started this activity, reused as the result.
        /// </summary>
        private void FolderSelected(object sender, EventArgs e)
        {
            SetResult(Result.Ok, Intent.PutExtra("path", _directory.FullName));
            Finish();
        }

        /// <summary>
        /// Does nothing when the shown directory is exactly /storage/emulated/0. Otherwise the
        /// label shows the parent first and RefreshFilesList loads it.
        /// </summary>
        void NavigateUp(object sender, EventArgs e)
        {
            if (_directory.FullName == "/storage/emulated/0")
            {
                return;
            }
            txtPath.Text = _directory.Parent.FullName;
            this.RefreshFilesList(_directory.Parent.FullName);
        }

        /// <summary>
        /// Rows hold directories only, so a tap descends into the tapped folder; e.Position indexes
        /// the adapter directly.
        /// </summary>
        public void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var fileInfo = _adapter.GetItem(e.Position);
            txtPath.Text = fileInfo.FullName;
            this.RefreshFilesList(fileInfo.FullName);
        }

        /// <summary>
        /// Keeps only entries that pass both IsVisible and IsDirectory, so plain files never
        /// appear, and swaps them into the adapter.
        /// </summary>
        public void RefreshFilesList(String directory)
        {
            IList<FileSystemInfo> files = new List<FileSystemInfo>();
            DirectoryInfo dir = new DirectoryInfo(directory);

            try
            {
                // The whole listing is read inside the try, so an exception from any entry
                // abandons the directory rather than showing a partial list.
                foreach (FileSystemInfo item in dir.GetFileSystemInfos().Where(item => item.IsVisible() && item.IsDirectory()))
                    files.Add(item);
            }
            catch (Exception)
            {
                // On an unreadable folder, _directory and the list stay as they were, and so does
                // the label.
                Toast.MakeText(this, "Problem retrieving contents of " + directory, ToastLength.Long).Show();
                txtPath.Text = _directory.FullName;
                return;
            }

            // Committed only after the read succeeded, which keeps _directory and the list in
            // step.
            _directory = dir;

            _adapter.AddDirectoryContents(files);
            _foldersListview.RefreshDrawableState();
        }

        /// <summary>
        /// Any options item, including the up arrow enabled in InitActionBar, closes the activity
        /// without setting a result, so the caller gets no path.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return true;
        }

		/// <summary>
		/// Puts a custom view holding the select button into the action bar, hides the icon by
		/// making it transparent, and shows the up arrow that OnOptionsItemSelected handles.
		/// btnSelect is looked up in ActionBar.CustomView because it belongs to that layout, not to
		/// the content view.
		/// </summary>
		private void InitActionBar()
		{
			ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.ActionBarSelectFolder);
            ActionBar.SetIcon(new ColorDrawable(Color.Transparent));
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.Title = "საქაღალდის არჩევა";
            btnSelect = (Button)ActionBar.CustomView.FindViewById(Resource.Id.btnFolderSelect);
            btnSelect.Click += FolderSelected;
        }
    }
}
