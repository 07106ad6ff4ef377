// Stand-in for the Android Support Library v4 bindings: FragmentActivity and its fragments, the
// view pager that builds its pages from a FragmentPagerAdapter, the drawer layout, and the
// runtime-permission helpers (a request waits on the Phone for the user's answer).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }

    public class FragmentManager : Java.Lang.Object { }

    public class Fragment : Java.Lang.Object
    {
        public Android.Views.View View { get; internal set; }
        public bool UserVisibleHint { get; set; }

        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) { }

        public abstract Fragment GetItem(int position);
    }

    public static class ActivityCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }

        /// <summary>
        /// Always false, where Android returns true after the user has denied the permission once
        /// without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Phone.PendingPermissions = new PermissionRequest { Activity = activity, Permissions = permissions, RequestCode = requestCode };
        }

        /// <summary>
        /// The user's answer to the pending request, delivered as Android does: through the
        /// activity's callback interface when it has one.
        /// </summary>
        public static void Answer(bool grant)
        {
            var request = Phone.PendingPermissions;
            if (request == null)
                return;
            Phone.PendingPermissions = null;
            if (grant)
            {
                Phone.GrantedPermissions.UnionWith(request.Permissions);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Phone.PermissionsFile));
                System.IO.File.WriteAllLines(Phone.PermissionsFile, Phone.GrantedPermissions);
            }
            var results = request.Permissions.Select(p => grant ? Permission.Granted : Permission.Denied).ToArray();
            if (request.Activity is IOnRequestPermissionsResultCallback callback)
                callback.OnRequestPermissionsResult(request.RequestCode, request.Permissions, results);
            else
                request.Activity.OnRequestPermissionsResult(request.RequestCode, request.Permissions, results);
        }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
        public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
        public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}

namespace Android.Support.V4.Content
{
    public static class PermissionChecker
    {
        public static int CheckSelfPermission(Context context, string permission) => (int)context.CheckSelfPermission(permission);
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int End = 8388613;
        public const int Start = 8388611;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
    }

    /// <summary>
    /// Builds its pages after the current handler returns, as Android's layout pass does, and
    /// shows the current one.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        IOnPageChangeListener listener;
        int current;

        public ViewPager(Context context) : base(context) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                Phone.Post(Populate);
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        public Android.Support.V4.App.Fragment[] Pages { get; private set; } = new Android.Support.V4.App.Fragment[0];

        /// <summary>
        /// The index is not clamped to the page range and smoothScroll is ignored, where Android's
        /// ViewPager clamps it to between 0 and Count - 1.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (item == current)
                return;
            current = item;
            ShowCurrent();
            listener?.OnPageSelected(item);
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener) => this.listener = listener;

        void Populate()
        {
            RemoveAllViews();
            var pagerAdapter = (Android.Support.V4.App.FragmentPagerAdapter)adapter;
            // Every page is built at once, where Android's ViewPager creates only the current page
            // and its offscreen neighbours.
            Pages = Enumerable.Range(0, adapter.Count).Select(pagerAdapter.GetItem).ToArray();
            var inflater = new LayoutInflater(Context);
            foreach (var page in Pages)
            {
                page.View = page.OnCreateView(inflater, this, null);
                if (page.View != null)
                    AddView(page.View);
            }
            ShowCurrent();
        }

        void ShowCurrent()
        {
            for (var i = 0; i < Pages.Length; i++)
            {
                Pages[i].UserVisibleHint = i == current;
                if (Pages[i].View != null)
                    Pages[i].View.Visibility = i == current ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public interface IOnPageChangeListener
        {
            void OnPageSelected(int position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageSelected(int position) { }
        }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>
    /// Holds the main content and a drawer (the child with a layout_gravity) that opens over it.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        IDrawerListener listener;

        public DrawerLayout(Context context) : base(context) { }

        public bool IsOpen { get; private set; }

        public Android.Views.View Drawer => Children.FirstOrDefault(c => c.LayoutGravity != null) ?? Children.LastOrDefault();

        /// <summary>
        /// Gravity is ignored by all three drawer calls, where Android throws when no drawer has
        /// that gravity; here OnDrawerSlide and OnDrawerStateChanged are never raised.
        /// </summary>
        public bool IsDrawerVisible(int gravity) => IsOpen;

        public void OpenDrawer(int gravity)
        {
            IsOpen = true;
            listener?.OnDrawerOpened(Drawer);
        }

        public void CloseDrawer(int gravity)
        {
            IsOpen = false;
            listener?.OnDrawerClosed(Drawer);
        }

        public void SetDrawerListener(IDrawerListener listener) => this.listener = listener;

        public interface IDrawerListener
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }
}
