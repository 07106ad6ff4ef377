// Stand-ins for the Google Play services location API, Firebase, App Center and Xamarin.Auth as
// the app uses them. Location updates come from the Phone's location, which the user sets;
// crash and analytics calls do nothing; sign-in completes with tokens this stand-in makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.StandIn;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object { }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object { }

    /// <summary>
    /// Connects after the current handler returns.
    /// </summary>
    public class GoogleApiClient : Java.Lang.Object
    {
        readonly IConnectionCallbacks callbacks;

        GoogleApiClient(IConnectionCallbacks callbacks) { this.callbacks = callbacks; }

        public bool IsConnected { get; private set; }
        public bool IsConnecting { get; private set; }

        public void Connect()
        {
            IsConnecting = true;
            Phone.Post(() =>
            {
                IsConnecting = false;
                IsConnected = true;
                callbacks.OnConnected(null);
            });
        }

        public void Disconnect() => IsConnected = false;

        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            readonly IConnectionCallbacks callbacks;

            /// <summary>
            /// The failure listener is dropped and AddApi ignores its argument, so connecting
            /// always succeeds here, unlike Play services, where it can fail.
            /// </summary>
            public Builder(Context context, IConnectionCallbacks callbacks, IOnConnectionFailedListener listener) { this.callbacks = callbacks; }

            public Builder AddApi(Api api) => this;
            public GoogleApiClient Build() => new GoogleApiClient(callbacks);
        }
    }
}

namespace Android.Gms.Location
{
    public interface ILocationListener
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        public long Interval { get; private set; } = 1000;
        public long ExpirationDuration { get; private set; } = long.MaxValue;

        public static LocationRequest Create() => new LocationRequest();
        /// <summary>
        /// The priority is ignored, where Play services uses it to choose power and accuracy.
        /// </summary>
        public LocationRequest SetPriority(int priority) => this;
        public LocationRequest SetInterval(long millis) { Interval = millis; return this; }
        public LocationRequest SetExpirationDuration(long millis) { ExpirationDuration = millis; return this; }
    }

    public interface IFusedLocationProviderApi
    {
        Java.Lang.Object RequestLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener);
        Java.Lang.Object RemoveLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, ILocationListener listener);
    }

    public static class LocationServices
    {
        public static Android.Gms.Common.Apis.Api API { get; } = new Android.Gms.Common.Apis.Api();
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocationProvider();

        /// <summary>
        /// While a listener is registered and the GPS is on, it gets the Phone's location at the
        /// request's interval until the request expires.
        /// </summary>
        class FusedLocationProvider : IFusedLocationProviderApi
        {
            readonly HashSet<ILocationListener> listeners = new HashSet<ILocationListener>();

            public Java.Lang.Object RequestLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                listeners.Add(listener);
                // Play services lets a request without expiration run on, but here the default
                // long.MaxValue is cut to int.MaxValue milliseconds, so updates stop after about
                // 24.8 days.
                var until = DateTime.UtcNow.AddMilliseconds(Math.Min(request.ExpirationDuration, int.MaxValue));
                // A sleeping worker, so the Device waits for the fixes as a user waits for them.
                Task.Run(() =>
                {
                    while (listeners.Contains(listener) && DateTime.UtcNow < until)
                    {
                        var location = Phone.Location;
                        if (location != null && Phone.GpsEnabled)
                            Phone.Post(() => { if (listeners.Contains(listener)) listener.OnLocationChanged(location); });
                        System.Threading.Thread.Sleep((int)Math.Max(request.Interval, 10));
                    }
                });
                // Returns null where Play services returns a pending result to wait on.
                return null;
            }

            public Java.Lang.Object RemoveLocationUpdates(Android.Gms.Common.Apis.GoogleApiClient client, ILocationListener listener)
            {
                listeners.Remove(listener);
                return null;
            }
        }
    }
}

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Context context) => new FirebaseApp();
    }
}

namespace Firebase.Crash
{
    public static class FirebaseCrash
    {
        public static void Report(Exception e) { }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}

namespace Xamarin.Auth
{
    public delegate Task<string> GetUsernameAsyncFunc(IDictionary<string, string> accountProperties);

    public class Account
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public class AuthenticatorCompletedEventArgs : EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account) { Account = account; }
        public Account Account { get; }
        public bool IsAuthenticated => Account != null;
    }

    public class AuthenticatorErrorEventArgs : EventArgs { }

    public static class CustomTabsConfiguration
    {
        public static bool IsShowTitleUsed { get; set; }
        public static bool IsActionButtonUsed { get; set; }
    }

    /// <summary>
    /// A plain stand-in for the sign-in service: the sign-in page "answers" at once by opening the
    /// redirect URL with a code, which the app's intent filter catches and hands back to
    /// OnPageLoading; that completes the sign-in with tokens made here.
    /// </summary>
    public class OAuth2Authenticator
    {
        readonly Uri redirectUrl;

        /// <summary>
        /// Only the redirect URL is kept; client id, secret, scope and both service URLs are
        /// ignored, so no request reaches a server.
        /// </summary>
        public OAuth2Authenticator(string clientId, string clientSecret, string scope, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUI = false)
        {
            this.redirectUrl = redirectUrl;
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;
        public event EventHandler<AuthenticatorErrorEventArgs> Error;

        public Intent GetUI(Context context)
        {
            var code = Guid.NewGuid().ToString("N");
            return new Intent(Intent.ActionView) { Data = Android.Net.Uri.Parse(redirectUrl.OriginalString + "?code=" + code) };
        }

        public virtual void OnPageLoading(Uri url)
        {
            if (!url.Query.Contains("code="))
            {
                Error?.Invoke(this, new AuthenticatorErrorEventArgs());
                return;
            }
            var account = new Account();
            account.Properties["access_token"] = Guid.NewGuid().ToString("N");
            account.Properties["refresh_token"] = Guid.NewGuid().ToString("N");
            // The lifetime is always 3600 seconds, whatever a real token endpoint would return.
            account.Properties["expires_in"] = "3600";
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }
    }
}
