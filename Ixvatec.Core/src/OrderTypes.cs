/*
 * Plain data holders for orders. OrderClientModel carries an order's header between GetOrderClient
 * and SaveOrder, OrderListItemModel is one row built by OrderService.GetAll, and
 * OrderListFilterModel narrows that list. In SaveOrder, an OrderId that is null or not above 0
 * means a new order. A null filter field turns that filter off, and the date bounds compare only
 * the date part, inclusively.
 */
using System;

namespace Ixvatec.Core
{
    public class OrderClientModel
    {
        public string DocumentNumber { get; set; }
        public double DiscountPercent { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientShortName { get; set; }
        public string ClientLegalAddress { get; set; }
        public string ClientRealAddress { get; set; }
        public string IdentificationNumber { get; set; }
        public DateTime Date { get; set; }
        public DateTime DeliveryDate { get; set; }
        public int? SalesPriceTypeId { get; set; }
        public string SalesPriceTypeName { get; set; }
        public string Comment { get; set; }
        public string WaybillId { get; set; }
        public int? OrderId { get; set; }

    }

    public class OrderListItemModel
    {

        public int OrderId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? CreateDate { get; set; }
        public int ItemCount { get; set; }
        public double SumAmount { get; set; }
        public string ContractorName { get; set; }
        
    }

    public class OrderListFilterModel
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Client { get; set; }
    }
}
