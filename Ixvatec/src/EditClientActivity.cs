/*
 * Edits one client's details, using the client id from the launching intent and a view model that
 * loads and saves the record and raises the events that drive the screen. Loaded values are copied
 * into the edit fields, and the fields are copied back before each save. Any text change sets a
 * flag that makes back and up navigation ask before leaving without saving. A lookup button sends
 * the identification number to the view model and puts the returned name into the name field. A
 * duplicate identification number must be confirmed by the user before saving or looking up.
 */
using Android.App;
using Android.Content;
using Ixvatec.Core;

namespace Ixvatec
{
    [Activity(ParentActivity = typeof(ClientListActivity), ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        LaunchMode =Android.Content.PM.LaunchMode.SingleTask)]
    public class EditClientActivity : Activity
    {

        #region Props
        /// <summary>
        /// Created in OnCreate for the id read from the intent; every event it raises is handled in
        /// this class.
        /// </summary>
        private EditClientViewModel ViewModel { get; set; }
        /// <summary>
        /// Read from the client_id extra, 0 when the extra is absent, and passed back to the client
        /// list after saving.
        /// </summary>
        private int _clientId;
        #endregion

        #region UI
        private Android.Widget.EditText _txtIdentificationNumber;
        private Android.Widget.EditText _txtName;
        private Android.Widget.EditText _txtRealAddress;
        private Android.Widget.EditText _txtLegalAddress;
        private Android.Widget.EditText _txtComment;
        private Android.Widget.EditText _txtDiscountPercent;

        private Android.Widget.Button _btnRSCheck;

        private Android.Widget.Button _save;
        #endregion

        #region Lifecycle
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this._clientId = this.Intent.GetIntExtra("client_id", 0);
            // The layout must be set before InitUIControls looks up the edit fields in it.
            this.SetContentView(Resource.Layout.activity_editclient);
            this.ViewModel = new EditClientViewModel(Injection.GetClientService(), this._clientId);
            // InitActionBar must run before InitUIControls, which takes the save button from the
            // action bar's custom view.
            this.InitActionBar();
            this.InitUIControls();
            

            // Handlers are attached before PopulateData so that a DataPopulated raised during that
            // call still reaches the screen.
            this.ViewModel.DataSaved += DataSaved;
            this.ViewModel.RSChecked += RSChecked;
            this.ViewModel.DataPopulated += DataPopulated;
            this.ViewModel.PopulateData();

        }
        public override void OnBackPressed()
        {
            // Routes the back key through the same unsaved-changes check as the up button.
            this.OnOptionsItemSelected(null);
        }
        /// <summary>
        /// Returns true after showing the confirmation so the event counts as handled, and the
        /// activity finishes only if the user confirms; with no changes it finishes at once.
        /// </summary>
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (dataChanged)
            {
                var builder = new Android.App.AlertDialog.Builder(this);
                builder.SetMessage("მონაცემები შეიცვალა. ნამდვილად გსურთ ოპერაციიდან დამახსოვრების გარეშე გამოსვლა?");
                builder.SetNegativeButton("არა", delegate { });
                builder.SetPositiveButton("დიახ", delegate
                {
                    this.Finish();

                });
                builder.Show();
                
                return true;
            }
            else
            {
                this.Finish();
                return base.OnOptionsItemSelected(item);
            }
        }
        #endregion
        #region Methods

        private void DataPopulated(object sender, System.EventArgs e)
        {
            // Work is posted to the UI thread so the handler updates views correctly from
            // whichever thread raises the event.
            this.RunOnUiThread(() =>
            {
                this.UpdateUIFromModel();
                // Filling the fields fires their TextChanged handlers and sets dataChanged, so the
                // flag is cleared afterwards and a freshly loaded client counts as unchanged.
                this.dataChanged = false;
            });
        }

        private void RSChecked(object sender, string result)
        {
            this.RunOnUiThread(() =>
            {
                // An empty or whitespace result counts as a failed lookup; the view model's Error
                // is shown, or a fixed not-found message when IsNull holds for Error.
                if (string.IsNullOrWhiteSpace(result))
                {
                    var builder = new Android.App.AlertDialog.Builder(this);
                    string publicError = this.ViewModel.Error.IsNull() ? "კლიენტი ვერ მოიძებნა" : ViewModel.Error;
                    builder.SetMessage(publicError);
                    builder.SetNeutralButton("გასაგებია", (alert, args) => { });
                    builder.Show();
                }
                else
                {
                    // Writing the name fires TextChanged, so a successful lookup counts as an
                    // unsaved change.
                    this._txtName.Text = result;
                }
            });
        }

        private void DataSaved(object sender, System.EventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // If a client list is already in the task, ClearTop finishes the activities above
                // it instead of stacking a new one; the id extra carries the launch id, which is 0
                // for a client opened without one.
                Intent intent = new Intent(this.BaseContext, typeof(ClientListActivity));
                intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                intent.PutExtra("id", this._clientId);
                this.StartActivity(intent);
                this.Finish();
            });
        }

        private void SaveClick(object sender, System.EventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                // Checks run in order: identification number, then name, then duplicate number;
                // the first failure stops the save.
                if (string.IsNullOrWhiteSpace(_txtIdentificationNumber.Text))
                {
                    this.ShowValidationErrorMessage("შეავსეთ საიდენტიფიკაციო კოდი!");
                    return;
                }
                if (string.IsNullOrWhiteSpace(_txtName.Text))
                {
                    this.ShowValidationErrorMessage("შეავსეთ დასახელება!");
                    return;
                }
                // A duplicate number is only a warning: confirming saves anyway, and declining
                // leaves everything as it is.
                if (this.ViewModel.IdentificationNumberExists(_txtIdentificationNumber.Text))
                {
                    var builder = new Android.App.AlertDialog.Builder(this);
                    builder.SetTitle("");
                    builder.SetMessage("ორგანიზაცია ამ საიდენტიფიკაციო ნომრით უკვე არსებობს: '" + this.ViewModel.IDMatchingClientName + "'\n" +
                        "მაინც დავამატოთ ორგანიზაცია?");
                    builder.SetPositiveButton("დიახ", (alert, args) =>
                    {
                        this.UpdateModelFromUI();
                        this.ViewModel.Save();
                    });
                    builder.SetNegativeButton("არა", delegate { });
                    builder.Show();
                }
                else
                {
                    this.UpdateModelFromUI();
                    this.ViewModel.Save();
                }
            });

            
        }
        /// <summary>
        /// On a duplicate identification number the lookup runs only after the user confirms.
        /// </summary>
        private void RSCheckClicked(object sender, System.EventArgs e)
        {
            this.RunOnUiThread(() =>
            {
                if (string.IsNullOrWhiteSpace(_txtIdentificationNumber.Text))
                {
                    this.ShowValidationErrorMessage("შეავსეთ საიდენტიფიკაციო კოდი!");
                    return;
                }

                if (this.ViewModel.IdentificationNumberExists(_txtIdentificationNumber.Text))
                {
                    var builder = new Android.App.AlertDialog.Builder(this);
                    builder.SetTitle("");
                    builder.SetMessage("ორგანიზაცია ამ საიდენტიფიკაციო ნომრით უკვე არსებობს: '" + this.ViewModel.IDMatchingClientName + "'\n" +
                        "მაინც დავამატოთ ორგანიზაცია?");
                    builder.SetPositiveButton("დიახ", (alert, args) =>
                    {
                        // Only the identification number is copied into the model before the
                        // lookup; the other fields keep their model values.
                        this.ViewModel.Client.IdentificationNumber = this._txtIdentificationNumber.Text;
                        this.ViewModel.RSCheck();
                    });
                    builder.SetNegativeButton("არა", delegate { });
                    builder.Show();
                }
                else
                {
                    this.ViewModel.Client.IdentificationNumber = this._txtIdentificationNumber.Text;
                    this.ViewModel.RSCheck();
                }

            });
        }
      

        private void UpdateUIFromModel()
        {
            this._txtIdentificationNumber.Text = this.ViewModel.Client.IdentificationNumber;
            this._txtName.Text = this.ViewModel.Client.Name;
            this._txtRealAddress.Text = this.ViewModel.Client.RealAddress;
            this._txtLegalAddress.Text = this.ViewModel.Client.LegalAddress;
            this._txtComment.Text = this.ViewModel.Client.Comment;
            // ToString uses the current culture, the same culture UpdateModelFromUI parses with,
            // so the value reads back the same way.
            this._txtDiscountPercent.Text = this.ViewModel.Client.DiscountPercent.ToString();
        }
        private void UpdateModelFromUI()
        {
            this.ViewModel.Client.IdentificationNumber = this._txtIdentificationNumber.Text;
            this.ViewModel.Client.Name = this._txtName.Text;
            this.ViewModel.Client.RealAddress = this._txtRealAddress.Text;
            this.ViewModel.Client.LegalAddress = this._txtLegalAddress.Text;
            this.ViewModel.Client.Comment = this._txtComment.Text;
            double d;
            // Empty or unparsable text saves as 0; for example "abc" gives 0 and "15" gives 15. No
            // range is enforced, so negative values or values over 100 are kept.
            this.ViewModel.Client.DiscountPercent = double.TryParse(this._txtDiscountPercent.Text, out d) ? d : 0;
        }
        #region UI Intialize
        private void InitActionBar()
        {
            this.ActionBar.NavigationMode = Android.App.ActionBarNavigationMode.Standard;

            this.ActionBar.SetDisplayShowCustomEnabled(true);
            this.ActionBar.SetCustomView(Resource.Layout.layout_action_bar_clientlist);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            this.ActionBar.SetDisplayShowHomeEnabled(false);
            this.ActionBar.SetTitle(Resource.String.title_clientedit);
        }
        /// <summary>
        /// Set by any field's TextChanged and cleared after loading; while it is true, leaving asks
        /// for confirmation.
        /// </summary>
        private bool dataChanged = false;
        private void InitUIControls()
        {
            // Looked up in the action bar's custom view, not in the activity layout.
            _save = (Android.Widget.Button)this.ActionBar.CustomView.FindViewById(Resource.Id.btnSave);
            _save.Click += this.SaveClick;

            this._txtIdentificationNumber = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtIdentificationNumber);
            this._txtIdentificationNumber.TextChanged += (a, b) => { this.dataChanged = true; };

            this._txtName = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtName);
            this._txtName.TextChanged += (a, b) => { this.dataChanged = true; };
            this._txtDiscountPercent = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtDiscountPercent);
            this._txtDiscountPercent.TextChanged += (a, b) => { this.dataChanged = true; };

            this._txtRealAddress = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtRealAddress);
            this._txtRealAddress.TextChanged += (a, b) => { this.dataChanged = true; };
            this._txtLegalAddress = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtLegalAddress);
            this._txtLegalAddress.TextChanged += (a, b) => { this.dataChanged = true; };

            this._txtComment = this.FindViewById<Android.Widget.EditText>(Resource.Id.txtComment);
            this._txtComment.TextChanged += (a, b) => { this.dataChanged = true; };

            this._btnRSCheck = this.FindViewById<Android.Widget.Button>(Resource.Id.btnRSCheck);
            this._btnRSCheck.Click += this.RSCheckClicked;
        }
        #endregion
        #endregion

        /// <summary>
        /// Shows an error dialog whose neutral button only closes it.
        /// </summary>
        private void ShowValidationErrorMessage(string message)
        {
            var builder = new Android.App.AlertDialog.Builder(this);
            builder.SetTitle("შეცდომა");
            builder.SetMessage(message);
            builder.SetNeutralButton("გასაგებია", (alert, args) => { });
            builder.Show();
        }
    }
}
