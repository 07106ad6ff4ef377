/*
 * Drives the new-order screen with the same shape as the invoice screen, but without the
 * price-type configuration, the disbalance flag or a stock check. The constructor fetches the next
 * order number. PopulateSalePriceTypes and SaveOrder each run inline or in a Task.Run task,
 * depending on Async, and report through their events. Orders are saved by the order service.
 * Numbering, price types and the duplicate check go through the invoice service under the Orders
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// A new order: the header starts with the next order number; OrderSaved carries the new id,
    /// or -1 when the save failed.
    /// </summary>
    public class AddOrderViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IOrderService _orderService;
        public OrderClientModel Client;
        public List<ProductListItemModel> SelectedProducts;
        public List<SalePriceTypeModel> SalePriceTypes;

        public event EventHandler ProductsPopulated;
        public event EventHandler<int> OrderSaved;
        public event EventHandler SalePriceTypesPopulated;

        public AddOrderViewModel(IInvoiceService invoiceService, IOrderService orderService)
        {
            _invoiceService = invoiceService;
            _orderService = orderService;
            // Asks for the Orders operation's next number rather than the supply number used by
            // invoices.
            Client = new OrderClientModel { DocumentNumber = invoiceService.GenerateDocumentNumber((int)InvoiceOperation.Orders) };
            SelectedProducts = new List<ProductListItemModel>();
        }

        public void PopulateSalePriceTypes()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateSalePriceTypesSync();
                });
            }
            else
            {
                PopulateSalePriceTypesSync();
            }
        }

        private void PopulateSalePriceTypesSync()
        {
            // SalePriceTypes is null until this runs; the event is raised with null arguments.
            SalePriceTypes = _invoiceService.GetSalePriceTypes();
            SalePriceTypesPopulated?.Invoke(this, null);
        }

        public void SaveOrder()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    SaveOrderSync();
                });
            }
            else
            {
                SaveOrderSync();
            }
        }

        private void SaveOrderSync()
        {
            // Reads Client and SelectedProducts when the worker runs, not when SaveOrder was
            // called.
            OrderSaved?.Invoke(this, _orderService.SaveOrder(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes null as the document id, where the order edit screen passes its order id.
            return _invoiceService.DocumentNumberExists(null, number, (int)InvoiceOperation.Orders);
        }
    }
}
