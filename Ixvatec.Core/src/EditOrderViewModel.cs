/*
 * Drives the order edit screen. The header, the products and the sale price types each load by
 * their own call, inline or in a Task.Run task depending on Async. SaveOrder hands Client and
 * SelectedProducts to the order service. Unlike the invoice edit screen, the loaders take no flag
 * and their events carry no argument. Price types and the duplicate check go through the invoice
 * service under the Orders operation, while loading and saving go through the order service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// An existing order. Client is an empty header until PopulateClientData has loaded it;
    /// OrderSaved carries the order id, or -1 when the save failed.
    /// </summary>
    public class EditOrderViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IOrderService _orderService;
        private int _orderId;
        public OrderClientModel Client;
        public List<ProductListItemModel> SelectedProducts;
        public List<SalePriceTypeModel> SalePriceTypes;

        public event EventHandler DataPopulated;
        public event EventHandler ProductsPopulated;
        public event EventHandler<int> OrderSaved;
        public event EventHandler SalePriceTypesPopulated;

        public EditOrderViewModel(IInvoiceService invoiceService, IOrderService orderService, int orderId)
        {
            _invoiceService = invoiceService;
            _orderService = orderService;
            _orderId = orderId;
            // Until the header loads, Client carries only the order id. PopulateClientData then
            // replaces the whole object with the service's, so any field set on this placeholder
            // is lost.
            Client = new OrderClientModel { OrderId = orderId };
            SelectedProducts = new List<ProductListItemModel>();
        }

        public void PopulateClientData()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateClientDataSync();
                });
            }
            else
            {
                PopulateClientDataSync();
            }
        }

        private void PopulateClientDataSync()
        {
            Client = _orderService.GetOrderClient(_orderId);
            // Raised with null arguments, as are ProductsPopulated and SalePriceTypesPopulated.
            DataPopulated?.Invoke(this, null);
        }

        public void PopulateProducts()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateProductsSync();
                });
            }
            else
            {
                PopulateProductsSync();
            }
        }

        private void PopulateProductsSync()
        {
            // A null result from the service becomes an empty list, so SelectedProducts is never
            // null after a load.
            SelectedProducts = _orderService.GetOrderProducts(_orderId) ?? new List<ProductListItemModel>();
            ProductsPopulated?.Invoke(this, null);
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
            // Reads Client and SelectedProducts when the worker runs, so whichever header is in
            // place at that moment, the placeholder or the loaded one, is the one saved.
            OrderSaved?.Invoke(this, _orderService.SaveOrder(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes this order's id, where the add screen passes null, and checks within the
            // Orders operation.
            return _invoiceService.DocumentNumberExists(_orderId, number, (int)InvoiceOperation.Orders);
        }
    }
}
