/*
 * Feeds payment rows to an Android list and lets the screen search them. Search collects the
 * positions of rows whose client name, code or short name contains the text, ignoring case, and
 * repeating the same text steps through those positions in a loop; it returns the position to
 * show. GetView reads the same shared state (LastSearch, SearchPositions, SameSearchClick) to
 * paint the current match yellow, and paints the row whose payment id equals the selected id light
 * gray over that. Each change calls NotifyDataSetChanged so rows are redrawn with the new
 * highlight.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Core;

namespace Ixvatec
{
    public class PaymentListAdapter : BaseAdapter<PaymentListItemModel>
    {
        /// <summary>
        /// Held by reference, so RemoveView also removes the item from the caller's list.
        /// </summary>
        private List<PaymentListItemModel> _model;
        private Activity _context;
        /// <summary>
        /// Compared with PaymentId in GetView; with the default 0, a row is marked only if a
        /// payment has id 0.
        /// </summary>
        private int _selectedItemId;

        /// <summary>
        /// Stored lowercased; empty means no search is active, which turns off highlighting in
        /// GetView.
        /// </summary>
        public string LastSearch { get; set; }

        /// <summary>
        /// Model indices of the matches, in list order.
        /// </summary>
        public List<int> SearchPositions { get; set; }

        /// <summary>
        /// Number of repeat submits of the same text; 0 points at the first match.
        /// </summary>
        public int SameSearchClick { get; set; }

        /// <summary>
        /// Returns a model position to scroll to; 0 is returned both for the first row and when
        /// nothing matches.
        /// </summary>
        public int Search(string search)
        {
            int searchResult = 0;
            // For a blank or null search this clears the state and returns 0.
            if (string.IsNullOrWhiteSpace(search))
            {
                LastSearch = "";
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                NotifyDataSetChanged();
                return searchResult;
            }
            // The new text is compared with LastSearch ignoring case, so the same words in another
            // case count as a repeat and move to the next match instead of rescanning.
            if (!search.Equals(LastSearch, StringComparison.OrdinalIgnoreCase))
            {
                LastSearch = search.ToLower();
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                // Code and short name may be null and are then treated as empty.
                for (int i = 0; i < _model.Count; i++)
                {
                    if (_model[i].ClientName.ToLower().Contains(search.ToLower())
                        || (_model[i].ClientCode ?? "").ToLower().Contains(search.ToLower()) || (_model[i].ClientShortName ?? "").ToLower().Contains(search.ToLower()))
                    {
                        SearchPositions.Add(i);
                    }
                }
            }
            else
            {
                SameSearchClick++;
            }
            if (SearchPositions.Count == 0)
                searchResult = 0;
            //Due to ammount of matches
            else if (SameSearchClick >= SearchPositions.Count)
            {
                // The click counter keeps growing, so the index wraps: with 3 matches, the 5th
                // submit (SameSearchClick 4) goes to match 1.
                searchResult = SearchPositions[SameSearchClick % SearchPositions.Count];
            }
            else
            {
                searchResult = SearchPositions[SameSearchClick];
            }
            NotifyDataSetChanged();
            return searchResult;
        }

        /// <summary>
        /// selectedItemId is a PaymentId, not a position; the adapter starts with no active search.
        /// </summary>
        public PaymentListAdapter(Activity context, List<PaymentListItemModel> model, int selectedItemId = 0)
        {
            _selectedItemId = selectedItemId;
            //search
            SameSearchClick = 0;
            LastSearch = "";
            SearchPositions = new List<int>();
            _model = model;
            _context = context;
        }

        /// <summary>
        /// index is a position in the model list, the same numbering GetView uses.
        /// </summary>
        public void RemoveView(int index)
        {
            _model.RemoveAt(index);
            // Later rows shift up, so the highlight is dropped and the next search finds its matches anew.
            LastSearch = "";
            NotifyDataSetChanged();
        }

        public override PaymentListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        public override int Count
        {
            get { return _model.Count; }
        }
        /// <summary>
        /// Row ids are payment ids, so the list reports the payment rather than its position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return _model[position].PaymentId;
        }
        
        /// <summary>
        /// convertView is a recycled row when not null, so every text and the background are set on
        /// each call to clear what the previous row left.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Get our object for this position
            var view = convertView;
            if (view == null)
                view = _context.LayoutInflater.Inflate(Resource.Layout.PaymentItem, null);

            var item = _model[position];

            // Parts are joined with " - " and blank ones skipped: code C12, short name Shop and
            // name Alpha give "C12 - Shop - Alpha"; with no code it is "Shop - Alpha".
            string clientData = "";
            if (!string.IsNullOrWhiteSpace(item.ClientCode))
            {
                clientData += item.ClientCode;
            }
            if (!string.IsNullOrWhiteSpace(item.ClientShortName))
            {
                clientData = clientData + (clientData != "" ? " - " : "") + item.ClientShortName;
            }
            clientData = clientData + (clientData != "" ? " - " : "") + item.ClientName;


            view.FindViewById<TextView>(Resource.Id.TextForItemName).Text = clientData;
            view.FindViewById<TextView>(Resource.Id.TextForItemAmount).Text = item.Amount.ToString();
            view.FindViewById<TextView>(Resource.Id.TextForDocumentNumber).Text = item.CheckDocumentNumber;
            // PaymentTypeId 1 gets the first label; any other value gets the second.
            string paymentType = item.PaymentTypeId == 1 ? "გაცემა" : "მიღება";
            view.FindViewById<TextView>(Resource.Id.TextForClientPaymentType).Text = paymentType;

            view.FindViewById<TextView>(Resource.Id.TextForItemDate).Text = item.PaymentDate.ToString("dd/MM/yyyy");


            // Picks the current match the same way Search does, so the yellow row is the one
            // Search returned.
            if (!string.IsNullOrWhiteSpace(LastSearch) && SearchPositions.Count != 0)
            {
                int showPosition = 0;
                if (SameSearchClick >= SearchPositions.Count)
                {
                    showPosition = SearchPositions[SameSearchClick % SearchPositions.Count];
                }
                else showPosition = SearchPositions[SameSearchClick];
                if (showPosition == position)
                {
                    view.SetBackgroundColor(Color.Yellow);
                }
                else
                    view.SetBackgroundColor(Color.White);
            }
            else
                view.SetBackgroundColor(Color.White);

            // Checked last so the selected payment stays light gray even when it is also the
            // current match.
            if (item.PaymentId == _selectedItemId)
            {
                view.SetBackgroundColor(Color.LightGray);
            }

            return view;
        }
    }
}
