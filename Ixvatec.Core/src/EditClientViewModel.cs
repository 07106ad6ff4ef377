/*
 * Edits a client the distributor added. PopulateData loads the record by the id given at
 * construction, Save writes Client back through the service, and RSCheck looks up the taxpayer
 * name through AddClientViewModel's shared lookup. Client is null until PopulateData has run, so
 * Save and RSCheck rely on that load having finished. Each of the three runs inline or in a
 * Task.Run task, depending on Async.
 */
using System;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// One client the distributor added: loading, the duplicate-number check, saving and the name
    /// lookup at the waybill service.
    /// </summary>
    public class EditClientViewModel : ViewModelBase
    {
        private IClientService _clientService;
        private int _clientId;
        public EditClientModel Client { get; set; }
        public string Error { get; set; }
        public string IDMatchingClientName { get; set; }

        public event EventHandler DataPopulated;
        public event EventHandler DataSaved;
        public event EventHandler<string> RSChecked;

        public EditClientViewModel(IClientService clientService, int clientId)
        {
            _clientService = clientService;
            _clientId = clientId;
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
            Client = _clientService.Get(_clientId);
            DataPopulated?.Invoke(this, EventArgs.Empty);
        }

        public bool IdentificationNumberExists(string number)
        {
            // Unlike the add screen, this passes the client's own id along with the number. Any
            // non-null name returned counts as a match and is kept in IDMatchingClientName for the
            // message.
            IDMatchingClientName = _clientService.IdentificationNumberExists(number, _clientId);
            return IDMatchingClientName != null;
        }

        public void Save()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    SaveSync();
                });
            }
            else
            {
                SaveSync();
            }
        }

        private void SaveSync()
        {
            _clientService.Update(Client);
            // DataSaved fires only after Update returns, and carries no id because the client
            // already has one.
            DataSaved?.Invoke(this, EventArgs.Empty);
        }

        public void RSCheck()
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    RSCheckSync();
                });
            }
            else
            {
                RSCheckSync();
            }
        }

        private void RSCheckSync()
        {
            var name = AddClientViewModel.NameFromTin(Client.IdentificationNumber, out var error);
            // Error is set, possibly to null, before RSChecked fires, so a handler that sees a
            // null name can check Error to tell a failed call from one that returned no name.
            Error = error;
            RSChecked?.Invoke(this, name);
        }
    }
}
