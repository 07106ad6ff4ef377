/*
 * Declares the data-service contracts that the view models receive through their constructors.
 * These contracts are the boundary between screen logic and storage. Among the view models here,
 * ProductSelectorViewModel uses GetProducts and GetInvoiceProducts, and RMAListViewModel uses
 * IRMAService's Delete and GetAll. VisitsViewModel uses GetVisits, AddVisit, DeleteVisit and
 * GetValidRadius.
 */
using System.Collections.Generic;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core
{
    public interface IInvoiceService
    {
        void Delete(int invoiceId);
        List<InvoiceListItemModel> GetAll(InvoiceListFilterModel filter);
        void UpdatePaymentIdOnInvoice(int invoiceId, int paymentId);
        /// <summary>
        /// ProductSelectorViewModel passes its invoice id and its checkQuantity flag as
        /// quantityMoreThanZero. When omitted, the arguments default to id 0, true and no price
        /// type.
        /// </summary>
        List<ProductListItemModel> GetProducts(ProductSelectorFilterModel filter, int invoiceId = 0, bool quantityMoreThanZero = true, int? priceTypeId = null);
        bool ProductHasPriceType(int productId, string priceTypeName);
        bool AllowDisbalance();
        int SaveInvoice(InvoiceClientModel client, List<ProductListItemModel> products);
        bool IsServiceOp(int invoiceId);
        List<ClientSelectorItemModel> GetClients(ClientSelectorFilterModel filter);
        List<SalePriceTypeModel> GetSalePriceTypes(int? priceTypeId = null);
        /// <summary>
        /// Called without an argument, this gives a number for the Supply operation type.
        /// </summary>
        string GenerateDocumentNumber(int operationType = (int)InvoiceOperation.Supply);
        bool DocumentNumberExists(int? ppc_operationId, string number, int operationType);
        InvoiceClientModel GetInvoiceClient(int invoiceOperationId);
        /// <summary>
        /// ProductSelectorViewModel treats a null result as no lines. For each ProductId it sums
        /// SelectedQuantity times SelectedStockUnitMeasure.
        /// </summary>
        List<ProductListItemModel> GetInvoiceProducts(int invoiceId);
        Invoice GetInvoiceTemplate(int ppc_operationId);
        WaybillModel GetWaybillModelTemplate(int invoiceId);
        void UpdateWaybillRSStatus(int invoiceId, int waybillStatusId, string waybillNumber = "");
        string GetTextForWaybillStatusId(int waybillStatusId);
        void SaveWaybillDetails(WaybillModel model, int invoiceId);
        void SaveLastWaybillDetails(int ppc_operationId);
        void SaveLastInvoiceDetails(int ppc_operationId);
        PriceTypeConfigurationModel GetPriceTypeConfiguration();
    }

    public interface IOrderService
    {
        void Delete(int orderId);
        List<OrderListItemModel> GetAll(OrderListFilterModel filter);
        int SaveOrder(OrderClientModel client, List<ProductListItemModel> products);
        OrderClientModel GetOrderClient(int orderId);
        List<ProductListItemModel> GetOrderProducts(int orderId);
    }

    public interface IRMAService
    {
        /// <summary>
        /// RMAListViewModel raises ItemDeleted only after this call returns.
        /// </summary>
        void Delete(int rmaId);
        /// <summary>
        /// Callers in RMAListViewModel always pass a non-null filter, since it creates an empty one
        /// when needed.
        /// </summary>
        List<RMAListItemModel> GetAll(RMAListFilterModel filter);
        int SaveRMA(RMAClientModel client, List<ProductListItemModel> products);
        RMAClientModel GetRMAClient(int rmaId);
        List<ProductListItemModel> GetRMAProducts(int rmaId);
    }

    public interface IProductService
    {
        QuantityAvailabilityCheckResultModel CheckQuantityAvailability(int ppcOperationId, List<ProductListItemModel> products);
        List<SalesPriceTypeWithProductModel> GetSalesPriceTypesByProduct(int productId);
        SalesPriceTypeWithProductModel GetSalesPriceByTypeAndProduct(int productId, int salesPriceTypeId);
        List<QuantityOnHandModel> GetAll(QuantityOnHandFilterModel filter);
        ProductListItemPriceDetailModel GetPriceDetails(ProductListItemModel productModel);
    }

    public interface IClientService
    {
        void Delete(int clientId);
        List<ClientListItemModel> GetAll(ClientListFilterModel filter);
        bool ClientWasAddedByDistributor(int clientId);
        void Update(EditClientModel model);
        EditClientModel Get(int clientId);
        int Add(AddClientModel model);
        string IdentificationNumberExists(string number, int? clientId = null);
        void AddVisit(ClientVisitModel model);
        /// <summary>
        /// VisitsViewModel reads a null result as a radius of 50 meters.
        /// </summary>
        double? GetValidRadius();
        void DeleteVisit(int visitId);
        /// <summary>
        /// VisitsViewModel keeps the returned list as its Model, which the list adapter shares.
        /// </summary>
        List<ClientVisitModel> GetVisits();
    }

    public interface IConfigService
    {
        ConfigModel Get(string code);
        List<ConfigModel> GetAll();
        void Update(ConfigModel model);
        void Update(string code, string value);
    }

    public interface IPaymentService
    {
        List<PaymentListItemModel> GetAll(PaymentListFilterModel filter);
        int SavePayment(PaymentModel model);
        void Delete(int paymentId);
    }

    public interface IImportExportService
    {
        ImportResultModel ImportXML(string path, bool forceImport);
        ExportResultModel ExportXML(string path, bool reExport);
        bool DataExistsForExport();
        bool PathExists();
    }
}
