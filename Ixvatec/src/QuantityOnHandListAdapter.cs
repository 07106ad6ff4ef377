/*
 * Binds stock balance rows to the list and does the search box's matching. Search keeps the last
 * text, the matching positions and a repeat count, and GetView reads that same state to colour the
 * current match. The NotifyDataSetChanged call after each search is what redraws the highlight.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// Product rows with their starting balance, sold, returned and current quantity; the searched
    /// row is yellow.
    /// </summary>
    public class QuantityOnHandListAdapter : BaseAdapter<QuantityOnHandModel>
    {
        private List<QuantityOnHandModel> _model;
        private Activity _context;
        private string _lastSearch = "";
        /// <summary>
        /// Holds the indexes of the rows matching _lastSearch, in list order; _sameSearchClick
        /// counts how many times that same text came again.
        /// </summary>
        private List<int> _searchPositions = new List<int>();
        private int _sameSearchClick;

        public QuantityOnHandListAdapter(Activity context, List<QuantityOnHandModel> model)
        {
            _context = context;
            _model = model ?? new List<QuantityOnHandModel>();
        }

        /// <summary>
        /// The position of the first row whose code, short name or name holds the text; the same
        /// text again moves to the next such row. Blank text clears the search.
        /// </summary>
        public int Search(string search)
        {
            // Text is trimmed and lower-cased, so " Abc" and "abc" count as the same search and
            // match regardless of case; null is treated as empty.
            var text = (search ?? "").Trim().ToLower();
            if (text == _lastSearch)
            {
                // Repeating the same text only advances the counter; the matches are not computed
                // again.
                _sameSearchClick++;
            }
            else
            {
                _lastSearch = text;
                _sameSearchClick = 0;
                // Each row is tested on its code, short name and name joined with spaces, so text
                // that spans the end of the code and the start of the short name can also match.
                // Blank text gives no matches.
                _searchPositions = text.Length == 0 ? new List<int>() : Enumerable.Range(0, _model.Count)
                    .Where(i => $"{_model[i].Code} {_model[i].ShortName} {_model[i].Name}".ToLower().Contains(text)).ToList();
            }
            NotifyDataSetChanged();
            return SearchPosition;
        }

        /// <summary>
        /// Example: with matches at rows 2, 5 and 9, the fourth submit of the same text makes the
        /// counter 3; 3 % 3 = 0 picks row 2 again. With no matches the result is 0.
        /// </summary>
        private int SearchPosition => _searchPositions.Count == 0 ? 0 : _searchPositions[_sameSearchClick % _searchPositions.Count];

        public override QuantityOnHandModel this[int position] => _model[position];

        public override int Count => _model.Count;

        /// <summary>
        /// Row ids are the product ids.
        /// </summary>
        public override long GetItemId(int position) => _model[position].ProductId;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row keeps its old contents, so every text and the background are set on
            // each call.
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.QuantityOnHandListItem, null);
            var item = _model[position];
            view.FindViewById<TextView>(Resource.Id.qohProductName).Text = $"{item.Code} - {item.ShortName} - {item.Name}";
            view.FindViewById<TextView>(Resource.Id.qohUnit).Text = "ერთეული: " + item.UnitOfMeasureName;
            view.FindViewById<TextView>(Resource.Id.qohStartingBalance).Text = "საწყისი ნაშთი: " + item.StartingBalance;
            view.FindViewById<TextView>(Resource.Id.qohSold).Text = $"გაყიდული: {item.Sold} ({item.SoldCount} ოპერაცია)";
            view.FindViewById<TextView>(Resource.Id.qohReturned).Text = $"დაბრუნებული: {item.Returned} ({item.ReturnCount} ოპერაცია)";
            view.FindViewById<TextView>(Resource.Id.qohCurrentBalance).Text = "მიმდინარე ნაშთი: " + item.CurrentBalance;
            // The count check keeps row 0 white when nothing matches, since SearchPosition is 0 in
            // that case too.
            view.SetBackgroundColor(_searchPositions.Count != 0 && SearchPosition == position ? Color.Yellow : Color.White);
            return view;
        }
    }
}
