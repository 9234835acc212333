using Lorvonia.Common;
using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// Реализация обмена данными ФРРО с ПРРО ДФС.
    /// </summary>
    [ComVisible(true), ProgId("Lorvonia.ICS_EP_08"), TypeLibType(TypeLibTypeFlags.FCanCreate),
    Guid("71E310E4-3617-4C44-97D8-28352A449B26")]
    public class CSFPDriver : ApplicationBase, ICSFPDriver    
    {       
        private readonly string Type_Certificate = "Подарунковий сертифікат";
        private readonly string Type_Voucher = "Ваучер";
        private readonly string Type_cashless = "Безготівкова";

        private Dictionary<uint, string> mapPaymentName = new Dictionary<uint, string>();

        private long _prItemCost => (long)(openReceipt?.Goods.Sum(g => Math.Round(g.Price * g.Quantity)) ?? 0);

        #region Инициализация, открытие и закрытие полключения к ПРРО
        /// <summary>
        /// Конструктор драйвера
        /// </summary>
        public CSFPDriver() : base()
        {
            Log.Information("ProgId \"Lorvonia.ICS_EP_08\"");
            mapPaymentName.Add((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_ALL, Type_cashless);
            mapPaymentName.Add((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CASH,
                CSFPDriver.Config.Driver.Payments[(int)PaymentType.CASH]);
            mapPaymentName.Add((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CERT, Type_Certificate);
            mapPaymentName.Add((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_DCARD, Type_Voucher);
        }


        /// <summary>
        /// Аннулирование чека
        /// </summary>
        /// <returns>Статус операции</returns>
        public bool FPAnnulReceipt()
        {
            Log.Debug("Calling method [FPAnnulReceipt()]");
            if(String.IsNullOrEmpty(NonFiscalText))
            {
                NonFiscalText += "!!! АННУЛЯЦІЯ !!!" + Environment.NewLine;
            }           
            CreateNonFiscalReceipt();
            this.NonFiscalText = String.Empty;
            this.Barcode = String.Empty;
            return DeleteActiveReceipt();
        }

        /// <summary>
        /// Внесение денежных средств в кассу
        /// </summary>
        /// <param name="CashSum">Сумма в копейках</param>
        /// <returns>Статус операции</returns>
        public bool FPCashIn([In] uint CashSum)
        {
            Log.Debug("Calling method [FPCashIn()], CashSum={CashSum}", CashSum);
            var result = CreateServiceReceipt(CashSum);
            if (result)
            {
                this.NonFiscalText = String.Empty;
                this.paymentInfoEx = null;
                this.Header = String.Empty;
                this.Footer = String.Empty;
            }

            return result;
        }

        /// <summary>
        /// Выплата денежных средств из кассы
        /// </summary>
        /// <param name="CashSum">Сумма в копейках</param>
        /// <returns>Статус операции</returns>
        public bool FPCashOut([In] uint CashSum)
        {
            Log.Debug("Calling method [FPCashOut()], CashSum={CashSum}", CashSum);
            var result = CreateServiceReceipt((long)CashSum * -1);
            if (result)
            {
                this.NonFiscalText = String.Empty;
                this.paymentInfoEx = null;
                this.Header = String.Empty;
                this.Footer = String.Empty;
            }

            return result;
        }

        /// <summary>
        /// Закрытие COM-порта, к которому подключен регистратор
        /// </summary>
        /// <returns>Результат</returns>
        public bool FPClose()
        {
            Log.Debug("Calling method [FPClose()]");
            return true;
        }

        /// <summary>
        /// Закрытие сервисного отчета ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPCloseServiceReport()
        {
            Log.Debug("Calling method [FPCloseServiceReport()]");
            return true;
        }

        /// <summary>
        /// Печать комментария в чеке
        /// </summary>
        /// <param name="CommentLine">Строка комментария</param>
        /// <param name="OpenRefundReceipt">Открыть чек возврата</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPCommentLine([In][MarshalAs(UnmanagedType.BStr)] string CommentLine, [In] bool OpenRefundReceipt)
        {
            Log.Debug("Calling method [FPCommentLine()], CommentLine={CommentLine}, OpenRefundReceipt={OpenRefundReceipt}", CommentLine, OpenRefundReceipt);
            NonFiscalText += CommentLine + Environment.NewLine;
            Header += CommentLine + Environment.NewLine;
            if (!isReceiptOpen)
            {
                OpenReceipt(CashierName, string.Empty);
            }

            return isReceiptOpen;
        }

        /// <summary>
        /// Печать комментария в нижней части чека
        /// </summary>
        /// <param name="CommentLine">Строка комментария</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPCommentLineToFooter([In][MarshalAs(UnmanagedType.BStr)] string CommentLine)
        {
            Log.Debug("Calling method [FPCommentLineToFooter()], CommentLine={CommentLine}", CommentLine);
            if (isReceiptOpen)
                Footer += CommentLine + Environment.NewLine;
         
           return isReceiptOpen;           
        }

        /// <summary>
        /// Включение рекламного поля операторского правила фискализации
        /// </summary>
        /// <param name="ProgPassword">Пароль конфигурации</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPEnableLogo([In] byte ProgPassword)
        {
            Log.Debug("Calling method [FPEnableLogo({ProgPassword})]", ProgPassword);
            return true;
        }

        /// <summary>
        /// Получение суммарной наличности в кассе
        /// </summary>
        /// <returns>Результат</returns>
        public bool FPGetCashDrawerSum()
        {
            Log.Debug("Calling method [FPGetCashDrawerSum()]");
            return true;
        }

        /// <summary>
        /// Запрос текущей календарной даты в ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetCurrentDate()
        {
            Log.Debug("Calling method [FPGetCurrentDate()]");
            return true;
        }

        /// <summary>
        /// Запрос текущего состояния ФРРО и ПРРО ДФС
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetCurrentStatus()
        {
            Log.Debug("Calling method [FPGetCurrentStatus()]");
            return isAgentRunning;
        }

        /// <summary>
        /// Печать данных итогового отчета о продажах за день
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetDayReportData()
        {
            Log.Debug("Calling method [FPGetDayReportData()]");
            return true;
        }

        /// <summary>
        /// Получение параметров итогового отчета ПРРО ДФС за текущий операционный день
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetDayReportProperties()
        {
            Log.Debug("Calling method [FPGetDayReportProperties()]");
            return isAgentRunning;
        }

        /// <summary>
        /// Получить ставки налогов из памяти ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetTaxRates()
        {
            Log.Debug("Calling method [FPGetTaxRates()]");
            return true;
        }

        /// <summary>
        /// Получение пароля пользователя
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPGetUserPassword([In] byte UserID)
        {
            Log.Debug($"Calling method [FPGetUserPassword({UserID})]");
            return true;
        }

        /// <summary>
        /// Инициализация драйвера
        /// </summary>
        /// <returns></returns>
        public int FPInitialize()
        {
            Log.Debug("Calling method [FPInitialize()]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Дисконтирование чека на определенную сумму
        /// </summary>
        /// <param name="isPercentType"></param>
        /// <param name="isForItem"></param>
        /// <param name="Value"></param>
        /// <param name="TextLine"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakeDiscount([In] bool isPercentType, [In] bool isForItem, [In] uint Value, [In][MarshalAs(UnmanagedType.BStr)] string TextLine)
        {
            Log.Debug($"Calling method [FPMakeDiscount()], isPercentType={isPercentType}, isForItem={isForItem}, Value={Value}, TextLine={TextLine}");
            if (isForItem)
            {                
                discountsItem.Add(
                    new DiscountPayload()
                    {
                        Mode = isPercentType ? DiscountMode.PERCENT : DiscountMode.VALUE,
                        Name = String.IsNullOrEmpty(TextLine) ? "Знижка" : TextLine,
                        Value = Value,
                        Type = DiscountType.DISCOUNT,
                        Tax_codes = new List<int>()
                    }
                );
            }
            else
            {               
                discounts.Add(
                    new DiscountPayload()
                    {
                        Mode = isPercentType ? DiscountMode.PERCENT : DiscountMode.VALUE,
                        Name = String.IsNullOrEmpty(TextLine) ? "Знижка" : TextLine,
                        Value = Value,
                        Type = DiscountType.DISCOUNT,
                        Tax_codes = new List<int>()
                    }
                );
            }          

            return true;
        }

        /// <summary>
        /// Надбавка на чек на определенную сумму
        /// </summary>
        /// <param name="isPercentType"></param>
        /// <param name="isForItem"></param>
        /// <param name="Value"></param>
        /// <param name="TextLine"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakeMarkup([In] bool isPercentType, [In] bool isForItem, [In] uint Value, [In][MarshalAs(UnmanagedType.BStr)] string TextLine)
        {
            Log.Debug($"Calling method [FPMakeMarkup()], isPercentType={isPercentType}, isForItem={isForItem}, Value={Value}, TextLine={TextLine}");
            if (isForItem)
            {
                discountsItem.Add(
                    new DiscountPayload()
                    {
                        Mode = isPercentType ? DiscountMode.PERCENT : DiscountMode.VALUE,
                        Name = String.IsNullOrEmpty(TextLine) ? "Надбавка" : TextLine,
                        Value = Value,
                        Type = DiscountType.EXTRA_CHARGE,
                        Tax_codes = new List<int>()
                    }
                );
            }
            else
            {
                discountPayload = new DiscountPayload
                {
                    Mode = isPercentType ? DiscountMode.PERCENT : DiscountMode.VALUE,
                    Name = String.IsNullOrEmpty(TextLine) ? "Надбавка" : TextLine,
                    Value = Value,
                    Type = DiscountType.EXTRA_CHARGE,
                    Tax_codes = new List<int>()
                };               
            }

            return true;
        }

        /// <summary>
        /// Формирование КОРОТКОГО сводного отчета за указанный интервал дат
        /// </summary>
        /// <param name="ReportPassword"></param>
        /// <param name="FirstDate"></param>
        /// <param name="LastDate"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakePeriodicShortReportOnDate( [In] byte ReportPassword, [In] DateTime FirstDate, [In] DateTime LastDate)
        {
            Log.Debug($"Calling method [FPMakePeriodicShortReportOnDate], {FirstDate:yyyyMMdd} - {LastDate:yyyyMMdd}");
            if (CreatePeriodicalReport(FirstDate.ToString("yyyyMMdd"), LastDate.ToString("yyyyMMdd"), true))
                return true;
            return false;
        }

        /// <summary>
        /// Формирование КОРОТКОГО сводного отчета за указанный интервал дат
        /// </summary>
        /// <param name="ReportPassword"></param>
        /// <param name="FirstDateStr"></param>
        /// <param name="LastDateStr"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakePeriodicShortReportOnDateStr( [In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstDateStr, [In][MarshalAs(UnmanagedType.BStr)] string LastDateStr)
        {
            Log.Debug("Calling method [FPMakePeriodicShortReportOnDateStr], " + FirstDateStr + " - " + LastDateStr);
            if (CreatePeriodicalReport(FirstDateStr, LastDateStr, true))
                return true;
            return false;
        }

        /// <summary>
        /// Формирования отчета без гашения
        /// </summary>
        /// <param name="ReportPassword"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakeXReport( [In] byte ReportPassword)
        {
            Log.Debug("Calling method [FPMakeXReport], ReportPassword={ReportPassword}", ReportPassword);
            return CreateXReport();
        }

        /// <summary>
        /// Формирования отчета с гашением
        /// </summary>
        /// <param name="ReportPassword"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPMakeZReport( [In] byte ReportPassword)
        {
            Log.Debug("Calling method [FPMakeZReport], ReportPassword={ReportPassword}", ReportPassword);
            return CloseShift();
        }

        /// <summary>
        /// Открытие COM-порта, к которому подключен регистратор
        /// </summary>
        /// <param name="COMport">Номер COM-порта подключения</param>
        /// <param name="BaudRate">Скорость COM-порта регистратора</param>
        /// <param name="ReadTimeout">Таймаут чтения из COM-порта регистратора</param>
        /// <param name="WriteTimeout">Таймаут записи в COM-порт регистратора</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPOpen(
            [In] byte COMport,
            [In] uint BaudRate,
            [In] byte ReadTimeout,
            [In] byte WriteTimeout)
        {
            Log.Debug("Calling method [FPOpen], COMport={COMport}, BaudRate={BaudRate}, ReadTimeout={ReadTimeout}, WriteTimeout={WriteTimeout}",
                COMport, BaudRate, ReadTimeout, WriteTimeout);
            return isAgentRunning;
        }

        /// <summary>
        /// Открыть чек
        /// </summary>
        /// <returns>Результат</returns>
        public bool FPOpenReceipt()
        {
            Log.Debug("Calling method [FPOpenReceipt]");                     
            paymentInfoEx = null;
            if (!isReceiptOpen)
            {
                OpenReceipt(CashierName, string.Empty);
            }

            return isReceiptOpen;
        }

        /// <summary>
        /// Открыть денежный ящик буферизованной командой
        /// </summary>
        /// <param name="Duration"></param>
        /// <returns>Результат</returns>
        public bool FPOpenCashDrawer([In] long Duration)
        {
            Log.Debug("Calling method [FPOpenCashDrawer], Duration={Duration}", Duration);
            return true;
        }

        /// <summary>
        /// Регистрация оплаты в чеке в ПРРО ДФС
        /// </summary>
        /// <param name="PaymentForm">Форма оплаты</param>
        /// <param name="PaymentSum">Сумма оплаты в копейках</param>
        /// <param name="AutoCloseReceipt">Автоматическое закрытие чека при достижении общей суммы для совершения оплаты</param>
        /// <param name="AsFiscalReceipt">Фискальный чек - true, не фискальный - false</param>
        /// <param name="AuthCode">Код авторизации операции в ПРРО ДФС</param>
        /// <returns>Результат</returns>
        public bool FPPayment(
            [In] byte PaymentForm,
            [In] uint PaymentSum,
            [In] bool AutoCloseReceipt,
            [In] bool AsFiscalReceipt,
            [In][MarshalAs(UnmanagedType.BStr)] string AuthCode)
        {
            Log.Debug("Calling method [FPPayment], PaymentForm={PaymentForm}, PaymentSum={PaymentSum}, AutoCloseReceipt={AutoCloseReceipt}, AsFiscalReceipt={AsFiscalReceipt}, AuthCode={AuthCode}, Print={print}",
                PaymentForm, PaymentSum, AutoCloseReceipt, AsFiscalReceipt, AuthCode);

            if (paymentInfoEx == null)
            {
                paymentInfoEx = new PaymentInfoEx();
                paymentInfoEx.Payments = new List<CardPayment>();
                paymentInfoEx.Print = true;
            }

            var label = this.GetPaymentName(PaymentForm);

            if (PaymentForm == (byte)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CASH)
            {
                paymentInfoEx.Payments.Add(new CardPayment
                {
                    Type = "CASH",
                    Value = PaymentSum,
                    Label = CSFPDriver.Config.Driver.Payments[(int)PaymentType.CASH]
                });
            }
            else if (PaymentForm == (byte)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_ALL) // Без готівкова, payment_system не вказується
            {
                paymentInfoEx.Payments.Add(new CardPayment
                {
                    Type = "CASHLESS",
                    Value = PaymentSum,
                    Label = label
                });
            }
            else if (PaymentForm == (byte)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_DCARD)
            {
                paymentInfoEx.Payments.Add(new CardPayment
                {
                    Type = "CASHLESS",
                    Value = PaymentSum,
                    Label = label
                });
            }
            else if (PaymentForm == (byte)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CERT)
            {
                paymentInfoEx.Payments.Add(new CardPayment
                {
                    Type = "CASHLESS",
                    Value = PaymentSum,
                    Label = label
                });
            }
            else
            {
                paymentInfoEx.Payments.Add(new CardPayment
                {
                    Type = "CASHLESS",
                    Value = PaymentSum,
                    Label = label
                });
            }

            return true;
        }

        /// <summary>
        /// Закрытие чека продажи, чека возврата или чека внесения/выплаты
        /// </summary>
        /// <param name="print">Печать</param>
        /// <returns>Результат</returns>
        public bool FPCloseReceipt([In] bool print = true)
        {
            Log.Debug($"Calling method [FPCloseReceipt], print={print}");

            //добавляем штрихкод
            if (!(String.IsNullOrEmpty(this.Header) && String.IsNullOrEmpty(this.Footer))  || !String.IsNullOrEmpty(this.Barcode))
            {                
                this.UpdateReceipt();
            }

            //закрываем чек на основании данных об оплате
            if (paymentInfoEx != null)
            {
                paymentInfoEx.Print = print;
                if (!string.IsNullOrEmpty(RelatedReceiptId))
                {
                    paymentInfoEx.RelatedReceiptId = RelatedReceiptId;
                }

                if (this.CloseReceipt(paymentInfoEx))
                {
                    GetShift();
                    GetKasaInfo();

                    //обнуляем считанные данные
                    this.NonFiscalText = String.Empty;
                    this.paymentInfoEx = null;
                    this.Header = String.Empty;
                    this.Footer = String.Empty;
                    return true;
                }
                return false;
            }
            return isReceiptOpen;
        }

        /// <summary>
        /// Печать нефискального штрихкода/QR-кода
        /// </summary>
        /// <param name="SerialCode128B">Строка с серийным номером</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPPrintBarcodeOnReceipt([In][MarshalAs(UnmanagedType.BStr)] string SerialCode128B)
        {
            Barcode = SerialCode128B;
            return true;
        }

        /// <summary>
        /// Печать нефискального чека
        /// </summary>
        /// <param name="text">текст чека</param>
        /// <param name="barcode">штрихкод</param>
        /// <returns>Результат</returns>
        public bool FPPrintNonFiscalReceipt(
            [In][MarshalAs(UnmanagedType.BStr)] string text,
            [In][MarshalAs(UnmanagedType.BStr)] string barcode)
        {
            NonFiscalText = text;
            Barcode = barcode;
            return CreateNonFiscalReceipt();
        }

        /// <summary>
        /// Метод печати копии последнего чека 
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPPrintLastKsefPacket()
        {
            Log.Debug("Calling method [FPPrintLastKsefPacket]");
            return CreateCopy();
        }

        /// <summary>
        /// Печать нулевого чека
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public bool FPPrintZeroReceipt()
        {
            Log.Debug("Calling method [FPPrintZeroReceipt]");
            if (!isShiftOpen)
            {
                OpenShift();
            }           

            return CreateNullReceipt();
        }

        /// <summary>
        /// Возврат по позиции чека
        /// </summary>
        /// <param name="Qty">Количество товара</param>
        /// <param name="QtyPrecision">Точность выражения количества</param>
        /// <param name="PrintEAN13">Печать штрих-кода EAN13 на предмете расчета</param>
        /// <param name="PrintSingleQty">True Печать количества 1</param>
        /// <param name="PrintFromMemory">Из памяти по коду товара</param>
        /// <param name="ItemPrice">Цена</param>
        /// <param name="ItemTax">Код налога (символ)</param>
        /// <param name="ItemName">Наименование товара</param>
        /// <param name="ItemCodeStr">Код товара строковый</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPRefundItemStr(
            [In] double Qty,
            [In] byte QtyPrecision,
            [In] bool PrintEAN13,
            [In] bool PrintSingleQty,
            [In] bool PrintFromMemory,
            [In] int ItemPrice,
            [In] byte ItemTax,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemName,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr)
        {

            Log.Debug("Calling method [FPRefundItemStr], Qty={Qty}, QtyPrecision={QtyPrecision}, PrintEAN13={PrintEAN13}, PrintSingleQty={PrintSingleQty}, PrintFromMemory={PrintFromMemory}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCodeStr={ItemCodeStr}",
                Qty, QtyPrecision, PrintEAN13, PrintSingleQty, PrintFromMemory, ItemPrice, ItemTax, ItemName, ItemCodeStr);

            return this.AddReceiptItem(ItemName, ItemPrice, Qty, new List<int>{ItemTax}, 0, true, ItemCodeStr);
        }

        /// <summary>
        /// Возврат по позиции чека
        /// </summary>
        /// <param name="Qty">Количество товара</param>
        /// <param name="QtyPrecision">Точность выражения количества</param>
        /// <param name="PrintEAN13">Печать штрих-кода EAN13 на предмете расчета</param>
        /// <param name="PrintSingleQty">True Печать количества 1</param>
        /// <param name="PrintFromMemory">Из памяти по коду товара</param>
        /// <param name="ItemPrice">Цена</param>
        /// <param name="ItemTax">Код налога (символ)</param>
        /// <param name="ItemName">Наименование товара</param>
        /// <param name="ItemCodeStr">Код товара строковый</param>
        /// <param name="ItemDiscount"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPRefundItemExtStr(
            [In] double Qty,
            [In] byte QtyPrecision,
            [In] bool PrintEAN13,
            [In] bool PrintSingleQty,
            [In] bool PrintFromMemory,
            [In] int ItemPrice,
            [In] byte ItemTax,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemName,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, 
            [In] int ItemDiscount)
        {
            Log.Debug("Calling method [FPRefundItemExtStr], Qty={Qty}, QtyPrecision={QtyPrecision}, PrintEAN13={PrintEAN13}, PrintSingleQty={PrintSingleQty}, PrintFromMemory={PrintFromMemory}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCodeStr={ItemCodeStr}, ItemDiscount={ItemDiscount}",
                Qty, QtyPrecision, PrintEAN13, PrintSingleQty, PrintFromMemory, ItemPrice, ItemTax, ItemName, ItemCodeStr, ItemDiscount);

            return this.AddReceiptItem(ItemName, ItemPrice, Qty, new List<int> { ItemTax }, ItemDiscount, true, ItemCodeStr);
        }

        /// <summary>
        /// Регистрация кассира в ФРРО
        /// </summary>
        /// <param name="CashierID">ID кассира</param>
        /// <param name="Name">Имя кассира (Ф.И.О.)</param>
        /// <param name="Password">Пароль кассира</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPRegisterCashier(
            [In] byte CashierID,
            [In][MarshalAs(UnmanagedType.BStr)] string Name,
            [In] byte Password)
        {
            Log.Debug("Calling method [FPRegisterCashier], CashierID={CashierID}, Name={Name}", CashierID, Name);
            this.CashierName = Name;
            return this.GetKasaInfo();
        }

        /// <summary>
        /// Продажа по позиции чека
        /// </summary>
        /// <param name="Qty">Количество товара</param>
        /// <param name="QtyPrecision">Точность выражения количества</param>
        /// <param name="PrintEAN13">Печать штрих-кода EAN13 на предмете расчета</param>
        /// <param name="PrintSingleQty">True Печать количества 1</param>
        /// <param name="PrintFromMemory">Из памяти по коду товара</param>
        /// <param name="ItemPrice">Цена</param>
        /// <param name="ItemTax">Код налога (символ)</param>
        /// <param name="ItemName">Наименование товара</param>
        /// <param name="ItemCodeStr">Код товара строковый</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPSaleItemStr(
            [In] double Qty,
            [In] byte QtyPrecision,
            [In] bool PrintEAN13,
            [In] bool PrintSingleQty,
            [In] bool PrintFromMemory,
            [In] int ItemPrice,
            [In] byte ItemTax,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemName,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr)
        {
            Log.Debug("Calling method [FPSaleItemStr], Qty={Qty}, QtyPrecision={QtyPrecision}, PrintEAN13={PrintEAN13}, PrintSingleQty={PrintSingleQty}, PrintFromMemory={PrintFromMemory}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCodeStr={ItemCodeStr}",
                Qty, QtyPrecision, PrintEAN13, PrintSingleQty, PrintFromMemory, ItemPrice, ItemTax, ItemName, ItemCodeStr);

            return this.AddReceiptItem(ItemName, ItemPrice, Qty, new List<int> { ItemTax }, 0, false, ItemCodeStr);
        }

        /// <summary>
        /// Продажа по позиции чека
        /// </summary>
        /// <param name="Qty">Количество товара</param>
        /// <param name="QtyPrecision">Точность выражения количества</param>
        /// <param name="PrintEAN13">Печать штрих-кода EAN13 на предмете расчета</param>
        /// <param name="PrintSingleQty">True Печать количества 1</param>
        /// <param name="PrintFromMemory">Из памяти по коду товара</param>
        /// <param name="ItemPrice">Цена</param>
        /// <param name="ItemTax">Код налога (символ)</param>
        /// <param name="ItemName">Наименование товара</param>
        /// <param name="ItemCodeStr">Код товара строковый</param>
        /// <param name="ItemDiscount"></param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPSaleItemExtStr(
            [In] double Qty,
            [In] byte QtyPrecision,
            [In] bool PrintEAN13,
            [In] bool PrintSingleQty,
            [In] bool PrintFromMemory,
            [In] int ItemPrice,
            [In] byte ItemTax,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemName,
            [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr,
            [In] int ItemDiscount)
        {
            Log.Debug("Calling method [FPSaleItemExtStr], Qty={Qty}, QtyPrecision={QtyPrecision}, PrintEAN13={PrintEAN13}, PrintSingleQty={PrintSingleQty}, PrintFromMemory={PrintFromMemory}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCodeStr={ItemCodeStr}, ItemDiscount={ItemDiscount}",
                Qty, QtyPrecision, PrintEAN13, PrintSingleQty, PrintFromMemory, ItemPrice, ItemTax, ItemName, ItemCodeStr, ItemDiscount);

            return this.AddReceiptItem(ItemName, ItemPrice, Qty, new List<int> { ItemTax }, ItemDiscount, false, ItemCodeStr);
        }

        /// <summary>
        /// Печать строки на дисплее покупателя
        /// </summary>
        /// <param name="LineID">ID строки</param>
        /// <param name="TextLine">Текст строки</param>
        /// <returns>Результат выполнения метода</returns>
        public bool FPSetLineCustomerDisplay(
            [In] byte LineID,
            [In][MarshalAs(UnmanagedType.BStr)] string TextLine)
        {
            Log.Debug("Calling method [FPSetLineCustomerDisplay], LineID={LineID}, TextLine={TextLine}", LineID, TextLine);

            return true;
        }

        #endregion

        #region Доступ к свойствам ПРРО ДФС

        /// <summary>
        /// Получение наименования последней ошибки при работе драйвера ФРРО 
        /// </summary>
        public string prGetErrorText { get {
                Log.Debug("Get prop [prGetErrorText], value={lastErrorText}", lastErrorText);
                return lastErrorText;
            }
        }


        private bool _glTapeAnalizer = false;

        /// <summary>
        /// Устанавливка/Чтение параметра glTapeAnalizer
        /// </summary>
        public bool glTapeAnalizer { get => _glTapeAnalizer; set => _glTapeAnalizer = value; }

        private bool _glCodepageOEM = false;

        /// <summary>
        /// Устанавливка/Чтение параметра glCodepageOEM
        /// </summary>
        public bool glCodepageOEM { 
            get {
                Log.Debug("Get prop [glCodepageOEM], value={value}", _glCodepageOEM);
                return _glCodepageOEM;
            }
            set
            {
                Log.Debug("Set prop [glCodepageOEM], value={value}", value);
                _glCodepageOEM = value;
            }
        }

        /// <summary>
        /// Установка и чтение свойства для поддержки разных версий
        /// </summary>
        private byte _glLangID = 1;

        /// <summary>
        /// Устанавливка/Чтение параметра glLangID
        /// </summary>
        public byte glLangID
        {
            get
            {
                Log.Debug("Get prop [glLangID], value={value}", _glLangID);
                return _glLangID;
            }
            set
            {
                Log.Debug("Set prop [glLangID], value={value}", value);
                _glLangID = value;
            }
        }

        /// <summary>
        /// СТАТУС использования дополнительных налогов
        /// </summary>
        public bool stUseAdditionalTax => false;

        /// <summary>
        /// СТАТУС работа ПРРО с начислением дополнительных сборов
        /// </summary>
        public bool stUseAdditionalFee => false;

        /// <summary>
        /// СТАТУС используется шрифт В печати чека
        /// </summary>
        public bool stUseFontB => false;

        /// <summary>
        /// СТАТУС использования логотипа
        /// </summary>
        public bool stUseTradeLogo => false;

        /// <summary>
        /// СТАТУС есть наличие отрезчика
        /// </summary>
        public bool stUseCutter => false;

        /// <summary>
        /// СТАТУС чек возврата открыт
        /// </summary>
        public bool stRefundReceiptMode => false;

        /// <summary>
        /// СТАТУС расчет в чеке начался
        /// </summary>
        public bool stPaymentMode => false;

        /// <summary>
        /// СТАТУС фискальный режим
        /// </summary>
        public bool stFiscalMode => false;

        /// <summary>
        /// СТАТУС служебный режим (открыт чек внесения или выплаты)
        /// </summary>
        public bool stServiceReceiptMode => false;

        /// <summary>
        /// СТАТУС онлайн режим печати
        /// </summary>
        public bool stOnlinePrintMode => false;

        /// <summary>
        /// СТАТУС была ошибка выполнения последней команды
        /// </summary>
        public bool stFailureLastCommand => false;

        /// <summary>
        /// СТАТУС день ФРРО открыт
        /// </summary>
        public bool stFiscalDayIsOpened => false;

        /// <summary>
        /// СТАТУС чек ФРРО открыт
        /// </summary>
        public bool stReceiptIsOpened => false;

        /// <summary>
        /// СТАТУС денежный ящик открыт
        /// </summary>
        public bool stCashDrawerIsOpened => false;

        /// <summary>
        /// СТАТУС отображение суммы на дисплее покупателя включено
        /// </summary>
        public bool stDisplayShowSumMode => false;

        /// <summary>
        /// Стоимость активного чека по позициям в копейках
        /// </summary>
        public long prItemCost => this._prItemCost;

        /// <summary>
        /// Текущая календарная дата
        /// </summary>
        public DateTime prCurrentDate { get => DateTime.Now; }

        /// <summary>
        /// Текущая календарная дата в формате строки dd.MM.yyyy HH:mm:ss
        /// </summary>
        public string prCurrentDateStr { get => DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"); }

        /// <summary>
        /// Текущее время календаря в формате строки dd.MM.yyyy HH:mm:ss
        /// </summary>
        public string prCurrentTimeStr { get => DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"); }

        private int _prTaxRate1 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate1
        /// </summary>
        public int prTaxRate1
        {
            get
            {
                int value = _prTaxRate1;
                Log.Debug("Get prop [prTaxRate1], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate1], value={value}", value);
                _prTaxRate1 = value;
            }
        }

        private int _prTaxRate2 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate2
        /// </summary>
        public int prTaxRate2
        {
            get
            {
                int value = _prTaxRate2;
                Log.Debug("Get prop [prTaxRate2], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate2], value={value}", value);
                _prTaxRate2 = value;
            }
        }

        private int _prTaxRate3 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate3
        /// </summary>
        public int prTaxRate3
        {
            get
            {
                int value = _prTaxRate3;
                Log.Debug("Get prop [prTaxRate3], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate3], value={value}", value);
                _prTaxRate3 = value;
            }
        }

        private int _prTaxRate4 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate4
        /// </summary>
        public int prTaxRate4
        {
            get
            {
                int value = _prTaxRate4;
                Log.Debug("Get prop [prTaxRate4], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate4], value={value}", value);
                _prTaxRate4 = value;
            }
        }

        private int _prTaxRate5 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate5
        /// </summary>
        public int prTaxRate5
        {
            get
            {
                int value = _prTaxRate5;
                Log.Debug("Get prop [prTaxRate5], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate5], value={value}", value);
                _prTaxRate5 = value;
            }
        }

        private int _prTaxRate6 = 0;

        /// <summary>
        /// Установка и чтение значения налога prTaxRate6
        /// </summary>
        public int prTaxRate6
        {
            get
            {
                int value = _prTaxRate6;
                Log.Debug("Get prop [prTaxRate6], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRate6], value={value}", value);
                _prTaxRate6 = value;
            }
        }

        private bool _prUsedAdditionalFee = false;

        /// <summary>
        /// Включение/выключение режима использования сборов (пошлин)
        /// </summary>
        public bool prUsedAdditionalFee
        {
            get => this._prUsedAdditionalFee;
            set => this._prUsedAdditionalFee = value;
        }

        /// <summary>
        /// Серийный номер регистратора
        /// </summary>
        public string prSerialNumber
        {
            get
            {
                if (!isAgentRunning)
                {
                    GetKasaInfo();
                }
                var serialNumber = this.kasaInfo.Cash_register != null && isAgentRunning ? kasaInfo?.Cash_register.External_id.ToString() : "";

                if(!String.IsNullOrEmpty(serialNumber))
                    serialNumber = serialNumber.Substring(serialNumber.Length - 10).ToUpper();

                Log.Debug("Get prop [prSerialNumber], value = " + serialNumber);
                return serialNumber;
            }
        }

        /// <summary>
        /// Фискальный номер регистратора
        /// </summary>
        public string prFiscalNumber
        {
            get
            {
                if (!isAgentRunning)
                {
                    GetKasaInfo();
                }
                var fiscalNumber = this.kasaInfo.Cash_register != null && isAgentRunning ? kasaInfo?.Cash_register.Fiscal_number : "";

                Log.Debug("Get prop [prFiscalNumber], value = " + fiscalNumber);
                return fiscalNumber;
            }
        }

        /// <summary>
        /// Состояние принтера: false - в порядке, true - ошибка
        /// </summary>
        public bool prPrinterError
        {
            get
            {
                Log.Debug("Get prop [prPrinterError]");
                return false;
            }
        }

        /// <summary>
        /// Признак близкого окончания чековой ленты
        /// </summary>
        public bool prTapeNearEnd => false;

        /// <summary>
        /// Количество кассовых чеков продажи сформированных в течении дня без учета чеков внесения/выплаты
        /// </summary>
        public int prDaySaleReceiptsCount
        { 
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                int count = shiftInfo?.SaleReceiptsCount ?? 0;
                Log.Debug($"Get prop [prDaySaleReceiptsCount], value=[{count}]");
                return count;
            }
        }

        /// <summary>
        /// Количество кассовых чеков продажи сформированных в течении дня без учета чеков внесения/выплаты строкой
        /// </summary>
        public string prDaySaleReceiptsCountStr => this.prDaySaleReceiptsCount.ToString();

        /// <summary>
        /// Количество кассовых чеков возврата сформированных в течении дня без учета чеков внесения/выплаты
        /// </summary>
        public int prDayRefundReceiptsCount
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                int count = shiftInfo?.ReturnReceiptsCount ?? 0;
                Log.Debug($"Get prop [prDayRefundReceiptsCount], value=[{count}]");
                return count;
            }
        }

        /// <summary>
        /// Количество кассовых чеков возврата сформированных в течении дня без учета чеков внесения/выплаты строкой
        /// </summary>
        public string prDayRefundReceiptsCountStr => this.prDayRefundReceiptsCount.ToString();

        /// <summary>
        /// Сумма продаж за день по форме оплаты 1
        /// </summary>
        public ulong prDaySaleSumOnPayForm1 
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                shiftInfo.Payments.TryGetValue(GetPaymentName((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_ALL), out var value);
                value = value ?? 0;
                Log.Debug($"Get prop [prDaySaleSumOnPayForm1], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 2
        /// </summary>
        public ulong prDaySaleSumOnPayForm2
        {
            get
            {                
                
                int value = 0;          
                Log.Debug($"Get prop [prDaySaleSumOnPayForm2], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 3
        /// </summary>
        public ulong prDaySaleSumOnPayForm3
        {
            get
            {                
                int value = 0;               
                Log.Debug($"Get prop [prDaySaleSumOnPayForm3], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 4
        /// </summary>
        public ulong prDaySaleSumOnPayForm4
        {
            get
            {
                ulong value = 0;
               
                if (this.isShiftOpen && this.GetShift() && currentShift?.Balance != null)
                {
                    try
                    {
                        value = (ulong)currentShift.Balance.Cash_sales;
                    }
                    catch (OverflowException e)
                    {
                        Log.Fatal("OverflowException > " + e.Message);
                    }

                }

                Log.Debug($"Get prop [prDaySaleSumOnPayForm4], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 5
        /// </summary>
        public ulong prDaySaleSumOnPayForm5
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                shiftInfo.Payments.TryGetValue(GetPaymentName((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CERT), out var value);
                value = value ?? 0;
                Log.Debug($"Get prop [prDaySaleSumOnPayForm5], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 6
        /// </summary>
        public ulong prDaySaleSumOnPayForm6
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                shiftInfo.Payments.TryGetValue(GetPaymentName((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_DCARD), out var value);
                value = value ?? 0;
                Log.Debug($"Get prop [prDaySaleSumOnPayForm6], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 7
        /// </summary>
        public ulong prDaySaleSumOnPayForm7
        {
            get
            {                
                int value = 0;               
                Log.Debug($"Get prop [prDaySaleSumOnPayForm7], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 8
        /// </summary>
        public ulong prDaySaleSumOnPayForm8
        {
            get
            {                
                int value = 0;              
                Log.Debug($"Get prop [prDaySaleSumOnPayForm8], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 9
        /// </summary>
        public ulong prDaySaleSumOnPayForm9
        {
            get
            {                
                int value = 0;              
                Log.Debug($"Get prop [prDaySaleSumOnPayForm9], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 10
        /// </summary>
        public ulong prDaySaleSumOnPayForm10
        {
            get
            {                
                int value = 0;            
                Log.Debug($"Get prop [prDaySaleSumOnPayForm10], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 1 строкой
        /// </summary>
        public string prDaySaleSumOnPayForm1Str
        {
            get
            {
                string value = this.prDaySaleSumOnPayForm1.ToString();
                Log.Debug("Get prop [prDaySaleSumOnPayForm1Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 2
        /// </summary>
        public string prDaySaleSumOnPayForm2Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm2Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 3
        /// </summary>
        public string prDaySaleSumOnPayForm3Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm3Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 4
        /// </summary>
        public string prDaySaleSumOnPayForm4Str
        {
            get
            {
                string value = this.prDaySaleSumOnPayForm4.ToString();
               
                Log.Debug("Get prop [prDaySaleSumOnPayForm4Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 5
        /// </summary>
        public string prDaySaleSumOnPayForm5Str
        {
            get
            {
                string value = this.prDaySaleSumOnPayForm5.ToString();
                Log.Debug("Get prop [prDaySaleSumOnPayForm5Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 6
        /// </summary>
        public string prDaySaleSumOnPayForm6Str
        {
            get
            {
                string value = this.prDaySaleSumOnPayForm6.ToString();
                Log.Debug("Get prop [prDaySaleSumOnPayForm6Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 7
        /// </summary>
        public string prDaySaleSumOnPayForm7Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm7Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 8
        /// </summary>
        public string prDaySaleSumOnPayForm8Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm8Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 9
        /// </summary>
        public string prDaySaleSumOnPayForm9Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm9Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж за день по форме оплаты 10
        /// </summary>
        public string prDaySaleSumOnPayForm10Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDaySaleSumOnPayForm10Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 1
        /// </summary>
        public ulong prDayRefundSumOnPayForm1 
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                long value = shiftInfo.ActiveBalance.CardReturns;
                Log.Debug($"Get prop [prDayRefundSumOnPayForm1], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 2
        /// </summary>
        public ulong prDayRefundSumOnPayForm2
        {
            get
            {                
                int value = 0;  
                Log.Debug($"Get prop [prDayRefundSumOnPayForm2], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 3
        /// </summary>
        public ulong prDayRefundSumOnPayForm3
        {
            get
            {                
                int value = 0;         
                Log.Debug($"Get prop [prDayRefundSumOnPayForm3], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 4
        /// </summary>
        public ulong prDayRefundSumOnPayForm4
        {
            get
            {
                ulong value = 0;                
                if (this.isShiftOpen && this.GetShift() && currentShift?.Balance != null)
                {
                    try
                    {
                        value = (ulong)currentShift.Balance.Cash_returns;
                    }
                    catch (OverflowException e)
                    {
                        Log.Fatal("OverflowException > " + e.Message);
                    }

                }

                Log.Debug($"Get prop [prDayRefundSumOnPayForm4], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 5
        /// </summary>
        public ulong prDayRefundSumOnPayForm5
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                shiftInfo.Returns.TryGetValue(GetPaymentName((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CERT), out var value);
                value = value ?? 0;
                Log.Debug($"Get prop [prDayRefundSumOnPayForm5], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 6
        /// </summary>
        public ulong prDayRefundSumOnPayForm6
        {
            get
            {
                var shiftInfo = GetShiftInfo();

                if (shiftInfo == null)
                    return 0;

                shiftInfo.Returns.TryGetValue(GetPaymentName((uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_DCARD), out var value);
                value = value ?? 0;
                Log.Debug($"Get prop [prDayRefundSumOnPayForm6], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 7
        /// </summary>
        public ulong prDayRefundSumOnPayForm7
        {
            get
            {                
                int value = 0;                
                Log.Debug($"Get prop [prDayRefundSumOnPayForm7], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 8
        /// </summary>
        public ulong prDayRefundSumOnPayForm8
        {
            get
            {                
                int value = 0;                
                Log.Debug($"Get prop [prDayRefundSumOnPayForm8], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 9
        /// </summary>
        public ulong prDayRefundSumOnPayForm9
        {
            get
            {                
                int value = 0;               
                Log.Debug($"Get prop [prDayRefundSumOnPayForm9], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 10
        /// </summary>
        public ulong prDayRefundSumOnPayForm10
        {
            get
            {                
                int value = 0;
                Log.Debug($"Get prop [prDayRefundSumOnPayForm10], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 1 строкой
        /// </summary>
        public string prDayRefundSumOnPayForm1Str
        {
            get
            {
                string value = this.prDayRefundSumOnPayForm1.ToString();
                Log.Debug("Get prop [prDayRefundSumOnPayForm1Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 2
        /// </summary>
        public string prDayRefundSumOnPayForm2Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm2Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 3
        /// </summary>
        public string prDayRefundSumOnPayForm3Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm3Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 4
        /// </summary>
        public string prDayRefundSumOnPayForm4Str
        {
            get
            {
                string value = this.prDayRefundSumOnPayForm4.ToString();
                Log.Debug("Get prop [prDayRefundSumOnPayForm4Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 5
        /// </summary>
        public string prDayRefundSumOnPayForm5Str
        {
            get
            {
                string value = this.prDayRefundSumOnPayForm5.ToString();
                Log.Debug("Get prop [prDayRefundSumOnPayForm5Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 6
        /// </summary>
        public string prDayRefundSumOnPayForm6Str
        {
            get
            {
                string value = this.prDayRefundSumOnPayForm6.ToString();
                Log.Debug("Get prop [prDayRefundSumOnPayForm6Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 7
        /// </summary>
        public string prDayRefundSumOnPayForm7Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm7Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 8
        /// </summary>
        public string prDayRefundSumOnPayForm8Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm8Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 9
        /// </summary>
        public string prDayRefundSumOnPayForm9Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm9Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов за день по форме оплаты 10
        /// </summary>
        public string prDayRefundSumOnPayForm10Str
        {
            get
            {
                string value = "0";
                Log.Debug("Get prop [prDayRefundSumOnPayForm10Str], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма скидок за день на продажи
        /// </summary>
        public ulong prDayDiscountSumOnSales
        {
            get
            {                
                int value = 0;               
                Log.Debug($"Get prop [prDayDiscountSumOnSales], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма скидок за день на продажи строкой
        /// </summary>
        public string prDayDiscountSumOnSalesStr => this.prDayDiscountSumOnSales.ToString();

        /// <summary>
        /// Сумма скидок за день на возвраты
        /// </summary>
        public ulong prDayDiscountSumOnRefunds
        {
            get
            {
                
                int value = 0;
                Log.Debug($"Get prop [prDayDiscountSumOnRefunds], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма скидок за день на возвраты строкой
        /// </summary>
        public string prDayDiscountSumOnRefundsStr
        {
            get
            {
                string value = "0";                
                Log.Debug("Get prop [prDayDiscountSumOnRefundsStr], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма наценок за день на возвраты
        /// </summary>
        public ulong prDayMarkupSumOnRefunds
        {
            get
            {
                
                int value = 0;              
                Log.Debug($"Get prop [prDayMarkupSumOnRefunds], value=[{value}]");
                return Convert.ToUInt64(value);
            }
        }

        /// <summary>
        /// Сумма наценок за день на возвраты строкой
        /// </summary>
        public string prDayMarkupSumOnRefundsStr
        {
            get
            {
                string value = "0";                
                Log.Debug("Get prop [prDayMarkupSumOnRefundsStr], value=[" + value + "]");
                return value;
            }
        }

        /// <summary>
        /// Сумма внесений в кассу за день
        /// </summary>
        public ulong prDayCashInSum
        {
            get
            {
                ulong value = 0;

                if (this.isShiftOpen && this.GetShift() && currentShift?.Balance != null)
                {
                    try
                    {
                        value = (ulong)currentShift.Balance.Service_in;
                    }
                    catch (OverflowException e)
                    {
                        Log.Fatal("OverflowException > " + e.Message);
                    }
                    
                }

                Log.Debug($"Get prop [prDayCashInSum], value = {value}");
                return value;
            }
        }

        /// <summary>
        /// Сумма внесений в кассу за день строкой
        /// </summary>
        public string prDayCashInSumStr => this.prDayCashInSum.ToString();

        /// <summary>
        /// Сумма выплат из кассы за день
        /// </summary>
        public ulong prDayCashOutSum
        {
            get
            {
                ulong value = 0;

                if (this.isShiftOpen && this.GetShift() && currentShift?.Balance != null)
                {
                    try
                    {
                        value = (ulong)Math.Abs(currentShift.Balance.Service_out);
                    }
                    catch (OverflowException e)
                    {
                        Log.Fatal("OverflowException > " + e.Message);
                    }

                }

                Log.Debug($"Get prop [prDayCashOutSum], value = {value}");
                return value;
            }
        }

        /// <summary>
        /// Сумма выплат из кассы за день строкой
        /// </summary>
        public string prDayCashOutSumStr => this.prDayCashOutSum.ToString();

        /// <summary>
        /// Номер последнего отчета с гашением
        /// </summary>
        public byte prCurrentZReportByte
        {
            get
            {
                byte value = (byte)(kasaInfo.Documents_state?.Last_z_report_code ?? 0);
                
                Log.Debug($"Get prop [prCurrentZReport], value = {value}");
                return value;
            }
        }

        /// <summary>
        /// Номер последнего отчета с гашением
        /// </summary>
        public int prCurrentZReport
        {
            get
            {
                int value = kasaInfo.Documents_state?.Last_z_report_code ?? 0;

                Log.Debug($"Get prop [prCurrentZReport], value = {value}");
                return value;
            }
        }

        /// <summary>
        /// Дата последнего отчета с гашением
        /// </summary>
        public DateTime? prLastZReportDate {
            get
            {
                var shiftInfo = GetShiftInfo(); 
                
                if (shiftInfo == null)
                    return null;

                DateTime? value = shiftInfo.last_z_report_date;
                Log.Debug($"Get prop [prLastZReportDate], value = {value}");
                return value; 
            }              
        }

        /// <summary>
        /// Дата последнего отчета с гашением строкой
        /// </summary>
        public string prLastZReportDateStr => this.prLastZReportDate?.ToString() ?? string.Empty;

        /// <summary>
        /// Сумма начисленного за день налога А по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale1 
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "А").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale1], value = {value}");
                return (ulong)value; 
            }            
        }

        /// <summary>
        /// Сумма начисленного за день налога Б по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale2
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Б").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale2], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога В по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale3
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "В").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale3], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Г по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale4
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Г").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale4], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Д по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale5
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Д").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale5], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Е по всем продажам
        /// </summary>
        public ulong prDaySumAddTaxOfSale6
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Е").FirstOrDefault()?.Sales ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfSale6], value = {value}");
                return (ulong)value;
            }
        }


        /// <summary>
        /// Сумма начисленного за день налога А по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale1Str => this.prDaySumAddTaxOfSale1.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Б по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale2Str => this.prDaySumAddTaxOfSale2.ToString();

        /// <summary>
        /// Сумма начисленного за день налога В по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale3Str => this.prDaySumAddTaxOfSale3.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Г по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale4Str => this.prDaySumAddTaxOfSale4.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Д по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale5Str => this.prDaySumAddTaxOfSale5.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Е по всем продажам
        /// </summary>
        public string prDaySumAddTaxOfSale6Str => this.prDaySumAddTaxOfSale6.ToString();

        /// <summary>
        /// Сумма начисленного за день налога А по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund1
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "А").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund1], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Б по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund2
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Б").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund2], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога В по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund3
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "В").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund3], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Г по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund4
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Г").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund4], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Д по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund5
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Д").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund5], value = {value}");
                return (ulong)value;
            }
        }

        /// <summary>
        /// Сумма начисленного за день налога Е по всем возвратам
        /// </summary>
        public ulong prDaySumAddTaxOfRefund6
        {
            get
            {
                var value = currentShift.Taxes.Where(t => t.Symbol == "Е").FirstOrDefault()?.Returns ?? 0;
                Log.Debug($"Get prop [prDaySumAddTaxOfRefund6], value = {value}");
                return (ulong)value;
            }
        }


        /// <summary>
        /// Сумма начисленного за день налога А по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund1Str => this.prDaySumAddTaxOfRefund1.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Б по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund2Str => this.prDaySumAddTaxOfRefund2.ToString();

        /// <summary>
        /// Сумма начисленного за день налога В по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund3Str => this.prDaySumAddTaxOfRefund3.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Г по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund4Str => this.prDaySumAddTaxOfRefund4.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Д по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund5Str => this.prDaySumAddTaxOfRefund5.ToString();

        /// <summary>
        /// Сумма начисленного за день налога Е по всем возвратам
        /// </summary>
        public string prDaySumAddTaxOfRefund6Str => this.prDaySumAddTaxOfRefund6.ToString();

        /// <summary>
        /// Количество аннулированных чеков продажи
        /// </summary>
        public byte prDayAnnuledSaleReceiptsCount
        {
            get
            {
                int value = 0;
                Log.Debug($"Get prop [prDayAnnuledSaleReceiptsCount], value = {value}");
                return Convert.ToByte(value);
            }
        }

        /// <summary>
        /// Количество аннулированных чеков продажи строкой
        /// </summary>
        public string prDayAnnuledSaleReceiptsCountStr=> this.prDayAnnuledSaleReceiptsCount.ToString();

        /// <summary>
        /// Количество аннулированных чеков возврата
        /// </summary>
        public byte prDayAnnuledRefundReceiptsCount
        {
            get
            {
                int value = 0;
                Log.Debug($"Get prop [prDayAnnuledRefundReceiptsCount], value = {value}");
                return Convert.ToByte(value);
            }
        }

        /// <summary>
        /// Количество аннулированных чеков возврата строкой
        /// </summary>
        public string prDayAnnuledRefundReceiptsCountStr => this.prDayAnnuledRefundReceiptsCount.ToString();

        /// <summary>
        /// Получить суммарную наличность в кассе
        /// </summary>
        public long prCashDrawerSum
        {
            get
            {
                if (!this.isAgentRunning)
                {
                    this.GetKasaInfo();
                }
                long value = 0;
                if (this.isShiftOpen)
                {
                    this.GetShift();
                    value = currentShift?.Balance?.Balance ?? 0;
                }                

                Log.Debug($"Get prop [prCashDrawerSum], balance = {currentShift?.Balance?.Balance}, value = {value}");
                return value;
            }

        }

        /// <summary>
        /// Получить суммарную наличность в кассе строкой
        /// </summary>
        public string prCashDrawerSumStr => this.prCashDrawerSum.ToString();

        private byte _prRepeatCount = 0;

        /// <summary>
        /// Количество повторов
        /// </summary>
        public byte prRepeatCount 
        { 
            get
            {
                Log.Debug("Get prop [prRepeatCount], value={value}", _prRepeatCount);
                return _prRepeatCount;
            }
            set
            {
                Log.Debug("Set prop [prRepeatCount], value={value}", value);
                _prRepeatCount = value;
            }
        }

        private bool _prLogRecording = false;

        /// <summary>
        /// Вести лог
        /// </summary>
        public bool prLogRecording 
        {
            get
            {
                Log.Debug("Get prop [prLogRecording], value={value}", _prLogRecording);
                return _prLogRecording;
            }
            set
            {
                Log.Debug("Set prop [prLogRecording], value={value}", value);
                _prLogRecording = value;
            }
        }

        private byte _prAnswerWaiting = 0;
        /// <summary>
        /// Ожидание ответа
        /// </summary>
        public byte prAnswerWaiting 
        {
            get
            {
                Log.Debug("Get prop [prAnswerWaiting], value={value}", _prAnswerWaiting);
                return _prAnswerWaiting;
            }
            set
            {
                Log.Debug("Set prop [prAnswerWaiting], value={value}", value);
                _prAnswerWaiting = value;
            }
        }        

        /// <summary>
        /// Статус
        /// </summary>
        public byte prGetStatusByte 
        { 
            get 
            {
                return string.IsNullOrEmpty(this.lastErrorText) ? (byte)0 : (byte)1;
            }
        }

        /// <summary>
        /// Путь к pdf последнего чека
        /// </summary>
        public string LastReceiptPath { 
            get { 
                Log.Debug("Get prop [LastReceiptPath]");
                return GetReceiptPath();
            } 
        }

        /// <summary>
        /// Путь к чеку в браузере
        /// </summary>
        public string LastReceiptUrl {
            get
            {
                Log.Debug("Get prop [LastReceiptUrl]");
                return GetReceiptUrl(this.LastReceiptId);
            }  
        }

        /// <summary>
        /// Ссылка на qrcode последнего чека
        /// </summary>
        public string LastReceiptQRCode {
            get
            {
                Log.Debug("Get prop [LastReceiptQRCode]");
                return GetReceiptQrCode(this.LastReceiptId);
            }  
        }

        /// <summary>
        /// Текстовое представление последнего чека
        /// </summary>
        public string LastReceiptTextData { 
            get
            {
                Log.Debug("Get prop [LastReceiptTextData]");
                return GetLastReceiptTextData();
            }       
        }

        /// <summary>
        /// Идентификатор последнего чека
        /// </summary>
        public string LastReceiptId
        {
            get
            {
                string value = this.lastReceipt?.ExternalId;
                if (value == null)
                {
                    value = GetLastReceiptExternalId();
                }

                Log.Debug("Get prop [LastReceiptId], value = " + value);
                return value;
            }            
        }

        /// <summary>
        /// Фискальный код последнего чека
        /// </summary>
        public string LastReceiptFiscalNum {
            get
            {
                string value = this.lastReceipt?.FiscalCode;
                if (value == null)
                {
                    value = GetLastReceiptFiscalCode();
                }

                Log.Debug("Get prop [LastReceiptFiscalNum], value = " + value);
                return value;
            }            
        }

        /// <summary>
        /// Путь к HTML версии последнего чека
        /// </summary>
        public string LastReceiptExtHtml{
            get
            {
                return Config.Provider.Url + "/api/v1/receipts/" + this.LastReceiptId + "/html";
            }            
        }

        /// <summary>
        /// Путь к PDF версии последнего чека
        /// </summary>
        public string LastReceiptExtPdf {
            get
            {
                return Config.Provider.Url + "/api/v1/receipts/" + this.LastReceiptId + "/pdf";
            }            
        }

        /// <summary>
        /// Путь к QrCode версии последнего чека
        /// </summary>
        public string LastReceiptExtQrCode {
            get
            {
                return Config.Provider.Url + "/api/v1/receipts/" + this.LastReceiptId + "/qrcode";
            }            
        }

        /// <summary>
        /// Путь к TextData версии последнего чека
        /// </summary>
        public string LastReceiptExtTextData {
            get
            {
                return Config.Provider.Url + "/api/v1/receipts/" + this.LastReceiptId + "/text";
            }            
        }
        #endregion

        #region Email & AgentMode

        /// <summary>
        /// Проверка email
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool IsValidEmail(string source)
        {
            return new System.ComponentModel.DataAnnotations.EmailAddressAttribute().IsValid(source);
        }

        private bool IsValidEmail2(string email)
        {
            var trimmedEmail = email?.Trim() ?? string.Empty;

            if (trimmedEmail.EndsWith("."))
            {
                return false;
            }
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == trimmedEmail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Установить email
        /// </summary>
        /// <param name="email">email для отправки</param>
        /// <returns>True если был успешно установлен</returns>
        public bool SetEmail(string email)
        {
            Log.Information("Calling method [SetEmail], email = " + email);
            if (IsValidEmail(email) && IsValidEmail2(email))
            {
                UserEmail = email;
                return true;
            }
            lastErrorText = "Not valid email address";
            return false;
        }

        /// <summary>
        /// Установить телефон
        /// </summary>
        /// <param name="phone">телефон</param>
        /// <returns>True если был успешно установлен</returns>
        public bool SetPhone(string phone)
        {
            Log.Information("Calling method [SetPhone], phone = " + phone);
            UserPhone = phone;
            return true;
        }

        /// <summary>
        /// Отправить электронный чек на email
        /// </summary>
        /// <param name="email">email для отправки</param>
        /// <returns>True если был успешно отправлены</returns>
        public bool SendEmail(string email)
        {
            Log.Information("Calling method [SendEmail], email = " + email);
            if (IsValidEmail(email) && IsValidEmail2(email))
            {
                return SendReceiptToEmail(email);
            }
            lastErrorText = "Not valid email address";
            return false;
        }

        /// <summary>
        /// Печать чека по идентификатору
        /// </summary>        
        /// <param name="receiptId">Идентификатор чека</param>
        /// <returns>True если был успешно напечатан</returns>
        public bool PrintReceipt(string receiptId)
        {
            Log.Information("Calling method [PrintReceipt], receiptId = " + receiptId);
            return PrintReceiptById(receiptId);
        }

        /// <summary>
        /// Количество неиспользованных офлайн кодов
        /// </summary>
        public int OfflineCodesCount {
            get {
                var status = GetKasaStatus();
                if (status == null)
                {
                    return 0;
                }
                return status?.OfflineCodes ?? 0;
            }
        }

        /// <summary>
        /// Количество чеков в очереди на отправку
        /// </summary>
        public int UnsendReceiptsCount {
            get {
                var status = GetKasaStatus();
                if (status == null)
                {
                    return 0;
                }
                return status?.PendingTransactions ?? 0;
            }
        }

        /// <summary>
        /// Инициализация драйвера с указанием порта агента
        /// </summary>
        /// <param name="port">Порт агента</param>
        /// <returns>true - инициализация прошла без ошибки</returns>
        public bool InitFromCustomPortEx([In][MarshalAs(UnmanagedType.BStr)] string port)
        {

            bool result = false;

            if (Instances.Count == 0)
                this.FindInstances();

            Log.Information($"Try init driver for port {port}, instances count - {Instances.Count}");

            if (Instances.ContainsKey(port))
            {
                Log.Information("Found instance");
                var dir = Convert.ToString(Instances[port]);
                if (System.IO.Directory.Exists(dir))
                {
                    Log.Information("Start init driver from directory " + dir);
                    Log.CloseAndFlush(); //закрываем лог, чтобы сервер мог создать новые файлы
                    result = InitDriverFromCustomPort(System.IO.Path.Combine(dir, "com-server"), dir);
                }
            }

            return result;
        }

        /// <summary>
        /// Записать штрих-код товара в чек
        /// </summary>
        /// <param name="barcode">Штрих-код товара</param>
        /// <returns>Результат</returns>
        public bool AddItemBarcode([In][MarshalAs(UnmanagedType.BStr)] string barcode)
        {
            Log.Debug("Calling method [AddItemBarcode], barcode=" + barcode);
            this.ItemBarcode = barcode;
            return true;
        }

        /// <summary>
        /// Устанавливает связь с чеком продажи для чека возврата
        /// </summary>
        /// <param name="Number">Номер чека продажи</param>
        /// <returns>Результат</returns>
        public bool SetRetCheckNum([In][MarshalAs(UnmanagedType.BStr)] string Number)
        {
            return SetRelatedReceipt(Number);
        }

        /// <summary>
        /// Заменить название формы оплаты
        /// </summary>
        /// <param name="PaymentType">Код формы оплаты</param>
        /// <param name="PaymentName">Название</param>
        /// <returns>Результат</returns>
        public bool FPSetPaymentName([In] uint PaymentType, [In][MarshalAs(UnmanagedType.BStr)] string PaymentName)
        {
            Log.Debug($"Calling method [FPSetPaymentName], PaymentType={PaymentType}, PaymentName=\"{PaymentName}\"");

            string oldPaymentName;
            try
            {
                if (mapPaymentName.TryGetValue(PaymentType, out oldPaymentName))
                {
                    Log.Debug("Old PaymentName=\"" + oldPaymentName + "\"");
                    mapPaymentName[PaymentType] = PaymentName;
                }
                else
                {
                    Log.Debug("Added PaymentName=\"" + oldPaymentName + "\"");
                    mapPaymentName.Add(PaymentType, PaymentName);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Fatal(ex.Message);
            }
            

            return false;
        }

        /// <summary>
        /// Получить имя формы оплаты по номеру
        /// </summary>
        /// <param name="PaymentType">Номер формы оплаты</param>
        /// <returns>Имя формы оплаты</returns>
        private string GetPaymentName(uint PaymentType)
        {
            Log.Debug("Calling method [GetPaymentName], PaymentType={PaymentType}", PaymentType);
            string PaymentName = "";
            if(!mapPaymentName.TryGetValue(PaymentType, out PaymentName))
            {
                Log.Debug("Don`t found PaymentType=\"{PaymentType}\"", PaymentType);
                switch (PaymentType)
                {
                    case (uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_ALL:                        
                        PaymentName = Type_cashless;
                        break;
                    case (uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CASH:                                                
                        PaymentName = Config.Driver.Payments[0];
                        break;
                    case (uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_CERT:
                        PaymentName = Type_Certificate;
                        break;
                    case (uint)POS_DFS2.FPS_DFS_PAYMENT_TYPE.FPS_DFS_DCARD:
                        PaymentName = Type_Voucher;
                        break;
                    default:
                        PaymentName = Type_cashless;
                        break;
                }
                Log.Debug("Get default PaymentName=\"" + PaymentName + "\"");
            }

            Log.Debug("PaymentName=\"" + PaymentName + "\"");
            return PaymentName;
        }

        /// <summary>
        /// Сумма снятия наличных за день
        /// </summary>
        public long prCashWithDrawalSum {
            get
            {
                long value = GetShiftInfo()?.ActiveBalance?.CashWithdrawal ?? 0;
                Log.Debug($"Get prop [prCashWithDrawalSum], value = {value}");
                return value;
            }            
        }

        /// <summary>
        /// Сумма снятия наличных за день в формате строки
        /// </summary>
        public string prCashWithDrawalSumStr => this.prCashWithDrawalSum.ToString();

        /// <summary>
        /// Сумма комиссии за снятия наличных за день
        /// </summary>
        public long prCashWithDrawalCommissionSum {
            get
            {
                long value = GetShiftInfo()?.ActiveBalance?.CashWithdrawalCommission ?? 0;
                Log.Debug($"Get prop [prCashWithDrawalCommissionSum], value = {value}");
                return value;
            }            
        }

        /// <summary>
        /// Сумма комиссии за снятия наличных за день в формате строки
        /// </summary>
        public string prCashWithDrawalCommissionSumStr => this.prCashWithDrawalCommissionSum.ToString();

        /// <summary>
        /// Количество снятий наличных за день
        /// </summary>
        public long prCashWithDrawalsCount {
            get
            {
                long value = GetShiftInfo()?.CashWithdrawalReceiptsCount ?? 0;
                Log.Debug($"Get prop [prCashWithDrawalsCount], value = {value}");
                return value;
            }            
        }

        /// <summary>
        /// Количество снятий наличных за день в формате строки
        /// </summary>
        public string prCashWithDrawalsCountStr => this.prCashWithDrawalsCount.ToString();
        #endregion

        #region Члены ICSFPDriver

        /// <summary>
        /// Открытие COM-порта, к которому подключен регистратор, по имени порта
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPOpenStr([In][MarshalAs(UnmanagedType.BStr)] string COMport, [In] UInt32 BaudRate, [In] byte ReadTimeout, [In] byte WriteTimeout, [Out] bool Result)
        {
            Log.Debug("Calling method [FPOpenStr], COMport={COMport}, BaudRate={BaudRate}", COMport, BaudRate);
            return isAgentRunning ? (int)POS_DFS2.CSErrors.SUCCESS : (int)POS_DFS2.CSErrors.FAILURE;
        }

        /// <summary>
        /// Продажа по позиции чека
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSaleItem([In] Int32 Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSaleItem], Qty={Qty}, QtyPrecision={QtyPrecision}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCode={ItemCode}",
                Qty, QtyPrecision, ItemPrice, ItemTax, ItemName, ItemCode);
            return this.AddReceiptItem(ItemName, ItemPrice, Qty / Math.Pow(10, QtyPrecision), new List<int> { ItemTax }, 0, false, ItemCode.ToString()) ? (int)POS_DFS2.CSErrors.SUCCESS : (int)POS_DFS2.CSErrors.FAILURE;
        }

        /// <summary>
        /// Возврат по позиции чека
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPRefundItem([In] Int32 Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPRefundItem], Qty={Qty}, QtyPrecision={QtyPrecision}, ItemPrice={ItemPrice}, ItemTax={ItemTax}, ItemName={ItemName}, ItemCode={ItemCode}",
                Qty, QtyPrecision, ItemPrice, ItemTax, ItemName, ItemCode);
            return this.AddReceiptItem(ItemName, ItemPrice, Qty / Math.Pow(10, QtyPrecision), new List<int> { ItemTax }, 0, true, ItemCode.ToString()) ? (int)POS_DFS2.CSErrors.SUCCESS : (int)POS_DFS2.CSErrors.FAILURE;
        }

        /// <summary>
        /// Формирование полного сводного отчета за указанный интервал дат
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPMakePeriodicReportOnDate([In] byte ReportPassword, [In] System.DateTime FirstDate, [In] System.DateTime LastDate, [Out] bool Result)
        {
            Log.Debug($"Calling method [FPMakePeriodicReportOnDate], {FirstDate:yyyyMMdd} - {LastDate:yyyyMMdd}");
            return CreatePeriodicalReport(FirstDate.ToString("yyyyMMdd"), LastDate.ToString("yyyyMMdd"), false) ? (int)POS_DFS2.CSErrors.SUCCESS : (int)POS_DFS2.CSErrors.FAILURE;
        }

        /// <summary>
        /// Формирование полного сводного отчета за указанный интервал дат
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPMakePeriodicReportOnDateStr([In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstDateStr, [In][MarshalAs(UnmanagedType.BStr)] string LastDateStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPMakePeriodicReportOnDateStr], " + FirstDateStr + " - " + LastDateStr);
            return CreatePeriodicalReport(FirstDateStr, LastDateStr, false) ? (int)POS_DFS2.CSErrors.SUCCESS : (int)POS_DFS2.CSErrors.FAILURE;
        }

        /// <summary>
        /// Регистрация оплаты картой в чеке в ПРРО ДФС
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPaymentByCard([In] byte PaymentForm, [In] UInt32 PaymentSum, [In] bool AutoCloseReceipt, [In] bool AsFiscalReceipt, [In][MarshalAs(UnmanagedType.BStr)] string CardInfo, [In][MarshalAs(UnmanagedType.BStr)] string AuthCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPaymentByCard], PaymentForm={PaymentForm}, PaymentSum={PaymentSum}, CardInfo={CardInfo}, AuthCode={AuthCode}",
                PaymentForm, PaymentSum, CardInfo, AuthCode);
            FPPayment(PaymentForm, PaymentSum, AutoCloseReceipt, AsFiscalReceipt, AuthCode);
            var payment = paymentInfoEx.Payments.Last();
            payment.CardMask = CardInfo;
            payment.AuthCode = AuthCode;
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать штрих-кода EAN13 товара
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintBarcodeOnItem([In][MarshalAs(UnmanagedType.BStr)] string SerialEAN13, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintBarcodeOnItem], SerialEAN13=" + SerialEAN13);
            this.ItemBarcode = SerialEAN13;
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Смена пароля пользователя
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetPassword([In] byte UserID, [In] byte OldPassword, [In] byte NewPassword, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetPassword]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Прогон ленты на одну строку
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPLineFeed([Out] bool Result)
        {
            Log.Debug("Calling method [FPLineFeed]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка рекламной строки заголовка чека
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetAdvHeaderLine([In] byte LineID, [In][MarshalAs(UnmanagedType.BStr)] string TextLine, [In] bool isDoubleWidth, [In] bool isDoubleHeight, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetAdvHeaderLine]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка рекламной строки окончания чека
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetAdvTrailerLine([In] byte LineID, [In][MarshalAs(UnmanagedType.BStr)] string TextLine, [In] bool isDoubleWidth, [In] bool isDoubleHeight, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetAdvTrailerLine]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка текущей даты в ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetCurrentDate([In] DateTime CurrentDate, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetCurrentDate]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка текущей даты в ФРРО строкой
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetCurrentDateStr([In][MarshalAs(UnmanagedType.BStr)] string CurrentDateStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetCurrentDateStr]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка текущего времени в ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetCurrentTime([In] DateTime CurrentTime, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetCurrentTime]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Установка текущего времени в ФРРО строкой
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetCurrentTimeStr([In][MarshalAs(UnmanagedType.BStr)] string CurrentTimeStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetCurrentTimeStr]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Запрос текущего времени ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetCurrentTime([Out] bool Result)
        {
            Log.Debug("Calling method [FPGetCurrentTime]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать версии аппаратного обеспечения
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintHardwareVersion([Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintHardwareVersion]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать пакета КСЕФ по номеру
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintKsefPacket([In] UInt32 PacketID, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintKsefPacket]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать диапазона пакетов КСЕФ
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintKsefRange([In] UInt64 FirstPacketID, [In] UInt64 LastPacketID, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintKsefRange]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Переключение режима онлайн печати
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPOnlineModeSwitch([Out] bool Result)
        {
            Log.Debug("Calling method [FPOnlineModeSwitch]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Переключение режима дисплея покупателя
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPCustomerDisplayModeSwitch([Out] bool Result)
        {
            Log.Debug("Calling method [FPCustomerDisplayModeSwitch]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Смена скорости COM-порта регистратора
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPChangeBaudRate([In] byte BaudRateIndex, [Out] bool Result)
        {
            Log.Debug("Calling method [FPChangeBaudRate]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать строки сервисного отчета
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintServiceReportByLine([In][MarshalAs(UnmanagedType.BStr)] string TextLine, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintServiceReportByLine]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать многострочного сервисного отчета
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintServiceReportMultiLine([In][MarshalAs(UnmanagedType.BStr)] string MultiLineText, [Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintServiceReportMultiLine]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Выключение рекламного поля операторского правила фискализации
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPDisableLogo([In] byte ProgPassword, [Out] bool Result)
        {
            Log.Debug("Calling method [FPDisableLogo]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Запись ставок налогов в память ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPSetTaxRates([In] byte ProgPassword, [Out] bool Result)
        {
            Log.Debug("Calling method [FPSetTaxRates]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Программирование товара в памяти ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPProgItem([In] byte ProgPassword, [In] byte QtyPrecision, [In] bool isRefundItem, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPProgItem]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Программирование товара в памяти ФРРО по строковому коду
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPProgItemStr([In] byte ProgPassword, [In] byte QtyPrecision, [In] bool isRefundItem, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPProgItemStr]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Отчет по товарам в диапазоне кодов
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPMakeReportOnItems([In] byte ReportPassword, [In] Int64 FirstItemCode, [In] Int64 LastItemCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPMakeReportOnItems]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Отчет по товарам в диапазоне строковых кодов
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPMakeReportOnItemsStr([In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstItemCodeStr, [In][MarshalAs(UnmanagedType.BStr)] string LastItemCodeStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPMakeReportOnItemsStr]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Периодический отчет по номерам отчетов с гашением
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPMakePeriodicReportOnNumber([In] byte ReportPassword, [In] byte FirstNumber, [In] byte LastNumber, [Out] bool Result)
        {
            Log.Debug("Calling method [FPMakePeriodicReportOnNumber]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Переключение режима отрезчика
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPCutterModeSwitch([Out] bool Result)
        {
            Log.Debug("Calling method [FPCutterModeSwitch]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение названий форм оплаты из ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetPaymentFormNames([Out] bool Result)
        {
            Log.Debug("Calling method [FPGetPaymentFormNames]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение данных товара из памяти ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetItemData([In] Int64 ItemCode, [Out] bool Result)
        {
            Log.Debug("Calling method [FPGetItemData]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение данных товара из памяти ФРРО по строковому коду
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetItemDataStr([In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [Out] bool Result)
        {
            Log.Debug("Calling method [FPGetItemDataStr]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение данных текущего чека из ФРРО
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetCurrentReceiptData([Out] bool Result)
        {
            Log.Debug("Calling method [FPGetCurrentReceiptData]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение данных корректировок за день
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetDayCorrectionsData([Out] bool Result)
        {
            Log.Debug("Calling method [FPGetDayCorrectionsData]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Чтение сумм дополнительных налогов за день
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPGetDaySumOfAddTaxes([Out] bool Result)
        {
            Log.Debug("Calling method [FPGetDaySumOfAddTaxes]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Печать состояния модема
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int FPPrintModemStatus([Out] bool Result)
        {
            Log.Debug("Calling method [FPPrintModemStatus]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        private bool _glPropertiesAutoUpdateMode = false;

        /// <summary>
        /// Устанавливка/Чтение параметра glPropertiesAutoUpdateMode
        /// </summary>
        public bool glPropertiesAutoUpdateMode
        {
            get
            {
                bool value = _glPropertiesAutoUpdateMode;
                Log.Debug("Get prop [glPropertiesAutoUpdateMode], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [glPropertiesAutoUpdateMode], value={value}", value);
                _glPropertiesAutoUpdateMode = value;
            }
        }

        private byte _prTaxRatesCount = 0;

        /// <summary>
        /// Установка и чтение количества ставок налогов
        /// </summary>
        public byte prTaxRatesCount
        {
            get
            {
                byte value = _prTaxRatesCount;
                Log.Debug("Get prop [prTaxRatesCount], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxRatesCount], value={value}", value);
                _prTaxRatesCount = value;
            }
        }

        private bool _prAddTaxType = false;

        /// <summary>
        /// Установка и чтение типа дополнительного налога
        /// </summary>
        public bool prAddTaxType
        {
            get
            {
                bool value = _prAddTaxType;
                Log.Debug("Get prop [prAddTaxType], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddTaxType], value={value}", value);
                _prAddTaxType = value;
            }
        }

        private int _prAddFeeRate1 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate1
        /// </summary>
        public int prAddFeeRate1
        {
            get
            {
                int value = _prAddFeeRate1;
                Log.Debug("Get prop [prAddFeeRate1], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate1], value={value}", value);
                _prAddFeeRate1 = value;
            }
        }

        private int _prAddFeeRate2 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate2
        /// </summary>
        public int prAddFeeRate2
        {
            get
            {
                int value = _prAddFeeRate2;
                Log.Debug("Get prop [prAddFeeRate2], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate2], value={value}", value);
                _prAddFeeRate2 = value;
            }
        }

        private int _prAddFeeRate3 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate3
        /// </summary>
        public int prAddFeeRate3
        {
            get
            {
                int value = _prAddFeeRate3;
                Log.Debug("Get prop [prAddFeeRate3], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate3], value={value}", value);
                _prAddFeeRate3 = value;
            }
        }

        private int _prAddFeeRate4 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate4
        /// </summary>
        public int prAddFeeRate4
        {
            get
            {
                int value = _prAddFeeRate4;
                Log.Debug("Get prop [prAddFeeRate4], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate4], value={value}", value);
                _prAddFeeRate4 = value;
            }
        }

        private int _prAddFeeRate5 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate5
        /// </summary>
        public int prAddFeeRate5
        {
            get
            {
                int value = _prAddFeeRate5;
                Log.Debug("Get prop [prAddFeeRate5], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate5], value={value}", value);
                _prAddFeeRate5 = value;
            }
        }

        private int _prAddFeeRate6 = 0;

        /// <summary>
        /// Установка и чтение ставки сбора prAddFeeRate6
        /// </summary>
        public int prAddFeeRate6
        {
            get
            {
                int value = _prAddFeeRate6;
                Log.Debug("Get prop [prAddFeeRate6], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prAddFeeRate6], value={value}", value);
                _prAddFeeRate6 = value;
            }
        }

        private bool _prTaxOnAddFee1 = false;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee1
        /// </summary>
        public bool prTaxOnAddFee1
        {
            get
            {
                bool value = _prTaxOnAddFee1;
                Log.Debug("Get prop [prTaxOnAddFee1], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee1], value={value}", value);
                _prTaxOnAddFee1 = value;
            }
        }

        private int _prTaxOnAddFee2 = 0;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee2
        /// </summary>
        public int prTaxOnAddFee2
        {
            get
            {
                int value = _prTaxOnAddFee2;
                Log.Debug("Get prop [prTaxOnAddFee2], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee2], value={value}", value);
                _prTaxOnAddFee2 = value;
            }
        }

        private int _prTaxOnAddFee3 = 0;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee3
        /// </summary>
        public int prTaxOnAddFee3
        {
            get
            {
                int value = _prTaxOnAddFee3;
                Log.Debug("Get prop [prTaxOnAddFee3], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee3], value={value}", value);
                _prTaxOnAddFee3 = value;
            }
        }

        private int _prTaxOnAddFee4 = 0;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee4
        /// </summary>
        public int prTaxOnAddFee4
        {
            get
            {
                int value = _prTaxOnAddFee4;
                Log.Debug("Get prop [prTaxOnAddFee4], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee4], value={value}", value);
                _prTaxOnAddFee4 = value;
            }
        }

        private int _prTaxOnAddFee5 = 0;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee5
        /// </summary>
        public int prTaxOnAddFee5
        {
            get
            {
                int value = _prTaxOnAddFee5;
                Log.Debug("Get prop [prTaxOnAddFee5], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee5], value={value}", value);
                _prTaxOnAddFee5 = value;
            }
        }

        private int _prTaxOnAddFee6 = 0;

        /// <summary>
        /// Установка и чтение налога на сбор prTaxOnAddFee6
        /// </summary>
        public int prTaxOnAddFee6
        {
            get
            {
                int value = _prTaxOnAddFee6;
                Log.Debug("Get prop [prTaxOnAddFee6], value={value}", value);
                return value;
            }
            set
            {
                Log.Debug("Set prop [prTaxOnAddFee6], value={value}", value);
                _prTaxOnAddFee6 = value;
            }
        }

        /// <summary>
        /// Стоимость активного чека с учетом скидок и надбавок в копейках
        /// </summary>
        public long prSumTotal => this.prItemCost - this.prSumDiscount + this.prSumMarkup;

        /// <summary>
        /// Стоимость активного чека по позициям в копейках строкой
        /// </summary>
        public string prItemCostStr => this.prItemCost.ToString();

        /// <summary>
        /// Сумма скидок активного чека в копейках
        /// </summary>
        public long prSumDiscount
        {
            get
            {
                var value = ReceiptAdjustments(DiscountType.DISCOUNT);
                Log.Debug($"Get prop [prSumDiscount], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма скидок активного чека строкой
        /// </summary>
        public string prSumDiscountStr => this.prSumDiscount.ToString();

        /// <summary>
        /// Сумма надбавок активного чека в копейках
        /// </summary>
        public long prSumMarkup
        {
            get
            {
                var value = ReceiptAdjustments(DiscountType.EXTRA_CHARGE);
                Log.Debug($"Get prop [prSumMarkup], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма надбавок активного чека строкой
        /// </summary>
        public string prSumMarkupStr => this.prSumMarkup.ToString();

        /// <summary>
        /// Стоимость активного чека с учетом скидок и надбавок строкой
        /// </summary>
        public string prSumTotalStr => this.prSumTotal.ToString();

        /// <summary>
        /// Остаток к оплате активного чека в копейках
        /// </summary>
        public long prSumBalance
        {
            get
            {
                var value = this.prSumTotal - (long)(paymentInfoEx?.Payments.Sum(p => p.Value) ?? 0);
                Log.Debug($"Get prop [prSumBalance], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Остаток к оплате активного чека строкой
        /// </summary>
        public string prSumBalanceStr => this.prSumBalance.ToString();

        /// <summary>
        /// Количество позиций в активном чеке
        /// </summary>
        public byte prCurReceiptItemCount
        {
            get
            {
                var value = (byte)(openReceipt?.Goods.Count ?? 0);
                Log.Debug($"Get prop [prCurReceiptItemCount], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Количество позиций в активном чеке
        /// </summary>
        public byte prItemsCount
        {
            get
            {
                var value = (byte)(openReceipt?.Goods.Count ?? 0);
                Log.Debug($"Get prop [prItemsCount], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Количество позиций в активном чеке строкой
        /// </summary>
        public string prItemsCountStr => this.prItemsCount.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 1 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm1Sum => CurReceiptPayFormSum(1);

        /// <summary>
        /// Сумма оплат по форме оплаты 2 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm2Sum => CurReceiptPayFormSum(2);

        /// <summary>
        /// Сумма оплат по форме оплаты 3 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm3Sum => CurReceiptPayFormSum(3);

        /// <summary>
        /// Сумма оплат по форме оплаты 4 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm4Sum => CurReceiptPayFormSum(4);

        /// <summary>
        /// Сумма оплат по форме оплаты 5 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm5Sum => CurReceiptPayFormSum(5);

        /// <summary>
        /// Сумма оплат по форме оплаты 6 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm6Sum => CurReceiptPayFormSum(6);

        /// <summary>
        /// Сумма оплат по форме оплаты 7 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm7Sum => CurReceiptPayFormSum(7);

        /// <summary>
        /// Сумма оплат по форме оплаты 8 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm8Sum => CurReceiptPayFormSum(8);

        /// <summary>
        /// Сумма оплат по форме оплаты 9 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm9Sum => CurReceiptPayFormSum(9);

        /// <summary>
        /// Сумма оплат по форме оплаты 10 в активном чеке
        /// </summary>
        public ulong prCurReceiptPayForm10Sum => CurReceiptPayFormSum(10);

        /// <summary>
        /// Сумма оплат по форме оплаты 1 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm1SumStr => this.prCurReceiptPayForm1Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 2 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm2SumStr => this.prCurReceiptPayForm2Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 3 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm3SumStr => this.prCurReceiptPayForm3Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 4 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm4SumStr => this.prCurReceiptPayForm4Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 5 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm5SumStr => this.prCurReceiptPayForm5Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 6 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm6SumStr => this.prCurReceiptPayForm6Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 7 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm7SumStr => this.prCurReceiptPayForm7Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 8 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm8SumStr => this.prCurReceiptPayForm8Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 9 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm9SumStr => this.prCurReceiptPayForm9Sum.ToString();

        /// <summary>
        /// Сумма оплат по форме оплаты 10 в активном чеке строкой
        /// </summary>
        public string prCurReceiptPayForm10SumStr => this.prCurReceiptPayForm10Sum.ToString();

        /// <summary>
        /// Наименование формы оплаты 1
        /// </summary>
        public string prNamePaymentForm1 => GetPaymentName(0);

        /// <summary>
        /// Наименование формы оплаты 2
        /// </summary>
        public string prNamePaymentForm2 => GetPaymentName(1);

        /// <summary>
        /// Наименование формы оплаты 3
        /// </summary>
        public string prNamePaymentForm3 => GetPaymentName(2);

        /// <summary>
        /// Наименование формы оплаты 4
        /// </summary>
        public string prNamePaymentForm4 => GetPaymentName(3);

        /// <summary>
        /// Наименование формы оплаты 5
        /// </summary>
        public string prNamePaymentForm5 => GetPaymentName(4);

        /// <summary>
        /// Наименование формы оплаты 6
        /// </summary>
        public string prNamePaymentForm6 => GetPaymentName(5);

        /// <summary>
        /// Наименование формы оплаты 7
        /// </summary>
        public string prNamePaymentForm7 => GetPaymentName(6);

        /// <summary>
        /// Наименование формы оплаты 8
        /// </summary>
        public string prNamePaymentForm8 => GetPaymentName(7);

        /// <summary>
        /// Наименование формы оплаты 9
        /// </summary>
        public string prNamePaymentForm9 => GetPaymentName(8);

        /// <summary>
        /// Наименование формы оплаты 10
        /// </summary>
        public string prNamePaymentForm10 => GetPaymentName(9);

        /// <summary>
        /// Налоговый номер организации
        /// </summary>
        public string prTaxNumber
        {
            get
            {
                var value = this.kasaInfo.Organization?.Tax_number;
                Log.Debug($"Get prop [prTaxNumber], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Строка заголовка 1: наименование организации
        /// </summary>
        public string prHeadLine1
        {
            get
            {
                var value = this.kasaInfo.Organization?.Title;
                Log.Debug($"Get prop [prHeadLine1], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Строка заголовка 2: наименование кассы
        /// </summary>
        public string prHeadLine2
        {
            get
            {
                var value = this.kasaInfo.Cash_register?.Title;
                Log.Debug($"Get prop [prHeadLine2], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Строка заголовка 3: адрес организации
        /// </summary>
        public string prHeadLine3
        {
            get
            {
                var value = this.kasaInfo.Organization?.Address;
                Log.Debug($"Get prop [prHeadLine3], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Дата фискализации (агент ее не сообщает)
        /// </summary>
        public DateTime prDateFiscalization
        {
            get
            {
                var value = DateTime.MinValue;
                Log.Debug($"Get prop [prDateFiscalization], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Дата фискализации строкой
        /// </summary>
        public string prDateFiscalizationStr
        {
            get
            {
                var value = string.Empty;
                Log.Debug($"Get prop [prDateFiscalizationStr], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Время фискализации (агент его не сообщает)
        /// </summary>
        public DateTime prTimeFiscalization
        {
            get
            {
                var value = DateTime.MinValue;
                Log.Debug($"Get prop [prTimeFiscalization], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Время фискализации строкой
        /// </summary>
        public string prTimeFiscalizationStr
        {
            get
            {
                var value = string.Empty;
                Log.Debug($"Get prop [prTimeFiscalizationStr], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Версия драйвера
        /// </summary>
        public string prHardwareVersion
        {
            get
            {
                var value = this.Version;
                Log.Debug($"Get prop [prHardwareVersion], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Номер последнего чека
        /// </summary>
        public ulong prKSEFPacket
        {
            get
            {
                var value = (ulong)(kasaInfo.Documents_state?.Last_receipt_code ?? 0);
                Log.Debug($"Get prop [prKSEFPacket], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Номер последнего чека строкой
        /// </summary>
        public string prKSEFPacketStr => this.prKSEFPacket.ToString();

        /// <summary>
        /// Номер последнего отчета с гашением строкой
        /// </summary>
        public string prCurrentZReportStr => this.prCurrentZReport.ToString();

        /// <summary>
        /// Текущее время
        /// </summary>
        public DateTime prCurrentTime { get => DateTime.Now; }

        /// <summary>
        /// Сумма продаж за день по налогу А
        /// </summary>
        public ulong prDaySaleSumOnTax1 => DayTaxTurnover("А", false);

        /// <summary>
        /// Сумма продаж за день по налогу Б
        /// </summary>
        public ulong prDaySaleSumOnTax2 => DayTaxTurnover("Б", false);

        /// <summary>
        /// Сумма продаж за день по налогу В
        /// </summary>
        public ulong prDaySaleSumOnTax3 => DayTaxTurnover("В", false);

        /// <summary>
        /// Сумма продаж за день по налогу Г
        /// </summary>
        public ulong prDaySaleSumOnTax4 => DayTaxTurnover("Г", false);

        /// <summary>
        /// Сумма продаж за день по налогу Д
        /// </summary>
        public ulong prDaySaleSumOnTax5 => DayTaxTurnover("Д", false);

        /// <summary>
        /// Сумма продаж за день по налогу Е
        /// </summary>
        public ulong prDaySaleSumOnTax6 => DayTaxTurnover("Е", false);

        /// <summary>
        /// Сумма продаж за день по налогу А строкой
        /// </summary>
        public string prDaySaleSumOnTax1Str => this.prDaySaleSumOnTax1.ToString();

        /// <summary>
        /// Сумма продаж за день по налогу Б строкой
        /// </summary>
        public string prDaySaleSumOnTax2Str => this.prDaySaleSumOnTax2.ToString();

        /// <summary>
        /// Сумма продаж за день по налогу В строкой
        /// </summary>
        public string prDaySaleSumOnTax3Str => this.prDaySaleSumOnTax3.ToString();

        /// <summary>
        /// Сумма продаж за день по налогу Г строкой
        /// </summary>
        public string prDaySaleSumOnTax4Str => this.prDaySaleSumOnTax4.ToString();

        /// <summary>
        /// Сумма продаж за день по налогу Д строкой
        /// </summary>
        public string prDaySaleSumOnTax5Str => this.prDaySaleSumOnTax5.ToString();

        /// <summary>
        /// Сумма продаж за день по налогу Е строкой
        /// </summary>
        public string prDaySaleSumOnTax6Str => this.prDaySaleSumOnTax6.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу А
        /// </summary>
        public ulong prDayRefundSumOnTax1 => DayTaxTurnover("А", true);

        /// <summary>
        /// Сумма возвратов за день по налогу Б
        /// </summary>
        public ulong prDayRefundSumOnTax2 => DayTaxTurnover("Б", true);

        /// <summary>
        /// Сумма возвратов за день по налогу В
        /// </summary>
        public ulong prDayRefundSumOnTax3 => DayTaxTurnover("В", true);

        /// <summary>
        /// Сумма возвратов за день по налогу Г
        /// </summary>
        public ulong prDayRefundSumOnTax4 => DayTaxTurnover("Г", true);

        /// <summary>
        /// Сумма возвратов за день по налогу Д
        /// </summary>
        public ulong prDayRefundSumOnTax5 => DayTaxTurnover("Д", true);

        /// <summary>
        /// Сумма возвратов за день по налогу Е
        /// </summary>
        public ulong prDayRefundSumOnTax6 => DayTaxTurnover("Е", true);

        /// <summary>
        /// Сумма возвратов за день по налогу А строкой
        /// </summary>
        public string prDayRefundSumOnTax1Str => this.prDayRefundSumOnTax1.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу Б строкой
        /// </summary>
        public string prDayRefundSumOnTax2Str => this.prDayRefundSumOnTax2.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу В строкой
        /// </summary>
        public string prDayRefundSumOnTax3Str => this.prDayRefundSumOnTax3.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу Г строкой
        /// </summary>
        public string prDayRefundSumOnTax4Str => this.prDayRefundSumOnTax4.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу Д строкой
        /// </summary>
        public string prDayRefundSumOnTax5Str => this.prDayRefundSumOnTax5.ToString();

        /// <summary>
        /// Сумма возвратов за день по налогу Е строкой
        /// </summary>
        public string prDayRefundSumOnTax6Str => this.prDayRefundSumOnTax6.ToString();

        /// <summary>
        /// Дата окончания дня (последнего отчета с гашением)
        /// </summary>
        public DateTime prDayEndDate
        {
            get
            {
                var value = this.prLastZReportDate ?? DateTime.MinValue;
                Log.Debug($"Get prop [prDayEndDate], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Дата окончания дня строкой
        /// </summary>
        public string prDayEndDateStr => this.prDayEndDate.ToString("dd.MM.yyyy");

        /// <summary>
        /// Время окончания дня (последнего отчета с гашением)
        /// </summary>
        public DateTime prDayEndTime
        {
            get
            {
                var value = this.prLastZReportDate ?? DateTime.MinValue;
                Log.Debug($"Get prop [prDayEndTime], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Время окончания дня строкой
        /// </summary>
        public string prDayEndTimeStr => this.prDayEndTime.ToString("HH:mm:ss");

        /// <summary>
        /// Результат последней команды
        /// </summary>
        public byte prGetResultByte => this.prGetStatusByte;

        /// <summary>
        /// Резервный байт статуса
        /// </summary>
        public byte prGetReserveByte
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prGetReserveByte], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма наценок за день на продажи
        /// </summary>
        public ulong prDayMarkupSumOnSales
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prDayMarkupSumOnSales], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма наценок за день на продажи строкой
        /// </summary>
        public string prDayMarkupSumOnSalesStr => this.prDayMarkupSumOnSales.ToString();

        /// <summary>
        /// Количество отмен в чеках продажи за день
        /// </summary>
        public byte prDaySaleCancelingsCount
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prDaySaleCancelingsCount], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Количество отмен в чеках продажи за день строкой
        /// </summary>
        public string prDaySaleCancelingsCountStr => this.prDaySaleCancelingsCount.ToString();

        /// <summary>
        /// Сумма отмен в чеках продажи за день
        /// </summary>
        public ulong prDaySaleCancelingsSum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prDaySaleCancelingsSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма отмен в чеках продажи за день строкой
        /// </summary>
        public string prDaySaleCancelingsSumStr => this.prDaySaleCancelingsSum.ToString();

        /// <summary>
        /// Количество отмен в чеках возврата за день
        /// </summary>
        public byte prDayRefundCancelingsCount
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prDayRefundCancelingsCount], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Количество отмен в чеках возврата за день строкой
        /// </summary>
        public string prDayRefundCancelingsCountStr => this.prDayRefundCancelingsCount.ToString();

        /// <summary>
        /// Сумма отмен в чеках возврата за день
        /// </summary>
        public ulong prDayRefundCancelingsSum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prDayRefundCancelingsSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма отмен в чеках возврата за день строкой
        /// </summary>
        public string prDayRefundCancelingsSumStr => this.prDayRefundCancelingsSum.ToString();

        /// <summary>
        /// Сумма аннулированных чеков продажи
        /// </summary>
        public ulong prDayAnnuledSaleReceiptsSum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prDayAnnuledSaleReceiptsSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма аннулированных чеков продажи строкой
        /// </summary>
        public string prDayAnnuledSaleReceiptsSumStr => this.prDayAnnuledSaleReceiptsSum.ToString();

        /// <summary>
        /// Сумма аннулированных чеков возврата
        /// </summary>
        public ulong prDayAnnuledRefundReceiptsSum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prDayAnnuledRefundReceiptsSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма аннулированных чеков возврата строкой
        /// </summary>
        public string prDayAnnuledRefundReceiptsSumStr => this.prDayAnnuledRefundReceiptsSum.ToString();

        /// <summary>
        /// Сумма налога А в активном чеке
        /// </summary>
        public ulong prCurReceiptTax1Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax1Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога А в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax1SumStr => this.prCurReceiptTax1Sum.ToString();

        /// <summary>
        /// Сумма налога Б в активном чеке
        /// </summary>
        public ulong prCurReceiptTax2Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax2Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога Б в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax2SumStr => this.prCurReceiptTax2Sum.ToString();

        /// <summary>
        /// Сумма налога В в активном чеке
        /// </summary>
        public ulong prCurReceiptTax3Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax3Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога В в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax3SumStr => this.prCurReceiptTax3Sum.ToString();

        /// <summary>
        /// Сумма налога Г в активном чеке
        /// </summary>
        public ulong prCurReceiptTax4Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax4Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога Г в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax4SumStr => this.prCurReceiptTax4Sum.ToString();

        /// <summary>
        /// Сумма налога Д в активном чеке
        /// </summary>
        public ulong prCurReceiptTax5Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax5Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога Д в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax5SumStr => this.prCurReceiptTax5Sum.ToString();

        /// <summary>
        /// Сумма налога Е в активном чеке
        /// </summary>
        public ulong prCurReceiptTax6Sum
        {
            get
            {
                var value = 0UL;
                Log.Debug($"Get prop [prCurReceiptTax6Sum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма налога Е в активном чеке строкой
        /// </summary>
        public string prCurReceiptTax6SumStr => this.prCurReceiptTax6Sum.ToString();

        /// <summary>
        /// Наименование товара из памяти ФРРО
        /// </summary>
        public string prItemName
        {
            get
            {
                var value = string.Empty;
                Log.Debug($"Get prop [prItemName], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Цена товара из памяти ФРРО
        /// </summary>
        public int prItemPrice
        {
            get
            {
                var value = 0;
                Log.Debug($"Get prop [prItemPrice], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Количество продаж товара из памяти ФРРО
        /// </summary>
        public int prItemSaleQuantity
        {
            get
            {
                var value = 0;
                Log.Debug($"Get prop [prItemSaleQuantity], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Точность количества продаж товара из памяти ФРРО
        /// </summary>
        public uint prItemSaleQtyPrecision
        {
            get
            {
                var value = 0U;
                Log.Debug($"Get prop [prItemSaleQtyPrecision], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Налог товара из памяти ФРРО
        /// </summary>
        public byte prItemTax
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prItemTax], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж товара из памяти ФРРО
        /// </summary>
        public long prItemSaleSum
        {
            get
            {
                var value = 0L;
                Log.Debug($"Get prop [prItemSaleSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма продаж товара из памяти ФРРО строкой
        /// </summary>
        public string prItemSaleSumStr => this.prItemSaleSum.ToString();

        /// <summary>
        /// Количество возвратов товара из памяти ФРРО
        /// </summary>
        public int prItemRefundQuantity
        {
            get
            {
                var value = 0;
                Log.Debug($"Get prop [prItemRefundQuantity], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Точность количества возвратов товара из памяти ФРРО
        /// </summary>
        public uint prItemRefundQtyPrecision
        {
            get
            {
                var value = 0U;
                Log.Debug($"Get prop [prItemRefundQtyPrecision], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов товара из памяти ФРРО
        /// </summary>
        public long prItemRefundSum
        {
            get
            {
                var value = 0L;
                Log.Debug($"Get prop [prItemRefundSum], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Сумма возвратов товара из памяти ФРРО строкой
        /// </summary>
        public string prItemRefundSumStr => this.prItemRefundSum.ToString();

        /// <summary>
        /// Ошибка модема
        /// </summary>
        public byte prModemError
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prModemError], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Пароль пользователя
        /// </summary>
        public byte prUserPassword
        {
            get
            {
                var value = (byte)0;
                Log.Debug($"Get prop [prUserPassword], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Пароль пользователя строкой
        /// </summary>
        public string prUserPasswordStr => this.prUserPassword.ToString();

        /// <summary>
        /// Дата записи ставок налогов
        /// </summary>
        public DateTime prTaxRatesDate
        {
            get
            {
                var value = DateTime.MinValue;
                Log.Debug($"Get prop [prTaxRatesDate], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Дата записи ставок налогов строкой
        /// </summary>
        public string prTaxRatesDateStr
        {
            get
            {
                var value = string.Empty;
                Log.Debug($"Get prop [prTaxRatesDateStr], value=[{value}]");
                return value;
            }
        }

        /// <summary>
        /// Признак окончания чековой ленты
        /// </summary>
        /// <returns>Результат выполнения метода</returns>
        public int prTapeEnded([Out] bool Value)
        {
            Log.Debug("Calling method [prTapeEnded]");
            return (int)POS_DFS2.CSErrors.SUCCESS;
        }

        /// <summary>
        /// Сумма скидок (DISCOUNT) или надбавок (EXTRA_CHARGE) активного чека в копейках
        /// </summary>
        /// <returns>Сумма в копейках</returns>
        private long ReceiptAdjustments(DiscountType type)
        {
            if (openReceipt == null || !UpdateReceipt())
                return 0;

            double subtotal = 0, sum = 0;
            foreach (var good in openReceipt.Goods)
            {
                var cost = Math.Round(good.Price * good.Quantity);
                var discount = Math.Round(good.Discount) + Adjustments(good.Discounts, DiscountType.DISCOUNT, cost);
                var markup = Adjustments(good.Discounts, DiscountType.EXTRA_CHARGE, cost);
                subtotal += cost - discount + markup;
                sum += type == DiscountType.DISCOUNT ? discount : markup;
            }
            return (long)(sum + Adjustments(openReceipt.Discounts, type, subtotal));
        }

        /// <summary>
        /// Сумма скидок или надбавок одного типа от базовой суммы
        /// </summary>
        /// <returns>Сумма в копейках</returns>
        private static double Adjustments(IEnumerable<DiscountPayload> list, DiscountType type, double baseSum)
        {
            return list.Where(d => d.Type == type).Sum(d => d.Mode == DiscountMode.PERCENT ? Math.Round(baseSum * d.Value / 100) : Math.Round(d.Value));
        }

        /// <summary>
        /// Сумма оплат активного чека по форме оплаты
        /// </summary>
        /// <returns>Сумма в копейках</returns>
        private ulong CurReceiptPayFormSum(uint payForm)
        {
            var label = GetPaymentName(payForm - 1);
            var value = (ulong)(paymentInfoEx?.Payments.Where(p => p.Label == label).Sum(p => p.Value) ?? 0);
            Log.Debug($"Get prop [prCurReceiptPayForm{payForm}Sum], value=[{value}]");
            return value;
        }

        /// <summary>
        /// Оборот за день по налогу
        /// </summary>
        /// <returns>Сумма в копейках</returns>
        private ulong DayTaxTurnover(string symbol, bool isRefund)
        {
            var tax = currentShift.Taxes.Where(t => t.Symbol == symbol).FirstOrDefault();
            var value = (ulong)((isRefund ? tax?.Returns_turnover : tax?.Sales_turnover) ?? 0);
            Log.Debug($"Get prop [prDay{(isRefund ? "Refund" : "Sale")}SumOnTax {symbol}], value=[{value}]");
            return value;
        }
        #endregion
    }
}
