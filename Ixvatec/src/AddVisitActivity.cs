/*
 * Configures an activity's action bar with a custom view, up navigation and a fixed title, then
 * takes the save button from that custom view and hides a progress bar.
 */
using Android.App;
using System;
using Android.Widget;
using Android.OS;

namespace Ixvatec
{
    [Activity(Label = "AddVisitActivity")]
    public class AddVisitActivity : Activity
    {
        private ProgressBar _progressBar;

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

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            this.ActionBar.NavigationMode = Android.App.ActionBarNavigationMode.Standard;

            this.ActionBar.SetDisplayShowCustomEnabled(true);
            // The save button is looked up inside this custom view, so the view has to be set
            // before that lookup.
            this.ActionBar.SetCustomView(Resource.Layout.layout_action_bar_clientlist);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);
            // Shows the up arrow while keeping the home icon hidden.
            this.ActionBar.SetDisplayShowHomeEnabled(false);
            this.ActionBar.SetTitle(Resource.String.title_clientedit);
            
            this._save = (Android.Widget.Button)this.ActionBar.CustomView.FindViewById(Resource.Id.btnSave);

            this._progressBar = this.FindViewById<ProgressBar>(Resource.Id.ProgressBar);

            // Invisible keeps the bar's space in the layout, unlike Gone.
            this._progressBar.Visibility = Android.Views.ViewStates.Invisible;
            
            
        }

    }
}
