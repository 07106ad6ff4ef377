/*
 * Drives the new-invoice screen. The constructor asks the invoice service for three things
 * synchronously: the price-type configuration, the disbalance setting and the next supply number.
 * The screen then fills Client and SelectedProducts before calling SaveInvoice. Loading price
 * types and saving work the same way: with Async set, the work runs in a Task.Run task and its
 * event fires on that pool thread, otherwise both happen on the caller's thread before the call
 * returns. The duplicate-number check and the stock check always run synchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvatec.Core.Models;

namespace Ixvatec.Core
{
    /// <summary>
    /// A new invoice: the header starts with the next supply number; InvoiceSaved carries the new
    /// id, or -1 when the save failed.
    /// </summary>
    public class AddInvoiceViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IProductService _productService;
        public InvoiceClientModel Client;
        public List<ProductListItemModel> SelectedProducts;
        public List<SalePriceTypeModel> SalePriceTypes;
        public bool AllowDisbalance;

        public event EventHandler ProductsPopulated;
        public event EventHandler<int> InvoiceSaved;
        public event EventHandler SalePriceTypesPopulated;

        public AddInvoiceViewModel(IInvoiceService invoiceService, IProductService productService)
        {
            _invoiceService = invoiceService;
            _productService = productService;
            // A missing configuration falls back to an empty model, so PriceTypeConfiguration is
            // never null after construction.
            PriceTypeConfiguration = invoiceService.GetPriceTypeConfiguration() ?? new PriceTypeConfigurationModel();
            AllowDisbalance = invoiceService.AllowDisbalance();
            // The header exists from the start, already holding the supply sequence's next number,
            // so the number can be shown before anything else is loaded.
            Client = new InvoiceClientModel { DocumentNumber = invoiceService.GenerateDocumentNumber((int)InvoiceOperation.Supply) };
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
            // SalePriceTypes stays null until this has run; each call replaces the list.
            SalePriceTypes = _invoiceService.GetSalePriceTypes();
            SalePriceTypesPopulated?.Invoke(this, null);
        }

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
            // Client and SelectedProducts are read when the worker runs, so in Async mode changes
            // made after SaveInvoice returns can still be saved.
            InvoiceSaved?.Invoke(this, _invoiceService.SaveInvoice(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes null as the document id, where the edit screen passes its own id, and checks
            // only among supply documents.
            return _invoiceService.DocumentNumberExists(null, number, (int)InvoiceOperation.Supply);
        }

        public QuantityAvailabilityCheckResultModel CheckAvailability()
        {
            // Passes 0 as the invoice id, where the edit screen passes its id, together with the
            // products as currently selected.
            return _productService.CheckQuantityAvailability(0, SelectedProducts);
        }

        /// <summary>
        /// Links the payment made right after saving to the invoice.
        /// </summary>
        public void UpdatePaymentId(int invoiceId, int paymentId)
        {
            _invoiceService.UpdatePaymentIdOnInvoice(invoiceId, paymentId);
        }
    }
}
