// The phone behind the Android stand-in: one UI thread with its message queue, the app's
// resources, the activity stack, what is shown (dialogs, toasts, permission requests) and the
// settings a user changes (permissions, GPS, location). The Device drives it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Android.StandIn
{
    public static class Phone
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread uiThread;
        static int busy;
        internal static int PendingOperations;

        public static Assembly App { get; private set; }
        public static Resources Resources { get; private set; }
        public static string StorageRoot { get; set; }
        public static int SdkInt { get; set; } = 28;
        public static List<Android.App.Activity> Activities { get; } = new List<Android.App.Activity>();
        public static List<object> Dialogs { get; } = new List<object>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static HashSet<string> GrantedPermissions { get; } = new HashSet<string>();
        public static PermissionRequest PendingPermissions { get; set; }
        public static bool GpsEnabled { get; set; } = true;
        public static Android.Locations.Location Location { get; set; }

        public static Android.App.Activity Top => Activities.LastOrDefault();

        /// <summary>The permissions the user granted, kept as a phone keeps them.</summary>
        internal static string PermissionsFile => Path.Combine(Android.Content.Context.DataDirectory, "permissions.txt");
        public static bool OnUiThread => Thread.CurrentThread == uiThread;

        /// <summary>
        /// Starts the UI thread and loads the app's resources from its assembly.
        /// </summary>
        public static void Start(Assembly app, string storageRoot)
        {
            App = app;
            Resources = new Resources(app);
            StorageRoot = storageRoot;
            Android.Content.Context.DataDirectory = Path.Combine(storageRoot, ".data");
            if (File.Exists(PermissionsFile))
                GrantedPermissions.UnionWith(File.ReadAllLines(PermissionsFile));
            if (uiThread == null)
            {
                uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
                uiThread.Start();
            }
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Android.Util.Log.Error("AndroidRuntime", e.ToString());
                }
                finally
                {
                    Interlocked.Decrement(ref busy);
                }
            }
        }

        public static void Post(Action action)
        {
            Interlocked.Increment(ref busy);
            queue.Add(action);
        }

        public static void RunOnUi(Action action)
        {
            if (OnUiThread)
                action();
            else
                Post(action);
        }

        /// <summary>
        /// Runs the action on the UI thread and waits until the app is quiet again.
        /// </summary>
        public static void Do(Action action)
        {
            var othersBusy = PoolBusy();
            Post(action);
            WaitForIdle(othersBusy);
        }

        static int PoolBusy()
        {
            ThreadPool.GetMaxThreads(out var maxWorkers, out _);
            ThreadPool.GetAvailableThreads(out var freeWorkers, out _);
            return maxWorkers - freeWorkers;
        }

        /// <summary>
        /// Waits until the UI queue is empty, no async handler is pending and the work the app
        /// started on the thread pool has ended (or nothing has moved for a while); othersBusy is
        /// how many pool threads the caller's own host kept busy before.
        /// </summary>
        public static void WaitForIdle(int othersBusy = 0, int timeoutMs = 60000)
        {
            var started = DateTime.UtcNow;
            var quietSince = DateTime.MaxValue;
            while ((DateTime.UtcNow - started).TotalMilliseconds < timeoutMs)
            {
                var poolBusy = PoolBusy() - othersBusy;
                var uiQuiet = Volatile.Read(ref busy) == 0 && Volatile.Read(ref PendingOperations) == 0;
                if (uiQuiet)
                {
                    if (quietSince == DateTime.MaxValue)
                        quietSince = DateTime.UtcNow;
                    var quietFor = (DateTime.UtcNow - quietSince).TotalMilliseconds;
                    if ((poolBusy <= 0 && quietFor >= 30) || quietFor >= 1500)
                        return;
                }
                else
                {
                    quietSince = DateTime.MaxValue;
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Clears what a previous run left: activities, dialogs, toasts, requests.
        /// </summary>
        public static void Reset()
        {
            Activities.Clear();
            Dialogs.Clear();
            Toasts.Clear();
            Errors.Clear();
            GrantedPermissions.Clear();
            PendingPermissions = null;
            GpsEnabled = true;
            Location = null;
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (OnUiThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Phone.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override void OperationStarted() => Interlocked.Increment(ref PendingOperations);
            public override void OperationCompleted() => Interlocked.Decrement(ref PendingOperations);
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>
    /// Runtime permissions an activity asked for, waiting for the user's answer.
    /// </summary>
    public class PermissionRequest
    {
        public Android.App.Activity Activity { get; set; }
        public string[] Permissions { get; set; }
        public int RequestCode { get; set; }
    }

    /// <summary>
    /// The app's resources: ids and names from its generated Resource class, layouts, strings
    /// and the manifest embedded in its assembly.
    /// </summary>
    public class Resources
    {
        readonly Assembly app;
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public Resources(Assembly app)
        {
            this.app = app;
            var designer = app.GetCustomAttributes<Android.Runtime.ResourceDesignerAttribute>().First(a => a.IsApplication);
            var resource = app.GetType(designer.FullName, true);
            foreach (var kind in resource.GetNestedTypes())
            {
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)field.GetValue(null);
                    names[value] = field.Name;
                    ids[kind.Name + "/" + field.Name] = value;
                }
            }
            var values = Load("values/strings.xml");
            if (values != null)
            {
                foreach (var item in values.Root.Elements("string"))
                    strings[(string)item.Attribute("name")] = item.Value;
            }
            Manifest = Load("AndroidManifest.xml");
        }

        public XDocument Manifest { get; }

        public string Name(int id) => names.TryGetValue(id, out var name) ? name : null;

        public int Id(string kind, string name) => ids.TryGetValue(kind + "/" + name, out var id) ? id : 0;

        public string GetString(int id) => strings.TryGetValue(Name(id) ?? "", out var text) ? text : null;

        public string GetString(string name) => strings.TryGetValue(name, out var text) ? text : null;

        public XDocument Layout(int id) => Load("layout/" + Name(id) + ".xml") ?? throw new InvalidOperationException("No layout with id " + id);

        XDocument Load(string name)
        {
            using (var stream = app.GetManifestResourceStream(name))
                return stream == null ? null : XDocument.Load(stream);
        }
    }
}
