/*
 * Collects one payment on a form and saves it through the payment service, returning its new id to
 * the caller. OnCreate fills the shared _payment model from the intent extras (client id and name,
 * amount, the return flag) and wires the client button, date picker and type spinner. The client
 * selector's answer comes back through OnActivityResult, which updates _payment.ClientId and the
 * button text through ShowClient. SaveClicked checks the client, then the amount, then the check
 * number when the config demands it, and shows the first failure as an alert. Only when all pass
 * does it copy the form into _payment, save it and finish with Result.Ok.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// A payment from or to a client. Opened right after a document is saved ("from_invoice_form")
    /// the client is the document's and the amount its total, received for an invoice and paid
    /// out for a return ("rma"). Saving hands back "payment_id".
    /// </summary>
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AddPaymentActivity : Activity
    {
        /// <summary>
        /// Request code matched in OnActivityResult, so only the client selector's answer changes
        /// the client.
        /// </summary>
        private const int _clientSelectorRequestCode = 1;
        /// <summary>
        /// The model the form edits; Date starts as today at midnight and gets a time of day only
        /// on save.
        /// </summary>
        private PaymentModel _payment = new PaymentModel { Date = DateTime.Today };
        private Button _client;
        private TextView _date;
        private Spinner _type;
        private EditText _amount, _checkNo, _comment;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AddPayment);
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetCustomView(Resource.Layout.CustomActionBarWithSaveButton);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.Title = "ანგარიშსწორება";
            ((Button)ActionBar.CustomView.FindViewById(Resource.Id.btnSave)).Click += SaveClicked;

            // When opened from a saved document, client and type are locked so the payment stays
            // tied to that document.
            var fromDocument = Intent.GetBooleanExtra("from_invoice_form", false);
            // 0 means no client chosen, and SaveClicked refuses to save while it stays 0.
            _payment.ClientId = Intent.GetIntExtra("client_id", 0);
            _client = FindViewById<Button>(Resource.Id.btnPaymentClient);
            // Reads client_name and client_ident_no from the starting intent, so a caller that
            // passes them shows the client without a selector round trip.
            ShowClient(Intent);
            _client.Enabled = !fromDocument;
            _client.Click += (o, e) =>
            {
                var intent = new Intent(BaseContext, typeof(ClientSelectorActivity));
                // Passing the current id lets the selector mark that client gray.
                intent.PutExtra("client_id", _payment.ClientId);
                StartActivityForResult(intent, _clientSelectorRequestCode);
            };

            _date = FindViewById<TextView>(Resource.Id.txtPaymentDate);
            _date.Text = _payment.Date.ToString("dd/MM/yyyy");
            // DatePickerDialog takes a zero-based month, hence Month - 1; 15 March passes 2. The
            // picked date replaces _payment.Date at midnight.
            FindViewById<ImageButton>(Resource.Id.btnPaymentDate).Click += (o, e) =>
                new DatePickerDialog(this, (s, a) =>
                {
                    _payment.Date = a.Date;
                    _date.Text = a.Date.ToString("dd/MM/yyyy");
                }, _payment.Date.Year, _payment.Date.Month - 1, _payment.Date.Day).Show();

            _type = FindViewById<Spinner>(Resource.Id.spinnerPaymentType);
            _type.Adapter = new SpinnerAdapter(this, new List<SpinnerItemModel>
            {
                new SpinnerItemModel { ObjectId = 0, ObjectText = "მიღება" },
                new SpinnerItemModel { ObjectId = 1, ObjectText = "გაცემა" }
            });
            // Position 0 is receiving and position 1 paying out; a return (rma) starts on paying
            // out.
            _type.SetSelection(Intent.GetBooleanExtra("rma", false) ? 1 : 0);
            _type.Enabled = !fromDocument;

            _amount = FindViewById<EditText>(Resource.Id.txtPaymentAmount);
            // Filled only when the caller sent an amount; InvariantCulture writes it with a dot,
            // e.g. 12.5, which SaveClicked parses back.
            if (Intent.HasExtra("amount"))
            {
                _amount.Text = Intent.GetDoubleExtra("amount", 0).ToString(CultureInfo.InvariantCulture);
            }
            _checkNo = FindViewById<EditText>(Resource.Id.txtPaymentCheckNo);
            _comment = FindViewById<EditText>(Resource.Id.txtPaymentComment);
        }

        private void ShowClient(Intent data)
        {
            var name = data.GetStringExtra("client_name");
            var identificationNumber = data.GetStringExtra("client_ident_no");
            // No name shows the choose-a-client prompt; a name without identification number shows
            // the name alone; otherwise the text reads like Name (123456789).
            _client.Text = string.IsNullOrWhiteSpace(name) ? "აირჩიეთ კლიენტი" : string.IsNullOrWhiteSpace(identificationNumber) ? name : $"{name} ({identificationNumber})";
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled selection keeps the previous client.
            if (requestCode == _clientSelectorRequestCode && resultCode == Result.Ok)
            {
                _payment.ClientId = data.GetIntExtra("client_id", 0);
                ShowClient(data);
            }
        }

        private void SaveClicked(object sender, EventArgs e)
        {
            double amount;
            // Checks stop at the first failure. The amount has commas turned into dots before an
            // invariant parse, so 12,50 becomes 12.5, while zero, negatives and unparsable text
            // are refused; the check number is required only when the CheckDocNoIsRequired setting
            // reads as true through ToBool.
            if (_payment.ClientId == 0)
            {
                this.ShowAlert("შეცდომა", "აირჩიეთ კლიენტი!", "გასაგებია", false);
            }
            else if (!double.TryParse(_amount.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
            {
                this.ShowAlert("შეცდომა", "მიუთითეთ თანხა!", "გასაგებია", false);
            }
            else if (string.IsNullOrWhiteSpace(_checkNo.Text) && (Injection.GetConfigService().Get("CheckDocNoIsRequired")?.Value).ToBool())
            {
                this.ShowAlert("შეცდომა", "მიუთითეთ ჩეკის ნომერი!", "გასაგებია", false);
            }
            else
            {
                _payment.Amount = amount;
                // Keeps the picked day but stamps the current time, so a date of 3 May saved at
                // 14:20 becomes 3 May 14:20.
                _payment.Date = _payment.Date.Date.Add(DateTime.Now.TimeOfDay);
                // Takes the ObjectId of the selected spinner row, 0 for receiving or 1 for paying
                // out.
                _payment.PaymentTypeId = ((SpinnerAdapter)_type.Adapter)[_type.SelectedItemPosition].ObjectId;
                _payment.CheckDocumentNumber = _checkNo.Text;
                _payment.Comment = _comment.Text;
                var result = new Intent();
                // The id returned by SavePayment goes back as payment_id; PaymentListActivity uses
                // it to highlight the new row.
                result.PutExtra("payment_id", Injection.GetPaymentService().SavePayment(_payment));
                SetResult(Result.Ok, result);
                Finish();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Any options item, the Up arrow included, closes the form without saving.
            Finish();
            return true;
        }
    }
}
