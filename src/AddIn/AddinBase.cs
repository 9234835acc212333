/*
 * Builds the driver's settings description as an XML string: a Settings root that holds Page
 * elements, each with a captioned Group of Parameter elements. GetXmlParameters puts the
 * connection, tax, payment and other pages together in that order and serializes them.
 * MakeXmlParameter creates every Parameter element with its name, caption, type and optional
 * default. The three public collections are the only state it reads, so callers fill them before
 * calling GetXmlParameters, which reads them as they stand at that moment and builds a new
 * document each time.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace AddIn
{
	public class AddinBase
	{
		/// <summary>
		/// Each entry becomes one payment parameter named by its position, so the list order
		/// decides which Payment_N index a caption gets; an empty list leaves out the whole
		/// payments page.
		/// </summary>
		public List<string> typeOfPayments = new List<string>();
		/// <summary>
		/// Each key becomes the Value attribute, and each value the text, of one choice Item under
		/// FormatViewerReceipt.
		/// </summary>
		public Dictionary<int, string> ListFormatsViewerReceipt = new Dictionary<int, string>();
		public Dictionary<int, string> ListFormatsViewerXBalance = new Dictionary<int, string>();

		public string GetXmlParameters()
		{
			var xmlDoc = new XmlDocument();

			//У цій області ініціалізуються налаштування драйвера
			#region Initializing_Settings

			var settings = xmlDoc.CreateElement("Settings");

			var connectionPage = xmlDoc.CreateElement("Page");
			var connectionSettingsAttribute = xmlDoc.CreateAttribute("Caption");
			connectionSettingsAttribute.Value = "Параметри";
			connectionPage.Attributes.Append(connectionSettingsAttribute);

			var connectionParametersFilter = xmlDoc.CreateElement("Group");
			var connectionDriverParameterAttribute = xmlDoc.CreateAttribute("Caption");
			connectionDriverParameterAttribute.Value = "Підключення до ПРРО";
			connectionParametersFilter.Attributes.Append(connectionDriverParameterAttribute);

			connectionParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Adress", "Адреса", "String", "127.0.0.1"));
			connectionParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Port", "Порт", "Number", "13000"));
			// An empty default makes MakeXmlParameter leave out the DefaultValue attribute, so
			// DeviceId is written with no default.
			connectionParametersFilter.AppendChild(
				MakeXmlParameter(xmlDoc, "DeviceId", "Ідентифікатор пристрою", "String", ""));

			var taxPage = xmlDoc.CreateElement("Page");
			var taxSettingsAttribute = xmlDoc.CreateAttribute("Caption");
			taxSettingsAttribute.Value = "Податки";
			taxPage.Attributes.Append(taxSettingsAttribute);

			var taxParametersFilter = xmlDoc.CreateElement("Group");
			var taxDriverParameterAttribute = xmlDoc.CreateAttribute("Caption");
			taxDriverParameterAttribute.Value = "Відповідності податків";
			taxParametersFilter.Attributes.Append(taxDriverParameterAttribute);

			// Each tax kind gets a Number parameter with its own default, counting up from 0 to 4.
			taxParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Tax_0", "Без ПДВ", "Number", "0"));
			taxParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Tax_20", "ПДВ 20%", "Number", "1"));
			taxParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Tax_14", "ПДВ 14%", "Number", "2"));
			taxParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Tax_Excise", "Акциз", "Number", "3"));
			taxParametersFilter.AppendChild(MakeXmlParameter(xmlDoc, "Tax_7", "ПДВ 7%", "Number", "4"));
			// It makes no difference whether groups are attached before or after their pages are
			// added; only the order of AppendChild calls on settings fixes page order, with
			// connection first and tax second.
			taxPage.AppendChild(taxParametersFilter);
			connectionPage.AppendChild(connectionParametersFilter);
			settings.AppendChild(connectionPage);
			settings.AppendChild(taxPage);

			#endregion Initializing_Settings

			//У цій області ініціалізуються параметри  типів оплат
			#region Initializing_Payment_Settings

			if (typeOfPayments.Count > 0)
			{
				var paymentPage = xmlDoc.CreateElement("Page");
				var paymentSettingsAttribute = xmlDoc.CreateAttribute("Caption");
				paymentSettingsAttribute.Value = "Оплати";
				paymentPage.Attributes.Append(paymentSettingsAttribute);

				var paymentParametrsFilter = xmlDoc.CreateElement("Group");
				var paymentDriverParameterAttribute = xmlDoc.CreateAttribute("Caption");
				paymentDriverParameterAttribute.Value = "Відповідності типів оплат";
				paymentParametrsFilter.Attributes.Append(paymentDriverParameterAttribute);

				// i counts positions, so a list of three captions gives Payment_0, Payment_1 and
				// Payment_2 with defaults 0, 1 and 2; duplicate captions still get distinct names.
				var i = 0;
				foreach (var item in typeOfPayments)
				{
					// A null caption is written as an empty Caption attribute rather than failing.
					paymentParametrsFilter.AppendChild(MakeXmlParameter(xmlDoc, $"Payment_{i}", item ?? "", "Number", $"{i}"));
					i++;
				}
				paymentPage.AppendChild(paymentParametrsFilter);
				settings.AppendChild(paymentPage);
			}

			#endregion Initializing_Payment_Settings

			//У цій області ініціалізуються параметри  інших налаштувань драйверу
			#region Initializing_Other_Settings

			var otherPage = xmlDoc.CreateElement("Page");
			var otherSettingsAttribute = xmlDoc.CreateAttribute("Caption");
			otherSettingsAttribute.Value = "Інше";
			otherPage.Attributes.Append(otherSettingsAttribute);

			var receiptFilter = xmlDoc.CreateElement("Group");
			var receiptActionsAttribute = xmlDoc.CreateAttribute("Caption");
			receiptActionsAttribute.Value = "Параметри друку чека";
			receiptFilter.Attributes.Append(receiptActionsAttribute);


			receiptFilter.AppendChild(MakeXmlParameter(xmlDoc, "ShouldPrintReceipt", "Автоматичний друк чека на принтер", "Boolean", "True"));
			// The default 0 is written whatever keys ListFormatsViewerReceipt holds; the choices
			// are attached as a ChoiceList child of this parameter element.
			var settingViewReceipt = MakeXmlParameter(xmlDoc, "FormatViewerReceipt", "Формат перегляду чека", "Number", "0");
			var listTypeFormatViewerReceipt = xmlDoc.CreateElement("ChoiceList");
			// An empty dictionary leaves an empty ChoiceList element.
			foreach (var item in ListFormatsViewerReceipt)
			{
				var image = xmlDoc.CreateElement("Item");
				var iconAttribute = xmlDoc.CreateAttribute("Value");
				iconAttribute.Value = item.Key.ToString();
				image.Attributes.Append(iconAttribute);
				image.InnerText = item.Value;
				listTypeFormatViewerReceipt.AppendChild(image);
			}
			settingViewReceipt.AppendChild(listTypeFormatViewerReceipt);
			receiptFilter.AppendChild(settingViewReceipt);
			otherPage.AppendChild(receiptFilter);


			var XBalanceFilter = xmlDoc.CreateElement("Group");
			var XBalanceActionsAttribute = xmlDoc.CreateAttribute("Caption");
			XBalanceActionsAttribute.Value = "Параметри друку Х звіту";
			XBalanceFilter.Attributes.Append(XBalanceActionsAttribute);
			XBalanceFilter.AppendChild(MakeXmlParameter(xmlDoc, "ShouldPrintXBalance", "Автоматичний друк звіту на принтер", "Boolean", "True"));
			// Works like the receipt format setting, taking its choices from
			// ListFormatsViewerXBalance.
			var settingViewXBalance = MakeXmlParameter(xmlDoc, "FormatViewerXBalance", "Формат перегляду звіту", "Number", "0");
			var listTypeFormatViewerXBalance = xmlDoc.CreateElement("ChoiceList");
			foreach (var item in ListFormatsViewerXBalance)
			{
				var image = xmlDoc.CreateElement("Item");
				var iconAttribute = xmlDoc.CreateAttribute("Value");
				iconAttribute.Value = item.Key.ToString();
				image.Attributes.Append(iconAttribute);
				image.InnerText = item.Value;
				listTypeFormatViewerXBalance.AppendChild(image);
			}
			settingViewXBalance.AppendChild(listTypeFormatViewerXBalance);
			XBalanceFilter.AppendChild(settingViewXBalance);
			otherPage.AppendChild(XBalanceFilter);


			settings.AppendChild(otherPage);

			#endregion Initializing_Other_Settings

			// The root is attached last, after all pages, so the document has exactly one Settings
			// element.
			xmlDoc.AppendChild(settings);

			// XmlWriter with default settings writes an XML declaration, and because StringWriter
			// reports UTF-16, the declaration states that encoding.
			using (var stringWriter = new StringWriter())
			{
				using (var xmlWriter = XmlWriter.Create(stringWriter))
				{
					xmlDoc.WriteTo(xmlWriter);
					// Flush pushes buffered output into the StringWriter before its contents are
					// read; without it the returned string could be incomplete.
					xmlWriter.Flush();
					return stringWriter.GetStringBuilder().ToString();
				}
			}
		}


		/// <summary>
		/// Adds attributes in the order Name, Caption, TypeValue, DefaultValue and returns the
		/// element unattached, so the caller decides where it goes.
		/// </summary>
		private XmlElement MakeXmlParameter(XmlDocument doc, string name, string caption, string typeValue,
			string defaultValue)
		{
			var param = doc.CreateAttribute("Name");
			var paramCaption = doc.CreateAttribute("Caption");
			var paramType = doc.CreateAttribute("TypeValue");
			var paramDefaultValue = doc.CreateAttribute("DefaultValue");

			var parameterElement = doc.CreateElement("Parameter");

			param.Value = name;
			parameterElement.Attributes.Append(param);

			paramCaption.Value = caption;
			parameterElement.Attributes.Append(paramCaption);

			paramType.Value = typeValue;
			parameterElement.Attributes.Append(paramType);

			// Only an empty default is skipped, and in that case the attribute is left out
			// entirely.
			if (defaultValue != string.Empty)
			{
				paramDefaultValue.Value = defaultValue;
				parameterElement.Attributes.Append(paramDefaultValue);
			}

			return parameterElement;
		}
	}
}
