/*
 * Loads the quantity-on-hand list for a screen by passing the current filter to the product
 * service and storing the rows in Model. When the inherited Async flag is set, the load runs on a
 * thread-pool task. DataPopulated fires after Model is set, on whichever thread ran the load.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    public class QuantityOnHandListViewModel : ViewModelBase
    {
        private IProductService _productService;
        public List<QuantityOnHandModel> Model { get; set; }
        public QuantityOnHandFilterModel FilterModel { get; set; }

        public event EventHandler DataPopulated;

        public QuantityOnHandListViewModel(IProductService productService)
        {
            _productService = productService;
            FilterModel = new QuantityOnHandFilterModel();
        }

        public void PopulateData()
        {
            if (Async)
            {
                // The call returns at once, so Model still holds the old rows until DataPopulated
                // fires, and handlers then run off the calling thread.
                Task.Run(() => { PopulateDataSync(); });
            }
            else
            {
                PopulateDataSync();
            }
        }

        private void PopulateDataSync()
        {
            // A filter set to null is replaced with an empty one before querying.
            if (FilterModel == null)
            {
                FilterModel = new QuantityOnHandFilterModel();
            }
            Model = _productService.GetAll(FilterModel);

            if (DataPopulated != null)
            {
                // Raised with null event args.
                DataPopulated(this, null);
            }
        }
    }
}
