using LorvoNia.FiscalDriver;
using Xunit;

namespace Lorvonia.Tests;

/// <summary>Lorvonia.ICS_EP_08: one test a job.</summary>
public class IcsDriverTests
{
    /// <summary>
    /// Date text for the periodic report calls that take strings, in yyyyMMdd.
    /// </summary>
    private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

    /// <summary>A cash sale of one good at 20% VAT; sums in kopecks.</summary>
    internal static void Sell(CSFPDriver ics, int price, uint paid, byte form = 3)
    {
        // Opens the receipt, sells one item, pays and closes. Form 3 is the Готівка form, and a
        // test passes a different form or paid sum when it needs one.
        Assert.True(ics.FPOpenReceipt());
        Assert.True(ics.FPSaleItemStr(1, 0, false, false, false, price, 1, "Кава", "1"));
        Assert.True(ics.FPPayment(form, paid, false, true, ""));
        Assert.True(ics.FPCloseReceipt(), ics.prGetErrorText);
    }

    [Fact]
    public void ConnectsToTheInstanceOfAPort()
    {
        using var agent = new TestAgent();
        using var other = new TestAgent();
        // The second agent gets an instance folder too, so InitFromCustomPortEx can move the same
        // driver to it below.
        other.AddInstance();
        var ics = agent.Ics();
        Assert.Equal(0, ics.FPInitialize());
        Assert.True(ics.FPOpen(1, 9600, 1, 1));
        // FPInitialize and FPOpenStr report success as 0, while the bool calls report true.
        Assert.Equal(0, ics.FPOpenStr("COM1", 9600, 1, 1, false));
        Assert.True(ics.FPGetCurrentStatus());
        // The cashier registered here is the one the agent stores on the next receipt.
        Assert.True(ics.FPRegisterCashier(1, "Олена", 0));
        Sell(ics, 1000, 1000);
        Assert.Equal("Олена", agent.State.LastReceipt.Cashier);

        Assert.True(ics.InitFromCustomPortEx(other.PortText));
        Sell(ics, 2000, 2000);
        Assert.Equal(2000, other.State.LastReceipt.PayloadResponse.TotalSum);
        // The first agent's shift still holds a single payment, so the 2000 sale went only to the
        // other agent.
        Assert.Single(agent.State.Shift.Info.Payments);
        // No instance folder exists for port 1, so switching to it fails.
        Assert.False(ics.InitFromCustomPortEx("1"));
        Assert.True(ics.FPClose());
    }

    [Fact]
    public void TheOpenReceiptsRegistersFollowItsGoodsDiscountsAndPayments()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Assert.True(ics.FPOpenReceipt());
        Assert.True(ics.FPSaleItemStr(2, 0, false, false, false, 2550, 1, "Хліб", "101"));
        // The 10 given here is stored as a 10 percent discount on Хліб, the item before it.
        Assert.True(ics.FPMakeDiscount(true, true, 10, ""));
        // A barcode added before an item attaches to that next item, Молоко.
        Assert.True(ics.AddItemBarcode("4820000000001"));
        Assert.True(ics.FPSaleItemExtStr(1, 0, false, false, false, 4000, 0, "Молоко", "102", 500));
        Assert.Equal(0, ics.FPSaleItem(500, 3, false, false, false, 1000, 0, "Цукор", 103, false));
        Assert.True(ics.FPMakeMarkup(false, false, 100, "Пакет"));
        Assert.True(ics.FPCommentLine("Дякуємо", false));
        Assert.True(ics.FPCommentLineToFooter("До зустрічі"));
        Assert.True(ics.FPPrintBarcodeOnReceipt("QR-2"));

        // Trace: items 2 × 2550 + 4000 + 0.5 × 1000 = 9600; discounts are 10% of 5100 = 510, plus
        // the 500 passed last to FPSaleItemExtStr, which makes 1010; with the markup of 100 the
        // total is 9600 − 1010 + 100 = 8690 over three items.
        Assert.Equal((9600L, 1010L, 100L, 8690L, (byte)3), (ics.prItemCost, ics.prSumDiscount, ics.prSumMarkup, ics.prSumTotal, ics.prCurReceiptItemCount));
        // Renaming form 0 sets the label of the card payment made in form 0 below.
        Assert.True(ics.FPSetPaymentName(0, "Термінал"));
        Assert.True(ics.FPPayment(3, 5000, false, true, ""));
        // Paying 5000 in form 3 against 8690 leaves 3690 due; the card pays exactly that, bringing
        // the balance to 0.
        Assert.Equal(3690L, ics.prSumBalance);
        Assert.Equal(0, ics.FPPaymentByCard(0, 3690, false, true, "4111 **** 1111", "A1", false));
        Assert.Equal((0L, 5000UL, 3690UL), (ics.prSumBalance, ics.prCurReceiptPayForm4Sum, ics.prCurReceiptPayForm1Sum));
        Assert.Equal("5000", ics.prCurReceiptPayForm4SumStr);
        Assert.True(ics.FPCloseReceipt(), ics.prGetErrorText);

        var receipt = agent.State.LastReceipt;
        Assert.Equal(8690, receipt.PayloadResponse.TotalSum);
        // Payments appear in the order they were made.
        Assert.Equal(["Готівка", "Термінал"], receipt.Payments.Select(p => p.Label));
        Assert.Equal(("4111 **** 1111", "A1"), (receipt.Payments[1].CardMask, receipt.Payments[1].AuthCode));
        Assert.Equal((10d, "4820000000001", 0.5), (receipt.Goods[0].Discounts.Single().Value, receipt.Goods[1].Barcode, receipt.Goods[2].Quantity));
        Assert.Equal(("Дякуємо", "До зустрічі", "QR-2"), (receipt.Header.Trim(), receipt.Footer.Trim(), receipt.Barcode));

        // Closing the receipt clears the open-receipt registers.
        Assert.Equal(0, ics.prItemCost);
        var vat = (ulong)agent.State.Shift.Taxes.Single(t => t.Symbol == "Б").Sales_turnover;
        // The day's tax-2 sales register mirrors the agent's Б turnover.
        Assert.Equal((4643UL, vat), (ics.prDaySaleSumOnTax2, vat));
        Assert.Equal(("Готівка", "1234567890", 3690UL), (ics.prNamePaymentForm4, ics.prTaxNumber, ics.prDaySaleSumOnPayForm1));
    }

    [Fact]
    public void ARefundRefersToItsSale()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Sell(ics, 10000, 10000);
        // LastReceiptId is the sale's ExternalId, which SetRetCheckNum then attaches to the
        // refund.
        var sale = ics.LastReceiptId;

        Assert.True(ics.FPOpenReceipt());
        Assert.True(ics.SetRetCheckNum(sale));
        Assert.True(ics.FPRefundItemStr(1, 0, false, false, false, 4000, 1, "Кава", "1"));
        // Trace: 4000 + 0.5 × 2000 + (3000 − 500) = 7500 refunded in form 3, so the drawer keeps
        // 10000 − 7500 = 2500.
        Assert.Equal(0, ics.FPRefundItem(500, 3, false, false, false, 2000, 1, "Чай", 2, false));
        Assert.True(ics.FPRefundItemExtStr(1, 0, false, false, false, 3000, 1, "Торт", "3", 500));
        Assert.True(ics.FPPayment(3, 7500, false, true, ""));
        Assert.True(ics.FPCloseReceipt(), ics.prGetErrorText);

        Assert.Equal(("RETURN", sale), (agent.State.LastReceipt.Type, agent.State.LastReceipt.RelatedReceiptId));
        Assert.Equal((1, 7500UL, 7500UL), (ics.prDayRefundReceiptsCount, ics.prDayRefundSumOnPayForm4, ics.prDayRefundSumOnTax2));
        Assert.Equal(2500, ics.prCashDrawerSum);

        Assert.True(ics.FPMakeZReport(0));
        // Refund item calls return false once the agent is disposed.
        agent.Server.Dispose();
        Assert.False(ics.FPRefundItemStr(1, 0, false, false, false, 4000, 1, "Кава", "1"));
        Assert.False(ics.FPRefundItemExtStr(1, 0, false, false, false, 3000, 1, "Торт", "3", 500));
    }

    [Fact]
    public void AnAnnulledReceiptIsNotRegisteredAndLeavesANote()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Assert.True(ics.FPOpenReceipt());
        Assert.True(ics.FPSaleItemStr(1, 0, false, false, false, 1000, 1, "Кава", "1"));
        // Annulling drops the receipt without registering it and prints a non-fiscal note with the
        // default text.
        Assert.True(ics.FPAnnulReceipt());
        Assert.Null(agent.State.LastReceipt);
        Assert.Contains("!!! АННУЛЯЦІЯ !!!", agent.Printed("nonfiscal").Single());

        // comment lines are printed in place of the note
        Assert.True(ics.FPCommentLine("Клієнт відмовився", false));
        Assert.True(ics.FPSaleItemStr(1, 0, false, false, false, 1000, 1, "Кава", "1"));
        Assert.True(ics.FPAnnulReceipt());
        Assert.Equal("Клієнт відмовився", agent.Printed("nonfiscal")[1].Trim());

        // The annulled receipt's comment line is used up: the next sale carries one good and no
        // header.
        Sell(ics, 500, 500);
        Assert.Single(agent.State.LastReceipt.Goods);
        Assert.True(string.IsNullOrEmpty(agent.State.LastReceipt.Header));
    }

    [Fact]
    public void CashInAndOutMoveTheDrawer()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        // 10000 in and 4000 out leave 6000 in the drawer.
        Assert.True(ics.FPCashIn(10000));
        Assert.True(ics.FPCashOut(4000));
        Assert.Equal((10000UL, 4000UL, 6000L), (ics.prDayCashInSum, ics.prDayCashOutSum, ics.prCashDrawerSum));
    }

    [Fact]
    public void XAndZReports()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Sell(ics, 1000, 1000);
        Assert.True(ics.FPMakeXReport(0));
        Assert.Single(agent.Printed("x-report"));
        Assert.True(ics.FPMakeZReport(0));
        Assert.Equal(1, ics.prCurrentZReport);
        // The Z report sets the nullable prLastZReportDate, and prDayEndDateStr shows the same day
        // as dd.MM.yyyy.
        Assert.Equal(DateTime.Today, ics.prLastZReportDate?.Date);
        Assert.Equal(DateTime.Today.ToString("dd.MM.yyyy"), ics.prDayEndDateStr);
        // A second Z report fails because the first one closed the shift.
        Assert.False(ics.FPMakeZReport(0));
        Assert.Equal("Зміну не відкрито", ics.prGetErrorText);
    }

    [Fact]
    public void PeriodicReportsShortAndFull()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Sell(ics, 1000, 1000);
        Assert.True(ics.FPMakeZReport(0));
        Assert.True(ics.FPMakePeriodicShortReportOnDate(0, DateTime.Today, DateTime.Today));
        Assert.True(ics.FPMakePeriodicShortReportOnDateStr(0, Today, Today));
        // The two short reports print first and the two full ones after, and each full report
        // lists Z № 1.
        Assert.Equal(0, ics.FPMakePeriodicReportOnDate(0, DateTime.Today, DateTime.Today, false));
        Assert.Equal(0, ics.FPMakePeriodicReportOnDateStr(0, Today, Today, false));

        var reports = agent.Printed("periodic");
        Assert.All(reports[..2], r => Assert.Contains("СКОРОЧЕНИЙ", r));
        Assert.All(reports[2..], r => Assert.Contains("Z № 1", r));

        // Once the agent is disposed, short periodic reports fail.
        agent.Server.Dispose();
        Assert.False(ics.FPMakePeriodicShortReportOnDate(0, DateTime.Today, DateTime.Today));
        Assert.False(ics.FPMakePeriodicShortReportOnDateStr(0, Today, Today));
    }

    [Fact]
    public void AZeroReceiptOpensAClosedShift()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        // With no shift open, the zero receipt opens one and registers a receipt with no goods and
        // a zero total.
        Assert.True(ics.FPPrintZeroReceipt());
        Assert.Equal("OPENED", agent.State.Shift.Status);
        Assert.Equal((0, 0), (agent.State.LastReceipt.Goods.Count, agent.State.LastReceipt.PayloadResponse.TotalSum));
    }

    [Fact]
    public void CopiesOfTheLastAndOfAnyReceipt()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Sell(ics, 1000, 1000);
        var first = agent.State.LastReceipt;
        Sell(ics, 2000, 2000);
        // FPPrintLastKsefPacket copies the last receipt, the 2000 sale, and PrintReceipt then
        // copies the first receipt by its ExternalId.
        Assert.True(ics.FPPrintLastKsefPacket());
        Assert.True(ics.PrintReceipt(first.ExternalId));

        var copies = agent.Printed("copy");
        Assert.Contains(agent.State.LastReceipt.FiscalCode, copies[0]);
        Assert.Contains(first.FiscalCode, copies[1]);
    }

    [Fact]
    public void ANonFiscalReceiptPrintsItsTextAndBarcode()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Assert.True(ics.FPPrintNonFiscalReceipt("Текст", "BAR-1"));
        // Text and barcode are joined by Environment.NewLine into one document.
        Assert.Equal("Текст" + Environment.NewLine + "BAR-1", agent.Printed("nonfiscal").Single());
    }

    [Fact]
    public void DayRegistersSumTheShift()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Assert.True(ics.FPCashIn(20000));
        Sell(ics, 10000, 10000);
        Sell(ics, 5000, 5000, 0);
        Assert.True(ics.FPOpenReceipt());
        Assert.True(ics.FPRefundItemStr(1, 0, false, false, false, 3000, 1, "Кава", "1"));
        Assert.True(ics.FPPayment(3, 3000, false, true, ""));
        Assert.True(ics.FPCloseReceipt(), ics.prGetErrorText);
        Assert.True(ics.FPCashOut(1000));
        // The withdrawal goes through a BelsaViaFiscalPrinter on the same agent, yet it still
        // shows in the ICS registers below.
        Assert.True(agent.Printer().printCashWithdrawalReceipt(1, 50, 1, "4111****1111", "Bank", "A1", "R1", "VISA", "Owner", "T1", "Acq", "N1"));

        Assert.Equal(("2", "1"), (ics.prDaySaleReceiptsCountStr, ics.prDayRefundReceiptsCountStr));
        Assert.Equal(("10000", "5000", "3000"), (ics.prDaySaleSumOnPayForm4Str, ics.prDaySaleSumOnPayForm1Str, ics.prDayRefundSumOnPayForm4Str));
        // Trace: the drawer holds 20000 in + 10000 cash sale − 3000 cash refund − 1000 out − 5000
        // withdrawal = 21000, and the 5000 sale in form 0 is not counted as cash. The included 20%
        // VAT is 15000 / 6 = 2500 and 3000 / 6 = 500, and the withdrawal of 50 with commission 1
        // shows as 5000 and 100.
        Assert.Equal((20000UL, 1000UL, 21000L), (ics.prDayCashInSum, ics.prDayCashOutSum, ics.prCashDrawerSum));
        Assert.Equal((15000UL, 2500UL, 3000UL, 500UL), (ics.prDaySaleSumOnTax2, ics.prDaySumAddTaxOfSale2, ics.prDayRefundSumOnTax2, ics.prDaySumAddTaxOfRefund2));
        Assert.Equal((5000L, 100L, 1L), (ics.prCashWithDrawalSum, ics.prCashWithDrawalCommissionSum, ics.prCashWithDrawalsCount));

        // prCurrentZReport stays 0 until the first Z report.
        Assert.Equal(0, ics.prCurrentZReport);
        Assert.True(ics.FPMakeZReport(0));
        Assert.Equal("1", ics.prCurrentZReportStr);
        // After the Z report, the day end date equals the last Z report date.
        Assert.Equal(ics.prLastZReportDate, ics.prDayEndDate);
    }

    [Fact]
    public void IdentityComesFromTheAgent()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        var kasa = agent.State.Kasa;
        // The serial number is the last ten characters of the register's External_id, upper-cased;
        // the three head lines are the organization title, the register title and the organization
        // address.
        Assert.Equal(kasa.Cash_register.External_id.ToString()[^10..].ToUpper(), ics.prSerialNumber);
        Assert.Equal(kasa.Cash_register.Fiscal_number, ics.prFiscalNumber);
        Assert.Equal(kasa.Organization.Tax_number, ics.prTaxNumber);
        Assert.Equal((kasa.Organization.Title, kasa.Cash_register.Title, kasa.Organization.Address), (ics.prHeadLine1, ics.prHeadLine2, ics.prHeadLine3));
        Assert.Equal(["Безготівкова", "Безготівкова", "Безготівкова", "Готівка", "Подарунковий сертифікат", "Ваучер", "Безготівкова"],
            [ics.prNamePaymentForm1, ics.prNamePaymentForm2, ics.prNamePaymentForm3, ics.prNamePaymentForm4, ics.prNamePaymentForm5, ics.prNamePaymentForm6, ics.prNamePaymentForm10]);
        Assert.Equal("1.0.0.1", ics.prHardwareVersion);
    }

    [Fact]
    public async Task TheLastReceiptIsReadFromTheAgent()
    {
        using var agent = new TestAgent();
        Sell(agent.Ics(), 1000, 1000);
        // A fresh driver, which closed no receipt itself, still reads the last receipt from the
        // agent.
        var ics = agent.Ics();
        var receipt = agent.State.LastReceipt;
        var pages = $"http://127.0.0.1:{agent.Port}/api/v1/receipts/{receipt.ExternalId}/";

        Assert.Equal((receipt.ExternalId, receipt.FiscalCode), (ics.LastReceiptId, ics.LastReceiptFiscalNum));
        Assert.Equal(receipt.Text, File.ReadAllText(ics.LastReceiptPath));
        Assert.Equal((receipt.QRTaxUrl, receipt.QRTaxUrl, receipt.Text), (ics.LastReceiptUrl, ics.LastReceiptQRCode, ics.LastReceiptTextData));
        // The Ext properties are agent URLs under receipts/{ExternalId}/, and the test fetches two
        // of them over HTTP.
        Assert.Equal((pages + "html", pages + "pdf", pages + "qrcode", pages + "text"),
            (ics.LastReceiptExtHtml, ics.LastReceiptExtPdf, ics.LastReceiptExtQrCode, ics.LastReceiptExtTextData));
        using var http = new HttpClient();
        Assert.Contains(receipt.FiscalCode, await http.GetStringAsync(ics.LastReceiptExtHtml));
        Assert.Equal(receipt.Text, await http.GetStringAsync(ics.LastReceiptExtTextData));
    }

    [Fact]
    public void ContactsTakeTheReceipt()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        // An address of the wrong form and a null address are both refused, the first with the
        // text Not valid email address.
        Assert.False(ics.SetEmail("not-an-email"));
        Assert.Equal("Not valid email address", ics.prGetErrorText);
        Assert.False(ics.SetEmail(null));
        Assert.True(ics.SetEmail("buyer@example.com"));
        Assert.True(ics.SetPhone("+380501234567"));
        Sell(ics, 1000, 1000);
        Assert.Equal(("buyer@example.com", "+380501234567"), (agent.State.LastReceipt.Email, agent.State.LastReceipt.Phone));

        // SendEmail checks its address the same way and, on success, writes a file named with the
        // receipt number and the address to the outbox.
        Assert.False(ics.SendEmail("other@"));
        Assert.True(ics.SendEmail("other@example.com"));
        Assert.Contains("1-other@example.com.txt", agent.Outbox());
    }

    [Fact]
    public void OfflineReceiptsUseCodesAndWaitToBeSent()
    {
        using var agent = new TestAgent(offline: true);
        var ics = agent.Ics();
        // An offline agent starts with 100 offline codes; each receipt uses one and waits as
        // unsent.
        Assert.Equal((100, 0), (ics.OfflineCodesCount, ics.UnsendReceiptsCount));
        Sell(ics, 1000, 1000);
        Assert.Equal((99, 1), (ics.OfflineCodesCount, ics.UnsendReceiptsCount));
    }

    [Fact]
    public void PrinterHardwareCallsAnswerSuccess()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        var names = "FPSetPassword FPLineFeed FPSetAdvHeaderLine FPSetAdvTrailerLine FPSetCurrentDate FPSetCurrentDateStr FPSetCurrentTime " +
                    "FPSetCurrentTimeStr FPGetCurrentTime FPPrintHardwareVersion FPPrintKsefPacket FPPrintKsefRange FPOnlineModeSwitch " +
                    "FPCustomerDisplayModeSwitch FPChangeBaudRate FPPrintServiceReportByLine FPPrintServiceReportMultiLine FPDisableLogo " +
                    "FPSetTaxRates FPProgItem FPProgItemStr FPMakeReportOnItems FPMakeReportOnItemsStr FPMakePeriodicReportOnNumber " +
                    "FPCutterModeSwitch FPGetPaymentFormNames FPGetItemData FPGetItemDataStr FPGetCurrentReceiptData FPGetDayCorrectionsData " +
                    "FPGetDaySumOfAddTaxes FPPrintModemStatus";
        // Each named method is found by reflection and called with an empty string for string
        // parameters and a default-constructed value for the others. Each call must return the
        // integer 0, print nothing and raise no printer or tape flag.
        foreach (var method in names.Split(' ').Select(typeof(CSFPDriver).GetMethod))
        {
            var args = method.GetParameters().Select(p => p.ParameterType == typeof(string) ? "" : Activator.CreateInstance(p.ParameterType)).ToArray();
            Assert.Equal(0, method.Invoke(ics, args));
        }
        Assert.Empty(agent.Printed());
        Assert.False(ics.prPrinterError || ics.prTapeNearEnd);
    }
}
