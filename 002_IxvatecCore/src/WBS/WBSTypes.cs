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
}
