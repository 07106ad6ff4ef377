/*
 * Declares the row types of a local SQLite database used through the sqlite-net library, which
 * maps each public class to a table of the same name and each public property to a column. Every
 * class carries Preserve(AllMembers = true) so the Xamarin Android linker keeps the property
 * setters that sqlite-net reaches only through reflection. Four classes ending in ForImport hold
 * incoming rows in their own tables, and three of them have a Get method that builds a new object
 * and copies the primary key into it, so the row keeps its identity when stored. Keys marked
 * AutoIncrement are assigned by SQLite on insert; every other key must be set by the caller before
 * inserting. A unit enum in the global namespace closes the file.
 */
using System;
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    /// <summary>
    /// Staging row for a client. It holds more columns than GetOMPClient passes on, so data present
    /// only here stays in this table after conversion.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class OMPClientsForImport
	{
		/// <summary>
		/// The key is not AutoIncrement, so the caller supplies it. If it is left at the int
		/// default, every such row gets key 0 and a second plain insert fails on the duplicate key.
		/// </summary>
		[PrimaryKey]
		public int OMPClientsID { get; set; }
		public string Code{ get; set; }
		public string Comment{ get; set; }
		/// <summary>
		/// Non-nullable, so an unset value reads back as 0. The nullable Discount__ below can also
		/// hold null.
		/// </summary>
		public double DiscountPercent{ get; set; }
		public bool ClientIsAddedByDistributor{ get; set; }
		public int? DefaultBankAccountIDForRelationship{ get; set; }
		public string Email{ get; set; }
		public string FirstPerson1{ get; set; }
		public string FirstPerson2{ get; set; }
		/// <summary>
		/// The bool? columns keep null apart from false, so "not given" survives a round trip
		/// through the table.
		/// </summary>
		public bool? Insider{ get; set; }
		public string LegalAddress{ get; set; }
		public string Name{ get; set; }
		public int? OMPCitiesID{ get; set; }
		public int? OMPClientsGroupID{ get; set; }
		public int? OMPClientsOtherInfoID{ get; set; }
		public int? OMPClientTypeID{ get; set; }
		public int? OMPCountriesID{ get; set; }
		public int? OMPRegionID{ get; set; }
		public int? OMPVatTypesID{ get; set; }
		public int? OMPZipCodesID{ get; set; }
		public bool? OwnClient{ get; set; }
		public int? ParentCompanyID{ get; set; }
		public DateTime? RegDate{ get; set; }
		public bool? Resident{ get; set; }
		public string SecondPerson1{ get; set; }
		public string SecondPerson2{ get; set; }
		public string ShortName{ get; set; }
		public string Street{ get; set; }
		public DateTime? VATRegistrationDate{ get; set; }
		public string VATRegistrationNumber{ get; set; }
		public string WebPage{ get; set; }
		public bool? Accumulative_discount{ get; set; }
		public DateTime? Accumulative_discount_action_date{ get; set; }
		public double? BlockedBalance{ get; set; }
		public int? BlockedBalanceCurrencyID{ get; set; }
		public bool? Customer{ get; set; }
		public double? Discount__{ get; set; }
		public int? SAP_SalePriceTypesID{ get; set; }
		public bool? Supplier{ get; set; }
		public string UCode{ get; set; }
		public string UName{ get; set; }
		public string ULegalAddress{ get; set; }
		public string UShortName{ get; set; }
		public double? Current_balance{ get; set; }
		public string URealAddress{ get; set; }
		public int?ForPPC{ get; set; }
		public bool? NeedsVATInvoice{ get; set; }
		public string GUID{ get; set; }
		public bool? IsSynchronized{ get; set; }
		public string UComment{ get; set; }
		/// <summary>
		/// Null means no position is stored, which is different from a stored 0.
		/// </summary>
		public double? Lat{ get; set; }
		public double? Long{ get; set; }

		/// <summary>
		/// Returns a new OMPClient filled from 18 of this row's properties. Code, Name, ShortName,
		/// LegalAddress, Email, GUID, IsSynchronized, the comments and the remaining ID columns are
		/// not assigned here, so the result holds whatever OMPClient itself starts with for those.
		/// Only the U-prefixed name and address fields are passed on, not their plain counterparts.
		/// The key is copied, so a staging row with OMPClientsID 42 yields a client with ID 42.
		/// </summary>
		public OMPClient GetOMPClient()
		{
			return new OMPClient()
			{
				OMPClientsID = OMPClientsID,
				OMPVatTypesID = OMPVatTypesID,
				OMPZipCodesID = OMPZipCodesID,
				DiscountPercent = DiscountPercent,
				SAP_SalePriceTypesID = SAP_SalePriceTypesID,
				Resident = Resident,
				Customer = Customer,
				Supplier = Supplier,
				UCode = UCode,
				UName = UName,
				UShortName = UShortName,
				ULegalAddress = ULegalAddress,
				URealAddress = URealAddress,
				Current_balance = Current_balance,
				ClientIsAddedByDistributor=ClientIsAddedByDistributor,
				ParentCompanyID = ParentCompanyID,
				Lat=Lat,
				Long=Long
			};
		}
	}

	/// <summary>
	/// All links here are nullable ints, and no index is declared, so a lookup by OMPClientsID
	/// reads the whole table.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class OMPClientsParameter
    {
        [PrimaryKey]
        public int OMPClientsParametersID { get; set; }
        public int? OMPClientAccountsID { get; set; }
        public int? OMPClientAccountsID2 { get; set; }
        public int? OMPClientsID { get; set; }
        public int? OMPClientTrasuryCodeAccountID { get; set; }
    }

	/// <summary>
	/// The key comes from the incoming data rather than from SQLite.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class OMPCountry
    {
        [PrimaryKey]
        public int OMPCountriesID { get; set; }

        public string Code2 { get; set; }
        public string Code3 { get; set; }
        public int? CodeNumber { get; set; }
        public string Name { get; set; }
        public string NameEN { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class OMPVatType
    {
        /// <summary>
        /// VATPercent is nullable, so a reader has to handle a type that has no percentage.
        /// </summary>
        [PrimaryKey]
        public int OMPVatTypesID { get; set; }
        public int? AccountsID { get; set; }
        public int? AccountsID2 { get; set; }
        public int? AccountsID3 { get; set; }
        public string Name{ get; set; }
        public double? VATPercent{ get; set; }

        #region Other Properties/fields

        /// <summary>
        /// The region only groups code in the editor. UName is still mapped to a column like every
        /// other public property.
        /// </summary>
        public string UName { get; set; }

        #endregion
    }

	[Preserve(AllMembers = true)]
    public class PPC_Balances
    {
        [PrimaryKey]
        public int PPC_BalancesID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public DateTime? CalcDate { get; set; }
        public double? Balance { get; set; }
        public int? GJ_CommodityID { get; set; }
    }

	/// <summary>
	/// Has the same five columns as PPC_Balances, keeping incoming balances in their own table
	/// until they are converted.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class PPC_BalancesForImport
    {
        [PrimaryKey]
        public int PPC_BalancesID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public DateTime? CalcDate { get; set; }
        public double? Balance { get; set; }
        public int? GJ_CommodityID { get; set; }

        /// <summary>
        /// Copies all five properties into a new PPC_Balances. For example, a staging row with
        /// PPC_BalancesID 7 and Balance 12.5 becomes a balance row with ID 7 and Balance 12.5. A
        /// plain insert into PPC_Balances fails if ID 7 already exists there; an insert-or-replace
        /// overwrites it.
        /// </summary>
        public PPC_Balances GetPPC_Balance()
        {
            return new PPC_Balances()
            {
                Balance = Balance,
                CalcDate = CalcDate,
                GJ_CommodityID = GJ_CommodityID,
                PPC_BalancesID = PPC_BalancesID,
                TMP_DistributorsID = TMP_DistributorsID
            };
        }
    }

	/// <summary>
	/// The document-number counters sit next to year fields whose names match them: supply
	/// operations, orders, returns and moves each have one counter and one year. This class does
	/// nothing to keep the pairs in step.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class PPC_Counters
    {
        [PrimaryKey]
        public int PPC_CountersID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public int? DocNoCounterForSupplyOperations { get; set; }
        public int? DocNoCounterForOrders { get; set; }
        public int? YearForSupplyOperationsCounter { get; set; }
        public int? YearForOrdersCounter { get; set; }
        public bool? DontPermitNoCommodityBalanceSale { get; set; }
        public string SynchronizationCheck { get; set; }

        public int? DocNoCounterForReturns { get; set; }

		public int? YearForReturns { get; set; }
        /// <summary>
        /// The mail server settings are stored as plain columns of this same row. The ports are
        /// nullable, so an unset port reads back as null rather than 0.
        /// </summary>
        public string Pop3Server { get; set; }
        public int? Pop3Port { get; set; }

        public string SMTPServer { get; set; }
        public int? SMTPPort { get; set; }

        public string EmailAddress { get; set; }
        public string EmailUser { get; set; }
        public string EmailPassword { get; set; }

        public int? DocNoCounterForMove { get; set; }

        public int? YearForMove { get; set; }

        public int? SetSingleCommodityPriceTypeChangeMode { get; set; }
        public int? SetOperationPriceTypeChangeMode { get; set; }

        public int? ChangeSalePriceTypeInCaseZeroPriceValue { get; set; }


    }

	[Preserve(AllMembers = true)]
    public class PPC_DistrClientDebt
    {
        [PrimaryKey]
        public int PPC_DistrClientDebtID { get; set; }
        public int? OMPClientsID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public double? Debt { get; set; }
    }

	/// <summary>
	/// Has the same columns and types as PPC_DistrClientDebt, so its values can be copied property
	/// by property into that table.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class PPC_DistrClientDebtForImport
    {
        [PrimaryKey]
        public int PPC_DistrClientDebtID { get; set; }
        public int? OMPClientsID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public double? Debt { get; set; }
    }

	/// <summary>
	/// Pairs a GUID string with a client ID that may be null.
	/// </summary>
	[Preserve(AllMembers = true)]
    public class PPC_NewOrgz
    {
        [PrimaryKey]
        public int PPC_NewOrgzID { get; set; }
        public string GUID { get; set; }
        public int? OMPClientsID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class PPC_NonDynamicSalePrices
    {
        [PrimaryKey]
        public int PPC_NonDynamicSalePricesID { get; set; }
        public string FieldName { get; set; }
        public double? Price { get; set; }
        public int? GJ_CommodityID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class PPC_NonDynamicSalePricesForImport
    {
        [PrimaryKey]
        public int PPC_NonDynamicSalePricesID { get; set; }
        public string FieldName { get; set; }
        public double? Price { get; set; }
        public int? GJ_CommodityID { get; set; }

        /// <summary>
        /// Copies all four properties, including the key, into a new PPC_NonDynamicSalePrices row.
        /// </summary>
        public PPC_NonDynamicSalePrices GetPPC_NonDynamicSalePrices()
        {
            return new PPC_NonDynamicSalePrices()
            {
                PPC_NonDynamicSalePricesID = PPC_NonDynamicSalePricesID,
                FieldName = FieldName,
                Price = Price,
                GJ_CommodityID = GJ_CommodityID
            };
        }
    }

	[Preserve(AllMembers = true)]
    public class PPC_Operation
    {
        /// <summary>
        /// SQLite assigns this ID on insert and sqlite-net writes it back to the object. Rows that
        /// point at an operation by PPC_OperationID can be written only after the operation's own
        /// insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int PPC_OperationID { get; set; }
        public int? PaymentId { get; set; }
        public double DiscountPercent { get; set; }
        public int Operation_type { get; set; }
        public DateTime? Date { get; set; }
		public string VAT_report_number { get; set; }
		/// <summary>
		/// Indexed, so looking up operations by client does not read the whole table. Rows with no
		/// client store NULL here.
		/// </summary>
		[Indexed]
        public int? OMPClientsID { get; set; }
        /// <summary>
        /// A non-nullable bool, so a newly built operation starts as false until it is set.
        /// </summary>
        public bool Processed { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public bool? IsSynchronized { get; set; }
        public int? SalePriceTypesID { get; set; }
        public string DocumentNumber { get; set; }

        public DateTime? OrderDeliveryDate { get; set; }

        public string VATInvoiceSerial { get; set; }
        public string VATInvoiceNumber { get; set; }

        public DateTime? RegistrationDate { get; set; }
        public string Comment { get; set; }

        public int? BuyerID { get; set; }
        public DateTime? LastUpdateDate { get; set; }

        /// <summary>
        /// Imported is an int? rather than a bool, so it can hold values other than 0 and 1, as
        /// well as null.
        /// </summary>
        public int? Imported { get; set; }
        public string SynchronizationCheck { get; set; }

        /// <summary>
        /// The RS_ group is made of nullable columns, so an operation that has none of this data
        /// stores NULL in each of them.
        /// </summary>
        public int? RS_WAYBILL_ID { get; set; }
        public int? RS_PARENT_WAYBILL_ID { get; set; }
        public int? RS_STATUS_CODE { get; set; }
        public string RS_STATUS_DESCRIPTION { get; set; }
        public string RS_WAYBILL_NUMBER { get; set; }
        public int? RS_WAYBILL_TYPE { get; set; }
        public string RS_START_ADDRESS { get; set; }
        public string RS_END_ADDRESS { get; set; }
        public string RS_DRIVER_PIN { get; set; }
        public string RS_DRIVER_NAME { get; set; }
        public bool? RS_DRIVER_ISRESIDENT { get; set; }
        public double? RS_TRANSPORT_COST { get; set; }
        public int? RS_TRANSPORT_PAYER { get; set; }
        public string RS_PASSEDBY { get; set; }
        public string RS_RECEIVEDBY { get; set; }
        public DateTime? RS_DELIVERY_DATE { get; set; }
        public string RS_CAR_NUMBER { get; set; }
        public int? RS_TRANSPORT_MODE { get; set; }
        public string RS_OTHER_TRANSPORT { get; set; }
        public string RS_COMMENT { get; set; }
        public DateTime? RS_ACTIVATE_DATE { get; set; }
        public DateTime? RS_BEGIN_DATE { get; set; }
        public DateTime? RS_CLOSE_DATE { get; set; }
        public DateTime? RS_CREATE_DATE { get; set; }
        public string Trailer { get; set; }
        /// <summary>
        /// Non-nullable like Processed, so it starts as false when the object is built.
        /// </summary>
        public bool Exported { get; set; }
        /// <summary>
        /// Holds the ID of another PPC_Operation row. No constraint is declared, so SQLite does not
        /// check that the row exists.
        /// </summary>
        public int? RelatedOrderPPC_OperationID { get; set; }
        public bool? ChangedAfterInvoiceUpload { get; set; }
        public int? UsersID { get; set; }
        public string RS_SENDER_CODE { get; set; }
        public string RS_SENDER { get; set; }
        public double? PayedByCash { get; set; }
        public double? PayedByCard { get; set; }
        /// <summary>
        /// These copy the client's U-prefixed text and GUID onto the operation itself, so reading
        /// them needs no join with a client table.
        /// </summary>
        public string ClientUCode { get; set; }
        public string ClientUName { get; set; }
        public string ClientUShortName { get; set; }
        public string ClientULegalAddress { get; set; }
        public string ClientURealAddress { get; set; }

        public string ClientGUID { get; set; }
        public DateTime? DueDate { get; set; }
        public bool? Invoicing { get; set; }

        /// <summary>
        /// A second nullable RS_ group, separate from the first. Its status is an int and its
        /// serial and number are strings.
        /// </summary>
        public int? RS_VAT_ID { get; set; }
        public int? RS_VAT_Status { get; set; }
        public DateTime? RS_VAT_REGDATE { get; set; }
        public string RS_VAT_SERIAL { get; set; }
        public string RS_VAT_NUMBER { get; set; }
        public int? WarehouseFromID { get; set; }
        public int? WarehouseToID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class PPC_OperationData
    {
        /// <summary>
        /// AutoIncrement like PPC_Operation. The link back to its operation is a nullable int with
        /// no index, so a lookup of an operation's lines reads the whole table.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int PPC_OperationDataID { get; set; }
        public int? PPC_OperationID { get; set; }
        public int? GJ_CommodityID { get; set; }
        /// <summary>
        /// Price, quantity, VAT and final price are stored independently. This class does not
        /// derive one value from the others.
        /// </summary>
        public double? Price { get; set; }
        public double? Quantity { get; set; }
        public int? StockUnitsID { get; set; }
        public double? VAT { get; set; }
        public double? VAT_Rate { get; set; }
        public double? Final_price { get; set; }

        public double? Default_unit_price { get; set; }
        public double? QuantityInDefaultUnit { get; set; }
        public int? SAP_SalePriceTypesID { get; set; }
        public bool? FreeSupply { get; set; }
        public double? DiscountPercent { get; set; }
        public double? StockUnitMeasure { get; set; }
        public double? RealPrice { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class PPC_Parameters
    {
        /// <summary>
        /// One row of options, keyed by a supplied ID. Most options are nullable ints, so an option
        /// that was never set reads back as null.
        /// </summary>
        [PrimaryKey]
        public int PPC_ParametersID { get; set; }
        public int?VPositionInInvoice { get; set; }
        public int? SetSingleCommodityPriceMode { get; set; }
        public int? CheckNumberMandatoryInPaymentOperation { get; set; }
        public int? EnterCommodityPriceMode { get; set; }
        public int? ProhibitSellInCaseNoBalance { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public int? Imported { get; set; }
        public DateTime? LastBalancesAndDebtsCalculationDate { get; set; }
        public double? ValidRadiusMeters { get; set; }
     }

	[Preserve(AllMembers = true)]
    public class PPC_Payments
    {
        /// <summary>
        /// Assigned by SQLite on insert, as with PPC_Operation.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int PPC_PaymentsID { get; set; }
        public DateTime? Date { get; set; }
        public double? Amount { get; set; }

        public string Comment { get; set; }
        public string CheckNo { get; set; }
        public int? TMP_DistributorsID { get; set; }

        /// <summary>
        /// Indexed for lookups by client, as on PPC_Operation.
        /// </summary>
        [Indexed]
        public int? OMPClientsID { get; set; }
        public bool? IsSynchronized { get; set; }
        public DateTime? RegistrationDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public int? Imported { get; set; }
        public string SynchronizationCheck { get; set; }

        public int? Type { get; set; }
        public bool Exported { get; set; }
        public int? UsersID { get; set; }
        public string ClientUCode { get; set; }
        public string ClientUName { get; set; }
        public string ClientUShortName { get; set; }
        public string ClientULegalAddress { get; set; }
        public string ClientURealAddress { get; set; }

        public string ClientGUID { get; set; }
		/// <summary>
		/// A separate nullable column next to Amount. Nothing in this class ties the two together.
		/// </summary>
		public double? AmountByCard { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class PPC_SynchronizationCheck
    {
        [PrimaryKey]
        public int PPC_SynchronizationCheckID { get; set; }
        public int? TMP_DistributorsID { get; set; }
        public string SynchronizationCheck { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class SAP_Parameters
    {
        /// <summary>
        /// Both round grades are nullable ints, so a reader has to handle a missing grade.
        /// </summary>
        [PrimaryKey]
        public int SAP_ParametersID { get; set; }
        public int? Amount_round_grade { get; set; }
        public int? Price_round_grade { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class SAP_SalePriceTypes
    {
        [PrimaryKey]
        public int SAP_SalePriceTypesID { get; set; }
		public string Comment { get; set; }
		public double? DiscountPercent { get; set; }
		/// <summary>
		/// Dynamic is a non-nullable bool, so a price type built without setting it is stored as
		/// false.
		/// </summary>
		public bool Dynamic { get; set; }
		public string Sale_price_type { get; set; }
		public bool? System_default { get; set; }
		public string UComment { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class SentOperation
    {
        /// <summary>
        /// LogID and PPC_OperationID are non-nullable ints, so a link left unset is stored as 0. No
        /// foreign key is declared.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int LogID { get; set; }
        public int PPC_OperationID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class SentOperationsLog
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// A DateTime that is not nullable, so a log built without a date stores DateTime.MinValue.
        /// DoReexport likewise starts as false.
        /// </summary>
        public DateTime Date { get; set; }
        public int? UsersID { get; set; }
        public bool DoReexport { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class SentPayment
    {
        /// <summary>
        /// The same layout as SentOperation, pointing at payments instead of operations.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int LogID { get; set; }
        public int PPC_PaymentsID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class Setting
    {

        /// <summary>
        /// Nothing makes ParameterName unique, either alone or together with UsersID. Saving a
        /// setting twice with a plain insert leaves two rows with the same name.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
        public int? UsersID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_Distributors
    {
        [PrimaryKey]
        public int TMP_DistributorsID { get; set; }
		public string Code { get; set; }
		public string Comment { get; set; }
		public double? Discount__ { get; set; }
		public double? Limit { get; set; }
		public string Name { get; set; }
		public int? OMPClientsID { get; set; }
		/// <summary>
		/// OMPClientsID, OMPEmployeeID and WarehousesID are nullable links, with no constraints
		/// declared.
		/// </summary>
		public int? OMPEmployeeID { get; set; }
		public int? TMP_DistributorGroupsID { get; set; }
		public int? WarehousesID { get; set; }

        public string UName { get; set; }

        public string UCode { get; set; }

        public DateTime? LastInvoiceDate { get; set; }
        public string LastInvoiceDocNumber { get; set; }

        /// <summary>
        /// Kept next to the string LastInvoiceDocNumber as its own column. This class does not keep
        /// the two in agreement.
        /// </summary>
        public int? LastInvoiceDocNumberNumeric { get; set; }

        public int? RS_PARENT_WAYBILL_ID { get; set; }
        public string RS_PARENT_WAYBILL_NUMBER { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_DistributorsCommodity
    {
        [PrimaryKey]
        public int TMP_DistributorsCommodityID { get; set; }
        public int? GJ_CommodityID { get; set; }
        public int? TMP_DistributorsID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_DistributorsCommodityGroups
    {
        [PrimaryKey]
        public int TMP_DistributorsCommodityGroupsID { get; set; }
        public int? GJ_GroupsID { get; set; }
        public int? TMP_DistributorsID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_DistributorsOrganizations
    {
        /// <summary>
        /// The key property is spelled TMPDistributorsOrganizationsID without the underscore used
        /// in the class name, and sqlite-net uses it as the column name exactly as written.
        /// </summary>
        [PrimaryKey]
        public int TMPDistributorsOrganizationsID { get; set; }
        public double? BlockedBalance { get; set; }
        public int? BlockedBalanceCurrencyID { get; set; }
        public string Comment { get; set; }
        public int? OMPClientsID { get; set; }
        public int? SAP_SalePriceTypesID { get; set; }
        public int? TMP_DistributorsID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_Forwarders
    {
        [PrimaryKey]
        public int TMP_ForwardersID { get; set; }
        public string License_series_and_number { get; set; }
        public string Name { get; set; }
        public string PIN { get; set; }
        public bool? NonResident { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TMP_Vehicles
    {
        [PrimaryKey]
        public int TMP_VehiclesID { get; set; }
        public string Comment { get; set; }
        public string Mark { get; set; }
        public string Number { get; set; }

        public string UMark { get; set; }

        public string UNumber { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TransPayer
    {
        /// <summary>
        /// The key is the integer Code itself, so each code can appear only once.
        /// </summary>
        [PrimaryKey]
        public int Code { get; set; }
        public string Payer { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class TransType
    {
        /// <summary>
        /// The key is TypeID, supplied by the caller rather than generated.
        /// </summary>
        [PrimaryKey]
        public int TypeID { get; set; }
        public string Description { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class UsersOnline
    {
        /// <summary>
        /// AutoIncrement key, with UsersID allowed to be null.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int? UsersID { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class WaybillType
    {
        /// <summary>
        /// The key is OrisType. RSType is a nullable int, so a type can be stored with no RSType
        /// value.
        /// </summary>
        [PrimaryKey]
        public int OrisType { get; set; }
        public int? RSType { get; set; }

        public string Description { get; set; }
    }

	[Preserve(AllMembers = true)]
    public class Config
    {
        /// <summary>
        /// Value is always stored as text, whatever DataType says, so any conversion happens where
        /// it is read. Code has no unique constraint.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ConfigId { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        public string Value { get; set; }
        public bool IsUserEditable { get; set; }
    }
}

/// <summary>
/// Declared outside the Ixvatec.Core.Db namespace. Every member has an explicit number, so
/// reordering the members changes no value; Other is listed before Pill but is still 99. The
/// numbers 6, 17 and 18 have no name, so casting 6 gives a value that Enum.IsDefined rejects and
/// that ToString prints as "6".
/// </summary>
public enum RSUnitTypes {
	Piece = 1,
	Kilograms = 2,
	Grams = 3,
	Liter = 4,
	Tons = 5,
	Centimeter = 7,
	Meter = 8,
	Kilometer = 9,
	SquareCM =10,
	SquareM =11,
	QubeM =12,
	MilliLiter =13,
	Pack =14,
	Other =99,
	Pill =15,
	KWPH= 19,
	Service = 16 }
