/*
 * Turns a list of RMAListItemModel into list rows and adds a stepping search over them. The
 * adapter keeps a reference to the caller's list, so RemoveView changes that same list. Search
 * gathers the positions whose contractor name or document number contains the query, ignoring
 * case. Submitting the same query again moves through those positions and wraps around, and
 * GetView paints the current match yellow. The row whose id equals the selected id is painted
 * light gray instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    public class RMAListAdapter : BaseAdapter<RMAListItemModel>
    {
        private List<RMAListItemModel> _model;
        private Activity _context;

        /// <summary>
        /// Stored in lower case; an empty value means no search is active.
        /// </summary>
        public string LastSearch { get; set; }
        public List<int> SearchPositions { get; set; }
        private int _selectedItemId;
        /// <summary>
        /// Counts repeat submits of the same query and picks which match is current.
        /// </summary>
        public int SameSearchClick { get; set; }

        public int Search(string search)
        {
            int result = 0;

            // A blank query clears all search state and returns 0, the top row.
            if (string.IsNullOrWhiteSpace(search))
            {
                LastSearch = "";
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                NotifyDataSetChanged();

                return result;
            }


            // The comparison ignores case, so submitting "ABC" after "abc" counts as a repeat
            // rather than a new search.
            if (!search.Equals(LastSearch, StringComparison.CurrentCultureIgnoreCase))
            {
                LastSearch = search.ToLower();
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                for (int i = 0; i < _model.Count; i++)
                {
                    // A null DocumentNumber is treated as empty, so only the name can match that
                    // row.
                    if (_model[i].ContractorName.ToLower().Contains(search.ToLower())
                        || (_model[i].DocumentNumber ?? "").ToLower().Contains(search.ToLower()))
                    {
                        SearchPositions.Add(i);
                    }
                }
            }
            else
            {
                SameSearchClick++;
            }

            // With no matches the result is 0, so the list scrolls to the top.
            if (SearchPositions.Count == 0)
                result = 0;
            else if (SameSearchClick >= SearchPositions.Count)
            {
                // Wraps around: with matches at 2, 5 and 9, the fourth submit has SameSearchClick
                // 3, and 3 % 3 = 0 selects position 2 again.
                result = SearchPositions[SameSearchClick % SearchPositions.Count];
            }
            else
            {
                result = SearchPositions[SameSearchClick];
            }

            // Redraws the rows so the yellow highlight moves to the new match.
            NotifyDataSetChanged();
            return result;
        }

        public RMAListAdapter(Activity context, List<RMAListItemModel> model, int selectedItemId = 0)
        {
            _selectedItemId = selectedItemId;
            SameSearchClick = 0;
            LastSearch = "";
            SearchPositions = new List<int>();
            _model = model;
            _context = context;
        }

        public override RMAListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        public override int Count
        {
            get { return _model.Count; }
        }

        public override long GetItemId(int position)
        {
            // The RMAId serves as the row id.
            return _model[position].RMAId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled rows keep their old background, so every branch below sets a color.
            var view = convertView;

            if (view == null)
                view = _context.LayoutInflater.Inflate(Resource.Layout.RMAListItemView, null);

            var model = _model[position];

            view.FindViewById<TextView>(Resource.Id.RMAViewContractorName).Text = model.ContractorName;
            view.FindViewById<TextView>(Resource.Id.RMAViewDocNumber).Text = model.DocumentNumber;
            view.FindViewById<TextView>(Resource.Id.RMAViewAmount).Text = model.SumAmount.ToString();
            view.FindViewById<TextView>(Resource.Id.RMAViewInvoiceDate).Text =
                model.CreateDate.HasValue ? model.CreateDate.Value.ToString("dd/MM/yyyy") : "";
            view.FindViewById<TextView>(Resource.Id.RMAViewProductCount).Text = model.ItemCount.ToString();

            // Finds the current match the same way Search does, so the yellow row is the one
            // Search scrolled to.
            if (!string.IsNullOrWhiteSpace(LastSearch) && SearchPositions.Count != 0)
            {
                var tempPos = 0;
                if (SameSearchClick >= SearchPositions.Count)
                {
                    tempPos = SearchPositions[SameSearchClick % SearchPositions.Count];
                }
                else
                {
                    tempPos = SearchPositions[SameSearchClick];
                }

                if (tempPos == position)
                {
                    view.SetBackgroundColor(Android.Graphics.Color.Yellow);
                }
                else
                {
                    view.SetBackgroundColor(Android.Graphics.Color.White);
                }
            }
            else
            {
                view.SetBackgroundColor(Android.Graphics.Color.White);
            }

            // Light gray overrides the search colors for the preselected item.
            if (model.RMAId == _selectedItemId)
            {
                view.SetBackgroundColor(Android.Graphics.Color.LightGray);
            }

            return view;
        }

        public void RemoveView(int index)
        {
            _model.RemoveAt(index);
            // Later rows shift up, so the highlight is dropped and the next search finds its matches anew.
            LastSearch = "";
            NotifyDataSetChanged();
        }
    }
}
