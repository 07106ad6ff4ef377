/*
 * Holds one return while it is edited and moves it to and from the services. Each public method
 * runs its private Sync counterpart on a pool thread through Task.Run when Async is set, and
 * inline otherwise. The Sync method stores the service's result in a public field and then raises
 * the matching event, so handlers read that field. With Async the events fire on the pool thread.
 * SaveRMA sends whatever Client and SelectedProducts hold at the moment of the call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// An existing return. The bool event arguments pass the caller's updateDataChangedFlag
    /// through unchanged. Client is an empty header until PopulateClientData has loaded it.
    /// RMASaved carries the saved id, or -1 when the save failed.
    /// </summary>
    public class EditRMAViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private IRMAService _rmaService;
        /// <summary>
        /// Fixed at construction. The client and product loads and both checks at the end use it,
        /// so one instance serves only one return.
        /// </summary>
        private int _rmaId;
        public RMAClientModel Client;
        /// <summary>
        /// Starts empty and is never null: a null product list from the service is replaced by an
        /// empty one.
        /// </summary>
        public List<ProductListItemModel> SelectedProducts;
        /// <summary>
        /// Null until PopulateSalePriceTypes has run.
        /// </summary>
        public List<SalePriceTypeModel> SalePriceTypes;

        public event EventHandler<bool> DataPopulated;
        public event EventHandler<bool> ProductsPopulated;
        public event EventHandler<int> RMASaved;
        public event EventHandler<bool> SalePriceTypesPopulated;

        public EditRMAViewModel(IInvoiceService invoiceService, IRMAService rmaService, int rmaId)
        {
            _invoiceService = invoiceService;
            _rmaService = rmaService;
            _rmaId = rmaId;
            // RMAId is set from the start, so the header carries the id even before
            // PopulateClientData replaces it.
            Client = new RMAClientModel { RMAId = rmaId };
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
            // The loaded header replaces the placeholder object whole, so references taken to the
            // old Client no longer follow it.
            Client = _rmaService.GetRMAClient(_rmaId);
            DataPopulated?.Invoke(this, updateDataChangedFlag);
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
            SelectedProducts = _rmaService.GetRMAProducts(_rmaId) ?? new List<ProductListItemModel>();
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
            // The service's result is passed on as it is. Edits to Client and SelectedProducts
            // must be made before SaveRMA is called.
            RMASaved?.Invoke(this, _rmaService.SaveRMA(Client, SelectedProducts));
        }

        public bool DocumentNumberExists(string number)
        {
            // Passes this return's id together with the RMA operation code (2). Like IsServiceOp,
            // it runs synchronously whatever Async is.
            return _invoiceService.DocumentNumberExists(_rmaId, number, (int)InvoiceOperation.RMA);
        }

        public bool IsServiceOp()
        {
            return _invoiceService.IsServiceOp(_rmaId);
        }
    }
}
