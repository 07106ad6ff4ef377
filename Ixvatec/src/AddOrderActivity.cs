/*
 * Collects a new sales order on two swipeable tabs, a header tab with dates, document number,
 * client, price type and comment, and a products tab, then passes it to AddOrderViewModel to be
 * saved. Client and product choices come back from separate selector activities through
 * OnActivityResult. That method copies the results into ViewModel and reprices every line, either
 * from the chosen sale price type or, in single-commodity-price mode, from the client discount
 * alone. Views are looked up inside the fragment lambdas in InitTabs, so fields such as
 * _summaryPriceOfSelectedProducts can still be null, and several methods check for that before
 * using them. The dataChanged flag is set by text, spinner and list edits and decides whether
 * leaving asks for confirmation. Saving validates the form, adds the chosen times to the dates and
 * waits for OrderSaved, which either returns to OrderListActivity or reports an error.
 */
namespace Ixvatec
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using SupportFragment = Android.Support.V4.App.Fragment;
    using SupportPagerAdapter = Android.Support.V4.App.FragmentPagerAdapter;
    using Android.Support.V4.App;
    using Android.Support.V4.View;
    using Android.Views;
    using Android.Widget;
    using Ixvatec.Core;

    /// <summary>
    /// Locks the screen to portrait, keeps a single instance through SingleTask, and names
    /// OrderListActivity as the up-navigation parent.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, ParentActivity = typeof(OrderListActivity))]
    public class AddOrderActivity : FragmentActivity
    {
        /// <summary>
        /// Holds the Client header model, the SelectedProducts lines and the SalePriceTypes list.
        /// It is created in OnCreate, and every save goes through it.
        /// </summary>
        private AddOrderViewModel ViewModel { get; set; }

        /// <summary>
        /// The two request codes tell OnActivityResult which selector returned, so they must stay
        /// distinct.
        /// </summary>
        private const int _productSelectorRequestCode = 1;

        private const int _clientSelectorRequestCode = 2;

        /// <summary>
        /// Read once from config in OnCreate. When true, the price-type spinner is hidden, price
        /// types are never loaded, SalesPriceTypeId is cleared on save, and repricing uses only the
        /// client discount.
        /// </summary>
        private bool _setSingleCommodityPriceMode;


        /// <summary>
        /// Set to true by edits and read by OnOptionsItemSelected to decide whether leaving needs a
        /// confirmation dialog.
        /// </summary>
        bool dataChanged = false;


        private ConfigAdapter _configAdapter;

        /// <summary>
        /// Product lines encoded as strings, in the form exchanged with ProductSelectorActivity
        /// under the "selected_products" extra. RefreshSelectedProductsList parses them, and
        /// CreateProductListClick sends them back.
        /// </summary>
        List<string> _selectedProducts;

        private SelectedProductListAdapter _selectedProductListAdapter;

        /// <summary>
        /// Stays null until HandleSalePriceTypesPopulated runs, and in single-price mode it is
        /// never set. Its positions follow the order of ViewModel.SalePriceTypes, so a spinner
        /// position indexes both.
        /// </summary>
        private SpinnerAdapter _priceTypesAdapter;

        private IxvatecTabPagerAdapter _addOrderPagerAdapter;

        TextView _selectedProductCount;

        TextView _summaryPriceOfSelectedProducts;

        ListView _selectedProductList;

        ProgressBar _progressBarProducts;

        ProgressBar _progressBarClients;

        TextView _calendarText;

        TextView _calendarDeliveryDateText;

        ImageButton _calendarImage;

        ImageButton _calendarDeliveryDateImage;

        EditText _documentNumber;

        EditText _txtDiscountPercentClient;

        TextView _txtDiscountPercentProduct;

        Button _selectClient;

        EditText _identificationNumber;

        Spinner _priceType;

        EditText _comment;

        Button _save;

        Button _createProductList;

        /// <summary>
        /// Each adapter is shared by two spinners, the order time and the delivery time. Item
        /// positions equal the hour and minute values, which SaveOrderClicked relies on.
        /// </summary>
        SpinnerAdapter _hoursAdapter;
        SpinnerAdapter _minutesAdapter;

        Spinner _spinnerHour;
        Spinner _spinnerMinute;

        Spinner _spinnerDeliveryHour;
        Spinner _spinnerDeliveryMinute;

        bool _productsDataPopulated = false;

        ViewPager pager;

        /// <summary>
        /// The config flag and ViewModel must exist before InitTabs, because the tab lambdas read
        /// ViewModel.Client and _setSingleCommodityPriceMode.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AddOrderActivity);

            _configAdapter = ConfigAdapter.GetConfigAdapter();
            _setSingleCommodityPriceMode = _configAdapter.Config["SetSingleCommodityPriceMode"];

            _selectedProducts = new List<string>();

            ViewModel = new AddOrderViewModel(Injection.GetInvoiceService(), Injection.GetOrderService());

            InitActionBar();

            InitTabs();

            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.OrderSaved += HandleOrderSaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;
        }

        /// <summary>
        /// Back goes through the same path as the up button, passing a null item, so unsaved
        /// changes trigger the same confirmation.
        /// </summary>
        public override void OnBackPressed()
        {
            OnOptionsItemSelected(null);
        }

        /// <summary>
        /// Every menu item, the up button included, leads to leaving. With unsaved changes a dialog
        /// asks first: the negative button only dismisses it and the positive one finishes. Without
        /// changes the activity finishes at once.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            if (dataChanged)
            {
                Android.App.AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                dialog.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");

                dialog.SetNegativeButton("არა", delegate { });
                dialog.SetPositiveButton("დიახ", delegate {
                    this.Finish();
                });
                dialog.Show();

                // Returns true so the event counts as handled while the dialog is open.
                return true;
            }
            else
            {
                this.Finish();
                return base.OnOptionsItemSelected(item);
            }
        }


        /// <summary>
        /// Handles both selectors. A product result replaces the whole selection, and a client
        /// result refills the header. A cancelled result, or a product result with no list, leaves
        /// the current data untouched.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    var selectedProducts = data.GetStringArrayListExtra("selected_products");

                    if (selectedProducts != null)
                    {
                        // The old models are cleared so that RefreshSelectedProductsList rebuilds
                        // them only from the returned strings.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProducts.ToList();

                        RefreshSelectedProductsList();
                        dataChanged = true;

                        // This method runs on the UI thread, where RunOnUiThread runs its action
                        // at once. The models built by RefreshSelectedProductsList therefore
                        // already exist when repricing runs here.
                        if (!_setSingleCommodityPriceMode)
                        {
                            UpdatePricesDependingOnPriceType();
                        }
                        else
                        {
                            UpdatePricesDependingOnClientDiscount();
                        }

                    }
                }
            }


            if (requestCode == _clientSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // A missing client id falls back to 0, which SaveOrderClicked treats as no
                    // client chosen.
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");
                    ViewModel.Client.ClientShortName = data.GetStringExtra("client_short_name");
                    ViewModel.Client.ClientLegalAddress = data.GetStringExtra("client_legal_address");
                    ViewModel.Client.ClientRealAddress = data.GetStringExtra("client_real_address");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0);

                    // The price type comes as a string. Convert.ToInt32 turns a missing extra into
                    // 0, so only a positive id means the client has its own price type.
                    if (Convert.ToInt32(data.GetStringExtra("client_salepricetype")) > 0)
                    {
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                        // The client view is refreshed first, as it puts the spinner back on the
                        // first price type. The spinner is then positioned on the index of the
                        // client's price type within SalePriceTypes.
                        UpdateClientViewDependingOnModel();
                        _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                        // Removing the handler before adding it keeps exactly one subscription,
                        // however many times a client is chosen.
                        _priceType.ItemSelected -= priceType_ItemSelected;
                        _priceType.ItemSelected += priceType_ItemSelected;

                        if (!_setSingleCommodityPriceMode)
                        {
                            UpdatePricesDependingOnPriceType();
                        }
                        else
                        {
                            UpdatePricesDependingOnClientDiscount();
                        }
                    }
                    else
                    {
                        // With no client price type, the spinner is reset to the first type and
                        // only the new client discount is applied to the current prices.
                        UpdateClientViewDependingOnModel();
                        UpdatePricesDependingOnClientDiscount();
                    }

                    dataChanged = true;

                }
            }
        }

        /// <summary>
        /// A negative id means the save failed. The UI work is posted through RunOnUiThread so it
        /// runs on the UI thread whichever thread raises the event.
        /// </summary>
        private void HandleOrderSaved(object sender, int id)
        {
            RunOnUiThread(() =>
            {
                _progressBarClients.Visibility = ViewStates.Gone;
                if (id < 0)
                {
                    Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                    dialog.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    dialog.SetNeutralButton("გასაგებია", delegate { });
                    dialog.Show();

                    // Re-enabled only on failure, so the user can retry after the error.
                    _save.Clickable = true;
                }
                else
                {
                    // ClearTop returns to an existing OrderListActivity and removes the activities
                    // above it, handing it the new order id.
                    var intent = new Intent(BaseContext, typeof(OrderListActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.PutExtra("id", id);
                    StartActivity(intent);
                    Finish();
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
        /// Builds spinner items from SalePriceTypes in list order, so an adapter position matches
        /// the index in the list. Setting a new adapter makes the spinner select a position, which
        /// fires priceType_ItemSelected.
        /// </summary>
        private void HandleSalePriceTypesPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                _priceTypesAdapter = new SpinnerAdapter(this, ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel { ObjectId = x.SalePriceTypeId, ObjectText = x.Name }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
            });
        }

        /// <summary>
        /// Index 1 is the products tab, second in the order of AddFragmentView calls in InitTabs.
        /// </summary>
        void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            if (indexOfTab == 1)
            {
                if (ViewModel.SelectedProducts == null || (ViewModel.SelectedProducts != null && ViewModel.SelectedProducts.Count == 0))
                {
                    // When the products tab opens with an empty selection, the product selector
                    // starts at once through the button's own click handler.
                    _createProductList.CallOnClick();
                }

                if (!_productsDataPopulated)
                {
                    _productsDataPopulated = true;
                }
            }
        }

        /// <summary>
        /// The checks run in order and only the first failure is shown. The products check needs at
        /// least one line with a quantity above zero.
        /// </summary>
        private void SaveOrderClicked(object sender, EventArgs e)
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
                else if (ViewModel.SelectedProducts == null || !ViewModel.SelectedProducts.Any() || !ViewModel.SelectedProducts.Any(x => x.SelectedQuantity > 0))
                {
                    ShowValidationErrorMessage("საქონელი არ არის არჩეული!");
                }
                else if (ViewModel.DocumentNumberExists(_documentNumber.Text))
                {
                    ShowValidationErrorMessage("დოკუმენტი ამ ნომრით უკვე არსებობს, გთხოვთ მიუთითოთ სხვა");
                }
                else
                {
                    // Stops a second tap from starting another save while this one runs, and the
                    // progress bar shows until HandleOrderSaved hides it.
                    _save.Clickable = false;
                    _progressBarClients.Visibility = ViewStates.Visible;
                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                    ViewModel.Client.Comment = _comment.Text;
                    // Spinner positions equal hour and minute values. Positions 14 and 5 give the
                    // start of the chosen day plus 14 h 5 min, plus the current clock's seconds.
                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition).AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                    ViewModel.Client.DeliveryDate = ViewModel.Client.DeliveryDate.Date.AddHours(_spinnerDeliveryHour.SelectedItemPosition).AddMinutes(_spinnerDeliveryMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);

                    if(_setSingleCommodityPriceMode)
                    {
                        // In single-price mode the order carries no price type.
                        ViewModel.Client.SalesPriceTypeId = null;
                    }

                    ViewModel.SaveOrder();
                }
            });
        }

        /// <summary>
        /// Passes the current encoded selection so the selector opens with the earlier choices.
        /// </summary>
        private void CreateProductListClick(object sender, EventArgs e)
        {
            var nextActivity = new Intent(BaseContext, typeof(ProductSelectorActivity));

            // Makes sure a list is always sent, even an empty one.
            _selectedProducts = _selectedProducts ?? new List<string>();

            nextActivity.PutStringArrayListExtra("selected_products", _selectedProducts);
            nextActivity.PutExtra("invoice_id", 0);
            nextActivity.PutExtra("check_quantity", false);
            if (!_setSingleCommodityPriceMode && _priceTypesAdapter != null)
            {
                // The selector gets a price type only in multi-price mode, read from the current
                // spinner position, once the price types have loaded into _priceTypesAdapter.
                nextActivity.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }

            StartActivityForResult(nextActivity, _productSelectorRequestCode);
        }

        /// <summary>
        /// Passes the current ClientId, which is 0 when no client has been chosen.
        /// </summary>
        void SelectClientClicked(object sender, EventArgs e)
        {
            var nextActivity = new Intent(BaseContext, typeof(ClientSelectorActivity));
            nextActivity.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(nextActivity, _clientSelectorRequestCode);
        }

        /// <summary>
        /// Reads the type at the event position from the adapter and copies its id and name onto
        /// the Client.
        /// </summary>
        void priceType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var selectedItem = _priceTypesAdapter[e.Position];

            ViewModel.Client.SalesPriceTypeId = selectedItem.ObjectId;
            ViewModel.Client.SalesPriceTypeName = selectedItem.ObjectText;

            // The first selection attaches the handler that marks the form as changed, so any
            // later price type change counts as an edit. It is removed first so it is attached once.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;

            // In single-price mode the spinner is hidden and a type change does not reprice.
            if (!_setSingleCommodityPriceMode)
            {
                UpdatePricesDependingOnPriceType();
            }
        }

        void priceType_DataChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            dataChanged = true;
        }

        /// <summary>
        /// Rebuilds the encoded list from each model's ToString, so the next CreateProductListClick
        /// hands the selector the current lines.
        /// </summary>
        private void UpdateSelectedProducts()
        {
            _selectedProducts.Clear();
            foreach (var product in ViewModel.SelectedProducts)
            {
                _selectedProducts = _selectedProducts ?? new List<string>();
                _selectedProducts.Add(product.ToString());
            }
        }

        /// <summary>
        /// For each line, looks up the sale price for the product and the selected type and
        /// recomputes its unit and total prices. Lines with no price found keep their old values.
        /// Afterwards the list and the summary are refreshed.
        /// </summary>
        private void UpdatePricesDependingOnPriceType()
        {
            var productService = Injection.GetProductService();

            // Until the price types arrive there is no adapter to read from, so no recalculation
            // happens; loading them selects a type and reprices.
            if (_priceTypesAdapter == null)
            {
                return;
            }

            // This reads the spinner's current position in the loaded price types.
            var selectedPriceType = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;

            if (ViewModel.SelectedProducts != null)
            {
                UpdateSelectedProducts();

                foreach (var item in ViewModel.SelectedProducts)
                {
                    // A null result means no price exists for this product and type, and the line
                    // is skipped.
                    var currentPrice = productService.GetSalesPriceByTypeAndProduct(item.ProductId, selectedPriceType);

                    if (currentPrice != null)
                    {
                        // Recovers the undiscounted price from the stored discounted one. For
                        // example, DefaultPrice 90 at 10% gives 90 / 0.9 = 100. A DiscountPercent
                        // of 100 leaves nothing to go back from, so the line keeps its undiscounted
                        // price.
                        item.DefaultItemPrice = currentPrice.DiscountPercent == 100 ? item.DefaultItemPrice : currentPrice.DefaultPrice / (1 - (currentPrice.DiscountPercent / 100));
                        // Kept as the base that UpdatePricesDependingOnClientDiscount reapplies a
                        // client discount to.
                        item.ItemPriceWithoutClientDiscount = currentPrice.DefaultPrice;

                        var perItemPrice = item.DefaultItemPrice * item.SelectedStockUnitMeasure;
                        // The product discount is taken off perItemPrice, so it covers the whole
                        // measure. With price 100, measure 2 and product discount 10, this gives
                        // 200 - 20 = 180.
                        var perItemPriceWithSalesDiscount = (perItemPrice - ((perItemPrice * currentPrice.DiscountPercent) / 100));
                        // The client discount then applies on top. A 5% client discount turns 180
                        // into 171, rounded to PriceRoundGrade places.
                        item.ItemPrice = Math.Round(perItemPriceWithSalesDiscount - (perItemPriceWithSalesDiscount * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);

                        // The line total is the unit price times quantity, so 171 × 3 gives 513,
                        // rounded to AmountRoundGrade places.
                        var totalItemPrice = item.ItemPrice * item.SelectedQuantity;
                        item.TotalPrice = Math.Round(totalItemPrice, ConfigValues.AmountRoundGrade);
                    }
                }

                // Both the adapter and the summary view may not exist yet if the products tab has
                // never been built.
                if (_selectedProductListAdapter != null)
                {
                    _selectedProductListAdapter.NotifyDataSetChanged();
                }

                if (_summaryPriceOfSelectedProducts != null)
                {
                    // The summary is the rounded sum of the line totals.
                    _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                }
            }
        }

        /// <summary>
        /// Reprices every line from ItemPriceWithoutClientDiscount times the measure, less the
        /// client discount. With base 50, measure 2 and a 10% client discount, this gives 100 − 10
        /// = 90.
        /// </summary>
        private void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (var item in ViewModel.SelectedProducts)
                {
                    // A line that was never priced by type still has 0 here, so on the first pass
                    // its current ItemPrice becomes the base.
                    if (item.ItemPriceWithoutClientDiscount == 0)
                    {
                        item.ItemPriceWithoutClientDiscount = item.ItemPrice;
                    }

                    var perItemPrice = item.ItemPriceWithoutClientDiscount * item.SelectedStockUnitMeasure;
                    item.ItemPrice = Math.Round(perItemPrice - (perItemPrice * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);

                    var totalItemPrice = item.ItemPrice * item.SelectedQuantity;
                    item.TotalPrice = Math.Round(totalItemPrice, ConfigValues.AmountRoundGrade);
                }

                if (_selectedProductListAdapter != null)
                {
                    _selectedProductListAdapter.NotifyDataSetChanged();
                }

                if (_summaryPriceOfSelectedProducts != null)
                {
                    _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                }
            }
        }


        /// <summary>
        /// Shows a modal error with one dismiss button; validation stops after it.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetTitle("შეცდომა");
            dialog.SetMessage(message);
            dialog.SetNeutralButton("გასაგებია", delegate { });
            dialog.Show();
        }


        /// <summary>
        /// Puts the spinner back on the first type when types are loaded, then shows the client
        /// name or a placeholder. Both discount labels show the same client percent.
        /// </summary>
        private void UpdateClientViewDependingOnModel()
        {
            if (_priceTypesAdapter != null && _priceTypesAdapter.Count > 0)
            {
                _priceType.SetSelection(0);
            }

            _selectClient.Text = string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName;
            _identificationNumber.Text = ViewModel.Client.IdentificationNumber;

            _txtDiscountPercentClient.Text = string.Format("{0}%", ViewModel.Client.DiscountPercent);
            _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
        }

        /// <summary>
        /// Parses each string into a ProductListItemModel and rebuilds the list adapter and
        /// summary. The count label is computed before the loop adds anything. After a product
        /// result the models were just cleared, so the count is simply the number of strings.
        /// </summary>
        private void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {
                _selectedProductCount.Text = string.Format("სულ ჩანაწერი: {0}", _selectedProducts.Count + ViewModel.SelectedProducts.Count);

                if (_selectedProducts.Count > 0)
                {
                    foreach (var item in _selectedProducts)
                    {
                        // Fields are split on '-': 0 product id, 1 selected quantity, 2 unit id, 3
                        // unit name, 4 stock unit measure, 5 item price, 6 optional price type, 7
                        // default price, 8 to 10 code, name and short name, 11 quantity. Fewer
                        // than 12 fields, or a numeric field that cannot be parsed, throws.
                        var productValues = item.Split('-');

                        var productId = int.Parse(productValues[0]);
                        var selectedQuantity = decimal.Parse(productValues[1]);
                        int? selectedUnitsId = int.Parse(productValues[2]);
                        string selectedUnitsName = productValues[3];
                        decimal selectedStockUnitMeasure = decimal.Parse(productValues[4]);
                        decimal itemPrice = decimal.Parse(productValues[5]);

                        int? priceTypeId = null;

                        // A blank field 6 leaves the line without a price type.
                        if (!string.IsNullOrWhiteSpace(productValues[6]))
                        {
                            priceTypeId = int.Parse(productValues[6]);
                        }

                        decimal defaultItemPrice = decimal.Parse(productValues[7]);

                        // Inside the text fields '^' stands for a dash, since a raw '-' would
                        // split the field; it is turned back here.
                        string productCode = productValues[8].Replace('^', '-');

                        var productName = productValues[9].Replace('^', '-');

                        var productShortName = productValues[10].Replace('^', '-');

                        var productQuantity = decimal.Parse(productValues[11]);

                        ViewModel.SelectedProducts.Add(new ProductListItemModel
                        {
                            ProductId = productId,
                            Code = productCode,
                            Name = productName,
                            ShortName = productShortName,
                            SalesPriceTypeId = priceTypeId,
                            ItemPrice = itemPrice,
                            SelectedUnitsID = selectedUnitsId,
                            SelectedUnitsName = selectedUnitsName,
                            SelectedStockUnitMeasure = selectedStockUnitMeasure,
                            DefaultItemPrice = defaultItemPrice,
                            SelectedQuantity = selectedQuantity,
                            Quantity = productQuantity,
                            TotalPrice = selectedQuantity * itemPrice
                        });
                    }
                }

                _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));

                // The adapter gets a copy of the list but shares the item objects. Repricing those
                // objects and calling NotifyDataSetChanged therefore shows the new prices without
                // a new adapter.
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts.ToList(), false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                // Sets the ListView height from its rows.
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
            });
        }

        /// <summary>
        /// Sets up tab navigation and a custom bar view with the save button, wired to
        /// SaveOrderClicked.
        /// </summary>
        private void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarWithSaveButton);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetIcon(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            ActionBar.SetTitle(Resource.String.add_order);

            _save = (Button)ActionBar.CustomView.FindViewById(Resource.Id.btnSave);
            _save.Click += SaveOrderClicked;

            // On API levels up to P, reflection calls the hidden setHasEmbeddedTabs(false), so the
            // tabs sit in their own row under the bar instead of inside it.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                var embeddedTabsMethod = ActionBar.Class.GetDeclaredMethod("setHasEmbeddedTabs", Java.Lang.Boolean.Type);
                embeddedTabsMethod.Accessible = true;
                embeddedTabsMethod.Invoke(ActionBar, Java.Lang.Boolean.False);
            }
        }

        /// <summary>
        /// Registers two fragment views, header first and products second. The order of the calls
        /// fixes the tab indexes used by AddTab and HandleTabIndexChanged.
        /// </summary>
        private void InitTabs()
        {
            pager = FindViewById<ViewPager>(Resource.Id.viewpager);

            _addOrderPagerAdapter = new IxvatecTabPagerAdapter(SupportFragmentManager);
            _addOrderPagerAdapter.AddFragmentView((inf, container, bundle) =>
            {
                var view = inf.Inflate(Resource.Layout.AddOrderMainTab, container, false);

                // The order date defaults to today and the delivery date to tomorrow, and the text
                // fields below show the same dates.
                ViewModel.Client.Date = DateTime.Today;
                ViewModel.Client.DeliveryDate = DateTime.Today.AddDays(1);

                _calendarText = view.FindViewById<TextView>(Resource.Id.OrderDeliveryDateText);
                _calendarText.Text = DateTime.Today.ToString("dd/MM/yyyy");

                _calendarDeliveryDateText = view.FindViewById<TextView>(Resource.Id.OrderDeliveryDateDateDescription);
                _calendarDeliveryDateText.Text = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");

                // Subscribed after the first text is set, so filling in the defaults does not
                // count as an edit.
                _calendarText.TextChanged += delegate { dataChanged = true; };
                _calendarDeliveryDateText.TextChanged += delegate { dataChanged = true; };

                _calendarImage = view.FindViewById<ImageButton>(Resource.Id.calendarImage);
                _calendarImage.Click += delegate (object o, EventArgs e)
                {
                    // DatePickerDialog counts months from zero, hence Month - 1.
                    var dialog = new DatePickerDialog(this, onDateSet,
                                                    ViewModel.Client.Date.Year,
                                                    ViewModel.Client.Date.Month - 1,
                                                    ViewModel.Client.Date.Day);
                    dialog.Show();
                };

                _calendarDeliveryDateImage = view.FindViewById<ImageButton>(Resource.Id.buttonCalendarDeliveryDateImage);
                _calendarDeliveryDateImage.Click += delegate (object o, EventArgs e)
                {
                    var dialog = new DatePickerDialog(this, onDeliveryDateSet,
                                                    ViewModel.Client.DeliveryDate.Year,
                                                    ViewModel.Client.DeliveryDate.Month - 1,
                                                    ViewModel.Client.DeliveryDate.Day);
                    dialog.Show();
                };

                _txtDiscountPercentClient = view.FindViewById<EditText>(Resource.Id.txtDiscountPercentHead);
                _txtDiscountPercentClient.Text = string.Format("{0}%", ViewModel.Client.DiscountPercent);
                _txtDiscountPercentClient.TextChanged += delegate { dataChanged = true; };

                _documentNumber = view.FindViewById<EditText>(Resource.Id.OrderHeaderTitle);
                _documentNumber.Text = ViewModel.Client.DocumentNumber;

                _documentNumber.TextChanged += delegate { dataChanged = true; };

                _selectClient = view.FindViewById<Button>(Resource.Id.OrderClientSelectBtn);
                _selectClient.Click += SelectClientClicked;

                _identificationNumber = view.FindViewById<EditText>(Resource.Id.orderHeaderClientTIN);

                _priceType = view.FindViewById<Spinner>(Resource.Id.spinnerPriceType);

                // In multi-price mode the handler is attached before the types are requested, so
                // the first selection after loading records the type and reprices. Invisible hides
                // the spinner and its label but keeps their space in the layout.
                if (!_setSingleCommodityPriceMode)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;
                    ViewModel.PopulateSalePriceTypes();
                }
                else
                {
                    _priceType.Visibility = ViewStates.Invisible;
                    view.FindViewById<TextView>(Resource.Id.txtPriceType).Visibility = ViewStates.Invisible;
                }

                _comment = view.FindViewById<EditText>(Resource.Id.commentText);

                _comment.TextChanged += delegate { dataChanged = true; };

                _spinnerHour = view.FindViewById<Spinner>(Resource.Id.SpinnerHour);
                _spinnerMinute = view.FindViewById<Spinner>(Resource.Id.SpinnerMinute);

                var hourItems = new List<SpinnerItemModel>();
                // Hours 0 to 23 and minutes 0 to 59 are added in order, so each position equals
                // its value.
                for (var hh = 0; hh < 24; hh++)
                {
                    hourItems.Add(new SpinnerItemModel { ObjectId = hh, ObjectText = "" + hh });
                }

                var minuteItems = new List<SpinnerItemModel>();
                for (var mm = 0; mm < 60; mm++)
                {
                    minuteItems.Add(new SpinnerItemModel { ObjectId = mm, ObjectText = "" + mm });
                }

                _spinnerHour.Adapter = _hoursAdapter = new SpinnerAdapter(this, hourItems);
                // The time spinners default to the current hour and minute.
                _spinnerHour.SetSelection(DateTime.Now.Hour);

                _spinnerMinute.Adapter = _minutesAdapter = new SpinnerAdapter(this, minuteItems);
                _spinnerMinute.SetSelection(DateTime.Now.Minute);

                _spinnerDeliveryHour = view.FindViewById<Spinner>(Resource.Id.spinnerDeliveryDateHour);
                _spinnerDeliveryMinute = view.FindViewById<Spinner>(Resource.Id.spinnerDeliveryDateMinute);

                // The delivery time spinners reuse the same adapters, with the same
                // position-to-value rule.
                _spinnerDeliveryHour.Adapter = _hoursAdapter;
                _spinnerDeliveryHour.SetSelection(DateTime.Now.Hour);

                _spinnerDeliveryMinute.Adapter = _minutesAdapter;
                _spinnerDeliveryMinute.SetSelection(DateTime.Now.Minute);


                // This header-tab progress bar also serves as the save indicator that
                // HandleOrderSaved hides.
                _progressBarClients = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
                _progressBarClients.Visibility = ViewStates.Invisible;

                return view;
            });
            _addOrderPagerAdapter.AddFragmentView((inf, container, bundle) =>
            {
                var view = inf.Inflate(Resource.Layout.AddOrderProductsTab, container, false);

                _progressBarProducts = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
                _progressBarProducts.Visibility = ViewStates.Gone;

                _createProductList = view.FindViewById<Button>(Resource.Id.buttonCreateProductList);
                _createProductList.Click += CreateProductListClick;

                _selectedProductList = view.FindViewById<ListView>(Resource.Id.orderProductList);
                // Utility performs the long-click action on the row at the pressed position. It
                // gets callbacks to reprice by type and to refresh the summary. The form is marked
                // changed after every long click.
                _selectedProductList.ItemLongClick += (s, e) =>
                {
                    Utility.SelectedProductLongClickActions(e.Position,
                        _selectedProductListAdapter,
                        ViewModel.SelectedProducts,
                        _selectedProductList,
                        this,
                        _setSingleCommodityPriceMode,
                        () => { UpdatePricesDependingOnPriceType(); },
                        _priceTypesAdapter,
                        _priceType,
                        () =>
                        {
                            if (_summaryPriceOfSelectedProducts != null)
                            {
                                _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                            }
                        },
                        _selectedProducts);

                    dataChanged = true;
                };

                _selectedProductCount = view.FindViewById<TextView>(Resource.Id.TotalItemsNumber);
                _summaryPriceOfSelectedProducts = view.FindViewById<TextView>(Resource.Id.SummaryItemsAmount);
                _txtDiscountPercentProduct = view.FindViewById<TextView>(Resource.Id.txtDiscountPercentProducts);
                _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);

                return view;
            });

            pager.Adapter = _addOrderPagerAdapter;

            // Page changes from swiping raise IndexChanged, which HandleTabIndexChanged handles.
            var viewPageListenerActionBar = new ViewPageListenerForActionBar(ActionBar);
            viewPageListenerActionBar.IndexChanged += HandleTabIndexChanged;
            pager.SetOnPageChangeListener(viewPageListenerActionBar);

            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.basic_information_tab_header), 0));
            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.products_tab_header), 1));

            // Each tab gets the TabLayout view, and its title is set again in that view's tabTitle
            // text.
            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.TabLayout);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.TabLayout);

            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.tabTitle).SetText(Resource.String.basic_information_tab_header);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.tabTitle).SetText(Resource.String.products_tab_header);

            pager.CurrentItem = 0;
        }

        /// <summary>
        /// Only the day part of the picked date is kept for long: SaveOrderClicked later adds the
        /// spinner time. Changing the text marks the form as changed through its TextChanged
        /// handler.
        /// </summary>
        public void onDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            ViewModel.Client.Date = e.Date;

            _calendarText.Text = e.Date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Same as onDateSet, for the delivery date and its own text field.
        /// </summary>
        public void onDeliveryDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            ViewModel.Client.DeliveryDate = e.Date;

            _calendarDeliveryDateText.Text = e.Date.ToString("dd/MM/yyyy");
        }
    }
}
