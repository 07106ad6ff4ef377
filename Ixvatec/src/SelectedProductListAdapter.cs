using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Core;

namespace Ixvatec
{
    public class SelectedProductListAdapter : BaseAdapter<ProductListItemModel>
    {
        private Activity _context;
        private List<ProductListItemModel> _model;
        private bool _restrictedQuantity;

        //Constructor for adapter
        public SelectedProductListAdapter(Activity context, List<ProductListItemModel> model, bool restrictedQuantity = true)
        {
            _context = context;
            // A null model becomes an empty list so Count and ClearData never hit null.
            if (model == null)
            {
                model = new List<ProductListItemModel>();
            }

            _model = model;
            _restrictedQuantity = restrictedQuantity;
        }

        //Get item from array by position
        public override ProductListItemModel this[int position]
        {
            get { return _model[position]; }
        }

        //Get array of items count
        public override int Count
        {
            get { return _model.Count; }
        }

        //Get id of item
        public override long GetItemId(int position)
        {
            // The row id is the product id, so two rows for the same product share an id.
            return _model[position].ProductId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            //define list item view
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = _context.LayoutInflater.Inflate(Resource.Layout.xSelectedProductListItem, null);

            //Get model
            var model = _model[position];

            //Bind Unit Name
            view.FindViewById<TextView>(Resource.Id.selectedProdUnitNameLbl).Text = model.SelectedUnitsName;

            //define productName variable
            var productName = "";

            //If code not empty, assign it to product name label
            if (!string.IsNullOrWhiteSpace(model.Code))
            {
                productName += model.Code;
            }

            //If shortName not empty, check if productName empty or not and assign it to product name label
            if (!string.IsNullOrWhiteSpace(model.ShortName))
            {
                productName += (productName != "" ? " - " : "") + model.ShortName;
            }

            //Append name
            productName += (productName != "" ? " - " : "") + model.Name;

            //Bind product name
            view.FindViewById<TextView>(Resource.Id.selectedProductNameCodeAndShortName).Text = productName;

            //Round price
            model.ItemPrice = Math.Round(model.ItemPrice, ConfigValues.PriceRoundGrade);
            //Bind Item Price
            view.FindViewById<TextView>(Resource.Id.selectedProductItemPriceLbl).Text = model.ItemPrice.ToString();

            //Bind Total Price
            view.FindViewById<TextView>(Resource.Id.selectedProductSumPriceLbl).Text = model.TotalPrice.ToString();

            //Bind Selected Quantity
            view.FindViewById<TextView>(Resource.Id.SelectedProductUnitQuantity).Text = model.SelectedQuantity.ToString();

            //define and bind available quantity
            var availableQuantity = model.AvailableQuantity;
            // When quantities are not restricted, the stock figure shown adds back the chosen
            // quantity, so AvailableQuantity 10 with 3 chosen displays 13.
            if (!_restrictedQuantity)
            {
                availableQuantity += model.SelectedQuantity;
            }

            view.FindViewById<TextView>(Resource.Id.selectedProductAvailableQuantity).Text = string.Format("ნაშთი: {0}", availableQuantity);

            return view;
        }

        public void NotifyDataSetChanged(int productId, decimal selectedQuantity, bool restrictedQuantity = true)
        {
            // FirstOrDefault returns null when no product has this id, so an unknown id throws
            // here rather than being ignored.
            _model.FirstOrDefault(x => x.ProductId == productId).SelectedQuantity = selectedQuantity;
            // The restriction flag is replaced on every call and defaults to true, so callers that
            // leave it out switch the list back to restricted display.
            _restrictedQuantity = restrictedQuantity;

            NotifyDataSetChanged();
        }

        public void NotifyDataSetChangedByPosition(int position, decimal selectedQuantity, bool restrictedQuantity = true)
        {
            // ElementAt throws for a position outside the list.
            _model.ElementAt(position).SelectedQuantity = selectedQuantity;
            _restrictedQuantity = restrictedQuantity;

            NotifyDataSetChanged();
        }

        public void ClearData()
        {
            // The list is cleared in place without NotifyDataSetChanged, so the view refreshes
            // only when the caller notifies it; the caller's own list passed to the constructor is
            // emptied too.
            _model.Clear();
        }
    }
}
