/*
 * Runs an Android screen for editing one RMA document, identified by the "rma_id" extra, on two
 * pager tabs: client and document parameters, and selected products. OnCreate builds an
 * EditRMAViewModel and subscribes to its four events. The tab factories in InitTabs locate the
 * views and start the client and product loads, and the handlers fill the views on the UI thread.
 * Each product, client, waybill or invoice choice is made in a child activity whose result returns
 * through OnActivityResult and is followed by a reprice, using either the selected sale price type
 * or only the client discount. The dataChanged flag and the _selectedProducts string list are
 * shared by most methods; saving validates the form, calls SaveRMA, and leaves only when RMASaved
 * reports a non-negative id.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Activities;
using Ixvatec.Core;
using Ixvatec.Core.WBS;

namespace Ixvatec
{
    /// <summary>
    /// SingleTop keeps a second launch from stacking another copy when this screen is already on
    /// top, and ParentActivity gives Up navigation its target, although Up is routed through
    /// OnOptionsItemSelected here.
    /// </summary>
    [Activity(
    ScreenOrientation = ScreenOrientation.SensorPortrait,
    LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
    ParentActivity = typeof(RMAListActivity))]
    public class EditRMAActivity : FragmentActivity
    {
        /// <summary>
        /// Set when a waybill or invoice form returns Ok, just before the reload.
        /// priceType_DataChanged consumes it once, so the spinner selection that follows that
        /// reload does not count as a user edit.
        /// </summary>
        private bool _dataPopulationReasonIsWaybillUpload = false;
        /// <summary>
        /// Any edit sets this. While it is true, Back and Up ask before leaving. It goes back to
        /// false only on the reload after an upload, when HandleDataPopulated runs with
        /// updateDataChangedFlag false; priceType_DataChanged clears it then too.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// Read from the "rma_id" extra and 0 when absent.
        /// </summary>
        private int _rmaId = 0;
        /// <summary>
        /// Makes HandleTabIndexChanged build the product list adapter only once. It is never reset,
        /// and later list rebuilds go through RefreshSelectedProductsList.
        /// </summary>
        private bool _productsDataPopulated = false;

        /// <summary>
        /// Request codes passed to StartActivityForResult and matched again in OnActivityResult.
        /// </summary>
        private const int _productSelectorRequestCode = 1;
        private const int _clientSelectorRequestCode = 2;
        /// <summary>
        /// Also used by CreateInvoiceClick, so an invoice form result takes the same reload path as
        /// a waybill result.
        /// </summary>
        private const int _waybillFormRequestCode = 3;

        /// <summary>
        /// Read once from config in OnCreate. When true, the price type spinner is hidden, price
        /// types are never loaded, prices come from the client discount alone, and SaveClicked
        /// stores no price type.
        /// </summary>
        private bool _setSingleCommodityPriceMode;
        private IConfigService _configService;
        /// <summary>
        /// Holds the string form of each selected product, made with ToString and read back with
        /// ProductListItemModel.FromString. This is the form exchanged with the product selector
        /// activity.
        /// </summary>
        private List<string> _selectedProducts;

        private EditRMAViewModel ViewModel { get; set; }
        /// <summary>
        /// Holds the two pages built in InitTabs.
        /// </summary>
        private IxvatecTabPagerAdapter _editRMAPagerAdapter;
        private SelectedProductListAdapter _selectedProductListAdapter;
        /// <summary>
        /// Stays null until HandleSalePriceTypesPopulated runs, which never happens in single-price
        /// mode. UpdatePricesDependingOnPriceType and CreateProductListClick return early while it
        /// is null.
        /// </summary>
        private SpinnerAdapter _priceTypesAdapter;


        /// <summary>
        /// Item positions equal hour and minute values, because the lists run from 0 to 23 and from
        /// 0 to 59. UpdateClientTabFromViewModel and SaveClicked rely on this.
        /// </summary>
        private SpinnerAdapter _hoursAdapter;
        private SpinnerAdapter _minutesAdapter;
        private Spinner _spinnerHour;
        private Spinner _spinnerMinute;
        private TextView _txtDate;
        private EditText _documentNumber;
        private Button _selectClient;
        private EditText _identification_code;
        private Spinner _priceType;
        private EditText _comment;
        private Button _btnWaybill;
        private Button _btnInvoice;
        private Button _btnSave;
        private Button _createProductList;
        private EditText _txtDiscountPercentClient;
        private TextView _txtDiscountPercentProduct;
        private ListView _selectedProductList;
        private TextView _selectedProductCount;
        private TextView _summaryPriceOfSelectedProducts;
        /// <summary>
        /// Each tab has its own progress bar. These fields are null until the pager creates their
        /// page, which is why some methods check them first.
        /// </summary>
        private ProgressBar _progressBarProducts;
        private ProgressBar _progressBarClients;

        /// <summary>
        /// Config and the RMA id are read before the view model is built. All four handlers are
        /// attached before InitTabs, whose page factories start the loads that raise these events.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.rma_operation_container);
            _configService = Injection.GetConfigService();
            _setSingleCommodityPriceMode = _configService.Get("SetSingleCommodityPriceMode").ConvertedValue(typeof(bool));
            _rmaId = Intent.GetIntExtra("rma_id", 0);
            ViewModel = new EditRMAViewModel(Injection.GetInvoiceService(), Injection.GetRMAService(), _rmaId);
            ViewModel.DataPopulated += HandleDataPopulated;
            ViewModel.ProductsPopulated += HandleProductsPopulated;
            ViewModel.RMASaved += HandleRMASaved;
            ViewModel.SalePriceTypesPopulated += HandleSalePriceTypesPopulated;
            InitActionBar();
            InitTabs();
        }

        /// <summary>
        /// Dispatches on the request code. Each branch acts only on Result.Ok, so a cancelled child
        /// activity leaves the form untouched.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == _productSelectorRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // This progress bar is hidden again at the end of RefreshSelectedProductsList.
                    _progressBarProducts.Visibility = ViewStates.Visible;
                    var selectedProductsList = data.GetStringArrayListExtra("selected_products");
                    if (selectedProductsList != null)
                    {
                        // The returned list replaces the whole selection rather than adding to it.
                        // RefreshSelectedProductsList rebuilds the model items from these strings.
                        ViewModel.SelectedProducts.Clear();
                        _selectedProducts = selectedProductsList.ToList();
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
                    // A missing client_id extra gives 0, which SaveClicked rejects as no client
                    // chosen.
                    ViewModel.Client.ClientId = data.GetIntExtra("client_id", 0);
                    ViewModel.Client.ClientName = data.GetStringExtra("client_name");
                    ViewModel.Client.IdentificationNumber = data.GetStringExtra("client_ident_no");
                    ViewModel.Client.DiscountPercent = data.GetDoubleExtra("client_discount_percent", 0);
                    // Convert.ToInt32 turns a missing string extra into 0. A client with no price
                    // type of its own therefore takes the else branch below.
                    if (Convert.ToInt32(data.GetStringExtra("client_salepricetype")) > 0)
                    {
                        ViewModel.Client.SalesPriceTypeId = Convert.ToInt32(data.GetStringExtra("client_salepricetype"));
                        // IndexOf gives -1 when no price type matches the client's id, and -1 is
                        // also used in single-price mode, where no types are loaded.
                        _priceType.SetSelection(ViewModel.SalePriceTypes?.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)) ?? -1);
                        // Removed first so that repeated client selections do not attach the
                        // handler more than once.
                        _priceType.ItemSelected -= priceType_ItemSelected;
                        _priceType.ItemSelected += priceType_ItemSelected;
                        // UpdateClientViewDependingOnModel keeps the selection made just above.
                        UpdateClientViewDependingOnModel();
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
                        UpdateClientViewDependingOnModel();
                        UpdatePricesDependingOnClientDiscount();
                    }

                    dataChanged = true;
                }
            }

            if (requestCode == _waybillFormRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    // The reload passes false, so HandleDataPopulated clears dataChanged
                    // afterwards. It also refreshes the waybill and invoice labels from the model.
                    _dataPopulationReasonIsWaybillUpload = true;
                    ViewModel.PopulateClientData(false);
                }
            }
        }

        /// <summary>
        /// Back goes through the same unsaved-changes check as Up by passing a null menu item.
        /// </summary>
        public override void OnBackPressed()
        {
            OnOptionsItemSelected(null);
        }

        /// <summary>
        /// With unsaved changes, the dialog's negative button only closes it and keeps the user on
        /// the form. The positive button finishes the activity. Returning true consumes the event.
        /// With no changes, the activity finishes at once.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (dataChanged == true)
            {
                var dialogBuilder = new AlertDialog.Builder(this);
                dialogBuilder.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                dialogBuilder.SetNegativeButton("არა", delegate (object senderAlert, DialogClickEventArgs args)
                {

                });
                dialogBuilder.SetPositiveButton("დიახ", delegate (object senderAlert, DialogClickEventArgs args)
                {
                    this.Finish();
                });
                dialogBuilder.Show();
                return true;
            }
            else
            {
                this.Finish();
                return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// The event argument is the saved RMA id. Everything runs on the UI thread because it
        /// touches views.
        /// </summary>
        private void HandleRMASaved(object sender, int e)
        {
            RunOnUiThread(() =>
            {
                _progressBarClients.Visibility = ViewStates.Gone;
                if (_progressBarProducts != null)
                {
                    _progressBarProducts.Visibility = ViewStates.Gone;
                }
                // The save's own result is checked: a negative id marks a failed save. Save is
                // made clickable again so the user can retry.
                if (e < 0)
                {
                    var popup = new AlertDialog.Builder(this);
                    popup.SetMessage("ოპერაციის შენახვისას დაფიქსირდა შეცდომა, გთხოვთ სცადოთ ხელახლა.");
                    popup.SetNeutralButton("გასაგებია", (alert, args) =>
                    {
                    });
                    popup.Show();
                    _btnSave.Clickable = true;
                }
                else
                {
                    // ClearTop brings an existing list activity forward and removes the activities
                    // above it. The list receives the saved id in the "id" extra, and this screen
                    // finishes.
                    var intent = new Intent(BaseContext, typeof(RMAListActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.PutExtra("id", e);
                    StartActivity(intent);
                    Finish();
                }
            });
        }

        /// <summary>
        /// Builds the spinner adapter so that each item's ObjectId is a SalePriceTypeId, then
        /// selects the client's own type. IndexOf gives -1 when no type matches. The handler is
        /// removed before it is added, so it is attached once. After this, type-based repricing and
        /// the product selector's price type extra can work.
        /// </summary>
        private void HandleSalePriceTypesPopulated(object sender, bool updateDataChangedFlag)
        {
            RunOnUiThread(() =>
            {
                _priceTypesAdapter = new SpinnerAdapter(this, ViewModel.SalePriceTypes.Select(x => new SpinnerItemModel() { ObjectId = x.SalePriceTypeId, ObjectText = x.Name }).ToList());
                _priceType.Adapter = _priceTypesAdapter;
                _priceType.SetSelection(ViewModel.SalePriceTypes.IndexOf(ViewModel.SalePriceTypes.FirstOrDefault(x => x.SalePriceTypeId == ViewModel.Client.SalesPriceTypeId)));
                _priceType.ItemSelected -= priceType_ItemSelected;
                _priceType.ItemSelected += priceType_ItemSelected;
            });
        }

        /// <summary>
        /// Price types are requested before the UI update, and only in type mode. If they have not
        /// arrived when the reprice below runs, UpdatePricesDependingOnPriceType returns early, and
        /// prices are set again once a type is selected.
        /// </summary>
        private void HandleDataPopulated(object sender, bool updateDataChangedFlag)
        {
            if (!_setSingleCommodityPriceMode)
            {
                ViewModel.PopulateSalePriceTypes(updateDataChangedFlag);
            }
            RunOnUiThread(() =>
            {
                if (_progressBarClients != null) _progressBarClients.Visibility = ViewStates.Gone;
                UpdateClientTabFromViewModel();
                // Removing the handler before adding it keeps one Save handler across repeated
                // reloads.
                _btnSave.Click -= SaveClicked;
                _btnSave.Click += SaveClicked;

                // For example, waybill id "W1" with number "12" shows as "W1, N:12" after the
                // label. A blank number shows the id alone. The invoice label follows the same
                // pattern, but it tests the number for null.
                if (!string.IsNullOrEmpty(ViewModel.Client.WaybillId))
                {
                    string waybillText = ViewModel.Client.WaybillId;
                    if (!string.IsNullOrWhiteSpace(ViewModel.Client.WaybillNumber))
                    {
                        waybillText += $", N:{ViewModel.Client.WaybillNumber}";
                    }
                    _btnWaybill.Text = string.Format("ზედნადები {0}", waybillText);
                }

                if (ViewModel.Client.InvoiceId != null)
                {
                    var txt = ViewModel.Client.InvoiceNumber == null ? ViewModel.Client.InvoiceId?.ToString() : $"{ViewModel.Client.InvoiceId}, N:{ViewModel.Client.InvoiceNumber}";
                    _btnInvoice.Text = string.Format("საგადასახადო დოკუმენტი {0}", txt);
                }

                if (!_setSingleCommodityPriceMode)
                {
                    UpdatePricesDependingOnPriceType();
                }
                else
                {
                    UpdatePricesDependingOnClientDiscount();
                }
                if (_txtDiscountPercentProduct != null)
                {
                    _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
                }

                if (!updateDataChangedFlag)
                {
                    dataChanged = false;
                }
            });
        }

        /// <summary>
        /// Returns early if the activity is going away, so no views are touched after it finishes.
        /// Otherwise the string mirror is synced, the list is built through HandleTabIndexChanged
        /// if it was not built yet, and prices are recomputed.
        /// </summary>
        private void HandleProductsPopulated(object sender, bool updateDataChangedFlag)
        {
            if (this.IsFinishing || this.IsDestroyed)
                return;

            RunOnUiThread(() =>
            {
                _progressBarProducts.Visibility = ViewStates.Gone;
                UpdateSelectedProducts();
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
                // Utility receives the position, adapter, product list, list view, spinner, price
                // type adapter and string list, plus two callbacks: one reprices by type, and one
                // recomputes the total label. Each long click sets dataChanged, whatever Utility
                // does.
                _selectedProductList.ItemLongClick += delegate (object ls, AdapterView.ItemLongClickEventArgs se)
                {
                    Utility.SelectedProductLongClickActions(se.Position, _selectedProductListAdapter, ViewModel.SelectedProducts, _selectedProductList, this, _setSingleCommodityPriceMode, () => { UpdatePricesDependingOnPriceType(); }, _priceTypesAdapter, _priceType, () =>
                    {
                        if (_summaryPriceOfSelectedProducts != null)
                        {
                            _summaryPriceOfSelectedProducts.Text = string.Format(
                            "თანხა: {0} GEL",
                            Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                        }
                    }, _selectedProducts);
                    dataChanged = true;
                };
            });
        }

        /// <summary>
        /// since we can reselect or remove products, we need to maintain selected products string list collection outside, that we pass later to viewmodel to maintain consistency.
        /// </summary>
        private void UpdateSelectedProducts()
        {
            // The list is cleared in place and created only when the model has at least one
            // product, so it stays null if it was null and the model is empty.
            _selectedProducts?.Clear();
            foreach (var product in ViewModel.SelectedProducts)
            {
                if (_selectedProducts == null)
                    _selectedProducts = new List<string>();
                _selectedProducts.Add(product.ToString());
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure shows one message and stops: date, document
        /// number, client, at least one product with quantity above 0, then document number
        /// uniqueness.
        /// </summary>
        private void SaveClicked(object sender, EventArgs e)
        {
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
                    // Disabling Save blocks a second submit while saving. Only the failure path of
                    // HandleRMASaved enables it again.
                    _btnSave.Clickable = false;
                    _progressBarClients.Visibility = ViewStates.Visible;
                    if (_progressBarProducts != null)
                    {
                        _progressBarProducts.Visibility = ViewStates.Visible;
                    }

                    ViewModel.Client.DocumentNumber = _documentNumber.Text;
                    ViewModel.Client.Comment = _comment.Text;
                    // Keeps the calendar day and takes hour and minute from the spinner positions,
                    // with seconds from the current clock. Positions 14 and 5 give 14:05 plus the
                    // current second.
                    ViewModel.Client.Date = ViewModel.Client.Date.Date.AddHours(_spinnerHour.SelectedItemPosition).AddMinutes(_spinnerMinute.SelectedItemPosition).AddSeconds(DateTime.Now.Second);
                    if (_setSingleCommodityPriceMode)
                    {
                        ViewModel.Client.SalesPriceTypeId = null;
                    }
                    ViewModel.SaveRMA();
                }
            });
        }

        /// <summary>
        /// Acts only for tab 1, and builds the product list at most once. While SelectedProducts is
        /// null it does nothing and leaves the flag false, so a later call can try again. It is
        /// called both by the pager listener and by HandleProductsPopulated.
        /// </summary>
        private void HandleTabIndexChanged(object sender, int indexOfTab)
        {
            if (indexOfTab == 1)
            {
                if (!_productsDataPopulated && ViewModel.SelectedProducts != null)
                {
                    // show progress bar
                    _progressBarProducts.Visibility = ViewStates.Visible;

                    _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts, false);
                    _selectedProductList.Adapter = _selectedProductListAdapter;
                    Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
                    // The count and total show the model list as it is when the list is built.
                    _selectedProductCount.Text = string.Format("სულ ჩანაწერი: {0}", ViewModel.SelectedProducts.Count);
                    _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));

                    // hide progress bar
                    _progressBarProducts.Visibility = ViewStates.Gone;

                    _productsDataPopulated = true;
                }
            }
        }

        /// <summary>
        /// Copies the chosen item's id and name into the client model. Type-based repricing follows
        /// only in type mode.
        /// </summary>
        private void priceType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var selectedPriceType = _priceTypesAdapter[e.Position];
            ViewModel.Client.SalesPriceTypeId = selectedPriceType.ObjectId;
            ViewModel.Client.SalesPriceTypeName = selectedPriceType.ObjectText;

            // Removed first, so the handlers do not pile up.
            _priceType.ItemSelected -= priceType_DataChanged;
            _priceType.ItemSelected += priceType_DataChanged;
            if (!_setSingleCommodityPriceMode)
            {
                UpdatePricesDependingOnPriceType();
            }
        }

        /// <summary>
        /// The waybill flag is used once: the first selection after a waybill reload is ignored,
        /// and later ones count as edits.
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

        /// <summary>
        /// Sends the current selection strings to the selector, which always gets invoice_id 0,
        /// this RMA's id and check_quantity false. The result comes back under
        /// _productSelectorRequestCode.
        /// </summary>
        private void CreateProductListClick(object sender, EventArgs e)
        {
            var intent = new Intent(BaseContext, typeof(ProductSelectorActivity));
            _selectedProducts = _selectedProducts ?? new List<string>();
            intent.PutStringArrayListExtra("selected_products", _selectedProducts);
            intent.PutExtra("invoice_id", 0);
            intent.PutExtra("rma_id", _rmaId);
            intent.PutExtra("check_quantity", false);
            if (!_setSingleCommodityPriceMode)
            {
                // The selector receives the current price type only when price types are in use.
                // Until they have loaded no adapter exists, and the selector waits for the next
                // tap.
                if (_priceTypesAdapter == null)
                {
                    return;
                }
                // The price type id comes from the spinner's current position in the adapter.
                intent.PutExtra("price_type_id", _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId);
            }
            StartActivityForResult(intent, _productSelectorRequestCode);
        }

        private void SelectClientClicked(object sender, EventArgs e)
        {
            var intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
            // Sends the current client id to the selector. The result is read in OnActivityResult
            // under _clientSelectorRequestCode.
            intent.PutExtra("client_id", ViewModel.Client.ClientId);
            StartActivityForResult(intent, _clientSelectorRequestCode);
        }

        /// <summary>
        /// Service operations get a message and no form. Otherwise the waybill form receives this
        /// RMA's id under the "invoice_id" key, with the RMA waybill type.
        /// </summary>
        private void CreateWaybillClick(object sender, EventArgs e)
        {
            if (ViewModel.IsServiceOp())
            {
                new AlertDialog.Builder(this).
                                SetMessage("მომსახურებაზე ზედნადების ატვირთვა შეუძლებელია").SetNeutralButton("გასაგებია", (s, a) => { }).Show();
            }
            else
            {
                var intent = new Intent(BaseContext, typeof(CreateWaybillActivity));
                intent.PutExtra("invoice_id", _rmaId);
                intent.PutExtra("waybill_type", (int)WayBillType.RMA);
                StartActivityForResult(intent, _waybillFormRequestCode);
            }
        }

        /// <summary>
        /// Same service check as for waybills. The invoice form reuses _waybillFormRequestCode, so
        /// its result also triggers the client data reload.
        /// </summary>
        private void CreateInvoiceClick(object sender, EventArgs e)
        {
            if (ViewModel.IsServiceOp())
            {
                new AlertDialog.Builder(this).
                            SetMessage("მომსახურებაზე ინვოისის ატვირთვა შეუძლებელია").SetNeutralButton("გასაგებია", (s, a) => { }).Show();
            }
            else
            {
                var intent = new Intent(BaseContext, typeof(CreateInvoiceActivity));
                intent.PutExtra("invoice_id", _rmaId);
                StartActivityForResult(intent, _waybillFormRequestCode);
            }
        }

        /// <summary>
        /// Reprices every selected product from the selected sale price type. It returns early when
        /// no price type adapter exists, and a product with no price data for that type keeps its
        /// old prices.
        /// </summary>
        private void UpdatePricesDependingOnPriceType()
        {
            var productService = Injection.GetProductService();
            if (_priceTypesAdapter == null)
                return;

            int saleTypeId = _priceTypesAdapter[_priceType.SelectedItemPosition].ObjectId;
            if (ViewModel.SelectedProducts != null)
            {
                // The string mirror is synced from the model before the prices are changed.
                UpdateSelectedProducts();
                foreach (var item in ViewModel.SelectedProducts)
                {
                    var newPriceData = productService.GetSalesPriceByTypeAndProduct(item.ProductId, saleTypeId);
                    if (newPriceData != null)
                    {
                        // Recovers the pre-discount price from the stored price. A price of 90
                        // with a 10% type discount gives 90 / 0.9 = 100. At 100% the old
                        // DefaultItemPrice is kept, which avoids dividing by zero.
                        item.DefaultItemPrice = newPriceData.DiscountPercent == 100 ? item.DefaultItemPrice : newPriceData.DefaultPrice / (1 - (newPriceData.DiscountPercent / 100));
                        // The per-unit price after the type discount is stored here, and
                        // UpdatePricesDependingOnClientDiscount later starts from it.
                        item.ItemPriceWithoutClientDiscount = newPriceData.DefaultPrice;
                        // The base price is scaled by the unit measure, then the type discount,
                        // scaled the same, is taken off. With 100, measure 1 and 10%: 100 − 10 =
                        // 90; with measure 6: 600 − 60 = 540.
                        var priceBeforeClientDiscount = item.DefaultItemPrice * item.SelectedStockUnitMeasure - (item.DefaultItemPrice * newPriceData.DiscountPercent / 100 * item.SelectedStockUnitMeasure);
                        // The client discount comes off last. 90 with a 5% client discount gives
                        // 85.5, rounded to PriceRoundGrade, and a quantity of 4 then gives a total
                        // of 342.
                        item.ItemPrice = Math.Round(priceBeforeClientDiscount - (priceBeforeClientDiscount * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);
                        var totalPrice = item.ItemPrice * item.SelectedQuantity;
                        item.TotalPrice = Math.Round(totalPrice, ConfigValues.AmountRoundGrade);
                    }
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
        /// Reprices from the stored per-unit base price and the client discount only, with no price
        /// type lookup. Base 50, unit measure 2 and a 10% discount give 100 − 10 = 90; a quantity
        /// of 3 gives 270.
        /// </summary>
        private void UpdatePricesDependingOnClientDiscount()
        {
            if (ViewModel.SelectedProducts != null)
            {
                foreach (var item in ViewModel.SelectedProducts)
                {
                    // An item with no stored base price is seeded from its current ItemPrice, so
                    // the formula has a starting value.
                    if (item.ItemPriceWithoutClientDiscount == 0) 
                    {
                        item.ItemPriceWithoutClientDiscount = item.ItemPrice;
                    }
                    var priceBeforeClientDiscount = item.ItemPriceWithoutClientDiscount * item.SelectedStockUnitMeasure;
                    item.ItemPrice = Math.Round(priceBeforeClientDiscount - (priceBeforeClientDiscount * (decimal)ViewModel.Client.DiscountPercent / 100), ConfigValues.PriceRoundGrade);
                    var totalPrice = item.ItemPrice * item.SelectedQuantity;
                    item.TotalPrice = Math.Round(totalPrice, ConfigValues.AmountRoundGrade);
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
        /// Shows a titled dialog whose single neutral button only closes it.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            var dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetTitle("შეცდომა");
            dialogBuilder.SetMessage(message);
            dialogBuilder.SetNeutralButton("გასაგებია", delegate (object alert, DialogClickEventArgs args)
            {

            });
            dialogBuilder.Show();
        }

        /// <summary>
        /// Refreshes the client fields on both tabs from the model. A blank client name shows the
        /// placeholder text on the client button.
        /// </summary>
        private void UpdateClientViewDependingOnModel()
        {
            // Changing the client reselects the current price type, so a client's own type
            // chosen just before stays selected.
            if (_priceTypesAdapter != null && _priceTypesAdapter.Count > 0)
            {
                _priceType.SetSelection(_priceType.SelectedItemPosition);
            }
            _selectClient.Text = string.IsNullOrWhiteSpace(ViewModel.Client.ClientName) ? "აირჩიეთ კლიენტი" : ViewModel.Client.ClientName;
            _identification_code.Text = ViewModel.Client.IdentificationNumber;
            _txtDiscountPercentClient.Text = String.Format("{0}%", ViewModel.Client.DiscountPercent);
            _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
        }

        /// <summary>
        /// The caller clears ViewModel.SelectedProducts first, so this method re-adds one model
        /// item per returned string and builds a new adapter over the result. The list height is
        /// recomputed after the adapter changes.
        /// </summary>
        private void RefreshSelectedProductsList()
        {
            RunOnUiThread(() =>
            {
                // Called right after the clear, so the second term is 0 here: three returned
                // strings show a count of 3.
                _selectedProductCount.Text = string.Format("სულ ჩანაწერი: {0}", _selectedProducts.Count + ViewModel.SelectedProducts.Count);
                if (_selectedProducts.Count > 0)
                {
                    foreach (var stringProduct in _selectedProducts)
                    {
                        var newProd = ProductListItemModel.FromString(stringProduct);
                        ViewModel.SelectedProducts.Add(newProd);
                    }
                }
                _summaryPriceOfSelectedProducts.Text = string.Format("თანხა: {0} GEL", Math.Round(ViewModel.SelectedProducts.Sum(x => x.TotalPrice), ConfigValues.AmountRoundGrade));
                _selectedProductListAdapter = new SelectedProductListAdapter(this, ViewModel.SelectedProducts, false);
                _selectedProductList.Adapter = _selectedProductListAdapter;
                Utility.SetListViewHeightBasedOnChildren(_selectedProductList);
                _progressBarProducts.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Fills the parameter fields from the model. On later calls the TextChanged handlers
        /// attached by earlier calls fire as the fields are refilled, and HandleDataPopulated
        /// resets dataChanged after this method when updateDataChangedFlag is false.
        /// </summary>
        private void UpdateClientTabFromViewModel()
        {
            _txtDate.Text = ViewModel.Client.Date.ToString("dd/MM/yyyy");
            _txtDate.TextChanged += delegate (object a, TextChangedEventArgs b)
            {
                dataChanged = true;
            };
            _documentNumber.Text = ViewModel.Client.DocumentNumber;
            _documentNumber.TextChanged += delegate (object a, TextChangedEventArgs b)
            {
                dataChanged = true;
            };
            _selectClient.Text = ViewModel.Client.ClientName;
            _identification_code.Text = ViewModel.Client.IdentificationNumber;
            _comment.Text = ViewModel.Client.Comment;
            _comment.TextChanged += delegate (object a, TextChangedEventArgs b)
            {
                dataChanged = true;
            };
            // Selecting by position works because positions equal hour and minute values.
            _spinnerHour.SetSelection(ViewModel.Client.Date.Hour);
            _spinnerMinute.SetSelection(ViewModel.Client.Date.Minute);
            _txtDiscountPercentClient.Text = String.Format("{0}%", ViewModel.Client.DiscountPercent);
            _txtDiscountPercentClient.TextChanged += delegate (object a, TextChangedEventArgs b)
            {
                dataChanged = true;
            };
        }

        /// <summary>
        /// Runs before InitTabs, so _btnSave, taken from the action bar's custom view, exists
        /// before HandleDataPopulated attaches its click handler.
        /// </summary>
        private void InitActionBar()
        {
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.save_button_action_bar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetIcon(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            ActionBar.SetTitle(Resource.String.rs_request_creation_title);
            _btnSave = (Button)ActionBar.CustomView.FindViewById(Resource.Id.btn_Save);
            // On API levels up to P, calls the hidden setHasEmbeddedTabs(false) through Java
            // reflection, which keeps the tabs in their own row rather than embedded in the action
            // bar.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.P)
            {
                var setHasEmbeddedTabs = ActionBar.Class.GetDeclaredMethod("setHasEmbeddedTabs", Java.Lang.Boolean.Type);
                setHasEmbeddedTabs.Accessible = true;
                setHasEmbeddedTabs.Invoke(ActionBar, new Java.Lang.Object[] { false });
            }
        }

        /// <summary>
        /// Registers two page factories. Each locates its views, shows its progress bar and starts
        /// its load, so the view model events can arrive only after that page has been created.
        /// </summary>
        private void InitTabs()
        {
            ViewPager viewPager = FindViewById<ViewPager>(Resource.Id.pager);
            _editRMAPagerAdapter = new IxvatecTabPagerAdapter(this.SupportFragmentManager);

            _editRMAPagerAdapter.AddFragmentView((inflater, v, b) =>
            {
                var view = inflater.Inflate(Resource.Layout.client_creation, v, false);

                _txtDate = view.FindViewById<TextView>(Resource.Id.txtDate);

                _documentNumber = view.FindViewById<EditText>(Resource.Id.document_number);
                _selectClient = view.FindViewById<Button>(Resource.Id.select_client);
                _selectClient.Click += SelectClientClicked;
                _identification_code = view.FindViewById<EditText>(Resource.Id.identification_code);
                _priceType = view.FindViewById<Spinner>(Resource.Id.price_type);
                // In single-price mode the spinner and its title are hidden, and no price type
                // handler is attached.
                if (!_setSingleCommodityPriceMode)
                {
                    _priceType.ItemSelected += priceType_ItemSelected;
                }
                else
                {
                    _priceType.Visibility = ViewStates.Invisible;
                    view.FindViewById<TextView>(Resource.Id.price_type_title).Visibility = ViewStates.Invisible;
                }

                _comment = view.FindViewById<EditText>(Resource.Id.comment);
                _txtDiscountPercentClient = view.FindViewById<EditText>(Resource.Id.txtDiscountClient);
                _btnWaybill = view.FindViewById<Button>(Resource.Id.btnWaybill);
                // An RSUploadType of "1" hides the waybill button and "0" hides the invoice
                // button; any other value shows both.
                _btnWaybill.Visibility = _configService.Get("RSUploadType").Value == "1" ? ViewStates.Gone : ViewStates.Visible;
                _btnWaybill.Click += CreateWaybillClick;
                _btnInvoice = view.FindViewById<Button>(Resource.Id.btnInvoice);
                _btnInvoice.Visibility = _configService.Get("RSUploadType").Value == "0" ? ViewStates.Gone : ViewStates.Visible;
                _btnInvoice.Click += CreateInvoiceClick;
                _spinnerHour = view.FindViewById<Spinner>(Resource.Id.spHour);
                _spinnerMinute = view.FindViewById<Spinner>(Resource.Id.spMin);
                var hours = new List<SpinnerItemModel>();
                for (int i = 0; i < 24; i++)
                {
                    hours.Add(new SpinnerItemModel() { ObjectId = i, ObjectText = i.ToString() });
                }
                _hoursAdapter = new SpinnerAdapter(this, hours);
                _spinnerHour.Adapter = _hoursAdapter;
                var minutes = new List<SpinnerItemModel>();
                for (int i = 0; i < 60; i++)
                {
                    minutes.Add(new SpinnerItemModel() { ObjectId = i, ObjectText = i.ToString() });
                }

                _minutesAdapter = new SpinnerAdapter(this, minutes);
                _spinnerMinute.Adapter = _minutesAdapter;
                _progressBarClients = view.FindViewById<ProgressBar>(Resource.Id.progressbar);
                _progressBarClients.Visibility = ViewStates.Visible;
                // Passing true makes HandleDataPopulated leave dataChanged unchanged on this first
                // load.
                ViewModel.PopulateClientData(true);
                return view;
            });

            _editRMAPagerAdapter.AddFragmentView((i, v, b) =>
            {
                var view = i.Inflate(Resource.Layout.product_selector_list_root, v, false);
                _createProductList = view.FindViewById<Button>(Resource.Id.create_product_list);
                _createProductList.Click += CreateProductListClick;

                _selectedProductList = view.FindViewById<ListView>(Resource.Id.selected_product_list);
                _selectedProductCount = view.FindViewById<TextView>(Resource.Id.selected_product_count);
                _summaryPriceOfSelectedProducts = view.FindViewById<TextView>(Resource.Id.summary_price_of_selected_products);
                _txtDiscountPercentProduct = view.FindViewById<TextView>(Resource.Id.txtDiscountProduct);
                // The client may not be loaded yet; HandleDataPopulated sets this label again
                // later.
                if (ViewModel.Client != null)
                {
                    _txtDiscountPercentProduct.Text = string.Format("ფასდაკლება კლიენტზე: {0}%", ViewModel.Client.DiscountPercent);
                }
                _progressBarProducts = view.FindViewById<ProgressBar>(Resource.Id.progressbar);
                _progressBarProducts.Visibility = ViewStates.Visible;
                // Passing true starts the product load whose result HandleProductsPopulated
                // receives.
                ViewModel.PopulateProducts(true);
                return view;
            });

            viewPager.Adapter = _editRMAPagerAdapter;
            // The listener reports page changes to HandleTabIndexChanged, which builds the product
            // list when tab 1 is first shown.
            var listener = new ViewPageListenerForActionBar(ActionBar);
            listener.IndexChanged += HandleTabIndexChanged;
            viewPager.SetOnPageChangeListener(listener);

            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.rs_parameters), 0));
            ActionBar.AddTab(viewPager.GetViewPageTab(ActionBar, GetString(Resource.String.rs_product_list), 1));
            // Each tab gets a custom view whose title is set from the same string resource used to
            // create the tab.
            ActionBar.GetTabAt(0).SetCustomView(Resource.Layout.action_bar_custom_tab_cont);
            ActionBar.GetTabAt(1).SetCustomView(Resource.Layout.action_bar_custom_tab_cont);
            ActionBar.GetTabAt(0).CustomView.FindViewById<TextView>(Resource.Id.tabtitle).SetText(Resource.String.rs_parameters);
            ActionBar.GetTabAt(1).CustomView.FindViewById<TextView>(Resource.Id.tabtitle).SetText(Resource.String.rs_product_list);
            viewPager.CurrentItem = 0;
        }
    }
}
