/*
 * Loads and deletes invoices through the injected service and reports results through events
 * rather than return values. PopulateData fills Model using FilterModel, then raises
 * DataPopulated. When the inherited Async flag is set, both operations run on a thread-pool task
 * and return at once, so their events are raised off the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    public class InvoiceListViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;

        public List<InvoiceListItemModel> Model;
        public InvoiceListFilterModel FilterModel;

        public event EventHandler DataPopulated;
        public event EventHandler<int> ItemDeleted;

        public InvoiceListViewModel(IInvoiceService invoiceService)
        {
            _invoiceService = invoiceService;

            FilterModel = new InvoiceListFilterModel();
        }

        /// <summary>
        /// Only the stored invoice is deleted and Model is left unchanged, so an ItemDeleted
        /// handler must remove the row at the passed index itself.
        /// </summary>
        public void DeleteItem(int index, int invoiceId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, invoiceId);
                });
                return;
            }

            DeleteItemSync(index, invoiceId);
        }

        private void DeleteItemSync(int index, int invoiceId)
        {
            _invoiceService.Delete(invoiceId);

            if (ItemDeleted != null)
            {
                ItemDeleted(this, index);
            }
        }

        public void PopulateData()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateDataSync();
                });
                return;
            }
            
            PopulateDataSync();
        }

        private void PopulateDataSync()
        {
            if (FilterModel == null)
            {
                // FilterModel is a public field that callers may null out, so a default filter is
                // recreated here to ensure GetAll never receives null.
                FilterModel = new InvoiceListFilterModel();
            }

            Model = _invoiceService.GetAll(FilterModel);

            if (DataPopulated != null)
            {
                DataPopulated(this, null);
            }
        }
    }
}
