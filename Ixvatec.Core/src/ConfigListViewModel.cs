/*
 * With Async set, PopulateData runs the query in a Task.Run task and DataPopulated fires on that
 * pool thread; otherwise both happen before PopulateData returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// Loads every setting for the Settings screen and raises DataPopulated once Model is set.
    /// </summary>
    public class ConfigListViewModel : ViewModelBase
    {
        private IConfigService _configService;

        /// <summary>
        /// Null until the first PopulateData completes; each call replaces the whole list.
        /// </summary>
        public List<ConfigModel> Model { get; set; }

        public event EventHandler DataPopulated;

        public ConfigListViewModel(IConfigService configService)
        {
            _configService = configService;
        }

        public void PopulateData()
        {
            if (Async)
            {
                Task.Run(() => { PopulateDataSync(); });
            }
            else
            {
                PopulateDataSync();
            }
        }

        private void PopulateDataSync()
        {
            Model = _configService.GetAll();

            DataPopulated?.Invoke(this, null);
        }
    }
}
