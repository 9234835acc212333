/*
 * Exposes a COM-creatable fiscal printer object that turns a printer-style call sequence into
 * operations of ApplicationBase, which holds the shared state: kasaInfo, currentShift,
 * lastReceipt, lastErrorText, Header, Footer, Barcode and the discount lists. A receipt is built
 * in a set order: beginFiscalReceipt records the check type and opens the receipt, then
 * printRecItem calls add lines, adjustment calls queue discounts, and total or card calls gather
 * payments in lastPaymentInfo. Finally endFiscalReceipt applies the queued extras, closes the
 * receipt and resets the per-receipt state. Money arrives in whole currency units and is
 * multiplied by 100 and rounded before it is handed on. Failures surface through lastErrorText,
 * which LastError turns into 0 or 1.
 */
using Serilog;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// These attributes register the class for COM with a dual class interface, a fixed GUID and a
    /// fixed ProgId, so that COM clients can create it by that ProgId.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("71DFA7B8-0B93-417A-B25B-92E3FCB80C38")]
    [ProgId("Lorvonia.FiscalPrinter")]
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class BelsaViaFiscalPrinter : ApplicationBase, IBelsaViaFiscalPrinter
    {
        /// <summary>
        /// Holds the payments gathered for the receipt that is open. printRecTotal, SetCardData or
        /// a card total method creates it lazily, and endFiscalReceipt creates a zero cash payment
        /// when nothing was registered. It is set back to null after each close and by
        /// printRecVoid.
        /// </summary>
        private PaymentInfoEx lastPaymentInfo = null;
        /// <summary>
        /// Gets the same object reference as lastPaymentInfo after each total or card total call,
        /// so it still points at those payments once lastPaymentInfo has been set to null.
        /// </summary>
        private PaymentInfoEx prevPaymentInfo = null;

        /// <summary>
        /// The card payment built by the most recent SetCardData or card total call. The begin
        /// methods clear it, so card data does not carry over into a new receipt.
        /// </summary>
        private CardPayment lastCardPayment = null;
        /// <summary>
        /// Result buffer for lowLevelCommand, which empties it on every call. LOWLEVELDATA exposes
        /// it.
        /// </summary>
        private string _LOWLEVELDATA = "";

        /// <summary>
        /// Check type passed to the begin methods. The value 1 sets the return sign on items and,
        /// on pawnshop receipts, the PawnshopIsReturn flag on payments; any other value counts as a
        /// sale.
        /// </summary>
        private int currentCheckType = 0;

        public BelsaViaFiscalPrinter() : base(true)
        {
            Log.Information("ProgId \"Lorvonia.FiscalPrinter\", version " + Version);
        }

        /// <summary>
        /// Stores the value in UserEmail and returns 0 whatever the input, so an empty or null
        /// email is kept as given.
        /// </summary>
        public int SetEmail([In, MarshalAs(UnmanagedType.BStr)] string email)
        {
            Log.Information("Calling method [SetEmail]" + ", email = " + email);
            UserEmail = email;
            return 0;
        }

        /// <summary>
        /// Stores the value in UserPhone and returns 0 whatever the input.
        /// </summary>
        public int SetPhone([In, MarshalAs(UnmanagedType.BStr)] string phone)
        {
            Log.Information("Calling method [SetPhone], phone = " + phone);
            UserPhone = phone;
            return 0;
        }

        /// <summary>
        /// Returns 0 when lastErrorText is null or empty and 1 otherwise. The value is derived from
        /// the text, so ClearError or any method that empties the text resets it.
        /// </summary>
        public int LastError
		{
			get
			{
                int value = string.IsNullOrEmpty(lastErrorText) ? 0 : 1;
                Log.Debug($"Get prop [LastError], value=[{value}]");
				return value;
			}
		}

		/// <summary>
		/// Delegates to GetReceiptPath on every read, so no path is cached here.
		/// </summary>
		public string LastReceiptPath
		{
			get
			{
				Log.Debug("Get prop [LastReceiptPath]");
                return GetReceiptPath();
			}
		}

		/// <summary>
		/// Calls GetShift first so the balance is current, then serializes currentShift.Balance to
		/// JSON with Newtonsoft.Json.
		/// </summary>
		public string DumpBalance
		{
			get
			{
				Log.Debug("Get prop [DumpBalance]");
                GetShift();
				return Newtonsoft.Json.JsonConvert.SerializeObject(currentShift.Balance);
			}
		}

		/// <summary>
		/// Refreshes the shift in the same way as DumpBalance, then serializes the tax totals.
		/// </summary>
		public string DumpTaxes
		{
			get
			{
				Log.Debug("Get prop [DumpTaxes]");
				GetShift();
				return Newtonsoft.Json.JsonConvert.SerializeObject(currentShift.Taxes);
			}
		}

		/// <summary>
		/// Gives the same 0 or 1 result as LastError.
		/// </summary>
		public int LastErrorEx
		{
			get
			{
				Log.Debug("Get prop [LastErrorEx]");
                return string.IsNullOrEmpty(lastErrorText) ? 0 : 1;
			}
		}

		public string LastErrorText
		{
			get
			{
                Log.Debug("Get prop [LastErrorText], value=" + lastErrorText);
                return lastErrorText;
			}
		}

		/// <summary>
		/// Returns the same text as LastErrorText; the class keeps no separate extended error.
		/// </summary>
		public string LastErrorExText
		{
			get
			{
                Log.Debug("Get prop [LastErrorExText], value=" + lastErrorText);
                return lastErrorText;
			}
		}

		/// <summary>
		/// Reads the cached kasaInfo without refreshing it, so it shows the state as of the last
		/// GetKasaInfo call, such as the one after a successful close. It gives 0 when
		/// Documents_state is missing.
		/// </summary>
		public int LastReceiptNum
		{
			get
			{
				int value = kasaInfo.Documents_state?.Last_receipt_code ?? 0;
				Log.Debug($"Get prop [LastReceiptNum], value = {value}");
				return value;
			}
		}

		/// <summary>
		/// Null when no receipt has been stored in lastReceipt.
		/// </summary>
		public string LastReceiptId
		{
			get
			{
				Log.Debug("Get prop LastReceiptId");
				string value = lastReceipt?.ExternalId;
				Log.Debug("Get prop [LastReceiptId], value = " + value);
				return value;
			}
		}

		public string LastFiscalNum
		{
			get
			{
				Log.Debug("Get prop LastFiscalNum");
				string value = lastReceipt?.FiscalCode;
				Log.Debug("Get prop [LastFiscalNum], value = " + value);
				return value;
			}
		}

		/// <summary>
		/// Gives the code of the last Z report from the cached kasaInfo, or 0 when the document
		/// state is missing.
		/// </summary>
		public int SmenNum
		{
			get
			{
				Log.Debug("Get prop SmenNum");
				int value = kasaInfo.Documents_state?.Last_z_report_code ?? 0;
				Log.Debug($"Get prop [SmenNum], value = {value}");
				return value;
			}
		}

		/// <summary>
		/// Refreshes kasaInfo when the agent is not marked as running. A value is produced only
		/// when a cash register is present and the agent is running; otherwise the result is an
		/// empty string.
		/// </summary>
		public string SN
		{
			get
			{
                if (!isAgentRunning)
                {
                   GetKasaInfo();
                }
				string value = "";
				if (kasaInfo.Cash_register != null && isAgentRunning)
				{
					value = kasaInfo?.Cash_register.External_id.ToString();
                }
				// Keeps only the last 10 characters, upper-cased. For example, an id string ending
				// in 9ab4c2d1e0ff gives B4C2D1E0FF.
				if (!string.IsNullOrEmpty(value))
					value = value.Substring(value.Length - 10).ToUpper();
				Log.Debug("Get prop [SN], value = " + value);
				return value;
			}
		}

		/// <summary>
		/// Refreshes kasaInfo when the agent is not running, then reads the balance only while a
		/// shift is open. Otherwise it returns 0.
		/// </summary>
		public double CASH
		{
			get
			{
                Log.Debug($"Get prop CASH, isAgentRunning={isAgentRunning}, isShiftOpen={isShiftOpen}");
                if (!isAgentRunning)
                {
                   GetKasaInfo();
                }
				double value = 0;
				if (isShiftOpen)
				{
					GetShift();
					// Balances are kept in hundredths, so dividing by 100.0 gives currency units:
					// 12345 becomes 123.45. A missing shift or balance gives 0.
					value = (currentShift?.Balance?.Balance ?? 0) / 100.0;
				}
				Log.Debug($"Get prop [CASH], balance = {currentShift?.Balance?.Balance}, value = {value}");
				return value;
			}
		}

		/// <summary>
		/// Gives the external id of the refreshed current shift while isShiftOpen is set, and an
		/// empty string when the shift is closed.
		/// </summary>
		public string SHIFT
		{
			get
			{
                Log.Debug($"Get prop SHIFT, isAgentRunning={isAgentRunning}, isShiftOpen={isShiftOpen}");
                if (isShiftOpen)
                {
                    GetShift();
                    return currentShift.External_id.ToString();
                }
                else
                    return string.Empty;
                    
			}
		}

		public string LOWLEVELDATA
		{
			get
			{
				Log.Debug("Get prop [LOWLEVELDATA]");
				return _LOWLEVELDATA;
			}
		}

		/// <summary>
		/// Null when there is no last receipt.
		/// </summary>
		public string LastReceiptQRTaxUrl
		{
			get
			{
				Log.Debug("Get prop LastReceiptQRTaxUrl");
				string value = lastReceipt?.QRTaxUrl;
				Log.Debug("Get prop [LastReceiptQRTaxUrl], value = " + value);
				return value;
			}
		}

		/// <summary>
		/// Clears any leftover card payment and stores the check type before opening, because item
		/// and payment methods read currentCheckType later. The final false marks the receipt as
		/// not a pawnshop receipt.
		/// </summary>
		public bool beginFiscalReceipt([In] int checkType, [In, MarshalAs(UnmanagedType.BStr)] string cashierName)
		{
			lastCardPayment = null;
            Log.Information("Calling method [beginFiscalReceipt], checkType = {checkType}, cashierName= {cashierName}", 
                checkType, cashierName);
            currentCheckType = checkType;
			return OpenReceipt(cashierName, "", null, null, false);
		}

        /// <summary>
        /// Same as beginFiscalReceipt, except that it passes true to OpenReceipt for a pawnshop
        /// receipt.
        /// </summary>
        public bool beginFiscalReceiptPawnshop([In] int checkType, [In, MarshalAs(UnmanagedType.BStr)] string cashierName)
        {
            lastCardPayment = null;
            Log.Information("Calling method [beginFiscalReceiptPawnshop], checkType = {checkType}, cashierName= {cashierName}",
                checkType, cashierName);
            currentCheckType = checkType;
            return OpenReceipt(cashierName, "", null, null, true);
        }

        /// <summary>
        /// This and the next few display, port and drawer methods only log and return true; they
        /// reach no device and keep none of their arguments.
        /// </summary>
        public bool beginNonFiscal()
		{
			Log.Debug("Calling method [beginNonFiscal]");
            return true;
        }

        public bool clearText()
		{
			Log.Debug("Calling method [clearText]");
            return true;
        }

        public bool closePort()
		{
			Log.Debug("Calling closePort");
            return true;
        }

        public bool displayText([In, MarshalAs(UnmanagedType.BStr)] string text, [In] double Sum)
		{
			Log.Debug("Calling method [displayText] text = {text}", text);
            return true;
        }

        public bool displayTextAt([In] int Line, [In, MarshalAs(UnmanagedType.BStr)] string text)
		{
			Log.Debug("Calling method [displayTextAt] text = {text}", text);
			return true;
        }

        /// <summary>
        /// The fixed DispId keeps the COM dispatch id of this method stable for late-bound callers.
        /// </summary>
        [DispId(11)]
        public bool endFiscalReceipt([In] bool print = true)
		{
            Log.Information("Calling method [endFiscalReceipt]");

            // The receipt is updated only when a header, footer, barcode or discount was queued,
            // so plain receipts avoid the extra call.
            if (!string.IsNullOrEmpty(Header) || !string.IsNullOrEmpty(Footer) || !string.IsNullOrEmpty(Barcode) || discountPayload != null || discounts.Count() > 0)
            {
				UpdateReceipt();
			}

			bool rtn;
			// When no total was given, a single cash payment with value 0 is used, labelled with
			// the configured cash payment name.
			if (lastPaymentInfo == null)
			{
                lastPaymentInfo = new PaymentInfoEx
				{
					Payments = new System.Collections.Generic.List<CardPayment>
					{
						new CardPayment {
							Type = "CASH",
							Value = 0,
							Label = Config.Driver.Payments[(int)PaymentType.CASH]
						}
					},
					Print = print
                };
            }
            else
            {
                // On pawnshop receipts with payments, each payment is flagged as a return when the
                // check type is 1, and as a sale otherwise.
                if(IsPawnshop && lastPaymentInfo.Payments?.Count() > 0)
                {
                    bool isRetForPawnshop = currentCheckType == 1;
                    Log.Information("Set [PawnshopIsReturn] in [" + isRetForPawnshop +
                        "]");
                    foreach(var payment in lastPaymentInfo.Payments)
                    {
                        payment.PawnshopIsReturn = isRetForPawnshop;
                    }
                }
    		}
    		// The print flag from the argument always wins, even though printRecTotal creates the
    		// payment info with Print set to true.
    		lastPaymentInfo.Print = print;

            // The related receipt id is copied only when one is set, so an empty id leaves the
            // payment info unchanged.
            if (!string.IsNullOrEmpty(RelatedReceiptId))
            {
                lastPaymentInfo.RelatedReceiptId = RelatedReceiptId;
            }
    		rtn = CloseReceipt(lastPaymentInfo);

            // Per-receipt texts, the related id and the payments are reset whether the close
            // succeeded or failed, so the next receipt starts empty.
            NonFiscalText = string.Empty;
            Footer        = string.Empty;
            Header        = string.Empty;
            Barcode       = string.Empty;

            RelatedReceiptId = null;

            lastPaymentInfo = null;

            // On success the shift and kasa info are refreshed, so that cached readers such as
            // LastReceiptNum and SmenNum show the closed receipt.
            if (rtn)
            {
                GetShift();
                GetKasaInfo();
            }
            return rtn;
        }

        /// <summary>
        /// Closes the receipt like endFiscalReceipt and also returns receipt data as JSON through
        /// the out parameter. It does not call UpdateReceipt and does not apply the pawnshop return
        /// flags.
        /// </summary>
        public bool endFiscalReceiptWithReturnDataJSON(out string receiptDataJSON, [In] bool print = true)
        {
			Log.Information("Calling method [endFiscalReceiptWithReturnDataJSON]");

			// The out value starts as null so that it is defined before CloseReceipt fills it.
			receiptDataJSON = null;

			bool rtn;
			if (lastPaymentInfo == null)
			{
				lastPaymentInfo = new PaymentInfoEx
				{
					Payments = new System.Collections.Generic.List<CardPayment>
					{
						new CardPayment {
							Type = "CASH",
							Value = 0,
							Label = Config.Driver.Payments[(int)PaymentType.CASH]
						}
					},
					Print = print
				};
			}
			lastPaymentInfo.Print = print;

			if (!string.IsNullOrEmpty(RelatedReceiptId))
			{
				lastPaymentInfo.RelatedReceiptId = RelatedReceiptId;
			}
			rtn = CloseReceipt(lastPaymentInfo, out receiptDataJSON);

			NonFiscalText = string.Empty;
			Footer = string.Empty;
			Header = string.Empty;
			Barcode = string.Empty;

			RelatedReceiptId = null;
			lastPaymentInfo = null;

			if (rtn)
			{
				GetShift();
				GetKasaInfo();
			}
			return rtn;
		}

        /// <summary>
        /// Sends the text built up by printNonFiscalText. A null text is replaced by an empty
        /// string first, so CreateNonFiscalReceipt never gets null.
        /// </summary>
        public bool endNonFiscal()
		{
			Log.Debug("Calling method [endNonFiscal]");
            if (string.IsNullOrEmpty(NonFiscalText))
                NonFiscalText = "";
            return CreateNonFiscalReceipt();
		}

        /// <summary>
        /// Returns an empty string; no time is read from the register.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string getTime()
		{
			Log.Debug("Calling method [getTime]");
			return "";
        }

        /// <summary>
        /// The numeric code is ignored; only the text CCAS0, in any letter case, is recognized. The
        /// result goes to LOWLEVELDATA, and the method returns true even when nothing was built.
        /// </summary>
        public bool lowLevelCommand([In] int code, [In, MarshalAs(UnmanagedType.BStr)] string text)
		{
			Log.Debug($"Calling method [lowLevelCommand], {code} {text}");
			_LOWLEVELDATA = string.Empty;
			if (text.ToUpper() == "CCAS0")
			{
				GetShift();
				if (currentShift != null)
				{
					// Each balance field in hundredths is made non-negative with Math.Abs,
					// formatted as an integer and left-padded with zeros to 11 characters, so
					// 12345 becomes 00000012345. Longer numbers are not cut.
					string initial  = Math.Abs(currentShift.Balance.Initial).ToString("D").PadLeft(11, '0');
					string serviceIn= Math.Abs(currentShift.Balance.Service_in).ToString("D").PadLeft(11, '0');
					string serviceOut  = Math.Abs(currentShift.Balance.Service_out).ToString("D").PadLeft(11, '0');
					string cashSales= Math.Abs(currentShift.Balance.Cash_sales).ToString("D").PadLeft(11, '0');
					string cashReturns= Math.Abs(currentShift.Balance.Cash_returns).ToString("D").PadLeft(11, '0');
					string balance  = Math.Abs(currentShift.Balance.Balance).ToString("D").PadLeft(11, '0');
					string cardSales= Math.Abs(currentShift.Balance.Card_sales).ToString("D").PadLeft(11, '0');
					string cardReturns= Math.Abs(currentShift.Balance.Card_returns).ToString("D").PadLeft(11, '0');

                    // The result is CCAS followed by eight 11-character fields in this fixed
                    // order, 92 characters when no field exceeds 11 digits.
                    _LOWLEVELDATA = "CCAS" + initial + serviceIn + serviceOut + cashSales + cashReturns + balance + cardSales + cardReturns;
				}
			}
			return true;
		}

        public bool openCashDrawer()
		{
			Log.Debug("Calling method [openCashDrawer]");
            return true;
        }

        /// <summary>
        /// The port name must parse as an integer and is used as the cash register key; the baud
        /// rate is ignored. It succeeds when the agent is running or when multi-agent mode holds an
        /// instance under that key.
        /// </summary>
        public bool openPort([In, MarshalAs(UnmanagedType.BStr)] string SerialPortName, [In] int SerialPortBaud)
		{
			Log.Debug("Calling method [openPort(" + SerialPortName + ", " + SerialPortBaud.ToString() + ")]");

			if (int.TryParse(SerialPortName, out int cashRegisterNumber))
			{
                InitFromCustomPort(SerialPortName);
                return isAgentRunning || (isMultiAgentMode && Instances[SerialPortName] != null);
			}

			return false;
        }

        /// <summary>
        /// Handles a local address by treating the port number as the instance key, as openPort
        /// does. It handles any other parsable address by probing it over TCP and then loading its
        /// configuration over HTTP. An unparsable address logs an error and returns false.
        /// </summary>
        public bool openPortEx([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] int Port)
		{
			Log.Debug($"Calling method [openPortEx], IP = {IP}, Port= {Port}");

			bool rtn = false;

			if (isLocalIPAddress(IP))
			{
				Log.Debug($"Local kasa, isAgentRunning={isAgentRunning}, isMultiAgentMode={isMultiAgentMode}");
                InitFromCustomPort(Convert.ToString(Port));
                rtn = isAgentRunning || (isMultiAgentMode && Instances[Convert.ToString(Port)] != null);
            }
			else if (IPAddress.TryParse(IP, out IPAddress addr))
			{
				Log.Debug($"Local kasa, isAgentRunning={isAgentRunning}, isMultiAgentMode={isMultiAgentMode}");

				// The 500 ms limit bounds only the wait on the connect handle below;
				// ReceiveTimeout plays no part in connecting.
				int timeout = 500;
				Socket tmpSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				tmpSock.ReceiveTimeout = timeout;

				bool connected = false;
				try
				{
					var result = tmpSock.BeginConnect(addr, Port, null, null);
					// WaitOne returns false when the connect does not finish in time, which leaves
					// connected false, so an unreachable host fails after about half a second.
					if (result.AsyncWaitHandle.WaitOne(timeout, true))
					{
						if (tmpSock.Connected)
						{
							connected = true;
						}
					}
				}
				catch (System.Net.Sockets.SocketException se)
				{
					Log.Error("Socket exception: " + se.Message);
				}
				catch (Exception ex)
				{
					Log.Error("Exception: " + ex.Message);
				}
				// The probe socket is always closed, because it only tests reachability. Socket
				// and other exceptions are logged, not rethrown, and end with a false result.
				tmpSock.Close();

				if (connected)
				{
					Log.Debug("Remote kasa");
					// The host and port form the HTTP base URL with the /api/v1/ suffix, which
					// InitFromRemoteConfig uses.
					string apiUrl = "http://" + IP + ":" + Convert.ToString(Port) + "/api/v1/";
					rtn = InitFromRemoteConfig(apiUrl);
				}
			}
			else
			{
                Log.Error($"Error IP address '{IP}'");
			}
			return rtn;
        }

        /// <summary>
        /// Stores the text as Barcode and ignores the type. A non-empty Barcode makes
        /// endFiscalReceipt call UpdateReceipt.
        /// </summary>
        public bool printBarCode([In, MarshalAs(UnmanagedType.BStr)] string text, [In] int type)
		{
			Log.Debug("Calling method [printBarCode]");
            Barcode = text;
			return true;
        }

        public bool printDuplicateReceipt()
		{
			Log.Debug("Calling method [printDuplicateReceipt]");
			// Delegates to CreateCopy.
			return CreateCopy();
        }

        /// <summary>
        /// Not implemented beyond logging; always returns true.
        /// </summary>
        public bool printKSEFReceipt([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In, MarshalAs(UnmanagedType.BStr)] string end)
		{
			Log.Debug("Calling method [printKSEFReceipt]");
			return true;
        }

        public bool printNonFiscalText([In, MarshalAs(UnmanagedType.BStr)] string text)
		{
			Log.Debug("Calling method [printNonFiscalText], text = {text}", text);
            // Appends the text without a line break, unlike printText and printHeader, which add
            // Environment.NewLine.
            NonFiscalText += text;
            return true;
        }

        public bool printNullReceipt()
		{
			Log.Debug("Calling method [printNullReceipt]");
			return CreateNullReceipt();
        }

        /// <summary>
        /// Clears the previous error, then converts both dates from ddMMyy to yyyyMMdd. Types 1 and
        /// 3 ask for a short report, and any other type asks for a full one.
        /// </summary>
        public bool printPeriodicReport([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In, MarshalAs(UnmanagedType.BStr)] string end)
		{
			lastErrorText = string.Empty;
			Log.Debug($"Calling method [printPeriodicReport], type={type}, {begin} - {end}");
			// ParseExact throws a FormatException for any text that does not match ddMMyy, such as
			// a four-digit year.
			DateTime tmpBegin = DateTime.ParseExact(begin, "ddMMyy", CultureInfo.InvariantCulture);
			DateTime tmpEnd = DateTime.ParseExact(end, "ddMMyy", CultureInfo.InvariantCulture);
			bool isShort = (type == 1 || type == 3);
			return CreatePeriodicalReport(tmpBegin.ToString("yyyyMMdd"), tmpEnd.ToString("yyyyMMdd"), isShort);
        }

        public bool printRecCash([In] double Sum)
		{
			Log.Debug("Calling method [printRecCash], sum={sum}", Sum);
            // The sum is converted to hundredths and rounded with Math.Round's default banker's
            // rounding, so 150.25 becomes 15025. On success the shift and kasa info are refreshed.
            bool rtn = CreateServiceReceipt(Math.Round(Sum * 100.0));
            if (rtn)
            {
                GetShift();
                GetKasaInfo();
            }
            return rtn;
		}

		/// <summary>
		/// Converts the price to hundredths and wraps the single tax code in a list. It passes the
		/// return sign from the check type and uses the fixed item code "1".
		/// </summary>
		public bool printRecItem([In, MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax, [In] double sumDisc, [In] double perDisc)
		{
			Log.Information("Calling method [printRecItem], name={name}, price={price}, qty={qty}, tax={tax}, sumDisc={sumDisc}, perDisc={perDisc}",
				name, price, qty, tax, sumDisc, perDisc);
            // A non-zero percentage replaces any sum discount. With price 10, quantity 3 and 5
            // percent, the discount is 10 × 3 × 5 / 100 = 1.5, which becomes 150.
            if (perDisc != 0.0)
            {
				sumDisc = price * qty * perDisc / 100.0;
                Log.Information($"Calculated discount {sumDisc}");
            }
			bool returnSign = currentCheckType == 1;
            // The discount is rounded to 2 decimals after scaling, so fractions of a hundredth
            // survive here; printRecItemEx rounds to whole hundredths.
            return AddReceiptItem(name, Math.Round(price * 100), qty, new System.Collections.Generic.List<int> { tax }, Math.Round(sumDisc * 100, 2), returnSign, "1");
        }

        /// <summary>
        /// Like printRecItem, but it passes the caller's item code and up to two tax codes.
        /// </summary>
        public bool printRecItemEx([In, MarshalAs(UnmanagedType.BStr)] string code, [In, MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax1, [In] int tax2, [In] double sumDisc, [In] double perDisc)
		{
			Log.Information("Calling method [printRecItemEx], code={code}, name={name}, price={price}, qty={qty}, tax1={tax1}, tax2={tax2}, sumDisc={sumDisc}, perDisc={perDisc}"
				, code, name, price, qty, tax1, tax2, sumDisc, perDisc);
            if (perDisc != 0.0)
				sumDisc = price * qty * perDisc / 100.0;
			bool returnSign = currentCheckType == 1;
			System.Collections.Generic.List<int> taxList = new System.Collections.Generic.List<int>();

			// Only positive tax codes are kept, so with both set to 0 the item goes out with an
			// empty tax list.
			if (tax1 > 0)
				taxList.Add(tax1);
			if (tax2 > 0)
				taxList.Add(tax2);
            return AddReceiptItem(name, Math.Round(price * 100), qty, taxList, Math.Round(sumDisc * 100), returnSign, code);
        }

        /// <summary>
        /// Each call replaces the single discountPayload, so only the last adjustment before
        /// endFiscalReceipt is applied.
        /// </summary>
        public bool printRecSubtotalAdjustment([In] double SumDis, [In] double PerDis)
		{
            Log.Debug("Calling method [printRecSubtotalAdjustment],  SumDis={SumDis}, PerDis={PerDis}", SumDis, PerDis);
            // A non-zero sum gives VALUE mode in hundredths; otherwise PERCENT mode with the
            // absolute percentage. A negative sum or percentage marks a discount, and anything
            // else a surcharge. For example, -5.5 and 0 give a discount of 550 in VALUE mode,
            // while 0 and 10 give a surcharge of 10 percent.
            discountPayload = new DiscountPayload
            {
                Mode = Math.Abs(SumDis) > 0 ? DiscountMode.VALUE : DiscountMode.PERCENT,
				Name = SumDis < 0 || PerDis < 0 ? "Знижка" : "Надбавка",
				Value = Math.Abs(SumDis) > 0 ? Math.Round(Math.Abs(SumDis) * 100) : Math.Abs(PerDis),
                Type = SumDis < 0 || PerDis < 0 ? DiscountType.DISCOUNT : DiscountType.EXTRA_CHARGE,
				Tax_codes = new System.Collections.Generic.List<int>()
			};
			
			return true;
        }
			
		/// <summary>
		/// Builds the same payload as printRecSubtotalAdjustment but appends it to discounts, so
		/// several adjustments build up. A name that is not blank replaces the default discount or
		/// surcharge label.
		/// </summary>
		public bool printRecSubtotalAdjustmentExt([In] double SumDis, [In] double PerDis, [In] string name = "")
		{
			Log.Debug("Calling method [printRecSubtotalAdjustment],  SumDis={SumDis}, PerDis={PerDis}", SumDis, PerDis);
			discounts.Add(new DiscountPayload
			{
				Mode = Math.Abs(SumDis) > 0 ? DiscountMode.VALUE : DiscountMode.PERCENT,
                Name = string.IsNullOrWhiteSpace(name) ? (SumDis < 0 || PerDis < 0 ? "Знижка" : "Надбавка") : name,
                Value = Math.Abs(SumDis) > 0 ? Math.Round(Math.Abs(SumDis) * 100) : Math.Abs(PerDis),
				Type = SumDis < 0 || PerDis < 0 ? DiscountType.DISCOUNT : DiscountType.EXTRA_CHARGE,
				Tax_codes = new System.Collections.Generic.List<int>()
			});
			
			return true;
		}

        /// <summary>
        /// Clears the previous error and adds the payment, or updates it through
        /// AddOrUpdatePayment, using the type as an index into the configured payment labels.
        /// </summary>
        public bool printRecTotal([In] double sum, [In] int type)
		{
			lastErrorText = string.Empty;
			Log.Information("Calling method [printRecTotal], sum={sum}, type={type}", sum, type);
			if (lastPaymentInfo == null)
			{
                lastPaymentInfo = new PaymentInfoEx
				{
					Payments = new System.Collections.Generic.List<CardPayment>(),
					Print = true
                };
            }

            if(lastPaymentInfo.Payments == null)
                lastPaymentInfo.Payments = new System.Collections.Generic.List<CardPayment>();

            string label = Config.Driver.Payments[type];

            // AddOrUpdatePayment writes its error text straight into lastErrorText through the out
            // argument.
            var result = lastPaymentInfo.Payments.AddOrUpdatePayment(sum, type, label, out this.lastErrorText);

			prevPaymentInfo = lastPaymentInfo;

            // Returns true only when the agent is running, a shift is open and the payment was
            // accepted. The payment stays in lastPaymentInfo even when the result is false.
            return isAgentRunning && isShiftOpen && result;
        }

        /// <summary>
        /// Drops the gathered payments before deleting the active receipt, so a voided receipt
        /// leaves no payments for the next one.
        /// </summary>
        public bool printRecVoid()
		{
			Log.Debug("Calling method [printRecVoid]");
			lastPaymentInfo = null;
			return DeleteActiveReceipt();
		}

        /// <summary>
        /// Only logs; X and Z reports go through printXReport and printZReport.
        /// </summary>
        public bool printReport([In] int type)
		{
			Log.Debug("Calling method [printReport]");
            return true;
        }

        public bool printText([In, MarshalAs(UnmanagedType.BStr)] string text)
		{
			Log.Information("Calling method [printText], text = {text}", text);
            // Each call adds a line to Footer; endFiscalReceipt sends it and then clears it.
            Footer += text + Environment.NewLine;
            return true;
        }

        public bool printHeader([In, MarshalAs(UnmanagedType.BStr)] string text)
        {
            Log.Information("Calling method [printHeader], text = {text}", text);
            // Adds a line to Header in the same way as printText does for Footer.
            Header += text + Environment.NewLine;
            return true;
        }

        public bool printXReport()
		{
			Log.Debug("Calling method [printXReport]");
			return CreateXReport();
        }

        public bool printZReport()
		{
			Log.Debug("Calling method [printZReport]");
            // The Z report is produced by closing the shift.
            return CloseShift();
        }

        public bool setTime([In, MarshalAs(UnmanagedType.BStr)] string time)
		{
			Log.Debug("Calling method [setTime]");
			return true;
        }

        /// <summary>
        /// The printer model is ignored. It reports success when the agent is running or
        /// multi-agent mode is on.
        /// </summary>
        public bool start([In] int PrinterModel)
		{
			Log.Debug("Calling method [start]");
            Log.Debug($"Return isAgentRunning={isAgentRunning} || isMultiAgentMode={isMultiAgentMode}");
            return isAgentRunning || isMultiAgentMode;
        }

        /// <summary>
        /// Stops nothing; it only reports whether the agent is running.
        /// </summary>
        public bool stop()
		{
			Log.Debug("Calling method [stop]");
			Log.Debug($"Return isAgentRunning={isAgentRunning}");
			return isAgentRunning;
        }

        /// <summary>
        /// Records card details for the current payment and always returns 0. Any failure appears
        /// only in lastErrorText.
        /// </summary>
        public int SetCardData([In, MarshalAs(UnmanagedType.BStr)] string cardMask,
			[In, MarshalAs(UnmanagedType.BStr)] string bankName,
			[In, MarshalAs(UnmanagedType.BStr)] string authCode,
			[In, MarshalAs(UnmanagedType.BStr)] string rrn,
			[In, MarshalAs(UnmanagedType.BStr)] string paymentSystem,
			[In, MarshalAs(UnmanagedType.BStr)] string ownerName,
			[In, MarshalAs(UnmanagedType.BStr)] string terminal,
			[In, MarshalAs(UnmanagedType.BStr)] string acquirerAndSeller,
			[In, MarshalAs(UnmanagedType.BStr)] string receiptNo,
			[In] bool signatureRequired)
		{
			Log.Debug(
                "Calling method [SetCardData], cardMask={cardMask}, bankName={bankName}, authCode={authCode}, acquirerAndSeller={acquirerAndSeller}, ownerName={ownerName}, paymentSystem={paymentSystem}, receiptNo={receiptNo}, signatureRequired={signatureRequired}, terminal={terminal}, rrn={rrn}",
				cardMask, bankName, authCode, acquirerAndSeller, ownerName, paymentSystem, receiptNo, signatureRequired, terminal, rrn);
               
            // The mask starts as **** so that a failed match, for example on a null input, still
            // leaves a hidden value.
            string cardNumberToShow = "****";
            try
            {
                // The pattern matches any digit or whitespace anywhere, so most real masks go
                // through MaskCardNumber; only text with neither is kept as given.
                cardNumberToShow = System.Text.RegularExpressions.Regex.Match(cardMask, @"[\d\s]+").Success
                    ? MaskCardNumber(cardMask)
                    : cardMask;
            }
            catch (Exception e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }

			lastCardPayment = new CardPayment
			{
                CardMask = cardNumberToShow,
				BankName = bankName,
				AuthCode = authCode,
				AcquirerAndSeller = acquirerAndSeller,
				OwnerName = ownerName,
				PaymentSystem = paymentSystem,
				ReceiptNo = receiptNo,
				SignatureRequired = signatureRequired,
				Terminal = terminal,
				Rrn = rrn,
			};

            if(lastPaymentInfo == null)
            {
                lastPaymentInfo = new PaymentInfoEx
                {
                    Payments = new System.Collections.Generic.List<CardPayment>(),
                    Print = true
                };
            }

            if(lastPaymentInfo.Payments == null)
                lastPaymentInfo.Payments = new System.Collections.Generic.List<CardPayment>();

            // Unlike the card total methods, this passes the card fields to AddOrUpdatePayment
            // instead of adding lastCardPayment to the list.
            lastPaymentInfo.Payments.AddOrUpdatePayment(cardNumberToShow, bankName, authCode,
                        rrn, paymentSystem, ownerName, terminal, acquirerAndSeller,
                        receiptNo, signatureRequired, out this.lastErrorText);
            
			return 0;
        }

        /// <summary>
        /// Returns the base class value PathDLL.
        /// </summary>
        public string PathToLibrary
        {
            get
            {
                Log.Debug($"Get prop [PathDLL], value=[{PathDLL}]");
                return PathDLL;
            }
        }

        /// <summary>
        /// Keeps only the first 10 characters of the barcode and adds it to exciseBarcodes. setA
        /// adds the full string.
        /// </summary>
        public bool addExciseBarcode(string barcode)
        {
            Log.Debug("Added barcode " + barcode);
            if (barcode.Length > 10)
                barcode = barcode.Substring(0, 10);
            exciseBarcodes.Add(barcode);
            return true;
        }

        /// <summary>
        /// Replaces any earlier value; only one Uktzed is held at a time.
        /// </summary>
        public bool addUktzed(string uktzed)
        {
            Log.Debug("Added uktzed " + uktzed);
            Uktzed = uktzed;
            return true;
        }

        /// <summary>
        /// Replaces ItemBarcode; only the latest value is held.
        /// </summary>
        public bool addBarcode(string barcode)
        {
            Log.Debug("Added barcode " + barcode);
            ItemBarcode = barcode;
            return true;
        }

        /// <summary>
        /// Calls GetShift before reading isShiftOpen, while SHIFT reads the flag before it
        /// refreshes.
        /// </summary>
        public bool shiftIsOpen()
        {
            Log.Debug("Calling method [isShiftOpen]");
            GetShift();
            return isShiftOpen;
        }

        /// <summary>
        /// Casts the long type to int and ignores rrn.
        /// </summary>
        public bool printRecTotalEx(double Sum, long type, string rrn)
        {
            Log.Debug("Calling method [printRecTotalEx]");
            return printRecTotal(Sum, (int)type);
        }

        /// <summary>
        /// Adds the barcode without the 10-character cut that addExciseBarcode applies; the print
        /// flag is ignored.
        /// </summary>
        public bool setA(string barcode, bool print)
        {
            Log.Debug("setA:: Added barcode " + barcode);
            exciseBarcodes.Add(barcode);
            return true;
        }

        /// <summary>
        /// Same effect as addBarcode; the print flag is ignored.
        /// </summary>
        public bool setB(string barcode, bool print)
        {
            Log.Debug("setB:: Added barcode " + barcode);
            ItemBarcode = barcode;
            return true;
        }

        /// <summary>
        /// Same effect as addUktzed; the print flag is ignored.
        /// </summary>
        public bool setU(string uktzed, bool print)
        {
            Log.Debug("setU:: Added uktzed " + uktzed);
            Uktzed = uktzed;
            return true;
        }

        /// <summary>
        /// Adds a new cashless payment on each call rather than updating an existing one. The sum
        /// and commission become hundredths, the label is fixed to the word for card, and the bank
        /// name is empty. It returns true only when the agent is running and a shift is open.
        /// </summary>
        public bool printRecTotalCard(decimal Sum, 
			[In] string  idEkv,
			[In] string  idTerm,
			[In] double com,
			[In] string  oper,
			[In] string epz,
			[In] string  plat,
			[In] string  avtor,
			[In] string  rrn)
        {
            Log.Debug($"Calling method [printRecTotalCard],  " +
                $"Sum={Sum}, idEkv={idEkv}, idTerm={idTerm}, " +
                $"com={com}, oper={oper}, epz={epz}, plat={plat}, " +
                $"avtor={avtor}, rrn={rrn}"
                );


            // The mask starts as ****, so if the match throws, such as on a null epz, the payment
            // is stored with that mask.
            string cardNumberToShow = "****";
            try
            {
                cardNumberToShow = System.Text.RegularExpressions.Regex.Match(epz, @"[\d\s]+").Success
                    ? MaskCardNumber(epz)
                    : epz;
            }
            catch (System.ArgumentException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Text.RegularExpressions.RegexMatchTimeoutException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Exception e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            
            if (lastPaymentInfo == null)
            {
                lastPaymentInfo = new PaymentInfoEx
                {
                    Payments = new System.Collections.Generic.List<CardPayment>(),
                    Print = true
                };
            }

            if (lastPaymentInfo.Payments == null) 
                lastPaymentInfo.Payments = new System.Collections.Generic.List<CardPayment>();
            
            lastCardPayment = new CardPayment
            {
                Type = "CASHLESS",
                Label = "Картка",
                Value = (double)Math.Round(Sum * 100),
                CardMask = cardNumberToShow,
                BankName = "",
                AuthCode = avtor,
                AcquirerAndSeller = idEkv,
                OwnerName = oper,
                PaymentSystem = plat,
                SignatureRequired = false,
                Terminal = idTerm,
                Rrn = rrn,
                Commission = Math.Round(com  * 100)
            };

            lastPaymentInfo.Payments.Add(lastCardPayment);

            prevPaymentInfo = lastPaymentInfo;

            return isAgentRunning && isShiftOpen;
        }

        /// <summary>
        /// Validates the payment type, masks the card number, then adds a cashless payment that
        /// carries its configured label, bank, receipt number and signature flag. Each call adds a
        /// new entry.
        /// </summary>
        public bool printRecTotalCardEx(decimal    Sum,
                        int     type,
                        string  nameBank,
                        string    idEkv,
                        string    idTerm,
                        double    com,
                        string    oper,
                        string    epz,
                        string    plat,
                        string    avtor,
                        string    receiptNo,
                        string    rrn,
                        bool    signatureRequired
            )
        {
            Log.Debug($"Calling method [printRecTotalCardExt],  " +
                $"Sum={Sum}, type={type}, bank={nameBank}, " +
                $"idEkv={idEkv}, idTerm={idTerm}, " +
                $"com={com}, oper={oper}, epz={epz}, plat={plat}, " +
                $"avtor={avtor}, receiptNo={receiptNo}, rrn={rrn}, signReq={signatureRequired}"
                );

            // With no configured payment types the driver cannot label the payment, so it fails
            // with an initialization error.
            var typesCount = (Config?.Driver?.Payments?.Count ?? 0);
            if(typesCount == 0)
            {
                lastErrorText = "Помилка ініціалізації драйвера. Відсутні типи оплат.";
                return false;
            }
            // The accepted types run from 1 to the count minus 1, so index 0 is rejected. With 4
            // configured types, 1, 2 and 3 pass, while 0 and 4 set the invalid type error.
            if (type <= 0 || (type - typesCount >= 0))
            {
                lastErrorText = $"Передано помилковий тип оплати '{type}'.";
                return false;
            }

            string cardNumberToShow = "****";
            try
            {
                // A number that already holds x, X, the Cyrillic х or Х, or * is taken as masked
                // and kept as given; anything else is masked here.
                cardNumberToShow = System.Text.RegularExpressions.Regex.Match(epz, @"[xXхХ\*]").Success
                    ? epz
                    : MaskCardNumber(epz);
            }
            catch (System.ArgumentException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Text.RegularExpressions.RegexMatchTimeoutException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Exception e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }

            Log.Information("MaskCardNumber => " + cardNumberToShow);
            if (lastPaymentInfo == null)
            {
                lastPaymentInfo = new PaymentInfoEx
                {
                    Payments = new System.Collections.Generic.List<CardPayment>(),
                    Print = true
                };
            }

            if (lastPaymentInfo.Payments == null)
                lastPaymentInfo.Payments = new System.Collections.Generic.List<CardPayment>();

            lastCardPayment = new CardPayment
            {
                Type = "CASHLESS",
                Label = Config.Driver.Payments[type],
                Value = (double)Math.Round(Sum * 100),
                CardMask = cardNumberToShow,
                BankName = nameBank,
                AuthCode = avtor,
                AcquirerAndSeller = idEkv,
                OwnerName = oper,
                PaymentSystem = plat,
                ReceiptNo = receiptNo,
                SignatureRequired = signatureRequired,
                Terminal = idTerm,
                Rrn = rrn,
                Commission = Math.Round(com * 100)
            };

            lastPaymentInfo.Payments.Add(lastCardPayment);

            prevPaymentInfo = lastPaymentInfo;

            return isAgentRunning && isShiftOpen;
        }

        /// <summary>
        /// Same as printRecTotalCardEx except that no receipt number is stored.
        /// </summary>
        public bool printRecTotalCardExt(decimal Sum,
                        int type,
                        string nameBank,
                        string idEkv,
                        string idTerm,
                        double com,
                        string oper,
                        string epz,
                        string plat,
                        string avtor,
                        string rrn,
                        bool signatureRequired
            )
        {
            Log.Debug($"Calling method [printRecTotalCardExt],  " +
                $"Sum={Sum}, type={type}, bank={nameBank}, " +
                $"idEkv={idEkv}, idTerm={idTerm}, " +
                $"com={com}, oper={oper}, epz={epz}, plat={plat}, " +
                $"avtor={avtor}, rrn={rrn}, signReq={signatureRequired}"
                );

            var typesCount = (Config?.Driver?.Payments?.Count ?? 0);
			if (typesCount == 0)
			{
				lastErrorText = "Помилка ініціалізації драйвера. Відсутні типи оплат.";
				return false;
			}
			if (type <= 0 || (type - typesCount >= 0))
			{
				lastErrorText = $"Передано помилковий тип оплати '{type}'.";
				return false;
			}

			string cardNumberToShow = "****";
            try
            {
                cardNumberToShow = System.Text.RegularExpressions.Regex.Match(epz, @"[xXхХ\*]").Success
                    ? epz
                    : MaskCardNumber(epz);
            }
            catch (System.ArgumentException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Text.RegularExpressions.RegexMatchTimeoutException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Exception e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }

            Log.Information("MaskCardNumber => " + cardNumberToShow);
            if (lastPaymentInfo == null)
            {
                lastPaymentInfo = new PaymentInfoEx
                {
                    Payments = new System.Collections.Generic.List<CardPayment>(),
                    Print = true
                };
            }

            if (lastPaymentInfo.Payments == null)
                lastPaymentInfo.Payments = new System.Collections.Generic.List<CardPayment>();

            lastCardPayment = new CardPayment
            {
                Type = "CASHLESS",
                Label = Config.Driver.Payments[type],
                Value = (double)Math.Round(Sum * 100),
                CardMask = cardNumberToShow,
                BankName = nameBank,
                AuthCode = avtor,
                AcquirerAndSeller = idEkv,
                OwnerName = oper,
                PaymentSystem = plat,
                SignatureRequired = signatureRequired,
                Terminal = idTerm,
                Rrn = rrn,
                Commission = Math.Round(com * 100)
            };

            lastPaymentInfo.Payments.Add(lastCardPayment);

            prevPaymentInfo = lastPaymentInfo;

            return isAgentRunning && isShiftOpen;
        }

        /// <summary>
        /// Removes spaces, then replaces every character except the first four and the last two
        /// with *. For example, 1234 5678 9012 3456 becomes 1234**********56. Inputs of six
        /// characters or fewer after removing spaces come back without spaces but otherwise
        /// unchanged.
        /// </summary>
        private string MaskCardNumber(string cardNumber)
        {
            string cardNumberToShow = cardNumber;
            // If anything throws, including on a null input, the original string is returned, so
            // the caller gets the input back rather than an exception.
            try
            {
                var cardChars = cardNumber.Replace(" ", "").ToCharArray();
                for (int i = 4; i < cardChars.Length - 2; i++)
                {
                    cardChars[i] = '*';
                }
                cardNumberToShow = new string(cardChars);
            }
            catch (System.ArgumentException e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
            catch (System.Exception e)
            {
                Log.Fatal($"MaskCardNumber => " + e.Message);
            }
             return cardNumberToShow;
        }

		/// <summary>
		/// The rrn is logged and otherwise ignored; the call is the same as printRecTotal.
		/// </summary>
		public bool printRecTotalEx([In] double Sum, [In] int type, [In, MarshalAs(UnmanagedType.BStr)] string rrn)
		{
			Log.Debug($"printRecTotalEx {Sum}, {type}, {rrn}");
			return printRecTotal(Sum, type);
		}

		public bool PrintReceipt(string receiptId)
		{
			Log.Information("Calling method [PrintReceipt], receiptId = " + receiptId);
			// Delegates to PrintReceiptById.
			return PrintReceiptById(receiptId);
		}

        public int EcrProgramId()
        {
            return 144;
        }

        /// <summary>
        /// Emptying the text makes LastError and LastErrorEx read 0.
        /// </summary>
        public void ClearError()
        {
            lastErrorText = string.Empty;
        }

		#region Extened API2.1

		/// <summary>
		/// Taken from the payload response of the last receipt, and 0 when there is no last
		/// receipt.
		/// </summary>
		public long LastTotalPayment
		{
			get
			{
				Log.Debug("Get prop LastTotalPayment");
				long value = lastReceipt?.PayloadResponse.TotalPayment ?? 0;
                Log.Debug($"Get prop [LastTotalPayment], value = {value}");
				return value;
			}
        }

        /// <summary>
        /// The value of LastTotalPayment rendered as a decimal string, so no receipt gives "0".
        /// </summary>
        public string LastTotalPaymentStr
        {
            get
            {
                Log.Debug("Get prop LastTotalPaymentStr");
                string value = LastTotalPayment.ToString();
                Log.Debug("Get prop [LastTotalPaymentStr], value = " + value);
                return value;
            }
        }
        
		/// <summary>
		/// Read from the last receipt in the same way as LastTotalPayment.
		/// </summary>
		public long LastTotalSum
		{
			get
			{
				Log.Debug("Get prop LastTotalSum");
				long value = lastReceipt?.PayloadResponse.TotalSum ?? 0;
                Log.Debug($"Get prop [LastTotalSum], value = {value}");
				return value;
			}
        }

        public string LastTotalSumStr
        {
            get
            {
                Log.Debug("Get prop LastTotalSumStr");
                string value = LastTotalSum.ToString();
                Log.Debug("Get prop [LastTotalSumStr], value = " + value);
                return value;
            }
        }

		/// <summary>
		/// Read from the last receipt in the same way as LastTotalPayment.
		/// </summary>
		public long LastTotalRest
		{
			get
			{
				Log.Debug("Get prop LastTotalRest");
				long value = lastReceipt?.PayloadResponse.TotalRest ?? 0;
                Log.Debug($"Get prop [LastTotalRest], value = {value}");
				return value;
			}
        }

        public string LastTotalRestStr
        {
            get
            {
                Log.Debug("Get prop LastTotalRestStr");
                string value = LastTotalRest.ToString();
                Log.Debug("Get prop [LastTotalRestStr], value = " + value);
                return value;
            }
        }
        #region
        /// <summary>
        /// Passes cash and commission on as received, without the multiply-by-100 conversion that
        /// other methods in this class apply.
        /// </summary>
        public bool printCashWithdrawalReceipt(int paymentType, double cash, double commission, string cardMask, string bankName, string authCode, string rrn, string paymentSystem, string ownerName, string terminal, string acquirerAndSeller, string receiptNo, bool signatureRequired = true)
		{
			Log.Information($"Calling method [CashWithdrawal], paymentType = {paymentType}, cash = {cash}, commission = {commission}, " +
				$"cardMask = {cardMask}, bankName = {bankName}, " +
				$"authCode = {authCode}, rrn = {rrn}, " +
				$"paymentSystem = {paymentSystem}, ownerName = {ownerName}, " +
				$"terminal = {terminal}, acquirerAndSeller = {acquirerAndSeller}, " +
				$"receiptNo = {receiptNo}, " +
				$"signatureRequired = {signatureRequired}");
			return CashWithdrawalReceipt(paymentType, cash, commission, cardMask,
				bankName, authCode, rrn, paymentSystem, ownerName, terminal,
				acquirerAndSeller, receiptNo, signatureRequired);
		}
		/// <summary>
		/// Returns the base class string GetLastReceiptStr.
		/// </summary>
		public string GetLastReceiptJSON
		{
			get
			{
				return GetLastReceiptStr;
			}
		}

		/// <summary>
		/// Delegates to GetReceiptSchemaStr, which fills the out value.
		/// </summary>
		public bool GetReceiptSchemaJSON(string receipt_id, out string receiptData)
		{
			Log.Debug("Calling method [GetReceiptSchemaStr] receipt_id=" + receipt_id);
			return GetReceiptSchemaStr(receipt_id, out receiptData);
		}

		/// <summary>
		/// Delegates to SetRelatedReceipt. endFiscalReceipt copies a non-empty RelatedReceiptId
		/// into the payment info and clears it afterwards.
		/// </summary>
		public bool SetRetCheckNum([In, MarshalAs(UnmanagedType.BStr)] string Number)
		{
			return SetRelatedReceipt(Number);
		}
		#endregion

		#endregion
	}
}
