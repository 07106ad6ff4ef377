/*
 * Shows one waybill and either uploads its form fields or changes the status of a waybill already
 * uploaded, then reports the outcome. OnCreate subscribes to three view-model events and marshals
 * each handler to the UI thread: DataPopulated leads to Show, while DataSaved and
 * WaybillStatusChanged both lead to Done. Load starts PopulateData, and Show fills the views from
 * the Model. SaveClicked sends the whole form through SaveData for a new waybill, or only the
 * chosen status through ChangeStatus for an uploaded one. The _closeAfterSave flag chains a save
 * with status id "2" into a status change made in the next Show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;
using Ixvatec.Core.WBS;

namespace Ixvatec.Activities
{
    /// <summary>
    /// The waybill of a delivery or return ("invoice_id"): filled from the document and the last
    /// waybill's values, saved to the revenue service with the chosen status, and once there
    /// activated or closed. "waybill_type" presets the type of a new waybill. The result is Ok once
    /// the service took a change.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CreateWaybillActivity : MediaScannerActivity
    {
        private WaybillViewModel _viewModel;
        private ProgressDialog _progress;
        /// <summary>
        /// Set when a new waybill is saved with status id "2". It is cleared in Show when the
        /// follow-up status change starts, or in Done on an error.
        /// </summary>
        private bool _closeAfterSave;
        private Button _save;
        private TextView _number;
        private Spinner _status, _type, _transport;
        private EditText _parentId, _startAddress, _endAddress, _otherTransport, _driverName, _driverId, _carNumber, _trailerNumber, _cost, _deliveryPerson, _receiver, _note;
        private CheckBox _foreigner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CreateWaybill);
            // The custom action bar supplies the save button that is looked up below.
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarWithSaveButton);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.Title = "ზედნადები";
            _save = (Button)ActionBar.CustomView.FindViewById(Resource.Id.btnSave);
            _save.Click += SaveClicked;

            _number = FindViewById<TextView>(Resource.Id.wbNumber);
            _status = FindViewById<Spinner>(Resource.Id.wbStatus);
            _type = FindViewById<Spinner>(Resource.Id.wbType);
            // Each type id is its list position plus one and is cast to WayBillType, so the order
            // must follow that enum's numbering.
            _type.Adapter = Items(new[] { "შიდა გადაზიდვა", "ტრანსპორტირებით", "ტრანსპორტირების გარეშე", "დისტრიბუცია", "უკან დაბრუნება", "ქვე-ზედნადები" }.Select((x, i) => new SpinnerItemModel { ObjectId = i + 1, ObjectText = x }));
            _transport = FindViewById<Spinner>(Resource.Id.wbTransportType);
            // Zip pairs each id with the text at the same position. Because 5 is skipped,
            // positions and ids part from the fifth item on (position 4 has id 6), which is why
            // Select and Selected go by ObjectId rather than by position.
            _transport.Adapter = Items(new[] { 1, 2, 3, 4, 6, 7, 8 }.Zip(new[] { "საავტომობილო", "სარკინიგზო", "საავიაციო", "სხვა", "საავტომობილო - უცხო ქვეყნის", "გადამზიდავი", "მოპედი/მოტოციკლი" },
                (id, text) => new SpinnerItemModel { ObjectId = id, ObjectText = text }));
            _parentId = FindViewById<EditText>(Resource.Id.wbParentId);
            _startAddress = FindViewById<EditText>(Resource.Id.wbStartAddress);
            _endAddress = FindViewById<EditText>(Resource.Id.wbEndAddress);
            _otherTransport = FindViewById<EditText>(Resource.Id.wbOtherTransport);
            _driverName = FindViewById<EditText>(Resource.Id.wbDriverName);
            _driverId = FindViewById<EditText>(Resource.Id.wbDriverId);
            _foreigner = FindViewById<CheckBox>(Resource.Id.wbDriverForeigner);
            _carNumber = FindViewById<EditText>(Resource.Id.wbCarNumber);
            _trailerNumber = FindViewById<EditText>(Resource.Id.wbTrailerNumber);
            _cost = FindViewById<EditText>(Resource.Id.wbTransportCost);
            _deliveryPerson = FindViewById<EditText>(Resource.Id.wbDeliveryPerson);
            _receiver = FindViewById<EditText>(Resource.Id.wbReceiver);
            _note = FindViewById<EditText>(Resource.Id.wbNote);

            // A missing "invoice_id" extra yields 0.
            _viewModel = new WaybillViewModel(Injection.GetInvoiceService(), Intent.GetIntExtra("invoice_id", 0), App.WaybillFileDirectory);
            _viewModel.DataPopulated += (o, e) => RunOnUiThread(Show);
            _viewModel.DataSaved += (o, message) => RunOnUiThread(() =>
            {
                // A message for which IsNull holds means success. The file is scanned only when
                // the view model set a WaybillFileName.
                if (message.IsNull() && _viewModel.WaybillFileName != null)
                {
                    ScanFile(System.IO.Path.Combine(App.WaybillFileDirectory, _viewModel.WaybillFileName));
                }
                Done(message, "ზედნადები აიტვირთა");
            });
            _viewModel.WaybillStatusChanged += (o, message) => RunOnUiThread(() => Done(message, "ზედნადების სტატუსი შეიცვალა"));
            Load();
        }

        private SpinnerAdapter Items(IEnumerable<SpinnerItemModel> items) => new SpinnerAdapter(this, items.ToList());

        private static void Select(Spinner spinner, int id) => spinner.SetSelection(Math.Max(0, ((SpinnerAdapter)spinner.Adapter).SpinnerItemList.FindIndex(x => x.ObjectId == id)));

        /// <summary>
        /// Returns the ObjectId of the selected item; it needs the adapter to have at least one
        /// item.
        /// </summary>
        private static int Selected(Spinner spinner) => ((SpinnerAdapter)spinner.Adapter)[spinner.SelectedItemPosition].ObjectId;

        private void Load()
        {
            _progress = ProgressDialog.Show(this, null, "Loading..", false, false);
            // The dialog stays up until Show or Done dismisses it.
            _viewModel.PopulateData();
        }

        private void Show()
        {
            var model = _viewModel.Model;
            // On this path the dialog is left showing, and ChangeStatus reuses it instead of
            // opening another.
            if (_closeAfterSave)
            {
                // A new waybill saved as closed is active on the service; now it is closed there.
                _closeAfterSave = false;
                model.WaybillStatusId = "2";
                ChangeStatus();
                return;
            }
            _progress.Dismiss();
            // The "waybill_type" extra only presets a waybill not yet uploaded; an uploaded one
            // keeps the type from the model.
            if (!model.WaybillAlreadyUploaded && Intent.HasExtra("waybill_type"))
            {
                model.WaybillType = (WayBillType)Intent.GetIntExtra("waybill_type", 0);
            }
            // A null status id is read as "0"; any other id must be numeric, or int.Parse throws.
            _number.Text = model.WaybillAlreadyUploaded
                ? $"ზედნადები {model.RS_WAYBILL_ID}, N:{model.WaybillNumber}, {Injection.GetInvoiceService().GetTextForWaybillStatusId(int.Parse(model.WaybillStatusId ?? "0"))}"
                : "ზედნადები ატვირთული არ არის";
            // A null status dictionary gives an empty list. Every key must parse as an int,
            // because it becomes the item's ObjectId.
            _status.Adapter = Items((model.AvailableWaybillStatuses ?? new Dictionary<string, string>()).Select(x => new SpinnerItemModel { ObjectId = int.Parse(x.Key), ObjectText = x.Value }));
            // A null or non-numeric id becomes 0, which Select maps to the first item when no item
            // has id 0.
            Select(_status, int.TryParse(model.WaybillStatusId, out var status) ? status : 0);
            // With no status to pick, saving is disabled, since Selected in SaveClicked would have
            // no item to read.
            _save.Enabled = _status.Adapter.Count > 0;
            Select(_type, (int)model.WaybillType);
            Select(_transport, (int)model.TransportationType);
            _parentId.Text = model.ParentWaybillId;
            _startAddress.Text = model.Address_Start;
            _endAddress.Text = model.Address_End;
            _otherTransport.Text = model.OtherTransportationType;
            _driverName.Text = model.DriverName;
            _driverId.Text = model.DriverPersonalId;
            _foreigner.Checked = model.DriverIsForeigner;
            _carNumber.Text = model.CarNumber;
            _trailerNumber.Text = model.CarTrailerNumber;
            // Formatted with the invariant culture, so the decimal separator is '.', which matches
            // the parse in SaveClicked.
            _cost.Text = model.TransportationCost?.ToString(CultureInfo.InvariantCulture);
            _deliveryPerson.Text = model.DeliveryPersonName;
            _receiver.Text = model.ReceiverName;
            _note.Text = model.Note;
        }

        private void SaveClicked(object sender, EventArgs e)
        {
            var model = _viewModel.Model;
            model.WaybillStatusId = Selected(_status).ToString();
            // For an uploaded waybill only the status is sent; edits to the other fields are not
            // copied into the model.
            if (model.WaybillAlreadyUploaded)
            {
                ChangeStatus();
                return;
            }
            model.WaybillType = (WayBillType)Selected(_type);
            model.TransportationType = (TransportationType)Selected(_transport);
            model.ParentWaybillId = _parentId.Text;
            model.Address_Start = _startAddress.Text;
            model.Address_End = _endAddress.Text;
            model.OtherTransportationType = _otherTransport.Text;
            model.DriverName = _driverName.Text;
            model.DriverPersonalId = _driverId.Text;
            model.DriverIsForeigner = _foreigner.Checked;
            model.CarNumber = _carNumber.Text;
            model.CarTrailerNumber = _trailerNumber.Text;
            // A comma is turned into a point before the invariant parse, so "12,5" becomes 12.5. A
            // thousands separator breaks this: "1,234.5" becomes "1.234.5", fails to parse and
            // gives null, as does an empty field.
            model.TransportationCost = decimal.TryParse(_cost.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var cost) ? cost : (decimal?)null;
            model.DeliveryPersonName = _deliveryPerson.Text;
            model.ReceiverName = _receiver.Text;
            model.Note = _note.Text;
            // Set before SaveData, so the Show that follows the reload sees it.
            _closeAfterSave = model.WaybillStatusId == "2";
            _progress = ProgressDialog.Show(this, null, "Loading..", false, false);
            // The outcome arrives through the DataSaved handler set up in OnCreate.
            _viewModel.SaveData();
        }

        private void ChangeStatus()
        {
            // Avoids stacking a second dialog when Show's close-after-save path has left one open.
            if (_progress == null || !_progress.IsShowing)
            {
                _progress = ProgressDialog.Show(this, null, "Loading..", false, false);
            }
            Task.Run(() =>
            {
                try
                {
                    // Only a thrown exception is handled here.
                    _viewModel.ChangeWaybillStatusSync();
                }
                catch (Exception)
                {
                    // Passes a fixed failure message; the success text is null because it is used
                    // only on success.
                    RunOnUiThread(() => Done("შემოსავლების სამსახურთან კავშირი არ დამყარდა. შეამოწმეთ ინტერნეტთან კავშირი და პარამეტრებში მითითებული სერვისის მისამართი.", null));
                }
            });
        }

        /// <summary>
        /// An empty message is success: the waybill is shown again as the service has it now.
        /// </summary>
        private void Done(string message, string success)
        {
            // On success the dialog is dismissed and Load opens a new one while the waybill is
            // fetched again.
            if (message.IsNull())
            {
                SetResult(Result.Ok);
                Toast.MakeText(this, success, ToastLength.Short).Show();
                _progress.Dismiss();
                Load();
            }
            else
            {
                // Cleared so that a later Show does not start a status change for a save that
                // failed.
                _closeAfterSave = false;
                _progress.Dismiss();
                this.ShowAlert("შეცდომა", message, "გასაგებია", false);
            }
        }

        /// <summary>
        /// Any menu item, including the home arrow enabled in OnCreate, finishes the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            Finish();
            return true;
        }
    }
}
