/*
 * Declares the managed view of an external COM component: one interface whose methods send
 * commands (open a port, add sale and refund lines, take payments, print reports) and whose
 * properties read flags, totals and settings held inside the COM object. No state lives on the
 * managed side; every value comes from or goes to the component, which keeps it between calls.
 * Callers get an instance by casting a COM object that implements the GUID below to this
 * interface. Calls then go through the interface's vtable in declaration order, while the DispId
 * numbers identify the same members for late-bound IDispatch callers.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Lorvonia.Common
{
    /// <summary>
    /// ComImport tells the runtime that the implementation lives in COM, so casting a
    /// runtime-callable wrapper to this type runs QueryInterface for the GUID and throws
    /// InvalidCastException if the object lacks it. With no InterfaceType attribute the interface
    /// defaults to dual, so early-bound calls use vtable slots in the order members are declared
    /// here. Inserting, removing or reordering a member shifts every later slot and sends calls to
    /// the wrong native method, so new members belong at the end. The interface has no access
    /// modifier, so it is internal to this assembly.
    /// </summary>
    [ComImport()]
    [Guid("B0771994-7810-46FD-A3A0-CC2B4C4B4191")]
    interface ICSFPDriver
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from any member becomes a COMException; the
        /// declared int or bool is the native retval. This member takes the first slot after the
        /// IDispatch methods, although its DispId, 433, is higher than most that follow.
        /// </summary>
        [DispId(433)]
        int FPInitialize();
        /// <summary>
        /// The port is passed as a byte number and both timeouts as bytes, so each is limited to
        /// 0–255; a constant outside that range will not compile without a cast. The string
        /// overload below passes the port name as a BSTR instead.
        /// </summary>
        [DispId(201)]
        bool FPOpen([In] byte COMport, [In] UInt32 BaudRate, [In] byte ReadTimeout, [In] byte WriteTimeout);
        /// <summary>
        /// This string-port overload returns int where the numeric overload returns bool. Callers
        /// cannot treat the two results alike.
        /// </summary>
        [DispId(202)]
        int FPOpenStr([In][MarshalAs(UnmanagedType.BStr)] string COMport, [In] UInt32 BaudRate, [In] byte ReadTimeout, [In] byte WriteTimeout, [Out] bool Result);
        [DispId(203)]
        bool FPClose();
        /// <summary>
        /// User ID and both passwords are single bytes. A password above 255 cannot be expressed
        /// through this signature.
        /// </summary>
        [DispId(204)]
        int FPSetPassword([In] byte UserID, [In] byte OldPassword, [In] byte NewPassword, [Out] bool Result);
        [DispId(205)]
        bool FPRegisterCashier([In] byte CashierID, [In][MarshalAs(UnmanagedType.BStr)] string Name, [In] byte Password);
        /// <summary>
        /// Quantity arrives as an Int32 together with a separate QtyPrecision byte, and the item
        /// code as an Int64. The Str variant below takes a double quantity and a string code. Each
        /// has its own DispId and slot, so both must stay declared.
        /// </summary>
        [DispId(206)]
        int FPRefundItem([In] Int32 Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result);
        [DispId(207)]
        bool FPRefundItemStr([In] double Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr);
        /// <summary>
        /// The parameter list matches the refund call above field for field. Swapping two adjacent
        /// parameters of the same type, such as PrintEAN13 and PrintSingleQty, still compiles but
        /// passes the wrong flags to the component.
        /// </summary>
        [DispId(208)]
        int FPSaleItem([In] Int32 Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result);
        [DispId(209)]
        bool FPSaleItemStr([In] double Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr);
        /// <summary>
        /// The second argument is a flag passed alongside the comment text; the same method serves
        /// both receipt kinds through this boolean.
        /// </summary>
        [DispId(210)]
        bool FPCommentLine([In][MarshalAs(UnmanagedType.BStr)] string CommentLine, [In] bool OpenRefundReceipt);
        [DispId(211)]
        bool FPPrintZeroReceipt();
        [DispId(212)]
        int FPLineFeed([Out] bool Result);
        [DispId(213)]
        bool FPAnnulReceipt();
        /// <summary>
        /// CashSum is UInt32, so a negative amount cannot be passed and the upper bound is
        /// 4,294,967,295.
        /// </summary>
        [DispId(214)]
        bool FPCashIn([In] UInt32 CashSum);
        [DispId(215)]
        bool FPCashOut([In] UInt32 CashSum);
        /// <summary>
        /// A null AuthCode is marshaled as a null BSTR rather than an empty string. Whether the
        /// component accepts null is decided on its side.
        /// </summary>
        [DispId(216)]
        bool FPPayment([In] byte PaymentForm, [In] UInt32 PaymentSum, [In] bool AutoCloseReceipt, [In] bool AsFiscalReceipt, [In][MarshalAs(UnmanagedType.BStr)] string AuthCode);
        /// <summary>
        /// The Description attribute from System.ComponentModel is metadata for reflection and
        /// designers only. It does not change marshaling or dispatch, and it is the only reason
        /// that namespace is imported.
        /// </summary>
        [DispId(217)]
        [Description("Set advertizing header line")]
        int FPSetAdvHeaderLine([In] byte LineID, [In][MarshalAs(UnmanagedType.BStr)] string TextLine, [In] bool isDoubleWidth, [In] bool isDoubleHeight, [Out] bool Result);
        [DispId(218)]
        int FPSetAdvTrailerLine([In] byte LineID, [In][MarshalAs(UnmanagedType.BStr)] string TextLine, [In] bool isDoubleWidth, [In] bool isDoubleHeight, [Out] bool Result);
        [DispId(219)]
        bool FPSetLineCustomerDisplay([In] byte LineID, [In][MarshalAs(UnmanagedType.BStr)] string TextLine);
        /// <summary>
        /// Date and time can be set either from strings here or from DateTime values at DispIds 442
        /// and 443. A DateTime crosses COM as an OLE Automation DATE, a double.
        /// </summary>
        [DispId(220)]
        int FPSetCurrentDateStr([In][MarshalAs(UnmanagedType.BStr)] string CurrentDateStr, [Out] bool Result);
        [DispId(221)]
        bool FPGetCurrentDate();
        [DispId(222)]
        int FPSetCurrentTimeStr([In][MarshalAs(UnmanagedType.BStr)] string CurrentTimeStr, [Out] bool Result);
        [DispId(223)]
        int FPGetCurrentTime([Out] bool Result);
        /// <summary>
        /// Duration is Int64 even though the other numeric inputs in this group are 32-bit or
        /// smaller.
        /// </summary>
        [DispId(224)]
        bool FPOpenCashDrawer([In] Int64 Duration);
        [DispId(225)]
        int FPPrintHardwareVersion([Out] bool Result);
        [DispId(226)]
        bool FPPrintLastKsefPacket();
        /// <summary>
        /// PacketID is UInt32, while prKSEFPacket and FPPrintKsefRange use UInt64. Passing a value
        /// read from prKSEFPacket here needs an explicit cast, which drops the high 32 bits of any
        /// value above uint.MaxValue.
        /// </summary>
        [DispId(227)]
        int FPPrintKsefPacket([In] UInt32 PacketID, [Out] bool Result);
        /// <summary>
        /// The two flags choose how Value is applied; Value is unsigned, so the direction of the
        /// adjustment comes from calling FPMakeDiscount or FPMakeMarkup, not from its sign.
        /// </summary>
        [DispId(228)]
        bool FPMakeDiscount([In] bool isPercentType, [In] bool isForItem, [In] UInt32 Value, [In][MarshalAs(UnmanagedType.BStr)] string TextLine);
        [DispId(229)]
        bool FPMakeMarkup([In] bool isPercentType, [In] bool isForItem, [In] UInt32 Value, [In][MarshalAs(UnmanagedType.BStr)] string TextLine);
        [DispId(230)]
        int FPOnlineModeSwitch([Out] bool Result);
        [DispId(231)]
        int FPCustomerDisplayModeSwitch([Out] bool Result);
        [DispId(232)]
        int FPChangeBaudRate([In] byte BaudRateIndex, [Out] bool Result);
        [DispId(233)]
        int FPPrintServiceReportByLine([In][MarshalAs(UnmanagedType.BStr)] string TextLine, [Out] bool Result);
        [DispId(234)]
        int FPPrintServiceReportMultiLine([In][MarshalAs(UnmanagedType.BStr)] string MultiLineText, [Out] bool Result);
        [DispId(235)]
        bool FPCloseServiceReport();
        /// <summary>
        /// The enable and disable calls take the same password byte but return different types:
        /// bool here, int with a Result argument for the disable call.
        /// </summary>
        [DispId(236)]
        bool FPEnableLogo([In] byte ProgPassword);
        [DispId(237)]
        int FPDisableLogo([In] byte ProgPassword, [Out] bool Result);
        [DispId(238)]
        int FPSetTaxRates([In] byte ProgPassword, [Out] bool Result);
        /// <summary>
        /// The item is identified by an Int64 code here; the Str variant below carries the code as
        /// a BSTR and otherwise keeps the same parameter order.
        /// </summary>
        [DispId(239)]
        int FPProgItem([In] byte ProgPassword, [In] byte QtyPrecision, [In] bool isRefundItem, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In] Int64 ItemCode, [Out] bool Result);
        [DispId(240)]
        int FPProgItemStr([In] byte ProgPassword, [In] byte QtyPrecision, [In] bool isRefundItem, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [Out] bool Result);
        [DispId(241)]
        bool FPMakeXReport([In] byte ReportPassword);
        [DispId(242)]
        bool FPMakeZReport([In] byte ReportPassword);
        /// <summary>
        /// The item-code range is passed as two Int64 values; the Str variant takes the same range
        /// as strings.
        /// </summary>
        [DispId(243)]
        int FPMakeReportOnItems([In] byte ReportPassword, [In] Int64 FirstItemCode, [In] Int64 LastItemCode, [Out] bool Result);
        [DispId(244)]
        int FPMakeReportOnItemsStr([In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstItemCodeStr, [In][MarshalAs(UnmanagedType.BStr)] string LastItemCodeStr, [Out] bool Result);
        /// <summary>
        /// Both bounds are DateTime and are converted to OLE DATE values. A DateTime.MinValue
        /// converts to a DATE outside the range that format can represent.
        /// </summary>
        [DispId(245)]
        int FPMakePeriodicReportOnDate([In] byte ReportPassword, [In] System.DateTime FirstDate, [In] System.DateTime LastDate, [Out] bool Result);
        [DispId(246)]
        int FPMakePeriodicReportOnDateStr([In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstDateStr, [In][MarshalAs(UnmanagedType.BStr)] string LastDateStr, [Out] bool Result);
        [DispId(247)]
        bool FPMakePeriodicShortReportOnDate([In] byte ReportPassword, [In] System.DateTime FirstDate, [In] System.DateTime LastDate);
        [DispId(248)]
        bool FPMakePeriodicShortReportOnDateStr([In] byte ReportPassword, [In][MarshalAs(UnmanagedType.BStr)] string FirstDateStr, [In][MarshalAs(UnmanagedType.BStr)] string LastDateStr);
        /// <summary>
        /// Unlike the date variants, the range is given as two bytes, so only numbers 0–255 can be
        /// requested.
        /// </summary>
        [DispId(249)]
        int FPMakePeriodicReportOnNumber([In] byte ReportPassword, [In] byte FirstNumber, [In] byte LastNumber, [Out] bool Result);
        [DispId(250)]
        int FPCutterModeSwitch([Out] bool Result);
        /// <summary>
        /// The barcode text is sent as a BSTR; the item variant below returns int with a Result
        /// argument instead of bool.
        /// </summary>
        [DispId(251)]
        bool FPPrintBarcodeOnReceipt([In][MarshalAs(UnmanagedType.BStr)] string SerialCode128B);
        [DispId(252)]
        int FPPrintBarcodeOnItem([In][MarshalAs(UnmanagedType.BStr)] string SerialEAN13, [Out] bool Result);
        /// <summary>
        /// From here the DispIds jump from 252 to 435 and beyond. Only declaration order decides
        /// the vtable slot, so the gap has no effect on early-bound calls.
        /// </summary>
        [DispId(435)]
        int FPGetPaymentFormNames([Out] bool Result);
        [DispId(440)]
        bool FPGetCurrentStatus();
        [DispId(442)]
        int FPSetCurrentDate([In] DateTime CurrentDate, [Out] bool Result);
        [DispId(443)]
        int FPSetCurrentTime([In] DateTime CurrentTime, [Out] bool Result);
        [DispId(444)]
        bool FPGetCashDrawerSum();
        [DispId(445)]
        bool FPGetDayReportProperties();
        [DispId(446)]
        bool FPGetTaxRates();
        [DispId(447)]
        int FPGetItemData([In] Int64 ItemCode, [Out] bool Result);
        [DispId(448)]
        int FPGetItemDataStr([In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [Out] bool Result);
        [DispId(449)]
        bool FPGetDayReportData();
        [DispId(450)]
        int FPGetCurrentReceiptData([Out] bool Result);
        [DispId(452)]
        int FPGetDayCorrectionsData([Out] bool Result);
        [DispId(453)]
        int FPGetDaySumOfAddTaxes([Out] bool Result);
        [DispId(454)]
        int FPPrintKsefRange([In] UInt64 FirstPacketID, [In] UInt64 LastPacketID, [Out] bool Result);
        [DispId(455)]
        int FPPaymentByCard([In] byte PaymentForm, [In] UInt32 PaymentSum, [In] bool AutoCloseReceipt, [In] bool AsFiscalReceipt, [In][MarshalAs(UnmanagedType.BStr)] string CardInfo, [In][MarshalAs(UnmanagedType.BStr)] string AuthCode, [Out] bool Result);
        [DispId(456)]
        int FPPrintModemStatus([Out] bool Result);
        /// <summary>
        /// The user ID is a byte; this call sits at DispId 535, next to prUserPassword and
        /// prUserPasswordStr at 536 and 537.
        /// </summary>
        [DispId(535)]
        bool FPGetUserPassword([In] byte UserID);
        /// <summary>
        /// This property has only a setter, so it takes one vtable slot and reading it from C# does
        /// not compile.
        /// </summary>
        [DispId(253)]
        bool glTapeAnalizer { set; }
        /// <summary>
        /// A get/set property takes one vtable slot per accessor, getter first. Adding or removing
        /// an accessor shifts every later member.
        /// </summary>
        [DispId(254)]
        bool glPropertiesAutoUpdateMode { get; set; }
        [DispId(255)]
        bool glCodepageOEM { get; set; }
        /// <summary>
        /// The language ID is a byte, so only 0–255 can be set.
        /// </summary>
        [DispId(256)]
        byte glLangID { get; set; }
        /// <summary>
        /// The st-prefixed flags are get-only booleans marshaled as VARIANT_BOOL. Their values are
        /// whatever the component holds when read.
        /// </summary>
        [DispId(415)]
        bool stUseAdditionalTax { get; }
        [DispId(416)]
        bool stUseAdditionalFee { get; }
        [DispId(417)]
        bool stUseFontB { get; }
        [DispId(418)]
        bool stUseTradeLogo { get; }
        [DispId(419)]
        bool stUseCutter { get; }
        [DispId(420)]
        bool stRefundReceiptMode { get; }
        [DispId(421)]
        bool stPaymentMode { get; }
        [DispId(422)]
        bool stFiscalMode { get; }
        [DispId(423)]
        bool stServiceReceiptMode { get; }
        [DispId(424)]
        bool stOnlinePrintMode { get; }
        [DispId(425)]
        bool stFailureLastCommand { get; }
        [DispId(426)]
        bool stFiscalDayIsOpened { get; }
        [DispId(427)]
        bool stReceiptIsOpened { get; }
        [DispId(428)]
        bool stCashDrawerIsOpened { get; }
        [DispId(441)]
        bool stDisplayShowSumMode { get; }
        /// <summary>
        /// The receipt amounts are signed Int64; string-typed companions such as prItemCostStr and
        /// prSumTotalStr have separate DispIds in the 323–327 range.
        /// </summary>
        [DispId(257)]
        Int64 prItemCost { get; }
        [DispId(258)]
        Int64 prSumDiscount { get; }
        [DispId(259)]
        Int64 prSumMarkup { get; }
        [DispId(260)]
        Int64 prSumTotal { get; }
        [DispId(261)]
        Int64 prSumBalance { get; }
        /// <summary>
        /// The packet number is UInt64, and a string twin at DispId 538 follows. The string form
        /// avoids converting the number on the caller's side.
        /// </summary>
        [DispId(262)]
        UInt64 prKSEFPacket { get; }
        [DispId(538)]
        string prKSEFPacketStr { get; }
        [DispId(263)]
        byte prModemError { get; }
        /// <summary>
        /// DateTime values read here come back from OLE DATE; the Str twins give the same items as
        /// text.
        /// </summary>
        [DispId(264)]
        System.DateTime prCurrentDate { get; }
        [DispId(265)]
        string prCurrentDateStr { get; }
        [DispId(266)]
        System.DateTime prCurrentTime { get; }
        [DispId(267)]
        string prCurrentTimeStr { get; }
        /// <summary>
        /// The tax-rate count is settable, unlike most pr-prefixed properties, and is a byte.
        /// </summary>
        [DispId(268)]
        byte prTaxRatesCount { get; set; }
        [DispId(269)]
        System.DateTime prTaxRatesDate { get; }
        [DispId(270)]
        string prTaxRatesDateStr { get; }
        [DispId(271)]
        bool prAddTaxType { get; set; }
        /// <summary>
        /// The six tax rates are separate int properties rather than an indexed one. Code that
        /// loops over rates must map each index to the matching property name.
        /// </summary>
        [DispId(272)]
        int prTaxRate1 { get; set; }
        [DispId(273)]
        int prTaxRate2 { get; set; }
        [DispId(274)]
        int prTaxRate3 { get; set; }
        [DispId(275)]
        int prTaxRate4 { get; set; }
        [DispId(276)]
        int prTaxRate5 { get; set; }
        [DispId(277)]
        int prTaxRate6 { get; set; }
        [DispId(278)]
        bool prUsedAdditionalFee { get; set; }
        [DispId(279)]
        int prAddFeeRate1 { get; set; }
        [DispId(280)]
        int prAddFeeRate2 { get; set; }
        [DispId(281)]
        int prAddFeeRate3 { get; set; }
        [DispId(282)]
        int prAddFeeRate4 { get; set; }
        [DispId(283)]
        int prAddFeeRate5 { get; set; }
        [DispId(284)]
        int prAddFeeRate6 { get; set; }
        [DispId(285)]
        bool prTaxOnAddFee1 { get; set; }
        [DispId(286)]
        int prTaxOnAddFee2 { get; set; }
        [DispId(287)]
        int prTaxOnAddFee3 { get; set; }
        [DispId(288)]
        int prTaxOnAddFee4 { get; set; }
        [DispId(289)]
        int prTaxOnAddFee5 { get; set; }
        [DispId(290)]
        int prTaxOnAddFee6 { get; set; }
        /// <summary>
        /// The ten payment-form names are separate read-only strings with consecutive DispIds
        /// 291–300. Reading the name for form 3 means reading prNamePaymentForm3.
        /// </summary>
        [DispId(291)]
        string prNamePaymentForm1 { get; }
        [DispId(292)]
        string prNamePaymentForm2 { get; }
        [DispId(293)]
        string prNamePaymentForm3 { get; }
        [DispId(294)]
        string prNamePaymentForm4 { get; }
        [DispId(295)]
        string prNamePaymentForm5 { get; }
        [DispId(296)]
        string prNamePaymentForm6 { get; }
        [DispId(297)]
        string prNamePaymentForm7 { get; }
        [DispId(298)]
        string prNamePaymentForm8 { get; }
        [DispId(299)]
        string prNamePaymentForm9 { get; }
        [DispId(300)]
        string prNamePaymentForm10 { get; }
        /// <summary>
        /// Serial, fiscal and tax numbers are exposed as strings, so leading zeros or non-digit
        /// characters pass through unchanged.
        /// </summary>
        [DispId(301)]
        string prSerialNumber { get; }
        [DispId(302)]
        string prFiscalNumber { get; }
        [DispId(303)]
        string prTaxNumber { get; }
        [DispId(304)]
        System.DateTime prDateFiscalization { get; }
        [DispId(305)]
        string prDateFiscalizationStr { get; }
        [DispId(306)]
        System.DateTime prTimeFiscalization { get; }
        [DispId(307)]
        string prTimeFiscalizationStr { get; }
        [DispId(308)]
        string prHeadLine1 { get; }
        [DispId(309)]
        string prHeadLine2 { get; }
        [DispId(310)]
        string prHeadLine3 { get; }
        [DispId(311)]
        string prHardwareVersion { get; }
        /// <summary>
        /// The item properties are all get-only; their values are held by the component, not
        /// computed here.
        /// </summary>
        [DispId(312)]
        string prItemName { get; }
        [DispId(313)]
        Int32 prItemPrice { get; }
        [DispId(314)]
        Int32 prItemSaleQuantity { get; }
        /// <summary>
        /// The precision read back is UInt32, while the sale and refund calls accept precision as a
        /// byte. Passing a read value back needs an explicit cast.
        /// </summary>
        [DispId(315)]
        UInt32 prItemSaleQtyPrecision { get; }
        [DispId(316)]
        byte prItemTax { get; }
        [DispId(317)]
        Int64 prItemSaleSum { get; }
        [DispId(318)]
        string prItemSaleSumStr { get; }
        [DispId(319)]
        Int32 prItemRefundQuantity { get; }
        [DispId(320)]
        UInt32 prItemRefundQtyPrecision { get; }
        [DispId(321)]
        Int64 prItemRefundSum { get; }
        [DispId(322)]
        string prItemRefundSumStr { get; }
        [DispId(323)]
        string prItemCostStr { get; }
        [DispId(324)]
        string prSumDiscountStr { get; }
        [DispId(325)]
        string prSumMarkupStr { get; }
        [DispId(326)]
        string prSumTotalStr { get; }
        [DispId(327)]
        string prSumBalanceStr { get; }
        /// <summary>
        /// The per-tax receipt sums are UInt64, so they cannot be negative. Their string twins sit
        /// at DispIds 457–462, far from this 328–333 block, yet follow it directly in declaration
        /// order.
        /// </summary>
        [DispId(328)]
        UInt64 prCurReceiptTax1Sum { get; }
        [DispId(329)]
        UInt64 prCurReceiptTax2Sum { get; }
        [DispId(330)]
        UInt64 prCurReceiptTax3Sum { get; }
        [DispId(331)]
        UInt64 prCurReceiptTax4Sum { get; }
        [DispId(332)]
        UInt64 prCurReceiptTax5Sum { get; }
        [DispId(333)]
        UInt64 prCurReceiptTax6Sum { get; }
        [DispId(457)]
        string prCurReceiptTax1SumStr { get; }
        [DispId(458)]
        string prCurReceiptTax2SumStr { get; }
        [DispId(459)]
        string prCurReceiptTax3SumStr { get; }
        [DispId(460)]
        string prCurReceiptTax4SumStr { get; }
        [DispId(461)]
        string prCurReceiptTax5SumStr { get; }
        [DispId(462)]
        string prCurReceiptTax6SumStr { get; }
        /// <summary>
        /// The ten payment-form sums for the current receipt use DispIds 334–343 and match the
        /// numbering of prNamePaymentForm1 to 10.
        /// </summary>
        [DispId(334)]
        UInt64 prCurReceiptPayForm1Sum { get; }
        [DispId(335)]
        UInt64 prCurReceiptPayForm2Sum { get; }
        [DispId(336)]
        UInt64 prCurReceiptPayForm3Sum { get; }
        [DispId(337)]
        UInt64 prCurReceiptPayForm4Sum { get; }
        [DispId(338)]
        UInt64 prCurReceiptPayForm5Sum { get; }
        [DispId(339)]
        UInt64 prCurReceiptPayForm6Sum { get; }
        [DispId(340)]
        UInt64 prCurReceiptPayForm7Sum { get; }
        [DispId(341)]
        UInt64 prCurReceiptPayForm8Sum { get; }
        [DispId(342)]
        UInt64 prCurReceiptPayForm9Sum { get; }
        [DispId(343)]
        UInt64 prCurReceiptPayForm10Sum { get; }
        /// <summary>
        /// These string forms of the payment-form sums take DispIds 463–472 and follow the numeric
        /// block in the vtable.
        /// </summary>
        [DispId(463)]
        string prCurReceiptPayForm1SumStr { get; }
        [DispId(464)]
        string prCurReceiptPayForm2SumStr { get; }
        [DispId(465)]
        string prCurReceiptPayForm3SumStr { get; }
        [DispId(466)]
        string prCurReceiptPayForm4SumStr { get; }
        [DispId(467)]
        string prCurReceiptPayForm5SumStr { get; }
        [DispId(468)]
        string prCurReceiptPayForm6SumStr { get; }
        [DispId(469)]
        string prCurReceiptPayForm7SumStr { get; }
        [DispId(470)]
        string prCurReceiptPayForm8SumStr { get; }
        [DispId(471)]
        string prCurReceiptPayForm9SumStr { get; }
        [DispId(472)]
        string prCurReceiptPayForm10SumStr { get; }
        /// <summary>
        /// Two printer conditions are plain get-only booleans, but the tape-ended check below is
        /// declared as a method.
        /// </summary>
        [DispId(344)]
        bool prPrinterError { get; }
        [DispId(345)]
        bool prTapeNearEnd { get; }
        /// <summary>
        /// prTapeEnded is declared as a method with a Value argument and an int result, not as a
        /// property. Callers must invoke it with an argument rather than read it.
        /// </summary>
        [DispId(346)]
        int prTapeEnded([Out] bool Value);
        /// <summary>
        /// Daily receipt counts are Int32, while the annulled and cancelled counts further down are
        /// bytes limited to 255.
        /// </summary>
        [DispId(347)]
        Int32 prDaySaleReceiptsCount { get; }
        [DispId(473)]
        string prDaySaleReceiptsCountStr { get; }
        [DispId(348)]
        Int32 prDayRefundReceiptsCount { get; }
        [DispId(474)]
        string prDayRefundReceiptsCountStr { get; }
        /// <summary>
        /// The daily sale sums per tax group are unsigned 64-bit values, one property per group
        /// 1–6.
        /// </summary>
        [DispId(349)]
        UInt64 prDaySaleSumOnTax1 { get; }
        [DispId(350)]
        UInt64 prDaySaleSumOnTax2 { get; }
        [DispId(351)]
        UInt64 prDaySaleSumOnTax3 { get; }
        [DispId(352)]
        UInt64 prDaySaleSumOnTax4 { get; }
        [DispId(353)]
        UInt64 prDaySaleSumOnTax5 { get; }
        [DispId(354)]
        UInt64 prDaySaleSumOnTax6 { get; }
        [DispId(475)]
        string prDaySaleSumOnTax1Str { get; }
        [DispId(476)]
        string prDaySaleSumOnTax2Str { get; }
        [DispId(477)]
        string prDaySaleSumOnTax3Str { get; }
        [DispId(478)]
        string prDaySaleSumOnTax4Str { get; }
        [DispId(479)]
        string prDaySaleSumOnTax5Str { get; }
        [DispId(480)]
        string prDaySaleSumOnTax6Str { get; }
        /// <summary>
        /// Refund sums per tax group mirror the sale sums above, with their own DispIds 355–360 and
        /// string twins 481–486.
        /// </summary>
        [DispId(355)]
        UInt64 prDayRefundSumOnTax1 { get; }
        [DispId(356)]
        UInt64 prDayRefundSumOnTax2 { get; }
        [DispId(357)]
        UInt64 prDayRefundSumOnTax3 { get; }
        [DispId(358)]
        UInt64 prDayRefundSumOnTax4 { get; }
        [DispId(359)]
        UInt64 prDayRefundSumOnTax5 { get; }
        [DispId(360)]
        UInt64 prDayRefundSumOnTax6 { get; }
        [DispId(481)]
        string prDayRefundSumOnTax1Str { get; }
        [DispId(482)]
        string prDayRefundSumOnTax2Str { get; }
        [DispId(483)]
        string prDayRefundSumOnTax3Str { get; }
        [DispId(484)]
        string prDayRefundSumOnTax4Str { get; }
        [DispId(485)]
        string prDayRefundSumOnTax5Str { get; }
        [DispId(486)]
        string prDayRefundSumOnTax6Str { get; }
        /// <summary>
        /// Daily sale sums per payment form run 1–10, matching the numbering of the payment-form
        /// names.
        /// </summary>
        [DispId(361)]
        UInt64 prDaySaleSumOnPayForm1 { get; }
        [DispId(362)]
        UInt64 prDaySaleSumOnPayForm2 { get; }
        [DispId(363)]
        UInt64 prDaySaleSumOnPayForm3 { get; }
        [DispId(364)]
        UInt64 prDaySaleSumOnPayForm4 { get; }
        [DispId(365)]
        UInt64 prDaySaleSumOnPayForm5 { get; }
        [DispId(366)]
        UInt64 prDaySaleSumOnPayForm6 { get; }
        [DispId(367)]
        UInt64 prDaySaleSumOnPayForm7 { get; }
        [DispId(368)]
        UInt64 prDaySaleSumOnPayForm8 { get; }
        [DispId(369)]
        UInt64 prDaySaleSumOnPayForm9 { get; }
        [DispId(370)]
        UInt64 prDaySaleSumOnPayForm10 { get; }
        [DispId(487)]
        string prDaySaleSumOnPayForm1Str { get; }
        [DispId(488)]
        string prDaySaleSumOnPayForm2Str { get; }
        [DispId(489)]
        string prDaySaleSumOnPayForm3Str { get; }
        [DispId(490)]
        string prDaySaleSumOnPayForm4Str { get; }
        [DispId(491)]
        string prDaySaleSumOnPayForm5Str { get; }
        [DispId(492)]
        string prDaySaleSumOnPayForm6Str { get; }
        [DispId(493)]
        string prDaySaleSumOnPayForm7Str { get; }
        [DispId(494)]
        string prDaySaleSumOnPayForm8Str { get; }
        [DispId(495)]
        string prDaySaleSumOnPayForm9Str { get; }
        [DispId(496)]
        string prDaySaleSumOnPayForm10Str { get; }
        /// <summary>
        /// Refund sums per payment form mirror the sale block, DispIds 371–380, with string twins
        /// 497–506.
        /// </summary>
        [DispId(371)]
        UInt64 prDayRefundSumOnPayForm1 { get; }
        [DispId(372)]
        UInt64 prDayRefundSumOnPayForm2 { get; }
        [DispId(373)]
        UInt64 prDayRefundSumOnPayForm3 { get; }
        [DispId(374)]
        UInt64 prDayRefundSumOnPayForm4 { get; }
        [DispId(375)]
        UInt64 prDayRefundSumOnPayForm5 { get; }
        [DispId(376)]
        UInt64 prDayRefundSumOnPayForm6 { get; }
        [DispId(377)]
        UInt64 prDayRefundSumOnPayForm7 { get; }
        [DispId(378)]
        UInt64 prDayRefundSumOnPayForm8 { get; }
        [DispId(379)]
        UInt64 prDayRefundSumOnPayForm9 { get; }
        [DispId(380)]
        UInt64 prDayRefundSumOnPayForm10 { get; }
        [DispId(497)]
        string prDayRefundSumOnPayForm1Str { get; }
        [DispId(498)]
        string prDayRefundSumOnPayForm2Str { get; }
        [DispId(499)]
        string prDayRefundSumOnPayForm3Str { get; }
        [DispId(500)]
        string prDayRefundSumOnPayForm4Str { get; }
        [DispId(501)]
        string prDayRefundSumOnPayForm5Str { get; }
        [DispId(502)]
        string prDayRefundSumOnPayForm6Str { get; }
        [DispId(503)]
        string prDayRefundSumOnPayForm7Str { get; }
        [DispId(504)]
        string prDayRefundSumOnPayForm8Str { get; }
        [DispId(505)]
        string prDayRefundSumOnPayForm9Str { get; }
        [DispId(506)]
        string prDayRefundSumOnPayForm10Str { get; }
        /// <summary>
        /// Discount and markup totals are split by sales and refunds; each numeric value has a Str
        /// companion declared right after it.
        /// </summary>
        [DispId(381)]
        UInt64 prDayDiscountSumOnSales { get; }
        [DispId(507)]
        string prDayDiscountSumOnSalesStr { get; }
        [DispId(382)]
        UInt64 prDayMarkupSumOnSales { get; }
        [DispId(508)]
        string prDayMarkupSumOnSalesStr { get; }
        [DispId(383)]
        UInt64 prDayDiscountSumOnRefunds { get; }
        [DispId(509)]
        string prDayDiscountSumOnRefundsStr { get; }
        [DispId(384)]
        UInt64 prDayMarkupSumOnRefunds { get; }
        [DispId(510)]
        string prDayMarkupSumOnRefundsStr { get; }
        /// <summary>
        /// Cash-in and cash-out day totals are UInt64, while the cash drawer sum below is signed
        /// Int64.
        /// </summary>
        [DispId(385)]
        UInt64 prDayCashInSum { get; }
        [DispId(511)]
        string prDayCashInSumStr { get; }
        [DispId(386)]
        UInt64 prDayCashOutSum { get; }
        [DispId(512)]
        string prDayCashOutSumStr { get; }
        /// <summary>
        /// The current Z-report number is Int32, though the report-by-number call above accepts
        /// only byte bounds.
        /// </summary>
        [DispId(387)]
        Int32 prCurrentZReport { get; }
        [DispId(513)]
        string prCurrentZReportStr { get; }
        [DispId(388)]
        System.DateTime prDayEndDate { get; }
        [DispId(389)]
        string prDayEndDateStr { get; }
        [DispId(390)]
        System.DateTime prDayEndTime { get; }
        [DispId(391)]
        string prDayEndTimeStr { get; }
        /// <summary>
        /// The last Z-report date is declared nullable, so callers must check HasValue before using
        /// Value.
        /// </summary>
        [DispId(392)]
        System.Nullable<System.DateTime> prLastZReportDate { get; }
        [DispId(393)]
        string prLastZReportDateStr { get; }
        /// <summary>
        /// The item count is a byte, so it cannot exceed 255.
        /// </summary>
        [DispId(394)]
        byte prItemsCount { get; }
        [DispId(514)]
        string prItemsCountStr { get; }
        [DispId(395)]
        UInt64 prDaySumAddTaxOfSale1 { get; }
        [DispId(396)]
        UInt64 prDaySumAddTaxOfSale2 { get; }
        [DispId(397)]
        UInt64 prDaySumAddTaxOfSale3 { get; }
        [DispId(398)]
        UInt64 prDaySumAddTaxOfSale4 { get; }
        [DispId(399)]
        UInt64 prDaySumAddTaxOfSale5 { get; }
        [DispId(400)]
        UInt64 prDaySumAddTaxOfSale6 { get; }
        [DispId(515)]
        string prDaySumAddTaxOfSale1Str { get; }
        [DispId(516)]
        string prDaySumAddTaxOfSale2Str { get; }
        [DispId(517)]
        string prDaySumAddTaxOfSale3Str { get; }
        [DispId(518)]
        string prDaySumAddTaxOfSale4Str { get; }
        [DispId(519)]
        string prDaySumAddTaxOfSale5Str { get; }
        [DispId(520)]
        string prDaySumAddTaxOfSale6Str { get; }
        [DispId(401)]
        UInt64 prDaySumAddTaxOfRefund1 { get; }
        [DispId(402)]
        UInt64 prDaySumAddTaxOfRefund2 { get; }
        [DispId(403)]
        UInt64 prDaySumAddTaxOfRefund3 { get; }
        [DispId(404)]
        UInt64 prDaySumAddTaxOfRefund4 { get; }
        [DispId(405)]
        UInt64 prDaySumAddTaxOfRefund5 { get; }
        [DispId(406)]
        UInt64 prDaySumAddTaxOfRefund6 { get; }
        [DispId(521)]
        string prDaySumAddTaxOfRefund1Str { get; }
        [DispId(522)]
        string prDaySumAddTaxOfRefund2Str { get; }
        [DispId(523)]
        string prDaySumAddTaxOfRefund3Str { get; }
        [DispId(524)]
        string prDaySumAddTaxOfRefund4Str { get; }
        [DispId(525)]
        string prDaySumAddTaxOfRefund5Str { get; }
        [DispId(526)]
        string prDaySumAddTaxOfRefund6Str { get; }
        /// <summary>
        /// Annulled receipt counts are bytes, while their sums are UInt64. Each has a string twin
        /// in the 527–530 range.
        /// </summary>
        [DispId(407)]
        byte prDayAnnuledSaleReceiptsCount { get; }
        [DispId(527)]
        string prDayAnnuledSaleReceiptsCountStr { get; }
        [DispId(408)]
        byte prDayAnnuledRefundReceiptsCount { get; }
        [DispId(528)]
        string prDayAnnuledRefundReceiptsCountStr { get; }
        [DispId(409)]
        UInt64 prDayAnnuledSaleReceiptsSum { get; }
        [DispId(529)]
        string prDayAnnuledSaleReceiptsSumStr { get; }
        [DispId(410)]
        UInt64 prDayAnnuledRefundReceiptsSum { get; }
        [DispId(530)]
        string prDayAnnuledRefundReceiptsSumStr { get; }
        /// <summary>
        /// Cancellation counts and sums follow the same byte-count and UInt64-sum pattern as the
        /// annulled figures above.
        /// </summary>
        [DispId(411)]
        byte prDaySaleCancelingsCount { get; }
        [DispId(531)]
        string prDaySaleCancelingsCountStr { get; }
        [DispId(412)]
        byte prDayRefundCancelingsCount { get; }
        [DispId(532)]
        string prDayRefundCancelingsCountStr { get; }
        [DispId(413)]
        UInt64 prDaySaleCancelingsSum { get; }
        [DispId(533)]
        string prDaySaleCancelingsSumStr { get; }
        [DispId(414)]
        UInt64 prDayRefundCancelingsSum { get; }
        [DispId(534)]
        string prDayRefundCancelingsSumStr { get; }
        /// <summary>
        /// The drawer sum is signed, unlike most day totals.
        /// </summary>
        [DispId(429)]
        Int64 prCashDrawerSum { get; }
        [DispId(430)]
        string prCashDrawerSumStr { get; }
        /// <summary>
        /// These three properties are settable communication and logging options held by the
        /// component.
        /// </summary>
        [DispId(431)]
        byte prRepeatCount { get; set; }
        [DispId(432)]
        bool prLogRecording { get; set; }
        [DispId(434)]
        byte prAnswerWaiting { get; set; }
        /// <summary>
        /// Status, result and reserve are raw bytes; prGetErrorText gives the component's error
        /// text as a string.
        /// </summary>
        [DispId(436)]
        byte prGetStatusByte { get; }
        [DispId(437)]
        byte prGetResultByte { get; }
        [DispId(438)]
        byte prGetReserveByte { get; }
        [DispId(439)]
        string prGetErrorText { get; }
        [DispId(451)]
        byte prCurReceiptItemCount { get; }
        /// <summary>
        /// The password read back is a byte with a string twin, matching the byte password
        /// arguments of the setup calls.
        /// </summary>
        [DispId(536)]
        byte prUserPassword { get; }
        [DispId(537)]
        string prUserPasswordStr { get; }
        /// <summary>
        /// DispIds jump to 544 here; the members from this point form the tail of the vtable.
        /// </summary>
        [DispId(544)]
        bool FPOpenReceipt();
        /// <summary>
        /// The LastReceipt string properties are get-only and return whatever the component holds
        /// for the most recent receipt.
        /// </summary>
        [DispId(545)]
        string LastReceiptPath { get; }
        [DispId(547)]
        string LastReceiptUrl { get; }
        [DispId(548)]
        string LastReceiptQRCode { get; }
        [DispId(549)]
        string LastReceiptExtHtml { get; }
        [DispId(550)]
        string LastReceiptExtPdf { get; }
        [DispId(551)]
        string LastReceiptExtQrCode { get; }
        /// <summary>
        /// No MarshalAs is given, but a string parameter in a COM interface defaults to BSTR, so it
        /// marshals like the explicitly annotated ones.
        /// </summary>
        [DispId(552)]
        bool SetEmail(string email);
        /// <summary>
        /// The Ext variants add an int ItemDiscount as the last argument; otherwise they keep the
        /// Str parameter order.
        /// </summary>
        [DispId(553)]
        bool FPSaleItemExtStr([In] double Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [In] int ItemDiscount);
        [DispId(560)]
        bool FPRefundItemExtStr([In] double Qty, [In] byte QtyPrecision, [In] bool PrintEAN13, [In] bool PrintSingleQty, [In] bool PrintFromMemory, [In] Int32 ItemPrice, [In] byte ItemTax, [In][MarshalAs(UnmanagedType.BStr)] string ItemName, [In][MarshalAs(UnmanagedType.BStr)] string ItemCodeStr, [In] int ItemDiscount);
        /// <summary>
        /// SendEmail takes the same single string as SetEmail but has its own DispId and slot.
        /// </summary>
        [DispId(561)]
        bool SendEmail(string email);
        /// <summary>
        /// The default value print = true is copied into each caller at compile time. Changing it
        /// here affects only callers that are recompiled.
        /// </summary>
        [DispId(562)]
        bool FPCloseReceipt([In] bool print = true);
        /// <summary>
        /// Two BSTR arguments are passed; a null barcode is marshaled as a null BSTR.
        /// </summary>
        [DispId(563)]
        bool FPPrintNonFiscalReceipt([In][MarshalAs(UnmanagedType.BStr)] string text, [In][MarshalAs(UnmanagedType.BStr)] string barcode);
        /// <summary>
        /// The receipt is identified by a string ID, not by a number.
        /// </summary>
        [DispId(564)]
        bool PrintReceipt(string receiptId);
        /// <summary>
        /// Both counters are get-only ints read from the component.
        /// </summary>
        [DispId(565)]
        int OfflineCodesCount { get; }
        [DispId(566)]
        bool SetPhone(string phone);
        [DispId(567)]
        int UnsendReceiptsCount { get; }
        [DispId(568)]
        string LastReceiptTextData { get; }
        [DispId(569)]
        string LastReceiptExtTextData { get; }

        /// <summary>
        /// The port is given as a string name, like the string overload of FPOpen.
        /// </summary>
        [DispId(576)]
        bool InitFromCustomPortEx([In][MarshalAs(UnmanagedType.BStr)] string port);
        [DispId(577)]
        bool FPCommentLineToFooter([In][MarshalAs(UnmanagedType.BStr)] string CommentLine);
        [DispId(578)]
        bool AddItemBarcode([In][MarshalAs(UnmanagedType.BStr)] string barcode);
        /// <summary>
        /// uint is the C# alias for UInt32, so the type matches the other unsigned parameters
        /// despite the different spelling.
        /// </summary>
        [DispId(579)]
        bool FPSetPaymentName([In] uint PaymentType, [In][MarshalAs(UnmanagedType.BStr)] string PaymentName);
        /// <summary>
        /// long is the C# alias for Int64; both withdrawal sums have string twins at 581 and 583.
        /// </summary>
        [DispId(580)]
        long prCashWithDrawalSum { get; }
        [DispId(581)]
        string prCashWithDrawalSumStr { get; }
        [DispId(582)]
        long prCashWithDrawalCommissionSum { get; }
        [DispId(583)]
        string prCashWithDrawalCommissionSumStr { get; }
    }
}
