/*
 * Hosts a page whose view comes from a factory supplied at construction; OnCreateView calls that
 * factory and falls back to the base implementation when none was given.
 */
using Android.App;
using Android.OS;
using Ixvatec.Core;
using System;
using Android.Support.V4.App;
using Ixvatec;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Support.V4.View;
using System.Timers;

namespace Ixvatec
{
    using System;
    using Android.OS;
    using Android.Views;
    using Android.Support.V4.App;


    public class IxvatecTabsFragment : Fragment
    {


        Func<LayoutInflater, ViewGroup, Bundle, View> _createView;
        /// <summary>
        /// Leaves the factory null, so a fragment built this way, including one Android re-creates,
        /// shows the base view.
        /// </summary>
        public IxvatecTabsFragment()
        {
        }
        public IxvatecTabsFragment(Func<LayoutInflater, ViewGroup, Bundle, View> createView)
        {
            _createView = createView;
        }

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container, Bundle savedInstanceState)
        {

            return _createView?.Invoke(inflater, container, savedInstanceState) ?? base.OnCreateView(inflater, container, savedInstanceState);
        }


    }


}
