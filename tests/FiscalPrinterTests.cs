using System.Globalization;
using System.Text.Json;
using LorvoNia.FiscalDriver;
using Xunit;

namespace Lorvonia.Tests;

/// <summary>Lorvonia.FiscalPrinter: one test a job.</summary>
public class FiscalPrinterTests
{
    /// <summary>A cash sale of one good at 20% VAT.</summary>
    internal static void Sell(BelsaViaFiscalPrinter printer, double price, double paid, int checkType = 0)
    {
        // Begin, item, total and end make the whole receipt; endFiscalReceipt passes LastErrorText
        // as the failure message, so a refused receipt shows the agent's reason.
        Assert.True(printer.beginFiscalReceipt(checkType, "Касир"));
        Assert.True(printer.printRecItem("Кава", price, 1, 1, 0, 0));
        Assert.True(printer.printRecTotal(paid, 0));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);
    }

    [Fact]
    public void ConnectsLocallyAndToARemoteAgent()
    {
        using var local = new TestAgent();
        using var remote = new TestAgent("127.0.0.2");
        var printer = new BelsaViaFiscalPrinter();

        Assert.True(printer.openPort(local.PortText, 0));
        Assert.True(printer.start(0));
        Assert.True(printer.stop());
        Assert.True(printer.openPortEx("127.0.0.1", local.Port));
        Assert.True(printer.openPortEx("127.0.0.2", remote.Port));
        Sell(printer, 10, 10);
        Assert.NotNull(remote.State.LastReceipt);
        Assert.Null(local.State.LastReceipt);
        Assert.True(printer.closePort());

        // Once the local agent is disposed nothing listens on its port, so opening it fails.
        local.Dispose();
        Assert.False(printer.openPort(local.PortText, 0));
    }

    [Fact]
    public void ASaleCarriesGoodsMarksDiscountAndPaymentsAndReportsTheAgentsTotals()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();

        Assert.True(printer.beginFiscalReceipt(0, "Іван"));
        printer.printHeader("Вітаємо");
        // addBarcode, addUktzed and addExciseBarcode are called before printRecItem and show up on
        // that good; setB, setU and setA do the same for the good printed after them.
        printer.addBarcode("4820000000001");
        printer.addUktzed("2203");
        printer.addExciseBarcode("ABCDEFGHIJKL");
        Assert.True(printer.printRecItem("Пиво", 40, 2, 1, 0, 0));
        printer.setB("4820000000002", true);
        printer.setU("0401", true);
        printer.setA("EXC123", true);
        Assert.True(printer.printRecItemEx("77", "Сир", 120.50, 1, 2, 3, 0, 0));
        Assert.True(printer.printRecSubtotalAdjustment(0, -10));
        printer.printText("Дякуємо");
        printer.printBarCode("QR-1", 0);
        Assert.True(printer.printRecTotalEx(250, 0L, "rrn"));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

        var receipt = agent.State.LastReceipt;
        Assert.Equal(18045, receipt.PayloadResponse.TotalSum); // (8000 + 12050) less 10%
        Assert.Equal(18045, printer.LastTotalSum);
        // Paying 250 against 180.45 leaves a rest of 25000 − 18045 = 6955 hundredths, and CASH
        // grows by the receipt sum only, not by the sum paid.
        Assert.Equal(6955, printer.LastTotalRest);
        Assert.Equal("25000", printer.LastTotalPaymentStr);
        Assert.Equal((receipt.Number, receipt.ExternalId, receipt.FiscalCode, receipt.QRTaxUrl),
            (printer.LastReceiptNum, printer.LastReceiptId, printer.LastFiscalNum, printer.LastReceiptQRTaxUrl));
        Assert.Equal(180.45, printer.CASH);

        var (beer, cheese) = (receipt.Goods[0], receipt.Goods[1]);
        // The twelve-character excise code comes back as its first ten characters.
        Assert.Equal(("4820000000001", "2203", "ABCDEFGHIJ"), (beer.Barcode, beer.Uktzed, beer.ExciseBarcodes.Single()));
        Assert.Equal(("4820000000002", "0401", "EXC123", "77"), (cheese.Barcode, cheese.Uktzed, cheese.ExciseBarcodes.Single(), cheese.Code));
        // The fifth and sixth arguments of printRecItemEx come back as the good's Taxes.
        Assert.Equal([2, 3], cheese.Taxes);
        Assert.Equal(("Вітаємо", "Дякуємо", "QR-1"), (receipt.Header.Trim(), receipt.Footer.Trim(), receipt.Barcode));
        Assert.Contains("СУМА: 180.45", agent.Printed("receipt-1").Single());
    }

    [Fact]
    public void CardPaymentsCarryTheirMaskedCardData()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        Assert.True(printer.printRecItem("Кава", 100, 1, 1, 0, 0));
        Assert.True(printer.printRecTotalCard(100m, "Acq", "T1", 1.5, "Oper", "4111 1111 1111 1111", "VISA", "AUTH", "RRN"));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

        var card = agent.State.LastReceipt.Payments.Single();
        // The mask keeps the first four and last two of the sixteen digits and stars the ten
        // between, with spaces dropped; 100m becomes 10000 and the 1.5 commission becomes 150.
        Assert.Equal(("CASHLESS", "Картка", 10000d, "4111**********11", 150d), (card.Type, card.Label, card.Value, card.CardMask, card.Commission));
        Assert.Equal(("AUTH", "RRN", "T1", "Acq", "VISA", "Oper"), (card.AuthCode, card.Rrn, card.Terminal, card.AcquirerAndSeller, card.PaymentSystem, card.OwnerName));

        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        Assert.True(printer.printRecItem("Кава", 100, 1, 1, 0, 0));
        Assert.True(printer.printRecTotalCardEx(60m, 1, "Bank", "Acq", "T1", 0, "Oper", "5168 7422 0000 1234", "MC", "A1", "N1", "R1", true));
        Assert.True(printer.printRecTotalCardExt(40m, 1, "Bank", "Acq", "T1", 0, "Oper", "5168XXXXXXXX9876", "MC", "A2", "R2", false));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

        var payments = agent.State.LastReceipt.Payments;
        // A number that already arrives masked is kept as given.
        Assert.Equal(["5168**********34", "5168XXXXXXXX9876"], payments.Select(p => p.CardMask));
        Assert.Equal(("Bank", "N1", true), (payments[0].BankName, payments[0].ReceiptNo, payments[0].SignatureRequired));
        // Card_sales sums the whole shift: 10000 from the first receipt plus 6000 + 4000 from the
        // split payment.
        Assert.Equal(20000, agent.State.Shift.Balance.Card_sales);
    }

    [Fact]
    public void AReturnRefersToItsSaleAndTakesCashFromTheDrawer()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Sell(printer, 100, 100);
        var sale = printer.LastReceiptId;

        Assert.True(printer.beginFiscalReceipt(1, "Касир"));
        // SetRetCheckNum takes the sale's ExternalId, which the agent stores as the return's
        // RelatedReceiptId.
        Assert.True(printer.SetRetCheckNum(sale));
        Assert.True(printer.printRecItem("Кава", 100, 1, 1, 0, 0));
        Assert.True(printer.printRecTotal(100, 0));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

        var receipt = agent.State.LastReceipt;
        Assert.Equal(("RETURN", sale), (receipt.Type, receipt.RelatedReceiptId));
        var shift = agent.State.Shift;
        Assert.Equal((1, 1), (shift.Info.SaleReceiptsCount, shift.Info.ReturnReceiptsCount));
        // The return's 10000 offsets the sale's 10000, leaving the cash balance and CASH at 0.
        Assert.Equal((10000, 10000, 0), (shift.Balance.Cash_sales, shift.Balance.Cash_returns, shift.Balance.Balance));
        Assert.Equal(10000, shift.Info.Returns["Готівка"]);
        var vat = shift.Taxes.Single(t => t.Symbol == "Б");
        // The 20% VAT included in 10000 is 10000 × 20 / 120 ≈ 1666.67, stored rounded as 1667.
        Assert.Equal((10000, 1667), (vat.Returns_turnover, vat.Returns));
        Assert.Equal(0, printer.CASH);
    }

    [Fact]
    public void APawnshopReceiptMarksItsPayments()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Sell(printer, 500, 500);
        // Check type 1 is the same type that makes a RETURN in the return test; here the pawnshop
        // begin call also flags the receipt and its payment.
        Assert.True(printer.beginFiscalReceiptPawnshop(1, "Касир"));
        Assert.True(printer.printRecItem("Застава", 300, 1, 0, 0, 0));
        Assert.True(printer.printRecTotal(300, 0));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

        var receipt = agent.State.LastReceipt;
        Assert.True(receipt.IsPawnshop);
        Assert.True(receipt.Payments.Single().PawnshopIsReturn);
        Assert.Contains("ЛОМБАРД", receipt.Text);
    }

    [Fact]
    public void TheReceiptComesBackAsJson()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        Assert.True(printer.printRecItem("Кава", 45, 1, 1, 0, 0));
        Assert.True(printer.printRecTotal(50, 0));
        // The JSON is the agent's receipt; paying 50 for 45 gives TotalRest 500 in hundredths.
        Assert.True(printer.endFiscalReceiptWithReturnDataJSON(out var json), printer.LastErrorText);

        var id = agent.State.LastReceipt.ExternalId;
        using var answer = JsonDocument.Parse(json);
        Assert.Equal(id, answer.RootElement.GetProperty("ExternalId").GetString());
        Assert.Equal(500, answer.RootElement.GetProperty("PayloadResponse").GetProperty("TotalRest").GetInt64());
        Assert.Equal(id, printer.LastReceiptId);
        Assert.Contains(id, printer.GetLastReceiptJSON);
        // The schema is looked up by the ExternalId taken from the receipt.
        Assert.True(printer.GetReceiptSchemaJSON(id, out var schema));
        Assert.Contains("\"Кава\"", schema);

        // a percentage item discount, and a paid receipt kept off paper
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        // Trace: 100 × 1 = 10000 hundredths, and 10% off leaves the 9000 checked below.
        Assert.True(printer.printRecItemEx("7", "Чай", 100, 1, 1, 0, 0, 10));
        Assert.True(printer.printRecTotal(100, 0));
        Assert.True(printer.endFiscalReceiptWithReturnDataJSON(out _, false), printer.LastErrorText);
        Assert.Equal(9000, agent.State.LastReceipt.PayloadResponse.TotalSum);
        // With false passed to endFiscalReceiptWithReturnDataJSON, the printed folder still holds
        // only the first receipt.
        Assert.Single(agent.Printed("receipt"));
    }

    [Fact]
    public void VoidDropsTheOpenReceiptAndItsPayments()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        Assert.True(printer.printRecItem("Кава", 100, 1, 1, 0, 0));
        Assert.True(printer.printRecTotal(100, 0));
        // printRecVoid after printRecTotal drops the receipt before endFiscalReceipt, so the agent
        // records nothing.
        Assert.True(printer.printRecVoid());
        Assert.Null(agent.State.LastReceipt);

        Sell(printer, 50, 50);
        var receipt = agent.State.LastReceipt;
        Assert.Single(receipt.Goods);
        // TotalPayment 5000 with rest 0 shows the voided receipt's payment of 100 was not carried
        // into the next receipt.
        Assert.Equal((5000, 0), (receipt.PayloadResponse.TotalPayment, receipt.PayloadResponse.TotalRest));
    }

    [Fact]
    public void ServiceInAndOutMoveTheDrawer()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // A positive sum is a service deposit and a negative one a withdrawal: 100 in and 30 out
        // leave 70, or 7000 in hundredths.
        Assert.True(printer.printRecCash(100));
        Assert.True(printer.printRecCash(-30));

        var balance = agent.State.Shift.Balance;
        Assert.Equal((10000, 3000, 7000), (balance.Service_in, balance.Service_out, balance.Balance));
        Assert.Equal(70, printer.CASH);
    }

    [Fact]
    public void CashWithdrawalGivesCashAgainstACard()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Assert.True(printer.printRecCash(500));
        // With 500 in the drawer, a 200 withdrawal with commission 3 leaves CASH at 300; the
        // commission is registered as 300 hundredths but does not change the drawer.
        Assert.True(printer.printCashWithdrawalReceipt(1, 200, 3, "4111****1111", "Bank", "A1", "R1", "VISA", "Owner", "T1", "Acq", "N1"), printer.LastErrorText);

        var info = agent.State.Shift.Info;
        Assert.Equal((1, 20000, 300), (info.CashWithdrawalReceiptsCount, info.ActiveBalance.CashWithdrawal, info.ActiveBalance.CashWithdrawalCommission));
        // The withdrawal receipt's single payment carries the card payment name.
        Assert.Equal("Картка", agent.State.LastReceipt.Payments.Single().Label);
        Assert.Equal(300, printer.CASH);
    }

    [Fact]
    public void TheFirstReceiptOpensTheShiftAndTheZReportClosesIt()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // Before the first receipt no shift exists and SHIFT is empty; the sale opens one and
        // SHIFT becomes its External_id text.
        Assert.False(printer.shiftIsOpen());
        Assert.Equal("", printer.SHIFT);

        Sell(printer, 10, 10);
        Assert.True(printer.shiftIsOpen());
        Assert.Equal(agent.State.Shift.External_id.ToString(), printer.SHIFT);
        Assert.True(printer.printXReport());
        Assert.Contains("Чеків продажу: 1", agent.Printed("x-report").Single());

        Assert.True(printer.printZReport());
        Assert.False(printer.shiftIsOpen());
        // After the first Z report SmenNum is 1, and that report's file name carries the same
        // number.
        Assert.Equal(1, printer.SmenNum);
        Assert.Contains("Готівка в касі: 10.00", agent.Printed("z-report-1").Single());
    }

    [Fact]
    public void PeriodicReportsCoverTheZReportsOfThePeriod()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Sell(printer, 10, 10);
        Assert.True(printer.printZReport());
        // Dates go in as ddMMyy; the Z report made today lies inside today's range and outside
        // yesterday's.
        var today = DateTime.Now.ToString("ddMMyy");

        // Type 1 prints the short report, which counts Z reports without listing them; type 2
        // prints the full one, which lists Z № 1.
        Assert.True(printer.printPeriodicReport(1, today, today));
        Assert.True(printer.printPeriodicReport(2, today, today));
        var yesterday = DateTime.Now.AddDays(-1).ToString("ddMMyy");
        Assert.True(printer.printPeriodicReport(2, yesterday, yesterday));

        var reports = agent.Printed("periodic");
        Assert.Contains("СКОРОЧЕНИЙ", reports[0]);
        Assert.DoesNotContain("Z № 1", reports[0]);
        Assert.Contains("Z-звітів: 1", reports[0]);
        Assert.Contains("ПОВНИЙ", reports[1]);
        Assert.Contains("Z № 1", reports[1]);
        Assert.Contains("Z-звітів: 0", reports[2]);
    }

    [Fact]
    public void ZeroReceiptAndCopies()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Sell(printer, 10, 10);
        var first = agent.State.LastReceipt;

        // printNullReceipt registers a receipt with no goods and a zero total, and it becomes
        // LastReceipt.
        Assert.True(printer.printNullReceipt());
        var zero = agent.State.LastReceipt;
        Assert.Equal((0, 0), (zero.Goods.Count, zero.PayloadResponse.TotalSum));
        // printDuplicateReceipt copies the last receipt, here the zero one, while PrintReceipt
        // copies any receipt by ExternalId; the copies are printed in call order.
        Assert.True(printer.printDuplicateReceipt());
        Assert.True(printer.PrintReceipt(first.ExternalId));

        var copies = agent.Printed("copy");
        Assert.StartsWith("КОПІЯ", copies[0]);
        Assert.Contains(zero.FiscalCode, copies[0]);
        Assert.Contains(first.FiscalCode, copies[1]);
    }

    [Fact]
    public void NonFiscalTextIsPrintedAsItsOwnDocument()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // Texts between beginNonFiscal and endNonFiscal are joined into one document; the first
        // text's own trailing newline is the only separator.
        Assert.True(printer.beginNonFiscal());
        Assert.True(printer.printNonFiscalText("Рядок 1\n"));
        Assert.True(printer.printNonFiscalText("Рядок 2"));
        Assert.True(printer.endNonFiscal());
        // After endNonFiscal, printNonFiscalText without a new beginNonFiscal still starts a
        // second document, closed by the next endNonFiscal.
        Assert.True(printer.printNonFiscalText("Інший"));
        Assert.True(printer.endNonFiscal());

        Assert.Equal(["Рядок 1\nРядок 2", "Інший"], agent.Printed("nonfiscal"));
    }

    [Fact]
    public void RegisterDataComesFromTheAgent()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Sell(printer, 100, 100);

        // SN is the last ten characters of the cash register's External_id, upper-cased.
        Assert.Equal(agent.State.Kasa.Cash_register.External_id.ToString()[^10..].ToUpper(), printer.SN);
        Assert.Equal(100, printer.CASH);
        Assert.Contains("\"Cash_sales\":10000", printer.DumpBalance);
        Assert.Contains("\"Sales_turnover\":10000", printer.DumpTaxes);
        Assert.True(printer.lowLevelCommand(0, "CCAS0"));
        // CCAS0 answers with CCAS followed by eight registers, each an 11-digit zero-padded
        // number; the fourth and sixth carry the sale's 10000.
        Assert.Equal("CCAS" + string.Concat(new[] { 0, 0, 0, 10000, 0, 10000, 0, 0 }.Select(v => v.ToString("D11"))), printer.LOWLEVELDATA);
        // LastReceiptPath names a file holding the agent's receipt text.
        Assert.Equal(agent.State.LastReceipt.Text, File.ReadAllText(printer.LastReceiptPath));
        Assert.Equal(Path.GetDirectoryName(typeof(ApplicationBase).Assembly.Location), printer.PathToLibrary);
        Assert.Equal("1.0.0.1", printer.Version);
        Assert.Equal(144, printer.EcrProgramId());
    }

    [Fact]
    public void ErrorsStayUntilCleared()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // A Z report with no open shift fails with code 1 in both error properties, and the error
        // stays until ClearError resets code and text.
        Assert.False(printer.printZReport());
        Assert.Equal((1, 1), (printer.LastError, printer.LastErrorEx));
        Assert.Equal(("Зміну не відкрито", "Зміну не відкрито"), (printer.LastErrorText, printer.LastErrorExText));

        printer.ClearError();
        Assert.Equal((0, ""), (printer.LastError, printer.LastErrorText));
    }

    [Fact]
    public void TheNextReceiptGoesToTheEmailAndPhoneSet()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // SetEmail and SetPhone return 0 and apply to the next receipt only: the outbox gets one
        // file per contact, prefixed with the receipt number, and the second sale carries no
        // Email.
        Assert.Equal(0, printer.SetEmail("buyer@example.com"));
        Assert.Equal(0, printer.SetPhone("+380501234567"));
        Sell(printer, 10, 10);
        Assert.Equal(("buyer@example.com", "+380501234567"), (agent.State.LastReceipt.Email, agent.State.LastReceipt.Phone));
        Assert.Equal(["1-+380501234567.txt", "1-buyer@example.com.txt"], agent.Outbox().Order());

        Sell(printer, 10, 10);
        Assert.Null(agent.State.LastReceipt.Email);
    }
}
