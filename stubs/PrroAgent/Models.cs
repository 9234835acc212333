/*
 * Stand-in for the PRRO agent: the objects its API reads and answers. Property names are the
 * agent's JSON names.
 */
namespace PrroAgent;

public enum DiscountMode { PERCENT, VALUE }

public enum DiscountType { DISCOUNT, EXTRA_CHARGE }

public class CashRegister
{
    public Guid External_id { get; set; } = Guid.NewGuid();
    public string Fiscal_number { get; set; } = "4000000001";
    public string Title { get; set; } = "Каса 1";
}

public class Organization
{
    public string Title { get; set; } = "ТОВ \"Тестова організація\"";
    public string Address { get; set; } = "м. Київ, вул. Тестова, 1";
    public string Tax_number { get; set; } = "1234567890";
}

public class DocumentsState
{
    public int Last_receipt_code { get; set; }
    public int Last_z_report_code { get; set; }
}

public class KasaInfo
{
    public CashRegister Cash_register { get; set; } = new();
    public Organization Organization { get; set; } = new();
    public DocumentsState Documents_state { get; set; } = new();
}

public class ShiftBalance
{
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
    public string Name { get; set; }
    public long Sales { get; set; }
    public long Returns { get; set; }
    public long Sales_turnover { get; set; }
    public long Returns_turnover { get; set; }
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
    public Dictionary<string, long> Payments { get; set; } = new();
    public Dictionary<string, long> Returns { get; set; } = new();
    public ActiveBalance ActiveBalance { get; set; } = new();
    public DateTime? last_z_report_date { get; set; }
}

public class Shift
{
    public Guid External_id { get; set; }
    public string Status { get; set; } = "CLOSED";
    public DateTime? Opened_at { get; set; }
    public ShiftBalance Balance { get; set; } = new();
    public List<ShiftTax> Taxes { get; set; } = new();
    [System.Text.Json.Serialization.JsonIgnore]
    public ShiftInfo Info { get; set; } = new();
}

public class ZReport
{
    public int Number { get; set; }
    public DateTime Date { get; set; }
    public ShiftBalance Balance { get; set; }
    public List<ShiftTax> Taxes { get; set; }
}

public class Discount
{
    public DiscountMode Mode { get; set; }
    public string Name { get; set; }
    public double Value { get; set; }
    public DiscountType Type { get; set; }
    public List<int> Tax_codes { get; set; }
}

public class Good
{
    public string Name { get; set; }
    public string Code { get; set; }
    public double Price { get; set; }
    public double Quantity { get; set; }
    public List<int> Taxes { get; set; }
    public double Discount { get; set; }
    public bool IsReturn { get; set; }
    public string Barcode { get; set; }
    public string Uktzed { get; set; }
    public List<string> ExciseBarcodes { get; set; }
    public List<Discount> Discounts { get; set; }
    /// <summary>Price x quantity.</summary>
    public long Cost { get; set; }
    /// <summary>What the good comes to after its own and its share of the receipt's discounts and markups.</summary>
    public long Sum { get; set; }
}

public class Payment
{
    public string Type { get; set; }
    public double Value { get; set; }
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
    public double Commission { get; set; }
    public bool PawnshopIsReturn { get; set; }
}

public class Totals
{
    public long TotalSum { get; set; }
    public long TotalPayment { get; set; }
    public long TotalRest { get; set; }
}

/// <summary>A fiscal document: as the driver sends it, and what the agent adds.</summary>
public class Receipt
{
    public string ExternalId { get; set; }
    public string FiscalCode { get; set; }
    public string QRTaxUrl { get; set; }
    public int Number { get; set; }
    public string Type { get; set; }
    public DateTime Created_at { get; set; }
    public bool Offline { get; set; }
    public string Cashier { get; set; }
    public string Comment { get; set; }
    public bool IsPawnshop { get; set; }
    public List<Good> Goods { get; set; }
    public List<Discount> Discounts { get; set; }
    public string Header { get; set; }
    public string Footer { get; set; }
    public string Barcode { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public string RelatedReceiptId { get; set; }
    public List<Payment> Payments { get; set; }
    public bool Print { get; set; }
    public Totals PayloadResponse { get; set; }
    [System.Text.Json.Serialization.JsonIgnore]
    public string Text { get; set; }
}

public class PrinterSetting
{
    public string Type { get; set; }
    public string Name { get; set; }
    public decimal? QrScale { get; set; }
}

public class SignInRequest { public string Cashier { get; set; } }
public class ServiceRequest { public long Sum { get; set; } }
public class NonFiscalRequest { public string Text { get; set; } public string Barcode { get; set; } }
public class PeriodicRequest { public string From { get; set; } public string To { get; set; } public bool IsShort { get; set; } }
public class EmailRequest { public string Email { get; set; } }
