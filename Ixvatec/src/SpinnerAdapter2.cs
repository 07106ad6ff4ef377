/*
 * Supplies spinner rows from a list of SpinnerItemModel2. When no recycled view is passed, it
 * inflates spinner_item2 and sets the row's select_dialog_text to the item's ObjectText. The
 * indexer, Count and GetView all read the same public list when they are called.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace Ixvatec
{
    public class SpinnerAdapter2 : BaseAdapter<SpinnerItemModel2>
    {
        public override SpinnerItemModel2 this[int position]
        {
            get
            {
                return SpinnerItemList[position];
            }
        }

        public override int Count
        {
            get
            {
                return SpinnerItemList.Count;
            }
        }

        public List<SpinnerItemModel2> SpinnerItemList;
        private Activity _context;

        public SpinnerAdapter2(Activity context, List<SpinnerItemModel2> model)
        {
            _context = context;
            SpinnerItemList = model;
        }

        public override long GetItemId(int position)
        {
            // The item id is just the position, so an id does not stay with its item if the list
            // is reordered.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // A recycled convertView is reused, and a new row is inflated only when none is given.
            if (view == null)
                view = _context.LayoutInflater.Inflate(Resource.Layout.spinner_item2, null);

            SpinnerItemModel2 item = SpinnerItemList[position];

            // The text is set on every call, so a recycled row never keeps the previous item's
            // text.
            view.FindViewById<TextView>(Resource.Id.select_dialog_text).Text = item.ObjectText;

            return view;
        }
    }
}
