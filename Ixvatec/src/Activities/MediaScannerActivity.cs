/*
 * Base activity that holds a media scanner connection for its own lifetime. It connects in
 * OnCreate and disconnects and disposes the connection in OnDestroy. In between, ScanFile passes
 * file paths to the scanner. Both connection callbacks are empty, so scan results go unused.
 */
using Android.App;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Ixvatec.Core;

namespace Ixvatec.Activities
{
    [Activity(Label = "MediaScannerActivity")]
    public class MediaScannerActivity : FragmentActivity, MediaScannerConnection.IMediaScannerConnectionClient
    {
        /// <summary>
        /// Assigned in OnCreate and set back to null on destroy.
        /// </summary>
        protected MediaScannerConnection mediaScanner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            InitMediaScanner();
           
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisposeScanner();
        }

        void InitMediaScanner()
        {
            try
            {
                mediaScanner = new MediaScannerConnection(this, this);
                // Connecting completes asynchronously, so IsConnected stays false until the
                // scanner service binds.
                if (!mediaScanner.IsConnected)
                {
                    mediaScanner.Connect();
                }
            }
            catch (System.Exception e)
            {
                Android.Util.Log.Debug("Dorvotro Mediascanner Message:", e.Message);
            }
        }

        public void OnMediaScannerConnected()
        {
        }

        public void OnScanCompleted(string path, Android.Net.Uri uri)
        {

        }

        void DisposeScanner()
        {
            Android.Util.Log.Warn("DorvotroMediaScanner", "Scanner Disposing");

            // The null check makes a repeated dispose a no-op.
            if (mediaScanner != null)
            {
                mediaScanner.Disconnect();
                mediaScanner.Dispose();
                mediaScanner = null;
                Android.Util.Log.Warn("DorvotroMediaScanner", "Scanner Disposed");
            }
        }

        public void ScanFile(string filePath)
        {
            try
            {
                // Paths that arrive before the connection is ready, or null paths, are dropped
                // rather than queued, and any exception is swallowed.
                if(mediaScanner.IsConnected && !filePath.IsNull())
                mediaScanner.ScanFile(filePath, null);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
