/*
 * Lets a document editor pick products and quantities, and hands the chosen lines back as its
 * result. OnCreate reads the extras and wires the save button, the list taps, the search box and
 * the view model, then asks the view model to load. The adapter exists only after DataPopulated
 * has fired and been handled on the UI thread, so the search handlers fall back to position 0
 * until then. A tap opens the quantity calculator on the tapped row, and Save returns whatever the
 * view model reports as selected.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// The product list a document editor opens: prices and stock, search, a tap gives the
    /// quantity calculator. Save hands back "selected_products", the chosen lines in their string
    /// form. The extras: the chosen lines, the invoice being edited ("invoice_id"), whether the
    /// stock limits the quantity ("check_quantity", on unless given), the operation's
    /// "price_type_id" and whether a line's price type may change ("canChangePriceType").
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ProductSelectorActivity : Activity
    {
        private ProductSelectorViewModel _viewModel;
        private ProductListAdapter _adapter;
        private ListView _listView;
        private ProgressBar _progressBar;
        private bool _checkQuantity;
        private bool _canChangePriceType;
        private int? _priceTypeId;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ProductSelector);
            _checkQuantity = Intent.GetBooleanExtra("check_quantity", true);
            _canChangePriceType = Intent.GetBooleanExtra("canChangePriceType", false);
            // An int extra can't be told apart from a missing one by its value, so HasExtra
            // decides; with no extra, PriceTypeId stays null instead of 0.
            _priceTypeId = Intent.HasExtra("price_type_id") ? Intent.GetIntExtra("price_type_id", 0) : (int?)null;

            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarWithSaveButton);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.Title = "საქონლის არჩევა";
            ((Button)ActionBar.CustomView.FindViewById(Resource.Id.btnSave)).Click += (o, e) =>
            {
                var result = new Intent();
                // Save reads the view model, not the adapter, so it works even before the list has
                // loaded; _viewModel is already set by the time any click can happen.
                result.PutStringArrayListExtra("selected_products", _viewModel.SelectedProducts());
                SetResult(Result.Ok, result);
                Finish();
            };

            _progressBar = FindViewById<ProgressBar>(Resource.Id.productsProgressBar);
            _listView = FindViewById<ListView>(Resource.Id.productsListView);
            _listView.EmptyView = FindViewById<RelativeLayout>(Resource.Id.noProducts);
            _listView.ItemClick += (o, e) =>
            {
                // A tap needs rows, and rows come only from _adapter once the DataPopulated
                // handler has set it as the list's adapter, so _adapter is not null here.
                new QuantityCalculatorFragment(_adapter[e.Position], _adapter, null, _listView)
                {
                    CheckQuantity = _checkQuantity,
                    CanChangePriceType = _canChangePriceType,
                    PriceTypeId = _priceTypeId
                }.Show(FragmentManager, "quantity_calculator");
            };

            var search = FindViewById<SearchView>(Resource.Id.productSearch);
            search.SubmitButtonEnabled = true;
            search.QueryTextSubmit += (o, e) =>
            {
                // Before the data arrives _adapter is null, and the list scrolls to the top
                // instead.
                _listView.SmoothScrollToPosition(_adapter?.Search(e.Query) ?? 0);
                e.Handled = true;
            };
            search.Close += (o, e) =>
            {
                // Closing the search sends empty text to the adapter's Search and scrolls to the
                // position it returns, or to the top if nothing has loaded yet.
                _listView.SmoothScrollToPosition(_adapter?.Search("") ?? 0);
                e.Handled = true;
            };

            var invoiceId = Intent.GetIntExtra("invoice_id", 0);
            // invoice_id is 0 when the editor sends none.
            _viewModel = new ProductSelectorViewModel(Injection.GetInvoiceService(), invoiceId, _checkQuantity, _priceTypeId);
            // The sort is set before PopulateProducts runs, so the first load uses it; a missing
            // config entry leaves SortBy null.
            _viewModel.FilterModel.SortBy = Injection.GetConfigService().Get("ProductSelectorSortField")?.Value;
            // The handler moves to the UI thread before it replaces the adapter and hides the
            // progress bar.
            _viewModel.DataPopulated += (o, e) => RunOnUiThread(() =>
            {
                _adapter = new ProductListAdapter(this, _viewModel.Products, _checkQuantity);
                _listView.Adapter = _adapter;
                _progressBar.Visibility = ViewStates.Gone;
            });
            // A missing selected_products extra passes null to the view model.
            _viewModel.PopulateProducts(Intent.GetStringArrayListExtra("selected_products"));
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any menu item, the up arrow included, closes the selector without SetResult, so the
            // editor gets Canceled and no lines.
            Finish();
            return true;
        }
    }
}
