/*
 * Drives the new-return screen. The constructor fetches the next number for the RMA operation, the
 * screen fills Client and SelectedProducts, and SaveRMA hands both to the return service. Price
 * types, the duplicate-number check and the payment link all go through the invoice service, so a
 * return is numbered and linked like an invoice but under its own operation code. Each loader or
 * save runs inline or in a Task.Run task, depending on Async, and then raises its event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// A new return: the header starts with the next return number; RMASaved carries the new id,
    /// or -1 when the save failed.
    /// </summary>
    public class AddRMAViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IRMAService _rmaService;
        public RMAClientModel Client;
        public List<ProductListItemModel> SelectedProducts;
        public List<SalePriceTypeModel> SalePriceTypes;

        public event EventHandler ProductsPopulated;
        public event EventHandler<int> RMASaved;
        public event EventHandler SalePriceTypesPopulated;

        public AddRMAViewModel(IInvoiceService invoiceService, IRMAService rmaService)
        {
            _invoiceService = invoiceService;
            _rmaService = rmaService;
            // Numbering uses the RMA operation code, so the number comes from the returns
            // sequence, not the supply one.
            Client = new RMAClientModel { DocumentNumber = invoiceService.GenerateDocumentNumber((int)InvoiceOperation.RMA) };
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
            SalePriceTypes = _invoiceService.GetSalePriceTypes();
            SalePriceTypesPopulated?.Invoke(this, null);
        }

        public void SaveRMA()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    SaveRMASync();
                });
            }
            else
            {
                SaveRMASync();
            }
        }

        private void SaveRMASync()
        {
            // The id raised here is the one UpdatePaymentId expects as rmaId once a payment has
            // been taken.
            RMASaved?.Invoke(this, _rmaService.SaveRMA(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes null as the document id, because the return has no row yet.
            return _invoiceService.DocumentNumberExists(null, number, (int)InvoiceOperation.RMA);
        }

        /// <summary>
        /// Links the payment made right after saving to the return's PPC_Operation row.
        /// </summary>
        public void UpdatePaymentId(int rmaId, int paymentId)
        {
            // Goes through the invoice service's method because the return is stored as an
            // operation row, just as an invoice is.
            _invoiceService.UpdatePaymentIdOnInvoice(rmaId, paymentId);
        }
    }
}
