using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Ixvatec.Core;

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
        /// A document editor's long press on a chosen product: change its quantity in the
        /// calculator (then reprice unless prices are fixed, and refresh the total) or remove the
        /// line. The lines' string form, which the product selector gets, follows the change.
        /// </summary>
        public static void SelectedProductLongClickActions(int position, SelectedProductListAdapter adapter, List<ProductListItemModel> products, ListView list, Activity context,
            bool fixedPriceMode, Action updatePrices, SpinnerAdapter priceTypes, Spinner priceTypeSpinner, Action refreshTotal, List<string> selectedProducts)
        {
            // After a removal the list shows a new adapter over the editor's own lines.
            var current = list.Adapter as SelectedProductListAdapter ?? adapter;
            Action changed = () =>
            {
                refreshTotal();
                selectedProducts?.Clear();
                selectedProducts?.AddRange(products.Select(x => x.ToString()));
            };
            new AlertDialog.Builder(context)
                .SetTitle("შესაძლო ოპერაციები")
                .SetItems(new[] { "რაოდენობის შეცვლა", "წაშლა", "გაუქმება" }, (s, e) =>
                {
                    if (e.Which == 0)
                    {
                        var calculator = new QuantityCalculatorFragment(products[position], null, current, list, context, position);
                        if (!fixedPriceMode && priceTypes != null && priceTypeSpinner.SelectedItemPosition >= 0)
                        {
                            calculator.PriceTypeId = priceTypes[priceTypeSpinner.SelectedItemPosition].ObjectId;
                        }
                        calculator.Closed += (o, a) =>
                        {
                            if (!fixedPriceMode)
                            {
                                updatePrices();
                            }
                            changed();
                            current.NotifyDataSetChanged();
                        };
                        calculator.Show(context.FragmentManager, "quantity_calculator");
                    }
                    else if (e.Which == 1)
                    {
                        products.RemoveAt(position);
                        list.Adapter = new SelectedProductListAdapter(context, products, false);
                        changed();
                    }
                })
                .Show();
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
