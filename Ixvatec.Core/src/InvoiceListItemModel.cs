/*
 * Carries one invoice's summary row for the invoice list; the service's GetAll returns a list of
 * these, which is kept in InvoiceListViewModel.Model.
 */
using System;

namespace Ixvatec.Core
{
   public class InvoiceListItemModel
    {
        public int InvoiceId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime? CreateDate { get; set; }
        public int ItemCount { get; set; }
        public double SumAmount { get; set; }
        public string ContractorName { get; set; }
    }
}
