// Stand-in for Android.Widget (Mono.Android): text views, buttons, check boxes and radio groups
// that raise their events as Android does, adapter views (ListView, Spinner) driven by their
// adapters, the search view, and toasts kept on the Phone.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        /// <summary>
        /// Setting the text raises TextChanged at once.
        /// </summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text));
            }
        }

        public string Hint { get; set; }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public void SetText(int resId) => Text = Phone.Resources.GetString(resId);
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetFilters(Android.Text.IInputFilter[] filters) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        /// <summary>
        /// A change raises CheckedChange.
        /// </summary>
        public bool Checked
        {
            get => isChecked;
            set => SetChecked(value, true);
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal void SetChecked(bool value, bool notify)
        {
            if (isChecked == value)
                return;
            isChecked = value;
            if (notify)
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
        }

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public override bool PerformClick()
        {
            if (Parent is RadioGroup group)
                group.Check(Id);
            else
                Checked = true;
            return true;
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    /// <summary>
    /// Keeps one of its radio buttons checked; Check raises CheckedChange when the choice changes.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child)
        {
            base.AddView(child);
            if (child is RadioButton radio && radio.Checked)
                CheckedRadioButtonId = radio.Id;
        }

        public void Check(int id)
        {
            if (CheckedRadioButtonId == id)
                return;
            CheckedRadioButtonId = id;
            foreach (var child in Children)
            {
                if (child is RadioButton radio)
                    radio.SetChecked(radio.Id == id, false);
            }
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }

        public bool SubmitButtonEnabled { get; set; }
        public string Query { get; private set; } = "";

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public event EventHandler<CloseEventArgs> Close;

        /// <summary>
        /// What a user does: submits a query, or closes the search with an empty one.
        /// </summary>
        public void Submit(string query)
        {
            Query = query ?? "";
            if (Query.Length == 0)
                Close?.Invoke(this, new CloseEventArgs());
            else
                QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(Query));
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(string query) { Query = query; }
            public string Query { get; }
            public bool Handled { get; set; }
        }

        public class CloseEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }
    }

    public interface IAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        internal event Action DataSetChanged;

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        View emptyView;
        public View EmptyView { get => emptyView; set { emptyView = value; UpdateEmptyStatus(); } }
        public int SelectedItemPosition { get; protected set; } = -1;

        /// <summary>
        /// As Android: while the adapter has no rows the empty view shows instead of the list.
        /// </summary>
        protected void UpdateEmptyStatus()
        {
            if (emptyView == null)
                return;
            var empty = (RawAdapter?.Count ?? 0) == 0;
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }
        public abstract IAdapter RawAdapter { get; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        public void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, null, position, RawAdapter.GetItemId(position)));

        public void PerformItemLongClick(int position) => ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(this, null, position, RawAdapter.GetItemId(position)));

        protected void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, RawAdapter.GetItemId(position)));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
            public bool Handled { get; set; } = true;
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }

        public bool FastScrollEnabled { get; set; }
        public void SmoothScrollToPosition(int position) => SetSelection(position);
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        IListAdapter adapter;

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old)
                    old.DataSetChanged -= UpdateEmptyStatus;
                adapter = value;
                if (adapter is BaseAdapter current)
                    current.DataSetChanged += UpdateEmptyStatus;
                UpdateEmptyStatus();
            }
        }

        public override IAdapter RawAdapter => Adapter;
    }

    /// <summary>
    /// Selects the first item when it gets an adapter, and raises ItemSelected on the next pass of
    /// the UI loop whenever the selection differs from the one last reported, as Android does.
    /// </summary>
    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        int reported = -1;

        public Spinner(Context context) : base(context) { }

        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old)
                    old.DataSetChanged -= Validate;
                adapter = value;
                if (adapter is BaseAdapter current)
                    current.DataSetChanged += Validate;
                reported = -1;
                SelectedItemPosition = -1;
                Validate();
            }
        }

        public override IAdapter RawAdapter => adapter;

        void Validate()
        {
            var count = adapter?.Count ?? 0;
            if (SelectedItemPosition >= count || (SelectedItemPosition < 0 && count > 0))
                SelectedItemPosition = count > 0 ? 0 : -1;
            Report();
        }

        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
            Report();
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);

        void Report()
        {
            Phone.Post(() =>
            {
                if (SelectedItemPosition != reported && SelectedItemPosition >= 0 && SelectedItemPosition < (adapter?.Count ?? 0))
                {
                    reported = SelectedItemPosition;
                    RaiseItemSelected(reported);
                }
            });
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Phone.Toasts.Add(text);
    }
}
