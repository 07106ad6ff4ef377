// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res and Android.Preferences
// (Mono.Android): contexts, intents with typed extras, the package's manifest data, and shared
// preferences kept in one XML file per name under the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;


namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string ConnectivityService = "connectivity";

        /// <summary>Folder that holds this app's private files (shared_prefs among them).</summary>
        public static string DataDirectory { get; set; } = Path.Combine(Environment.CurrentDirectory, "device-data");

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(Path.Combine(DataDirectory, "shared_prefs", name + ".xml"));
        }

        public string PackageName => (string)Android.StandIn.Phone.Resources.Manifest.Root.Attribute("package");
        public PM.PackageManager PackageManager => new PM.PackageManager();
        public Res.Resources Resources => new Res.Resources();
        public ContentResolver ContentResolver => new ContentResolver();
        public Context ApplicationContext => Android.App.Application.Context;
        public Context BaseContext => this;

        public string GetString(int resId) => Android.StandIn.Phone.Resources.GetString(resId);

        public PM.Permission CheckSelfPermission(string permission)
        {
            return Android.StandIn.Phone.GrantedPermissions.Contains(permission) ? PM.Permission.Granted : PM.Permission.Denied;
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == LocationService)
                return new Android.Locations.LocationManager();
            if (name == ConnectivityService)
                return new Android.Net.ConnectivityManager();
            // Only the location and connectivity names give a service in this stub; any other name
            // gives null, while Android also serves many other system services.
            return null;
        }

        /// <summary>
        /// Starts the activity the intent names, after the current handler returns; an intent
        /// for another app (an action only) is dropped, as no other app is installed.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.Activity.Launch(intent, null, 0);
        }
    }

    public class ContextWrapper : Context { }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(new System.Uri(uri.ToString()).LocalPath);
    }

    /// <summary>
    /// An intent: the activity class or action it names, its data, flags and typed extras. A typed
    /// get returns the default when the extra is missing or of another type.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri data) { Action = action; Data = data; }

        public Type Component { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, double value) { extras[name] = value; return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { extras[name] = value?.ToList(); return this; }

        T Get<T>(string name, T defaultValue) => extras.TryGetValue(name, out var value) && value is T typed ? typed : defaultValue;

        public string GetStringExtra(string name) => Get<string>(name, null);
        public int GetIntExtra(string name, int defaultValue) => Get(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Get(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => Get(name, defaultValue);
        public IList<string> GetStringArrayListExtra(string name) => Get<List<string>>(name, null);
        public bool HasExtra(string name) => extras.ContainsKey(name);
    }

    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly object locker = new object();
        readonly string path;
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();

        public SharedPreferences(string path) { this.path = path; }

        Dictionary<string, string> Load()
        {
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        public string GetString(string key, string defValue)
        {
            lock (locker)
                return Load().TryGetValue(key, out var value) ? value : defValue;
        }

        /// <summary>
        /// Edit gives back the preferences object itself, so puts made through separate Edit calls
        /// on one instance share one pending set, whereas Android hands out a fresh editor on each
        /// Edit.
        /// </summary>
        public ISharedPreferencesEditor Edit() { return this; }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            pending[key] = value;
            return this;
        }

        public bool Commit()
        {
            lock (locker)
            {
                var values = Load();
                foreach (var item in pending)
                    values[item.Key] = item.Value;
                pending.Clear();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // A failed write throws out of Commit in this stub, while Android's Commit reports
                // a failed write by returning false.
                new XDocument(new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value)))).Save(path);
                return true;
            }
        }
    }
}


namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context)
        {
            // Android names the default file after the package name followed by "_preferences";
            // this stub always uses the fixed name "default_preferences".
            return context.GetSharedPreferences("default_preferences", Android.Content.FileCreationMode.Private);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Portrait = 1, SensorPortrait = 7, Locked = 14 }
    [Flags]
    public enum PackageInfoFlags { None = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The version the app's manifest declares.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // The packageName argument is ignored here and the app's own manifest version is
            // always returned, while Android looks the package up and throws NameNotFoundException
            // for a package that is not installed.
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = Android.StandIn.Phone.Resources.Manifest.Root;
            return new PackageInfo { VersionName = (string)manifest.Attribute(android + "versionName"), VersionCode = (int)manifest.Attribute(android + "versionCode") };
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public string GetString(int id) => Android.StandIn.Phone.Resources.GetString(id);
    }
}
