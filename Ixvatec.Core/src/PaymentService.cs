/*
 * Lists, records and deletes the payments kept in PPC_Payments. GetAll loads every row ordered by
 * date and id, filters in memory by client name and date range, then maps the result to list
 * items. SavePayment copies the client's code, names, addresses and GUID, plus the held
 * distributor, into the new row. The list therefore shows the names stored with each payment
 * rather than the client's current ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    /// <summary>
    /// A flat row for the payment list, taken from PPC_Payments without reading OMPClient.
    /// </summary>
    public class PaymentListItemModel
    {
        public int PaymentId { get; set; }
        public DateTime PaymentDate { get; set; }
        public double Amount { get; set; }
        public string CheckDocumentNumber { get; set; }
        /// <summary>
        /// 0 is a payment received from the client, 1 one paid out to it.
        /// </summary>
        public int PaymentTypeId { get; set; }
        public string ClientCode { get; set; }
        public string ClientName { get; set; }
        public string ClientShortName { get; set; }
    }

    public class PaymentListFilterModel : OrderListFilterModel
    {
    }

    /// <summary>
    /// Input to SavePayment; ClientId must name an existing OMPClient row.
    /// </summary>
    public class PaymentModel
    {
        public int ClientId { get; set; }
        public DateTime Date { get; set; }
        public double Amount { get; set; }
        public string CheckDocumentNumber { get; set; }
        public string Comment { get; set; }
        public int PaymentTypeId { get; set; }
    }

    /// <summary>
    /// Payments taken on the device, kept in PPC_Payments with a copy of the client's names.
    /// </summary>
    public class PaymentService : IPaymentService
    {
        private IxvatecDatabase _db;

        public PaymentService()
        {
            _db = Injection.Database;
        }

        public List<PaymentListItemModel> GetAll(PaymentListFilterModel filter)
        {
            // Every payment is loaded, and the filters below narrow it in memory.
            var payments = _db.Query<PPC_Payments>("select * from PPC_Payments order by Date, PPC_PaymentsID").AsEnumerable();

            if (!string.IsNullOrWhiteSpace(filter.Client))
            {
                // A case-insensitive substring match on the stored client name only, so "abc"
                // matches "XABCY". A null name counts as empty.
                payments = payments.Where(p => (p.ClientUName ?? "").ToLower().Contains(filter.Client.ToLower()));
            }
            if (filter.StartDate.HasValue)
            {
                // Only the date parts are compared, so EndDate includes its whole day. A payment
                // with no Date fails either comparison and is dropped whenever a bound is set.
                payments = payments.Where(p => p.Date?.Date >= filter.StartDate.Value.Date);
            }
            if (filter.EndDate.HasValue)
            {
                payments = payments.Where(p => p.Date?.Date <= filter.EndDate.Value.Date);
            }

            // Missing values become defaults: a null Date becomes DateTime.MinValue, and a null
            // Amount or Type becomes 0.
            return payments.Select(p => new PaymentListItemModel
            {
                PaymentId = p.PPC_PaymentsID,
                PaymentDate = p.Date.GetValueOrDefault(),
                Amount = p.Amount.GetValueOrDefault(),
                CheckDocumentNumber = p.CheckNo,
                PaymentTypeId = p.Type.GetValueOrDefault(),
                ClientCode = p.ClientUCode,
                ClientName = p.ClientUName,
                ClientShortName = p.ClientUShortName
            }).ToList();
        }

        /// <summary>
        /// Records the payment for the client and returns its id.
        /// </summary>
        public int SavePayment(PaymentModel model)
        {
            // First throws when no client has this id, before anything is inserted.
            var client = _db.Query<OMPClient>("select * from OMPClient where OMPClientsID = ?", model.ClientId).First();
            // With no distributor held, TMP_DistributorsID is stored as null.
            var distributor = _db.Query<TMP_Distributors>("select * from TMP_Distributors").FirstOrDefault();

            // Exported starts false, so DataExistsForExport counts the payment and the next
            // ExportXML sends it.
            var payment = new PPC_Payments
            {
                Date = model.Date,
                RegistrationDate = DateTime.Now,
                Amount = model.Amount,
                CheckNo = model.CheckDocumentNumber,
                Comment = model.Comment,
                Type = model.PaymentTypeId,
                OMPClientsID = client.OMPClientsID,
                ClientUCode = client.UCode,
                ClientUName = client.UName,
                ClientUShortName = client.UShortName,
                ClientULegalAddress = client.ULegalAddress,
                ClientURealAddress = client.URealAddress,
                ClientGUID = client.GUID,
                TMP_DistributorsID = distributor?.TMP_DistributorsID,
                Exported = false
            };
            _db.Insert(payment);
            // Returns the id that the object holds after Insert.
            return payment.PPC_PaymentsID;
        }

        public void Delete(int paymentId)
        {
            // Deletes by primary key; an id with no row changes nothing.
            _db.Delete<PPC_Payments>(paymentId);
        }
    }
}
