/*
 * Shows one tax invoice, lets the user edit its type, transport and comment fields, and saves or
 * activates it on the service. OnCreate binds the views, wires both buttons to Send and calls
 * Load. Load fetches the template on a worker thread, and Show then copies the view model's Model
 * into the views on the UI thread. Before each call, Read writes the view values back into that
 * same Model object. After a successful call Send runs Load again, so the status line and button
 * state come from a fresh template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;
using Ixvatec.Core.Models.DTOs;
using Ixvatec.Core.ViewModels;

namespace Ixvatec.Activities
{
    /// <summary>
    /// The tax invoice of a delivery or return ("invoice_id"): filled from the document and the
    /// last invoice's values, saved to and activated on the e-invoice service. The result is Ok
    /// once the service took it.
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CreateInvoiceActivity : MediaScannerActivity
    {
        /// <summary>
        /// Holds the Model that Show reads from and Read writes into; both work on the same object,
        /// not a copy.
        /// </summary>
        private UploadInvoiceViewModel _viewModel;
        /// <summary>
        /// Replaced by each Load and Send; Show and the Send callback dismiss whichever dialog was
        /// shown last.
        /// </summary>
        private ProgressDialog _progress;
        private TextView _status, _buyer, _amount;
        private Spinner _type, _transport;
        private EditText _transportText, _startAddress, _endAddress, _driverTin, _driverName, _carNumber, _carModel, _comment;
        private Button _save, _activate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CreateInvoice);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.Title = "საგადასახადო დოკუმენტი";
            _status = FindViewById<TextView>(Resource.Id.invStatus);
            _buyer = FindViewById<TextView>(Resource.Id.invBuyer);
            _amount = FindViewById<TextView>(Resource.Id.invAmount);
            _type = FindViewById<Spinner>(Resource.Id.invType);
            // Each type id is its list position plus one, so the first item has ObjectId 1. Read
            // casts these ids to InvoiceType and Show looks them up from it, so the list order
            // must match that enum's numbering.
            _type.Adapter = new SpinnerAdapter(this, new[] { "შიდა გადაზიდვა", "მიწოდება ტრანსპორტირებით", "მიწოდება ტრანსპორტირების გარეშე", "დისტრიბუცია", "უკან დაბრუნება", "ქვე-დოკუმენტი" }
                .Select((x, i) => new SpinnerItemModel { ObjectId = i + 1, ObjectText = x }).ToList());
            _transport = FindViewById<Spinner>(Resource.Id.invTransport);
            // These ids come from the enum itself, so they match no matter what order the items
            // are listed in.
            _transport.Adapter = new SpinnerAdapter(this, new List<SpinnerItemModel>
            {
                new SpinnerItemModel { ObjectId = (int)InvoiceTransportationType.None, ObjectText = "ტრანსპორტირების გარეშე" },
                new SpinnerItemModel { ObjectId = (int)InvoiceTransportationType.Car, ObjectText = "საავტომობილო" },
                new SpinnerItemModel { ObjectId = (int)InvoiceTransportationType.Other, ObjectText = "სხვა" }
            });
            _transportText = FindViewById<EditText>(Resource.Id.invTransportText);
            _startAddress = FindViewById<EditText>(Resource.Id.invStartAddress);
            _endAddress = FindViewById<EditText>(Resource.Id.invEndAddress);
            _driverTin = FindViewById<EditText>(Resource.Id.invDriverTin);
            _driverName = FindViewById<EditText>(Resource.Id.invDriverName);
            _carNumber = FindViewById<EditText>(Resource.Id.invCarNumber);
            _carModel = FindViewById<EditText>(Resource.Id.invCarModel);
            _comment = FindViewById<EditText>(Resource.Id.invComment);
            _save = FindViewById<Button>(Resource.Id.invSave);
            // Read is evaluated inside the delegate, so the view values are copied into the model
            // only when Send invokes it.
            _save.Click += (o, e) => Send(() => _viewModel.SaveInvoice(Read()));
            _activate = FindViewById<Button>(Resource.Id.invActivate);
            _activate.Click += (o, e) => Send(() => _viewModel.ActivateInvoice(Read()));

            // A missing "invoice_id" extra yields 0.
            _viewModel = new UploadInvoiceViewModel(Intent.GetIntExtra("invoice_id", 0), App.ExportFileDirectory);
            Load();
        }

        private void Load()
        {
            _progress = ProgressDialog.Show(this, null, "Loading..", false, false);
            Task.Run(() =>
            {
                // Fills _viewModel.Model; Show is posted back because views may only be touched on
                // the UI thread.
                _viewModel.GetInvoiceTemplate();
                RunOnUiThread(Show);
            });
        }

        /// <summary>
        /// FindIndex returns -1 when no item has the id, and Math.Max turns that into position 0.
        /// For example, an InvoiceType of 0 matches none of the ids 1–6, so the first item is
        /// selected.
        /// </summary>
        private static void Select(Spinner spinner, int id) => spinner.SetSelection(Math.Max(0, ((SpinnerAdapter)spinner.Adapter).SpinnerItemList.FindIndex(x => x.ObjectId == id)));

        private void Show()
        {
            _progress.Dismiss();
            var model = _viewModel.Model;
            var sent = model.SellerAction == SellerAction.Sent;
            // ID 0 means nothing is uploaded yet. The number part appears only when INV_NUMBER is
            // positive, written as the serie followed by the number, e.g. serie "ab" and number 12
            // give "N:ab12".
            _status.Text = model.ID == 0 ? "საგადასახადო დოკუმენტი ატვირთული არ არის"
                : $"საგადასახადო დოკუმენტი {model.ID}{(model.INV_NUMBER > 0 ? $", N:{model.INV_SERIE}{model.INV_NUMBER}" : "")}, {(sent ? "გააქტიურებული" : "შენახული")}";
            _buyer.Text = $"მყიდველი: {model.TIN_BUYER}";
            _amount.Text = $"თანხა: {model.AMOUNT_FULL} GEL, დღგ: {model.AMOUNT_VAT} GEL";
            Select(_type, (int)model.InvoiceType);
            Select(_transport, (int)model.TransportationType);
            _transportText.Text = model.TRANS_TYPE_TXT;
            _startAddress.Text = model.TRANS_START_ADDRESS;
            _endAddress.Text = model.TRANS_END_ADDRESS;
            _driverTin.Text = model.TRANS_DRIVER_TIN;
            _driverName.Text = model.TRANS_DRIVER_NAME;
            _carNumber.Text = model.TRANS_CAR_NO;
            _carModel.Text = model.TRANS_CAR_MODEL;
            _comment.Text = model.INV_COMMENT;
            // An activated invoice can no longer be saved or activated.
            _save.Enabled = _activate.Enabled = !sent;
        }

        private Invoice Read()
        {
            var model = _viewModel.Model;
            // Indexes the adapter by the selected position and casts that item's ObjectId back to
            // the enum.
            model.InvoiceType = (InvoiceType)((SpinnerAdapter)_type.Adapter)[_type.SelectedItemPosition].ObjectId;
            model.TransportationType = (InvoiceTransportationType)((SpinnerAdapter)_transport.Adapter)[_transport.SelectedItemPosition].ObjectId;
            model.TRANS_TYPE_TXT = _transportText.Text;
            model.TRANS_START_ADDRESS = _startAddress.Text;
            model.TRANS_END_ADDRESS = _endAddress.Text;
            model.TRANS_DRIVER_TIN = _driverTin.Text;
            model.TRANS_DRIVER_NAME = _driverName.Text;
            model.TRANS_CAR_NO = _carNumber.Text;
            model.TRANS_CAR_MODEL = _carModel.Text;
            model.INV_COMMENT = _comment.Text;
            return model;
        }

        /// <summary>
        /// Runs a service call off the UI thread; Id 0 is success, anything else is shown.
        /// </summary>
        private void Send(Func<Status> call)
        {
            // The dialog is not cancelable, so no second Save or Activate click can start before
            // the callback dismisses it.
            _progress = ProgressDialog.Show(this, null, "Loading..", false, false);
            Task.Run(() =>
            {
                Status status;
                try
                {
                    // Any exception is turned into Id -1 with a fixed message, so the UI callback
                    // always receives a status.
                    status = call();
                }
                catch (Exception)
                {
                    status = new Status { Id = -1, Text = "შემოსავლების სამსახურთან კავშირი არ დამყარდა. შეამოწმეთ ინტერნეტთან კავშირი." };
                }
                RunOnUiThread(() =>
                {
                    _progress.Dismiss();
                    if (status.Id == 0)
                    {
                        SetResult(Result.Ok);
                        // Hands the view model's invoiceFilePath to the base class's ScanFile
                        // after a successful call.
                        ScanFile(_viewModel.invoiceFilePath);
                        Toast.MakeText(this, "საგადასახადო დოკუმენტი აიტვირთა", ToastLength.Short).Show();
                        // The reload refreshes the status line and disables both buttons once the
                        // invoice shows as sent.
                        Load();
                    }
                    else
                    {
                        // On failure the form is not reloaded, so the user's edits stay in the
                        // views and in the model.
                        this.ShowAlert("შეცდომა", status.Text, "გასაგებია", false);
                    }
                });
            });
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
