// Stand-in for Android.Views (Mono.Android): views with their ids, state and events, view
// groups, and the layout inflater that builds views from the app's layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum GravityFlags { End = 8388613, Start = 8388611 }
    public enum SoftInput { AdjustPan = 32 }
    public enum Keycode { Back = 4 }
    public enum WindowFeatures { NoTitle = 1 }
    [Flags]
    public enum WindowManagerFlags { DimBehind = 2 }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode keyCode) { KeyCode = keyCode; }
        public Keycode KeyCode { get; }
        /// <summary>
        /// Always false, so no key press counts as canceled.
        /// </summary>
        public bool IsCanceled => false;
    }

    public static class WindowManagerLayoutParams
    {
        public const int WrapContent = -2;
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// Every feature request succeeds and the other window calls have no effect, unlike
        /// Android's Window.
        /// </summary>
        public bool RequestFeature(WindowFeatures feature) => true;
        public void AddFlags(WindowManagerFlags flags) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
        public void SetDimAmount(float amount) { }
        public void SetLayout(int width, int height) { }
    }

    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { Context = context; }

        public Android.Content.Context Context { get; internal set; }
        public int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public virtual ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public bool Clickable { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        /// <summary>The layout_gravity the layout gives the view (a drawer's side).</summary>
        public string LayoutGravity { get; set; }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool CallOnClick() => PerformClick();

        public bool PerformLongClick()
        {
            LongClick?.Invoke(this, new LongClickEventArgs());
            return LongClick != null;
        }

        /// <summary>
        /// Both do nothing here, so colors and drawable state are not kept.
        /// </summary>
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void RefreshDrawableState() { }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewById(int id) => Find(view => view.Id == id);

        /// <summary>
        /// This view or the first view below it that matches, depth first.
        /// </summary>
        public virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        public class LongClickEventArgs : EventArgs
        {
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Android.Content.Context context) : base(context) { }

        public IReadOnlyList<View> Children => children;

        public virtual void AddView(View child)
        {
            // A child that already has a parent is moved here, where Android throws
            // IllegalStateException until it is removed first.
            child.Parent?.RemoveView(child);
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveView(View child)
        {
            children.Remove(child);
            child.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToList())
                RemoveView(child);
        }

        public override View Find(Func<View, bool> match)
        {
            if (match(this))
                return this;
            foreach (var child in children)
            {
                var found = child.Find(match);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    /// <summary>
    /// Builds a fresh view tree from a layout each call: element names are the framework's view
    /// classes (or the support library's full names); android:id, text, hint, visibility,
    /// checked, enabled, focusable and layout_gravity are read.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Android.Content.Context context;

        public LayoutInflater(Android.Content.Context context) { this.context = context; }

        public static LayoutInflater From(Android.Content.Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(Phone.Resources.Layout(resource).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Create(XElement element)
        {
            var type = ViewType(element.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context);
            // Attributes outside the android namespace are dropped, and so are android ones that
            // Apply does not list, such as layout_width.
            foreach (var attribute in element.Attributes().Where(a => a.Name.Namespace == android))
                Apply(view, attribute.Name.LocalName, attribute.Value);
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                    group.AddView(Create(child));
            }
            return view;
        }

        static Type ViewType(string name)
        {
            // A dotted name has each segment capitalised, so android.support.v4.view.ViewPager
            // becomes Android.Support.V4.View.ViewPager.
            var fullName = name.Contains('.')
                ? string.Join(".", name.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)))
                : (name == "View" || name == "ViewGroup" ? "Android.Views." : "Android.Widget.") + name;
            return typeof(View).Assembly.GetType(fullName) ?? throw new InvalidOperationException("No view class for layout element " + name);
        }

        static void Apply(View view, string name, string value)
        {
            switch (name)
            {
                case "id":
                    view.Id = Phone.Resources.Id("Id", value.Substring(value.IndexOf('/') + 1));
                    break;
                case "text":
                    ((Android.Widget.TextView)view).Text = Text(value);
                    break;
                case "hint":
                    ((Android.Widget.TextView)view).Hint = Text(value);
                    break;
                case "visibility":
                    view.Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                    break;
                case "checked":
                    ((Android.Widget.CompoundButton)view).SetChecked(value == "true", false);
                    break;
                case "enabled":
                    view.Enabled = value != "false";
                    break;
                case "focusable":
                    view.Focusable = value != "false";
                    break;
                case "layout_gravity":
                    view.LayoutGravity = value;
                    break;
            }
        }

        static string Text(string value) => value.StartsWith("@string/") ? Phone.Resources.GetString(value.Substring(8)) : value;
    }
}
