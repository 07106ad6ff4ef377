/*
 * Runs the two-tab Android form for creating an invoice. The first tab collects date, time,
 * document number, client, price type and comment, and the second holds the chosen product lines
 * with their total. Product, client, payment, waybill and invoice screens are started for a result
 * and handled in OnActivityResult by request code. Line prices are recomputed when the client,
 * price type or product list changes, from either the chosen sale price type or the client
 * discount, as the view model's price-type configuration decides. Saving validates the form, hands
 * it to the view model and continues in HandleInvoiceSaved, which chains payment, waybill and
 * invoice upload before returning to the invoice list.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Activities;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// Portrait-only and single-task. The parent activity is the invoice list, which every
    /// finishing path below also reopens with ClearTop and the new invoice id.
    /// </summary>
    [Activity(
        ParentActivity = typeof(global::Ixvatec.InvoiceListActivity),
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class AddInvoiceActivity : FragmentActivity
    {
        /// <summary>
        /// Request codes passed to StartActivityForResult. OnActivityResult compares against them
        /// to tell which child screen has returned, so each value must stay distinct.
        /// </summary>
        private const int _productSelectorRequestCode = 1;
        private const int _clientSelectorRequestCode = 2;
        private const int _createPaymentRequestCode = 3;
        private const int _waybillFormRequestCode = 4;
        private const int _invoiceFormRequestCode = 5;

        /// <summary>
        /// Read once in OnCreate from configuration. It is kept here, but the methods shown here do
        /// not read it.
        /// </summary>
        private bool _setSingleCommodityPriceMode;
        IConfigService _configService;

        /// <summary>
        /// Product lines held as strings, in the form exchanged with the product selector through
        /// the "selected_products" extra. They are parsed back with ProductListItemModel.FromString
        /// when the list is refreshed.
        /// </summary>
        private List<string> _selectedProducts;
        private SelectedProductListAdapter _selectedProductListAdapter;
        private SpinnerAdapter _priceTypesAdapter;

        /// <summary>
        /// Zero until the view model reports a save. A negative value means the save failed, and a
        /// positive one is passed to the payment, waybill, invoice and list screens.
        /// </summary>
        private int newInvoiceId = 0;
        /// <summary>
        /// Set by text edits, client and product selection, price type changes and long-click
        /// actions. When true, leaving the form asks for confirmation first.
        /// </summary>
        private bool dataChanged = false;

        private AddInvoiceViewModel ViewModel { get; set; }
        private IxvatecTabPagerAdapter _addInvoicePagerAdapter;

        private TextView _selectedProductCount;
        private TextView _summaryPriceOfSelectedProducts;
        private ListView _selectedProductList;

        private ProgressBar _progressBarClients;
        private TextView _calendarText;
        private ImageButton _calendarImage;
        private EditText _documentNumber;
        private EditText _txtDiscountPercentClient;
        private TextView _txtDiscountPercentProduct;
        private Button _selectClient;
        private EditText _identificationNumber;
        private Spinner _priceType;
        private EditText _comment;
        private Button _save;
        private Button _createProductList;

        private SpinnerAdapter _hoursAdapter;
        private SpinnerAdapter _minutesAdapter;
        private Spinner _spinnerHour;
        private Spinner _spinnerMinute;

        ViewPager pager;

        /// <summary>
        /// The layout is set before InitActionBar and InitTabs, because both look up views and the
        /// action bar belonging to it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.invoice_add_layout);

            // The setting is converted to bool through the config service's ConvertedValue. The
            // result is kept as a field and not read again.
            _configService = Injection.GetConfigService();
            var singleCommodityPriceModeSetting = _configService.Get("SetSingleCommodityPriceMode");
            _setSingleCommodityPriceMode = singleCommodityPriceModeSetting.ConvertedValue(typeof(bool));

            // The view model receives the invoice and product services from the Injection helper.
            // Its Client object is the single place where form values gather before saving.
            _selectedProducts = new List<string>();
            ViewModel = new AddInvoiceViewModel(Injection.GetInvoiceService(), Injection.GetProductService());
            InitActionBar();
            InitTabs();

            // These handlers are the way results come back from the view model's asynchronous
            // work. Each one marshals its UI work with RunOnUiThread.
            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.InvoiceSaved += HandleInvoiceSaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;
        }

        /// <summary>
        /// Back is routed through the same path as the action bar's up button, so both show the
        /// unsaved-changes prompt in the same way.
        /// </summary>
        public override void OnBackPressed()
        {
            OnOptionsItemSelected(null);
        }

        /// <summary>
        /// With unsaved changes it shows a yes/no dialog and returns true. Only the positive button
        /// finishes the activity, and the negative one leaves the form open. Without changes it
        /// finishes at once and defers to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (dataChanged)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                alert.SetNegativeButton("არა", delegate (object senderAlert, DialogClickEventArgs args) { });
                alert.SetPositiveButton("დიახ", delegate (object senderAlert, DialogClickEventArgs args)
                {
                    Finish();

            });
                alert.Show();
                return true;

            }
            else
            {
                Finish();
                return base.OnOptionsItemSelected(item);
            }


        }


        /// <summary>
        /// Handles every child result by request code. Product and client results are applied only
        /// on Result.Ok. Payment, waybill and invoice-form returns move the upload chain forward
        /// whatever the result code is.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The selector returns the whole selection, not an added set. The view model's
                    // lines are cleared, and _selectedProducts is replaced so the refresh rebuilds
                    // them from these strings.
                    var selectedProductsResult = data.GetStringArrayListExtra("selected_products");
                    if (selectedProductsResult != null)
                    {
                        // The view model's lines are cleared before the refresh, which adds every
                        // parsed string back. Keeping the old lines would duplicate them.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProductsResult.ToList();
                        RefreshSelectedProductsList();

                        dataChanged = true;

                        // Once the lines are rebuilt, prices follow the selected sale price type
                        // if the operation's price type can be changed. Otherwise only the client
                        // discount is applied.
                        if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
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
            else if (requestCode == _clientSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");
                    ViewModel.Client.ClientShortName = data.GetStringExtra("client_short_name");
                    ViewModel.Client.ClientLegalAddress = data.GetStringExtra("client_legal_address");
                    ViewModel.Client.ClientRealAddress = data.GetStringExtra("client_real_address");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0.0);
                    // The price type arrives as a string extra. Convert.ToInt32 gives 0 for a null
                    // string, which sends the code to the no-price-type branch. A non-numeric
                    // string would throw.
                    int salesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                    if (salesPriceTypeId > 0)
                    {
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                        UpdateClientViewDependingOnModel();

                        if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                        {
                            // Moves the spinner to the entry whose ObjectId matches the client's
                            // price type, so the spinner and the model agree before prices are
                            // recomputed.
                            _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                            // The handler is removed before it is added, so a client selection
                            // does not attach it twice.
                            _priceType.ItemSelected -= priceType_ItemSelected;
                            _priceType.ItemSelected += priceType_ItemSelected;
                            UpdatePricesDependingOnPriceType();
                        }
                        else
                        {
                            UpdatePricesDependingOnClientDiscount();
                        }
                    }
                    else
                    {
                        // The client has no positive price type, so its discount is applied to the
                        // current line prices.
                        UpdateClientViewDependingOnModel();
                        UpdatePricesDependingOnClientDiscount();
                    }
                    // Any accepted client selection marks the form as changed, whichever branch
                    // ran.
                    dataChanged = true;
                }
            }
            else if (requestCode == _createPaymentRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The payment id is linked to the invoice only when both ids are set. A
                    // payment screen cancelled with Result.Ok but no id leaves the invoice
                    // unlinked.
                    var pmtId = data.GetIntExtra("payment_id", 0);
                    if (pmtId != 0 && newInvoiceId > 0)
                    {
                        ViewModel.UpdatePaymentId(newInvoiceId, pmtId);
                    }
                }
                // RSUploadType "0" goes to the waybill step first. Any other value goes straight
                // to the invoice-upload step, which also needs "1" before it opens its form.
                if (_configService.Get("RSUploadType").Value == "0")
                {
                    TryUploadWaybill();
                }
                else
                {
                    TryUploadInvoice();
                }
            }
            else if (requestCode == _waybillFormRequestCode)
            {
                // After the waybill screen returns, the invoice-upload step decides between the
                // invoice form and the invoice list.
                TryUploadInvoice();
            }
            else if (requestCode == _invoiceFormRequestCode)
            {
                // The last step of the chain. The invoice list is reopened with ClearTop, the new
                // id is passed, and this form is finished.
                Intent intent = new Intent(BaseContext, typeof(InvoiceListActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.PutExtra("id", newInvoiceId);
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// Receives the saved invoice id from the view model. RunOnUiThread keeps the dialog and
        /// view changes on the UI thread whichever thread raises the event.
        /// </summary>
        private void HandleInvoiceSaved(object sender, Int32 e)
        {
            RunOnUiThread(() =>
            {
                newInvoiceId = e;
                _progressBarClients.Visibility = ViewStates.Gone;
                // A negative id is the failure signal. An error dialog is shown, and the save
                // button is made clickable again so the user can retry.
                if (newInvoiceId < 0)
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    alert.SetNeutralButton("გასაგებია", delegate (object senderAlert, DialogClickEventArgs args) { });
                    alert.Show();
                    _save.Clickable = true;
                }
                else
                {
                    // With ShouldAddPayment on, the payment screen opens prefilled with the client
                    // details and the invoice total. Its result re-enters OnActivityResult with
                    // the payment request code.
                    bool shouldAddPayment = _configService.Get("ShouldAddPayment").ConvertedValue(typeof(bool));
                    if (shouldAddPayment)
                    {
                        Intent intent = new Intent(this.BaseContext, typeof(AddPaymentActivity));
                        intent.PutExtra("from_invoice_form", true);
                        intent.PutExtra("rma", false);
                        intent.PutExtra("client_id", ViewModel.Client.ClientId);
                        intent.PutExtra("client_name", ViewModel.Client.ClientName);
                        intent.PutExtra("client_ident_no", ViewModel.Client.IdentificationNumber);
                        intent.PutExtra("client_short_name", ViewModel.Client.ClientShortName);
                        intent.PutExtra("client_legal_address", ViewModel.Client.ClientLegalAddress);
                        intent.PutExtra("client_real_address", ViewModel.Client.ClientRealAddress);
                        // Example: line totals of 12.345 and 7.5 sum to 19.845, which is rounded
                        // to AmountRoundGrade places and cast to double for the intent extra.
                        intent.PutExtra("amount", (double)Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                        StartActivityForResult(intent, _createPaymentRequestCode);
                    }
                    else
                    {
                        // With no payment step, the same RSUploadType choice as after a payment is
                        // made here directly.
                        if (_configService.Get("RSUploadType").Value == "0")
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
        /// Rebuilds the price type spinner from the view model's list. Each item's ObjectId is the
        /// sale price type id, and later code reads it back by spinner position.
        /// </summary>
        private void HandleSalePriceTypesPopulated(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                _priceTypesAdapter = new SpinnerAdapter(this, ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel { ObjectId = x.SalePriceTypeId, ObjectText = x.Name }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
                // The spinner is still filled when the price type cannot be changed, so its
                // selected entry can be read, but it is disabled.
                _priceType.Enabled = ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType;
            });
        }

        private bool _productsDataPopulated = false;
        /// <summary>
        /// Called when the pager's page changes. Index 1 is the product tab.
        /// </summary>
        private void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            if (indexOfTab == 1)
            {
                // Opening the product tab with no lines yet triggers the product selector
                // automatically, as if the create-list button were pressed.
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
        /// Checks run in order, and only the first failing one is shown: blank date, blank document
        /// number, no client, no line with a positive quantity, and a document number already in
        /// use.
        /// </summary>
        private void SaveInvoiceClicked(object sender, EventArgs e)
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
                    // Stock availability is checked last. Missing products block the save unless
                    // the view model allows disbalance, in which case saving goes ahead as in the
                    // fully available branch.
                    QuantityAvailabilityCheckResultModel availabilityCheck = ViewModel.CheckAvailability();
                    if (!availabilityCheck.Available && !ViewModel.AllowDisbalance)
                    {
                        // The names of unavailable products are listed one per line in the error
                        // dialog.
                        ShowValidationErrorMessage(string.Join("\n", availabilityCheck.NotAvailableProductNames));
                    }
                    else if (!availabilityCheck.Available && ViewModel.AllowDisbalance)
                    {
                        // Disabling the button and showing the progress bar stops a second save
                        // while the view model works. HandleInvoiceSaved turns the bar off again.
                        _save.Clickable = false;
                        _progressBarClients.Visibility = ViewStates.Visible;
                        ViewModel.Client.DocumentNumber = _documentNumber.Text;
                        ViewModel.Client.Comment = _comment.Text;
                        // Builds the invoice time from the chosen day and the spinner positions,
                        // which equal hours and minutes because the items were built from 0
                        // upwards. Example: hour position 14 and minute position 30 give 14:30 on
                        // that day, plus the current second.
                        ViewModel.Client.Date = ViewModel.Client.Date.Date
                                                                .AddHours(_spinnerHour.SelectedItemPosition)
                                                                .AddMinutes(_spinnerMinute.SelectedItemPosition)
                                                                .AddSeconds(DateTime.Now.Second);
                        // When the operation's price type cannot be changed, no price type id is
                        // saved with the invoice.
                        if (!ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                        {
                            ViewModel.Client.SalesPriceTypeId = null;
                        }
                        ViewModel.SaveInvoice();
                    }
                    else
                    {
                        _save.Clickable = false;
                        _progressBarClients.Visibility = ViewStates.Visible;
                        ViewModel.Client.DocumentNumber = _documentNumber.Text;
                        ViewModel.Client.Comment = _comment.Text;
                        ViewModel.Client.Date = ViewModel.Client.Date.Date
                                                                .AddHours(_spinnerHour.SelectedItemPosition)
                                                                .AddMinutes(_spinnerMinute.SelectedItemPosition)
                                                                .AddSeconds(DateTime.Now.Second);
                        if (!ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                        {
                            ViewModel.Client.SalesPriceTypeId = null;
                        }
                        ViewModel.SaveInvoice();
                    }
                }
            });
        }

        /// <summary>
        /// Opens the product selector with the current selection so it can show what is already
        /// chosen. The invoice id is 0 because this invoice is not saved yet.
        /// </summary>
        private void CreateProductListClick(object sender, EventArgs e)
        {
            Intent productSelectorIntent = new Intent(BaseContext, typeof(ProductSelectorActivity));
            // Guards against a null list before it is placed in the intent.
            _selectedProducts = _selectedProducts ?? new List<string>();
            productSelectorIntent.PutStringArrayListExtra("selected_products", _selectedProducts);
            productSelectorIntent.PutExtra("canChangePriceType", ViewModel.PriceTypeConfiguration.CanChangeProductPriceType);
            productSelectorIntent.PutExtra("invoice_id", 0);

            if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
            {
                // The selector gets the sale price type id at the spinner's current position. This
                // needs the spinner adapter to be filled already.
                productSelectorIntent.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }

            StartActivityForResult(productSelectorIntent, _productSelectorRequestCode);
        }

        /// <summary>
        /// The current client id is passed so the selector knows the present choice. The answer
        /// arrives in OnActivityResult under the client request code.
        /// </summary>
        private void SelectClientClicked(object sender, EventArgs e)
        {
            Intent intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
            intent.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(intent, _clientSelectorRequestCode);
        }

        /// <summary>
        /// Stores the chosen sale price type in the client model and reprices the lines when
        /// operation price types can be changed.
        /// </summary>
        private void priceType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position in the event is the same index in _priceTypesAdapter, because that
            // adapter feeds the spinner.
            var selectedItem = _priceTypesAdapter[e.Position];

            ViewModel.Client.SalesPriceTypeId = selectedItem.ObjectId;
            ViewModel.Client.SalesPriceTypeName = selectedItem.ObjectText;

            // Any later price type change marks the form as changed. The handler is removed
            // first so it is attached once.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;

            if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
            {
                UpdatePricesDependingOnPriceType();
            }
        }

        void priceType_DataChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            dataChanged = true;
        }

        /// <summary>
        /// Rebuilds the string list from the view model's lines, using each line's ToString. That
        /// keeps the list that is later handed to the product selector in step with repriced lines.
        /// </summary>
        private void UpdateSelectedProducts()
        {
            _selectedProducts.Clear();

            foreach (var item in ViewModel.SelectedProducts)
            {
                _selectedProducts = _selectedProducts ?? new List<string>();
                _selectedProducts.Add(item.ToString());
            }
        }

        /// <summary>
        /// Opens the waybill form for the saved invoice when at least one line is not a service and
        /// ShouldUploadWaybill is on. Otherwise it returns to the invoice list.
        /// </summary>
        private void TryUploadWaybill()
        {
            // A line counts as a service only when its nullable Service flag is set and true. All
            // returns true on an empty list, but saving requires at least one line.
            bool allProductsAreServices = ViewModel.SelectedProducts.All(x => x.Service.HasValue && x.Service.Value);

            if (!allProductsAreServices && _configService.Get("ShouldUploadWaybill").ConvertedValue(typeof(bool)))
            {
                Intent waybillFormIntent = new Intent(BaseContext, typeof(CreateWaybillActivity));
                waybillFormIntent.PutExtra("invoice_id", newInvoiceId);
                StartActivityForResult(waybillFormIntent, _waybillFormRequestCode);
            }
            else
            {
                Intent intent = new Intent(BaseContext, typeof(InvoiceListActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.PutExtra("id", newInvoiceId);
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// The invoice-upload step. After a waybill, or straight after saving, it opens the invoice
        /// form only under the conditions below, and otherwise returns to the invoice list.
        /// </summary>
        private void TryUploadInvoice()
        {
            bool allProductsAreServices = ViewModel.SelectedProducts.All(x => x.Service.HasValue && x.Service.Value);

            // All three must hold: a non-service line, ShouldUploadWaybill on and RSUploadType
            // "1". After the waybill path, where the type is "0", this therefore goes to the list.
            if (!allProductsAreServices && _configService.Get("ShouldUploadWaybill").ConvertedValue(typeof(bool)) && _configService.Get("RSUploadType").Value == "1")
            {
                Intent invoiceFormIntent = new Intent(BaseContext, typeof(CreateInvoiceActivity));
                invoiceFormIntent.PutExtra("invoice_id", newInvoiceId);
                StartActivityForResult(invoiceFormIntent, _invoiceFormRequestCode);
            }
            else
            {
                Intent intent = new Intent(BaseContext, typeof(InvoiceListActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.PutExtra("id", newInvoiceId);
                StartActivity(intent);
                Finish();
            }

        }

        /// <summary>
        /// A one-button error dialog shared by the save validations.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("შეცდომა");
            alert.SetMessage(message);
            alert.SetNeutralButton("გასაგებია", delegate (object senderAlert, DialogClickEventArgs args) {});
            alert.Show();
        }

        /// <summary>
        /// The date picker's callback. The model gets the full DateTime, and the label shows it as
        /// day/month/year, the same format used when the form starts.
        /// </summary>
        public void onDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            ViewModel.Client.Date = e.Date;
            _calendarText.Text = e.Date.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Copies the client model into the first tab's fields and the second tab's discount label.
        /// The selection is re-applied only when the price type spinner has items.
        /// </summary>
        private void UpdateClientViewDependingOnModel()
        {
            if (_priceTypesAdapter != null && _priceTypesAdapter.Count > 0)
            {
                _priceType.SetSelection(_priceType.SelectedItemPosition);
            }
            // A blank client name shows the button's default prompt text instead of an empty
            // label.
            _selectClient.Text = string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName;
            _identificationNumber.Text = ViewModel.Client.IdentificationNumber;
            _txtDiscountPercentClient.Text = string.Format("{0}%", ViewModel.Client.DiscountPercent);
            _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
        }

        /// <summary>
        /// Runs on the UI thread. It adds every parsed string to the view model's lines, updates
        /// the count and total, and builds a new list adapter over a copy of the lines.
        /// </summary>
        private void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {
                // The count adds the string list and the view model's lines together. It is
                // written before the strings are added to the view model.
                _selectedProductCount.Text = string.Format("სულ ჩანაწერი: {0}", _selectedProducts.Count + ViewModel.SelectedProducts.Count);
                if (_selectedProducts.Count > 0)
                {
                    foreach (var item in _selectedProducts)
                    {
                        var productItem = ProductListItemModel.FromString(item);
                        ViewModel.SelectedProducts.Add(productItem);
                    }
                }
                // The total is rounded to AmountRoundGrade places and shown in GEL.
                _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts.ToList(), restrictedQuantity: false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
            });
        }

        /// <summary>
        /// Puts the action bar in tab mode and gives it a custom view that holds the save button,
        /// so saving is reachable from both tabs.
        /// </summary>
        private void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetTitle(Resource.String.add_invoice_page_title);
            ActionBar.SetIcon(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            ActionBar.SetCustomView(Resource.Layout.invoice_add_action_bar);
            // The save button comes from the action bar's custom view, so this must run after
            // SetCustomView.
            _save = ActionBar.CustomView.FindViewById<Button>(Resource.Id.saveInvoiceButton);
            _save.Click += SaveInvoiceClicked;
        }

        /// <summary>
        /// Reprices every line from the product service's sales price for the line's own priority
        /// price type, or for the spinner's type when the line has none. The list adapter and the
        /// total label are then refreshed.
        /// </summary>
        private void UpdatePricesDependingOnPriceType()
        {
            var productService = Injection.GetProductService();
            // Read once, before the loop, from the spinner's current position, so every line
            // without a priority type uses the same id.
            var selectedPriceTypeId = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;

            if (ViewModel.SelectedProducts != null)
            {
                UpdateSelectedProducts();
                foreach (var product in ViewModel.SelectedProducts)
                {
                    // A line's PrioritySalesPriceTypeId, when set, wins over the spinner's choice.
                    // A null salesPrice leaves that line's prices as they were.
                    var salesPrice = productService.GetSalesPriceByTypeAndProduct(product.ProductId, product.PrioritySalesPriceTypeId ?? selectedPriceTypeId);
                    if (salesPrice != null)
                    {
                        // Back-calculates the pre-discount list price from the discounted price.
                        // Example: a DefaultPrice of 90 with a DiscountPercent of 10 gives 90 /
                        // 0.9 = 100. A DiscountPercent of 100 leaves nothing to go back from, so
                        // the line keeps its undiscounted price.
                        product.DefaultItemPrice = salesPrice.DiscountPercent == 100 ? product.DefaultItemPrice : salesPrice.DefaultPrice / (1 - salesPrice.DiscountPercent / 100);
                        // Stores the undiscounted price so a later client-discount pass starts
                        // from it rather than from an already discounted price.
                        product.ItemPriceWithoutClientDiscount = salesPrice.DefaultPrice;

                        // Example: DefaultPrice 20, SelectedStockUnitMeasure 1 and client discount
                        // 10 give 20 − 2 = 18, rounded to PriceRoundGrade. A quantity of 3 then
                        // gives a total of 54.
                        var preCalculationPrice = salesPrice.DefaultPrice * product.SelectedStockUnitMeasure;
                        product.ItemPrice = Math.Round(preCalculationPrice - (preCalculationPrice * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);

                        var preCalculationTotalPrice = product.ItemPrice * product.SelectedQuantity;
                        // Each line total is rounded on its own, and the sum shown below is
                        // rounded again.
                        product.TotalPrice = Math.Round(preCalculationTotalPrice, ConfigValues.AmountRoundGrade);
                    }
                }
                // Both views can still be null if the product tab has not been built, so each
                // refresh is guarded.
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
        /// Reapplies the client discount to each line from its undiscounted price. It does not look
        /// up price types, and it refreshes the list and the total like the price-type path.
        /// </summary>
        private void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (var product in ViewModel.SelectedProducts)
                {
                    // A line with no stored undiscounted price takes its current ItemPrice as the
                    // base. A later client change then discounts that base rather than stacking on
                    // an already discounted price.
                    if (product.ItemPriceWithoutClientDiscount == 0)
                    {
                        product.ItemPriceWithoutClientDiscount = product.ItemPrice;
                    }
                    // Example: base 50, unit measure 1 and discount 20 give 40, and a quantity of
                    // 2 gives 80. With discount 0 the price equals the base times the unit
                    // measure.
                    var preCalculationPrice = product.ItemPriceWithoutClientDiscount * product.SelectedStockUnitMeasure;
                    product.ItemPrice = Math.Round(preCalculationPrice - (preCalculationPrice * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);

                    var preCalculationTotalPrice = product.ItemPrice * product.SelectedQuantity;
                    product.TotalPrice = Math.Round(preCalculationTotalPrice, ConfigValues.AmountRoundGrade);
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
        /// Builds the two pager pages from view factories and ties the pager to action bar tabs.
        /// The fields for each page's views are assigned inside its factory.
        /// </summary>
        private void InitTabs()
        {
            pager = FindViewById<ViewPager>(Resource.Id.pager);
            _addInvoicePagerAdapter = new IxvatecTabPagerAdapter(SupportFragmentManager);
            // The first page factory covers date, time, document number, client, price type,
            // discount and comment. It also asks the view model for sale price types, which come
            // back through HandleSalePriceTypesPopulated.
            _addInvoicePagerAdapter.AddFragmentView((i, v, b) =>
            {
                var view = i.Inflate(Resource.Layout.invoice_add_first_page_layout, v, false);
                _calendarText = view.FindViewById<TextView>(Resource.Id.calendarText);
                _calendarText.Text = DateTime.Today.ToString("dd/MM/yyyy");
                // The model's date starts as today, matching the label. Without this, saving would
                // build the time from the model's default date.
                ViewModel.Client.Date = DateTime.Today;
                _calendarText.TextChanged += (s, args) => { dataChanged = true; };
                _calendarImage = view.FindViewById<ImageButton>(Resource.Id.calendar);
                _calendarImage.Click += delegate
                {
                    // Android date pickers count months from zero, hence Month − 1.
                    DatePickerDialog dialog = new DatePickerDialog(this, onDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                    dialog.Show();
                };
                _documentNumber = view.FindViewById<EditText>(Resource.Id.documentNumber);
                _documentNumber.Text = ViewModel.Client.DocumentNumber;
                _documentNumber.TextChanged += (s, args) => { dataChanged = true; };
                _selectClient = view.FindViewById<Button>(Resource.Id.selectClient);
                _selectClient.Click += SelectClientClicked;
                _selectClient.TextChanged += (s, args) => { dataChanged = true; };
                _identificationNumber = view.FindViewById<EditText>(Resource.Id.identificationNumber);
                _identificationNumber.TextChanged += (s, args) => { dataChanged = true; };
                _priceType = view.FindViewById<Spinner>(Resource.Id.priceType);
                // Requested here, after the spinner is found, because the handler sets this
                // spinner's adapter.
                ViewModel.PopulateSalePriceTypes();
                // The ItemSelected handler is attached only when the operation price type can
                // change. Otherwise the spinner and its label are hidden but keep their space.
                if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;

                }
                else
                {
                    _priceType.Visibility = ViewStates.Invisible;
                    view.FindViewById<TextView>(Resource.Id.textPriceType).Visibility = ViewStates.Invisible;
                }
                _txtDiscountPercentClient = view.FindViewById<EditText>(Resource.Id.discountPercentClient);

                _txtDiscountPercentClient.Text = string.Format("{0}%", ViewModel.Client.DiscountPercent);
                _txtDiscountPercentClient.TextChanged += (s, args) => { dataChanged = true; };
                _comment = view.FindViewById<EditText>(Resource.Id.comment);
                _comment.TextChanged += (s, args) => { dataChanged = true; };

                _spinnerHour = view.FindViewById<Spinner>(Resource.Id.spinnerHour);
                _spinnerMinute = view.FindViewById<Spinner>(Resource.Id.spinnerMinute);

                List<SpinnerItemModel> hoursForSpinner = new List<SpinnerItemModel>();
                // Items 0 to 23 and 0 to 59 make each spinner position equal its value, which the
                // save code depends on when it adds hours and minutes.
                for (int hour = 0; hour < 24; hour++)
                {
                    hoursForSpinner.Add(new SpinnerItemModel() { ObjectId = hour, ObjectText = hour.ToString()});
                }

                _hoursAdapter = new SpinnerAdapter(this, hoursForSpinner);
                _spinnerHour.Adapter = _hoursAdapter;
                // Both spinners start at the current hour and minute.
                _spinnerHour.SetSelection(DateTime.Now.Hour);

                List<SpinnerItemModel> minutesForSpinner = new List<SpinnerItemModel>();
                for (int minute = 0; minute < 60; minute++)
                {
                    minutesForSpinner.Add(new SpinnerItemModel() { ObjectId = minute, ObjectText = minute.ToString() });
                }

                _minutesAdapter = new SpinnerAdapter(this, minutesForSpinner);
                _spinnerMinute.Adapter = _minutesAdapter;
                _spinnerMinute.SetSelection(DateTime.Now.Minute);

                // Starts invisible. Saving shows it, and HandleInvoiceSaved hides it.
                _progressBarClients = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
                _progressBarClients.Visibility = ViewStates.Invisible;
                return view;
            });
            // The second page factory covers the product list, its count, the total and the
            // discount label. A long-click on a line runs the shared line actions with callbacks
            // that reprice or refresh the total.
            _addInvoicePagerAdapter.AddFragmentView((i, v, b) =>
            {
                var view = i.Inflate(Resource.Layout.invoice_add_second_page_layout, v, false);
                _createProductList = view.FindViewById<Button>(Resource.Id.createProductList);
                _createProductList.Click += CreateProductListClick;
                _selectedProductList = view.FindViewById<ListView>(Resource.Id.selectedProductsList);
                // The long-click hands the line lists, adapters and both repricing callbacks to
                // Utility, and marks the form changed whatever action is taken.
                _selectedProductList.ItemLongClick += (s, e) =>
                {
                    Utility.SelectedProductLongClickActions(e.Position, _selectedProductListAdapter, ViewModel.SelectedProducts, _selectedProductList, this, !ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType, () =>
                    {
                        UpdatePricesDependingOnPriceType();
                    }, _priceTypesAdapter, _priceType, () =>
                    {
                        if (_summaryPriceOfSelectedProducts != null)
                        {
                            _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                        }
                    }, _selectedProducts);
                    dataChanged = true;
                };
                _selectedProductCount = view.FindViewById<TextView>(Resource.Id.selectedProductCount);
                _summaryPriceOfSelectedProducts = view.FindViewById<TextView>(Resource.Id.summaryPriceOfSelectedProduct);
                _txtDiscountPercentProduct = view.FindViewById<TextView>(Resource.Id.discountPercentProduct);

                _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
                return view;
            });

            // The pager listener raises IndexChanged for HandleTabIndexChanged. The two tabs are
            // added with their pager indices 0 and 1 and given custom title views.
            pager.Adapter = _addInvoicePagerAdapter;
            var tabListener = new ViewPageListenerForActionBar(ActionBar);
            tabListener.IndexChanged += HandleTabIndexChanged;
            pager.SetOnPageChangeListener(tabListener);
            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.invoice_tab_invoice_label), 0));
            ActionBar.AddTab(pager.GetViewPageTab(ActionBar, GetString(Resource.String.invoice_tab_product_list_label), 1));

            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.tab_layout);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.tab_layout);

            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.tabTitle).SetText(Resource.String.invoice_tab_invoice_label);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.tabTitle).SetText(Resource.String.invoice_tab_product_list_label);

            // Opens on the first tab, so the product tab's auto-open of the selector happens only
            // when the user switches to it.
            pager.CurrentItem = 0;
        }
    }
}
