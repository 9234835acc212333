/*
 * The base of the three COM classes: it keeps the configuration, the log and the connection to
 * the PRRO agent, and turns every receipt, shift, report and setting into a request to the agent
 * (HTTP, API under /api/v1/). The open receipt is kept here until CloseReceipt registers it. Every
 * agent call clears lastErrorText on success and leaves the agent's message (or the exception text)
 * there on failure, answering false or null; none throws to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// Config is static, so every instance in the process shares one configuration. When
    /// InitFromCustomPort or InitDriverFromCustomPort runs on one instance, the agent URL changes
    /// for all of them.
    /// </summary>
    public class ApplicationBase
    {
        /// <summary>
        /// Налаштування драйвера з config.json
        /// </summary>
        protected static DriverConfig Config;

        /// <summary>
        /// Set only by GetKasaInfo: it is true when the last "kasa" request returned data.
        /// </summary>
        protected bool isAgentRunning;
        /// <summary>
        /// Mirrors the status of the last shift that KeepShift accepted. It is not refreshed
        /// between calls, so OpenShiftIfClosed trusts a true value without asking the agent.
        /// </summary>
        protected bool isShiftOpen;
        /// <summary>
        /// OpenReceipt sets it and DeleteActiveReceipt clears it. AddReceiptItem uses it to decide
        /// whether to open a receipt implicitly.
        /// </summary>
        protected bool isReceiptOpen;
        protected bool isMultiAgentMode;
        protected bool IsPawnshop;
        /// <summary>
        /// Each Send clears this on success and fills it on failure. It therefore describes the
        /// most recent request, not the whole operation.
        /// </summary>
        protected string lastErrorText = string.Empty;

        /// <summary>
        /// Екземпляри агентів поруч: порт агента -> тека екземпляра
        /// </summary>
        protected Hashtable Instances = new Hashtable();

        /// <summary>
        /// Used by Authenticate, by the receipt that AddReceiptItem opens implicitly, and by the
        /// null receipt.
        /// </summary>
        protected string CashierName;
        protected string NonFiscalText = string.Empty;
        protected string Header = string.Empty;
        protected string Footer = string.Empty;
        /// <summary>
        /// Shared by the fiscal receipt (UpdateReceipt copies it) and the non-fiscal document
        /// (which clears it after a successful send).
        /// </summary>
        protected string Barcode = string.Empty;
        /// <summary>
        /// ItemBarcode, Uktzed and exciseBarcodes apply only to the next item added. AddReceiptItem
        /// resets all three after using them.
        /// </summary>
        protected string ItemBarcode;
        protected string Uktzed;
        protected List<string> exciseBarcodes = new List<string>();
        /// <summary>
        /// Receipt-level discounts. UpdateReceipt moves them into the open receipt and empties this
        /// list, so repeated updates do not duplicate them.
        /// </summary>
        protected List<DiscountPayload> discounts = new List<DiscountPayload>();
        /// <summary>
        /// Item discounts, which AttachItemDiscounts moves onto the most recently added good. A
        /// discount must therefore be added after its item and before the next AddReceiptItem.
        /// </summary>
        protected List<DiscountPayload> discountsItem = new List<DiscountPayload>();
        /// <summary>
        /// A single receipt discount that UpdateReceipt appends after those in the discounts list.
        /// </summary>
        protected DiscountPayload discountPayload;
        protected PaymentInfoEx paymentInfoEx;
        protected string RelatedReceiptId;
        protected string UserEmail;
        protected string UserPhone;

        /// <summary>
        /// Replaced only when a GetKasaInfo call succeeds, so a failed read keeps the previous
        /// data.
        /// </summary>
        protected KasaInfo kasaInfo = new KasaInfo();
        protected Shift currentShift = new Shift();
        /// <summary>
        /// Set by RegisterReceipt. LastReceiptExternalId prefers it over asking the agent.
        /// </summary>
        protected ReceiptResponse lastReceipt;

        /// <summary>
        /// Відкритий чек, що зберігається локально до CloseReceipt
        /// </summary>
        protected ReceiptPayload openReceipt;

        /// <summary>
        /// Single-agent mode: no sibling instances are searched.
        /// </summary>
        public ApplicationBase() : this(false)
        {
        }

        /// <summary>
        /// Config and the log are set up only by the first instance in the process. If config.json
        /// is missing or unreadable, File.ReadAllText throws and construction fails. If the agent
        /// is down, ReadKasaAndShift just leaves isAgentRunning false.
        /// </summary>
        public ApplicationBase(bool multiAgent)
        {
            if (Config == null)
            {
                Config = LoadConfig(PathDLL);
                SetupLog(PathDLL);
            }
            isMultiAgentMode = multiAgent;
            if (multiAgent)
            {
                FindInstances();
            }
            ReadKasaAndShift();
        }

        /// <summary>
        /// Версія драйвера
        /// </summary>
        public string Version => DriverInformations.Version;

        /// <summary>
        /// Тека, в якій лежить драйвер
        /// </summary>
        protected static string PathDLL => Path.GetDirectoryName(typeof(ApplicationBase).Assembly.Location);

        private static DriverConfig LoadConfig(string dir)
        {
            // File.ReadAllText throws when the file is missing, and that exception reaches the
            // caller.
            return JsonConvert.DeserializeObject<DriverConfig>(File.ReadAllText(Path.Combine(dir, "config.json")));
        }

        private static void SetupLog(string dir)
        {
            // Flushes and closes the previous logger before replacing it, so events already
            // buffered for the old directory are written out.
            Log.CloseAndFlush();
            // Rolls the file daily, with Serilog inserting the date after "driver-". The shared
            // flag lets several processes write to the same file.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(Path.Combine(dir, "logs", "driver-.log"), rollingInterval: RollingInterval.Day, shared: true)
                .CreateLogger();
        }

        #region Підключення до агента

        /// <summary>
        /// Знайти екземпляри агентів у теках поруч з текою цього екземпляра
        /// </summary>
        protected void FindInstances()
        {
            Log.Debug("Calling method [FindInstances]");
            Instances.Clear();
            try
            {
                // Goes two levels above the DLL folder. With the DLL in root/instA/com-server this
                // gives root, and every subdirectory of root is then checked for
                // com-server/config.json.
                var root = Path.GetDirectoryName(Path.GetDirectoryName(PathDLL));
                foreach (var dir in Directory.GetDirectories(root))
                {
                    var configFile = Path.Combine(dir, "com-server", "config.json");
                    if (File.Exists(configFile) && Uri.TryCreate(LoadConfig(Path.GetDirectoryName(configFile))?.Provider?.Url, UriKind.Absolute, out var url))
                    {
                        // If two directories share a port, the later one overwrites the earlier
                        // entry.
                        Instances[url.Port.ToString()] = dir;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("FindInstances > " + ex.Message);
            }
            Log.Debug($"Found {Instances.Count} instances");
        }

        /// <summary>
        /// Ініціалізація драйвера для агента на вказаному порту
        /// </summary>
        protected bool InitFromCustomPort(string port)
        {
            Log.Debug($"Calling method [InitFromCustomPort({port})]");
            // For a known port, the driver takes on that instance's config and log. Otherwise only
            // the URL is repointed at the local port, keeping the current config.
            if (Instances.ContainsKey(port))
            {
                var dir = Convert.ToString(Instances[port]);
                return InitDriverFromCustomPort(Path.Combine(dir, "com-server"), dir);
            }
            Config.Provider.Url = "http://127.0.0.1:" + port;
            return ReadKasaAndShift();
        }

        /// <summary>
        /// Ініціалізація драйвера з налаштувань іншого екземпляра
        /// </summary>
        /// <param name="configDir">Тека з config.json екземпляра</param>
        /// <param name="dir">Тека екземпляра, куди пишеться журнал</param>
        protected bool InitDriverFromCustomPort(string configDir, string dir)
        {
            // If LoadConfig throws, Config is unchanged. If SetupLog throws, Config has already
            // been replaced.
            try
            {
                Config = LoadConfig(configDir);
                SetupLog(dir);
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                return false;
            }
            Log.Debug($"Calling method [InitDriverFromCustomPort({configDir}, {dir})]");
            return ReadKasaAndShift();
        }

        /// <summary>
        /// Ініціалізація драйвера для віддаленого агента
        /// </summary>
        /// <param name="apiUrl">Адреса API агента</param>
        protected bool InitFromRemoteConfig(string apiUrl)
        {
            Log.Debug($"Calling method [InitFromRemoteConfig({apiUrl})]");
            Config.Provider.Url = new Uri(apiUrl).GetLeftPart(UriPartial.Authority);
            return ReadKasaAndShift();
        }

        /// <summary>
        /// Чи є адреса адресою цього комп'ютера
        /// </summary>
        protected bool isLocalIPAddress(string ip)
        {
            // Only "localhost" is accepted by name. Any other host name fails IPAddress.TryParse
            // and gives false, because names are not resolved.
            if (string.Equals(ip, "localhost", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return IPAddress.TryParse(ip, out var address) && NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Any(a => a.Address.Equals(address));
        }

        /// <summary>
        /// Аутентифікація касира в агенті
        /// </summary>
        protected bool Authenticate()
        {
            Log.Debug("Calling method [Authenticate]");
            // Success means only that the agent answered with a successful status.
            return Send(Method.Post, "cashier/signin", new { cashier = CashierName }) != null;
        }

        /// <summary>
        /// Встановити принтер агента
        /// </summary>
        public bool SetupPrinter(string type, string name, object qrScale = null)
        {
            Log.Debug($"Calling method [SetupPrinter({type}, {name}, {qrScale})]");
            // qrScale is an object so callers may pass a number or a string. It is converted with
            // the invariant culture, so "1.5" becomes 1.5m, and null is sent as null. A
            // non-numeric string throws FormatException before any request is made.
            return Send(Method.Put, "printer", new { type, name, qrScale = qrScale == null ? (decimal?)null : Convert.ToDecimal(qrScale, CultureInfo.InvariantCulture) }) != null;
        }

        /// <summary>
        /// Видалити принтер агента
        /// </summary>
        protected bool DeletePrinter()
        {
            Log.Debug("Calling method [DeletePrinter]");
            return Send(Method.Delete, "printer") != null;
        }

        /// <summary>
        /// Прочитати дані каси; isAgentRunning - агент відповів
        /// </summary>
        protected bool GetKasaInfo()
        {
            Log.Debug("Calling method [GetKasaInfo]");
            var info = Send<KasaInfo>(Method.Get, "kasa");
            isAgentRunning = info != null;
            if (isAgentRunning)
            {
                kasaInfo = info;
            }
            return isAgentRunning;
        }

        /// <summary>
        /// Прочитати дані каси та зміну; true - агент відповів
        /// </summary>
        private bool ReadKasaAndShift()
        {
            // The shift is read only if the kasa answered. The result reflects the kasa read
            // alone, not whether the shift read succeeded.
            if (GetKasaInfo())
            {
                GetShift();
            }
            return isAgentRunning;
        }

        /// <summary>
        /// Стан агента: офлайн-коди та черга на відправку
        /// </summary>
        protected KasaStatus GetKasaStatus()
        {
            Log.Debug("Calling method [GetKasaStatus]");
            return Send<KasaStatus>(Method.Get, "status");
        }

        #endregion

        #region Зміна

        /// <summary>
        /// Прочитати поточну зміну
        /// </summary>
        protected bool GetShift()
        {
            Log.Debug("Calling method [GetShift]");
            return KeepShift(Send<Shift>(Method.Get, "shift"));
        }

        /// <summary>
        /// Відкрити зміну
        /// </summary>
        protected bool OpenShift()
        {
            Log.Debug("Calling method [OpenShift]");
            return KeepShift(Send<Shift>(Method.Post, "shift"));
        }

        /// <summary>
        /// Закрити зміну (Z-звіт)
        /// </summary>
        protected bool CloseShift()
        {
            Log.Debug("Calling method [CloseShift]");
            // After a successful close, the kasa info is re-read so that Documents_state picks up
            // the new Z-report code.
            var result = KeepShift(Send<Shift>(Method.Post, "shift/close"));
            if (result)
            {
                GetKasaInfo();
            }
            return result;
        }

        /// <summary>
        /// On a null shift (failed request), both currentShift and isShiftOpen keep their previous
        /// values.
        /// </summary>
        private bool KeepShift(Shift shift)
        {
            if (shift == null)
            {
                return false;
            }
            currentShift = shift;
            isShiftOpen = shift.Status == ShiftStatus.OPENED;
            return true;
        }

        /// <summary>
        /// Фіскальний документ відкриває зміну, якщо вона закрита
        /// </summary>
        private bool OpenShiftIfClosed()
        {
            // The checks short-circuit in order: the cached flag, then a fresh read from the
            // agent, then an attempt to open. If GetShift fails, OpenShift is still tried and
            // fails the same way.
            return isShiftOpen || (GetShift() && isShiftOpen) || OpenShift();
        }

        /// <summary>
        /// Підсумки зміни: лічильники чеків, оплати та повернення за формами оплат
        /// </summary>
        protected ShiftInfo GetShiftInfo()
        {
            Log.Debug("Calling method [GetShiftInfo]");
            return Send<ShiftInfo>(Method.Get, "shift/info");
        }

        #endregion

        #region Чек

        /// <summary>
        /// Відкрити чек
        /// </summary>
        protected bool OpenReceipt(string cashier, string comment, string email = null, string phone = null, bool isPawnshop = false)
        {
            Log.Debug($"Calling method [OpenReceipt({cashier}, {comment}, {email}, {phone}, {isPawnshop})]");
            // A receipt that is already open is replaced without being sent, and its goods are
            // lost. Pending item barcodes and discounts are not cleared here.
            if (!OpenShiftIfClosed())
            {
                return false;
            }
            openReceipt = new ReceiptPayload { Cashier = cashier, Comment = comment, Email = email, Phone = phone, IsPawnshop = isPawnshop };
            IsPawnshop = isPawnshop;
            isReceiptOpen = true;
            return true;
        }

        /// <summary>
        /// Додати товар до відкритого чека
        /// </summary>
        /// <param name="price">Ціна в копійках</param>
        /// <param name="discount">Знижка в копійках</param>
        protected bool AddReceiptItem(string name, double price, double quantity, List<int> taxes, double discount, bool isReturn, string code)
        {
            Log.Debug($"Calling method [AddReceiptItem({name}, {price}, {quantity}, {string.Join(",", taxes)}, {discount}, {isReturn}, {code})]");
            // When no receipt is open, one is opened implicitly with CashierName and an empty
            // comment.
            if (!isReceiptOpen && !OpenReceipt(CashierName, string.Empty))
            {
                return false;
            }
            // Item discounts gathered since the previous item go to that previous item. For
            // example, after AddItem A, then item discount D, then AddItem B, D ends up on A.
            AttachItemDiscounts();
            openReceipt.Goods.Add(new GoodPayload
            {
                Name = name,
                Code = code,
                Price = price,
                Quantity = quantity,
                Taxes = taxes,
                Discount = discount,
                IsReturn = isReturn,
                Barcode = ItemBarcode,
                Uktzed = Uktzed,
                ExciseBarcodes = exciseBarcodes.ToList()
            });
            // Resets the per-item fields so they do not carry over to the next item.
            ItemBarcode = null;
            Uktzed = null;
            exciseBarcodes.Clear();
            return true;
        }

        /// <summary>
        /// Знижки на товар належать товару, за яким вони йдуть
        /// </summary>
        private void AttachItemDiscounts()
        {
            // With no goods yet, the discounts stay queued. A discount entered before the first
            // item therefore attaches to that item on the next call.
            var good = openReceipt?.Goods.LastOrDefault();
            if (good != null)
            {
                good.Discounts.AddRange(discountsItem);
                discountsItem.Clear();
            }
        }

        /// <summary>
        /// Перенести заголовок, підвал, штрих-код та знижки/надбавки у відкритий чек
        /// </summary>
        protected bool UpdateReceipt()
        {
            // Safe to call repeatedly: header, footer and barcode are overwritten, and the
            // discount lists are drained rather than copied.
            Log.Debug("Calling method [UpdateReceipt]");
            if (openReceipt == null)
            {
                lastErrorText = "Чек не відкрито";
                return false;
            }
            AttachItemDiscounts();
            openReceipt.Header = Header;
            openReceipt.Footer = Footer;
            openReceipt.Barcode = Barcode;
            openReceipt.Discounts.AddRange(discounts);
            discounts.Clear();
            if (discountPayload != null)
            {
                openReceipt.Discounts.Add(discountPayload);
                discountPayload = null;
            }
            return true;
        }

        /// <summary>
        /// Зареєструвати відкритий чек з оплатами в агенті
        /// </summary>
        protected bool CloseReceipt(PaymentInfoEx info)
        {
            return CloseReceipt(info, out _);
        }

        /// <summary>
        /// Зареєструвати відкритий чек з оплатами в агенті
        /// </summary>
        /// <param name="json">Відповідь агента</param>
        protected bool CloseReceipt(PaymentInfoEx info, out string json)
        {
            Log.Debug("Calling method [CloseReceipt]");
            json = null;
            if (!UpdateReceipt())
            {
                return false;
            }
            // An email or phone given to OpenReceipt takes precedence over UserEmail or UserPhone.
            openReceipt.Email = openReceipt.Email ?? UserEmail;
            openReceipt.Phone = openReceipt.Phone ?? UserPhone;
            openReceipt.RelatedReceiptId = info.RelatedReceiptId ?? RelatedReceiptId;
            openReceipt.Payments = info.Payments;
            openReceipt.Print = info.Print;
            // If registration fails, the receipt stays open with its goods and payments, so
            // CloseReceipt can be retried. Discounts were already moved in and are not added
            // twice.
            json = RegisterReceipt(openReceipt);
            if (json == null)
            {
                return false;
            }
            // Clears every piece of per-receipt state once the agent has accepted the receipt.
            DeleteActiveReceipt();
            return true;
        }

        private string RegisterReceipt(ReceiptPayload receipt)
        {
            // The raw JSON is returned to the caller, while the parsed copy becomes lastReceipt.
            // The null receipt also goes through here.
            var content = Send(Method.Post, "receipts/sell", receipt)?.Content;
            if (content != null)
            {
                lastReceipt = JsonConvert.DeserializeObject<ReceiptResponse>(content);
            }
            return content;
        }

        /// <summary>
        /// Скасувати відкритий чек
        /// </summary>
        protected bool DeleteActiveReceipt()
        {
            // Local only: nothing is sent to the agent, since an open receipt exists only in
            // memory until CloseReceipt. The result is always true.
            Log.Debug("Calling method [DeleteActiveReceipt]");
            openReceipt = null;
            isReceiptOpen = false;
            IsPawnshop = false;
            Header = string.Empty;
            Footer = string.Empty;
            Barcode = string.Empty;
            ItemBarcode = null;
            Uktzed = null;
            exciseBarcodes.Clear();
            discounts.Clear();
            discountsItem.Clear();
            discountPayload = null;
            paymentInfoEx = null;
            RelatedReceiptId = null;
            UserEmail = null;
            UserPhone = null;
            return true;
        }

        /// <summary>
        /// Чек, до якого відноситься повернення
        /// </summary>
        protected bool SetRelatedReceipt(string number)
        {
            Log.Debug($"Calling method [SetRelatedReceipt({number})]");
            RelatedReceiptId = number;
            return true;
        }

        #endregion

        #region Інші документи

        /// <summary>
        /// Службове внесення (sum &gt; 0) або видача (sum &lt; 0), в копійках
        /// </summary>
        protected bool CreateServiceReceipt(double sum)
        {
            Log.Debug($"Calling method [CreateServiceReceipt({sum})]");
            // The cast truncates toward zero, so 150.9 becomes 150. The sign chooses between a
            // deposit and a withdrawal.
            return OpenShiftIfClosed() && Send(Method.Post, "receipts/service", new { sum = (long)sum }) != null;
        }

        /// <summary>
        /// Видача готівки за карткою; готівка та комісія в гривнях
        /// </summary>
        protected bool CashWithdrawalReceipt(int type, double cash, double commission, string cardMask, string bankName, string authCode, string rrn, string paymentSystem, string ownerName, string terminal, string acquirerAndSeller, string receiptNo, bool signatureRequired)
        {
            Log.Debug($"Calling method [CashWithdrawalReceipt({type}, {cash}, {commission})]");
            try
            {
                // An unknown type index makes Payments[type] throw ArgumentOutOfRangeException,
                // which the catch turns into lastErrorText. The sums are converted from hryvnias,
                // so 250.5 becomes 25050.
                var payment = new CardPayment
                {
                    Type = "CASHLESS",
                    Label = Config.Driver.Payments[type],
                    Value = Math.Round(cash * 100),
                    Commission = Math.Round(commission * 100),
                    CardMask = cardMask,
                    BankName = bankName,
                    AuthCode = authCode,
                    Rrn = rrn,
                    PaymentSystem = paymentSystem,
                    OwnerName = ownerName,
                    Terminal = terminal,
                    AcquirerAndSeller = acquirerAndSeller,
                    ReceiptNo = receiptNo,
                    SignatureRequired = signatureRequired
                };
                // The withdrawal is sent on its own and does not touch openReceipt.
                return OpenShiftIfClosed() && Send(Method.Post, "receipts/withdrawal", new PaymentInfoEx { Payments = new List<CardPayment> { payment }, Print = true }) != null;
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Нульовий чек
        /// </summary>
        protected bool CreateNullReceipt()
        {
            Log.Debug("Calling method [CreateNullReceipt]");
            // A receipt with no goods and a single zero CASH payment labelled Payments[0]. It
            // bypasses openReceipt entirely.
            var receipt = new ReceiptPayload
            {
                Cashier = CashierName,
                Payments = new List<CardPayment> { new CardPayment { Type = "CASH", Value = 0, Label = Config.Driver.Payments[0] } },
                Print = true
            };
            return OpenShiftIfClosed() && RegisterReceipt(receipt) != null;
        }

        /// <summary>
        /// Нефіскальний документ з NonFiscalText та Barcode
        /// </summary>
        protected bool CreateNonFiscalReceipt()
        {
            Log.Debug("Calling method [CreateNonFiscalReceipt]");
            // Does not open a shift. On failure, the text and barcode are kept so the call can be
            // retried.
            if (Send(Method.Post, "documents/nonfiscal", new { text = NonFiscalText, barcode = Barcode }) == null)
            {
                return false;
            }
            NonFiscalText = string.Empty;
            Barcode = string.Empty;
            return true;
        }

        /// <summary>
        /// X-звіт
        /// </summary>
        protected bool CreateXReport()
        {
            Log.Debug("Calling method [CreateXReport]");
            return Send(Method.Post, "reports/x") != null;
        }

        /// <summary>
        /// Періодичний звіт за Z-звітами з датами from..to (yyyyMMdd)
        /// </summary>
        protected bool CreatePeriodicalReport(string from, string to, bool isShort)
        {
            Log.Debug($"Calling method [CreatePeriodicalReport({from}, {to}, {isShort})]");
            return Send(Method.Post, "reports/periodic", new { from, to, isShort }) != null;
        }

        /// <summary>
        /// Копія останнього чека
        /// </summary>
        protected bool CreateCopy()
        {
            Log.Debug("Calling method [CreateCopy]");
            // A null id, because the lookup failed, gives false with lastErrorText left from that
            // lookup.
            var id = LastReceiptExternalId();
            return id != null && PrintReceiptById(id);
        }

        /// <summary>
        /// Друк чека за ідентифікатором
        /// </summary>
        protected bool PrintReceiptById(string id)
        {
            Log.Debug($"Calling method [PrintReceiptById({id})]");
            return Send(Method.Post, $"receipts/{id}/copy") != null;
        }

        /// <summary>
        /// Надіслати останній чек на email
        /// </summary>
        protected bool SendReceiptToEmail(string email)
        {
            Log.Debug($"Calling method [SendReceiptToEmail({email})]");
            var id = LastReceiptExternalId();
            return id != null && Send(Method.Post, $"receipts/{id}/email", new { email }) != null;
        }

        #endregion

        #region Останній чек

        private string LastReceiptExternalId()
        {
            // The cached lastReceipt takes precedence. Once this instance has registered a
            // receipt, receipts registered later by other clients of the same agent are not seen
            // here.
            return lastReceipt?.ExternalId ?? GetLastReceiptExternalId();
        }

        protected string GetLastReceiptExternalId()
        {
            Log.Debug("Calling method [GetLastReceiptExternalId]");
            // Each call makes its own request, and the result is not cached.
            return Send<ReceiptResponse>(Method.Get, "receipts/last")?.ExternalId;
        }

        protected string GetLastReceiptFiscalCode()
        {
            Log.Debug("Calling method [GetLastReceiptFiscalCode]");
            return Send<ReceiptResponse>(Method.Get, "receipts/last")?.FiscalCode;
        }

        /// <summary>
        /// Останній чек у JSON
        /// </summary>
        protected string GetLastReceiptStr
        {
            get
            {
                Log.Debug("Get prop [GetLastReceiptStr]");
                return Send(Method.Get, "receipts/last")?.Content;
            }
        }

        /// <summary>
        /// Чек у JSON за ідентифікатором
        /// </summary>
        protected bool GetReceiptSchemaStr(string id, out string json)
        {
            Log.Debug($"Calling method [GetReceiptSchemaStr({id})]");
            json = Send(Method.Get, $"receipts/{id}")?.Content;
            return json != null;
        }

        /// <summary>
        /// Адреса чека в кабінеті податкової
        /// </summary>
        protected string GetReceiptUrl(string id)
        {
            Log.Debug($"Calling method [GetReceiptUrl({id})]");
            return Send<ReceiptResponse>(Method.Get, $"receipts/{id}")?.QRTaxUrl;
        }

        /// <summary>
        /// Вміст QR-коду чека
        /// </summary>
        protected string GetReceiptQrCode(string id)
        {
            Log.Debug($"Calling method [GetReceiptQrCode({id})]");
            return Send(Method.Get, $"receipts/{id}/qrcode")?.Content;
        }

        /// <summary>
        /// Текст останнього чека
        /// </summary>
        protected string GetLastReceiptTextData()
        {
            Log.Debug("Calling method [GetLastReceiptTextData]");
            return ReceiptText(LastReceiptExternalId());
        }

        private string ReceiptText(string id)
        {
            // A null id returns null without sending a request.
            return id == null ? null : Send(Method.Get, $"receipts/{id}/text")?.Content;
        }

        /// <summary>
        /// Зберегти текст останнього чека в теці драйвера; шлях до файлу
        /// </summary>
        protected string GetReceiptPath()
        {
            Log.Debug("Calling method [GetReceiptPath]");
            var id = LastReceiptExternalId();
            var text = ReceiptText(id);
            if (text == null)
            {
                return null;
            }
            try
            {
                // The file is named by receipt id and overwritten on each call, for example
                // PathDLL/receipts/<id>.txt.
                var path = Path.Combine(PathDLL, "receipts", id + ".txt");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, text);
                return path;
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                return null;
            }
        }

        #endregion

        #region HTTP

        /// <summary>
        /// Запит до агента; null, якщо агент відмовив або не відповів
        /// </summary>
        private RestResponse Send(Method method, string resource, object body = null)
        {
            try
            {
                using (var client = new RestClient(new RestClientOptions(Config.Provider.Url.TrimEnd('/') + "/api/v1/") { MaxTimeout = 30000 }))
                {
                    client.UseNewtonsoftJson();
                    var request = new RestRequest(resource, method);
                    if (body != null)
                    {
                        request.AddJsonBody(body);
                    }
                    var response = client.Execute(request);
                    // Success requires a successful HTTP status and no transport error.
                    if (response.IsSuccessful)
                    {
                        lastErrorText = string.Empty;
                        return response;
                    }
                    lastErrorText = AgentMessage(response);
                }
            }
            catch (Exception ex)
            {
                // Covers exceptions such as a missing Provider in Config, which would otherwise
                // escape.
                lastErrorText = ex.Message;
            }
            Log.Error($"[{method} {resource}] > {lastErrorText}");
            return null;
        }

        private T Send<T>(Method method, string resource, object body = null) where T : class
        {
            // If deserialization fails, the parser's message replaces the lastErrorText that the
            // successful request had just cleared.
            var content = Send(method, resource, body)?.Content;
            try
            {
                return content == null ? null : JsonConvert.DeserializeObject<T>(content);
            }
            catch (Exception ex)
            {
                lastErrorText = ex.Message;
                return null;
            }
        }

        private static string AgentMessage(RestResponse response)
        {
            try
            {
                // Reads the "message" field of an error body. A body that is not a JSON object, or
                // has no string message, falls through to the transport error or the status.
                var message = (string)JObject.Parse(response.Content)["message"];
                if (!string.IsNullOrEmpty(message))
                {
                    return message;
                }
            }
            catch (Exception)
            {
            }
            // Without an ErrorMessage, this gives, for example, "404 Not Found".
            return response.ErrorMessage ?? $"{(int)response.StatusCode} {response.StatusDescription}";
        }

        #endregion
    }

    /// <summary>
    /// Вміст config.json
    /// </summary>
    public class DriverConfig
    {
        public ProviderSettings Provider { get; set; }
        public DriverSettings Driver { get; set; }
    }

    public class ProviderSettings
    {
        /// <summary>
        /// Адреса агента ПРРО, напр. http://127.0.0.1:13000
        /// </summary>
        public string Url { get; set; }
    }

    /// <summary>
    /// Payments is indexed by payment type number, as CashWithdrawalReceipt reads Payments[type].
    /// </summary>
    public class DriverSettings
    {
        /// <summary>
        /// Назви форм оплат; [0] - готівка
        /// </summary>
        public List<string> Payments { get; set; }
    }
}
