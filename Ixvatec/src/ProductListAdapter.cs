/*
 * Shows product rows in an Android list and finds rows whose name, short name or code contains a
 * search text. Search fills SearchPositions and SameSearchClick, and GetView reads that same state
 * to paint the current match yellow, so each search ends with NotifyDataSetChanged to redraw the
 * rows. The quantity overload of NotifyDataSetChanged changes one product's selected quantity and
 * the quantity mode, then redraws.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Core;

namespace Ixvatec
{
    public class ProductListAdapter : BaseAdapter<ProductListItemModel>
    {
        /// <summary>
        /// When false, rows show the available quantity plus the quantity already selected; it can
        /// be changed later through the NotifyDataSetChanged overload.
        /// </summary>
        bool _restrictedQuantity;
        Activity _context;

        /// <summary>
        /// The list passed to the constructor is kept as is, so changes made to it elsewhere show
        /// up on the next redraw.
        /// </summary>
        List<ProductListItemModel> _model;

        public string LastSearch { get; set; }
        /// <summary>
        /// Indexes into _model of every row matching LastSearch, in list order.
        /// </summary>
        public List<int> SearchPositions { get; set; }

        /// <summary>
        /// How many times in a row the same text was searched; taken modulo the match count, it
        /// picks which match is current.
        /// </summary>
        public int SameSearchClick { get; set; }

        /// <summary>
        /// Returns the row index to scroll to, or 0 when the text is blank or nothing matches.
        /// </summary>
        public int Search(string search)
        {
            int positionToScrollTo = 0;

            if (string.IsNullOrWhiteSpace(search))
            {
                LastSearch = "";
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                NotifyDataSetChanged();
                return positionToScrollTo;
            }

            // Matching ignores case, so a repeat of the same text in other letter case moves on to
            // the next match instead of searching again.
            if (!search.Equals(LastSearch, StringComparison.OrdinalIgnoreCase))
            {
                LastSearch = search.ToLower();
                SameSearchClick = 0;
                SearchPositions = new List<int>();

                for (int i = 0; i < _model.Count; i++)
                {
                    // A null ShortName or Code counts as empty text, so it matches nothing.
                    if ((_model[i].Name.ToLower().Contains(search.ToLower())
                        || (_model[i].ShortName ?? "").ToLower().Contains(search.ToLower())
                        || (_model[i].Code ?? "").ToLower().Contains(search.ToLower())))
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
                positionToScrollTo = 0;
            else if (SameSearchClick >= SearchPositions.Count)
            {
                positionToScrollTo = SearchPositions[SameSearchClick % SearchPositions.Count];
            }
            else
            {
                positionToScrollTo = SearchPositions[SameSearchClick];
            }

            NotifyDataSetChanged();

            return positionToScrollTo;
        }

        public ProductListAdapter(Activity context, List<ProductListItemModel> model, bool restrictedQuantity = true)
        {
            SameSearchClick = 0;
            LastSearch = "";
            SearchPositions = new List<int>();
            _context = context;
            _model = model;
            _restrictedQuantity = restrictedQuantity;
        }

        /// <summary>
        /// Get object from given position
        /// </summary>
        public override ProductListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        /// <summary>
        /// Count items in list
        /// </summary>
        public override int Count
        {
            get { return _model.Count; }
        }

        /// <summary>
        /// Get id by position
        /// </summary>
        public override long GetItemId(int position)
        {
            return _model[position].ProductId;
        }

        /// <summary>
        /// Get view for list item
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Android passes a recycled row in convertView, so every text, color and background
            // below is set in both branches to clear values left from another product.
            var view = (convertView == null) ? _context.LayoutInflater.Inflate(Resource.Layout.ProductListItem, null) : convertView;

            ProductListItemModel item = _model[position];

            // Joins the present parts with " - ": Code "A1", no ShortName and Name "Milk" give "A1
            // - Milk".
            string productName = "";
            if (!string.IsNullOrWhiteSpace(item.Code))
            {
                productName += item.Code;
            }

            if (!string.IsNullOrWhiteSpace(item.ShortName))
            {
                productName += (productName != "" ? " - " : "") + item.ShortName;
            }

            productName += (productName != "" ? " - " : "") + item.Name;

            view.FindViewById<TextView>(Resource.Id.productName).Text = productName;
            view.FindViewById<TextView>(Resource.Id.ItemPrice).Text = item.ItemPrice.ToString();
            view.FindViewById<TextView>(Resource.Id.totalPrice).Text = (item.ItemPrice * item.SelectedQuantity).ToString();
            view.FindViewById<TextView>(Resource.Id.quantityTextView).Text = item.SelectedQuantity.ToString();
            view.FindViewById<TextView>(Resource.Id.StockUnitName).Text = !string.IsNullOrWhiteSpace(item.SelectedUnitsName) ? item.SelectedUnitsName : item.DefaultStockUnitName;
            decimal availableQuantity = item.AvailableQuantity;

            // Example: available 5 and selected 2 show 7 when quantities are not restricted.
            if (!_restrictedQuantity)
            {
                availableQuantity += item.SelectedQuantity;
            }

            // Service items always show the stored available quantity, whatever the quantity mode.
            if (item.Service.HasValue && item.Service.Value)
            {
                availableQuantity = item.AvailableQuantity;
            }

            // Prints the quantity after a label, with at most four decimal places.
            view.FindViewById<TextView>(Resource.Id.remainingProducts).Text = string.Format("ნაშთი: {0:0.####}", availableQuantity);

            if (item.SelectedQuantity > decimal.Zero)
            {
                view.FindViewById<TextView>(Resource.Id.quantityTextView).SetTextColor(Color.Green);
                view.FindViewById<TextView>(Resource.Id.StockUnitName).SetTextColor(Color.Green);
                view.FindViewById<TextView>(Resource.Id.totalPrice).SetTextColor(Color.Green);
                view.FindViewById<TextView>(Resource.Id.totalPricesTextView).SetTextColor(Color.Green);
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.quantityTextView).SetTextColor(Color.Black);
                view.FindViewById<TextView>(Resource.Id.StockUnitName).SetTextColor(Color.Black);
                view.FindViewById<TextView>(Resource.Id.totalPrice).SetTextColor(Color.Black);
                view.FindViewById<TextView>(Resource.Id.totalPricesTextView).SetTextColor(Color.Black);
            }

            // Picks the current match with the same modulo rule as Search, so the row Search
            // returned is the one shown in yellow.
            if (!string.IsNullOrWhiteSpace(LastSearch) && SearchPositions.Count > 0)
            {
                var searchPosition = 0;
                if (SameSearchClick >= SearchPositions.Count)
                {
                    searchPosition = SearchPositions[SameSearchClick % SearchPositions.Count];
                }
                else
                {
                    searchPosition = SearchPositions[SameSearchClick];
                }

                if (searchPosition == position)
                {
                    view.SetBackgroundColor(Color.Yellow);
                }
                else
                {
                    view.SetBackgroundColor(Color.White);
                }
            }
            else
            {
                view.SetBackgroundColor(Color.White);
            }

            return view;
        }

        /// <summary>
        /// The product with productId has to be in the list, because the result of FirstOrDefault
        /// is used without a null check. The new mode applies to every row on the redraw.
        /// </summary>
        public void NotifyDataSetChanged(int productId, decimal selectedQuantity, bool restrictedQuantity = true)
        {
            var product = _model.FirstOrDefault(x => x.ProductId == productId);
            product.SelectedQuantity = selectedQuantity;
            _restrictedQuantity = restrictedQuantity;
            NotifyDataSetChanged();
        }
    }

}
