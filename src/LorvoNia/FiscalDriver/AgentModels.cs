/*
 * The data the driver exchanges with the PRRO agent: what it sends (the open receipt with its
 * goods, discounts and payments) and what it keeps from the agent's answers (kasa info, shift,
 * shift info, status and the last receipt). All sums are kopecks.
 */
using System;
using System.Collections.Generic;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// Chooses how DiscountPayload.Value is read: PERCENT makes it a percentage and VALUE makes it
    /// a sum in kopecks. The explicit numbers fix each member's integer value, so reordering the
    /// members would not change it.
    /// </summary>
    public enum DiscountMode
    {
        PERCENT = 0,
        VALUE = 1,
    }

    /// <summary>
    /// Says whether a DiscountPayload lowers the sum (DISCOUNT) or raises it (EXTRA_CHARGE). Either
    /// way, the amount comes from the same Value and Mode.
    /// </summary>
    public enum DiscountType
    {
        DISCOUNT = 0,
        EXTRA_CHARGE = 1,
    }

    /// <summary>
    /// Знижка або надбавка: відсоток (PERCENT) або сума в копійках (VALUE).
    /// </summary>
    public class DiscountPayload
    {
        public DiscountMode Mode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Read through Mode. Under PERCENT, 10 means ten percent. Under VALUE, 10 means ten
        /// kopecks. The type is double, so fractional percentages fit.
        /// </summary>
        public double Value { get; set; }
        public DiscountType Type { get; set; }
        /// <summary>
        /// Tax codes the discount applies to. The property starts as null and stays null unless a
        /// caller fills it.
        /// </summary>
        public List<int> Tax_codes { get; set; }
    }

    /// <summary>
    /// Оплата чека: готівка (CASH) або безготівкова (CASHLESS) з даними картки.
    /// </summary>
    public class CardPayment
    {
        /// <summary>
        /// The shown code uses the strings "CASH" and "CASHLESS" here.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Sum in kopecks. CashWithdrawalReceipt builds it as Math.Round(hryvnias * 100), so 150.25
        /// hryvnias becomes 15025.
        /// </summary>
        public double Value { get; set; }
        /// <summary>
        /// Name of the payment form, taken from Config.Driver.Payments by payment type index.
        /// </summary>
        public string Label { get; set; }
        public string CardMask { get; set; }
        public string BankName { get; set; }
        public string AuthCode { get; set; }
        public string Rrn { get; set; }
        public string PaymentSystem { get; set; }
        public string OwnerName { get; set; }
        public string Terminal { get; set; }
        public string AcquirerAndSeller { get; set; }
        public string ReceiptNo { get; set; }
        public bool SignatureRequired { get; set; }
        /// <summary>
        /// Commission in kopecks, derived the same way as Value.
        /// </summary>
        public double Commission { get; set; }
        public bool PawnshopIsReturn { get; set; }
    }

    /// <summary>
    /// Argument of CloseReceipt. Its Payments and Print are copied onto the open receipt. A
    /// non-null RelatedReceiptId here takes precedence over the one set by SetRelatedReceipt.
    /// </summary>
    public class PaymentInfoEx
    {
        public List<CardPayment> Payments { get; set; }
        public bool Print { get; set; }
        public string RelatedReceiptId { get; set; }
    }

    /// <summary>
    /// Товар відкритого чека.
    /// </summary>
    public class GoodPayload
    {
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Price in kopecks for one unit, as passed to AddReceiptItem.
        /// </summary>
        public double Price { get; set; }
        public double Quantity { get; set; }
        /// <summary>
        /// AddReceiptItem stores the caller's list instance itself, not a copy.
        /// </summary>
        public List<int> Taxes { get; set; }
        /// <summary>
        /// Item discount in kopecks.
        /// </summary>
        public double Discount { get; set; }
        public bool IsReturn { get; set; }
        public string Barcode { get; set; }
        public string Uktzed { get; set; }
        /// <summary>
        /// AddReceiptItem stores a copy here, because it clears its own list right after adding the
        /// item.
        /// </summary>
        public List<string> ExciseBarcodes { get; set; }
        /// <summary>
        /// Starts non-null so that AttachItemDiscounts can call AddRange without a null check.
        /// </summary>
        public List<DiscountPayload> Discounts { get; set; } = new List<DiscountPayload>();
    }

    /// <summary>
    /// Відкритий чек, що зберігається локально до реєстрації в агенті.
    /// </summary>
    public class ReceiptPayload
    {
        public string Cashier { get; set; }
        public string Comment { get; set; }
        public bool IsPawnshop { get; set; }
        /// <summary>
        /// Both lists start empty, so AddReceiptItem and UpdateReceipt can append to them straight
        /// after OpenReceipt.
        /// </summary>
        public List<GoodPayload> Goods { get; set; } = new List<GoodPayload>();
        public List<DiscountPayload> Discounts { get; set; } = new List<DiscountPayload>();
        public string Header { get; set; }
        public string Footer { get; set; }
        public string Barcode { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string RelatedReceiptId { get; set; }
        /// <summary>
        /// Remains null until CloseReceipt copies in the payments from its PaymentInfoEx argument.
        /// </summary>
        public List<CardPayment> Payments { get; set; }
        public bool Print { get; set; }
    }

    public class CashRegister
    {
        /// <summary>
        /// The underscore names match the agent's snake_case JSON fields. When reading, Newtonsoft
        /// matches property names without regard to case.
        /// </summary>
        public Guid External_id { get; set; }
        public string Fiscal_number { get; set; }
        public string Title { get; set; }
    }

    public class Organization
    {
        public string Title { get; set; }
        public string Address { get; set; }
        public string Tax_number { get; set; }
    }

    public class DocumentsState
    {
        /// <summary>
        /// CloseShift re-reads the kasa info so that these counters reflect the new Z-report.
        /// </summary>
        public int Last_receipt_code { get; set; }
        public int Last_z_report_code { get; set; }
    }

    public class KasaInfo
    {
        public CashRegister Cash_register { get; set; }
        public Organization Organization { get; set; }
        public DocumentsState Documents_state { get; set; }
    }

    public class ShiftBalance
    {
        /// <summary>
        /// Every balance field is in kopecks.
        /// </summary>
        public long Initial { get; set; }
        public long Balance { get; set; }
        public long Cash_sales { get; set; }
        public long Card_sales { get; set; }
        public long Cash_returns { get; set; }
        public long Card_returns { get; set; }
        public long Service_in { get; set; }
        public long Service_out { get; set; }
    }

    public class ShiftTax
    {
        public string Symbol { get; set; }
        public long Sales { get; set; }
        public long Returns { get; set; }
        public long Sales_turnover { get; set; }
        public long Returns_turnover { get; set; }
    }

    public class Shift
    {
        public Guid External_id { get; set; }
        /// <summary>
        /// Starts as CLOSED, so a Shift the agent never filled counts as closed. KeepShift derives
        /// isShiftOpen from this value.
        /// </summary>
        public ShiftStatus Status { get; set; } = ShiftStatus.CLOSED;
        public ShiftBalance Balance { get; set; } = new ShiftBalance();
        public List<ShiftTax> Taxes { get; set; } = new List<ShiftTax>();
    }

    public class ActiveBalance
    {
        public long CardReturns { get; set; }
        public long CashWithdrawal { get; set; }
        public long CashWithdrawalCommission { get; set; }
    }

    public class ShiftInfo
    {
        public int SaleReceiptsCount { get; set; }
        public int ReturnReceiptsCount { get; set; }
        public int CashWithdrawalReceiptsCount { get; set; }
        /// <summary>
        /// Keyed by payment form, with sums in kopecks. The values are nullable, so a form may be
        /// present with no sum.
        /// </summary>
        public Dictionary<string, long?> Payments { get; set; } = new Dictionary<string, long?>();
        public Dictionary<string, long?> Returns { get; set; } = new Dictionary<string, long?>();
        public ActiveBalance ActiveBalance { get; set; } = new ActiveBalance();
        /// <summary>
        /// Remains null when the agent gives no date for the last Z-report.
        /// </summary>
        public DateTime? last_z_report_date { get; set; }
    }

    public class KasaStatus
    {
        public int OfflineCodes { get; set; }
        public int PendingTransactions { get; set; }
    }

    public class ReceiptTotals
    {
        public long TotalSum { get; set; }
        public long TotalPayment { get; set; }
        public long TotalRest { get; set; }
    }

    public class ReceiptResponse
    {
        public string ExternalId { get; set; }
        public string FiscalCode { get; set; }
        public string QRTaxUrl { get; set; }
        /// <summary>
        /// Created up front so that a ReceiptResponse without totals still has a ReceiptTotals to
        /// read.
        /// </summary>
        public ReceiptTotals PayloadResponse { get; set; } = new ReceiptTotals();
    }
}
