/*
 * Checks the settings XML that AddinBase builds and the text of Error values. The XML is parsed
 * back with LINQ to XML and read by page captions, parameter attributes and choice items, first
 * with empty lists and then after payments and viewer formats are added to the add-in.
 */
using System.Xml.Linq;
using AddIn;
using Xunit;

namespace Lorvonia.Tests;

/// <summary>AddIn: the settings description and the error descriptions.</summary>
public class AddInTests
{
    /// <summary>
    /// Captions of the root's Page elements in document order; a Page without a Caption attribute
    /// gives null.
    /// </summary>
    private static string[] Pages(XDocument xml) => xml.Root.Elements("Page").Select(p => (string)p.Attribute("Caption")).ToArray();

    [Fact]
    public void TheSettingsDescriptionHasAPaymentsPageOnlyWithCaptions()
    {
        var addin = new AddinBase();
        var plain = XDocument.Parse(addin.GetXmlParameters());
        Assert.Equal(["Параметри", "Податки", "Інше"], Pages(plain));
        Assert.Null(plain.Descendants("Parameter").Single(p => (string)p.Attribute("Name") == "DeviceId").Attribute("DefaultValue"));
        Assert.Empty(plain.Descendants("ChoiceList").First().Elements());

        addin.typeOfPayments.AddRange(["Готівка", null, "Картка"]);
        addin.ListFormatsViewerReceipt.Add(1, "HTML");
        addin.ListFormatsViewerXBalance.Add(2, "PDF");
        var xml = XDocument.Parse(addin.GetXmlParameters());
        Assert.Equal(["Параметри", "Податки", "Оплати", "Інше"], Pages(xml));
        var payments = xml.Root.Elements("Page").ElementAt(2).Descendants("Parameter");
        // The null payment still gets its parameter, Payment_1, with an empty caption, and each
        // DefaultValue is the payment's index in the list.
        Assert.Equal(["Payment_0:Готівка:0", "Payment_1::1", "Payment_2:Картка:2"],
            payments.Select(p => $"{p.Attribute("Name").Value}:{p.Attribute("Caption").Value}:{p.Attribute("DefaultValue").Value}"));
        var choices = xml.Descendants("ChoiceList").Select(c => c.Elements("Item").Select(i => $"{i.Attribute("Value").Value}={i.Value}").Single());
        Assert.Equal(["1=HTML", "2=PDF"], choices);
    }

    [Fact]
    public void ErrorDescriptionsReadTheirNames()
    {
        Assert.Equal("Чек не открыт", Error.Чек_не_открыт.GetDescription());
        Assert.Equal("Ошибок нет", default(Error).GetDescription());
    }
}
