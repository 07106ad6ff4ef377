using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace Ixvatec.Core.Models.DTOs
{
    /// <summary>
    /// Sign-in payload; AuthType is always sent as "0".
    /// </summary>
    public class Authentication
    {
        [JsonProperty("USERNAME")]
        public string Username { get; set; }
        [JsonProperty("PASSWORD")]
        public string Password { get; set; }
        [JsonProperty("AUTH_TYPE")]
        public string AuthType { get { return "0"; } }
    }

    public class AuthenticationResponse
    {
        [JsonProperty("ACCESS_TOKEN")]
        public string AccessToken { get; set; }
        [JsonProperty("EXPIRES_IN")]
        public int ExpiresIn { get; set; }
        public string MaskedMobile { get; set; }
    }

    /// <summary>
    /// Success and Error have no JsonProperty names, so they bind by their own names, unlike STATUS
    /// and DATA.
    /// </summary>
    public class BaseApiResponse<T>
    {
        [JsonProperty("STATUS")]
        public Status Status { get; set; }
        public bool Success { get; set; }
        public string Error { get; set; }
        [JsonProperty("DATA")]
        public T Data { get; set; }
    }

    public class Status
    {
        [JsonProperty("ID")]
        public int Id { get; set; }
        [JsonProperty("TEXT")]
        public string Text { get; set; }
    }

    public class SaveInvoiceRequest
    {
        [JsonProperty("INVOICE")]
        public Invoice Invoice { get; set; }
        [JsonProperty("TransactionId")]
        public string TransactionId { get; set; }
    }

    public class SaveInvoiceResponse
    {
        [JsonProperty("INVOICE_ID")]
        public int InvoiceId { get; set; }
        [JsonProperty("INVOICE_NUMBER")]
        public int InvoiceNumber { get; set; }
        [JsonProperty("SELLER_ACTION")]
        public int SellerAction { get; set; }
        [JsonProperty("BUYER_ACTION")]
        public int BuyerAction { get; set; }
    }

    public class GetInvoiceRequest
    {
        /// <summary>
        /// The casing of these names differs from the other requests and must match what the
        /// GetInvoice endpoint reads.
        /// </summary>
        [JsonProperty("InvoiceID")]
        public int InvoiceId { get; set; }
        [JsonProperty("parentInvoiceID")]
        public int ParentInvoiceId { get; set; }
    }


    public class GetInvoiceResponse
    {

        public Invoice INVOICE { get; set; }
    }

    //ინვოისი ზოგადი ტიპი, ცხრილი გამოიყენება ყველა საგადასახადო დოკუმენტისთვის, ამიტომ არის ბევრი გაუგებარი ველი
    public class Invoice
    {
        /// <summary>
        /// ინვოისის იდ 
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }
        /// <summary>
        /// Local link to the sales operation, kept out of every request and every JSON export.
        /// </summary>
        [JsonIgnore]
        public int PPC_OperationID { get; set; }
        /// <summary>
        /// ინვოისის სერია (ზოგ ცხრილში რიცხვითი ფორმატი, ზოგში არა)
        /// </summary>
        public string INV_SERIE { get; set; }

        /// <summary>
        /// ინვოისის ნომერი
        /// </summary>
        public int? INV_NUMBER { get; set; }

        /// <summary>
        /// კატეგორია შესყიდვა-გაყიდვა
        /// </summary>
        public int INV_CATEGORY { get; set; }

        /// <summary>
        /// ტიპი
        /// </summary>
        public int INV_TYPE { get; set; }


        #region Invoice Action

        /// <summary>
        /// გამყიდველი მოქმედება
        /// </summary>
        public int? SELLER_ACTION { get; set; }

        /// <summary>
        /// მყიდველი მოქმედება
        /// </summary>
        public int? BUYER_ACTION { get; set; }

        #endregion

        #region Invoice Date

        /// <summary>
        /// ოპერაციის თარიღი / შეძენის
        /// </summary>
        public DateTime? OPERATION_DATE { get; set; }

        /// <summary>
        /// ინვოისის აქტივაციის თარიღი
        /// </summary>
        public DateTime? ACTIVATE_DATE { get; set; }

        /// <summary>
        /// ინვოისის შექმნის თარიღი
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// ინვოისის დადასტურების თარიღი
        /// </summary>
        public DateTime? CONFIRM_DATE { get; set; }

        /// <summary>
        /// ინვოისის დადასტურებაზე უარის თქმის თარიღი
        /// </summary>
        public DateTime? REFUSE_DATE { get; set; }

        /// <summary>
        /// ინვოისის გაუქმების მოთხოვნის თარიღი
        /// </summary>
        public DateTime? REQUEST_CANCEL_DATE { get; set; }

        /// <summary>
        /// მიღების თარიღი
        /// </summary>
        public DateTime? DELIVERY_DATE { get; set; }

        /// <summary>
        /// ინვოისის გაუქმების თანხმობის თარიღი
        /// </summary>
        public DateTime? AGREE_CANCEL_DATE { get; set; }

        /// <summary>
        /// ინვოისის კორექტირების მოთხოვნის თარიღი
        /// </summary>
        public DateTime? CORRECT_DATE { get; set; }

        /// <summary>
        /// ტრანსპორტიის ამოქმედების თარიღი
        /// </summary>
        public DateTime? TRANS_START_DATE { get; set; }

        #endregion

        /// <summary>
        /// დაბრუნება,კორექტირეების მიზეზი
        /// </summary>
        public int? CORRECT_REASON_ID { get; set; }


        #region TIN

        /// <summary>
        /// გამყიდველის საიდენტიფიკაციო კოდი
        /// </summary>
        public string TIN_SELLER { get; set; }

        /// <summary>
        /// მყიდველის საიდენტიფიკაციო კოდი
        /// </summary>
        public string TIN_BUYER { get; set; }

        /// <summary>
        /// პირი არარეზიდენტი არის თუ არა
        /// </summary>
        public bool FOREIGN_BUYER { get; set; }

        #endregion


        #region ერქვა
        /// <summary>
        /// გამყიდველის სახელწოდება
        /// </summary>
        public string NAME_SELLER { get; set; }

        /// <summary>
        /// მყიდველის სახელწოდება
        /// </summary>
        public string NAME_BUYER { get; set; }
        #endregion

        #region Seqnum

        /// <summary>
        /// გამყიდველისგან გაფორმებული წარწერა (შენახული/გაქტიურებული)
        /// </summary>
        public int? SEQNUM_SELLER { get; set; }

        /// <summary>
        /// მყიდველისგან გაფორმებული წარწერა (შენახული/გაქტიურებული)
        /// </summary>
        public int? SEQNUM_BUYER { get; set; }
        #endregion

        #region Invoice Status

        /// <summary>
        /// გამყიდველის ინვოისის სტატუსი (გაუქმება მოთხოვნილი/გაუქმებული/მოქმედი)
        /// </summary>
        public int? SELLER_STATUS { get; set; }

        /// <summary>
        /// მყიდველის ინვოისის სტატუსი (გაუქმება მოთხოვნილი/გაუქმებული/მოქმედი)
        /// </summary>
        public int? BUYER_STATUS { get; set; }

        /// <summary>
        /// ინვოისის სტატუსის ტექტსები
        /// </summary>
        public string STATUS_TXT_GEO { get; set; }

        /// <summary>
        /// English text of the status above.
        /// </summary>
        public string STATUS_TXT_ENG { get; set; }


        #endregion

        #region Amount

        /// <summary>
        /// ინვოისის სრული ღირებულება
        /// </summary>
        public decimal? AMOUNT_FULL { get; set; }

        /// <summary>
        /// აქციზის ჯამი
        /// </summary>
        public decimal? AMOUNT_EXCISE { get; set; }

        /// <summary>
        /// დგ (ჯამი)
        /// </summary>
        public decimal? AMOUNT_VAT { get; set; }

        /// <summary>
        /// მაქსიმალური დასაბრუნებელი თანხა
        /// </summary>
        public decimal? AMOUNT_MAX { get; set; }
        #endregion

        #region Transport
        /// <summary>
        /// ტრანსპორტირების დაწყების ადგილი
        /// </summary>
        public string TRANS_START_ADDRESS { get; set; }

        /// <summary>
        /// ტრანსპორტირების დასრულების ადგილი
        /// </summary>
        public string TRANS_END_ADDRESS { get; set; }

        /// <summary>
        /// Address number for the transport start place.
        /// </summary>
        public string TRANS_START_ADDRESS_NO { get; set; }

        /// <summary>
        /// Address number for the transport end place.
        /// </summary>
        public string TRANS_END_ADDRESS_NO { get; set; }

        /// <summary>
        /// ტრანსპორტირების ტიპი
        /// </summary>
        public int? TRANS_TYPE { get; set; }

        /// <summary>
        /// ტრანსპორტირების ტიპი ტექსტი
        /// </summary>
        public string TRANS_TYPE_TXT { get; set; }

        /// <summary>
        /// გადამზიდავი კომპანიის სა/კ
        /// </summary>
        [Ignore]
        public string TRANS_COMPANY_TIN
        {
            // Empty for invoices without shipping, for transport type Other, and for car transport
            // on internal transfers or RMA; otherwise the seller's TIN.
            get
            {
                if (InvoiceType != InvoiceType.WithoutShipping && TransportationType != InvoiceTransportationType.Other)
                {
                    if ((InvoiceType != InvoiceType.InternalTransfer && InvoiceType != InvoiceType.RMA) || TransportationType != InvoiceTransportationType.Car)
                        return TIN_SELLER;
                    return string.Empty;
                }
                return string.Empty;
            }

        }

        /// <summary>
        /// გადამზიდავი კომპანიის სახელწოდება
        /// </summary>
        [Ignore]
        public string TRANS_COMPANY_NAME
        {
            // Same rules as TRANS_COMPANY_TIN, but returns the seller's name.
            get
            {
                if (InvoiceType != InvoiceType.WithoutShipping && TransportationType != InvoiceTransportationType.Other)
                {
                    if ((InvoiceType != InvoiceType.InternalTransfer && InvoiceType != InvoiceType.RMA) || TransportationType != InvoiceTransportationType.Car)
                        return NAME_SELLER;
                    return string.Empty;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// მძღოლის დამადასტურებელი დოკუმენტის ნომერი
        /// </summary>
        public string TRANS_DRIVER_TIN { get; set; }

        /// <summary>
        /// არარეზიდენტი
        /// </summary>
        public bool TRANS_DRIVER_FOREIGN { get; set; }

        /// <summary>
        /// მძღოლის სახელი,გვარი
        /// </summary>
        public string TRANS_DRIVER_NAME { get; set; }

        /// <summary>
        /// მძღოლის ქვეყანა
        /// </summary>
        public string TRANS_DRIVER_COUNTRY { get; set; }

        /// <summary>
        /// ტრანსპორტირების საშუალების მოდელი
        /// </summary>
        public string TRANS_CAR_MODEL { get; set; }

        /// <summary>
        /// ნომერი
        /// </summary>
        public string TRANS_CAR_NO { get; set; }

        /// <summary>
        /// მისაბმელის ნომერი
        /// </summary>
        public string TRANS_TRAILER_NO { get; set; }

        /// <summary>
        /// გადამზიდავის ტრანსპორტირების ღირებულება
        /// </summary>
        public decimal TRANS_COST { get; set; }

        /// <summary>
        /// ტრანსპორტიის ხარჯის გამწევი
        /// </summary>
        public int TRANS_COST_PAYER
        {
            // Always 2, whatever is assigned.
            get { return 2; }

        }

        #endregion

        /// <summary>
        /// ინვოისის კომენტარი
        /// </summary>
        public string INV_COMMENT { get; set; }

        /// <summary>
        /// მშობელი ინვოისის ნომერი
        /// </summary>
        public int? PARENT_ID { get; set; }

        /// <summary>
        /// ადრინდელი ინვოისის ID
        /// </summary>
        public int? PREV_CORRECTION_ID { get; set; }

        /// <summary>
        /// შემდეგი ინვოისის ID
        /// </summary>
        public int? NEXT_CORRECTION_ID { get; set; }

        /// <summary>
        /// ინვოისის წყარო
        /// </summary>
        public string INV_SOURCE { get; set; }

        /// <summary>
        /// შაბლანის სახელი 
        /// </summary>
        public string TEMPLATE_NAME { get; set; }

        /// <summary>
        /// Cleared before activation so no role is sent with the request.
        /// </summary>
        public int? USER_ROLE { get; set; }

        /// <summary>
        /// საქონლის ჩამოთვლა გამოვიძახოთ
        /// </summary>
        [Ignore]
        public List<Good> INVOICE_GOODS { get; set; }

        /// <summary>
        /// მშობელი ინვოისი საქონლის ჩამოთვლა
        /// </summary>
        [Ignore]
        public List<Good> INVOICE_PARENT_GOODS { get; set; }

        /// <summary>
        /// ინვოისის კორექტირებისას აბრუნებს დაბრუნებული ინვოისების ობიექტების სიას
        /// </summary>
        [Ignore]
        public List<Invoice> INVOICE_RETURN { get; set; }

        /// <summary>
        /// განაწილებაში შემავალი ინვოისების სია
        /// </summary>
        [Ignore]
        public List<Invoice> SUB_INVOICES_DISTRIBUTION { get; set; }

        /// <summary>
        /// ავანსის შემცვლელი ინვოისები ჩამონათვალი
        /// </summary>
        [Ignore]
        public List<Invoice> INVOICE_ADVANCE { get; set; }

        /// <summary>
        /// ნავთობის დოკუმენტები
        /// </summary>
        [Ignore]
        public List<object> INVOICE_OIL_DOCS => new List<object>();

        /// <summary>
        /// Local-only value, neither serialized nor stored.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public int LastSavedInvoiceStatus { get; set; }

        #region Convenients
        [JsonIgnore]
        [Ignore]
        public InvoiceType InvoiceType
        {
            get
            {
                // Cast through byte, so INV_TYPE values above 255 wrap, e.g. 257 reads as 1.
                return (InvoiceType)(byte)INV_TYPE;
            }
            set
            {
                INV_TYPE = (byte)value;
            }
        }

        [JsonIgnore]
        [Ignore]
        public SellerAction SellerAction
        {
            get
            {
                // A null SELLER_ACTION reads as None, which ActivateInvoice treats like Saved.
                if (SELLER_ACTION == null)
                    return SellerAction.None;
                return (SellerAction)SELLER_ACTION;
            }
            set
            {
                SELLER_ACTION = (int)value;
            }
        }

        [JsonIgnore]
        [Ignore]
        public BuyerAction BuyerAction
        {
            get
            {
                if (BUYER_ACTION == null)
                    return BuyerAction.None;
                return (BuyerAction)BUYER_ACTION;
            }
            set
            {
                BUYER_ACTION = (int)value;
            }
        }

        [JsonIgnore]
        [Ignore]
        public InvoiceTransportationType TransportationType
        {
            get
            {
                if (TRANS_TYPE != null)
                    return (InvoiceTransportationType)TRANS_TYPE;
                return InvoiceTransportationType.None;
            }
            set
            {
                // Setting None (0) stores null, so the getter reads it back as None again.
                TRANS_TYPE = (int)value == 0 ? (int?)null : (int)value;
            }
        }

        [JsonIgnore]
        [Ignore]
        public Dictionary<string, string> AvailableInvoiceStatuses
        {
            get
            {
                // Choices shown by current seller action: unsent or saved invoices can be saved or
                // activated, sent ones only activated, any other state gets an empty list.
                if (SellerAction == SellerAction.None || SellerAction == SellerAction.Saved)
                {
                    var list = new Dictionary<string, string>();
                    list.Add(((int)SellerAction.Saved).ToString(), "შეინახე");
                    list.Add(((int)SellerAction.New).ToString(), "გაააქტიურე");
                    return list;
                }
                else if (SellerAction == SellerAction.Sent)
                {
                    var list = new Dictionary<string, string>();
                    // Keyed by the Saved value although labelled as activation; the key, not the
                    // label, is what is passed on.
                    list.Add(((int)SellerAction.Saved).ToString(), "გაააქტიურე");
                    return list;
                }
                return new Dictionary<string, string>();
            }

        }

        #endregion
    }

    /// <summary>
    /// One goods line of an invoice, not stored in the invoice table.
    /// </summary>
    public class Good
    {
        public int ID { get; set; }

        public int ProductId { get; set; }
        /// <summary>
        /// ინვოისის იდ
        /// </summary>
        public int INVOICE_ID { get; set; }
        /// <summary>
        /// ინვოისის ტიპი
        /// </summary>
        public int INV_TYPE { get; set; }
        /// <summary>
        /// ინვოისის კატეგორია
        /// </summary>
        public int INV_CATEGORY { get; set; }
        /// <summary>
        /// საქონლის დასახელება
        /// </summary>
        public string GOODS_NAME { get; set; }
        /// <summary>
        /// ბარკოდი
        /// </summary>
        public string BARCODE { get; set; }
        /// <summary>
        /// საქონლის ზომის ერთეული
        /// </summary>
        public int UNIT_ID { get; set; }
        /// <summary>
        /// საქონლის ზომის ერთეული ტექსტი
        /// </summary>
        public string UNIT_TXT { get; set; }
        /// <summary>
        /// ოდენობა
        /// </summary>
        public decimal QUANTITY { get; set; }
        /// <summary>
        /// აღწერითი ოდენობა
        /// </summary>
        public int QUANTITY_EXT { get; set; }
        public int? QUANTITY_STOCK { get; set; }
        /// <summary>
        /// ერთეულის ფასი
        /// </summary>
        public decimal UNIT_PRICE { get; set; }
        /// <summary>
        /// თანხა
        /// </summary>
        public decimal AMOUNT { get; set; }
        /// <summary>
        /// დღგ ოდენობა
        /// </summary>
        public decimal VAT_AMOUNT { get; set; }
        /// <summary>
        /// დღგ ტიპი
        /// </summary>
        public int? VAT_TYPE { get; set; }
        /// <summary>
        /// დღგ ტიპი ტექსტი
        /// </summary>
        public string VAT_TYPE_TXT { get; set; }
        /// <summary>
        /// აქციზი ოდენობა
        /// </summary>
        public decimal EXCISE_AMOUNT { get; set; }
        /// <summary>
        /// აქციზი ტიპი
        /// </summary>
        public int EXCISE_ID { get; set; }
        /// <summary>
        /// ერთო აქციზის ღირებულება
        /// </summary>
        public double EXCISE_UNIT_PRICE { get; set; }
    }

    /// <summary>
    /// Replacing invoice of an advance payment; all fields are integers, dates included.
    /// </summary>
    public class InvoiceAdvance
    {
        /// <summary>
        /// მშობელი ინვოისი 
        /// </summary>
        public int PARENT_INVOICE_ID { get; set; }
        /// <summary>
        /// შემცვლელი ინვოისი 
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// ოპერაციის განხორციელების თარიღი
        /// </summary>
        public int OPERATION_DATE { get; set; }
        /// <summary>
        /// ინვოისის ჯამური ღირებულება
        /// </summary>
        public int AMOUNT { get; set; }
        /// <summary>
        /// ინვოისის ნომერი
        /// </summary>
        public int INV_NUMBER { get; set; }
        /// <summary>
        /// ინვოისის სერია
        /// </summary>
        public int INV_SERIE { get; set; }
        /// <summary>
        /// მყიდველი
        /// </summary>
        public int BUYER { get; set; }
        /// <summary>
        /// გამყიდველი
        /// </summary>
        public int SELLER { get; set; }
        /// <summary>
        /// ინვოისის კატეგორია 1) გაყიდვისას 2) შეძენისას
        /// </summary>
        public int INV_CATEGORY { get; set; }
        /// <summary>
        /// ინვოისის ტიპი ძირითადი
        /// </summary>
        public int INV_TYPE { get; set; }
        /// <summary>
        /// ჯამური ღირებულება
        /// </summary>
        public int AMOUNT_FULL { get; set; }
        /// <summary>
        /// დასაბრუნებელი მაქსიმალური თანხა
        /// </summary>
        public int AMOUNT_MAX { get; set; }
        /// <summary>
        /// აქტივაციის თარიღი
        /// </summary>
        public int ACTIVATE_DATE { get; set; }
    }

    /// <summary>
    /// Returned invoice listed when an invoice is corrected.
    /// </summary>
    public class InvoiceReturn
    {
        /// <summary>
        /// დაბრუნებული ინვოისის ID
        /// </summary>
        public int RETURN_INVOICE_ID { get; set; }
        /// <summary>
        /// კორექტირებული ინვოისი
        /// </summary>
        public int CORRECTED_INVOICE_ID { get; set; }
        /// <summary>
        /// ინვოისის ნომერი
        /// </summary>
        public string INV_NUMBER { get; set; }
        /// <summary>
        /// ინვოისის სერია
        /// </summary>
        public string INV_SERIE { get; set; }
        /// <summary>
        /// მყიდველი
        /// </summary>
        public string BUYER { get; set; }
        /// <summary>
        /// ოპერაციის განხორციელების თარიღი
        /// </summary>
        public DateTime OPERATION_DATE { get; set; }
    }
}
