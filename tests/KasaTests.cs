/*
 * Tests that drive LorvoniaKasa against a local TestAgent, then read the agent's recorded state
 * back. The port text goes from the agent to the kasa's port-taking methods. Each test makes its
 * own agent and disposes of it, so no shift, cashier or printer state carries over between tests.
 */
using LorvoNia.FiscalDriver;
using Xunit;

namespace Lorvonia.Tests;

/// <summary>Lorvonia.Kasa: connect, printer, errors and version.</summary>
public class KasaTests
{
    [Fact]
    public void InitWithPortOpensTheShiftAndAuthWithPortSignsIn()
    {
        using var agent = new TestAgent();
        var kasa = new LorvoniaKasa();

        // With false the port is accepted but the shift stays closed, and a second call with true
        // opens it; the later Init(false) passes without any port text.
        Assert.True(kasa.InitWithPort(false, agent.PortText));
        Assert.Equal("CLOSED", agent.State.Shift.Status);
        Assert.True(kasa.InitWithPort(true, agent.PortText));
        Assert.Equal("OPENED", agent.State.Shift.Status);
        Assert.True(kasa.Init(false));

        // Init does not sign a cashier in; only AuthWithPort does.
        Assert.Null(agent.State.SignedInCashier);
        Assert.True(kasa.AuthWithPort(false, agent.PortText));
        Assert.NotNull(agent.State.SignedInCashier);
    }

    [Fact]
    public void WhatTheAgentPrintsFollowsThePrinterSetting()
    {
        using var agent = new TestAgent(printer: false);
        var kasa = new LorvoniaKasa();
        Assert.True(kasa.InitWithPort(true, agent.PortText));
        var printer = agent.Printer();

        // The agent starts with no printer, so the X-report call succeeds but nothing is recorded
        // as printed.
        Assert.True(printer.printXReport());
        Assert.Empty(agent.Printed());

        Assert.True(kasa.SetPrinter("escpos", "POS-80", 1.5m));
        Assert.Equal(("escpos", "POS-80", 1.5m), (agent.State.Printer.Type, agent.State.Printer.Name, agent.State.Printer.QrScale));
        Assert.True(printer.printXReport());
        Assert.Single(agent.Printed("x-report"));
        // The interface method takes the QR scale as a double, and 2.0 is stored as 2m.
        Assert.True(((Lorvonia.Common.ILorvoniaKasa)kasa).SetupPrinter("escpos", "POS-80", 2.0));
        Assert.Equal(2m, agent.State.Printer.QrScale);

        Assert.True(kasa.RemovePrinter());
        Assert.Null(agent.State.Printer);
        // With the printer removed the report still succeeds, yet the printed list stays at the
        // one earlier x-report.
        Assert.True(printer.printXReport());
        Assert.Single(agent.Printed());
    }

    [Fact]
    public void AFailingCallLeavesTheAgentsMessage()
    {
        using var agent = new TestAgent();
        var kasa = new LorvoniaKasa();
        Assert.True(kasa.InitWithPort(true, agent.PortText));
        Assert.Equal(0, kasa.LastError);

        // The shift is already open, so opening it again fails; the error code 1 and the agent's
        // own message are kept on the kasa.
        Assert.False(kasa.Init(true));
        Assert.Equal(1, kasa.LastError);
        Assert.Equal("Зміну вже відкрито", kasa.LastErrorText);
        Assert.Equal("1.0.0.1", kasa.Version);
    }
}
