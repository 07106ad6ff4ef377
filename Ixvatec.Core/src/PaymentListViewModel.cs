/*
 * Loads the filtered payment list and deletes payments. Each public method runs its Sync
 * counterpart on a pool thread when Async is set and inline otherwise, and with Async the events
 * fire on that thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// The payment list for the filter. ItemDeleted carries the list position; the adapter drops
    /// that row itself.
    /// </summary>
    public class PaymentListViewModel : ViewModelBase
    {
        private IPaymentService _paymentService;
        /// <summary>
        /// Null until the first PopulateData finishes, then replaced whole on each load.
        /// </summary>
        public List<PaymentListItemModel> Model;
        /// <summary>
        /// The caller changes it before PopulateData, and the next load reads it as it then stands.
        /// </summary>
        public PaymentListFilterModel FilterModel;

        public event EventHandler DataPopulated;
        public event EventHandler<int> ItemDeleted;

        public PaymentListViewModel(IPaymentService paymentService)
        {
            _paymentService = paymentService;
            FilterModel = new PaymentListFilterModel();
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
            Model = _paymentService.GetAll(FilterModel);
            DataPopulated?.Invoke(this, null);
        }

        public void DeleteItem(int index, int paymentId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, paymentId);
                });
            }
            else
            {
                DeleteItemSync(index, paymentId);
            }
        }

        private void DeleteItemSync(int index, int paymentId)
        {
            // The row is deleted first, so ItemDeleted is raised only if Delete returns without
            // throwing.
            _paymentService.Delete(paymentId);
            ItemDeleted?.Invoke(this, index);
        }
    }
}
