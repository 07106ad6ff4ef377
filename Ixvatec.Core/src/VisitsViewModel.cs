/*
 * Keeps the visit list for a screen and passes adds and deletes to IClientService. It raises
 * DataPopulated, ItemAdded or ItemDeleted after the matching service call returns. Only
 * PopulateData replaces Model. AddItem and DeleteItem leave Model alone and hand the view the
 * visit or row index to apply itself. With Async set, each operation runs on a thread-pool task
 * and raises its event from that thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// The visits list. The adapter shares Model and adds and removes rows itself.
    /// </summary>
    public class VisitsViewModel : ViewModelBase
    {
        private IClientService _clientService;
        public List<ClientVisitModel> Model;

        public event EventHandler DataPopulated;
        public event EventHandler<ClientVisitModel> ItemAdded;
        public event EventHandler<int> ItemDeleted;

        public VisitsViewModel(IClientService clientService)
        {
            _clientService = clientService;
        }

        /// <summary>How far from the client, in meters, a visit still counts as valid.</summary>
        public double ValidRadiusMeters => _clientService.GetValidRadius() ?? 50;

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
            Model = _clientService.GetVisits();
            DataPopulated?.Invoke(this, EventArgs.Empty);
        }

        public void AddItem(ClientVisitModel visit)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    AddItemSync(visit);
                });
            }
            else
            {
                AddItemSync(visit);
            }
        }

        private void AddItemSync(ClientVisitModel visit)
        {
            _clientService.AddVisit(visit);
            // ItemAdded carries the same instance that was passed in. If AddVisit throws, the
            // event is skipped.
            ItemAdded?.Invoke(this, visit);
        }

        public void DeleteItem(int index, int visitId)
        {
            if (Async)
            {
                Task.Run(() =>
                {
                    DeleteItemSync(index, visitId);
                });
            }
            else
            {
                DeleteItemSync(index, visitId);
            }
        }

        private void DeleteItemSync(int index, int visitId)
        {
            _clientService.DeleteVisit(visitId);
            // The index is the caller's row position, passed through unchanged. Only visitId
            // decides what the service deletes.
            ItemDeleted?.Invoke(this, index);
        }
    }
}
