// Stand-in for Android.App (Mono.Android): activities with Android's lifecycle and navigation
// (start, start for a result, finish, launch modes and ClearTop), the action bar with its custom
// view and tabs, dialogs a user answers, and fragments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }
    public enum ActionBarNavigationMode { Standard = 0, List = 1, Tabs = 2 }
    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public Type ParentActivity { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string[] DataSchemes { get; set; }
        public string[] DataPaths { get; set; }
    }

    public class Application : ContextWrapper
    {
        public static Context Context { get; set; } = new Application();
    }

    public class Activity : ContextWrapper
    {
        View content;
        ActionBar actionBar;
        Activity caller;
        int requestCode = -1;
        Result resultCode = Result.Canceled;
        Intent resultData;
        bool resumed;

        public Activity()
        {
            LayoutInflater = new LayoutInflater(this);
            FragmentManager = new FragmentManager(this);
        }

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public LayoutInflater LayoutInflater { get; }
        public FragmentManager FragmentManager { get; }
        public Window Window { get; } = new Window();
        public ActionBar ActionBar => actionBar ?? (actionBar = new ActionBar(this));
        /// <summary>The view SetContentView gave the activity.</summary>
        public View ContentView => content;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                OnBackPressed();
                return true;
            }
            return false;
        }

        public void SetContentView(int layoutResID) => content = LayoutInflater.Inflate(layoutResID, null);
        public void SetContentView(View view) => content = view;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => content?.FindViewById(id) ?? actionBar?.CustomView?.FindViewById(id);

        public void RunOnUiThread(Action action) => Phone.RunOnUi(action);

        public override void StartActivity(Intent intent) => Launch(intent, this, -1);

        public void StartActivityForResult(Intent intent, int requestCode) => Launch(intent, this, requestCode);

        public void SetResult(Result resultCode, Intent data = null)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        /// <summary>
        /// Finishing takes effect after the current handler returns.
        /// </summary>
        public void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Phone.Post(Destroy);
        }

        void Resume()
        {
            if (!resumed && !IsFinishing && Phone.Top == this)
            {
                resumed = true;
                OnResume();
                FragmentManager.Added.ForEach(f => f.OnResume());
            }
        }

        void Pause()
        {
            if (resumed)
            {
                resumed = false;
                FragmentManager.Added.ForEach(f => f.OnPause());
                OnPause();
            }
        }

        void Destroy()
        {
            if (IsDestroyed)
                return;
            IsFinishing = true;
            var wasTop = Phone.Top == this;
            Pause();
            Phone.Activities.Remove(this);
            Phone.Dialogs.RemoveAll(d => (d as Dialog)?.Context == this || (d as Fragment)?.Activity == this);
            if (caller != null && requestCode >= 0 && Phone.Activities.Contains(caller))
                caller.OnActivityResult(requestCode, resultCode, resultData);
            if (wasTop)
                Phone.Top?.Resume();
            IsDestroyed = true;
            OnDestroy();
        }

        /// <summary>
        /// Starts what the intent names after the current handler returns.
        /// </summary>
        internal static void Launch(Intent intent, Activity caller, int requestCode) => Phone.Post(() => Start(intent, caller, requestCode));

        static void Start(Intent intent, Activity caller, int requestCode)
        {
            var type = intent.Component ?? Resolve(intent);
            // An intent that names no component and matches no filter is dropped silently in this
            // stub, while Android's StartActivity throws ActivityNotFoundException.
            if (type == null)
                return;

            var mode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;
            var singleTop = mode != LaunchMode.Multiple || intent.Flags.HasFlag(ActivityFlags.SingleTop);
            var existing = Phone.Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            if (existing != null && (intent.Flags.HasFlag(ActivityFlags.ClearTop) || mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance))
            {
                foreach (var above in Phone.Activities.SkipWhile(a => a != existing).Skip(1).Reverse().ToList())
                    above.Destroy();
                if (!singleTop)
                {
                    existing.Destroy();
                    existing = null;
                }
            }
            else if (existing != Phone.Top || !singleTop)
            {
                existing = null;
            }

            if (existing != null)
            {
                existing.Pause();
                existing.OnNewIntent(intent);
                existing.Resume();
                return;
            }

            Phone.Top?.Pause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.caller = caller;
            activity.requestCode = requestCode;
            Phone.Activities.Add(activity);
            activity.OnCreate(null);
            activity.Resume();
        }

        /// <summary>
        /// The app's activity whose intent filter takes the intent's action and data scheme.
        /// </summary>
        static Type Resolve(Intent intent)
        {
            var scheme = intent.Data?.ToString().Split(':')[0];
            // Only the action and the data scheme are compared here. Categories are ignored, and a
            // filter that lists no scheme never matches, whereas on Android a filter with no data
            // matches an intent that carries none.
            return Phone.App?.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>()
                .Any(f => f.Actions.Contains(intent.Action) && f.DataSchemes != null && f.DataSchemes.Contains(scheme)));
        }
    }

    /// <summary>
    /// The action bar: title, custom view and tabs.
    /// </summary>
    public class ActionBar : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Tab> tabs = new List<Tab>();

        internal ActionBar(Activity activity) { this.activity = activity; }

        public ActionBarNavigationMode NavigationMode { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { set => Title = value?.ToString(); }
        public View CustomView { get; private set; }
        public bool DisplayShowCustomEnabled { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public int SelectedNavigationIndex { get; private set; } = -1;
        public IReadOnlyList<Tab> Tabs => tabs;

        public void SetTitle(int resId) => Title = Phone.Resources.GetString(resId);
        /// <summary>
        /// Ignores the icon in this stub; Android shows it in the action bar.
        /// </summary>
        public void SetIcon(Android.Graphics.Drawables.Drawable icon) { }
        public void SetCustomView(int resId) => CustomView = activity.LayoutInflater.Inflate(resId, null);
        public void SetDisplayShowCustomEnabled(bool enabled) => DisplayShowCustomEnabled = enabled;
        public void SetDisplayHomeAsUpEnabled(bool enabled) => DisplayHomeAsUpEnabled = enabled;
        /// <summary>
        /// Ignores the flag in this stub; on Android it shows or hides the home icon or logo.
        /// </summary>
        public void SetDisplayShowHomeEnabled(bool enabled) { }

        public Tab NewTab() => new Tab(activity);
        public Tab GetTabAt(int index) => tabs[index];

        /// <summary>
        /// The first tab added is selected at once.
        /// </summary>
        public void AddTab(Tab tab)
        {
            tabs.Add(tab);
            if (tabs.Count == 1)
                SetSelectedNavigationItem(0);
        }

        public void SetSelectedNavigationItem(int position)
        {
            if (position == SelectedNavigationIndex)
                return;
            SelectedNavigationIndex = position;
            tabs[position].Select();
        }

        public class Tab : Java.Lang.Object
        {
            readonly Activity activity;

            internal Tab(Activity activity) { this.activity = activity; }

            public string Text { get; private set; }
            public View CustomView { get; private set; }

            public event EventHandler<TabEventArgs> TabSelected;

            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetCustomView(int layoutResId) { CustomView = activity.LayoutInflater.Inflate(layoutResId, null); return this; }

            internal void Select() => TabSelected?.Invoke(this, new TabEventArgs());
        }

        public class TabEventArgs : EventArgs { }
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing => Phone.Dialogs.Contains(this);
        public bool Cancelable { get; set; } = true;

        public void Show()
        {
            if (!IsShowing)
                Phone.Dialogs.Add(this);
        }

        public void Dismiss() => Phone.Dialogs.Remove(this);
    }

    /// <summary>
    /// A dialog with a title, a message or a list of items, and up to three buttons. Answer is what
    /// a user's tap does: a button (-1 positive, -2 negative, -3 neutral) or item i.
    /// </summary>
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        public AlertDialog(Context context) : base(context) { }

        public string Title { get; set; }
        public string Message { get; set; }
        public string[] Items { get; internal set; }
        internal EventHandler<DialogClickEventArgs> ItemsHandler;
        internal readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        public IEnumerable<(int Which, string Text)> ButtonTexts => Buttons.OrderBy(b => -b.Key).Select(b => (b.Key, b.Value.Text));

        public virtual void Answer(int which)
        {
            Dismiss();
            if (which >= 0)
                ItemsHandler?.Invoke(this, new DialogClickEventArgs(which));
            else if (Buttons.TryGetValue(which, out var button))
                button.Handler?.Invoke(this, new DialogClickEventArgs(which));
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) { dialog.Title = Phone.Resources.GetString(titleId); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Items = items;
                dialog.ItemsHandler = handler;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[ButtonPositive] = (text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[ButtonNegative] = (text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons[ButtonNeutral] = (text, handler); return this; }

            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, true, false);

        /// <summary>
        /// indeterminate is ignored in this stub, while Android's ProgressDialog passes it to
        /// SetIndeterminate.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var dialog = new ProgressDialog(context) { Title = title, Message = message, Cancelable = cancelable };
            dialog.Show();
            return dialog;
        }

        public override void Answer(int which) { }
    }

    /// <summary>
    /// Asks for a date; monthOfYear is 0-based as on Android.
    /// </summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.callBack = callBack;
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        public DateTime Date { get; }

        public void SetDate(DateTime date)
        {
            Dismiss();
            callBack?.Invoke(this, new DateSetEventArgs(date));
        }

        public override void Answer(int which)
        {
            if (which == ButtonPositive)
                SetDate(Date);
            else
                Dismiss();
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        internal void Attach(Activity activity, ViewGroup container)
        {
            Activity = activity;
            OnCreate(null);
            View = OnCreateView(activity.LayoutInflater, container, null);
            if (View != null && container != null && View.Parent == null)
                container.AddView(View);
            OnResume();
        }
    }

    /// <summary>
    /// A fragment shown over the screen as a dialog.
    /// </summary>
    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Style and theme are ignored in this stub; Android applies them to the dialog it creates.
        /// </summary>
        public void SetStyle(DialogFragmentStyle style, int theme) { }

        public void Show(FragmentManager manager, string tag)
        {
            // The fragment is never added to the FragmentManager's Added list, so it doesn't pause
            // or resume with its activity, and its View is never placed in Dialog. On Android a
            // DialogFragment is a managed fragment whose view becomes the dialog's content.
            Phone.Post(() =>
            {
                Dialog = new Dialog(manager.Activity);
                Attach(manager.Activity, null);
                Phone.Dialogs.Add(this);
            });
        }

        public void Dismiss()
        {
            if (!Phone.Dialogs.Remove(this))
                return;
            OnPause();
            OnDestroy();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }

        internal Activity Activity { get; }
        /// <summary>The fragments transactions added; they resume and pause with the activity.</summary>
        internal List<Fragment> Added { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(Activity);
    }

    /// <summary>
    /// Adds fragments to their containers after the current handler returns.
    /// </summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<(int Container, Fragment Fragment)> added = new List<(int, Fragment)>();

        internal FragmentTransaction(Activity activity) { this.activity = activity; }

        public bool IsEmpty => added.Count == 0;

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            added.Add((containerViewId, fragment));
            return this;
        }

        public int Commit()
        {
            Phone.Post(() =>
            {
                foreach (var (container, fragment) in added)
                {
                    activity.FragmentManager.Added.Add(fragment);
                    fragment.Attach(activity, activity.FindViewById<ViewGroup>(container));
                }
            });
            // Always returns 0 in this stub; Android returns a negative number unless
            // AddToBackStack was called.
            return 0;
        }
    }
}
