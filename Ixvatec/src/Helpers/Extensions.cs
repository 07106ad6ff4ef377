/*
 * Small helpers: a layout inflater for any context, folder tests for Google Drive files and for
 * local file system entries, a visibility test that hides dot-named and hidden entries, and
 * dropping a list's last item.
 */
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Views;

namespace Ixvatec
{
    public static class AppExtensions
    {
        /// <summary>
        /// Google Drive marks folders with this MIME type.
        /// </summary>
        const string DriveFolderMimeType = "application/vnd.google-apps.folder";

        public static LayoutInflater GetLayoutInflater(this Context context)
        {
            return LayoutInflater.From(context);
        }

        public static bool IsDirectory(this Google.Apis.Drive.v3.Data.File file)
        {
            return file.MimeType == DriveFolderMimeType;
        }

        public static bool IsDirectory(this FileSystemInfo item)
        {
            return item.Attributes.HasFlag(FileAttributes.Directory);
        }

        /// <summary>
        /// Hidden files and those whose name starts with a dot are not shown.
        /// </summary>
        public static bool IsVisible(this FileSystemInfo item)
        {
            return !item.Name.StartsWith(".") && !item.Attributes.HasFlag(FileAttributes.Hidden);
        }

        public static void RemoveLast<T>(this List<T> list)
        {
            // Does nothing on an empty list, so callers need not check first.
            if (list.Count > 0)
            {
                list.RemoveAt(list.Count - 1);
            }
        }
    }
}
