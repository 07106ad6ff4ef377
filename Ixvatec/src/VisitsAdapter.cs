/*
 * Backs a ListView with the list of visits it is given, showing each visit's client name, visit
 * time, identification number and address. AddItem and RemoveView change that same list and call
 * NotifyDataSetChanged so the list view redraws.
 */
using System.Collections.Generic;

using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Views;
using Android.Widget;

using Ixvatec.Core;

namespace Ixvatec
{
    public class VisitsAdapter : BaseAdapter<ClientVisitModel>
    {
        private Activity _context;
        private List<ClientVisitModel> _visits;

        /// <summary>
        /// The list is held by reference, so changes made here also show in the caller's list, and
        /// the reverse.
        /// </summary>
        public VisitsAdapter(Activity context, List<ClientVisitModel> visits)
        {
            this._context = context;
            this._visits = visits;
        }

        public override long GetItemId(int position)
        {
            // Row ids are visit ids.
            return this._visits[position].VisitId;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // A recycled row is reused as it is, and only a null one is inflated; every field is
            // reassigned below, so no old values remain.
            if (view == null)
            {
                view = this._context.LayoutInflater.Inflate(Resource.Layout.listview_visits_item, null);
            }

            ClientVisitModel visit = this._visits[position];

            var textViewName = view.FindViewById<TextView>(Resource.Id.txtName);
            var textViewVisitTime = view.FindViewById<TextView>(Resource.Id.VisitCardTimeTextView);
            var textViewIdentificationNumber = view.FindViewById<TextView>(Resource.Id.VisitSelectionNoTextView);
                var textViewAddress = view.FindViewById<TextView>(Resource.Id.VisitDetailsTextView);

            
            textViewName.Text = visit.ClientName;
            // "HH" is the 24-hour clock, so morning and evening times differ.
            textViewVisitTime.Text = string.Format("ვიზიტის დრო: {0}", visit.VisitDate.ToString("dd.MM.yyyy HH:mm"));
            textViewIdentificationNumber.Text = string.Format("საიდ: {0}", visit.IdentificationNumber);
            textViewAddress.Text = visit.RealAddress;

            return view;
        }
        public override int Count
        {
            get { return this._visits.Count; }
        }
        public override ClientVisitModel this[int index] { get { return this._visits[index]; } }
        /// <summary>
        /// Removing shifts later rows down by one, so the index must be a current position;
        /// removing at 2 of 5 leaves 4.
        /// </summary>
        public void RemoveView(int index)
        {
            this._visits.RemoveAt(index);
            this.NotifyDataSetChanged();
        }
        public void AddItem(ClientVisitModel model)
        {
            this._visits.Add(model);
            this.NotifyDataSetChanged();
        }
    }
}
