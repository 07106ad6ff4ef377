/*
 * Runs the two-tab screen for editing an existing invoice: a client page (date, time, document
 * number, client, price type, comment, upload buttons) and a products page (the selected lines
 * with their count and total). The invoice id builds an EditInvoiceViewModel whose events for
 * client data, sale price types, products and save results call back here, and each handler moves
 * its view work onto the UI thread. The client, product and upload screens are opened for a result
 * and told apart by request code in OnActivityResult. After each result the line prices are
 * recomputed, either from the selected sale price type or from the client discount alone, as
 * PriceTypeConfiguration decides. A shared dataChanged flag tracks unsaved edits and makes back or
 * up navigation ask first, while loads pass a flag that clears it again. Saving validates the
 * form, checks stock and payment amounts, copies the form fields into the model and then waits for
 * InvoiceSaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Widget;
using Ixvatec.Activities;
using Ixvatec.Core;
using View = Android.Views.View;

namespace Ixvatec
{
    /// <summary>
    /// Declared portrait-only, with InvoiceListActivity as its parent and SingleTop launch mode, so
    /// an intent for this screen while it is already on top of the task reuses that instance
    /// instead of stacking another copy.
    /// </summary>
    [global::Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait, 
                                  ParentActivity = typeof(InvoiceListActivity),
                                  LaunchMode = LaunchMode.SingleTop)]
    public class EditInvoiceActivity : global::Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// The three request codes keep the picker results apart in OnActivityResult. The waybill
        /// code is also used when the invoice upload screen is opened, so an Ok from either upload
        /// screen takes the same path.
        /// </summary>
        private const int _waybillFormRequestCode = 3;
        private const int _productSelectorRequestCode = 1;
        private const int _clientSelectorRequestCode = 2;
        private IConfigService _configService;
        /// <summary>
        /// Holds the string forms of the selected lines, built from each model line's ToString and
        /// read back with ProductListItemModel.FromString. This is the list handed to the product
        /// selector and returned from it.
        /// </summary>
        private List<string> _selectedProducts;
        private EditInvoiceViewModel ViewModel { get; set; }
        private IxvatecTabPagerAdapter _editInvoicePagerAdapter;
        private SelectedProductListAdapter _selectedProductListAdapter;
        /// <summary>
        /// Adapter for the price-type spinner. It stays null until the sale price types are
        /// populated, and UpdatePricesDependingOnPriceType returns early while it is null.
        /// </summary>
        private SpinnerAdapter _priceTypesAdapter;

        /// <summary>
        /// Set when an upload screen returns Ok. The next price-type change event uses it up and
        /// clears the unsaved flag instead of setting it, because that reload is not a user edit.
        /// </summary>
        bool _dataPopulationReasonIsWaybillUpload = false;
        //clinet data
        private TextView _txtDate;
        private EditText _documentNumber;
        private Button _selectClient;
        private EditText _identification_code;
        private Spinner _priceType;
        private EditText _comment;
        private Button _btnWaybill;
        private Button _btnInvoice;
        private Button _save;
        //products data
        private Button _createProductList;
        private SpinnerAdapter _hoursAdapter;
        private SpinnerAdapter _minutesAdapter;
        private Spinner _spinnerHour;
        private Spinner _spinnerMinute;
        private EditText _txtDiscountPercentClient;
        private TextView _txtDiscountPercentProduct;
        private TextView _calendarText;
        private ListView _selectedProductList;
        private TextView _selectedProductCount;
        private TextView _summaryPriceOfSelectedProducts;
        /// <summary>
        /// The progress dialogs are kept as fields because the load and save handlers, which run
        /// later, are the ones that dismiss them.
        /// </summary>
        private ProgressDialog _progressBarProducts;
        private ProgressDialog _progressBarClients;
        /// <summary>
        /// The invoice id comes from the "invoice_id" extra. The save reports its own result.
        /// </summary>
        private int _invoiceId = 0;

        /// <summary>
        /// Unsaved-changes flag. Text, price-type, picker and long-click edits set it, loads whose
        /// flag argument is false clear it, and back or up navigation reads it.
        /// </summary>
        bool dataChanged = false;
        /// <summary>
        /// Guards HandleTabIndexChanged so the products list adapter is built only the first time.
        /// </summary>
        bool _productsDataPopulated = false;
        bool _shouldPopulateData = false;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.edit_invoice);

            // The database is created first when it is missing, because the config, invoice and
            // product services fetched below all come from Injection.
            if (Injection.Database == null)
            {
                DBInjectionHelper.CreateDB();
            }
            _configService = Injection.GetConfigService();
            _invoiceId = Intent.GetIntExtra("invoice_id", 0);

            InitActionBar();
            InitTabs();

            // The pages registered in InitTabs call PopulateClientData and PopulateProducts on
            // this model when they are inflated, so the model and its four event subscriptions
            // must be in place before the pager inflates them.
            ViewModel = new EditInvoiceViewModel(Injection.GetInvoiceService(), Injection.GetProductService(), _invoiceId);
            ViewModel.ClientDataPopulated += HandleDataPopulated;
            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.InvoiceSaved += HandleInvoiceSaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Both upload screens use this code. On Ok the client data is reloaded with a false
            // flag, and the waybill marker makes the next price-type event count as no edit.
            if (requestCode == _waybillFormRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    _dataPopulationReasonIsWaybillUpload = true;
                    ViewModel.PopulateClientData(false);
                }
            }
            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // A products progress dialog is shown here and dismissed at the end of
                    // RefreshSelectedProductsList.
                    _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                    var selectedProducts = data.GetStringArrayListExtra("selected_products");
                    if (selectedProducts != null)
                    {
                        // The model list is cleared before the returned strings are parsed back
                        // into it, so the returned selection replaces the old lines instead of
                        // adding to them.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProducts.ToList();
                        RefreshSelectedProductsList();
                        dataChanged = true;
                        // The new lines are priced at once: from the selected sale price type when
                        // the operation price type can change, and otherwise from the client
                        // discount alone.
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
            if (requestCode == _clientSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The client fields come from the selector's extras. A missing client_id
                    // becomes 0, and ValidateInvoice rejects that before any save.
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0);
                    // Convert.ToInt32 turns a null extra into 0, so a client with no sale price
                    // type takes the else branch and keeps whatever price type is selected now.
                    if (Convert.ToInt32(data.GetStringExtra("client_salepricetype")) > 0)
                    {
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                        UpdateClientViewDependingOnModel();
                        if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                        {
                            // The spinner moves to the client's sale price type, because the
                            // price-type repricing reads the type from the selected spinner
                            // position.
                            _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(
                                ViewModel.SalePriceTypes.FirstOrDefault(
                                    x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));

                            // Removing the handler before adding it keeps a single copy of it,
                            // however often this branch runs.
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
                        UpdateClientViewDependingOnModel();
                        UpdatePricesDependingOnClientDiscount();
                    }
                    dataChanged = true;
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// Back goes through the same path as the up button, so unsaved changes bring up the same
        /// confirmation.
        /// </summary>
        public override void OnBackPressed()
        {
            OnOptionsItemSelected(null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // With unsaved changes a confirmation alert is shown and the event counts as handled.
            // Only its positive button finishes the activity; the negative one just closes the
            // alert.
            if (dataChanged)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                alert.SetNegativeButton("არა", delegate (object sender, DialogClickEventArgs e) { });
                alert.SetPositiveButton("დიახ", delegate (object sender, DialogClickEventArgs e)
                {
                    Finish();
                    GC.Collect();
                });
                alert.Show();
                return true;
            }
            else 
            {
                this.Finish();
                GC.Collect();
                return base.OnOptionsItemSelected(item);
            }            
        }

        /// <summary>
        /// Called with the id the save reports; the dialogs shown by SaveClicked are closed first,
        /// whatever the result.
        /// </summary>
        private void HandleInvoiceSaved(object sender, int e)
        {
            RunOnUiThread(() => 
            {
            _progressBarClients.Dismiss();
            if (_progressBarProducts != null)
            {
                _progressBarProducts.Dismiss();
            }
            // A negative id from the save is read as a failed save. The save button is made
            // clickable again so the agent can retry.
            if (e < 0)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                alert.SetNeutralButton("გასაგებია", delegate (object alertSender, DialogClickEventArgs args) { });
                alert.Show();
                _save.Clickable = true;
            }
            else
            {
                // On success the invoice list is brought back in single-top mode, with this
                // invoice's id in the "id" extra, and this screen finishes.
                var intent = new Intent(BaseContext, typeof(InvoiceListActivity));
                intent.AddFlags(ActivityFlags.SingleTop);
                intent.PutExtra("id", _invoiceId);
                StartActivity(intent);
                Finish();
                GC.Collect();
            }
            });
        }

        private void HandleSalePriceTypesPopulated(object sender, bool updateDataChangedFlag)
        {
            // The spinner exists only once the client page has been inflated; before that there is
            // nothing to bind the types to.
            if (_priceType == null)
            {
                return;
            }
            RunOnUiThread(() =>
            {
                // Each sale price type becomes a spinner item whose ObjectId is its type id.
                // Adapter positions therefore match SalePriceTypes positions, and the IndexOf
                // below gives the position of the client's type.
                _priceTypesAdapter = new SpinnerAdapter(this,
                    ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel { ObjectId = x.SalePriceTypeId, ObjectText = x.Name }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
                _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(
                    x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                // Reattached once here too, as in OnActivityResult.
                _priceType.ItemSelected -= priceType_ItemSelected;
                _priceType.ItemSelected += priceType_ItemSelected;
                // A false flag marks this as a load rather than an edit, so the unsaved flag is
                // cleared.
                if (!updateDataChangedFlag)
                {
                    dataChanged = false;
                }
            });
        }

        private void HandleDataPopulated(object sender, bool updateDataChangedFlag)
        {
            // The load can finish after the screen has started closing; in that case no view is
            // touched.
            if (IsFinishing || IsDestroyed)
            {
                return;
            }
            // Sale price types are loaded only when the operation price type can change; otherwise
            // the spinner is made invisible in InitTabs.
            if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
            {
                ViewModel.PopulateSalePriceTypes(updateDataChangedFlag);
            }
            RunOnUiThread(() =>
            {
                _progressBarClients?.Dismiss();
                UpdateClientTabFromViewModel();
                // Removing and then adding keeps one save handler across repeated loads, such as
                // the reload after an upload.
                _save.Click -= SaveClicked;
                _save.Click += SaveClicked;
                string waybillNumberToDisplay;
                // A waybill id W with number 5 shows as "W, N:5". With a blank number only the id
                // is shown, and the invoice button is hidden.
                if (!string.IsNullOrEmpty(ViewModel.Client.WaybillId))
                {
                    waybillNumberToDisplay = ViewModel.Client.WaybillId;
                    if (!string.IsNullOrWhiteSpace(ViewModel.Client.WaybillNumber))
                    {
                        waybillNumberToDisplay += $", N:{ ViewModel.Client.WaybillNumber}";
                    }
                    _btnInvoice.Visibility = ViewStates.Gone;
                    _btnWaybill.Visibility = ViewStates.Visible;
                    _btnWaybill.Text = string.Format("ზედნადები {0}", waybillNumberToDisplay);
                }
                // This is checked after the waybill, so when both ids are set the invoice button
                // is the one left visible. With no invoice number only the id is shown.
                if (ViewModel.Client.InvoiceId != null)
                {
                    var invoiceNumberToDisplay = ViewModel.Client.InvoiceNumber == null
                        ? ViewModel.Client.InvoiceId.ToString()
                        : $"{ViewModel.Client.InvoiceId}, N:{ViewModel.Client.InvoiceNumber}";
                    _btnWaybill.Visibility = ViewStates.Gone;
                    _btnInvoice.Visibility = ViewStates.Visible;
                    _btnInvoice.Text = string.Format("საგადასახადო დოკუმენტი {0}", invoiceNumberToDisplay);
                }
                // The client data can change the discount or the price type, so any lines already
                // loaded are priced again.
                if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                {
                    UpdatePricesDependingOnPriceType();
                }
                else
                {
                    UpdatePricesDependingOnClientDiscount();
                }

                if (_txtDiscountPercentProduct != null)
                {
                    _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
                }

                if (!updateDataChangedFlag)
                {
                    dataChanged = false;
                }
            });
        }

        private void HandleProductsPopulated(object sender, bool updateDataChangedFlag)
        {
            if (IsFinishing || IsDestroyed)
            {
                return;
            }
            RunOnUiThread(() =>
            {
                // This dismisses the dialog shown when the products page was inflated.
                _progressBarProducts.Dismiss();
                // The string list is rebuilt from the loaded lines so the product selector opens
                // with them already selected.
                UpdateSelectedProducts();
                // The products can arrive after the client data has priced an empty list, so
                // their stored prices are recomputed here as well.
                if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                {
                    UpdatePricesDependingOnPriceType();
                }
                else if (ViewModel.Client != null)
                {
                    UpdatePricesDependingOnClientDiscount();
                }
                // Passing index 1 builds the list adapter now, even if the products tab has not
                // been opened yet; HandleTabIndexChanged does this work only once.
                HandleTabIndexChanged(this, 1);
                // The long-click actions receive the model lines, the adapter and list, whether
                // prices come from the client discount only, a repricing callback, the price-type
                // spinner and its adapter, a callback that refreshes the total label, and the
                // string list. Every long click marks the invoice as changed.
                _selectedProductList.ItemLongClick += (ls,se) =>
                {
                    Utility.SelectedProductLongClickActions(se.Position, _selectedProductListAdapter, ViewModel.SelectedProducts,
                        _selectedProductList, this, !ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType, () => UpdatePricesDependingOnPriceType(), _priceTypesAdapter, _priceType, 
                        () => {if (_summaryPriceOfSelectedProducts != null)
                                {
                                    _summaryPriceOfSelectedProducts.Text = "თანხა: " +
                                    Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade) + " GEL";
                                }
                              }, _selectedProducts);
                    dataChanged = true;
                };
            });
        }

        /// <summary>
        /// Rebuilds the string list from the model lines. An existing list is cleared and refilled,
        /// a null list is created at the first line, and with no lines a null list stays null.
        /// </summary>
        private void UpdateSelectedProducts()
        {
            _selectedProducts?.Clear();

            foreach (var item in ViewModel.SelectedProducts)
            {
                if (_selectedProducts == null)
                    _selectedProducts = new List<string>();

                _selectedProducts.Add(item.ToString());
            }
        }

        private void SaveClicked(object sender = null, EventArgs e = null)
        {
            RunOnUiThread(() =>
            {
                // Each validation failure shows its own alert, so nothing else runs when
                // validation returns false.
                if (ValidateInvoice())
                {
                    // When some lines are not available and imbalance is not allowed, the save
                    // stops and their product names are shown one per line.
                    var availabilityCheckResult = ViewModel.CheckAvailability();
                    if (!availabilityCheckResult.Available && !ViewModel.AllowDisbalance)
                    {
                        ShowValidationErrorMessage(string.Join("\n", availabilityCheckResult.NotAvailableProductNames));
                    }
                    else
                    {
                        // Both branches below run the same payment check. When a payment id other
                        // than 0 is set and its amount differs from the sum of line totals, the
                        // save waits for the positive button of a confirmation alert.
                        if (!availabilityCheckResult.Available && ViewModel.AllowDisbalance)
                        {
                                if (ViewModel.Client.PaymentId.HasValue && ViewModel.Client.PaymentId != 0 &&
                                    ViewModel.Client.PaymentAmount != ViewModel.SelectedProducts.Sum(x => x.TotalPrice))
                                {
                                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                    alert.SetMessage("მიწოდების და ანგარიშსწორების თანხები განსხვავებულია. მაინც გსურთ ოპერაციის დასრულება?");
                                    alert.SetNegativeButton("არა", (senderAlert, args) => {});
                                    alert.SetPositiveButton("დიახ", (senderAlert, args) =>
                                    {
                                        _save.Clickable = false;
                                        _progressBarClients = ProgressDialog.Show(this, null, "Loading..", false, false);
                                        // When a products dialog already exists, a new one is
                                        // shown and the field now holds it, so HandleInvoiceSaved
                                        // dismisses the new one.
                                        if (_progressBarProducts != null)
                                        {
                                            _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                                        }
                                        ViewModel.Client.DocumentNumber = _documentNumber.Text;
                                        ViewModel.Client.Comment = _comment.Text;
                                        // The time is rebuilt from the date part plus the spinner
                                        // positions, which equal hours and minutes because the
                                        // adapters list 0 to 23 and 0 to 59 in order. Positions 14
                                        // and 30 give 14:30, with the seconds taken from the
                                        // current clock.
                                        ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition)
                                        .AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                                        // The dialog fields are set before this call because
                                        // HandleInvoiceSaved dismisses them when the save reports
                                        // back.
                                        ViewModel.SaveInvoice();
                                        return;
                                        
                                    });
                                    alert.Show();
                                }
                                else
                                {
                                    _progressBarClients = ProgressDialog.Show(this, null, "Loading..", false, false);
                                    if (_progressBarProducts != null)
                                    {
                                        _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                                    }
                                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                                    ViewModel.Client.Comment = _comment.Text;
                                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition)
                                        .AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                                    ViewModel.SaveInvoice();
                                }
                        }
                        else
                        {
                            if (ViewModel.Client.PaymentId.HasValue && ViewModel.Client.PaymentId != 0 &&
                                ViewModel.Client.PaymentAmount != ViewModel.SelectedProducts.Sum(x => x.TotalPrice))
                            {
                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetMessage("მიწოდების და ანგარიშსწორების თანხები განსხვავებულია. მაინც გსურთ ოპერაციის დასრულება?");
                                alert.SetNegativeButton("არა", (senderAlert, args) => { });
                                alert.SetPositiveButton("დიახ", (senderAlert, args) =>
                                {
                                    _save.Clickable = false;
                                    _progressBarClients = ProgressDialog.Show(this, null, "Loading..", false, false);
                                    if (_progressBarProducts != null)
                                    {
                                        _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                                    }
                                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                                    ViewModel.Client.Comment = _comment.Text;
                                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition)
                                        .AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                                    ViewModel.SaveInvoice();
                                    return;

                                });
                                alert.Show();
                            }
                            else
                            {
                                // The save button stops taking clicks until HandleInvoiceSaved
                                // makes it clickable again after a failed save, or until the
                                // screen finishes.
                                _save.Clickable = false;
                                _progressBarClients = ProgressDialog.Show(this, null, "Loading..", false, false);
                                if (_progressBarProducts != null)
                                {
                                    _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                                }
                                ViewModel.Client.DocumentNumber = _documentNumber.Text;
                                ViewModel.Client.Comment = _comment.Text;
                                ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition)
                                    .AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                                ViewModel.SaveInvoice();
                            }
                        }
                    }
                }
            });
        }

        private void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            // Only the products tab, index 1, has deferred work. It runs once and is then blocked
            // by _productsDataPopulated.
            if (indexOfTab == 1)
            {
                if (!_productsDataPopulated)
                {
                    _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                    // The adapter is built over ViewModel.SelectedProducts, and the list height is
                    // then set from its children.
                    _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts, false);
                    _selectedProductList.Adapter = _selectedProductListAdapter;
                    Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
                    _selectedProductCount.Text = $"სულ ჩანაწერი: {ViewModel.SelectedProducts.Count}";
                    // The total is the sum of the line totals, rounded to AmountRoundGrade.
                    _summaryPriceOfSelectedProducts.Text = "თანხა: " +
                                                           Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade) + " GEL";
                    _progressBarProducts.Dismiss();
                    _productsDataPopulated = true;
                }
            }
        }

        private void CreateWaybillClick(object sender, EventArgs e)
        {
            // Service operations cannot be uploaded, so an alert is shown and no upload screen
            // opens.
            if (ViewModel.IsServiceOp())
            {
                new AlertDialog.Builder(this).
                SetMessage("მომსახურებაზე ზედნადების ატვირთვა შეუძლებელია").
                SetNeutralButton("გასაგებია", (s, a) =>
                {
                }).
                Show();
                return;
            }
            var intent = new Intent(BaseContext, typeof(CreateWaybillActivity));
            intent.PutExtra("invoice_id", _invoiceId);
            // The upload screen gets this invoice id, and its Ok result reloads the client data in
            // OnActivityResult.
            StartActivityForResult(intent, _waybillFormRequestCode);
        }

        private void CreateInvoiceClick(object sender, EventArgs e)
        {
            if (ViewModel.IsServiceOp())
            {
                new AlertDialog.Builder(this).
                SetMessage("მომსახურებაზე ინვოისის ატვირთვა შეუძლებელია").
                SetNeutralButton("გასაგებია", (s, a) =>
                {
                }).
                Show();
                return;
            }
            var intent = new Intent(BaseContext, typeof(Activities.CreateInvoiceActivity));
            intent.PutExtra("invoice_id", _invoiceId);
            // The invoice upload reuses the waybill request code, so its Ok result takes the same
            // reload path.
            StartActivityForResult(intent, _waybillFormRequestCode);
        }

        private void priceType_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position is also the adapter position, so the chosen item's id and text
            // go straight into the client model.
            var item = _priceTypesAdapter[e.Position];
            ViewModel.Client.SalesPriceTypeId = item.ObjectId;
            ViewModel.Client.SalesPriceTypeName = item.ObjectText;
            // The change tracker is removed first so it is attached once.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;
            if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
            {
                UpdatePricesDependingOnPriceType();
            }
        }

        /// <summary>
        /// Marks the invoice as changed on a price-type selection, except the one right after an
        /// upload reload, which clears the flag and uses up the waybill marker.
        /// </summary>
        void priceType_DataChanged(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            dataChanged = true;
            if (_dataPopulationReasonIsWaybillUpload)
            {
                dataChanged = false;
                _dataPopulationReasonIsWaybillUpload = false;
            }
        }

        private void CreateProductListClick(object sender, EventArgs e)
        {          
            // When a waybill id is already set, the selector still opens, but only after the agent
            // dismisses a warning alert.
            if (!ViewModel.Client.WaybillId.IsNull())
            {
                new AlertDialog.Builder(this)
                    .SetNeutralButton("გასაგებია", (s, arg) => StartProductSelectorActivity()).
                    SetMessage("ზედნადები უკვე ატვირთულია, შეტანილი ცვლილებები ზედნადებში აღარ აისახება").
                    Show();
            }
            else
            {
                StartProductSelectorActivity();
            }
        }

        void StartProductSelectorActivity()
        {
            var intent = new Intent(BaseContext, typeof(ProductSelectorActivity));
            // An empty list is passed when nothing has been selected yet.
            _selectedProducts = _selectedProducts ?? new List<string>();
            intent.PutStringArrayListExtra("selected_products", _selectedProducts);
            // The selector learns whether per-line price types may be changed. When the operation
            // price type can change, it also gets the type id selected now to price against.
            intent.PutExtra("canChangePriceType", ViewModel.PriceTypeConfiguration.CanChangeProductPriceType);
            intent.PutExtra("invoice_id", _invoiceId);
            if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
            {
                intent.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }
            StartActivityForResult(intent, _productSelectorRequestCode);
        }

        private void SelectClientClicked(object sender, EventArgs e)
        {
            var intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
            intent.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(intent, _clientSelectorRequestCode);
        }

        private void UpdatePricesDependingOnPriceType()
        {
            IProductService productService = Injection.GetProductService();
            // Before the sale price types are bound there is no type to price against, so the
            // lines keep their stored prices.
            if (_priceTypesAdapter == null)
            {
                return;
            }
            int salesPriceTypeId = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;
            if (ViewModel.SelectedProducts != null)
            {
                // The string list is rebuilt first so the product selector later starts from these
                // lines.
                UpdateSelectedProducts();
                foreach (var product in ViewModel.SelectedProducts)
                {
                    SalesPriceTypeWithProductModel appliedSalesPriceModel =
                        productService.GetSalesPriceByTypeAndProduct(product.ProductId, product.PrioritySalesPriceTypeId ?? salesPriceTypeId);
                    if (appliedSalesPriceModel != null)
                    {
                        // The stored default price already has the price-type discount taken off,
                        // so it is grossed back up to the undiscounted price. For example, a
                        // default price of 90 with a 10% type discount gives 90 / 0.9 = 100. A
                        // 100% type discount leaves nothing to gross up, so the line keeps its
                        // undiscounted price.
                        product.DefaultItemPrice = appliedSalesPriceModel.DiscountPercent == 100 ? product.DefaultItemPrice : appliedSalesPriceModel.DefaultPrice / (1 - appliedSalesPriceModel.DiscountPercent / 100);
                        product.ItemPriceWithoutClientDiscount = appliedSalesPriceModel.DefaultPrice;
                        // The price-type discount is taken off the undiscounted price of the whole
                        // unit measure and the client discount comes next. For example, a price of
                        // 100 with unit measure 12 and a 10% type discount gives 1200 - 120 = 1080.
                        // A 5% client discount then gives 1080 - 54 = 1026, rounded to
                        // PriceRoundGrade.
                        var priceBeforeClientDiscount = product.DefaultItemPrice * product.SelectedStockUnitMeasure - product.DefaultItemPrice * appliedSalesPriceModel.DiscountPercent / 100 * product.SelectedStockUnitMeasure;
                        product.ItemPrice = Math.Round(priceBeforeClientDiscount - priceBeforeClientDiscount * (decimal)ViewModel.Client.DiscountPercent / 100, ConfigValues.PriceRoundGrade);
                        // The line total is the unit price times the quantity: 1026 times 3 gives
                        // 3078, rounded to AmountRoundGrade.
                        var totalPrice = product.ItemPrice * product.SelectedQuantity;
                        product.TotalPrice = Math.Round(totalPrice, ConfigValues.AmountRoundGrade);
                    }
                }

                // The adapter and total label are null until the products page has been built, so
                // each refresh is skipped until then.
                _selectedProductListAdapter?.NotifyDataSetChanged();
                if (_summaryPriceOfSelectedProducts != null)
                {
                    _summaryPriceOfSelectedProducts.Text = "თანხა: " +
                                                           Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade) + " GEL";
                }
            }
        }

        /// <summary>
        /// Used when the operation price type cannot change, so only the client discount is applied
        /// to each line.
        /// </summary>
        private void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (var product in ViewModel.SelectedProducts)
                {
                    // A zero base means the line has not been priced before, so its current
                    // ItemPrice is taken as the undiscounted base.
                    if (product.ItemPriceWithoutClientDiscount == 0)
                    {
                        product.ItemPriceWithoutClientDiscount = product.ItemPrice;
                    }
                    // For example, a base of 50 with unit measure 2 and a 10% client discount
                    // gives 100 - 10 = 90, rounded to PriceRoundGrade. A quantity of 4 then gives
                    // a total of 360.
                    var priceBeforeClientDiscount = product.ItemPriceWithoutClientDiscount * product.SelectedStockUnitMeasure;
                    product.ItemPrice = Math.Round(priceBeforeClientDiscount - priceBeforeClientDiscount * (decimal)ViewModel.Client.DiscountPercent / 100, ConfigValues.PriceRoundGrade);
                    var totalPrice = product.ItemPrice * product.SelectedQuantity;
                    product.TotalPrice = Math.Round(totalPrice, ConfigValues.AmountRoundGrade);
                }
                _selectedProductListAdapter?.NotifyDataSetChanged();
                if (_summaryPriceOfSelectedProducts != null)
                {
                    _summaryPriceOfSelectedProducts.Text = "თანხა: " +
                                                           Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade) + " GEL";
                }
            } 
        }

        /// <summary>
        /// The checks run in order and only the first failure is shown. The document-number lookup
        /// runs only after all the other checks pass.
        /// </summary>
        bool ValidateInvoice()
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
            else return true;

            return false;
        }

        void ShowValidationErrorMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("შეცდომა");
            alert.SetMessage(message);
            alert.SetNeutralButton("გასაგებია", delegate (object sender, DialogClickEventArgs e){});
            alert.Show();
        }

        /// <summary>
        /// After a client pick, this reapplies the current spinner position and refreshes the
        /// client name, code and discount labels on both pages.
        /// </summary>
        void UpdateClientViewDependingOnModel()
        {
            if ((_priceTypesAdapter != null) && (_priceTypesAdapter.Count > 0))
            {
                _priceType.SetSelection(_priceType.SelectedItemPosition);
            }
            // An empty or blank client name shows the select-client prompt instead.
            _selectClient.Text = string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName;
            _identification_code.Text = ViewModel.Client.IdentificationNumber;
            _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
            _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
        }

        void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {

                // This runs right after OnActivityResult clears the model list, so the count
                // equals the number of returned entries.
                _selectedProductCount.Text = $"სულ ჩანაწერი: {_selectedProducts.Count + ViewModel.SelectedProducts.Count}";

                if (_selectedProducts.Count > 0)
                {
                    foreach (var item in _selectedProducts)
                    {

                        var product = ProductListItemModel.FromString(item);
                        ViewModel.SelectedProducts.Add(product);
                    }
                }
                _summaryPriceOfSelectedProducts.Text = "თანხა: " +
                                                       Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade) + " GEL";
                // A new adapter is bound over a list made from the model lines, and the list
                // height is then fitted to its rows.
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts.ToList(), false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
                // This dismisses the dialog shown in OnActivityResult.
                _progressBarProducts.Dismiss();
            });
        }
        
        void UpdateClientTabFromViewModel()
        {
            // Fills the client page from the model and hooks text changes on the date, number,
            // comment and discount fields to the unsaved flag.
            _txtDate.Text = ViewModel.Client.Date.ToString("dd/MM/yyyy");
            _txtDate.TextChanged += delegate { dataChanged = true; };
            _documentNumber.Text = ViewModel.Client.DocumentNumber;
            _documentNumber.TextChanged += delegate { dataChanged = true; };
            _selectClient.Text = ViewModel.Client.ClientName;
            _identification_code.Text = ViewModel.Client.IdentificationNumber;
            _comment.Text = ViewModel.Client.Comment;
            _comment.TextChanged += delegate { dataChanged = true; };
            // Selecting position = hour and position = minute works because the spinner items are
            // 0 to 23 and 0 to 59 in order.
            _spinnerHour.SetSelection(ViewModel.Client.Date.Hour);
            _spinnerMinute.SetSelection(ViewModel.Client.Date.Minute);
            _txtDiscountPercentClient.Text = $"{ViewModel.Client.DiscountPercent}%";
            _txtDiscountPercentClient.TextChanged += delegate { dataChanged = true; };
        }
        
        void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.add_invoice_action_bar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetIcon(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            ActionBar.SetTitle(Resource.String.edit_invoice);
            // The save button lives in the custom action bar view. Its click is attached in
            // HandleDataPopulated once the client data has loaded.
            _save = ActionBar.CustomView.FindViewById<Button>(Resource.Id.save);
            // On API level P or lower, the action bar's non-public setHasEmbeddedTabs method is
            // called by reflection with false.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                Java.Lang.Reflect.Method method = ActionBar.Class.GetDeclaredMethod("setHasEmbeddedTabs", new Java.Lang.Class[] { Java.Lang.Boolean.Type });
                method.Accessible = true;
                method.Invoke(ActionBar, new Java.Lang.Object[] { false });
            }
        }

        void InitTabs()
        {
            var viewPager = FindViewById<ViewPager>(Resource.Id.pager);
            _editInvoicePagerAdapter = new IxvatecTabPagerAdapter(SupportFragmentManager);
            _editInvoicePagerAdapter.AddFragmentView((i, v, b) => 
            {
                // Factory for the client page. It looks up the views, wires their handlers, builds
                // the hour and minute spinners and starts the client load.
                View view = i.Inflate(Resource.Layout.add_customer_invoice, v, false);
                _txtDate = view.FindViewById<TextView>(Resource.Id.txt_selected_date);
                _documentNumber = view.FindViewById<EditText>(Resource.Id.document_number);
                _selectClient = view.FindViewById<Button>(Resource.Id.select_client);
                _selectClient.Click += SelectClientClicked;
                _txtDate.TextChanged += delegate { dataChanged = true; };
                var selectDate = view.FindViewById<ImageButton>(Resource.Id.show_calendar);
                selectDate.Click += (o, e) =>
                {
                    // DatePickerDialog months are zero-based, so 1 is taken off the month; the
                    // dialog opens on today.
                    var calendarDialog = new DatePickerDialog(this, onDateSet, DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
                    calendarDialog.Show();
                };
                _identification_code = view.FindViewById<EditText>(Resource.Id.identifcationCode);
                _priceType = view.FindViewById<Spinner>(Resource.Id.price_type);
                // With a fixed operation price type, the spinner and its label are made invisible
                // and no selection handler is attached.
                if (ViewModel.PriceTypeConfiguration.CanChangeOperationPriceType)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;
                }
                else
                {
                    _priceType.Visibility = ViewStates.Invisible;
                    view.FindViewById<TextView>(Resource.Id.price_type_group_text).Visibility = ViewStates.Invisible;
                }
                _comment = view.FindViewById<EditText>(Resource.Id.comment);
                _btnWaybill = view.FindViewById<Button>(Resource.Id.btnWaybill);
                // The RSUploadType setting chooses the upload buttons: "1" hides the waybill
                // button, "0" hides the invoice button, and any other value shows both.
                _btnWaybill.Visibility = _configService.Get("RSUploadType").Value == "1" ? ViewStates.Gone : ViewStates.Visible;
                _btnWaybill.Click += CreateWaybillClick;
                _btnInvoice = view.FindViewById<Button>(Resource.Id.btnInvoice);
                _btnInvoice.Visibility = _configService.Get("RSUploadType").Value == "0" ? ViewStates.Gone : ViewStates.Visible;
                _btnInvoice.Click += CreateInvoiceClick;

                #region HourMinuteSpinners
                _spinnerHour = view.FindViewById<Spinner>(Resource.Id.spinnerHour);
                _spinnerMinute = view.FindViewById<Spinner>(Resource.Id.spinnerMinute);

                List<SpinnerItemModel> hoursList = new List<SpinnerItemModel>();
                for (int hour = 0; hour < 24; hour += 1)
                {
                    hoursList.Add(new SpinnerItemModel { ObjectId = hour, ObjectText = hour.ToString() });
                }
                _hoursAdapter = new SpinnerAdapter(this, hoursList);
                _spinnerHour.Adapter = _hoursAdapter;
                #endregion
                _txtDiscountPercentClient = view.FindViewById<EditText>(Resource.Id.discountPercentClient);

                #region HourMinuteSpinners
                List<SpinnerItemModel> minutesList = new List<SpinnerItemModel>();
                for (int minute = 0; minute < 60; minute += 1)
                {
                    minutesList.Add(new SpinnerItemModel { ObjectId = minute, ObjectText = minute.ToString() });
                }
                _minutesAdapter = new SpinnerAdapter(this, minutesList);
                _spinnerMinute.Adapter = _minutesAdapter;
                #endregion


                // Client data loading starts only when the client page is inflated. The false flag
                // clears the unsaved-changes flag that filling the views sets, since loading is no
                // edit.
                _progressBarClients = ProgressDialog.Show(this, null, "Loading..", false, false);
                ViewModel.PopulateClientData(false);
                return view;
            });

            _editInvoicePagerAdapter.AddFragmentView((i, v, b) => 
            {
                // Factory for the products page. It looks up the list and labels, shows the
                // products dialog and starts the product load.
                View view = i.Inflate(Resource.Layout.add_product, v, false);
                _createProductList = view.FindViewById<Button>(Resource.Id.btn_addproduct);
                _createProductList.Click += CreateProductListClick;
                _selectedProductList = view.FindViewById<ListView>(Resource.Id.invoice_products);
                _selectedProductCount = view.FindViewById<TextView>(Resource.Id.selected_product_count);
                _summaryPriceOfSelectedProducts = view.FindViewById<TextView>(Resource.Id.summary_price);
                // This dialog is dismissed by HandleProductsPopulated once the lines arrive.
                _progressBarProducts = ProgressDialog.Show(this, null, "Loading..", false, false);
                _txtDiscountPercentProduct = view.FindViewById<TextView>(Resource.Id.discountPercentProduct);
                // The client discount label is filled here only when the client is already loaded;
                // otherwise HandleDataPopulated fills it later.
                if (ViewModel.Client != null)
                {
                    _txtDiscountPercentProduct.Text = $"ფასდაკლება კლიენტზე: {ViewModel.Client.DiscountPercent}%";
                }
                ViewModel.PopulateProducts(true);
                return view;
            });
            viewPager.Adapter = _editInvoicePagerAdapter;
            // Page changes are reported through IndexChanged, which HandleTabIndexChanged uses to
            // build the products list the first time tab 1 is shown.
            var listener = new ViewPageListenerForActionBar(ActionBar);
            listener.IndexChanged += HandleTabIndexChanged;
            viewPager.SetOnPageChangeListener(listener);
            // Tab positions 0 and 1 match the pager pages in the order they were added.
            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.client), 0));
            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.products), 1));
            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.tab_title);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.tab_title);
            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.action_bar_spinner_title).SetText(Resource.String.client);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.action_bar_spinner_title).SetText(Resource.String.products);
            viewPager.CurrentItem = 0;
        }

        public void onDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Only the date is set here; the hour and minute come from the spinners at save time.
            // Changing _txtDate fires its TextChanged handlers, which mark the invoice as changed.
            ViewModel.Client.Date = e.Date;
            _txtDate.Text = e.Date.ToString("dd/MM/yyyy");
        }
    }
}
