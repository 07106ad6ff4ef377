/*
 * Lets the user browse Google Drive folders and hands back either a folder path or a file id to
 * the calling activity. On creation it reads the intent flags, seeds a folder stack with the root
 * folder derived from the chosen app directory, wires the list and button, then signs in. Once
 * sign-in completes, the current folder's listing is loaded. Opening a folder pushes it onto the
 * stack and reloads. Back pops one level and reloads, and only leaves the screen once the stack is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Apis.Drive.v3.Data;
using Ixvatec.Adapters;
using Ixvatec.Core;
using Ixvatec.Helpers;

namespace Ixvatec.Activities
{
	[Activity(Label = "My Drive", LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
	public class SelectDriveFolderActivity : Activity
	{
		private const string TAG = "AppGDrive";
		private const int REQUEST_CODE_RESOLUTION = 3;
		private const int REQUEST_CODE_OPENER = 2;
		private Android.Gms.Common.Apis.GoogleApiClient _googleApiClient;

		private GoogleAuthenticator googleAuthenticator;
		private ListView listView;
		private DriveAdapter adapter;
		private Button btnSelectFolder;
		private List<File> folderStack = new List<File>();

		/// <summary>
		/// The most recently pushed folder is the one on screen; null when the stack is empty.
		/// </summary>
		private File selectedFolder => folderStack.LastOrDefault();

		private bool shouldSelectFiles;
		private bool isExport;
		private string rootFolderId;
		/// <summary>
		/// Export mode roots browsing at the secondary export directory, otherwise at the import
		/// directory.
		/// </summary>
		private string Directory => isExport ? App.SecondaryExportFileDirectory : App.ImportFileDirectory;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.activity_folder_select);

			ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
			ActionBar.SetDisplayHomeAsUpEnabled(true);
			ActionBar.SetDisplayShowHomeEnabled(false);

			shouldSelectFiles = Intent.GetBooleanExtra("shouldSelectFiles", false);
			isExport = Intent.GetBooleanExtra("isExport", false);
			rootFolderId = Directory.ToDriveId();
			var rootFolderName = Directory.ToDriveFileName();

			// The root is pushed only when the directory yields an id; otherwise the stack starts
			// empty and the first load passes a null folder id.
			if (!rootFolderId.IsNull())
			{
				Title = rootFolderName;
				folderStack.Add(new File { Name = rootFolderName, Id = rootFolderId });
			}

			listView = FindViewById<ListView>(Resource.Id.listView);
			listView.ItemClick += ItemClicked;

			btnSelectFolder = FindViewById<Button>(Resource.Id.btnSelectFolder);
			btnSelectFolder.Click += SelectFolderClicked;
			// In file-select mode the folder button is hidden, so the result comes from tapping a
			// file instead.
			btnSelectFolder.Visibility = this.shouldSelectFiles ? ViewStates.Gone : ViewStates.Visible;

			googleAuthenticator = new GoogleAuthenticator();
			GoogleAuthenticator.Instance = googleAuthenticator;
			googleAuthenticator.AuthenticationCompleted += AuthCompleted;
			googleAuthenticator.SignInToDrive(this);
		}

		protected override void OnDestroy()
		{
			// The static authenticator would otherwise keep the closed screen alive through this
			// handler.
			googleAuthenticator.AuthenticationCompleted -= AuthCompleted;
			base.OnDestroy();
		}

		private void SelectFolderClicked(object sender, EventArgs e)
		{
			SaveDriveData();
		}

		private void AuthCompleted(string token, string refreshToken, string expiresIn)
		{
			// Loads whichever folder is current when sign-in finishes, the root if one was pushed.
			LoadData(selectedFolder?.Id);
		}

		private async void LoadData(string folderId = null)
		{
			// Avoids starting a load, and its dialog, on a screen that is already closing.
			if (!IsFinishing)
			{
				var progress = ProgressDialog.Show(this, "Loading...", null);
				try
				{
					// The listing runs on a background thread; the await returns here to update
					// the list view.
					var files = await Task.Run(() => DriveServiceHelper.LoadDirectory(folderId));

					adapter = new DriveAdapter(files, this);
					listView.Adapter = adapter;
					adapter.NotifyDataSetChanged();
				}
				catch (Exception ex)
				{
					// A failed listing, e.g. no network or an expired token, is shown and the screen
					// stays, so the user can go back to another folder.
					this.ShowAlert("შეცდომა", ex.Message, "გასაგებია", false);
				}
				// Reached after both success and a caught failure, so the dialog never stays open.
				progress.Dismiss();
			}
		}

		public override bool OnKeyUp([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Canceled key presses are ignored and fall through to the base handler.
			if (e.KeyCode == Keycode.Back
				 && !e.IsCanceled)
			{
				OnBackPressed();
				return true;
			}
			return base.OnKeyUp(keyCode, e);
		}

		void ItemClicked(object sender, AdapterView.ItemClickEventArgs e)
		{
			var file = adapter[e.Position];

			if (file.IsDirectory())
			{
				folderStack.Add(file);
				this.Title = file.Name;
				LoadData(file.Id);
			}
			else if (shouldSelectFiles)
			{
				var intent = new Intent();
				// A missing id is returned as an empty string rather than null.
				intent.PutExtra("fileId", file.Id ?? "");
				SetResult(Result.Ok, intent);
				Finish();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The home/up button behaves like back, going up one folder level.
			OnBackPressed();
			return base.OnOptionsItemSelected(item);
		}

		public override void OnBackPressed()
		{
			if (folderStack.Count == 0)
			{
				base.OnBackPressed();
			}
			else
			{
				// With stack [root, A, B], this drops B, titles the screen A and reloads A.
				folderStack.RemoveLast();
				this.Title = selectedFolder?.Name ?? "My Drive";
				LoadData(selectedFolder?.Id);
			}
		}

		private void SaveDriveData()
		{
			var folderName = selectedFolder?.Name ?? "My Drive";
			var intent = new Intent();
			// Folder "Reports" with id "x1" gives "Google Drive/Reports [x1]"; with an empty stack
			// it gives "Google Drive/My Drive []".
			intent.PutExtra("path", "Google Drive/" + folderName + " [" + (selectedFolder?.Id ?? string.Empty) + "]");
			SetResult(Result.Ok, intent);
			Finish();
		}
	}
}
