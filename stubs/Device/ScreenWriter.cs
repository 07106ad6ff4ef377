// Writes what the phone shows as lines of text (see Phone.Screen).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Stand = Android.StandIn.Phone;

namespace Device
{
    class ScreenWriter
    {
        readonly StringBuilder text;

        public ScreenWriter(StringBuilder text) { this.text = text; }

        public void Write(Activity activity)
        {
            if (activity == null)
            {
                text.AppendLine("== (the app is closed)");
            }
            else
            {
                var bar = activity.ActionBar;
                text.AppendLine($"== {bar.Title ?? activity.Title ?? activity.GetType().Name}  [{activity.GetType().Name}]" + (bar.DisplayHomeAsUpEnabled ? "  (up)" : ""));
                if (bar.Subtitle != null)
                    text.AppendLine("   " + bar.Subtitle);
                if (bar.CustomView != null && bar.DisplayShowCustomEnabled)
                    View(bar.CustomView, "  bar ");
                if (bar.Tabs.Count > 0)
                    text.AppendLine("  tabs: " + string.Join("  ", bar.Tabs.Select((t, i) => $"{i}:{TabText(t)}{(i == bar.SelectedNavigationIndex ? "*" : "")}")));
                if (activity.ContentView != null)
                    View(activity.ContentView, "  ");
            }

            foreach (var dialog in Stand.Dialogs.ToList())
                Dialog(dialog);
            foreach (var toast in Stand.Toasts)
                text.AppendLine($"[toast] {toast}");
            Stand.Toasts.Clear();
            if (Stand.PendingPermissions != null)
                text.AppendLine("[permission request] " + string.Join(", ", Stand.PendingPermissions.Permissions) + "  (grant / deny)");
            foreach (var error in Stand.Errors)
                text.AppendLine("[app error] " + error.GetType().Name + ": " + error.Message);
            Stand.Errors.Clear();
        }

        static string TabText(ActionBar.Tab tab) => tab.Text ?? string.Join(" ", Texts(tab.CustomView));

        void Dialog(object shown)
        {
            switch (shown)
            {
                case DialogFragment fragment:
                    text.AppendLine("[dialog]");
                    if (fragment.View != null)
                        View(fragment.View, "  ");
                    break;
                case DatePickerDialog picker:
                    text.AppendLine($"[date picker] {picker.Date:yyyy-MM-dd}  (date YYYY-MM-DD)");
                    break;
                case ProgressDialog progress:
                    text.AppendLine($"[progress] {progress.Title} {progress.Message}".TrimEnd());
                    break;
                case AlertDialog alert:
                    text.AppendLine($"[dialog] {alert.Title}".TrimEnd());
                    if (!string.IsNullOrEmpty(alert.Message))
                        text.AppendLine("  " + alert.Message);
                    for (var i = 0; i < (alert.Items?.Length ?? 0); i++)
                        text.AppendLine($"  {i}: {alert.Items[i]}");
                    foreach (var (which, label) in alert.ButtonTexts)
                        text.AppendLine($"  [{(which == AlertDialog.ButtonPositive ? "positive" : which == AlertDialog.ButtonNegative ? "negative" : "neutral")}] {label}");
                    break;
            }
        }

        void View(View view, string indent)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                if (view.Id != 0)
                    text.AppendLine($"{indent}{Name(view)} ({view.GetType().Name}) [hidden]");
                return;
            }

            var line = Line(view);
            if (line != null)
                text.AppendLine(indent + line);

            switch (view)
            {
                case Spinner spinner:
                    var count = spinner.Adapter?.Count ?? 0;
                    text.AppendLine($"{indent}  items: " + string.Join(" | ", Enumerable.Range(0, count).Select(i => Row(spinner, i) + (i == spinner.SelectedItemPosition ? "*" : ""))));
                    break;
                case AdapterView list:
                    var rows = list.RawAdapter?.Count ?? 0;
                    if (rows == 0 && list.EmptyView != null)
                        text.AppendLine($"{indent}  (empty)");
                    for (var i = 0; i < rows; i++)
                        text.AppendLine($"{indent}  {i}: {Row(list, i)}");
                    break;
                case DrawerLayout drawer:
                    foreach (var child in drawer.Children.Where(c => c != drawer.Drawer))
                        View(child, indent);
                    if (drawer.IsOpen && drawer.Drawer != null)
                    {
                        text.AppendLine($"{indent}[drawer]");
                        View(drawer.Drawer, indent + "  ");
                    }
                    break;
                case ViewGroup group:
                    foreach (var child in group.Children)
                        View(child, indent);
                    break;
            }
        }

        static string Line(View view)
        {
            var state = new List<string>();
            if (!view.Enabled)
                state.Add("disabled");
            if (view is CompoundButton box)
                state.Add(box.Checked ? "checked" : "unchecked");
            if (view is RadioGroup group)
                state.Add("checked: " + (Stand.Resources.Name(group.CheckedRadioButtonId) ?? "none"));
            var label = view is TextView textView
                ? (textView.Text.Length > 0 ? $"\"{textView.Text}\"" : textView is EditText && !string.IsNullOrEmpty(textView.Hint) ? $"(hint: {textView.Hint})" : "")
                : "";
            if (view.Id == 0 && label.Length == 0)
                return null;
            var name = view.Id == 0 ? "" : Name(view) + " ";
            return string.Join(" ", new[] { $"{name}({view.GetType().Name})", label, state.Count > 0 ? "[" + string.Join(", ", state) + "]" : "" }.Where(p => p.Length > 0));
        }

        static string Row(AdapterView list, int position)
        {
            var row = list.RawAdapter.GetView(position, null, list);
            return string.Join(" | ", Texts(row));
        }

        static IEnumerable<string> Texts(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                yield break;
            if (view is TextView textView && textView.Text.Length > 0)
                yield return textView.Text;
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children.SelectMany(Texts))
                    yield return child;
            }
        }

        static string Name(View view) => Stand.Resources.Name(view.Id) ?? view.Id.ToString();
    }
}
