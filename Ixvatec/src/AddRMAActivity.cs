/*
 * Runs the screen that creates an RMA document on two pager tabs: general details (date, time,
 * document number, client, sale price type, comment) and the product lines. Product and client
 * pickers are started for a result, and their answers are merged into the view model, after which
 * line prices are recomputed either from the selected price type or from the client discount
 * alone, depending on the SetSingleCommodityPriceMode setting. Saving validates the form and asks
 * the view model to store the RMA; its RMASaved event then drives a chain of optional payment,
 * waybill and invoice screens, each returning through OnActivityResult, and ends by reopening
 * RMAListActivity with the new id. The dataChanged flag is shared by text watchers, pickers and
 * spinner handlers, and back or up navigation asks for confirmation while it is set. Most view
 * fields are assigned inside the tab fragment callbacks, which is why several methods null-check
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Ixvatec;
using Android.Views;
using Ixvatec.Core;
using Ixvatec.Activities;
using Android.Views.InputMethods;
using Android.Text;
using Android.Support.V4.App;
using Android.Support.V4.View;

namespace Ixvatec
{
    /// <summary>
    /// Portrait only; SingleTop reuses an instance already on top of the stack, and RMAListActivity
    /// is the parent used for up navigation.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ParentActivity = (typeof(RMAListActivity)))]
    public class AddRMAActivity : FragmentActivity
    {
        /// <summary>
        /// Request codes sent with StartActivityForResult so OnActivityResult can tell which
        /// launched screen is answering; each code belongs to exactly one target screen.
        /// </summary>
        const int _productSelectorRequestCode = 1;
        const int _clientSelectorRequestCode = 2;
        const int _createPaymentRequestCode = 3;
        const int _waybillFormRequestCode = 4;
        const int _invoiceFormRequestCode = 5;
        /// <summary>
        /// Read once from config in OnCreate. When true, the price type spinner is hidden, prices
        /// follow only the client discount, and SalesPriceTypeId is cleared before saving.
        /// </summary>
        bool _setSingleCommodityPriceMode;
        ConfigAdapter _configAdapter;
        /// <summary>
        /// Stays 0 until HandleRMASaved stores the id reported by the view model; a negative value
        /// means the save failed. The follow-up screens receive it as "invoice_id" and the list
        /// screen as "id".
        /// </summary>
        private int newRmaId = 0;
        /// <summary>
        /// Set by text watchers, picker results and later price type changes; OnOptionsItemSelected
        /// reads it to decide whether to ask before leaving.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// Product entries as hyphen-separated strings in the format RefreshSelectedProductsList
        /// parses; the list is passed back to the product picker so it can show the current
        /// selection.
        /// </summary>
        List<string> _selectedProducts;
        SelectedProductListAdapter _selectedProductListAdapter;
        SpinnerAdapter _priceTypesAdapter;
        /// <summary>
        /// Set the first time the products tab is shown.
        /// </summary>
        bool _productsDataPopulated = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.addrma);
            // The config flag must be read before InitTabs, because the general info fragment
            // callback checks it to decide whether to show and load price types.
            _configAdapter = ConfigAdapter.GetConfigAdapter();
            _setSingleCommodityPriceMode = _configAdapter.Config["SetSingleCommodityPriceMode"];
            _selectedProducts = new List<string>();
            // Created before InitTabs because the fragment callbacks write ViewModel.Client.Date
            // and read client fields while building their views.
            ViewModel = new AddRMAViewModel(Injection.GetInvoiceService(), Injection.GetRMAService());
            InitActionBar();
            InitTabs();
            // Handlers are attached after the tabs are set up; each one switches to the UI thread
            // before touching views.
            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.RMASaved += HandleRMASaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;
        }

        public override void OnBackPressed()
        {
            // Back is routed through the same path as the up button, with a null item, so both get
            // the same unsaved-changes prompt.
            this.OnOptionsItemSelected(null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // With unsaved changes a dialog is shown and true is returned so nothing else handles
            // the press; "no" only closes the dialog and "yes" finishes the activity. Without
            // changes the activity finishes at once and the base class handles the item.
            if (dataChanged)
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                builder.SetNegativeButton("არა", (alert, args) =>
                {

                });
                builder.SetPositiveButton("დიახ", (alert, args) =>
                {
                    Finish();
                });
                builder.Show();

                return true;
            }
            else
            {
                Finish();
                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// The request-code checks are independent ifs, so exactly one branch runs for a known
        /// code; the payment, waybill and invoice branches continue the post-save chain started in
        /// HandleRMASaved.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The picker returns its whole selection, not a difference, so the view model
                    // list is cleared and rebuilt from these strings and earlier lines are
                    // replaced.
                    IList<string> selectedProducts = data.GetStringArrayListExtra("selected_products");
                    if (selectedProducts != null)
                    {
                        // Clearing must come first, because RefreshSelectedProductsList appends
                        // every parsed string to ViewModel.SelectedProducts.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProducts.ToList();
                        RefreshSelectedProductsList();
                        dataChanged = true;
                        // Freshly parsed lines carry the picker's prices, so they are repriced
                        // right away by the same path that the current mode uses everywhere else.
                        if (!_setSingleCommodityPriceMode)
                        {
                            this.UpdatePricesDependingOnPriceType();
                        }
                        else
                        {
                            this.UpdatePricesDependingOnClientDiscount();
                        }
                    }
                }
            }
            if (requestCode == _clientSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // Missing extras give 0 for the id and discount and null for the strings.
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0);
                    // Convert.ToInt32 turns a null string into 0, so a client without a sale price
                    // type takes the else branch.
                    if (Convert.ToInt32(data.GetStringExtra("client_salepricetype")) > 0)
                    {
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                        // IndexOf of a null FirstOrDefault result is -1 when the price type is not
                        // in the list; in single-price mode no types are loaded and -1 is used as
                        // well. The spinner selection is then set before the client view is
                        // refreshed.
                        _priceType.SetSelection(ViewModel.SalePriceTypes?.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)) ?? -1);
                        // Removed first, so a returning client selection does not subscribe the
                        // handler once more.
                        _priceType.ItemSelected -= priceType_ItemSelected;
                        _priceType.ItemSelected += priceType_ItemSelected;
                        // This refresh keeps the selection made just above.
                        this.UpdateClientViewDependingOnModel();
                        if (!_setSingleCommodityPriceMode)
                        {
                            this.UpdatePricesDependingOnPriceType();
                        }
                        else
                        {
                            this.UpdatePricesDependingOnClientDiscount();
                        }
                    }
                    else
                    {
                        // A client without its own price type leaves the spinner as it is and only
                        // reapplies the new client discount to the stored base prices, in either
                        // mode.
                        this.UpdateClientViewDependingOnModel();
                        this.UpdatePricesDependingOnClientDiscount();
                    }
                    dataChanged = true;
                }
            }
            if (requestCode == _createPaymentRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The payment is linked only when the payment screen reported an id and the
                    // RMA was saved with a positive id.
                    int pmtId = data.GetIntExtra("payment_id", 0);
                    if (pmtId != 0 && newRmaId > 0)
                    {
                        ViewModel.UpdatePaymentId(newRmaId, pmtId);
                    }
                }
                // This runs whatever the payment screen's result code is, so cancelling the
                // payment still moves on to the upload step. RSUploadType 0 starts with the
                // waybill; any other value goes straight to the invoice step.
                if (_configAdapter.Config["RSUploadType"] == 0)
                {
                    TryUploadWaybill();
                }
                else
                {
                    TryUploadInvoice();
                }
            }
            // The waybill form's result code is not checked; the invoice step runs next, which in
            // RSUploadType 0 falls through to returning to the list.
            if (requestCode == _waybillFormRequestCode)
            {
                TryUploadInvoice();
            }
            if (requestCode == _invoiceFormRequestCode)
            {
                // ClearTop brings back the existing RMAListActivity rather than stacking a new
                // one, and "id" tells it which RMA was just created.
                Intent intent = new Intent(BaseContext, typeof(RMAListActivity))
                    .AddFlags(ActivityFlags.ClearTop)
                    .PutExtra("id", newRmaId);
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// Handles the view model's save result, where e is the new RMA id, and decides the next
        /// screen in the post-save chain.
        /// </summary>
        private void HandleRMASaved(object sender, int e)
        {
            RunOnUiThread(() =>
            {
                this.newRmaId = e;
                _progressBarClients.Visibility = ViewStates.Gone;
                // On failure the progress bar is already hidden and the save button becomes
                // clickable again, so the user can retry with the same form.
                if (newRmaId < 0)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    alert.SetNeutralButton("გასაგებია", (c, ev) =>
                    {
                    });
                    alert.Show();
                    _save.Clickable = true;
                }
                else
                {
                    // With ShouldAddPayment the payment form is opened with the client's details
                    // and the document total; its answer comes back as _createPaymentRequestCode,
                    // which then continues to the upload step.
                    if (_configAdapter.Config["ShouldAddPayment"])
                    {
                        Intent intent = new Intent(this.BaseContext, typeof(AddPaymentActivity));
                        intent.PutExtra("from_invoice_form", true);
                        intent.PutExtra("rma", true);
                        intent.PutExtra("client_id", ViewModel.Client.ClientId);
                        intent.PutExtra("client_name", ViewModel.Client.ClientName);
                        intent.PutExtra("client_ident_no", ViewModel.Client.IdentificationNumber);
                        intent.PutExtra("client_short_name", ViewModel.Client.ClientShortName);
                        intent.PutExtra("client_legal_address", ViewModel.Client.ClientLegalAddress);
                        intent.PutExtra("client_real_address", ViewModel.Client.ClientRealAddress);
                        // The amount is the sum of the line totals rounded to AmountRoundGrade,
                        // e.g. lines of 1026 and 54.5 give 1080.5.
                        intent.PutExtra("amount", (double)Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                        StartActivityForResult(intent, _createPaymentRequestCode);
                    }
                    else
                    {
                        if (_configAdapter.Config["RSUploadType"] == 0)
                        {
                            TryUploadWaybill();
                        }
                        else
                        {
                            TryUploadInvoice();
                        }
                    }
                }
            });
        }

        private void HandleProductsPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
            });
        }
        /// <summary>
        /// Builds the spinner's items from the loaded price types, using the type id as ObjectId
        /// and its name as text; the rest of the code reads the chosen type back through
        /// _priceType.SelectedItemPosition and this adapter.
        /// </summary>
        private void HandleSalePriceTypesPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                _priceTypesAdapter = new SpinnerAdapter(this, ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel() { ObjectId = x.SalePriceTypeId, ObjectText = x.Name }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
            });
        }

        /// <summary>
        /// Index 1 is the products tab; arriving there with no lines opens the product picker
        /// straight away.
        /// </summary>
        private void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            if (indexOfTab == 1)
            {
                if (ViewModel.SelectedProducts == null || (ViewModel.SelectedProducts != null && ViewModel.SelectedProducts.Count == 0))
                {
                    _createProductList.CallOnClick();
                }
                if (!_productsDataPopulated)
                {
                    _productsDataPopulated = true;
                }
            }
        }

        /// <summary>
        /// The checks run in order and only the first failing one is reported; the duplicate
        /// document number check runs last, after the cheaper form checks have passed.
        /// </summary>
        void SaveRMAClicked(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                if (string.IsNullOrWhiteSpace(_calendarText.Text))
                {
                    ShowValidationErrorMessage("აირჩიეთ თარიღი!");
                }
                else if (string.IsNullOrWhiteSpace(_documentNumber.Text))
                {
                    ShowValidationErrorMessage("შეავსეთ დოკუმენტის ნომერი!");
                }
                else if (ViewModel.Client.ClientId == 0)
                {
                    ShowValidationErrorMessage("აირჩიეთ კლიენტი!");
                }
                else if (ViewModel.SelectedProducts == null || ViewModel.SelectedProducts.Count == 0 || !ViewModel.SelectedProducts.Any(x => x.SelectedQuantity > 0))
                {
                    ShowValidationErrorMessage("საქონელი არ არის არჩეული!");
                }
                else if (ViewModel.DocumentNumberExists(_documentNumber.Text))
                {
                    ShowValidationErrorMessage("დოკუმენტის ამ ნომრით უკვე არსებობს, გთხოვთ მიუთითოთ სხვა");
                }
                else
                {
                    // The button is disabled until HandleRMASaved reports back, which turns it on
                    // again only on failure, so one tap cannot start two saves.
                    _save.Clickable = false;
                    _progressBarClients.Visibility = ViewStates.Visible;
                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                    ViewModel.Client.Comment = _comment.Text;
                    // Keeps only the picked day and adds hours and minutes from the spinner
                    // positions, which equal their values because the lists run from 0; positions
                    // 14 and 30 give 14:30 with the current clock's seconds.
                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition).AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                    if (_setSingleCommodityPriceMode)
                    {
                        ViewModel.Client.SalesPriceTypeId = null;
                    }
                    // The result arrives later through the RMASaved event and is handled in
                    // HandleRMASaved.
                    ViewModel.SaveRMA();
                }
            });
        }

        /// <summary>
        /// Opens the product picker with the current selection; its answer is handled under
        /// _productSelectorRequestCode.
        /// </summary>
        void CreateProductListClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(ProductSelectorActivity));
            _selectedProducts = _selectedProducts ?? new List<string>();
            intent.PutStringArrayListExtra("selected_products", _selectedProducts);
            intent.PutExtra("invoice_id", 0);
            intent.PutExtra("check_quantity", false);
            if (!_setSingleCommodityPriceMode)
            {
                // This needs the price type adapter to be populated and have a selection. Before
                // the types load there is no adapter, and the picker waits for the next tap.
                if (_priceTypesAdapter == null)
                {
                    return;
                }
                // The picker gets the id of the price type at the spinner's current position.
                intent.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }
            StartActivityForResult(intent, _productSelectorRequestCode);
        }

        /// <summary>
        /// Passes the current client id, 0 when none is chosen yet; the picker's answer is handled
        /// under _clientSelectorRequestCode.
        /// </summary>
        void SelectClientClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
            intent.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(intent, _clientSelectorRequestCode);
        }

        /// <summary>
        /// Copies the chosen price type's id and name to the client record and, in price-type mode,
        /// reprices every line with it.
        /// </summary>
        private void priceType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            SpinnerItemModel priceType = _priceTypesAdapter[e.Position];
            ViewModel.Client.SalesPriceTypeId = priceType.ObjectId;
            ViewModel.Client.SalesPriceTypeName = priceType.ObjectText;
            // The handler is added on the first call and only moved by later ones. dataChanged is
            // set only from the second spinner selection on, so the initial automatic selection
            // does not mark the form dirty.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;
            if (!_setSingleCommodityPriceMode)
            {
                this.UpdatePricesDependingOnPriceType();
            }
        }

        void priceType_DataChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Attached by priceType_ItemSelected, so it runs only on selections that come after
            // the handler was added.
            dataChanged = true;
        }

        /// <summary>
        /// Rebuilds the string list from the view model's lines, using each item's ToString as its
        /// entry, so the next picker launch sees the lines as they are now, including edits made on
        /// this screen.
        /// </summary>
        void UpdateSelectedProducts()
        {
            _selectedProducts.Clear();
            foreach (ProductListItemModel product in ViewModel.SelectedProducts)
            {
                _selectedProducts = _selectedProducts ?? new List<string>();
                _selectedProducts.Add(product.ToString());
            }
        }

        void TryUploadWaybill()
        {
            // This is true when every product is a service (including
            // an empty list). Uploads are skipped in that case, because there are no goods to
            // ship.
            bool allProductsAreServices = ViewModel.SelectedProducts.All(x => x.Service.HasValue && x.Service.Value);
            // Opening the waybill form leads, through _waybillFormRequestCode, to
            // TryUploadInvoice; otherwise the activity returns to the list with the new id.
            if (!allProductsAreServices && _configAdapter.Config["ShouldUploadWaybill"])
            {
                Intent intent = new Intent(BaseContext, typeof(CreateWaybillActivity));
                intent.PutExtra("invoice_id", newRmaId);
                StartActivityForResult(intent, _waybillFormRequestCode);
            }
            else
            {
                Intent intent = new Intent(BaseContext, typeof(RMAListActivity))
                    .AddFlags(ActivityFlags.ClearTop)
                    .PutExtra("id", newRmaId);
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// Opens the invoice form only when there are goods, ShouldUploadWaybill is on and
        /// RSUploadType is 1; in RSUploadType 0 this always takes the return-to-list branch, which
        /// ends the chain after the waybill step.
        /// </summary>
        void TryUploadInvoice()
        {
            bool allProductsAreServices = ViewModel.SelectedProducts.All(x => x.Service.HasValue && x.Service.Value);
            if (!allProductsAreServices && _configAdapter.Config["ShouldUploadWaybill"] && _configAdapter.Config["RSUploadType"] == 1)
            {
                Intent intent = new Intent(BaseContext, typeof(CreateInvoiceActivity));
                intent.PutExtra("invoice_id", newRmaId);
                StartActivityForResult(intent, _invoiceFormRequestCode);
            }
            else
            {
                Intent intent = new Intent(BaseContext, typeof(RMAListActivity))
                    .AddFlags(ActivityFlags.ClearTop)
                    .PutExtra("id", newRmaId);
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// Reprices every line from the price type chosen in the spinner. Lines for which the
        /// product service returns no price record keep their current prices.
        /// </summary>
        void UpdatePricesDependingOnPriceType()
        {
            IProductService productService = Injection.GetProductService();
            // Reads the type id through the adapter, so the adapter must be loaded and the spinner
            // must have a valid position.
            int priceTypeId = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;
            if (ViewModel.SelectedProducts != null)
            {
                // Brings the string list in line with the view model first, so the picker's next
                // preselection matches these lines.
                UpdateSelectedProducts();

                foreach (ProductListItemModel product in ViewModel.SelectedProducts)
                {
                    SalesPriceTypeWithProductModel salesPriceTypeWithProduct = productService.GetSalesPriceByTypeAndProduct(product.ProductId, priceTypeId);
                    if (salesPriceTypeWithProduct != null)
                    {
                        // The stored DefaultPrice already has the price-type discount applied;
                        // dividing by (1 - DiscountPercent/100) recovers the undiscounted price.
                        // Example: DefaultPrice 90 with 10% gives 90 / 0.9 = 100. A
                        // DiscountPercent of 100 leaves nothing to go back from, so the line keeps
                        // its undiscounted price.
                        product.DefaultItemPrice = salesPriceTypeWithProduct.DiscountPercent == 100 ? product.DefaultItemPrice : salesPriceTypeWithProduct.DefaultPrice / (1 - salesPriceTypeWithProduct.DiscountPercent / 100);
                        // The per-type price becomes the base that
                        // UpdatePricesDependingOnClientDiscount scales later, so a client change
                        // reapplies its discount to this value.
                        product.ItemPriceWithoutClientDiscount = salesPriceTypeWithProduct.DefaultPrice;
                        // The unit multiplier scales both terms, so the price-type discount is
                        // taken off the whole measure. Example: default 100, measure 6, discount
                        // 10% gives 600 - 60 = 540.
                        decimal itemPrice = product.DefaultItemPrice * product.SelectedStockUnitMeasure - product.DefaultItemPrice * salesPriceTypeWithProduct.DiscountPercent / 100 * product.SelectedStockUnitMeasure;
                        // The client discount is taken off after the price-type discount and the
                        // result is rounded to PriceRoundGrade; continuing the example, 540 with a
                        // 5% client discount gives 513.
                        product.ItemPrice = Math.Round(itemPrice - itemPrice * (decimal)ViewModel.Client.DiscountPercent / 100, ConfigValues.PriceRoundGrade);
                        // The line total is price times selected quantity rounded to
                        // AmountRoundGrade, e.g. 513 × 2 = 1026.
                        decimal total = product.ItemPrice * product.SelectedQuantity;
                        product.TotalPrice = Math.Round(total, ConfigValues.AmountRoundGrade);
                    }
                }
                // The list adapter exists only after RefreshSelectedProductsList has run, hence
                // the null check.
                if (_selectedProductListAdapter != null)
                {
                    _selectedProductListAdapter.NotifyDataSetChanged();
                }
                if (_summaryPriceOfSelectedProducts != null)
                {
                    _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                }
            }
        }

        /// <summary>
        /// Reprices every line from its stored base price and the client discount only, without
        /// looking up price types; used in single-price mode and when a chosen client has no price
        /// type.
        /// </summary>
        void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (ProductListItemModel product in ViewModel.SelectedProducts)
                {
                    // A zero base price is treated as "not yet captured", so the current ItemPrice
                    // becomes the base. The picker's ItemPrice is for the selected unit, so it is
                    // divided by the measure to give the base unit's price. After that, repeated
                    // discount changes apply to the same base instead of compounding on an
                    // already discounted price.
                    if (product.ItemPriceWithoutClientDiscount == 0)
                    {
                        // For example, an ItemPrice of 120 for a unit measure of 12 stores a base
                        // of 10.
                        product.ItemPriceWithoutClientDiscount = product.ItemPrice / product.SelectedStockUnitMeasure;
                    }
                    // As in the price-type path, the whole base price is scaled by the unit
                    // measure. Example: base 10, measure 12, client discount 5% gives 120 - 6 =
                    // 114 per selected unit.
                    decimal itemPrice = product.ItemPriceWithoutClientDiscount * product.SelectedStockUnitMeasure;
                    // Rounded to PriceRoundGrade; the total below uses the rounded unit price, so
                    // the rounding carries into the total.
                    product.ItemPrice = Math.Round(itemPrice - itemPrice * (decimal)ViewModel.Client.DiscountPercent / 100, ConfigValues.PriceRoundGrade);
                    decimal total = product.ItemPrice * product.SelectedQuantity;
                    product.TotalPrice = Math.Round(total, ConfigValues.AmountRoundGrade);
                }
                if (_selectedProductListAdapter != null)
                {
                    _selectedProductListAdapter.NotifyDataSetChanged();
                }
                if (_summaryPriceOfSelectedProducts != null)
                {
                    _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                }
            }
        }

        /// <summary>
        /// Shows a modal error titled with a fixed heading and one dismiss button; it changes no
        /// state, so the form stays as the user left it.
        /// </summary>
        void ShowValidationErrorMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("შეცდომა");
            alert.SetMessage(message);
            alert.SetNeutralButton("გასაგებია", (c, ev) =>
            {
            });
            alert.Show();
        }

        /// <summary>
        /// Copies the client record into the general and products tabs; the client button falls
        /// back to its prompt text when no name is set.
        /// </summary>
        void UpdateClientViewDependingOnModel()
        {
            // The current position is reselected whenever types exist, so a client's own price
            // type chosen just before stays selected.
            if (_priceTypesAdapter != null && _priceTypesAdapter.Count > 0)
            {
                _priceType.SetSelection(_priceType.SelectedItemPosition);
            }
            _selectClient.Text = string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName;
            _identificationNumber.Text = ViewModel.Client.IdentificationNumber;
            // The same client discount is shown on both tabs, so both labels are updated together.
            _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
            _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
        }

        /// <summary>
        /// Parses every entry in _selectedProducts into a ProductListItemModel, appends it to the
        /// view model, then rebuilds the list adapter, the total label and the list height.
        /// </summary>
        private void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {
                // The caller clears the view model list first, so in that path the count equals
                // the number of entries parsed here.
                _selectedProductCount.Text = $"სულ ჩანაწერი: {_selectedProducts.Count + ViewModel.SelectedProducts.Count}";
                if (_selectedProducts.Count > 0)
                {
                    foreach (string product in _selectedProducts)
                    {
                        // Fields in order: 0 id, 1 selected quantity, 2 unit id, 3 unit name, 4
                        // unit measure, 5 item price, 6 optional price type id, 7 default price, 8
                        // to 10 code, name and short name, 11 quantity, 12 service flag. Since '-'
                        // separates fields, the text fields carry '^' in place of '-', which is
                        // put back here.
                        string[] productValues = product.Split('-');
                        int id = int.Parse(productValues[0]);
                        decimal selectedQuantity = decimal.Parse(productValues[1]);
                        int? selectedUnitsId = int.Parse(productValues[2]);
                        string selectedUnitsName = productValues[3];
                        decimal selectedStockUnitMeasure = decimal.Parse(productValues[4]);
                        decimal itemPrice = decimal.Parse(productValues[5]);
                        decimal defaultItemPrice = decimal.Parse(productValues[7]);
                        string productCode = productValues[8].Replace('^', '-');
                        string productName = productValues[9].Replace('^', '-');
                        string productShortName = productValues[10].Replace('^', '-');
                        decimal quantity = decimal.Parse(productValues[11]);
                        bool service = bool.Parse(productValues[12]);
                        // An empty sixth field means the line has no price type, which is kept as
                        // null.
                        int? salePriceTypeId = null;
                        if (!string.IsNullOrWhiteSpace(productValues[6]))
                        {
                            salePriceTypeId = int.Parse(productValues[6]);
                        }
                        // The starting TotalPrice is unrounded; the repricing that the caller runs
                        // next replaces it with a rounded value.
                        ProductListItemModel productItem = new ProductListItemModel()
                        {
                            ProductId = id,
                            Code = productCode,
                            Name = productName,
                            ShortName = productShortName,
                            SalesPriceTypeId = salePriceTypeId,
                            ItemPrice = itemPrice,
                            SelectedUnitsID = selectedUnitsId,
                            SelectedUnitsName = selectedUnitsName,
                            SelectedStockUnitMeasure = selectedStockUnitMeasure,
                            DefaultItemPrice = defaultItemPrice,
                            Service = service,
                            SelectedQuantity = selectedQuantity,
                            Quantity = quantity,
                            TotalPrice = selectedQuantity * itemPrice
                        };
                        ViewModel.SelectedProducts.Add(productItem);
                    }
                }
                _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                // A new adapter is made on every refresh, and the list height is then recalculated
                // to fit all rows.
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts, false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
            });
        }

        /// <summary>
        /// Switches the action bar to tab navigation and puts a custom view in it whose button
        /// saves the form through SaveRMAClicked.
        /// </summary>
        private void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.abs_add_price);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetIcon(new ColorDrawable(Color.Transparent));
            ActionBar.SetTitle(Resource.String.add_rma);
            _save = (Button)ActionBar.CustomView.FindViewById(Resource.Id.editButton);
            _save.Click += SaveRMAClicked;
            // On Android P and older, the non-public setHasEmbeddedTabs is called through
            // reflection with false; on newer versions this step is skipped.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                Java.Lang.Reflect.Method method = ActionBar.Class.GetDeclaredMethod("setHasEmbeddedTabs", Java.Lang.Boolean.Type);
                method.Accessible = true;
                method.Invoke(ActionBar, false);
            }
        }
        /// <summary>
        /// Registers two fragment builders on the pager adapter, general info first and products
        /// second, then ties pager pages to action bar tabs. The view fields used by the rest of
        /// the class are assigned inside these builders.
        /// </summary>
        private void InitTabs()
        {
            pager = FindViewById<ViewPager>(Resource.Id.pager);
            _addRMAPagerAdapter = new IxvatecTabPagerAdapter(SupportFragmentManager);
            _addRMAPagerAdapter.AddFragmentView((i, v, b) =>
            {
                View fragment = i.Inflate(Resource.Layout.add_rma_general_info, v, false);
                _calendarText = fragment.FindViewById<TextView>(Resource.Id.add_rma__calendar_text);
                // Today is shown and stored before the watcher below is attached, so this default
                // does not mark the form as changed and saving without picking a date uses today.
                _calendarText.Text = DateTime.Today.ToString("dd/MM/yyyy");
                ViewModel.Client.Date = DateTime.Today;
                // Any later change, including the one onDateSet makes, sets dataChanged.
                _calendarText.TextChanged += (a, args) =>
                {
                    dataChanged = true;
                };
                _calendarImage = fragment.FindViewById<ImageButton>(Resource.Id.add_rma__image_button_calendar);
                _calendarImage.Click += (o, e) =>
                {
                    // DatePickerDialog months run from 0, hence Month - 1; the dialog always opens
                    // on today rather than on the last date picked.
                    var dialog = new DatePickerDialog(this, onDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                    dialog.Show();
                };
                _documentNumber = fragment.FindViewById<EditText>(Resource.Id.add_rma_document_no_field);
                // Filled before its watcher is attached, so the initial value does not count as a
                // change; the discount field below works the same way.
                _documentNumber.Text = ViewModel.Client.DocumentNumber;
                _documentNumber.TextChanged += (a, args) =>
                {
                    dataChanged = true;
                };
                _txtDiscountPercentClient = fragment.FindViewById<EditText>(Resource.Id.add_rma__discount);
                _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
                _txtDiscountPercentClient.TextChanged += (a, args) =>
                {
                    dataChanged = true;
                };
                _selectClient = fragment.FindViewById<Button>(Resource.Id.add_rma_select_client_button);
                _selectClient.Click += SelectClientClicked;
                _identificationNumber = fragment.FindViewById<EditText>(Resource.Id.add_rma_tin);
                _priceType = fragment.FindViewById<Spinner>(Resource.Id.add_rma__spinner_sales_price_select);
                // In price-type mode the spinner handler is attached and the types are requested;
                // HandleSalePriceTypesPopulated fills the spinner once they arrive.
                if (!_setSingleCommodityPriceMode)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;
                    this.ViewModel.PopulateSalePriceTypes();
                }
                else
                {
                    // Invisible rather than Gone, so the spinner and its label still take up their
                    // space in the layout.
                    _priceType.Visibility = ViewStates.Invisible;
                    fragment.FindViewById<TextView>(Resource.Id.add_rma__text_sales_price).Visibility = ViewStates.Invisible;
                }
                _comment = fragment.FindViewById<EditText>(Resource.Id.add_invoice_comment);
                _comment.TextChanged += (a, args) =>
                {
                    dataChanged = true;
                };
                _spinnerHour = fragment.FindViewById<Spinner>(Resource.Id.add_rma_spinner_time_hour);
                _spinnerMinute = fragment.FindViewById<Spinner>(Resource.Id.add_rma_spinnner_time_minute);
                List<SpinnerItemModel> hoursList = new List<SpinnerItemModel>();
                // Hours 0 to 23 and, below, minutes 0 to 59 make each position equal its value,
                // which SaveRMAClicked relies on.
                for (int hour = 0; hour < 24; hour++)
                {
                    hoursList.Add(new SpinnerItemModel()
                    {
                        ObjectId = hour,
                        ObjectText = hour.ToString()
                    });
                }
                _hoursAdapter = new SpinnerAdapter(this, hoursList);
                _spinnerHour.Adapter = _hoursAdapter;
                // Both time spinners start at the current hour and minute.
                _spinnerHour.SetSelection(DateTime.Now.Hour);
                List<SpinnerItemModel> minutesList = new List<SpinnerItemModel>();
                for (int minute = 0; minute < 60; minute++)
                {
                    minutesList.Add(new SpinnerItemModel()
                    {
                        ObjectId = minute,
                        ObjectText = minute.ToString()
                    });
                }
                _minutesAdapter = new SpinnerAdapter(this, minutesList);
                _spinnerMinute.Adapter = _minutesAdapter;
                _spinnerMinute.SetSelection(DateTime.Now.Minute);
                // This progress bar is shown while a save runs and hidden by HandleRMASaved.
                _progressBarClients = fragment.FindViewById<ProgressBar>(Resource.Id.progress_bar);
                _progressBarClients.Visibility = ViewStates.Invisible;
                return fragment;
            });
            _addRMAPagerAdapter.AddFragmentView((i, v, b) =>
            {
                View fragment = i.Inflate(Resource.Layout.add_rma_products, v, false);
                _progressBarProducts = fragment.FindViewById<ProgressBar>(Resource.Id.progress_bar);
                _progressBarProducts.Visibility = ViewStates.Gone;
                _createProductList = fragment.FindViewById<Button>(Resource.Id.addInvoiceProductsList);
                _createProductList.Click += CreateProductListClick;
                _selectedProductList = fragment.FindViewById<ListView>(Resource.Id.add_invoice_product_list);
                // Long-click actions on a line are delegated to Utility, with callbacks to reprice
                // all lines and to refresh the total label; any long click marks the form as
                // changed.
                _selectedProductList.ItemLongClick += (s, e) =>
                {
                    Utility.SelectedProductLongClickActions(
                        e.Position, _selectedProductListAdapter, ViewModel.SelectedProducts, _selectedProductList,
                        this, _setSingleCommodityPriceMode, () => UpdatePricesDependingOnPriceType(),
                        _priceTypesAdapter, _priceType, () =>
                        {
                            if (_summaryPriceOfSelectedProducts != null)
                            {
                                _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                            }
                        }, _selectedProducts);
                    dataChanged = true;
                };
                _txtDiscountPercentProduct = fragment.FindViewById<TextView>(Resource.Id.add_rma__discount_percentages__client);
                _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
                _selectedProductCount = fragment.FindViewById<TextView>(Resource.Id.add_rma__product_count);
                _summaryPriceOfSelectedProducts = fragment.FindViewById<TextView>(Resource.Id.add_rma__total_price);
                return fragment;
            });
            // The listener reports page changes to HandleTabIndexChanged, which opens the product
            // picker when the products tab is reached with no lines.
            pager.Adapter = _addRMAPagerAdapter;
            ViewPageListenerForActionBar listenerForActionBar = new ViewPageListenerForActionBar(ActionBar);
            listenerForActionBar.IndexChanged += HandleTabIndexChanged;
            pager.SetOnPageChangeListener(listenerForActionBar);
            // Two tabs are added for pages 0 and 1, each given a custom layout whose label is set
            // separately.
            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.general_info), 0));
            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.products), 1));
            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.abs_add_invoice_layout);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.abs_add_invoice_layout);
            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.tab_name).SetText(Resource.String.general_info);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.tab_name).SetText(Resource.String.products);
            // The screen always opens on the general info page.
            pager.CurrentItem = 0;
        }

        /// <summary>
        /// Stores the whole picked date, whose time of day is replaced at save; setting the text
        /// also fires its watcher, which marks the form as changed.
        /// </summary>
        public void onDateSet(Object sender, DatePickerDialog.DateSetEventArgs e)
        {
            ViewModel.Client.Date = e.Date;
            _calendarText.Text = e.Date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Holds the client record and product lines that every handler reads and writes, and
        /// raises the events that OnCreate subscribes to.
        /// </summary>
        private AddRMAViewModel ViewModel { get; set; }
        ListView _selectedProductList;
        Button _save;
        /// <summary>
        /// The products bar is hidden when its tab is built; the clients bar is the one shown
        /// during a save.
        /// </summary>
        private ProgressBar _progressBarProducts, _progressBarClients;
        TextView _calendarText;
        ImageButton _calendarImage;
        EditText _documentNumber;
        Button _selectClient;
        TextView _selectedProductCount;
        TextView _summaryPriceOfSelectedProducts;
        EditText _identificationNumber;
        EditText _txtDiscountPercentClient;
        TextView _txtDiscountPercentProduct;
        //Spinner sales price
        Spinner _priceType;

        #region Nodes
        //Comment node
        EditText _comment;
        /// <summary>
        /// Button on the products tab that opens the product picker; HandleTabIndexChanged also
        /// triggers it with CallOnClick.
        /// </summary>
        Button _createProductList;

        /// <summary>
        /// Adapters for the hour and minute spinners, built once in InitTabs.
        /// </summary>
        SpinnerAdapter _hoursAdapter;
        SpinnerAdapter _minutesAdapter;

        // Time
        Spinner _spinnerHour, _spinnerMinute;
        #endregion

        #region Pager
        /// <summary>
        /// Pager holding the two tab pages; the adapter builds each page's view from the callbacks
        /// registered in InitTabs.
        /// </summary>
        ViewPager pager;
        IxvatecTabPagerAdapter _addRMAPagerAdapter;
        #endregion



    }
}
