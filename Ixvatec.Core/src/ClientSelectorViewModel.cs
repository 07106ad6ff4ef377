using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    /// <summary>
    /// The clients a document or a visit can be made for, with the selector's filter.
    /// </summary>
    public class ClientSelectorViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        public List<ClientSelectorItemModel> Clients;
        public ClientSelectorFilterModel FilterModel;

        public event EventHandler DataPopulated;

        public ClientSelectorViewModel(IInvoiceService invoiceService)
        {
            _invoiceService = invoiceService;
            FilterModel = new ClientSelectorFilterModel();
        }

        public void PopulateClients()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    PopulateClientsSync();
                });
            }
            else
            {
                PopulateClientsSync();
            }
        }

        private void PopulateClientsSync()
        {
            Clients = _invoiceService.GetClients(FilterModel);
            DataPopulated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The client's own sale price type (GetClients does not list it), null when it has none.
        /// </summary>
        public string SalePriceTypeId(int clientId)
        {
            return Injection.Database.Find<OMPClient>(clientId)?.SAP_SalePriceTypesID?.ToString();
        }
    }
}
