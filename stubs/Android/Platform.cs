// Stand-in for the smaller Mono.Android namespaces the app names: Android (Manifest, Resource),
// Android.OS, Android.Graphics, Android.Text, Android.Net, Android.Media, Android.Locations and
// Android.Provider. Storage, GPS and location come from the Phone's settings; the network is
// always up.
using System;
using System.Collections.Generic;
using Android.StandIn;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }

    public static class Resource
    {
        public static class Style
        {
            public const int Theme = 16973829;
        }

        public static class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { M = 23, P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)Phone.SdkInt;
        }
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Phone.StorageRoot);
    }

    /// <summary>
    /// Runs actions on the UI thread, a delayed one when its time has come.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// RemoveCallbacks only marks the action. Delayed runs of it that are already waiting are
        /// skipped, but plain Post runs still happen, unlike Android, which drops both. A later
        /// PostDelayed of the same action clears the mark, and the earlier waiting runs then fire
        /// too.
        /// </summary>
        readonly HashSet<Action> removed = new HashSet<Action>();

        public bool Post(Action action)
        {
            Phone.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            removed.Remove(action);
            System.Threading.Tasks.Task.Delay((int)delayMillis).ContinueWith(_ => Phone.Post(() =>
            {
                if (!removed.Contains(action))
                    action();
            }));
            return true;
        }

        public void RemoveCallbacks(Action action) => removed.Add(action);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        /// <summary>
        /// Each named color is the all-default struct, so they cannot be told apart, unlike
        /// Android's distinct ARGB values.
        /// </summary>
        public static Color Transparent => new Color();
        public static Color Black => new Color();
        public static Color White => new Color();
        public static Color Red => new Color();
        public static Color Green => new Color();
        public static Color Yellow => new Color();
        public static Color LightGray => new Color();
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) { Color = color; }
        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Text
{
    public interface IInputFilter { }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public SpannableString(string text) { this.text = text; }
        public int Length() => text.Length;
        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(text.Substring(start, end - start));
        public override string ToString() => text;
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text) { Text = text; }
        public IEnumerable<char> Text { get; }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string text) => new Uri(text);
        public override string ToString() => text;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
    }
}

namespace Android.Net.Http
{
    public class Placeholder { }
}

namespace Android.Media
{
    /// <summary>
    /// Connects after the current handler returns, as Android does, and reports each scanned
    /// file back to a client that listens for it.
    /// </summary>
    public class MediaScannerConnection : Java.Lang.Object
    {
        readonly IMediaScannerConnectionClient client;

        public MediaScannerConnection(Android.Content.Context context, IMediaScannerConnectionClient client) { this.client = client; }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            Phone.Post(() =>
            {
                IsConnected = true;
                client.OnMediaScannerConnected();
            });
        }

        public void Disconnect() => IsConnected = false;

        public void ScanFile(string path, string mimeType)
        {
            Phone.Post(() => client.OnScanCompleted(path, Android.Net.Uri.Parse("file://" + path)));
        }

        public interface IOnScanCompletedListener
        {
            void OnScanCompleted(string path, Android.Net.Uri uri);
        }

        public interface IMediaScannerConnectionClient : IOnScanCompletedListener
        {
            void OnMediaScannerConnected();
        }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }

        /// <summary>
        /// The great-circle distance in metres.
        /// </summary>
        public float DistanceTo(Location dest)
        {
            // This measures on a sphere of mean radius, where Android measures on the WGS84
            // ellipsoid, so results differ slightly: one degree of latitude at the equator gives a
            // ≈ 7.62e-5 and about 111,195 m here.
            const double radius = 6371008.8;
            double rad(double degrees) => degrees * Math.PI / 180;
            var dLat = rad(dest.Latitude - Latitude);
            var dLon = rad(dest.Longitude - Longitude);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(rad(Latitude)) * Math.Cos(rad(dest.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return (float)(2 * radius * Math.Asin(Math.Sqrt(a)));
        }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        /// <summary>
        /// Only the GPS provider follows the Phone's setting, and any other name reports enabled,
        /// unlike Android, which checks each provider.
        /// </summary>
        public bool IsProviderEnabled(string provider) => provider != GpsProvider || Phone.GpsEnabled;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android.Icu.Util
{
    public class Placeholder { }
}

namespace Android.Animation
{
    public class Placeholder { }
}

namespace Android.Views.InputMethods
{
    public class Placeholder { }
}
