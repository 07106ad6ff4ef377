/*
 * Backs the client list screen. PopulateClients runs the service query with the current
 * FilterModel, replaces Clients and raises DataPopulated. DeleteItem deletes by id and raises
 * ItemDeleted with the row's position. Both run in a Task.Run task when Async is set, so their
 * events then fire off the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// The client list with its filter. The adapter shares Clients and removes deleted rows itself.
    /// </summary>
    public class ClientListViewModel : ViewModelBase
    {
        private IClientService _clientService;
        public List<ClientListItemModel> Clients;
        public ClientListFilterModel FilterModel;

        public event EventHandler DataPopulated;
        public event EventHandler<int> ItemDeleted;

        public ClientListViewModel(IClientService clientService)
        {
            _clientService = clientService;
            // The filter exists from construction, so the screen can set its fields before the
            // first PopulateClients.
            FilterModel = new ClientListFilterModel();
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
            // FilterModel is read when the worker runs, and Clients is null until the first load
            // completes.
            Clients = _clientService.GetAll(FilterModel);
            DataPopulated?.Invoke(this, EventArgs.Empty);
        }

        public void DeleteItem(int index, int clientId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, clientId);
                });
            }
            else
            {
                DeleteItemSync(index, clientId);
            }
        }

        private void DeleteItemSync(int index, int clientId)
        {
            _clientService.Delete(clientId);
            // Only the index travels in the event; Clients itself is left untouched. The event is
            // raised only after Delete returns, so a delete that throws raises nothing.
            ItemDeleted?.Invoke(this, index);
        }

        public bool ClientIsAddedByDistributor(int clientId)
        {
            return _clientService.ClientWasAddedByDistributor(clientId);
        }
    }
}
