/*
 * Checks the receipt rules the agent enforces and how the two driver front ends, printer and Ics,
 * report refusals and compute totals. Valid and invalid receipts are built step by step, and the
 * results are read from the driver's properties or the agent's LastReceipt. Amounts come back in
 * hundredths: 100 paid shows as 10000.
 */
using Xunit;

namespace Lorvonia.Tests;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void TheAgentRefusesWhatBreaksARuleAndTheDriverPassesItsMessageOn()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();

        // Every step before closing succeeds; the rule is only checked at endFiscalReceipt, whose
        // message must begin with the expected text.
        void Refused(double price, int tax, double paid, int type, string message)
        {
            Assert.True(printer.beginFiscalReceipt(0, "Касир"));
            Assert.True(printer.printRecItem("Кава", price, 1, tax, 0, 0));
            Assert.True(printer.printRecTotal(paid, type));
            Assert.False(printer.endFiscalReceipt());
            Assert.StartsWith(message, printer.LastErrorText);
        }
        Refused(100, 1, 50, 0, "Сума оплат 50.00 менша за суму чека 100.00");
        Refused(100, 1, 150, 1, "Решта з безготівкової оплати неможлива");
        Refused(100, 7, 100, 0, "Невідомий податковий код 7");
        // None of the three refused receipts was stored.
        Assert.Null(agent.State.LastReceipt);

        // With no cash in the drawer, a payout of 0.01 is refused and Service_out stays 0.
        Assert.False(printer.printRecCash(-0.01));
        Assert.StartsWith("Сума видачі 0.01 більша за готівку в касі 0.00", printer.LastErrorText);
        Assert.False(printer.PrintReceipt("nope"));
        Assert.Equal("Чек nope не знайдено", printer.LastErrorText);
        Assert.False(printer.GetReceiptSchemaJSON("nope", out _));
        Assert.Equal(0, agent.State.Shift.Balance.Service_out);
    }

    [Fact]
    public void PercentAndValueDiscountsAndMarkupsPerItemAndPerReceipt()
    {
        using var agent = new TestAgent();
        var ics = agent.Ics();
        Assert.True(ics.FPOpenReceipt());
        // The first flag selects percent and the second item level: 100 off Кава gives 900, and 5%
        // on Торт adds 100 to make 2100.
        Assert.True(ics.FPSaleItemStr(1, 0, false, false, false, 1000, 1, "Кава", "1"));
        Assert.True(ics.FPMakeDiscount(false, true, 100, ""));
        Assert.True(ics.FPSaleItemStr(1, 0, false, false, false, 2000, 1, "Торт", "2"));
        Assert.True(ics.FPMakeMarkup(true, true, 5, ""));
        // This is a receipt-level 10% off 3000, so 300, and then 50 is added as a receipt-level
        // markup.
        Assert.True(ics.FPMakeDiscount(true, false, 10, ""));
        Assert.True(ics.FPMakeMarkup(false, false, 50, ""));
        // Discounts are 100 + 300 = 400 and markups are 100 + 50 = 150, so the total is 3000 - 400
        // + 150 = 2750.
        Assert.Equal((3000L, 400L, 150L, 2750L), (ics.prItemCost, ics.prSumDiscount, ics.prSumMarkup, ics.prSumTotal));
        Assert.True(ics.FPPayment(3, 2750, false, true, ""));
        Assert.True(ics.FPCloseReceipt(), ics.prGetErrorText);
        var receipt = agent.State.LastReceipt;
        Assert.Equal(2750, receipt.PayloadResponse.TotalSum);
        Assert.Equal((900, 2100), (receipt.Goods[0].Cost - (long)receipt.Goods[0].Discounts.Single().Value, receipt.Goods[1].Cost + 100));

        var printer = agent.Printer();
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        // The last argument takes 10% off 200, giving 18000 in hundredths. Торт's fifth argument
        // takes 500 off 10000.
        Assert.True(printer.printRecItem("Кава", 200, 1, 1, 0, 10));
        Assert.True(printer.printRecItem("Торт", 100, 1, 1, 5, 0));
        Assert.True(printer.printRecSubtotalAdjustmentExt(-3, 0));
        Assert.True(printer.printRecSubtotalAdjustmentExt(0, 5, "Сервіс"));
        Assert.True(printer.printRecTotal(300, 0));
        Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);
        Assert.Equal(28575, printer.LastTotalSum); // 18000 + 9500 - 300 + 5% of 27500
    }

    [Fact]
    public void CardTotalsTakeOnlyCardPaymentTypes()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        Assert.True(printer.beginFiscalReceipt(0, "Касир"));
        // Card totals reject payment types 0 and 2 before touching the receipt, naming the type in
        // the message.
        Assert.False(printer.printRecTotalCardEx(10m, 0, "Bank", "Acq", "T1", 0, "Oper", "4111", "VISA", "A1", "N1", "R1", false));
        Assert.Equal("Передано помилковий тип оплати '0'.", printer.LastErrorText);
        Assert.False(printer.printRecTotalCardExt(10m, 2, "Bank", "Acq", "T1", 0, "Oper", "4111", "VISA", "A1", "R1", false));
        Assert.Equal("Передано помилковий тип оплати '2'.", printer.LastErrorText);
    }

    [Fact]
    public void ATotalAndCardDataMergeIntoOnePaymentInEitherOrder()
    {
        using var agent = new TestAgent();
        var printer = agent.Printer();
        // Card data set before or after the type-1 total joins it as one payment. A plain label is
        // kept as given, while a 16-digit number keeps its first 4 and last 2 digits and stars out
        // the rest.
        foreach (var (cardFirst, card, shown) in new[] { (false, "VISA-CARD", "VISA-CARD"), (true, "4111111111111111", "4111**********11") })
        {
            Assert.True(printer.beginFiscalReceipt(0, "Касир"));
            Assert.True(printer.printRecItem("Кава", 100, 1, 1, 0, 0));
            if (cardFirst)
                printer.SetCardData(card, "Bank", "A1", "R1", "VISA", "Owner", "T1", "Acq", "N1", false);
            Assert.True(printer.printRecTotal(100, 1));
            if (!cardFirst)
                printer.SetCardData(card, "Bank", "A1", "R1", "VISA", "Owner", "T1", "Acq", "N1", false);
            Assert.True(printer.endFiscalReceipt(), printer.LastErrorText);

            var payment = agent.State.LastReceipt.Payments.Single();
            Assert.Equal(("CASHLESS", "Картка", 10000d, "A1", shown), (payment.Type, payment.Label, payment.Value, payment.AuthCode, payment.CardMask));
        }
    }
}
