/*
 * Holds the RMA list for a screen. PopulateData fetches the list through IRMAService using
 * FilterModel and raises DataPopulated. DeleteItem deletes one record and raises ItemDeleted with
 * the row index so the view can drop that row. When Async is set, both run on a thread-pool task
 * and raise their events from that thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    public class RMAListViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IRMAService _rmaService;
        public List<RMAListItemModel> Model;
        public RMAListFilterModel FilterModel;

        public event EventHandler DataPopulated;
        public event EventHandler<int> ItemDeleted;

        public RMAListViewModel(IInvoiceService invoiceService, IRMAService rmaService)
        {
            _invoiceService = invoiceService;
            _rmaService = rmaService;
            FilterModel = new RMAListFilterModel();
        }

        /// <summary>
        /// Leaves Model alone: the list's adapter holds the same list and removes the row itself.
        /// </summary>
        public void DeleteItem(int index, int rmaId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, rmaId);
                });
            }
            else
            {
                DeleteItemSync(index, rmaId);
            }
        }

        private void DeleteItemSync(int index, int rmaId)
        {
            // The service delete runs first, so ItemDeleted is raised only if it returns without
            // throwing.
            _rmaService.Delete(rmaId);
            ItemDeleted?.Invoke(this, index);
        }

        public void PopulateData()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateDataSync();
                });
            }
            else
            {
                PopulateDataSync();
            }
        }

        private void PopulateDataSync()
        {
            // If a caller set FilterModel to null, a fresh empty filter is created and kept before
            // the query.
            Model = _rmaService.GetAll(FilterModel ?? (FilterModel = new RMAListFilterModel()));
            DataPopulated?.Invoke(this, null);
        }
    }
}
