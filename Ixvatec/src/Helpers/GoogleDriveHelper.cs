/*
 * Reads, writes and deletes files on Google Drive through a connected GoogleApiClient, using the
 * Drive API's asynchronous calls. A download opens a file read-only, gathers its text line by line
 * and then discards the contents handle. An upload resolves the export folder from
 * App.SecondaryExportFileDirectory, creates a new file there, then reopens it write-only to copy
 * in the local file's bytes and commit them. GenerateRealDriveId maps a folder id to the id
 * reported as a parent of a temporary file. Every method takes the client as its first argument,
 * and the class keeps no state between calls.
 */
using System;
using System.Threading.Tasks;
using Android.Gms.Common.Apis;
using Android.Gms.Drive;
using Android.Util;
using Java.Lang;
using Java.IO;
using Ixvatec.Core;

namespace Ixvatec.Helpers
{
	public class GoogleDriveHelper
	{
		private const string TAG = "OrisGDrive";

		/// <summary>
		/// Returns null if the file cannot be opened, and also null if reading throws an
		/// IOException, since contents is then never assigned. Any other text ends with a newline,
		/// so "a\r\nb" comes back as "a\nb\n".
		/// </summary>
		public static async Task<string> DownloadFile( GoogleApiClient client, DriveId driveId ) {

			string contents = null;
			
			IDriveFile driveFile = driveId.AsDriveFile();
			IDriveApiDriveContentsResult driveContentsResult = await driveFile.OpenAsync( client, DriveFile.ModeReadOnly, null ); ;
			if ( !driveContentsResult.Status.IsSuccess ) {
				return null;
			}
			IDriveContents driveContents = driveContentsResult.DriveContents;

			try {
				BufferedReader reader = new BufferedReader( new InputStreamReader( driveContents.InputStream ) );
				StringBuilder builder = new StringBuilder();
				string line;
				// ReadLine strips line terminators, so each line gets a newline back.
				while ( ( line = reader.ReadLine() ) != null ) {
					builder.Append( line ).Append( "\n" );
				}
				contents = builder.ToString();
			} catch ( IOException e ) {
				Log.Error( TAG, "IOException while reading from the stream", e );
			}

			// Releases the read-only handle without saving, on both the success and the
			// IOException path.
			driveContents.Discard( client );

			return contents;

		}

		/// <summary>
		/// Returns the result of the last step taken: the commit once the file is written, else the
		/// step that failed.
		/// </summary>
		public static async Task<IResult> UploadFile( GoogleApiClient client, string path )
		{
			
			// The configured directory is turned into a DriveId and fetched first; if that fails,
			// nothing is created and this fetch result is returned.
			IDriveApiDriveIdResult folderIdResult = await DriveClass.DriveApi.FetchDriveIdAsync( client, App.SecondaryExportFileDirectory.ToDriveId() );

			if ( folderIdResult.Status.IsSuccess ) {

				IDriveApiDriveContentsResult contentResult = await DriveClass.DriveApi.NewDriveContentsAsync( client );
				// create a file in selected folder
				IDriveFolder driveFolder = folderIdResult.DriveId.AsDriveFolder();
				// The title is the bare file name, so "/sdcard/x/export.xml" becomes "export.xml";
				// the MIME type is text/xml whatever the file holds.
				MetadataChangeSet changeSet = new MetadataChangeSet.Builder()
				                                             .SetTitle( System.IO.Path.GetFileName( path ) )
				                                             .SetMimeType( "text/xml" )
				                                             .SetStarred( true )
				                                             .Build();
				IDriveFolderDriveFileResult result = await driveFolder.CreateFileAsync( client, changeSet, contentResult.DriveContents );
				if ( result.Status.IsSuccess ) {
					// file created
					IDriveFile driveFile = result.DriveFile;

					// The file was created with empty new contents, so it is reopened write-only
					// and the bytes go to this second handle.
					IDriveApiDriveContentsResult driveContentsResult = await driveFile.OpenAsync( client, DriveFile.ModeWriteOnly, null );
					if ( driveContentsResult.Status.IsSuccess ) {
						IDriveContents driveContents = driveContentsResult.DriveContents;

						System.IO.Stream outstream = driveContents.OutputStream;
						// The whole local file is read into memory and written in one call;
						// nothing is saved until Commit.
						byte[] data = System.IO.File.ReadAllBytes( path );
						outstream.Write( data, 0, data.Length );

						return await driveContents.Commit( client, null );
					}
					return driveContentsResult;
				}
				return result;
			}

			return folderIdResult;
		}

		/// <summary>
		/// Creates a throwaway file in the given folder and reads back its first parent's id; if
		/// creating the file or listing parents fails, or there are none, the input id comes back
		/// unchanged.
		/// </summary>
		public static async Task<DriveId> GenerateRealDriveId( GoogleApiClient client, DriveId driveId ) {
			IDriveApiDriveContentsResult contentResult = await DriveClass.DriveApi.NewDriveContentsAsync( client );
			IDriveFolder driveFolder = driveId.AsDriveFolder();
			MetadataChangeSet changeSet = new MetadataChangeSet.Builder()
			                                             .SetTitle( "dummy" )
			                                             .SetMimeType( "text/xml" )
			                                             .SetStarred( true )
			                                             .Build();
			IDriveFolderDriveFileResult result = await driveFolder.CreateFileAsync( client, changeSet, contentResult.DriveContents );
			if ( !result.Status.IsSuccess ) {
				return driveId;
			}
			IDriveFile driveFile = result.DriveFile;
			IDriveApiMetadataBufferResult parentsResult = await driveFile.ListParentsAsync( client );

			if ( parentsResult.Status.IsSuccess && parentsResult.MetadataBuffer.Count > 0) {
				// Only the first parent in the buffer is used, and its entry is cast to Metadata
				// to read the id.
				DriveId realDriveId = ( (Metadata)parentsResult.MetadataBuffer.Get(0) ).DriveId;
				// The temporary file is deleted on this branch only.
				await driveFile.DeleteAsync( client );
				return realDriveId;
			} else {
				return driveId;
			}
		}

		/// <summary>
		/// Treats the id as a file and returns the status of the delete request.
		/// </summary>
		public static async Task<Statuses> DeleteFile(GoogleApiClient client, DriveId driveId ) {
			
			IDriveFile driveFile = driveId.AsDriveFile();

			return await driveFile.DeleteAsync( client );
		}
	}
}
