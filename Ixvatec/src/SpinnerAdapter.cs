using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Ixvatec
{
    /// <summary>
    /// A spinner row: an int id, its text and, where a caller needs it, a tag (a price type's
    /// field name).
    /// </summary>
    public class SpinnerItemModel
    {
        public int ObjectId { get; set; }
        public string ObjectText { get; set; }
        public object ObjectTag { get; set; }
    }

    /// <summary>
    /// A spinner row whose id is text (a sort expression).
    /// </summary>
    public class SpinnerItemModel2
    {
        public string ObjectId { get; set; }
        public string ObjectText { get; set; }
    }

    /// <summary>
    /// Spinner adapter for int ids: one spinner_item2 row per item.
    /// </summary>
    public class SpinnerAdapter : BaseAdapter<SpinnerItemModel>
    {
        private Activity _context;
        public List<SpinnerItemModel> SpinnerItemList;

        public SpinnerAdapter(Activity context, List<SpinnerItemModel> model)
        {
            _context = context;
            SpinnerItemList = model ?? new List<SpinnerItemModel>();
        }

        public override SpinnerItemModel this[int position] => SpinnerItemList[position];

        public override int Count => SpinnerItemList.Count;

        public override long GetItemId(int position)
        {
            return SpinnerItemList[position].ObjectId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.spinner_item2, null);
            view.FindViewById<TextView>(Resource.Id.select_dialog_text).Text = SpinnerItemList[position].ObjectText;
            return view;
        }
    }
}
