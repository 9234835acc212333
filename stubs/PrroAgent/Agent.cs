/*
 * Stand-in for the PRRO agent: the state and rules of its cash register, kept in memory. It keeps
 * the register (fiscal number, organization, last receipt and Z numbers), the shift with its
 * balance, taxes and counters, every fiscal document, the Z reports, the printer setting and the
 * offline codes. Printed documents go to DIR/printed/ while a printer is set, mail to DIR/outbox/.
 * All sums are kopecks; taxes are included in prices.
 */
using System.Globalization;
using System.Text;

namespace PrroAgent;

public class AgentException(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}

public class Agent(string dataDir, bool offline)
{
    /// <summary>Tax codes as the driver's settings page numbers them.</summary>
    private static readonly (string Symbol, double Rate, string Name)[] TaxCodes =
        [("А", 0, "Без ПДВ"), ("Б", 20, "ПДВ 20%"), ("В", 14, "ПДВ 14%"), ("Г", 5, "Акциз 5%"), ("Д", 7, "ПДВ 7%")];

    private readonly Dictionary<string, Receipt> receipts = new();
    private int printedCount;

    public KasaInfo Kasa { get; } = new();
    public Shift Shift { get; private set; } = new();
    public List<ZReport> ZReports { get; } = new();
    public Receipt LastReceipt { get; private set; }
    public PrinterSetting Printer { get; private set; }
    public string SignedInCashier { get; private set; }
    public int OfflineCodes { get; private set; } = 100;
    public int PendingTransactions { get; private set; }

    public object Status() => new { OfflineCodes, PendingTransactions };

    public object SignIn(string cashier)
    {
        SignedInCashier = cashier ?? "";
        return new { cashier = SignedInCashier };
    }

    public object SetPrinter(PrinterSetting printer)
    {
        Printer = printer;
        return new { printer };
    }

    public Shift OpenShift()
    {
        if (Shift.Status == "OPENED")
            throw new AgentException(409, "Зміну вже відкрито");
        Shift = new Shift { External_id = Guid.NewGuid(), Status = "OPENED", Opened_at = DateTime.Now };
        Shift.Balance.Initial = Shift.Balance.Balance = ZReports.LastOrDefault()?.Balance.Balance ?? 0;
        Shift.Info.last_z_report_date = ZReports.LastOrDefault()?.Date;
        return Shift;
    }

    private void RequireOpenShift()
    {
        if (Shift.Status != "OPENED")
            throw new AgentException(409, "Зміну не відкрито");
    }

    public Shift CloseShift()
    {
        RequireOpenShift();
        var report = new ZReport { Number = ++Kasa.Documents_state.Last_z_report_code, Date = DateTime.Now, Balance = Shift.Balance, Taxes = Shift.Taxes };
        Print($"z-report-{report.Number}", ShiftReport($"Z-ЗВІТ № {report.Number}"));
        ZReports.Add(report);
        Shift.Status = "CLOSED";
        Shift.Info.last_z_report_date = report.Date;
        return Shift;
    }

    public object XReport()
    {
        RequireOpenShift();
        Print("x-report", ShiftReport("X-ЗВІТ"));
        return new { Shift.Balance, Shift.Taxes, Shift.Info };
    }

    public object PeriodicReport(PeriodicRequest request)
    {
        var reports = ZReports.Where(z => string.CompareOrdinal(z.Date.ToString("yyyyMMdd"), request.From) >= 0
                                          && string.CompareOrdinal(z.Date.ToString("yyyyMMdd"), request.To) <= 0).ToList();
        var text = new StringBuilder(Title()).AppendLine($"{(request.IsShort ? "СКОРОЧЕНИЙ" : "ПОВНИЙ")} ПЕРІОДИЧНИЙ ЗВІТ {request.From} - {request.To}");
        if (!request.IsShort)
            foreach (var z in reports)
                text.AppendLine($"Z № {z.Number} {z.Date:dd.MM.yyyy}: продаж {Money(z.Balance.Cash_sales + z.Balance.Card_sales)}, повернень {Money(z.Balance.Cash_returns + z.Balance.Card_returns)}");
        var sales = reports.Sum(z => z.Balance.Cash_sales + z.Balance.Card_sales);
        var returns = reports.Sum(z => z.Balance.Cash_returns + z.Balance.Card_returns);
        text.AppendLine($"Z-звітів: {reports.Count}").AppendLine($"Продаж: {Money(sales)}").AppendLine($"Повернень: {Money(returns)}");
        Print("periodic-report", text.ToString());
        return new { request.From, request.To, request.IsShort, Count = reports.Count, Sales = sales, Returns = returns, Reports = request.IsShort ? null : reports };
    }

    public Receipt Find(string id) =>
        receipts.TryGetValue(id, out var receipt) ? receipt : throw new AgentException(404, $"Чек {id} не знайдено");

    /// <summary>Registers a sale or return receipt (a return when its goods are returns).</summary>
    public Receipt Sell(Receipt receipt)
    {
        RequireOpenShift();
        receipt.Goods ??= [];
        receipt.Discounts ??= [];
        receipt.Payments ??= [];
        foreach (var code in receipt.Goods.SelectMany(g => g.Taxes ?? []).Where(c => c < 0 || c >= TaxCodes.Length))
            throw new AgentException(400, $"Невідомий податковий код {code}");

        double subtotal = 0;
        foreach (var good in receipt.Goods)
        {
            good.Discounts ??= [];
            good.Cost = (long)Math.Round(good.Price * good.Quantity);
            var discount = Math.Round(good.Discount) + Adjustments(good.Discounts, DiscountType.DISCOUNT, good.Cost);
            good.Sum = (long)(good.Cost - discount + Adjustments(good.Discounts, DiscountType.EXTRA_CHARGE, good.Cost));
            subtotal += good.Sum;
        }
        var total = (long)(subtotal - Adjustments(receipt.Discounts, DiscountType.DISCOUNT, subtotal)
                                    + Adjustments(receipt.Discounts, DiscountType.EXTRA_CHARGE, subtotal));
        var paid = (long)receipt.Payments.Sum(p => Math.Round(p.Value));
        var cashless = (long)receipt.Payments.Where(p => p.Type != "CASH").Sum(p => Math.Round(p.Value));
        if (paid < total)
            throw new AgentException(400, $"Сума оплат {Money(paid)} менша за суму чека {Money(total)}");
        if (cashless > total)
            throw new AgentException(400, $"Решта з безготівкової оплати неможлива: {Money(cashless)} більше за суму чека {Money(total)}");

        // the receipt discounts and markups are spread over the goods by their sums, the last takes the remainder
        var rest = total - (long)subtotal;
        foreach (var good in receipt.Goods)
        {
            var share = good == receipt.Goods[^1] ? rest : subtotal == 0 ? 0 : (long)Math.Round((total - subtotal) * good.Sum / subtotal);
            good.Sum += share;
            rest -= share;
        }

        var isReturn = receipt.Goods.Any(g => g.IsReturn);
        receipt.Type = isReturn ? "RETURN" : "SELL";
        receipt.PayloadResponse = new Totals { TotalSum = total, TotalPayment = paid, TotalRest = paid - total };
        Register(receipt);

        var change = paid - total;
        var info = Shift.Info;
        foreach (var payment in receipt.Payments)
        {
            var value = (long)Math.Round(payment.Value);
            if (payment.Type == "CASH")
            {
                var given = Math.Min(change, value);
                (value, change) = (value - given, change - given);
            }
            var byLabel = isReturn ? info.Returns : info.Payments;
            byLabel[payment.Label ?? ""] = byLabel.GetValueOrDefault(payment.Label ?? "") + value;
            var cash = payment.Type == "CASH";
            var balance = Shift.Balance;
            if (isReturn)
            {
                if (cash) { balance.Cash_returns += value; balance.Balance -= value; }
                else { balance.Card_returns += value; info.ActiveBalance.CardReturns += value; }
            }
            else if (cash) { balance.Cash_sales += value; balance.Balance += value; }
            else balance.Card_sales += value;
        }
        if (isReturn) info.ReturnReceiptsCount++; else info.SaleReceiptsCount++;

        foreach (var good in receipt.Goods)
        {
            var codes = good.Taxes ?? [];
            var rates = codes.Sum(c => TaxCodes[c].Rate);
            foreach (var code in codes)
            {
                var tax = Shift.Taxes.FirstOrDefault(t => t.Symbol == TaxCodes[code].Symbol);
                if (tax == null)
                    Shift.Taxes.Add(tax = new ShiftTax { Symbol = TaxCodes[code].Symbol, Name = TaxCodes[code].Name });
                var amount = (long)Math.Round(good.Sum * TaxCodes[code].Rate / (100 + rates));
                if (isReturn) { tax.Returns += amount; tax.Returns_turnover += good.Sum; }
                else { tax.Sales += amount; tax.Sales_turnover += good.Sum; }
            }
        }

        receipt.Text = ReceiptText(receipt);
        if (receipt.Print)
            Print($"receipt-{receipt.Number}", receipt.Text);
        if (!string.IsNullOrEmpty(receipt.Email))
            Mail(receipt.Email, receipt);
        if (!string.IsNullOrEmpty(receipt.Phone))
            Mail(receipt.Phone, receipt);
        return receipt;
    }

    private static double Adjustments(IEnumerable<Discount> list, DiscountType type, double baseSum) =>
        list.Where(d => d.Type == type).Sum(d => d.Mode == DiscountMode.PERCENT ? Math.Round(baseSum * d.Value / 100) : Math.Round(d.Value));

    /// <summary>Service in (sum &gt; 0) or out (sum &lt; 0).</summary>
    public Receipt Service(long sum)
    {
        RequireOpenShift();
        if (sum < 0)
            RequireCash(-sum);
        var receipt = new Receipt { Type = sum < 0 ? "SERVICE_OUT" : "SERVICE_IN", PayloadResponse = new Totals { TotalSum = Math.Abs(sum), TotalPayment = Math.Abs(sum) } };
        Register(receipt);
        Shift.Balance.Balance += sum;
        if (sum < 0) Shift.Balance.Service_out += -sum; else Shift.Balance.Service_in += sum;
        receipt.Text = new StringBuilder(Title()).AppendLine(sum < 0 ? "СЛУЖБОВА ВИДАЧА" : "СЛУЖБОВЕ ВНЕСЕННЯ")
            .AppendLine($"СУМА: {Money(Math.Abs(sum))}").Append(Footer(receipt)).ToString();
        Print($"receipt-{receipt.Number}", receipt.Text);
        return receipt;
    }

    /// <summary>Cash given out of the drawer against a card payment.</summary>
    public Receipt Withdrawal(Receipt receipt)
    {
        RequireOpenShift();
        var payment = receipt.Payments?.FirstOrDefault() ?? throw new AgentException(400, "Немає оплати карткою");
        var cash = (long)Math.Round(payment.Value);
        var commission = (long)Math.Round(payment.Commission);
        RequireCash(cash);
        receipt.Type = "CASH_WITHDRAWAL";
        receipt.Goods = [];
        receipt.Discounts = [];
        receipt.PayloadResponse = new Totals { TotalSum = cash + commission, TotalPayment = cash + commission };
        Register(receipt);
        Shift.Balance.Balance -= cash;
        Shift.Info.CashWithdrawalReceiptsCount++;
        Shift.Info.ActiveBalance.CashWithdrawal += cash;
        Shift.Info.ActiveBalance.CashWithdrawalCommission += commission;
        receipt.Text = new StringBuilder(Title()).AppendLine("ВИДАЧА ГОТІВКИ")
            .AppendLine($"Сума: {Money(cash)}").AppendLine($"Комісія: {Money(commission)}")
            .AppendLine($"{payment.Label}: {Money(cash + commission)} {payment.CardMask}").Append(Footer(receipt)).ToString();
        if (receipt.Print)
            Print($"receipt-{receipt.Number}", receipt.Text);
        return receipt;
    }

    private void RequireCash(long sum)
    {
        if (sum > Shift.Balance.Balance)
            throw new AgentException(400, $"Сума видачі {Money(sum)} більша за готівку в касі {Money(Shift.Balance.Balance)}");
    }

    public object NonFiscal(NonFiscalRequest request)
    {
        var text = (request.Text ?? "") + (string.IsNullOrEmpty(request.Barcode) ? "" : Environment.NewLine + request.Barcode);
        return new { printed = Print("nonfiscal", text) };
    }

    public object Copy(string id) => new { printed = Print($"copy-{Find(id).Number}", "КОПІЯ" + Environment.NewLine + Find(id).Text) };

    public object Email(string id, string email) => new { sent = Mail(email, Find(id)) };

    /// <summary>Numbers the fiscal document, gives it a fiscal code (offline, one of the codes) and keeps it.</summary>
    private void Register(Receipt receipt)
    {
        if (offline && OfflineCodes == 0)
            throw new AgentException(409, "Офлайн-коди вичерпано");
        var number = ++Kasa.Documents_state.Last_receipt_code;
        receipt.Number = number;
        receipt.ExternalId = Guid.NewGuid().ToString();
        receipt.Created_at = DateTime.Now;
        receipt.Offline = offline;
        if (offline)
        {
            receipt.FiscalCode = $"{Kasa.Cash_register.Fiscal_number}.{number}.{OfflineCodes--}";
            PendingTransactions++;
        }
        else
            receipt.FiscalCode = $"{Kasa.Cash_register.Fiscal_number}{number:D7}";
        receipt.QRTaxUrl = $"https://cabinet.tax.gov.ua/cashregs/check?id={receipt.FiscalCode}&fn={Kasa.Cash_register.Fiscal_number}" +
                           $"&date={receipt.Created_at:yyyyMMdd}&time={receipt.Created_at:HHmmss}&sm={Money(receipt.PayloadResponse.TotalSum)}";
        receipts[receipt.ExternalId] = receipt;
        LastReceipt = receipt;
    }

    private bool Print(string name, string text)
    {
        if (Printer == null)
            return false;
        Directory.CreateDirectory(Path.Combine(dataDir, "printed"));
        File.WriteAllText(Path.Combine(dataDir, "printed", $"{++printedCount:D4}-{name}.txt"), text);
        return true;
    }

    private bool Mail(string address, Receipt receipt)
    {
        Directory.CreateDirectory(Path.Combine(dataDir, "outbox"));
        File.WriteAllText(Path.Combine(dataDir, "outbox", $"{receipt.Number}-{address}.txt"), receipt.Text);
        return true;
    }

    private static string Money(long kopecks) => (kopecks / 100m).ToString("0.00", CultureInfo.InvariantCulture);

    private string Title() =>
        $"{Kasa.Organization.Title}{Environment.NewLine}{Kasa.Organization.Address}{Environment.NewLine}ПН {Kasa.Organization.Tax_number}{Environment.NewLine}" +
        $"ФН ПРРО {Kasa.Cash_register.Fiscal_number} {Kasa.Cash_register.Title}{Environment.NewLine}";

    private static string Footer(Receipt receipt) =>
        $"ЧЕК № {receipt.Number}{Environment.NewLine}ФН чека {receipt.FiscalCode}{Environment.NewLine}{receipt.Created_at:dd.MM.yyyy HH:mm:ss}{Environment.NewLine}" +
        $"{(receipt.Offline ? "ОФЛАЙН" : "ОНЛАЙН")}{Environment.NewLine}ФІСКАЛЬНИЙ ЧЕК{Environment.NewLine}";

    private string ReceiptText(Receipt receipt)
    {
        var text = new StringBuilder(Title());
        if (!string.IsNullOrEmpty(receipt.Header)) text.AppendLine(receipt.Header.TrimEnd());
        if (receipt.IsPawnshop) text.AppendLine("ЛОМБАРД");
        text.AppendLine(receipt.Type == "RETURN" ? "ВИДАТКОВИЙ ЧЕК (ПОВЕРНЕННЯ)" : "ЧЕК ПРОДАЖУ");
        if (!string.IsNullOrEmpty(receipt.RelatedReceiptId)) text.AppendLine($"До чека {receipt.RelatedReceiptId}");
        text.AppendLine($"Касир: {receipt.Cashier}");
        foreach (var good in receipt.Goods)
        {
            text.AppendLine($"{good.Name} {good.Quantity.ToString(CultureInfo.InvariantCulture)} x {Money((long)good.Price)} = {Money(good.Cost)} " +
                            string.Concat((good.Taxes ?? []).Select(c => TaxCodes[c].Symbol)));
            if (good.Sum != good.Cost) text.AppendLine($"  до сплати {Money(good.Sum)}");
        }
        foreach (var discount in receipt.Discounts)
            text.AppendLine($"{discount.Name} {(discount.Mode == DiscountMode.PERCENT ? discount.Value + "%" : Money((long)discount.Value))}");
        text.AppendLine($"СУМА: {Money(receipt.PayloadResponse.TotalSum)}");
        foreach (var payment in receipt.Payments)
            text.AppendLine($"{payment.Label}: {Money((long)Math.Round(payment.Value))} {payment.CardMask} {payment.AuthCode}".TrimEnd());
        text.AppendLine($"РЕШТА: {Money(receipt.PayloadResponse.TotalRest)}");
        if (!string.IsNullOrEmpty(receipt.Footer)) text.AppendLine(receipt.Footer.TrimEnd());
        if (!string.IsNullOrEmpty(receipt.Barcode)) text.AppendLine(receipt.Barcode);
        return text.Append(Footer(receipt)).ToString();
    }

    private string ShiftReport(string title)
    {
        var b = Shift.Balance;
        var text = new StringBuilder(Title()).AppendLine(title)
            .AppendLine($"Чеків продажу: {Shift.Info.SaleReceiptsCount}, повернення: {Shift.Info.ReturnReceiptsCount}")
            .AppendLine($"Готівка на початок: {Money(b.Initial)}")
            .AppendLine($"Продаж готівкою: {Money(b.Cash_sales)}, карткою: {Money(b.Card_sales)}")
            .AppendLine($"Повернення готівкою: {Money(b.Cash_returns)}, карткою: {Money(b.Card_returns)}")
            .AppendLine($"Службове внесення: {Money(b.Service_in)}, видача: {Money(b.Service_out)}")
            .AppendLine($"Видача готівки: {Money(Shift.Info.ActiveBalance.CashWithdrawal)}");
        foreach (var tax in Shift.Taxes)
            text.AppendLine($"{tax.Symbol} {tax.Name}: оборот {Money(tax.Sales_turnover)}, податок {Money(tax.Sales)}; повернення {Money(tax.Returns_turnover)}, податок {Money(tax.Returns)}");
        return text.AppendLine($"Готівка в касі: {Money(b.Balance)}").ToString();
    }
}
