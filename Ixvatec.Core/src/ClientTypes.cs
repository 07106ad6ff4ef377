using System;

namespace Ixvatec.Core
{
    /// <summary>
    /// A client as the client selector lists it, with the two debt figures of the client list.
    /// </summary>
    public class ClientSelectorItemModel
    {
        public int ClientId { get; set; }
        public string IdentificationNumber { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string RealAddress { get; set; }
        public string LegalAddress { get; set; }
        public string Address { get; set; }
        public string ClientGuid { get; set; }
        public double? Lat { get; set; }
        public double? Long { get; set; }
        public double DiscountPercent { get; set; }
        public decimal CurrentDebt { get; set; }
        public decimal CurrentDistributorDebt { get; set; }
    }

    public class EditClientModel
    {
        public int OMPClientsID { get; set; }
        public string IdentificationNumber { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string LegalAddress { get; set; }
        public string RealAddress { get; set; }
        public string Comment { get; set; }
        public double DiscountPercent { get; set; }
    }

    /// <summary>
    /// A visit: where the client is and where the user stood, and whether that was within the
    /// valid radius.
    /// </summary>
    public class ClientVisitModel
    {
        public int VisitId { get; set; }
        public int ClientID { get; set; }
        public string ClientGUID { get; set; }
        public string ClientName { get; set; }
        public string IdentificationNumber { get; set; }
        public string RealAddress { get; set; }
        public DateTime VisitDate { get; set; }
        public double? ClientLAT { get; set; }
        public double? ClientLONG { get; set; }
        public double? UserLAT { get; set; }
        public double? UserLONG { get; set; }
        public bool IsValid { get; set; }
    }
}
