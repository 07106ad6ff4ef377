using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Ixvatec.Core;

namespace Ixvatec
{
    /// <summary>
    /// Client rows with their debts. The list is shared with the caller, so RemoveView changes it
    /// too. The searched row is yellow, the row of selectedItemId light gray.
    /// </summary>
    public class ClientListAdapter : BaseAdapter<ClientListItemModel>
    {
        private List<ClientListItemModel> _model;
        private Activity _context;
        private int _selectedItemId;

        public string LastSearch { get; set; }
        public List<int> SearchPositions { get; set; }
        public int SameSearchClick { get; set; }

        public ClientListAdapter(Activity context, List<ClientListItemModel> model, int selectedItemId = 0)
        {
            _context = context;
            _model = model;
            _selectedItemId = selectedItemId;
            LastSearch = "";
            SearchPositions = new List<int>();
        }

        /// <summary>
        /// The position of the first row whose name, short name or identification number holds
        /// the text; the same text again moves to the next such row. Blank text clears the search.
        /// </summary>
        public int Search(string search)
        {
            if (string.IsNullOrWhiteSpace(search))
            {
                LastSearch = "";
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                NotifyDataSetChanged();
                return 0;
            }
            if (!search.Equals(LastSearch, StringComparison.InvariantCultureIgnoreCase))
            {
                var text = search.ToLower();
                LastSearch = text;
                SameSearchClick = 0;
                SearchPositions = new List<int>();
                for (int i = 0; i < _model.Count; i++)
                {
                    var c = _model[i];
                    if ((c.Name ?? "").ToLower().Contains(text) || (c.ShortName ?? "").ToLower().Contains(text) || (c.IdentificationNumber ?? "").ToLower().Contains(text))
                        SearchPositions.Add(i);
                }
            }
            else
            {
                SameSearchClick++;
            }
            NotifyDataSetChanged();
            return CurrentSearchPosition();
        }

        private int CurrentSearchPosition()
        {
            return SearchPositions.Count == 0 ? 0 : SearchPositions[SameSearchClick % SearchPositions.Count];
        }

        public void RemoveView(int index)
        {
            _model.RemoveAt(index);
            // Later rows shift up, so the highlight is dropped and the next search finds its matches anew.
            LastSearch = "";
            NotifyDataSetChanged();
        }

        public override ClientListItemModel this[int position] => _model[position];

        public override int Count => _model.Count;

        public override long GetItemId(int position) => _model[position].ClientId;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.ClientListItem, null);
            var client = _model[position];
            view.FindViewById<TextView>(Resource.Id.clientItemName).Text = client.Name;
            view.FindViewById<TextView>(Resource.Id.clientItemCode).Text = string.Format("საიდ: {0}", client.IdentificationNumber);
            view.FindViewById<TextView>(Resource.Id.clientItemAddress).Text = client.RealAddress;
            view.FindViewById<TextView>(Resource.Id.clientItemDebt).Text = string.Format("დავალიანება: {0}", client.CurrentDebt);
            view.FindViewById<TextView>(Resource.Id.clientItemDistributorDebt).Text = string.Format("დისტრიბუტორის დავალიანება: {0}", client.CurrentDistributorDebt);

            var searched = !string.IsNullOrWhiteSpace(LastSearch) && SearchPositions.Count != 0 && CurrentSearchPosition() == position;
            view.SetBackgroundColor(client.ClientId == _selectedItemId ? Color.LightGray : searched ? Color.Yellow : Color.White);
            return view;
        }
    }
}
