/*
 * Binds order rows to list items and adds an in-list text search. Search records which rows match
 * a query and which match is current. GetView reads that same state to paint the current match
 * yellow, other rows white, and the row whose id was given at construction light gray. RemoveView
 * deletes a row from the shared list and drops the highlight.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Ixvatec.Core;
using Android.Graphics;
using System.Linq;

namespace Ixvatec
{
    public class OrderListAdapter : BaseAdapter<OrderListItemModel>
    {
        /// <summary>
        /// This is the caller's list itself, not a copy, so removals here are seen by anything else
        /// that holds it.
        /// </summary>
        private List<OrderListItemModel> _model;
        private Activity _context;
        public string LastSearch { get; set; }
        public List<int> SearchPositions { get; set; }
        /// <summary>
        /// Counts repeats of the current query and is never wrapped itself; the modulo in Search
        /// and GetView turns it into an index into SearchPositions.
        /// </summary>
        public int SameSearchClick { get; set; }
        /// <summary>
        /// Empty input resets the state and returns 0. A new query collects the indices of matching
        /// rows. Repeating the same query moves to the next match, wrapping around: with matches
        /// [2,5,9], the fifth submit gives 4 % 3 = 1, which is position 5.
        /// </summary>
        public int Search(string search)
        {
            int pos = 0;
            if (string.IsNullOrWhiteSpace(search))
            {
                LastSearch = "";
                SameSearchClick = 0;
                SearchPositions = new List<int>();

                NotifyDataSetChanged();
                return pos;
            }
            else if (!search.Equals(LastSearch, StringComparison.InvariantCultureIgnoreCase))
            {
                // Stored lowercased, and the next query is compared ignoring case, so "ABC" after
                // "abc" counts as a repeat.
                LastSearch = search.ToLower();
                SameSearchClick = 0;
                SearchPositions = new List<int>();

                for (int i = 0; i < _model.Count; i++)
                {
                    // A null ContractorName throws here; a null DocumentNumber is treated as
                    // empty.
                    if (_model[i].ContractorName.ToLower().Contains(search.ToLower()) || (_model[i].DocumentNumber ?? "").ToLower().Contains(search.ToLower()))
                    {
                        SearchPositions.Add(i);
                    }
                }
            }
            else
            {
                SameSearchClick++;             
            }

            // With no matches the result is 0, the top of the list.
            if (SearchPositions.Count == 0)
                pos = 0;
            else if (SameSearchClick < SearchPositions.Count)
            {
                pos = SearchPositions[SameSearchClick];
            }
            else
            {
                pos = SearchPositions[SameSearchClick % SearchPositions.Count];
            }

            // Redraws so GetView moves the yellow highlight to the new current match.
            NotifyDataSetChanged();

            return pos;
           
        }
        private int _selectedItemId;
        public OrderListAdapter(Activity context, List<OrderListItemModel> model, int selectedItemId = 0)
        {
            _selectedItemId = selectedItemId;
            SameSearchClick = 0;
            LastSearch = "";
            SearchPositions = new List<int>();
            _model = model;
            _context = context;
        }

        public override OrderListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        public override int Count
        {
            get
            {
                return _model.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // Row ids are order ids, so the list's item ids match OrderId.
            return _model[position].OrderId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;



            // Inflated without a parent, and only when there is no recycled view to reuse.
            if (item == null) item = _context.LayoutInflater.Inflate(Resource.Layout.OrderListItemLayout, null);

            var model = _model[position];



            item.FindViewById<TextView>(Resource.Id.txtOrder).Text = model.ContractorName;
            item.FindViewById<TextView>(Resource.Id.txtDocument).Text = model.DocumentNumber;
            item.FindViewById<TextView>(Resource.Id.txtOrderPrice).Text = model.SumAmount.ToString();
            // A missing create date shows as empty text.
            item.FindViewById<TextView>(Resource.Id.txtOrderDateTime).Text = model.CreateDate.HasValue ? model.CreateDate.Value.ToString("dd/MM/yyyy") : "";
            item.FindViewById<TextView>(Resource.Id.txtOrderProductCount).Text = model.ItemCount.ToString();

            // Recycled rows keep their previous color, so each branch sets one; the current match
            // is picked with the same index rule as Search.
            if (!string.IsNullOrWhiteSpace(LastSearch) && SearchPositions.Count!=0)
            {
                int curr = 0;
                if (SameSearchClick < SearchPositions.Count)
                {
                    curr = SearchPositions[SameSearchClick];
                }
                else
                {
                    curr = SearchPositions[SameSearchClick % SearchPositions.Count];
                }


                if (curr == position)
                {
                    item.SetBackgroundColor(Color.Yellow);
                }
                else
                {
                    item.SetBackgroundColor(Color.White);
                }
            }
            else
            {
                item.SetBackgroundColor(Color.White);

            }
            // Applied last, so the highlighted order stays light gray even when it is the current
            // search match.
            if (model.OrderId == _selectedItemId)
            {
                item.SetBackgroundColor(Color.LightGray);
            }


            return item;
        }
        public void RemoveView(int index)
        {
            // Throws if index is outside the list.
            _model.RemoveAt(index);
            // Later rows shift up, so the highlight is dropped and the next search finds its matches anew.
            LastSearch = "";
            NotifyDataSetChanged();
        }
    }
}
