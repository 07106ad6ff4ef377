namespace Ixvatec.Core.WBS
{
    /// <summary>
    /// The waybill service's waybill TYPE codes.
    /// </summary>
    public enum WayBillType : byte
    {
        InternalTransfer = 1,
        WithTransportation = 2,
        WithoutTransportation = 3,
        Distribution = 4,
        RMA = 5,
        SubWayBill = 6
    }

    /// <summary>
    /// The waybill service's TRANS_ID codes.
    /// </summary>
    public enum TransportationType
    {
        Car = 1,
        Railway = 2,
        Air = 3,
        Other = 4,
        ForeignCar = 6,
        Transporter = 7,
        Moped = 8
    }

    /// <summary>
    /// Which operation's waybill to write and how: Id is the PPC_Operation id, WaybillStatusId is
    /// the STATUS sent ("0" saved, "1" active).
    /// </summary>
    public class WBIdentifier
    {
        public int Id { get; set; }
        public WayBillType Type { get; set; }
        public string ParentWaybillId { get; set; }
        public string WaybillStatusId { get; set; }
    }

    /// <summary>
    /// One unit of the waybill service's get_waybill_units list.
    /// </summary>
    public class RSUnitTypeModel
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The waybill service user; su and sp travel with each call, the seller's un_id (from
    /// chek_service_user) goes into the waybill as SELER_UN_ID.
    /// </summary>
    public class WBSCredentials
    {
        public string SellerUnId { get; }

        public WBSCredentials(string su, string sp, string sellerUnId)
        {
            SellerUnId = sellerUnId;
        }
    }
}
