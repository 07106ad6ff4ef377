/*
 * Defines the Operation_type codes and the header, list and filter models that the invoice and
 * return screens fill and show.
 */
using System;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core
{
    /// <summary>
    /// PPC_Operation.Operation_type codes.
    /// </summary>
    public enum InvoiceOperation
    {
        /// <summary>
        /// These numbers are stored in PPC_Operation.Operation_type. EditRMAViewModel passes RMA,
        /// cast to int, when checking document numbers.
        /// </summary>
        Supply = 0,
        Orders = 1,
        RMA = 2
    }

    /// <summary>
    /// The same Operation_type codes under the names the order screens use.
    /// </summary>
    public enum OperationTypeEnum
    {
        /// <summary>
        /// Must keep the same numbers as InvoiceOperation, since both describe the same column.
        /// </summary>
        Supply = 0,
        Order = 1,
        RMA = 2
    }

    /// <summary>
    /// Invoice header as edited in the UI; InvoiceOperationId null or not positive marks a new
    /// invoice.
    /// </summary>
    public class InvoiceClientModel
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientShortName { get; set; }
        public string ClientLegalAddress { get; set; }
        public string ClientRealAddress { get; set; }
        public string IdentificationNumber { get; set; }
        public string DocumentNumber { get; set; }
        public string Comment { get; set; }
        public double DiscountPercent { get; set; }
        public DateTime Date { get; set; }
        public int? SalesPriceTypeId { get; set; }
        public string SalesPriceTypeName { get; set; }
        public string WaybillId { get; set; }
        public string WaybillNumber { get; set; }
        public int? PaymentId { get; set; }
        public decimal PaymentAmount { get; set; }
        public int? OMPVatTypesID { get; set; }
        public int? InvoiceOperationId { get; set; }
        public int? InvoiceId { get; set; }
        public int? InvoiceNumber { get; set; }

        /// <summary>
        /// Same mapping as OMPClient.VatType.
        /// </summary>
        public VatTypes VatType => OMPVatTypesID == 1 ? VatTypes.Default : OMPVatTypesID == 2 ? VatTypes.Untaxed : OMPVatTypesID == 3 ? VatTypes.Zero : VatTypes.None;
    }

    /// <summary>
    /// Adds nothing: every filter field comes from OrderListFilterModel, as with the return and
    /// payment filters.
    /// </summary>
    public class InvoiceListFilterModel : OrderListFilterModel
    {
    }

    /// <summary>
    /// Return header as edited in the UI; RMAId null or not positive marks a new return.
    /// </summary>
    public class RMAClientModel
    {
        /// <summary>
        /// Carries the same header fields as InvoiceClientModel except the payment and VAT ones,
        /// with RMAId in place of InvoiceOperationId.
        /// </summary>
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ClientShortName { get; set; }
        public string ClientLegalAddress { get; set; }
        public string ClientRealAddress { get; set; }
        public string IdentificationNumber { get; set; }
        public string DocumentNumber { get; set; }
        public string Comment { get; set; }
        public double DiscountPercent { get; set; }
        public DateTime Date { get; set; }
        public int? SalesPriceTypeId { get; set; }
        public string SalesPriceTypeName { get; set; }
        public string WaybillId { get; set; }
        public string WaybillNumber { get; set; }
        /// <summary>
        /// EditRMAViewModel sets it at construction, before the rest of the header is loaded.
        /// </summary>
        public int? RMAId { get; set; }
        public int? InvoiceId { get; set; }
        public int? InvoiceNumber { get; set; }
    }

    public class RMAListItemModel
    {
        public int RMAId { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// Nullable, so a return without a creation date can still be listed.
        /// </summary>
        public DateTime? CreateDate { get; set; }
        public int ItemCount { get; set; }
        public double SumAmount { get; set; }
        public string ContractorName { get; set; }
    }

    /// <summary>
    /// Like InvoiceListFilterModel, it adds nothing beyond OrderListFilterModel.
    /// </summary>
    public class RMAListFilterModel : OrderListFilterModel
    {
    }
}
