/*
 * Builds a swipeable tab screen from three parts: a pager adapter that serves a caller-built list
 * of fragments, a page listener that mirrors swipes onto the action bar's selected tab, and an
 * extension method that creates action bar tabs which move the pager when tapped. Fragments must
 * be added before the pager shows the adapter, because Count and GetItem read the list directly.
 * Selecting a tab and swiping a page each update the other side through these two hooks.
 */
using Android.OS;
using Java.Lang;
using Android.App;
using System.Collections.Generic;
using System;
using Ixvatec.Core;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Icu.Util;
using Android.Support.V4.App;
using Android.Support.V4.View;
using System.Timers;
using Android.Views;

namespace Ixvatec
{
    using System;
    using Android.Support.V4.App;

 
   public class IxvatecTabPagerAdapter : FragmentPagerAdapter
    {

          public IxvatecTabPagerAdapter(FragmentManager fm) : base(fm)
        {

        }
        List<Fragment> _fragmentList = new List<Fragment>();
        public bool IsClientsTabVisible
        {
            get
            {
                // Reads the user-visible hint of the first fragment, so at least one fragment must
                // have been added or this throws.
                return _fragmentList[0].UserVisibleHint;
            }
        }
        public bool IsProductsTabVisible
        {
            get {
                // Needs at least two fragments, because index 1 is read without a check.
                return _fragmentList[1].UserVisibleHint;
            }
        }
        public override int Count
        {
            get
            {
                return  _fragmentList.Count;
            }
        }

        public override Fragment GetItem(int position)
        {
            return _fragmentList[position];
        }

        public View GetView(int position)
        {
            return _fragmentList[position].View;
        }

        public void AddFragment(IxvatecTabsFragment fragment) {
            _fragmentList.Add(fragment);
        }

        public void AddFragmentView(Func<LayoutInflater, ViewGroup, Bundle, View> createView)
        {
            // Wraps a view factory in a new tab fragment, so a page can be added without writing a
            // fragment class.
            _fragmentList.Add(new IxvatecTabsFragment(createView));
        }



    }

    public class ViewPageListenerForActionBar : ViewPager.SimpleOnPageChangeListener
    {

        private ActionBar _bar;

        public event EventHandler<int> IndexChanged;

        public ViewPageListenerForActionBar(ActionBar bar)
        {
            _bar = bar;
        }

        public override void OnPageSelected(int position)
        {
            // Keeps the action bar tab in step with a swiped page, then tells subscribers the new
            // index.
            _bar.SetSelectedNavigationItem(position);

            IndexChanged?.Invoke(this,position);
        }
    }

    public static class ViewPagerExtensions
    {
        public static ListView _listview;
        public static Activity _context;
        public static ActionBar.Tab GetViewPageTab(this ViewPager viewPager, ActionBar actionBar, string name, int tabIndex)
        {
            

            var tab = actionBar.NewTab();
            tab.SetText(name);

            tab.TabSelected += (o, e) => {

                // Jumps without animation to the index the action bar now reports as selected.
                viewPager.SetCurrentItem(actionBar.SelectedNavigationIndex, false);

            };
            return tab;
        }
    }

}
