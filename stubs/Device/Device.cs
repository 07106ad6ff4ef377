// The phone for the app: starts it in the Android stand-in and does what a user does — taps, types,
// picks, answers dialogs and permission requests, switches GPS and location — then shows the screen
// as text. The console program (Program.cs) and the tests use the same operations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Phone
    {
        static readonly Assembly app = typeof(Ixvatec.DBInjectionHelper).Assembly;

        /// <summary>
        /// Starts the app with its storage in the given folder: the activity marked MainLauncher, or
        /// the one named (then the app's own set-up for a screen opened directly, with storage
        /// access granted).
        /// </summary>
        public static Phone Start(string storage, string activity = null)
        {
            System.IO.Directory.CreateDirectory(storage);
            Android.StandIn.Phone.Reset();
            Android.StandIn.Phone.Start(app, System.IO.Path.GetFullPath(storage));
            var type = activity == null
                ? app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                : app.GetTypes().FirstOrDefault(t => t.FullName == activity || t.Name == activity) ?? throw new ArgumentException("No activity " + activity);
            var phone = new Phone();
            phone.Run(() =>
            {
                if (activity != null)
                {
                    Android.StandIn.Phone.GrantedPermissions.Add(Android.Manifest.Permission.ReadExternalStorage);
                    Android.StandIn.Phone.GrantedPermissions.Add(Android.Manifest.Permission.WriteExternalStorage);
                    Ixvatec.DBInjectionHelper.CreateDB();
                }
                Application.Context.StartActivity(new Android.Content.Intent(Application.Context, type));
            });
            return phone;
        }

        public Activity Top => Android.StandIn.Phone.Top;

        /// <summary>
        /// The replacement servers' base URL (http://127.0.0.1:PORT); once the app has its database,
        /// the addresses a user cannot set in Settings point there.
        /// </summary>
        public string Servers { get; set; }

        /// <summary>
        /// Runs a user's action on the UI thread and waits for the app to settle. A mistake in the
        /// action itself (no such view, say) is thrown back to the caller.
        /// </summary>
        public void Run(Action action)
        {
            Exception failure = null;
            Android.StandIn.Phone.Do(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            if (failure != null)
                throw failure;
            if (Servers != null && Ixvatec.Injection.Database != null)
            {
                var config = Ixvatec.Injection.GetConfigService();
                config.Update("InvoiceServiceEndPointAddress", Servers + "//");
                config.Update("GoogleTokenEndPointAddress", Servers + "/token");
                config.Update("GoogleApisEndPointAddress", Servers + "/");
                Servers = null;
            }
        }

        public void Tap(string id) => Run(() => Enabled(id).PerformClick());

        public void Type(string id, string text) => Run(() =>
        {
            var view = Find<TextView>(id);
            if (view is EditText && !view.Focusable)
                throw new InvalidOperationException(id + " takes no typing");
            view.Text = text;
        });
        public void Select(string id, int position) => Run(() => Find<Spinner>(id).SetSelection(position));
        public void Item(string id, int position) => Run(() => Find<AdapterView>(id).PerformItemClick(position));
        public void Hold(string id, int position) => Run(() => Find<AdapterView>(id).PerformItemLongClick(position));
        public void Hold(string id) => Run(() => Enabled(id).PerformLongClick());
        public void Check(string id) => Run(() => Find<CompoundButton>(id).PerformClick());
        public void Search(string id, string text) => Run(() => Find<SearchView>(id).Submit(text));
        public void Tab(int position) => Run(() => Top.ActionBar.SetSelectedNavigationItem(position));
        public void Up() => Run(() => Top.OnOptionsItemSelected(new HomeItem()));
        public void Grant() => Run(() => Android.Support.V4.App.ActivityCompat.Answer(true));
        public void Deny() => Run(() => Android.Support.V4.App.ActivityCompat.Answer(false));
        public void Gps(bool on) => Run(() => Android.StandIn.Phone.GpsEnabled = on);
        public void Location(double latitude, double longitude) => Run(() => Android.StandIn.Phone.Location = new Android.Locations.Location("gps") { Latitude = latitude, Longitude = longitude, Accuracy = 5 });

        /// <summary>
        /// Answers the open dialog: "positive", "negative", "neutral" or the number of an item.
        /// </summary>
        public void Dialog(string answer) => Run(() =>
        {
            var dialog = Android.StandIn.Phone.Dialogs.LastOrDefault() as AlertDialog ?? throw new InvalidOperationException("No dialog to answer");
            var which = answer == "positive" ? AlertDialog.ButtonPositive : answer == "negative" ? AlertDialog.ButtonNegative : answer == "neutral" ? AlertDialog.ButtonNeutral : int.Parse(answer);
            dialog.Answer(which);
        });

        public void Date(DateTime date) => Run(() =>
        {
            var picker = Android.StandIn.Phone.Dialogs.LastOrDefault() as DatePickerDialog ?? throw new InvalidOperationException("No date picker open");
            picker.SetDate(date);
        });

        /// <summary>
        /// The back key: closes an open dialog, else goes to the screen's back handling.
        /// </summary>
        public void Back() => Run(() =>
        {
            var dialog = Android.StandIn.Phone.Dialogs.LastOrDefault();
            if (dialog is DialogFragment fragment)
                fragment.Dismiss();
            else if (dialog is Dialog shown)
            {
                if (shown.Cancelable)
                    shown.Dismiss();
            }
            else
                Top?.OnKeyUp(Keycode.Back, new KeyEvent(Keycode.Back));
        });

        View Enabled(string id) => Find(id) is var view && view.Enabled ? view : throw new InvalidOperationException(id + " is disabled");

        public T Find<T>(string id) where T : View => Find(id) as T ?? throw new InvalidOperationException(id + " is not a " + typeof(T).Name);

        /// <summary>
        /// The view with that id on the screen: in an open dialog fragment, the action bar or the
        /// screen; a visible one before a hidden one.
        /// </summary>
        public View Find(string id)
        {
            var number = Android.StandIn.Phone.Resources.Id("Id", id);
            var found = Roots().SelectMany(root => All(root)).Where(v => v.Id == number && number != 0).ToList();
            return found.FirstOrDefault(Shown) ?? found.FirstOrDefault() ?? throw new InvalidOperationException("No view " + id + " on the screen");
        }

        IEnumerable<View> Roots()
        {
            if (Android.StandIn.Phone.Dialogs.LastOrDefault() is DialogFragment fragment && fragment.View != null)
                yield return fragment.View;
            if (Top?.ActionBar.CustomView != null)
                yield return Top.ActionBar.CustomView;
            if (Top?.ContentView != null)
                yield return Top.ContentView;
        }

        static IEnumerable<View> All(View view)
        {
            yield return view;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.SelectMany(All))
                    yield return child;
            }
        }

        static bool Shown(View view)
        {
            for (var v = view; v != null; v = v.Parent)
            {
                if (v.Visibility != ViewStates.Visible)
                    return false;
                if (v.Parent is Android.Support.V4.Widget.DrawerLayout drawer && v == drawer.Drawer && !drawer.IsOpen)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The screen as text: the title, action bar, tabs, each view with its id, type, text and
        /// state, spinner items and list rows, then the open dialog, toasts, a permission request
        /// and any error the app raised. Toasts and errors are shown once.
        /// </summary>
        public string Screen()
        {
            var text = new StringBuilder();
            Run(() => new ScreenWriter(text).Write(Top));
            return text.ToString();
        }

        class HomeItem : Java.Lang.Object, IMenuItem
        {
            public int ItemId => Android.Resource.Id.Home;
        }
    }
}
