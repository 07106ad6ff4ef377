// Stand-in for Android.App.Application, Android.Content.Context and the shared preferences
// (Mono.Android): the preferences are kept in one XML file per name under the device's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
    public class Context
    {
        /// <summary>Folder that holds this app's private files (shared_prefs among them).</summary>
        public static string DataDirectory { get; set; } = Path.Combine(Environment.CurrentDirectory, "device-data");

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(Path.Combine(DataDirectory, "shared_prefs", name + ".xml"));
        }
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
                new XDocument(new XElement("map", values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value)))).Save(path);
                return true;
            }
        }
    }
}

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; set; } = new Application();
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context)
        {
            return context.GetSharedPreferences("default_preferences", Android.Content.FileCreationMode.Private);
        }
    }
}
