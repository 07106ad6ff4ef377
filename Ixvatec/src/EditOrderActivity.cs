/*
 * Lets the user edit a sales order on two tabs, one for the order header and client and one for
 * the chosen products, and saves it through EditOrderViewModel. Each tab's views are created when
 * the pager first builds that page, and creating them starts an asynchronous load in the view
 * model. The view model's DataPopulated, ProductsPopulated, SalePriceTypesPopulated and OrderSaved
 * events come back to the handlers here, which move UI work onto the UI thread. Product and client
 * choices come from separate selector activities and are merged back in OnActivityResult. Prices
 * are then recomputed either from the selected sale price type or, in single-commodity price mode,
 * from the client discount alone.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Ixvatec.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using Android.Views;
using Android.Support.V4.View;

namespace Ixvatec
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask, ParentActivity = typeof(OrderListActivity))]
    public class EditOrderActivity: Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// Request codes that OnActivityResult uses to tell a product-selector result from a
        /// client-selector result.
        /// </summary>
        private const int _productSelectorRequestCode = 1;
        private const int _clientSelectorRequestCode = 2;
        /// <summary>
        /// Set by any user edit, selector result or price type change after loading, and checked on
        /// back or up navigation to ask before leaving without saving.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// Order being edited, read from the "order_id" intent extra with a default of 0, and
        /// passed on to the view model and the product selector.
        /// </summary>
        private int _orderId = 0;
        /// <summary>
        /// Read once from configuration in OnCreate and fixed for the activity's life; it chooses
        /// between the price-type path and the client-discount path everywhere prices are
        /// recomputed, and hides the price type spinner.
        /// </summary>
        private bool _setSingleCommodityPriceMode;

        private IConfigService _configService;

        /// <summary>
        /// String form of each selected product, built from ProductListItemModel.ToString, sent to
        /// the product selector and parsed back with ProductListItemModel.FromString; it stays null
        /// until a product is known.
        /// </summary>
        private List<string> _selectedProducts;
        private IxvatecTabPagerAdapter _editOrderPagerAdapter;
        private SelectedProductListAdapter _selectedProductListAdapter;
        /// <summary>
        /// Stays null in single-commodity mode and until sale price types have loaded; several
        /// methods test it to tell whether a price type can be read.
        /// </summary>
        private SpinnerAdapter _priceTypesAdapter;

        private EditText _txtDiscountPercentClient;
        private TextView _txtDiscountPercentProduct;
        private TextView _txtDate;
        private TextView _txtDeliveryDate;
        private ImageButton _calendarImage;
        private ImageButton _calendarDeliveryDateImage;
        private EditText _documentNumber;
        private Button _selectClient;
        private EditText _identification_code;
        private Spinner _priceType;
        private EditText _comment;
        private Button _btnWaybill;
        private Button _btnSave;
        private Button _createProductList;

        private SpinnerAdapter _hoursAdapter;
        private SpinnerAdapter _minutesAdapter;
        private Spinner _spinnerHour;
        private Spinner _spinnerMinute;
        private Spinner _spinnerDeliveryHour;
        private Spinner _spinnerDeliveryMinute;

        private ListView _selectedProductList;
        private TextView _selectedProductCount;
        private TextView _summaryPriceOfSelectedProducts;
        private ProgressBar _progressBarProducts;
        private ProgressBar _progressBarClients;

        /// <summary>
        /// Guards HandleTabIndexChanged so the products list adapter is built from the view model
        /// only once.
        /// </summary>
        private bool _productsDataPopulated = false;
        private EditOrderViewModel ViewModel { get; set; }
      

        protected override void OnCreate(Bundle bundle)
        {
            // The database is created here when no instance has been injected yet, before any
            // service that reads it is obtained.
            base.OnCreate(bundle);

            // Create your application here
            SetContentView(Resource.Layout.editorder);

            if (Injection.Database == null)
            {
                DBInjectionHelper.CreateDB();
            }

            _configService = Injection.GetConfigService();
            var singleCommodityPriceModeSetting = _configService.Get("SetSingleCommodityPriceMode");
            // The setting's value is converted to bool, and that value picks the pricing path for
            // the whole screen.
            _setSingleCommodityPriceMode = singleCommodityPriceModeSetting.ConvertedValue(typeof(bool));


            _orderId = Intent.GetIntExtra("order_id", 0);

            // The view model events are subscribed before the tabs are built, because building the
            // tab views starts the loads that raise those events.
            ViewModel = new EditOrderViewModel(Injection.GetInvoiceService(), Injection.GetOrderService(), _orderId);
            ViewModel.DataPopulated += HandleDataPopulated;
            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.OrderSaved += HandleOrderSaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;

            
            InitActionBar();
            InitTabs();
        }


        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Both result branches only act on Result.Ok; a cancelled selector leaves the order as
            // it was.
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    _progressBarProducts.Visibility = ViewStates.Visible;

                    var selectedProducts = data.GetStringArrayListExtra("selected_products");

                    if (selectedProducts != null)
                    {
                        // The view model's list is emptied first because
                        // RefreshSelectedProductsList adds every returned product to it.
                        // OnActivityResult runs on the UI thread, so that method's RunOnUiThread
                        // body runs at once and the list is full again before prices are
                        // recomputed below.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProducts.ToList();
                        RefreshSelectedProductsList();
                        dataChanged = true;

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
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0);
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");

                    // Convert.ToInt32 turns a missing (null) extra into 0, so a client with no
                    // sale price type takes the else branch.
                    int clientPriceType = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                    if (clientPriceType > 0)
                    {
                        // The client's own price type becomes the order's price type; in
                        // price-type mode the prices then follow it.
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));

                        // The client view is refreshed first, as it puts the spinner back on the
                        // first price type; the client's own type is selected after it.
                        UpdateClientViewDependingOnModel();

                        _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                        // Removing the handler before adding it keeps it attached once even if
                        // this path runs many times.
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
                        // A client without a price type only changes the discount, so prices are
                        // recomputed from the client discount whatever the mode is.
                        UpdateClientViewDependingOnModel();
                        UpdatePricesDependingOnClientDiscount();
                    }

                    dataChanged = true;
                }
            }
           
        }


        public override void OnBackPressed()
        {
            // Back presses go through the same unsaved-changes check as the up button in the
            // action bar.
            OnOptionsItemSelected(null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // With unsaved changes a confirmation dialog is shown, and the activity closes only if
            // the positive button is pressed; the negative button just closes the dialog.
            if (dataChanged)
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                builder.SetNegativeButton("არა", (alert, args) => { });
                builder.SetPositiveButton("დიახ", (alert, args) => { Finish(); });
                builder.Show();

                return true;
            }
            else
            {
                Finish();
  
                return base.OnOptionsItemSelected(item);
            }
        }

        private void HandleOrderSaved(object sender, int id)
        {
            // The save result may be raised off the UI thread, so all view work is posted to it.
            RunOnUiThread(() =>
            {
                _progressBarClients.Visibility = ViewStates.Gone;

                if (_progressBarProducts != null)
                {
                    _progressBarProducts.Visibility = ViewStates.Gone;
                }

                
                // A negative id from the save is taken as a failed save. The save button is
                // re-enabled so the user can try again.
                if (id < 0)
                {
                    var builder = new AlertDialog.Builder(this);
                    builder.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    builder.SetNeutralButton("გასაგებია", (alert, args) => { });
                    builder.Show();

                    _btnSave.Clickable = true;
                }
                else
                {
                    // On success the order list is brought back with ClearTop and given the saved
                    // id in the "id" extra, and this activity ends.
                    Intent intent = new Intent(BaseContext, typeof(OrderListActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.PutExtra("id", id);
                    this.StartActivity(intent);
                    Finish();
                }
            });
        }


        private void HandleSalePriceTypesPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                // Each sale price type becomes a spinner item whose ObjectId is the type id and
                // whose text is its name, so the position in the adapter matches the position in
                // ViewModel.SalePriceTypes.
                _priceTypesAdapter = new SpinnerAdapter(this, ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel { ObjectId = x.SalePriceTypeId, ObjectText = (x.Name) }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
                // The spinner starts on the client's current price type, found by id in the view
                // model's list.
                _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                _priceType.ItemSelected += priceType_ItemSelected;

            });
        }

        private void HandleDataPopulated(object sender, EventArgs e)
        {
            // Sale price types are only requested in price-type mode; the request is made before
            // the UI work and raises SalePriceTypesPopulated, which builds the spinner adapter.
            if (!_setSingleCommodityPriceMode)
            {
                ViewModel.PopulateSalePriceTypes();
            }

            RunOnUiThread(() =>
            {

                if (_progressBarClients != null)
                {
                    _progressBarClients.Visibility = ViewStates.Gone;
                }

                UpdateClientTabFromViewModel();
                // An order with a waybill id is shown read-only: the save button is hidden, client
                // selection is disabled and the waybill button shows the id. Save clicks are only
                // handled when there is no waybill.
                if (string.IsNullOrEmpty(ViewModel.Client.WaybillId))
                {
                    _btnSave.Click += SaveClicked;
                }
                else 
                {
                    _btnSave.Visibility = ViewStates.Invisible;
                    _selectClient.Enabled = false;
                    _btnWaybill.Text = $"ზედნადები {ViewModel.Client.WaybillId}";
                    
                }
 

                // Prices are recomputed here as well as when products load, because the two loads
                // can finish in either order and each needs the other's data.
                if (!_setSingleCommodityPriceMode)
                {
                    UpdatePricesDependingOnPriceType();
                }
                else
                {
                    UpdatePricesDependingOnClientDiscount();
                }

                // The products tab may not have been created yet, so its discount label is only
                // set when it exists.
                if (_txtDiscountPercentProduct != null)
                {
                    _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
                }
            });
        }


        private void HandleProductsPopulated(object sender, EventArgs e)
        {
            // The load can finish after the user has left the screen; then nothing is touched.
            if (IsFinishing || IsDestroyed)
                return;

            RunOnUiThread(() =>
            {
                _progressBarProducts.Visibility = ViewStates.Gone;

                UpdateSelectedProducts();
                // Calling the tab handler with index 1 builds the products list adapter and totals
                // from the loaded products, whichever tab is visible.
                HandleTabIndexChanged(this, 1);
                // The client may have loaded first.
                if (!_setSingleCommodityPriceMode)
                {
                    UpdatePricesDependingOnPriceType();
                }
                else
                {
                    UpdatePricesDependingOnClientDiscount();
                }
                // A long press on a product hands the item and the screen's price controls to
                // Utility.SelectedProductLongClickActions, with callbacks that reprice by price
                // type and refresh the total label; afterwards the form counts as changed.
                _selectedProductList.ItemLongClick += (ls, se) =>
                {
                    Utility.SelectedProductLongClickActions(se.Position, _selectedProductListAdapter, ViewModel.SelectedProducts, _selectedProductList, this, _setSingleCommodityPriceMode, () => { UpdatePricesDependingOnPriceType(); }, _priceTypesAdapter, _priceType, () =>
                    {
                        if (_summaryPriceOfSelectedProducts != null)
                        {
                            _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                        }
                    }, _selectedProducts);
                    dataChanged = true;
                };
            });
        }

        /// <summary>
        /// Rebuilds the string snapshot of products from the view model so the product selector
        /// sees what the order already holds.
        /// </summary>
        private void UpdateSelectedProducts()
        {
            _selectedProducts?.Clear();

            // this adds products which already exist in the order (to create the product list screen)
            foreach (var selectedProduct in ViewModel.SelectedProducts)
            {
                // The list is created lazily, so if it was null and the view model has no products
                // it stays null; CreateProductListClick replaces null with an empty list.
                if (_selectedProducts == null)
                {
                    _selectedProducts = new List<string>();
                }

                _selectedProducts.Add(selectedProduct.ToString());
            }
        }


        private void SaveClicked(object sender, EventArgs e)
        {
            // Checks run in a fixed order: date, document number, client, at least one product
            // with a quantity above zero, and a document number not used before. The first failure
            // shows its message and nothing is saved.
            RunOnUiThread(() =>
            {
                if (string.IsNullOrWhiteSpace(_txtDate.Text))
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
                    // The save button is made non-clickable while the save runs; HandleOrderSaved
                    // makes it clickable again on failure, and on success the screen closes.
                    _btnSave.Clickable = false;
                    _progressBarClients.Visibility = ViewStates.Visible;
                    if (_progressBarProducts != null)
                    {
                        _progressBarProducts.Visibility = ViewStates.Visible;
                    }

                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                    ViewModel.Client.Comment = _comment.Text;
                    // The time is taken from the spinner positions, which equal the hour and
                    // minute because the adapters list 0–23 and 0–59 in order, and the current
                    // second is added. For example positions 14 and 30 on 5 March give 5 March
                    // 14:30 plus the current second.
                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition)
                        .AddMinutes(_spinnerMinute.SelectedItemPosition)
                        .AddSeconds(DateTime.Now.Second);
                    ViewModel.Client.DeliveryDate = ViewModel.Client.DeliveryDate.Date.AddHours(_spinnerDeliveryHour.SelectedItemPosition)
                        .AddMinutes(_spinnerDeliveryMinute.SelectedItemPosition)
                        .AddSeconds(DateTime.Now.Second);

                    if (_setSingleCommodityPriceMode)
                    {
                        // setting price type to null just to be sure it will be null in case 
                        // _setSingleCommodityPriceMode = true even if user has value in shared preferences
                        ViewModel.Client.SalesPriceTypeId = null;
                    }

                    // SaveOrder's result comes back through the OrderSaved event to
                    // HandleOrderSaved.
                    ViewModel.SaveOrder();
                }
            });
        }

        private void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            // Only the products tab (index 1) needs work here; the client tab fills itself from
            // HandleDataPopulated.
            if (indexOfTab == 1)
            {
                if (!string.IsNullOrEmpty(ViewModel.Client.WaybillId))
                {
                    // Orders with a waybill cannot get a new product list.
                    _createProductList.Enabled = false;
                }

                // The adapter is built only once and only after the view model's products exist;
                // later changes update it through NotifyDataSetChanged or
                // RefreshSelectedProductsList.
                if (!_productsDataPopulated && ViewModel.SelectedProducts != null)
                {
                    _progressBarProducts.Visibility = ViewStates.Visible;
                    _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts, false);
                    _selectedProductList.Adapter = _selectedProductListAdapter;
                    // Sets the list's height from its rows so the whole list shows inside the
                    // tab's layout.
                    Utility.SetListViewHeightBasedOnChildren(_selectedProductList);

                    _selectedProductCount.Text = $"სულ ჩანაწერი: {ViewModel.SelectedProducts.Count}";

                    _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";
                    _progressBarProducts.Visibility = ViewStates.Gone;
                    _productsDataPopulated = true;
                }
            }
        }

        private void priceType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position indexes the adapter, so the chosen item gives both the type id
            // and the name stored on the order.
            var selectedPriceType = _priceTypesAdapter[e.Position];
            ViewModel.Client.SalesPriceTypeId = selectedPriceType.ObjectId;
            ViewModel.Client.SalesPriceTypeName = selectedPriceType.ObjectText;

            // Any later price type change marks the form as changed. The handler is removed
            // first so it is attached once.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;

            // In single-commodity mode the price type does not drive prices.
            if (!_setSingleCommodityPriceMode)
            {
                UpdatePricesDependingOnPriceType();
            }
        }

        /// <summary>
        /// Attached only after a price type has been chosen, so later selections count as edits.
        /// </summary>
        private void priceType_DataChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            dataChanged = true;
        }

        private void CreateProductListClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(ProductSelectorActivity));

            // The selector always gets a list, even an empty one, since _selectedProducts may
            // still be null.
            _selectedProducts = _selectedProducts ?? new List<string>();
            intent.PutStringArrayListExtra("selected_products", _selectedProducts);
            // The selector is told this is an order rather than an invoice (invoice id 0) and is
            // asked not to check stock quantities.
            intent.PutExtra("invoice_id", 0);
            intent.PutExtra("order_id", _orderId);
            intent.PutExtra("check_quantity", false);
            if (!_setSingleCommodityPriceMode && _priceTypesAdapter != null)
            {
                // The selector gets the current price type only in price-type mode, once the
                // price types have loaded. In single-commodity mode the spinner has no adapter.
                intent.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }
            // The chosen products come back in OnActivityResult under the product request code.
            StartActivityForResult(intent, _productSelectorRequestCode);
        }


        private void SelectClientClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
            // The current client id is passed so the selector knows which client is chosen now;
            // the choice comes back under the client request code.
            intent.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(intent, _clientSelectorRequestCode);
        }


        /// <summary>
        /// Reprices every selected product from the price list of the spinner's current sale price
        /// type, applies product and client discounts, and refreshes the list and the total.
        /// </summary>
        private void UpdatePricesDependingOnPriceType()
        {
            var productService = Injection.GetProductService();

            // Without a price type adapter there is no price type to read, so nothing changes;
            // this covers single-commodity mode and the time before price types load.
            if (_priceTypesAdapter == null)
            {
                return;
            }

            var priceTypeId = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;
            var selectedItems = ViewModel.SelectedProducts;


            if (selectedItems != null)
            {
                // The string snapshot is refreshed from the view model before the prices are
                // changed.
                this.UpdateSelectedProducts();

                foreach (var item in selectedItems)
                {
                    var salesPrice = productService.GetSalesPriceByTypeAndProduct(item.ProductId, priceTypeId);

                    // Products with no price for this type keep their previous prices.
                    if (salesPrice != null)
                    {
                        // The stored price is divided by one minus the product discount to get the
                        // price before that discount. At a 100% discount that divisor is zero, so
                        // the existing value is kept.
                        item.DefaultItemPrice = salesPrice.DiscountPercent == 100 ? item.DefaultItemPrice : salesPrice.DefaultPrice / (1 - (salesPrice.DiscountPercent / 100));
                        // The list price is kept as the base that
                        // UpdatePricesDependingOnClientDiscount works from.
                        item.ItemPriceWithoutClientDiscount = salesPrice.DefaultPrice;

                        // The list price is scaled by the chosen stock unit measure, and then the
                        // product discount is subtracted for the whole measure. With price 100,
                        // measure 2 and a 10% discount: 200 - 20 = 180.
                        var rawValue = (item.DefaultItemPrice * item.SelectedStockUnitMeasure) - ((item.DefaultItemPrice * item.SelectedStockUnitMeasure * salesPrice.DiscountPercent) / 100);
                        // The client discount is applied on top of the product-discounted value
                        // and rounded to PriceRoundGrade. For example, 180 with a 5% client
                        // discount gives 171.
                        item.ItemPrice = Math.Round((rawValue - ((rawValue * Convert.ToDecimal(ViewModel.Client.DiscountPercent)) / 100)), ConfigValues.PriceRoundGrade);

                        // The line total is the unit price times the chosen quantity, rounded to
                        // AmountRoundGrade; for example 171 × 3 gives 513.
                        var rawTotalValue = item.ItemPrice * item.SelectedQuantity;

                        item.TotalPrice = Math.Round(rawTotalValue, ConfigValues.AmountRoundGrade);
                    }
                }


                // The adapter and total label may not exist yet if the products tab has not been
                // created.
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
        /// Reprices every selected product from its base price and the client discount only,
        /// ignoring price types, and refreshes the list and the total.
        /// </summary>
        private void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (var item in ViewModel.SelectedProducts)
                {
                    // A product with no base price yet uses its current price as the base, so
                    // repeated calls apply the client discount to the same base each time instead
                    // of compounding it.
                    if (item.ItemPriceWithoutClientDiscount == 0)
                    {
                        item.ItemPriceWithoutClientDiscount = item.ItemPrice;
                    }

                    // For example a base of 50 with measure 2 and a 10% client discount gives 100
                    // - 10 = 90, and a quantity of 3 gives a total of 270.
                    var rawValue = item.ItemPriceWithoutClientDiscount * item.SelectedStockUnitMeasure;
                    item.ItemPrice = Math.Round((rawValue - ((rawValue * Convert.ToDecimal(ViewModel.Client.DiscountPercent)) / 100)), ConfigValues.PriceRoundGrade);

                    var rawTotalValue = item.ItemPrice * item.SelectedQuantity;

                    item.TotalPrice = Math.Round(rawTotalValue, ConfigValues.AmountRoundGrade);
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
        /// Shows a titled error dialog with one neutral button that only closes it.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle("შეცდომა");
            builder.SetMessage(message);
            builder.SetNeutralButton("გასაგებია", (alert, args) => { });
            builder.Show();
        }


        private void UpdateClientViewDependingOnModel()
        {
            // The spinner goes back to its first price type whenever one is loaded; when the
            // client has its own type, the caller selects it after this call.
            if (_priceTypesAdapter != null && _priceTypesAdapter.Count > 0)
            {
                _priceType.SetSelection(0);
            }
            // A placeholder text is shown on the client button when the client has no name.
            _selectClient.Text = (string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName);
            _identification_code.Text = ViewModel.Client.IdentificationNumber;
            _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
            _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
        }

        private void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {
                // The count adds the returned strings to the view model's list; the only caller
                // has just emptied that list, so this is the number of products returned by the
                // selector.
                _selectedProductCount.Text = $"სულ ჩანაწერი: {_selectedProducts.Count + ViewModel.SelectedProducts.Count}";

                if (_selectedProducts.Count > 0)
                {
                    foreach (var item in _selectedProducts)
                    {
                        var product = ProductListItemModel.FromString(item);

                        // Each returned string is parsed back into a product and added to the view
                        // model, which is the list saved with the order.
                        ViewModel.SelectedProducts.Add(product);
                    }
                }

                _summaryPriceOfSelectedProducts.Text = $"თანხა: {Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade)} GEL";

                // The adapter is given a copy of the view model's list and a new adapter replaces
                // the old one.
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts.ToList(), false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);

                _progressBarProducts.Visibility = ViewStates.Gone;
            });
        }

        private void UpdateClientTabFromViewModel()
        {
            // Each field gets its text before its TextChanged handler is attached, so filling the
            // form from the order does not mark it as changed.
            _txtDate.Text = ViewModel.Client.Date.ToString("dd/MM/yyyy");
            _txtDate.TextChanged += (a, b) =>
            {
                dataChanged = true;
            };

            _txtDeliveryDate.Text = ViewModel.Client.DeliveryDate.ToString("dd/MM/yyyy");
            _txtDeliveryDate.TextChanged += (a, b) =>
            {
                dataChanged = true;
            };


            _documentNumber.Text = ViewModel.Client.DocumentNumber;
            _documentNumber.TextChanged += (a, b) =>
            {
                dataChanged = true;
            };

            _selectClient.Text = ViewModel.Client.ClientName;
            _identification_code.Text = ViewModel.Client.IdentificationNumber; ;
            _comment.Text = ViewModel.Client.Comment;
            _comment.TextChanged += (a, b) =>
            {
                dataChanged = true;
            };

            _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
            _txtDiscountPercentClient.TextChanged += (a, b) =>
            {
                dataChanged = true;
            };

            // The hour and minute spinners are indexed by value, since position n holds the number
            // n.
            _spinnerHour.SetSelection(ViewModel.Client.Date.Hour);
            _spinnerMinute.SetSelection(ViewModel.Client.Date.Minute);
            _spinnerDeliveryHour.SetSelection(ViewModel.Client.DeliveryDate.Hour);
            _spinnerDeliveryMinute.SetSelection(ViewModel.Client.DeliveryDate.Minute);
        }


        private void InitActionBar()
        {
            // The action bar shows tabs together with a custom view that holds the save button.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.actionbar_order);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetIcon(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            ActionBar.SetTitle(Resource.String.edit_order);

            _btnSave = ActionBar.CustomView.FindViewById<Button>(Resource.Id.btnSave);

            // On SDK levels up to P the action bar's non-public setHasEmbeddedTabs method is
            // called through Java reflection with false.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                var methodSetHasEmbeddedTab = this.ActionBar.Class.GetDeclaredMethod("setHasEmbeddedTabs", Java.Lang.Boolean.Type);
                methodSetHasEmbeddedTab.Accessible = true;
                methodSetHasEmbeddedTab.Invoke(this.ActionBar, false);
            }
        }

        private void InitTabs()
        {
            // The pager gets two pages in this order: the client and header page at index 0 and
            // the products page at index 1, matching the action bar tabs added below.
            var viewPager = base.FindViewById<ViewPager>(Resource.Id.pager);
            _editOrderPagerAdapter = new IxvatecTabPagerAdapter(SupportFragmentManager);

            // The client page's views are stored in fields when the pager creates the page, so
            // handlers that run earlier find them null.
            _editOrderPagerAdapter.AddFragmentView((i, v, b) =>
            {
                var view = i.Inflate(Resource.Layout.editorderclient, v, false);

                _txtDate = view.FindViewById<TextView>(Resource.Id.txtDate);
                _txtDeliveryDate = view.FindViewById<TextView>(Resource.Id.txtDeliveryDate);
      
                _documentNumber = view.FindViewById<EditText>(Resource.Id.txtDocumentNumber);
                _selectClient = view.FindViewById<Button>(Resource.Id.txtClientButton);
                _identification_code = view.FindViewById<EditText>(Resource.Id.txtIdentification_code);
                _priceType = view.FindViewById<Spinner>(Resource.Id.spinnerPriceTypes);
                _comment = view.FindViewById<EditText>(Resource.Id.txtComment);
                _spinnerHour = view.FindViewById<Spinner>(Resource.Id.spinnerHour);
                _spinnerMinute = view.FindViewById<Spinner>(Resource.Id.spinnerMinute);
                _spinnerDeliveryHour = view.FindViewById<Spinner>(Resource.Id.spinnerDeliveryHour);
                _spinnerDeliveryMinute = view.FindViewById<Spinner>(Resource.Id.spinnerDeliveryMinute);
                _txtDiscountPercentClient = view.FindViewById<EditText>(Resource.Id.txtDiscountPercentClient);
                _progressBarClients = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

                _selectClient.Click += SelectClientClicked;

                // The price type spinner only reacts to selections in price-type mode; in
                // single-commodity mode it and its label are hidden.
                if (!_setSingleCommodityPriceMode)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;
                }
                else
                {
                    _priceType.Visibility = ViewStates.Invisible;
                    view.FindViewById<TextView>(Resource.Id.lblPriceTypes).Visibility = ViewStates.Invisible;
                }

                #region შესაძლო საათების ნუსხა
                var hours = new List<SpinnerItemModel>();
                for (var hour = 0; hour < 24; hour++)
                {
                    hours.Add(new SpinnerItemModel() { ObjectId = hour, ObjectText = hour.ToString() });
                }
                _hoursAdapter = new SpinnerAdapter(this, hours);
                _spinnerHour.Adapter = _hoursAdapter;
                #endregion

                #region შესაძლო წუთების ნუსხა
                var minutes = new List<SpinnerItemModel>();
                for (var minute = 0; minute < 60; minute++)
                {
                    minutes.Add(new SpinnerItemModel() { ObjectId = minute, ObjectText = minute.ToString() });
                }
                _minutesAdapter = new SpinnerAdapter(this, minutes);
                _spinnerMinute.Adapter = _minutesAdapter;
                #endregion
                // The delivery time spinners share the order time spinners' adapters, so both use
                // the same 0–23 and 0–59 lists.
                _spinnerDeliveryHour.Adapter = _hoursAdapter;
                _spinnerDeliveryMinute.Adapter = _minutesAdapter;

                _progressBarClients.Visibility = ViewStates.Visible;
                // Client data is loaded only after the progress bar is shown and the page's views
                // exist, since HandleDataPopulated writes into them.
                ViewModel.PopulateClientData();

                return view;
            });

            _editOrderPagerAdapter.AddFragmentView((i, v, b) =>
            {
                var view = i.Inflate(Resource.Layout.editorderproduct, v, false);

                // The products page likewise stores its views and starts the product load, which
                // ends in HandleProductsPopulated.
                _createProductList = view.FindViewById<Button>(Resource.Id.btnCreateProductList);
                _createProductList.Click += CreateProductListClick;
                _selectedProductList = view.FindViewById<ListView>(Resource.Id.selectedProductList);
                _txtDiscountPercentProduct = view.FindViewById<TextView>(Resource.Id.txtDiscountPercentProduct);
                // The client discount is shown at once if client data is already there; otherwise
                // HandleDataPopulated sets it later.
                if (ViewModel.Client != null)
                {
                    _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
                }

                _selectedProductCount = view.FindViewById<TextView>(Resource.Id.lblSelectedProductCount);
                _summaryPriceOfSelectedProducts = view.FindViewById<TextView>(Resource.Id.lblSummaryPriceOfSelectedProductPrice);
                _progressBarProducts = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

                _progressBarProducts.Visibility = ViewStates.Visible;
                ViewModel.PopulateProducts();

                return view;
            });

            viewPager.Adapter = _editOrderPagerAdapter;

            // Page swipes are passed to the action bar and to HandleTabIndexChanged, which builds
            // the products list when its tab is shown.
            var pageListener = new ViewPageListenerForActionBar(ActionBar);
            pageListener.IndexChanged += HandleTabIndexChanged;
            viewPager.SetOnPageChangeListener(pageListener);

            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.main_info), 0));
            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.selected_products), 1));

            // Both tabs use the same custom layout, and each tab's text is set inside that layout.
            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.tab_layout);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.tab_layout);

            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.tabsText).SetText(Resource.String.main_info);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.tabsText).SetText(Resource.String.selected_products);

            // The screen always opens on the client and header page.
            viewPager.CurrentItem = 0;
        }


    }
}
