/*
 * Loads and deletes orders for an order list screen through IOrderService and reports each outcome
 * by event rather than by return value. When the inherited Async flag is set, the work runs on a
 * Task.Run thread and the events are raised on that thread. Otherwise the work runs, and the
 * events are raised, on the caller's thread. PopulateData replaces Model with the orders that
 * match FilterModel, then raises DataPopulated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    public class OrderListViewModel:ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IOrderService _orderService;
        public List<OrderListItemModel> Model;
        public OrderListFilterModel FilterModel;

        public event EventHandler DataPopulated;
        public event EventHandler<int> ItemDeleted;
        public OrderListViewModel(IInvoiceService invoiceService , IOrderService orderService)
        {
            _invoiceService = invoiceService;
            _orderService = orderService;
            FilterModel = new OrderListFilterModel();
        }

        public void DeleteItem(int index,int orderId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, orderId);
                });
            }
            else
            {
                DeleteItemSync(index, orderId);
            }
        }

        private void DeleteItemSync(int index, int orderId)
        {
            _orderService.Delete(orderId);
            // The caller's index is passed back unchanged and is not checked against Model.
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
            // A FilterModel set to null from outside is replaced by an empty filter, which GetAll
            // treats as no filtering at all.
            if (FilterModel == null)
            {
                FilterModel = new OrderListFilterModel();
            }

            Model = _orderService.GetAll(FilterModel);
            DataPopulated?.Invoke(this, null);
        }
    }
}
