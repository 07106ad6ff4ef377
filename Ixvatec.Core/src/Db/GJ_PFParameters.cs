/*
 * Holds a sqlite-net row of GJ_PFParameters settings. These include integer account IDs and
 * memorial numbers, Chk and Use flags for cash-in, cash-out and payment-order entries, print
 * quantities and display switches. Apart from the key, every column is nullable, so an unset value
 * reads back as null and each reader chooses its own default.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    /// <summary>
    /// Preserve stops the linker from removing these properties, which sqlite-net reaches only by
    /// reflection.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class GJ_PFParameters
    {
        /// <summary>
        /// The key is set by the caller, not by SQLite, so inserting a second row with an existing
        /// ID fails on the key.
        /// </summary>
        [PrimaryKey]
        public int GJ_PFParametersID { get; set; }
        public int? BankAccID { get; set; }

        public int? BankNationalAccID { get; set; }

        public int? CashAccID { get; set; }

        public int? CashInMemorial { get; set; }

        public int? CashInPayerAccAdvanceID { get; set; }

        public int? CashInPayerAccID { get; set; }

        public int? CashInPayerKdrAccAdvanceID { get; set; }

        public int? CashInPayerKdrAccID { get; set; }

        /// <summary>
        /// Flags such as this one are bool?, so they have three states: true, false and null. A
        /// test written as == true treats null as false, while a test written as == false does not
        /// match null either.
        /// </summary>
        public bool? CashInUseCashAccForDocNumber { get; set; }

        public bool? CashInUseLastRecordInfo { get; set; }

        public int? CashNationalAccID { get; set; }

        public int? CashOutMemorial { get; set; }

        public int? CashOutReceiverAccAdvanceID { get; set; }

        public int? CashOutReceiverAccID { get; set; }

        public int? CashOutReceiverKdrAccAdvanceID { get; set; }

        public int? CashOutReceiverKdrAccID { get; set; }

        public bool? CashOutUseCashAccForDocNumber { get; set; }

        public bool? CashOutUseLastRecordInfo { get; set; }

        /// <summary>
        /// Each Chk flag has an account ID field with a matching name, but the class ties no value
        /// to another, so a flag can be true while its ID is null.
        /// </summary>
        public bool? ChkCashInPayerAcc { get; set; }

        public bool? ChkCashInPayerAccAdvance { get; set; }

        public bool? ChkCashInPayerKdrAcc { get; set; }

        public bool? ChkCashInPayerKdrAccAdvance { get; set; }

        public bool? ChkCashOutReceiverAcc { get; set; }

        public bool? ChkCashOutReceiverAccAdvance { get; set; }

        public bool? ChkCashOutReceiverKdrAcc { get; set; }

        public bool? ChkCashOutReceiverKdrAccAdvance { get; set; }

        public bool? ChkCredit_cards_Payer_Emp { get; set; }

        public bool? ChkCredit_cards_Payer_Org { get; set; }

        public bool? ChkPOGelReceiverAcc { get; set; }

        public bool? ChkPOGelReceiverAccAdvance { get; set; }

        public bool? ChkPOGelReceiverKdrAcc { get; set; }

        public bool? ChkPOGelReceiverKdrAccAdvance { get; set; }

        public bool? ChkPOReceiverAcc { get; set; }

        public bool? ChkPOReceiverAccAdvance { get; set; }

        public bool? ChkPOReceiverKdrAcc { get; set; }

        public bool? ChkPOReceiverKdrAccAdvance { get; set; }

        public int? Credit_cards_Payer_Emp_Parent_AccountsID { get; set; }

        public int? Credit_cards_Payer_Org_Parent_AccountsID { get; set; }

        public bool? ExistsPaymentOrder { get; set; }

        public bool? ExistsPaymentQuery { get; set; }

        /// <summary>
        /// ExportType is a plain int? with no enum attached in this class.
        /// </summary>
        public int? ExportType { get; set; }

        public int? LossAccID { get; set; }

        public int? LossMemorial { get; set; }

        public bool? MakeBudgetEntries { get; set; }

        public int? POGelMemorial { get; set; }

        public int? POGelReceiverAccAdvanceID { get; set; }

        public int? POGelReceiverAccID { get; set; }

        public int? POGelReceiverKdrAccAdvanceID { get; set; }

        public int? POGelReceiverKdrAccID { get; set; }

        public bool? POGelUseLastRecordInfo { get; set; }

        public int? POMemorial { get; set; }

        public int? POReceiverAccAdvanceID { get; set; }

        public int? POReceiverAccID { get; set; }

        public int? POReceiverKdrAccAdvanceID { get; set; }

        public int? POReceiverKdrAccID { get; set; }

        public bool? POUseLastRecordInfo { get; set; }

        /// <summary>
        /// Print quantities are int?, so null and 0 are distinct stored values.
        /// </summary>
        public int? PrintQtyForegnCurrTransfer { get; set; }

        public int? PrintQtyTransfer { get; set; }

        public int? PrintQtyTransferQuery { get; set; }

        public bool? ShowAgreement { get; set; }

        public bool? ShowPersonsFromHR { get; set; }

        public bool? ShowPersonsFromPF { get; set; }

        public bool? ShowPersonsFromSalaries { get; set; }

        public bool? UseSalaryEmployees { get; set; }

        public bool? CashInAllowBlankDocNumber { get; set; }

        public bool? CashOutAllowBlankDocNumber { get; set; }

        public bool? POAllowBlankDocNumber { get; set; }

        public bool? POGelAllowBlankDocNumber { get; set; }

        /// <summary>
        /// This is the only string column here, and it stores null when unset.
        /// </summary>
        public string CommodityFieldNameForVATReport { get; set; }

        public bool? CalcVATByTotalAmount { get; set; }

    }
}
