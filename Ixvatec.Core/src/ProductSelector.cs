/*
 * Filter criteria for the client and product pickers. The two classes have the same fields, and
 * OrderService.GetProducts uses only Code and Name of the product filter, each passed through
 * ToQueryParam.
 */
namespace Ixvatec.Core
{
    public class ClientSelectorFilterModel
    {
        public string Code { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string SortBy { get; set; }
    }


    public class ProductSelectorFilterModel
    {
        public string Code { get; set; }
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string SortBy { get; set; }
    }
}
