/*
 * Binds a list of Drive files to rows that show each file's name, coloured by whether the item is
 * a folder.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Google.Apis.Drive.v3.Data;
using System.Collections.Generic;

namespace Ixvatec.Adapters
{
    /// <summary>
    /// List adapter that shows Drive files by name.
    /// </summary>
    public class DriveAdapter : BaseAdapter<File>
    {
        private Context context;

        /// <summary>
        /// The same list the caller passed to the constructor, not a copy.
        /// </summary>
        List<File> Files { get; set; }

        public DriveAdapter(List<File> files, Context context)
        {
            this.context = context;
            this.Files = files;
        }

        public override File this[int position] => Files[position];
        public override int Count => Files.Count;
        /// <summary>
        /// The position doubles as the id, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// A DriveItem row and its holder are inflated only when no recycled view is given. A
        /// recycled view's holder is read back from its Tag, so the Tag must be set on every
        /// inflation.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            var item = Files[position];
            FileListRowViewHolder holder;
            View view;
            if (convertView == null)
            {
                view = context.GetLayoutInflater().Inflate(Resource.Layout.DriveItem, parent, false);
                holder = new FileListRowViewHolder(view.FindViewById<TextView>(Resource.Id.FileTextView), view.FindViewById<ImageView>(Resource.Id.FileImageView));
                view.Tag = holder;
            }
            else
            {
                view = convertView;
                holder = (FileListRowViewHolder)view.Tag;
            }

            // IsDirectory is an extension on File, so the color passed follows each item's own type
            // on every bind, including recycled rows.
            holder.Update(item.Name, item.IsDirectory() ? Resource.Color.darkGray : Resource.Color.gold);
            return view;
        }

    }
}
