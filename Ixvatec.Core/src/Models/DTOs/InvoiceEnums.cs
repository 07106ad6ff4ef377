namespace Ixvatec.Core.Models.DTOs
{
    /// <summary>
    /// VAT regime of a client, a product or the seller. None is what an unknown VAT type reads as.
    /// The numbers are the ones a good carries as VAT_TYPE.
    /// </summary>
    public enum VatTypes
    {
        Default = 0,
        Zero = 1,
        Untaxed = 2,
        None = 3
    }

    /// <summary>
    /// The tax invoice's INV_TYPE codes.
    /// </summary>
    public enum InvoiceType : byte
    {
        InternalTransfer = 1,
        Shipping = 2,
        WithoutShipping = 3,
        Distribution = 4,
        RMA = 5,
        Sub = 6
    }

    /// <summary>
    /// The tax invoice's TRANS_TYPE codes; None is stored as null.
    /// </summary>
    public enum InvoiceTransportationType
    {
        None = 0,
        Car = 1,
        Other = 4
    }

    /// <summary>
    /// The seller's step on a tax invoice. None is a SELLER_ACTION that was never set.
    /// </summary>
    public enum SellerAction
    {
        None = -1,
        Saved = 0,
        New = 1,
        Sent = 2
    }

    /// <summary>
    /// The buyer's step on a tax invoice. None is a BUYER_ACTION that was never set.
    /// </summary>
    public enum BuyerAction
    {
        None = -1,
        Pending = 0
    }
}
