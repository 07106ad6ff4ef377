/*
 * Adapts a list of file system entries to rows that each show the entry's name. The constructor
 * takes the first array as it is, while AddDirectoryContents replaces the whole list with the new
 * entries ordered by name and refreshes the view. GetView reuses a recycled row together with the
 * holder kept on its Tag.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Ixvatec
{
    /// <summary>
    /// The folders of the phone-folder picker, one DriveItem row each.
    /// </summary>
    public class FileListAdapter : BaseAdapter<FileSystemInfo>
    {
        private Activity _context;
        private List<FileSystemInfo> _files;

        public FileListAdapter(Activity context, FileSystemInfo[] files)
        {
            _context = context;
            // ToList copies the array, so later changes to it do not reach the adapter.
            _files = files.ToList();
        }

        public override FileSystemInfo this[int position] => _files[position];

        public override int Count => _files.Count;

        public FileSystemInfo GetItem(int position)
        {
            return _files[position];
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so they change whenever the list is replaced.
            return position;
        }

        public void AddDirectoryContents(IList<FileSystemInfo> files)
        {
            // Replaces rather than appends to the current entries, ordered by name.
            _files = files.OrderBy(x => x.Name).ToList();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Inflating with the parent and false gives the row the parent's layout parameters
            // without attaching it.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.DriveItem, parent, false);
            // The holder is made once per inflated row and kept on Tag, so recycled rows skip
            // FindViewById.
            var holder = view.Tag as FileListRowViewHolder ?? new FileListRowViewHolder(view.FindViewById<TextView>(Resource.Id.FileTextView), view.FindViewById<ImageView>(Resource.Id.FileImageView));
            view.Tag = holder;

            holder.Update(_files[position].Name, Resource.Color.darkGray);
            return view;
        }
    }

    /// <summary>
    /// The views of one file row, kept on the row's Tag.
    /// </summary>
    public class FileListRowViewHolder : Java.Lang.Object
    {
        public TextView TextView { get; }

        public FileListRowViewHolder(TextView textView, ImageView imageView)
        {
            TextView = textView;
        }

        public void Update(string fileName, int colorResId)
        {
            TextView.Text = fileName;
        }
    }
}
