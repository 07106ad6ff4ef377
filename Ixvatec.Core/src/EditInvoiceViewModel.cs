/*
 * Drives the invoice edit screen. The constructor reads the price-type configuration and the
 * disbalance flag synchronously. The header, the products and the price types are then loaded by
 * three separate calls, each run inline or in its own Task.Run task depending on Async, so in
 * async mode their events can arrive in any order. Each loader passes its bool straight to its
 * event. Saving, the duplicate-number check and the stock check all pass this invoice's id to the
 * services.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvatec.Core.Models;

namespace Ixvatec.Core
{
    /// <summary>
    /// An existing invoice. The bool event arguments pass the caller's updateDataChangedFlag
    /// through unchanged; InvoiceSaved carries the invoice id, or -1 when the save failed. Client
    /// is null until PopulateClientData has loaded it.
    /// </summary>
    public class EditInvoiceViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IProductService _productService;
        private int _invoiceId;
        public InvoiceClientModel Client;
        public List<ProductListItemModel> SelectedProducts;
        public List<SalePriceTypeModel> SalePriceTypes;
        public bool AllowDisbalance;

        public event EventHandler<bool> ClientDataPopulated;
        public event EventHandler<bool> ProductsPopulated;
        public event EventHandler<int> InvoiceSaved;
        public event EventHandler<bool> SalePriceTypesPopulated;

        public EditInvoiceViewModel(IInvoiceService invoiceService, IProductService productService, int invoiceId)
        {
            _invoiceService = invoiceService;
            _productService = productService;
            _invoiceId = invoiceId;
            // Falls back to an empty configuration, so PriceTypeConfiguration is never null after
            // construction.
            PriceTypeConfiguration = invoiceService.GetPriceTypeConfiguration() ?? new PriceTypeConfigurationModel();
            AllowDisbalance = invoiceService.AllowDisbalance();
            // Starts as an empty list, so the screen can bind to it before PopulateProducts has
            // run.
            SelectedProducts = new List<ProductListItemModel>();
        }

        public void PopulateClientData(bool updateDataChangedFlag)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateClientDataSync(updateDataChangedFlag);
                });
            }
            else
            {
                PopulateClientDataSync(updateDataChangedFlag);
            }
        }

        private void PopulateClientDataSync(bool updateDataChangedFlag)
        {
            // Replaces Client with the service's object, which SaveInvoice later sends back as the
            // invoice's header.
            Client = _invoiceService.GetInvoiceClient(_invoiceId);
            ClientDataPopulated?.Invoke(this, updateDataChangedFlag);
        }

        public void PopulateProducts(bool updateDataChangedFlag)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateProductsSync(updateDataChangedFlag);
                });
            }
            else
            {
                PopulateProductsSync(updateDataChangedFlag);
            }
        }

        private void PopulateProductsSync(bool updateDataChangedFlag)
        {
            // A null product list from the service becomes an empty one, so SelectedProducts stays
            // non-null after every load.
            SelectedProducts = _invoiceService.GetInvoiceProducts(_invoiceId) ?? new List<ProductListItemModel>();
            ProductsPopulated?.Invoke(this, updateDataChangedFlag);
        }

        public void PopulateSalePriceTypes(bool updateDataChangedFlag)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateSalePriceTypesSync(updateDataChangedFlag);
                });
            }
            else
            {
                PopulateSalePriceTypesSync(updateDataChangedFlag);
            }
        }

        private void PopulateSalePriceTypesSync(bool updateDataChangedFlag)
        {
            SalePriceTypes = _invoiceService.GetSalePriceTypes();
            SalePriceTypesPopulated?.Invoke(this, updateDataChangedFlag);
        }

        /// <summary>
        /// Client.InvoiceOperationId holds the invoice id, so the service replaces the invoice.
        /// </summary>
        public void SaveInvoice()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    SaveInvoiceSync();
                });
            }
            else
            {
                SaveInvoiceSync();
            }
        }

        private void SaveInvoiceSync()
        {
            // Relies on PopulateClientData having loaded Client first; if it is still null, null
            // is what reaches the service.
            InvoiceSaved?.Invoke(this, _invoiceService.SaveInvoice(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes this invoice's id, where the add screen passes null, and checks within supply
            // documents.
            return _invoiceService.DocumentNumberExists(_invoiceId, number, (int)InvoiceOperation.Supply);
        }

        public QuantityAvailabilityCheckResultModel CheckAvailability()
        {
            // Passes the invoice id, where the add screen passes 0, together with the products as
            // currently edited.
            return _productService.CheckQuantityAvailability(_invoiceId, SelectedProducts);
        }

        public bool IsServiceOp()
        {
            // Asks the service by id on every call; nothing here keeps the answer.
            return _invoiceService.IsServiceOp(_invoiceId);
        }
    }
}
