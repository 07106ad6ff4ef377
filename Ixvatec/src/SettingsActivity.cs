/*
 * Shows and edits the app's stored settings on one screen, and saves each change to the config
 * service as soon as it is made. OnCreate binds the views and asks a ConfigListViewModel to load
 * the config entries. When its DataPopulated event fires, HandleDataPopulated copies each entry
 * into its view and only then attaches the change handlers, so the initial fill writes nothing
 * back. Import and export paths come from a picker activity that ChooseFolder starts and
 * OnActivityResult receives. OnActivityResult passes the chosen path to the text-change handlers
 * through the shared _selectedPath field.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Ixvatec.Core;

namespace Ixvatec
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, WindowSoftInputMode = SoftInput.AdjustPan, ParentActivity = typeof(MainActivity))]
    public class SettingsActivity : Activity
    {
        /// <summary>
        /// Made visible in OnCreate and hidden by HandleDataPopulated once every view is filled and
        /// every handler attached.
        /// </summary>
        private ProgressBar _progressBar;
        private IConfigService _configService;
        /// <summary>
        /// Request codes given to StartActivityForResult and matched again in OnActivityResult. The
        /// first two pick a device folder for import or export, and the last two do the same
        /// through the Drive picker, so all four must stay distinct.
        /// </summary>
        private const int importRequestCode = 1;
        private const int exportRequestCode = 2;
        private const int importDriveRequestCode = 42;
        private const int exportDriveRequestCode = 43;

        EditText txtDriverName;
        EditText txtDriverPersonalId;
        EditText txtVehicleNumber;
        EditText txtVehicleModel;
        EditText txtRSServiceAddress;
        EditText txtRSServiceUser;
        EditText txtRSServicePassword;
        EditText txtSellerCode;
        EditText txtSellerName;
        EditText txtSellerAddress;
        EditText txtImportPath;
        EditText txtExportPath;
        Button btnSelectImportPath;
        Button btnSelectExportPath;
        Button _restoreDefaultWaybillAddress;
        RadioGroup rsDocumentTypeSelector;
        CheckBox chkPayment;
        CheckBox chkWaybill;
        CheckBox chkSaveInvoiceJson;

        /// <summary>
        /// Holds the loaded config entries. Every handler below finds an entry in Model by Code,
        /// changes its Value and passes that same object to the config service's Update.
        /// </summary>
        private ConfigListViewModel _viewModel { get;set;}

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Settings);

            // The up arrow enabled here is handled by OnOptionsItemSelected, which closes the
            // screen.
            ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetDisplayShowHomeEnabled(false);
            ActionBar.Title = "პარამეტრები";

            txtDriverName = FindViewById<EditText>(Resource.Id.txtDriverName);
            txtDriverPersonalId = FindViewById<EditText>(Resource.Id.txtDriverPersonalId);
            txtRSServiceAddress = FindViewById<EditText>(Resource.Id.txtRSServiceAddress);
            _restoreDefaultWaybillAddress = FindViewById<Button>(Resource.Id.restoreDefaultWaybild);
            txtRSServiceUser = FindViewById<EditText>(Resource.Id.txtRSServiceUser);
            txtRSServicePassword = FindViewById<EditText>(Resource.Id.txtRSServicePassword);
            txtSellerCode = FindViewById<EditText>(Resource.Id.txtSellerCode);
            txtSellerName = FindViewById<EditText>(Resource.Id.txtSellerName);
            txtSellerAddress = FindViewById<EditText>(Resource.Id.txtSellerAddress);
            txtVehicleNumber = FindViewById<EditText>(Resource.Id.txtVehicleNumber);
            txtVehicleModel = FindViewById<EditText>(Resource.Id.txtVehicleModel);
            txtImportPath = FindViewById<EditText>(Resource.Id.txtImportPath);
            txtExportPath = FindViewById<EditText>(Resource.Id.txtExportPath);
            btnSelectImportPath = FindViewById<Button>(Resource.Id.btnSelectImportPath);
            btnSelectExportPath = FindViewById<Button>(Resource.Id.btnSelectExportPath);
            rsDocumentTypeSelector = FindViewById<RadioGroup>(Resource.Id.rsDocumentTypeSelector);

            // Both path buttons first open a dialog that asks for the source. The path fields are
            // filled only from the loaded config or by OnActivityResult.
            btnSelectExportPath.Click += SelectExportClicked;
            btnSelectImportPath.Click += SelectImportClicked;

            chkPayment = FindViewById<CheckBox>(Resource.Id.chkPayment);
            chkWaybill = FindViewById<CheckBox>(Resource.Id.chkWaybill);
            chkSaveInvoiceJson = FindViewById<CheckBox>(Resource.Id.chkSaveInvoiceJsonSetting);
            chkWaybill.Text = "ოპერაციის დასრულების შემდეგ ვაჩვენოთ ზედნადების (საგადასახადო დოკუმენტის) ატვირთვის ეკრანი";

            _progressBar = FindViewById<ProgressBar>(Resource.Id.loadingIndicator);
            _progressBar.Visibility = ViewStates.Visible;

            _configService = Injection.GetConfigService();
            _viewModel = new ConfigListViewModel(_configService);
            // The handler is subscribed before PopulateData is called, so a DataPopulated raised
            // during that call is not missed.
            _viewModel.DataPopulated += HandleDataPopulated;
            _viewModel.PopulateData();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item, the up arrow included, just closes the activity. No explicit save
            // is needed because each setting is stored the moment it changes.
            this.Finish();
            return true;
        }

        public override void OnBackPressed()
        {
            // Closes without calling the base method, which is fine because edits have already
            // been saved as they happened.
            this.Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A cancelled picker leaves both the fields and _selectedPath unchanged. An Ok result
            // is expected to carry a "path" extra; in the Drive cases a missing extra would make
            // the ToShortDrivePath call fail.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case importRequestCode:
                        {
                            // _selectedPath must be set before Text. Assigning Text raises
                            // TextChanged, and that handler saves _selectedPath rather than the
                            // field's text.
                            var result = data.GetStringExtra("path");
                            _selectedPath = result;
                            txtImportPath.Text = result;
                        }
                        break;
                    case exportRequestCode:
                        {
                            var result = data.GetStringExtra("path");
                            _selectedPath = result;
                            txtExportPath.Text = result;
                        }
                        break;
                    case importDriveRequestCode:
                        {
                            // The field shows the ToShortDrivePath form, while _selectedPath keeps
                            // the full returned value, and that full value is what gets saved.
                            var result = data.GetStringExtra("path");
                            _selectedPath = result;
                            txtImportPath.Text = result.ToShortDrivePath();
                        }
                        break;
                    case exportDriveRequestCode:
                        {
                            var result = data.GetStringExtra("path");
                            _selectedPath = result;
                            txtExportPath.Text = result.ToShortDrivePath();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        void SelectImportClicked(object sender, EventArgs e)
        {
            var alert = new AlertDialog.Builder(this);

            alert.SetTitle("აირჩიეთ დასაიმპორტებელი ფაილის წყარო");
            alert.SetItems(new[] { "მობილური ტელეფონი", "Google Drive", "გაუქმება" }, (s, de) =>
            {
                // Index 0 opens the device folder picker and index 1 the Drive picker. The third
                // entry falls to default and starts nothing.
                switch (de.Which)
                {
                    case 0:
                        ChooseFolder(importRequestCode);
                        break;
                    case 1:
                        ChooseFolder(importDriveRequestCode, true);
                        break;
                    default:
                        break;
                }
            });

            alert.Create().Show();
        }
        void SelectExportClicked(object sender, EventArgs e)
        {
            var alert = new AlertDialog.Builder(this);

            alert.SetTitle("აირჩიეთ გასაექსპორტებელი ფაილის მისამართი");            
            alert.SetItems(new[] { "მობილური ტელეფონი", "Google Drive", "გაუქმება" }, (s, de) =>
            {
                switch (de.Which)
                {
                    case 0:
                        // Same layout as the import dialog but with the export request codes, so
                        // OnActivityResult fills txtExportPath instead of txtImportPath.
                        ChooseFolder(exportRequestCode);
                        break;
                    case 1:
                        ChooseFolder(exportDriveRequestCode, true);
                        break;
                    default:
                        break;
                }
            });

            alert.Create().Show();
        }

        /// <summary>
        /// Starts the matching picker activity for a result. requestCode passes through unchanged
        /// and later decides in OnActivityResult which field receives the path.
        /// </summary>
        void ChooseFolder(int requestCode, bool isDrive = false)
        {
			if(!isDrive)
			{
				Intent intent = new Intent(this, typeof(Activities.SelectFolderActivity));
				StartActivityForResult(intent, requestCode);
			}
			else
			{
                var intent = new Intent(this, typeof(Activities.SelectDriveFolderActivity));
                // isExport is true only for exportDriveRequestCode. For example,
                // ChooseFolder(exportDriveRequestCode, true) sends true and
                // ChooseFolder(importDriveRequestCode, true) sends false.
                intent.PutExtra("isExport", requestCode == exportDriveRequestCode);
				StartActivityForResult(intent, requestCode);
			}
        }

        void HandleDataPopulated(object sender, EventArgs e)
        {
            // Views are touched only on the UI thread, whichever thread raises DataPopulated.
            RunOnUiThread(() =>
            {
                // Each lookup expects its Code to exist in the model. A missing entry makes
                // FirstOrDefault return null, and reading Value then throws. Only the two path
                // entries below use ?. and accept a null Value.
                txtDriverName.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultDriverName").Value;
                txtDriverPersonalId.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultDriverPersonalId").Value;
                txtVehicleNumber.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultVehicleNumber").Value;
                txtVehicleModel.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultVehicleModel").Value;

                txtRSServiceAddress.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServiceEndPointAddress").Value;
                txtRSServiceUser.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServiceUser").Value;
                txtRSServicePassword.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServicePassword").Value;

                txtSellerCode.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerCode").Value;
                txtSellerName.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerName").Value;
                txtSellerAddress.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerAddress").Value;

                txtExportPath.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "SecondaryExportFilePath").Value?.ToShortDrivePath();
                txtImportPath.Text = _viewModel.Model.FirstOrDefault(x => x.Code == "ImportFilePath").Value?.ToShortDrivePath();

                // The checkboxes read the stored string through ToBool, and the handlers below
                // write it back as IsChecked.ToString(), which gives "True" or "False".
                chkPayment.Checked = _viewModel.Model.FirstOrDefault(x => x.Code == "ShouldAddPayment").Value.ToBool();
                chkWaybill.Checked = _viewModel.Model.FirstOrDefault(x => x.Code == "ShouldUploadWaybill").Value.ToBool();
                chkSaveInvoiceJson.Checked = _viewModel.Model.FirstOrDefault(x => x.Code == "SaveInvoiceJson").Value.ToBool();
                chkSaveInvoiceJson.Visibility = rsDocumentTypeSelector.CheckedRadioButtonId == Resource.Id.rsDocumentTypeWaybill ? ViewStates.Gone : ViewStates.Visible;



                // An RSUploadType of "0" selects the waybill button and hides chkSaveInvoiceJson.
                // Any other value, null included, selects the invoice button and shows the
                // checkbox. For example, a stored "1" checks rsDocumentTypeInvoice and leaves the
                // checkbox visible.
                var documentType = _viewModel.Model.FirstOrDefault(x => x.Code == "RSUploadType").Value;
                rsDocumentTypeSelector.Check(documentType == "0" ? Resource.Id.rsDocumentTypeWaybill : Resource.Id.rsDocumentTypeInvoice);
                chkSaveInvoiceJson.Visibility = documentType == "0" ? ViewStates.Gone : ViewStates.Visible;
                // Attached after the Check call above, so the loaded selection is not written
                // back. A later switch to waybill stores "0" and a switch to invoice stores "1",
                // and the checkbox visibility is updated to match.
                rsDocumentTypeSelector.CheckedChange += (s, args) => 
                {
                    var model = _viewModel.Model.FirstOrDefault(x => x.Code == "RSUploadType");
                    model.Value = args.CheckedId == Resource.Id.rsDocumentTypeWaybill ? "0" : "1";
                    _configService.Update(model);

                    chkSaveInvoiceJson.Visibility = args.CheckedId == Resource.Id.rsDocumentTypeWaybill ? 
                        ViewStates.Gone : ViewStates.Visible;
                };

                chkPayment.CheckedChange += (s, args) =>
                    {
                        var model = _viewModel.Model.FirstOrDefault(x => x.Code == "ShouldAddPayment");
                        model.Value = args.IsChecked.ToString();
                        _configService.Update(model);
                    };
                chkWaybill.CheckedChange += (s, args) =>
                    {
                        var model = _viewModel.Model.FirstOrDefault(x => x.Code == "ShouldUploadWaybill");
                        model.Value = args.IsChecked.ToString();
                        _configService.Update(model);
                    };
                chkSaveInvoiceJson.CheckedChange += (s, args) =>
                    {
                        var model = _viewModel.Model.FirstOrDefault(x => x.Code == "SaveInvoiceJson");
                        model.Value = args.IsChecked.ToString();
                        _configService.Update(model);
                    };

                // Every text change saves the whole field text through Update, so the stored value
                // follows each keystroke with no save button needed.
                txtDriverName.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultDriverName"); model.Value = txtDriverName.Text; _configService.Update(model); };
                txtDriverPersonalId.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultDriverPersonalId"); model.Value = txtDriverPersonalId.Text; _configService.Update(model); };
                txtVehicleNumber.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultVehicleNumber"); model.Value = txtVehicleNumber.Text; _configService.Update(model); };
                txtVehicleModel.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "DefaultVehicleModel"); model.Value = txtVehicleModel.Text; _configService.Update(model); };

                txtRSServiceAddress.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServiceEndPointAddress"); model.Value = txtRSServiceAddress.Text; _configService.Update(model); };
                // The restore button only sets the text. The TextChanged handler on
                // txtRSServiceAddress, attached just above, is what saves the restored address.
                _restoreDefaultWaybillAddress.Click += (a, b) => { txtRSServiceAddress.Text = "http://services.rs.ge/WayBillService/WayBillService.asmx"; };

                txtRSServiceUser.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServiceUser"); model.Value = txtRSServiceUser.Text; _configService.Update(model); };
                txtRSServicePassword.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "WaybillServicePassword"); model.Value = txtRSServicePassword.Text; _configService.Update(model); };

                txtSellerCode.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerCode"); model.Value = txtSellerCode.Text; _configService.Update(model); };
                txtSellerName.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerName"); model.Value = txtSellerName.Text; _configService.Update(model); };
                txtSellerAddress.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "SellerAddress"); model.Value = txtSellerAddress.Text; _configService.Update(model); };

                // The path fields save _selectedPath instead of their displayed text, because the
                // Drive form shown in the field is shortened. The saved value is also copied into
                // the matching static App property.
                txtImportPath.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "ImportFilePath"); model.Value = _selectedPath; _configService.Update(model); App.ImportFileDirectory = model.Value; };
                txtExportPath.TextChanged += (a, b) => { var model = _viewModel.Model.FirstOrDefault(x => x.Code == "SecondaryExportFilePath"); model.Value = _selectedPath; _configService.Update(model); App.SecondaryExportFileDirectory = model.Value; };

                _progressBar.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// The last path returned by a picker, shared by import and export. OnActivityResult sets
        /// it just before changing the field text, and the path fields' TextChanged handlers read
        /// it.
        /// </summary>
        string _selectedPath;
    }
}
