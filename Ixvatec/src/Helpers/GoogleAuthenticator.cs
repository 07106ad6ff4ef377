/*
 * Runs Google sign-in through Xamarin.Auth and keeps the resulting tokens in static state that
 * DriveServiceHelper reads. SignInToDrive first tries to renew the access token from a saved
 * refresh token, and opens the browser sign-in only when there is none or renewal fails. The
 * browser returns to the app's redirect scheme. There, GoogleAuthInterceptorActivity brings
 * SelectDriveFolderActivity forward and passes the URI to GoogleAuthenticator.Instance. Instance's
 * Completed handler then saves the refresh token and raises AuthenticationCompleted. Instance must
 * be assigned before the redirect arrives, or the URI is dropped.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Google.Apis.Drive.v3;
using System;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace Ixvatec.Helpers
{
    public class GoogleAuthenticator : OAuth2Authenticator
    {
        public static readonly string ClientID = "YOUR-CLIENT-ID.apps.googleusercontent.com";
        private static readonly string ReversedClientID = "com.googleusercontent.apps.YOUR-CLIENT-ID";
        private static readonly string DriveScope = DriveService.Scope.Drive;
        private static readonly Uri AuthURI = new Uri("https://accounts.google.com/o/oauth2/v2/auth");
        /// <summary>
        /// The scheme is the reversed client id, which must match the DataSchemes on
        /// GoogleAuthInterceptorActivity for the browser to return to this app.
        /// </summary>
        private static readonly Uri RedirectURI = new Uri($"{ReversedClientID}:/oauth2redirect");
        private static Uri AccessTokenURI => new Uri(Injection.GetConfigService().Get("GoogleApisEndPointAddress").Value + "oauth2/v4/token");

        /// <summary>
        /// Not assigned in this class; GoogleAuthInterceptorActivity forwards redirects only to the
        /// instance stored here.
        /// </summary>
        public static GoogleAuthenticator Instance;
        public static DriveService DriveService;
        /// <summary>
        /// Written by DriveServiceHelper.RefreshAccessToken and read by every raw Drive request.
        /// </summary>
        public static string AccessToken;
        /// <summary>
        /// Kept through the shared-preferences provider; whether it is null decides if
        /// SignInToDrive tries silent renewal.
        /// </summary>
        public static string RefreshToken
        {
            get { return Injection.GetSharedPreferencesProvider().RefreshToken; }
            set { Injection.GetSharedPreferencesProvider().RefreshToken = value; }
        }

        /// <summary>
        /// Arguments are the access token, the refresh token and expires_in, in that order.
        /// </summary>
        public event Action<string, string, string> AuthenticationCompleted;

        /// <summary>
        /// The handlers are attached here, so every instance saves the refresh token on success.
        /// </summary>
        public GoogleAuthenticator(GetUsernameAsyncFunc getUsernameAsync = null, bool isUsingNativeUi = true, Action<string, string, string> authCompleted = null)
            : base(ClientID, string.Empty, DriveScope, AuthURI, RedirectURI, AccessTokenURI, getUsernameAsync, isUsingNativeUi)
        {
            AuthenticationCompleted = authCompleted;
            Completed += OnAuthenticationCompleted;
            Error += OnAuthenticationFailed;
        }

        public void OnAuthenticationCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {
            if (e.IsAuthenticated)
            {
                // Saving the refresh token here is what lets later SignInToDrive calls renew
                // without the browser.
                RefreshToken = e.Account.Properties["refresh_token"];
                AuthenticationCompleted?.Invoke(e.Account.Properties["access_token"], e.Account.Properties["refresh_token"], e.Account.Properties["expires_in"]);
            }
        }

        public void OnAuthenticationFailed(object sender, AuthenticatorErrorEventArgs e)
        {
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it or catch its exceptions;
        /// results arrive only through AuthenticationCompleted or the browser flow.
        /// </summary>
        public async void SignInToDrive(Activity context)
        {
            if (RefreshToken != null) {
                var success = await System.Threading.Tasks.Task.Run(() => DriveServiceHelper.RefreshAccessToken());
                if (!success)
                    OpenWebSignIn(context);
                else
                {
                    // On this path expires_in is not known, so an empty string is passed.
                    AuthenticationCompleted?.Invoke(AccessToken, RefreshToken, string.Empty);
                }
            }
            else
                OpenWebSignIn(context);
        }

        /// <summary>
        /// Hides the custom tab's title and action button before launching Xamarin.Auth's sign-in
        /// UI from the given activity.
        /// </summary>
        private void OpenWebSignIn(Activity context)
        {
            var intent = this.GetUI(context);
            CustomTabsConfiguration.IsShowTitleUsed = false;
            CustomTabsConfiguration.IsActionButtonUsed = false;
            context.StartActivity(intent);
        }

    }

    /// <summary>
    /// The filter accepts the redirect URI as a browsable VIEW intent with the reversed-client-id
    /// scheme and the /oauth2redirect path.
    /// </summary>
    [Activity(Label = "GoogleAuthInterceptor")]
    [IntentFilter(new[] { Intent.ActionView },
       Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
       DataSchemes = new[] { "com.googleusercontent.apps.YOUR-CLIENT-ID" },
       DataPaths = new[] { "/oauth2redirect" })]
    public class GoogleAuthInterceptorActivity : Activity
    {
        // Brings SelectDriveFolderActivity forward with ClearTop and SingleTop so an existing copy
        // is reused instead of stacked. It then passes the redirect URI to the authenticator to
        // continue the OAuth exchange, and closes itself. If Instance is null, the redirect is
        // ignored.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var uri = Intent.Data;
            var uriObject = new Uri(uri.ToString());

            var newIntent = new Intent(this.ApplicationContext, typeof(Activities.SelectDriveFolderActivity));
            newIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            this.StartActivity(newIntent);

            GoogleAuthenticator.Instance?.OnPageLoading(uriObject);
            this.Finish();
        }
    }

}
