using System.Linq;
using Android.App;
using Android.Widget;

namespace Ixvatec
{
    public static class Utility
    {
        /// <summary>
        /// Tells in the action bar whether any of the list's filter fields is filled.
        /// </summary>
        public static void CheckFilterCondition(ActionBar actionBar, params string[] filterValues)
        {
            actionBar.Subtitle = filterValues.Any(x => !string.IsNullOrWhiteSpace(x)) ? "ფილტრი ჩართულია" : null;
        }

        /// <summary>
        /// On a phone this stretches a list inside a scroll view to the height of all its rows;
        /// views here have no height, and every row is shown already.
        /// </summary>
        public static void SetListViewHeightBasedOnChildren(ListView listView)
        {
        }

        /// <summary>
        /// An alert with one button; closing it finishes the activity when finishActivity is set.
        /// </summary>
        public static void ShowAlert(this Activity activity, string title, string message, string buttonText, bool finishActivity)
        {
            new AlertDialog.Builder(activity)
                .SetTitle(title)
                .SetMessage(message)
                .SetNeutralButton(buttonText, (s, e) =>
                {
                    if (finishActivity)
                    {
                        activity.Finish();
                    }
                })
                .Show();
        }
    }
}
