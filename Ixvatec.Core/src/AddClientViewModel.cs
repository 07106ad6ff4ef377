using System;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// A new client: the duplicate-number check, saving, and the name lookup at the revenue
    /// service's waybill service.
    /// </summary>
    public class AddClientViewModel : ViewModelBase
    {
        private IClientService _clientService;
        public AddClientModel Client { get; set; }
        public string Error { get; set; }
        public string IDMatchingClientName { get; set; }

        /// <summary>Raised with the new client's id.</summary>
        public event EventHandler<int> DataSaved;
        /// <summary>Raised with the name found at the service; empty or null when none.</summary>
        public event EventHandler<string> RSChecked;

        public AddClientViewModel(IClientService clientService)
        {
            _clientService = clientService;
            Client = new AddClientModel();
        }

        public bool IdentificationNumberExists(string number)
        {
            IDMatchingClientName = _clientService.IdentificationNumberExists(number);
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
            DataSaved?.Invoke(this, _clientService.Add(Client));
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
            var name = NameFromTin(Client.IdentificationNumber, out var error);
            Error = error;
            RSChecked?.Invoke(this, name);
        }

        /// <summary>
        /// The taxpayer's name for the identification number, as the waybill service's user of the
        /// settings asks for it; null with the error's text when the call fails.
        /// </summary>
        internal static string NameFromTin(string tin, out string error)
        {
            error = null;
            try
            {
                var config = ConfigAdapter.GetConfigAdapter().Config;
                return RS.GetWaybillService().get_name_from_tin(config["WaybillServiceUser"], config["WaybillServicePassword"], tin);
            }
            catch (Exception e)
            {
                error = "შეცდომა სერვისთან დაკავშირებისას: " + e.Message;
                return null;
            }
        }

        public bool RSUserOrPassIsEmpty()
        {
            var config = ConfigAdapter.GetConfigAdapter().Config;
            return ((string)config["WaybillServiceUser"]).IsNull() || ((string)config["WaybillServicePassword"]).IsNull();
        }

        // The waybill screen's checks of the same settings.
        public bool RSAddressIsCorrect() => new WaybillViewModel(null, 0, null).RSAddressIsCorrect();

        public bool RSUserIsCorrect() => new WaybillViewModel(null, 0, null).RSUserIsCorrect();
    }
}
