/*
 * Loads the products a document can pick from, adds the edited invoice's own quantities back onto
 * their stock, and lays the caller's chosen lines over them. SelectedProducts then turns the
 * chosen products back into strings with that added stock taken off again. Both steps use the same
 * _ownQuantities map, so they stay consistent. Products is null until PopulateProducts has
 * finished, which DataPopulated signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixvatec.Core
{
    /// <summary>
    /// The products a document can take, with the document's chosen lines (in their string form)
    /// laid over them. For an invoice being edited the stock counts the invoice's own quantities
    /// back, as the save-time check does; the lines handed back carry the stored stock again.
    /// </summary>
    public class ProductSelectorViewModel : ViewModelBase
    {
        private IInvoiceService _invoiceService;
        private int _invoiceId;
        private bool _checkQuantity;
        private int? _priceTypeId;
        /// <summary>
        /// Maps product id to the quantity, in default units, already on the edited invoice. It
        /// stays empty for an invoice id of 0 or less, so both adjustments then add and subtract
        /// nothing.
        /// </summary>
        private Dictionary<int, decimal> _ownQuantities = new Dictionary<int, decimal>();
        public ProductSelectorFilterModel FilterModel = new ProductSelectorFilterModel();
        public List<ProductListItemModel> Products;

        public event EventHandler DataPopulated;

        public ProductSelectorViewModel(IInvoiceService invoiceService, int invoiceId, bool checkQuantity, int? priceTypeId)
        {
            _invoiceService = invoiceService;
            _invoiceId = invoiceId;
            _checkQuantity = checkQuantity;
            _priceTypeId = priceTypeId;
        }

        public void PopulateProducts(IList<string> selectedProducts)
        {
            if (Async)
            {
                // The work runs on a thread-pool task, so DataPopulated is raised off the calling
                // thread.
                Task.Run(() =>
                {
                    PopulateProductsSync(selectedProducts);
                });
            }
            else
            {
                PopulateProductsSync(selectedProducts);
            }
        }

        private void PopulateProductsSync(IList<string> selectedProducts)
        {
            var products = _invoiceService.GetProducts(FilterModel, _invoiceId, _checkQuantity, _priceTypeId);
            if (_invoiceId > 0)
            {
                // Each line is converted to default units before summing, and a measure of 0
                // counts as 1. For example, lines of 2 boxes of 12 and 5 pieces of one product
                // give 2*12+5 = 29.
                _ownQuantities = (_invoiceService.GetInvoiceProducts(_invoiceId) ?? new List<ProductListItemModel>())
                    .GroupBy(x => x.ProductId).ToDictionary(g => g.Key, g => g.Sum(x => x.SelectedQuantity * (x.SelectedStockUnitMeasure > 0 ? x.SelectedStockUnitMeasure : 1)));
            }
            foreach (var product in products)
            {
                // Continuing that example, a stored stock of 10 shows as 39.
                product.Quantity += _ownQuantities.TryGetValue(product.ProductId, out var own) ? own : 0;
            }
            // A line whose product is not in the loaded list is dropped. If a product appears
            // twice, the later line wins.
            foreach (var line in (selectedProducts ?? new List<string>()).Select(ProductListItemModel.FromString))
            {
                var product = products.FirstOrDefault(x => x.ProductId == line.ProductId);
                if (product != null)
                {
                    product.SelectedQuantity = line.SelectedQuantity;
                    product.SelectedUnitsID = line.SelectedUnitsID;
                    product.SelectedUnitsName = line.SelectedUnitsName;
                    product.SelectedStockUnitMeasure = line.SelectedStockUnitMeasure;
                    product.ItemPrice = line.ItemPrice;
                    product.ItemPriceWithoutClientDiscount = line.ItemPriceWithoutClientDiscount;
                    product.TotalPrice = line.TotalPrice;
                    // The line's price type becomes the priority type as well.
                    product.SalesPriceTypeId = product.PrioritySalesPriceTypeId = line.SalesPriceTypeId;
                }
            }
            Products = products;
            DataPopulated?.Invoke(this, null);
        }

        /// <summary>
        /// The chosen products in their string form.
        /// </summary>
        public List<string> SelectedProducts()
        {
            // Quantity drops by the own amount only while the string is built and is then
            // restored. The list keeps showing 39 while the string carries 10.
            return Products.Where(x => x.SelectedQuantity > 0).Select(x =>
            {
                var stock = x.Quantity;
                x.Quantity -= _ownQuantities.TryGetValue(x.ProductId, out var own) ? own : 0;
                var value = x.ToString();
                x.Quantity = stock;
                return value;
            }).ToList();
        }
    }
}
