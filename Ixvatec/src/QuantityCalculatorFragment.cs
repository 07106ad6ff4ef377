/*
 * A keypad dialog for entering how much of one product to sell, in which stock unit and at which
 * sales price type, with the result written back into the caller's product lists. OnCreateView
 * builds the unit and price-type spinners and the keypad. Each spinner choice and each key press
 * updates the shared model's unit price and total, and recolors the quantity to show whether stock
 * suffices. The price always follows the same chain: the unit's measure and the price type's base
 * price give ItemPrice, and the quantity times ItemPrice gives the total. OK runs SaveProduct,
 * which parses the quantity, notifies the adapters, raises Closed and dismisses.
 */
using System;
using System.Linq;
using System.Timers;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Text;
using Android.Graphics;
using Ixvatec.Core;
using System.Globalization;
using System.Threading.Tasks;
using Ixvatec.Core.Models;

namespace Ixvatec
{
    /// <summary>
    /// The model object passed in is changed directly, so unit, price type and price choices reach
    /// the caller's object as soon as they are made, before OK is pressed.
    /// </summary>
    public class QuantityCalculatorFragment : Android.App.DialogFragment
    {
        Button btn1, btn2, btn3, btn4, btn5, btn6, btn7, btn8, btn9, btn0, btnPlus1, btnMinus1, btnOK, btnDot;
        ImageButton btnBackSpace;
        TextView headerName, headerQuantity, totalPrice, unitPrice;
        EditText text;
        ProductListItemModel _model;
        /// <summary>
        /// With the default of -1, SaveProduct notifies the selected-products adapter by product
        /// id; any other value updates the row at that position instead.
        /// </summary>
        int _elementIndex;
        private SpinnerAdapter _unitTypeAdapter;
        private Spinner spinnerUnitType;
        private ProductListAdapter _productlistAdapter;
        private SelectedProductListAdapter _selectedProductListAdapter;
        private ListView _callerListView;
        private ProductListItemPriceDetailModel _priceDetailModel;
        private Spinner _spinnerPriceType;
        private SpinnerAdapter _priceTypeAdapter;
        private List<SalesPriceTypeWithProductModel> _priceTypes;
        /// <summary>
        /// When true, the header shows only the available quantity and QuantityIsAvailable may
        /// enforce stock. When false, the header adds the model's already selected quantity back,
        /// e.g. 10 available plus 3 selected shows 13.
        /// </summary>
        public bool CheckQuantity { get; set; }
        public bool CanChangePriceType;
        private bool AllowDisbalance { get; set; }
        private bool _setSingleCommodityPriceMode;
        private ConfigAdapter _configAdapter;
        private Activity _context;
        private NumberFormatInfo _numberFormatInfo;
        /// <summary>
        /// Used as the price type when the spinner is off, preferred as the spinner's first
        /// selection, and looked up on OK when the unit price is zero.
        /// </summary>
        public int? PriceTypeId { get; set; }
        private PriceTypeConfigurationModel PriceTypeConfiguration { get; set; }

        public event EventHandler Closed;

        /// <summary>
        /// Both invoice settings are read once here and hold for the dialog's whole life.
        /// </summary>
        public QuantityCalculatorFragment(ProductListItemModel model, ProductListAdapter productlistAdapter, SelectedProductListAdapter selectedProductListAdapter, ListView callerListView, Activity context = null, int elementIndex = -1)
        {
            // Every parse and format of the quantity uses this format, whose "." separator matches
            // what btnDot_Click appends, whatever the device culture.
            _numberFormatInfo = new NumberFormatInfo();
            _numberFormatInfo.NumberDecimalSeparator = ".";

            _elementIndex = elementIndex;
            _model = model;
            _productlistAdapter = productlistAdapter;
            _selectedProductListAdapter = selectedProductListAdapter;
            _context = context;
            _callerListView = callerListView;
            // The caller's list stays disabled until SaveProduct or OnPause turns it back on, so
            // it cannot be tapped behind the dialog.
            if (_callerListView != null) _callerListView.Enabled = false;
            PriceTypeConfiguration = Injection.GetInvoiceService().GetPriceTypeConfiguration();
            AllowDisbalance = Injection.GetInvoiceService().AllowDisbalance();
        }
        /// <summary>
        /// Works out which price type applies and passes it on. If the spinner is enabled, it uses
        /// the spinner's position, or position 0 when nothing is selected; otherwise it uses
        /// PriceTypeId, or 0 when that is unset. An id of 0 or less changes nothing.
        /// </summary>
        private void UpdateDataByPriceType()
        {
            var priceTypeId = 0;
            if (PriceTypeConfiguration.CanChangeProductPriceType)
            {
                var priceTypePosition = _spinnerPriceType.SelectedItemPosition != -1 ? _spinnerPriceType.SelectedItemPosition : 0;
                priceTypeId = _priceTypeAdapter[priceTypePosition].ObjectId;
            }
            else priceTypeId = PriceTypeId.GetValueOrDefault();

            if (priceTypeId > 0)
            {
                // Once the model already has a quantity, PrioritySalesPriceTypeId takes precedence
                // over the spinner's id. A type that is not in _priceTypes becomes null and falls
                // to the default-price branch.
                var selectedPriceTypeId = _model.SelectedQuantity > 0 ? _model.PrioritySalesPriceTypeId : priceTypeId;
                var selectedPriceType = _priceTypes.FirstOrDefault(x => x.SalesPriceTypeId == selectedPriceTypeId);
                UpdateDataByPriceType(selectedPriceType);
            }
        }
        /// <summary>
        /// Sets ItemPrice to the price type's base price times the selected unit's measure, rounded
        /// to PriceRoundGrade, e.g. 2.50 times 12 gives 30.00. The measure must already be set for
        /// the chosen unit.
        /// </summary>
        private void UpdateDataByPriceType(SalesPriceTypeWithProductModel priceType, bool setSalesPriceType = false)
        {
            if (priceType != null && priceType.FieldName != "Price")
            {
                _model.ProductHasPriceType = priceType.ProductHasNonDynamicPriceType;
                // A type other than "Price" only contributes its DefaultPrice when the product has
                // a non-dynamic price of that type or the caller forces it. Otherwise the base
                // price is 0, which is what the OK handler then checks for.
                _model.ItemPriceBasedOnSalePriceType = _model.ProductHasPriceType || setSalesPriceType ? priceType.DefaultPrice : 0;
                _model.ItemPrice = Math.Round((_model.ItemPriceBasedOnSalePriceType * _model.SelectedStockUnitMeasure), ConfigValues.PriceRoundGrade);
                unitPrice.Text = _model.ItemPrice.ToString();
            }
            else
            {
                _model.ItemPriceBasedOnSalePriceType = priceType?.DefaultPrice ?? 0;
                var itemPriceBase = Math.Round(_model.ItemPriceBasedOnSalePriceType * _model.SelectedStockUnitMeasure, ConfigValues.PriceRoundGrade);
                // With no price type at all, the model's DefaultItemPrice times the measure is
                // used, without rounding.
                _model.ItemPrice = priceType != null ? itemPriceBase : _model.DefaultItemPrice * _model.SelectedStockUnitMeasure;
                unitPrice.Text = _model.ItemPrice.ToString();
            }

            // The total depends on ItemPrice, so it is recomputed only after ItemPrice has
            // changed. SalesPriceTypeId becomes null when no price type applied.
            text_TextChanged(this, null);
            _model.SalesPriceTypeId = priceType?.SalesPriceTypeId;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            _configAdapter = ConfigAdapter.GetConfigAdapter();
            // The configuration flag is read into a field when the view is created.
            _setSingleCommodityPriceMode = _configAdapter.Config["SetSingleCommodityPriceMode"];
            var view = inflater.Inflate(Resource.Layout.quantity_calculator_fragment, container, true);
            _spinnerPriceType = view.FindViewById<Spinner>(Resource.Id.spinnerPriceType);
            _spinnerPriceType.SetSelection(0,false);
            if (!PriceTypeConfiguration.CanChangeProductPriceType)
            {
                _spinnerPriceType.Visibility = ViewStates.Invisible;
                FillPriceTypes();
            }
            else
            {
                _spinnerPriceType.Visibility = ViewStates.Visible;
                // Attached before FillPriceTypes sets the adapter, so every later selection,
                // programmatic or by the user, records the chosen id as the priority type and
                // reprices.
                _spinnerPriceType.ItemSelected += (sender, e) =>
                {
                    _model.PrioritySalesPriceTypeId = _priceTypeAdapter[e.Position].ObjectId;
                    UpdateDataByPriceType();
                };
                FillPriceTypes();
               
                // The first selection prefers PriceTypeId when the product offers it, then the
                // model's own positive SalesPriceTypeId.
                if (PriceTypeId.HasValue && _priceTypes.FirstOrDefault(x => x.SalesPriceTypeId == PriceTypeId) != null)
                {
                    _spinnerPriceType.SetSelection(_priceTypes.IndexOf(_priceTypes.FirstOrDefault(x => x.SalesPriceTypeId == PriceTypeId)));
                }
                else if (_model .SalesPriceTypeId.HasValue && _model.SalesPriceTypeId.Value > 0)
                {
                    _spinnerPriceType.SetSelection(_priceTypes.IndexOf(_priceTypes.FirstOrDefault(x => x.SalesPriceTypeId == _model.SalesPriceTypeId.Value)));
                }
            }
            _spinnerPriceType.Enabled = PriceTypeConfiguration.CanChangeProductPriceType;

            view.FindViewById<TextView>(Resource.Id.name).Text = _model.Name;
            view.FindViewById<TextView>(Resource.Id.unit).Text = _model.DefaultStockUnitName;

            unitPrice = view.FindViewById<TextView>(Resource.Id.unitPrice);
            unitPrice.Text = _model.ItemPrice.ToString();
            spinnerUnitType = view.FindViewById<Spinner>(Resource.Id.unitType);

            // The price details supply the stock units offered for this product, each with an id,
            // name, unit price and measure, which both spinners' pricing relies on.
            _priceDetailModel = Injection.GetProductService().GetPriceDetails(_model);
            var units = _priceDetailModel.StockUnits.Select(x => new SpinnerItemModel() { ObjectId = x.StockUnitsID, ObjectText = x.Name }).ToList();
            _unitTypeAdapter = new SpinnerAdapter(Activity, units);
            spinnerUnitType.Adapter = _unitTypeAdapter;

            // On a unit change, the unit's own price is shown first and its id, name and measure
            // are stored. UpdateDataByPriceType runs last because it multiplies by the new measure
            // and may replace that price, e.g. measure 6 and base 2.00 give 12.00.
            spinnerUnitType.ItemSelected += (sender, e) =>
            {
                var selected = _unitTypeAdapter[e.Position];
                var unit = _priceDetailModel.StockUnits.FirstOrDefault(x => x.StockUnitsID == selected.ObjectId);
                if (unit != null)
                {
                    // unit price
                    _model.ItemPrice = Math.Round(unit?.UnitPrice ?? 0, ConfigValues.PriceRoundGrade);
                    unitPrice.Text = _model.ItemPrice.ToString();

                    _model.SelectedUnitsID = unit.StockUnitsID;
                    _model.SelectedUnitsName = unit.Name;
                    _model.SelectedStockUnitMeasure = unit.Measure;
                }
                view.FindViewById<TextView>(Resource.Id.quantityHeader).Text = String.Format("{0:0.####}", (_model.AvailableQuantity + (CheckQuantity ? 0 : _model.SelectedQuantity)));
                view.FindViewById<TextView>(Resource.Id.unit).Text = unit?.Name;
                text_TextChanged(this, null);
                QuantityIsAvailable();
                UpdateDataByPriceType();

            };
            // The start unit is the model's selected unit, else its stock unit, else the unit with
            // id 1.
            spinnerUnitType.SetSelection(units.IndexOf(units.FirstOrDefault(x => x.ObjectId == ((_model.SelectedUnitsID != null) ? _model.SelectedUnitsID : ((_model.StockUnitsID != null) ? _model.StockUnitsID.GetValueOrDefault() : 1)))));

            view.FindViewById<TextView>(Resource.Id.quantityHeader).Text = String.Format("{0:0.####}", (_model.AvailableQuantity + (CheckQuantity ? 0 : _model.SelectedQuantity)));
            // For an activity titled "Store Check", the unit and price rows are hidden, leaving
            // only the quantity keypad.
            if (_context != null && _context.Title == "Store Check")
            {
                view.FindViewById<LinearLayout>(Resource.Id.unitContainer).Visibility = ViewStates.Gone;
                view.FindViewById<LinearLayout>(Resource.Id.priceContainer).Visibility = ViewStates.Gone;
            }
            btn0 = view.FindViewById<Button>(Resource.Id.btn0);
            btn1 = view.FindViewById<Button>(Resource.Id.btn1);
            btn2 = view.FindViewById<Button>(Resource.Id.btn2);
            btn3 = view.FindViewById<Button>(Resource.Id.btn3);
            btn4 = view.FindViewById<Button>(Resource.Id.btn4);
            btn5 = view.FindViewById<Button>(Resource.Id.btn5);
            btn6 = view.FindViewById<Button>(Resource.Id.btn6);
            btn7 = view.FindViewById<Button>(Resource.Id.btn7);
            btn8 = view.FindViewById<Button>(Resource.Id.btn8);
            btn9 = view.FindViewById<Button>(Resource.Id.btn9);
            btnPlus1 = view.FindViewById<Button>(Resource.Id.btnPlus1);
            btnMinus1 = view.FindViewById<Button>(Resource.Id.btnMinus1);
            btnDot = view.FindViewById<Button>(Resource.Id.btnDot);
            btnOK = view.FindViewById<Button>(Resource.Id.btnOK);
            btnBackSpace = view.FindViewById<ImageButton>(Resource.Id.btnBackSpace);
            btnBackSpace.LongClick += btnBackSpace_LongClick;

            headerName = view.FindViewById<TextView>(Resource.Id.name);
            headerQuantity = view.FindViewById<TextView>(Resource.Id.quantityHeader);

            text = view.FindViewById<EditText>(Resource.Id.text);
            // Input is capped at 12 characters.
            text.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(12) });
            // A zero or negative saved quantity shows an empty field; otherwise the saved value is
            // shown in full, with "." as the decimal separator.
            text.Text = _model != null && _model.SelectedQuantity > 0 ? _model.SelectedQuantity.ToString(_numberFormatInfo) : "";
            text.TextChanged += text_TextChanged;

            totalPrice = view.FindViewById<TextView>(Resource.Id.totalPrice);

            btn0.Click += btn0_Click;
            btn1.Click += btn1_Click;
            btn2.Click += btn2_Click;
            btn3.Click += btn3_Click;
            btn4.Click += btn4_Click;
            btn5.Click += btn5_Click;
            btn6.Click += btn6_Click;
            btn7.Click += btn7_Click;
            btn8.Click += btn8_Click;
            btn9.Click += btn9_Click;
            btnPlus1.Click += btnPlus1_Click;
            btnMinus1.Click += btnMinus1_Click;
            btnDot.Click += btnDot_Click;
            btnBackSpace.Click += btnBackSpace_Click;
            // A zero unit price either stops the save with an alert, or, if configured, reprices
            // before saving. It reprices with PriceTypeId's type when that has a positive default
            // price, forcing that price in; otherwise it falls back to the model's default price.
            // SaveProduct still applies the stock check after either path.
            btnOK.Click += (o, e) =>
            {
                if (_model.ItemPrice == 0)
                {

                    if (!PriceTypeConfiguration.ShouldChangeSalePriceTypeInCaseZeroPriceValue)
                        this.Activity.ShowAlert("შეცდომა", "არჩეულ ფასის ტიპზე პროდუქტის ფასი განსაზღვრული არაა. გთხოვთ შეცვალოთ ფასის ტიპი", "გასაგებია", false);
                    else
                    {
                        var nextPriceType = _priceTypes.FirstOrDefault(x => x.SalesPriceTypeId == PriceTypeId);
                        if (nextPriceType != null && nextPriceType.DefaultPrice > 0)
                        {
                            UpdateDataByPriceType(nextPriceType, true);
                            SaveProduct();
                        }
                        else
                        {
                            UpdateDataByPriceType(null, false);
                            SaveProduct();
                        }
                    }


                }
                else
                    SaveProduct();
            };
            return view;
        }
        /// <summary>
        /// Commits only when QuantityIsAvailable passes; otherwise it shows an alert and leaves the
        /// dialog open. Text that does not parse is saved as a quantity of 0.
        /// </summary>
        private void SaveProduct()
        {
            if (QuantityIsAvailable())
            {
                decimal selectedQuantity;
                Decimal.TryParse(text.Text, NumberStyles.Any, _numberFormatInfo, out selectedQuantity);
                _model.SelectedQuantity = selectedQuantity;

                // Both adapters get the same parsed quantity and CheckQuantity flag. The
                // product-list adapter is always notified by product id.
                if (_productlistAdapter != null) _productlistAdapter.NotifyDataSetChanged(_model.ProductId, selectedQuantity, CheckQuantity);
                if (_selectedProductListAdapter != null)
                {
                    if (_elementIndex == -1)
                    {
                        _selectedProductListAdapter.NotifyDataSetChanged(_model.ProductId, selectedQuantity, CheckQuantity);
                    }
                    else
                    {
                        _selectedProductListAdapter.NotifyDataSetChangedByPosition(_elementIndex, selectedQuantity, CheckQuantity);
                    }
                }
                // Closed fires before Dismiss, while the caller's list is being re-enabled.
                if (Closed != null) Closed(this, null);
                if (_callerListView != null)
                    _callerListView.Enabled = true;

                Dismiss();
            }
            else
            {
                this.Activity.ShowAlert("შეცდომა", "გასაყიდი რაოდენობა აღემატება არსებულ ნაშთს!", "გასაგებია", false);
            }
        }
        /// <summary>
        /// Loads the product's price types into the spinner. When the model's priority type is
        /// among them, the method awaits 400 ms before selecting it and repricing. That await
        /// returns control to OnCreateView, which then assigns unitPrice and text, both of which
        /// the repricing reads.
        /// </summary>
        private async void FillPriceTypes()
        {
            var types = Injection.GetProductService().GetSalesPriceTypesByProduct(_model.ProductId);
            _priceTypes = types;

            _priceTypeAdapter = new SpinnerAdapter(this.Activity, types?.Select(x => new SpinnerItemModel() { ObjectId = x.SalesPriceTypeId, ObjectText = x.Name, ObjectTag = x.FieldName })?.ToList());
            _spinnerPriceType.Adapter = _priceTypeAdapter;
            var selectedPriceType = types.FirstOrDefault(x => x.SalesPriceTypeId == _model.PrioritySalesPriceTypeId);
            if (selectedPriceType != null)
            {
                await Task.Delay(400);
                _spinnerPriceType.SetSelection(types.IndexOf(selectedPriceType));
                UpdateDataByPriceType();
            }

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Recomputes and shows the total from the typed quantity and the current ItemPrice. An
        /// empty or blank field shows "0" and leaves the model's TotalPrice as it was.
        /// </summary>
        void text_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(text.Text))
            {
                var quantity = text.Text;
                // A trailing dot gets a "0" appended, so "3." is parsed as "3.0" while the user is
                // still typing decimals.
                if (quantity.Trim().EndsWith("."))
                {
                    quantity = quantity + "0";
                }
                // Total is quantity times unit price, rounded to AmountRoundGrade, e.g. 3 at 30.00
                // gives 90.00; text that is no number counts as 0, as in SaveProduct.
                decimal parsedQuantity;
                Decimal.TryParse(quantity, NumberStyles.Any, _numberFormatInfo, out parsedQuantity);
                _model.TotalPrice = Math.Round((parsedQuantity * _model.ItemPrice), ConfigValues.AmountRoundGrade);
                totalPrice.Text = _model.TotalPrice.ToString();
            }
            else
                totalPrice.Text = "0";
        }
        /// <summary>
        /// Drops the last character and rechecks stock; the TextChanged handler updates the total.
        /// </summary>
        void btnBackSpace_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(text.Text))
            {
                text.Text = text.Text.Remove(text.Text.Length - 1);
                QuantityIsAvailable();
            }
        }
        /// <summary>
        /// A long press clears the whole field.
        /// </summary>
        void btnBackSpace_LongClick(object sender, View.LongClickEventArgs e)
        {
            text.Text = "";
        }
        /// <summary>
        /// Each digit button appends its own label text rather than a fixed digit, then rechecks
        /// stock, which also recolors the field. The nine handlers below work the same way.
        /// </summary>
        void btn0_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn0.Text;
            QuantityIsAvailable();
        }
        void btn1_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn1.Text;
            QuantityIsAvailable();
        }
        void btn2_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn2.Text;
            QuantityIsAvailable();
        }
        void btn3_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn3.Text;
            QuantityIsAvailable();
        }
        void btn4_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn4.Text;
            QuantityIsAvailable();
        }
        void btn5_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn5.Text;
            QuantityIsAvailable();
        }
        void btn6_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn6.Text;
            QuantityIsAvailable();
        }
        void btn7_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn7.Text;
            QuantityIsAvailable();
        }
        void btn8_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn8.Text;
            QuantityIsAvailable();
        }
        void btn9_Click(object sender, EventArgs e)
        {
            text.Text = text.Text + btn9.Text;
            QuantityIsAvailable();
        }
        /// <summary>
        /// Adds a dot only to non-empty text that has none yet, so a quantity never starts with "."
        /// or holds two of them.
        /// </summary>
        void btnDot_Click(object sender, EventArgs e)
        {
            if (!text.Text.Contains('.') && !string.IsNullOrEmpty(text.Text) && !string.IsNullOrWhiteSpace(text.Text))
            {
                text.Text = text.Text + ".";
                QuantityIsAvailable();
            }
        }

        void btnPlus1_Click(object sender, EventArgs e)
        {
            // An empty field, or text that is no number, counts as 0, so +1 gives "1".
            text.Text = string.IsNullOrEmpty(text.Text) ? "0" : text.Text;
            if (!string.IsNullOrWhiteSpace(text.Text))
            {
                double number;
                Double.TryParse(text.Text, NumberStyles.Any, _numberFormatInfo, out number);
                text.Text = (number += 1).ToString(_numberFormatInfo);
                QuantityIsAvailable();
            }
        }
        /// <summary>
        /// Parses the text as a double and writes it back with the "." format.
        /// </summary>
        void btnMinus1_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(text.Text) && !string.IsNullOrWhiteSpace(text.Text))
            {
                double number;
                Double.TryParse(text.Text, NumberStyles.Any, _numberFormatInfo, out number);
                // Minus never goes below zero: a quantity under 1, e.g. 0.5, is left as it is.
                if (number >= 1)
                {
                    text.Text = (number -= 1).ToString(_numberFormatInfo);
                    QuantityIsAvailable();
                }
            }
        }
        /// <summary>
        /// Enforces stock only when imbalance is not allowed, CheckQuantity is on, the item is not
        /// a service, and no context was given. In every other case it returns true. The parsed
        /// quantity, 0 when empty, is compared with AvailableQuantity: with 5 available, "6" turns
        /// red and returns false, while "5" turns black and returns true.
        /// </summary>
        private bool QuantityIsAvailable()
        {
            if ((!AllowDisbalance && CheckQuantity) && _model.Service != true)
            {
                if (_context == null)
                {
                    decimal selectedQuantity;
                    Decimal.TryParse(text.Text, NumberStyles.Any, _numberFormatInfo, out selectedQuantity);
                    if (selectedQuantity <= _model.AvailableQuantity)
                    {
                        text.SetTextColor(Color.Black);
                        return true;
                    }
                    else
                    {
                        text.SetTextColor(Color.Red);
                        return false;
                    }
                }
                else return true;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Sizes the dialog to its content and gives it a transparent background. The dim flag is
        /// set with a dim amount of 0, so the screen behind is not darkened.
        /// </summary>
        public override void OnResume()
        {
            Dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            Dialog.Window.AddFlags(WindowManagerFlags.DimBehind);
            Dialog.Window.SetDimAmount(0.0f);
            SetStyle(DialogFragmentStyle.NoFrame, Android.Resource.Style.Theme);
            base.OnResume();
        }

        /// <summary>
        /// Re-enables the caller's list whenever the dialog is paused, including when it closes
        /// without saving.
        /// </summary>
        public override void OnPause()
        {
            if (_callerListView != null)
                _callerListView.Enabled = true;

            base.OnPause();
        }
        /// <summary>
        /// Closed is raised on every destruction, whether or not SaveProduct has already raised it.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (Closed != null)
                Closed(this, null);
        }
    }
}
