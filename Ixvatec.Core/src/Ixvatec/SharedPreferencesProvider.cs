/*
 * Keeps the refresh token in the app's default Android shared preferences under the key
 * "RefreshToken", using Application.Context when no context is given.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Preferences;

namespace Ixvatec
{
    public class SharedPreferencesProvider
    {
        Context appContext;

        public SharedPreferencesProvider(Context context = null)
        {
            this.appContext = context ?? Application.Context;
        }

        public string RefreshToken
        {
            get
            {
                // Returns an empty string when nothing has been stored.
                return PreferenceManager.GetDefaultSharedPreferences(this.appContext).GetString("RefreshToken", string.Empty);
            }
            set
            {
                var edit = PreferenceManager.GetDefaultSharedPreferences(this.appContext).Edit();

                edit.PutString("RefreshToken", value);

                // Commit writes synchronously before the setter returns.
                edit.Commit();
            }
        }
    }
}
