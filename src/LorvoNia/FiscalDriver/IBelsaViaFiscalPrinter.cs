/*
 * Declares the dual COM interface through which .NET code drives a fiscal printer driver object,
 * so that each call here goes to the COM object behind the interface reference and no member has a
 * managed body. Callers connect with openPort or openPortEx, build receipts with the begin, item,
 * adjustment, total and end members, and read counters, totals and JSON receipt data back through
 * the getter properties. Almost every operation returns a bool and carries no error detail of its
 * own. The LastError, LastErrorEx, LastErrorText and LastErrorExText properties are the only
 * members that expose error codes and text, and ClearError is declared beside them.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// The GUID is the interface identity that the runtime asks the COM object for through
    /// QueryInterface, so it must match the interface the driver registers. Changing it makes the
    /// cast from the COM object fail.
    /// </summary>
    [Guid("57CB35B6-894D-44B6-9034-9CD928F260AA")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IBelsaViaFiscalPrinter
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool stop();

        /// <summary>
        /// PrinterModel is passed as a plain 32-bit integer, and nothing in this interface
        /// restricts its range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool start([In] int PrinterModel);

        /// <summary>
        /// This overload takes a serial port name and baud rate. openPortEx takes an IP string and
        /// a port number instead.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool openPort([In][MarshalAs(UnmanagedType.BStr)] string SerialPortName, [In] int SerialPortBaud);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool closePort();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        bool printXReport();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        bool printZReport();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printNullReceipt();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printDuplicateReceipt();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecCash([In] double Sum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        bool beginFiscalReceipt([In] int CheckType, [In][MarshalAs(UnmanagedType.BStr)] string cashierName);

        /// <summary>
        /// When a C# caller omits print, the compiler passes true. Callers that want to close the
        /// receipt without printing must pass false explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        bool endFiscalReceipt([In] bool print = true);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool openCashDrawer();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        bool printRecVoid();

        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printText([In][MarshalAs(UnmanagedType.BStr)]string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        bool printRecItem([In][MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax, [In] double SumDisc, [In] double PerDisc);

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecTotal([In] double Sum, [In] int type);

        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printReport([In] int type);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecSubtotalAdjustment([In] double SumDis, [In] double PerDis);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        bool printPeriodicReport([In] int type, [In][MarshalAs(UnmanagedType.BStr)] string begin, [In][MarshalAs(UnmanagedType.BStr)] string end);

        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool displayText([In][MarshalAs(UnmanagedType.BStr)] string text, [In] double Sum);

        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool displayTextAt([In] int Line, [In][MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        bool clearText();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        bool beginNonFiscal();

        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printNonFiscalText([In][MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        bool endNonFiscal();

        /// <summary>
        /// Like the other error getters, this is read-only and reports on earlier calls, so read it
        /// immediately after a method returns false.
        /// </summary>
        [DispId(26)]
        int LastError
        {
            [DispId(26)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(27)]
        int LastErrorEx
        {
            [DispId(27)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(28)]
        string LastErrorText
        {
            [DispId(28)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(29)]
        string LastErrorExText
        {
            [DispId(29)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(30)]
        int LastReceiptNum
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(31)]
        int SmenNum
        {
            [DispId(31)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getTime();

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool setTime([In][MarshalAs(UnmanagedType.BStr)] string time);

        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printBarCode([In][MarshalAs(UnmanagedType.BStr)] string text, [In] int type);

        [DispId(35)]
        string SN
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(35)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(36)]
        double CASH
        {
            [DispId(36)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(37)]
        string LOWLEVELDATA
        {
            [DispId(37)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool lowLevelCommand([In] int code, [In][MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool openPortEx([In][MarshalAs(UnmanagedType.BStr)] string IP, [In] int Port);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        bool printKSEFReceipt([In] int type, [In][MarshalAs(UnmanagedType.BStr)] string begin, [In][MarshalAs(UnmanagedType.BStr)] string end);

        /// <summary>
        /// type is a 64-bit long here, whereas printRecTotal takes a 32-bit int. COM clients must
        /// pass an 8-byte integer in that slot.
        /// </summary>
        [DispId(41)]
        bool printRecTotalEx(double Sum, long type, string rrn);

        [DispId(42)]
        bool setA(string a, bool print);

        [DispId(43)]
        bool setB(string b, bool print);

        [DispId(44)]
        bool setU(string u, bool print);

        /// <summary>
        /// Sum is a decimal here, marshaled as a COM DECIMAL, while printRecTotal and
        /// printRecTotalEx take a double. The eight string parameters are positional and all the
        /// same type, so swapping two of them still compiles.
        /// </summary>
        [DispId(45)]
        bool printRecTotalCard(decimal Sum, string idEkv, string idTerm, double com, string oper, string epz, string plat, string avtor, string rrn);

        [DispId(200)]
        string LastFiscalNum
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(201)]
        string Version
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// PreserveSig makes the int the raw return value of the COM method. A failure code comes
        /// back as a number rather than being thrown as a COMException.
        /// </summary>
        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        int SetEmail([In][MarshalAs(UnmanagedType.BStr)] string email);

        [DispId(203)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printHeader([In][MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(204)]
        string LastReceiptPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(30)]
            get;
        }

        [DispId(205)]
        string DumpBalance
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(206)]
        string LastReceiptId
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(207)]
        bool printRecItemEx([In][MarshalAs(UnmanagedType.BStr)] string code, [In][MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax1, [In] int tax2, [In] double SumDisc, [In] double PerDisc);

        [DispId(208)]
        string SHIFT
        {
            [DispId(36)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Ten positional arguments, nine of them BSTRs. Because of PreserveSig the int result is
        /// returned as is, with no exception raised. The final bool carries no MarshalAs attribute,
        /// so it uses the default marshaling for bool in a COM interface.
        /// </summary>
        [DispId(209)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        int SetCardData([In][MarshalAs(UnmanagedType.BStr)] string cardMask, [In][MarshalAs(UnmanagedType.BStr)] string bankName, [In][MarshalAs(UnmanagedType.BStr)] string authCode, [In][MarshalAs(UnmanagedType.BStr)] string rrn, [In][MarshalAs(UnmanagedType.BStr)] string paymentSystem, [In][MarshalAs(UnmanagedType.BStr)] string ownerName, [In][MarshalAs(UnmanagedType.BStr)] string terminal, [In][MarshalAs(UnmanagedType.BStr)] string acquirerAndSeller, [In][MarshalAs(UnmanagedType.BStr)] string receiptNo, bool signatureRequired);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(210)]
        bool addExciseBarcode(string barcode);

        [DispId(211)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool addUktzed(string uktzed);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(212)]
        bool addBarcode(string barcode);

        [DispId(214)]
        bool PrintReceipt(string receiptId);

        [DispId(215)]
        string DumpTaxes
        {
            [DispId(30)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(216)]
        int SetPhone([In][MarshalAs(UnmanagedType.BStr)] string phone);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(217)]
        int EcrProgramId();

        [DispId(218)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearError();

        /// <summary>
        /// The three LastTotal getters return 64-bit integers. LastTotalPaymentStr, LastTotalSumStr
        /// and LastTotalRestStr are string getters declared alongside them.
        /// </summary>
        [DispId(219)]
        long LastTotalPayment
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(219)]
            get;
        }

        [DispId(220)]
        long LastTotalSum
        {
            [DispId(220)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(221)]
        long LastTotalRest
        {
            [DispId(221)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(222)]
        bool printCashWithdrawalReceipt(int paymentType, double cash, double commission, string cardMask, string bankName, string authCode, string rrn, string paymentSystem, string ownerName, string terminal, string acquirerAndSeller, string receiptNo, bool signatureRequired = true);

        [DispId(223)]
        string LastTotalPaymentStr
        {
            [DispId(223)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(224)]
        string LastTotalSumStr
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(224)]
            get;
        }

        [DispId(225)]
        string LastTotalRestStr
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(225)]
            get;
        }

        [DispId(226)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool endFiscalReceiptWithReturnDataJSON([MarshalAs(UnmanagedType.BStr)] out string receiptDataJSON, [In] bool print = true);

        [DispId(227)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecTotalCardExt(decimal Sum, int type, string nameBank, string idEkv, string idTerm, double com, string oper, string epz, string plat, string avtor, string rrn, [MarshalAs(UnmanagedType.Bool)][In] bool signatureRequired);

        [DispId(228)]
        string GetLastReceiptJSON
        {
            [DispId(228)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// receiptData is an out string. Without PreserveSig, a failing HRESULT from the COM object
        /// surfaces as an exception rather than as a false result.
        /// </summary>
        [DispId(229)]
        bool GetReceiptSchemaJSON(string receipt_id, out string receiptData);

        /// <summary>
        /// PreserveSig with a bool return means the COM method returns the bool directly instead of
        /// an HRESULT. A failure therefore shows up only as false, never as an exception.
        /// </summary>
        [DispId(230)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool SetRetCheckNum([In][MarshalAs(UnmanagedType.BStr)] string Number);

        [DispId(231)]
        string PathToLibrary
        {
            [DispId(231)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(232)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecSubtotalAdjustmentExt([In] double SumDis, [In] double PerDis, [In] string name = "");

        [DispId(233)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool beginFiscalReceiptPawnshop([In] int CheckType, [In][MarshalAs(UnmanagedType.BStr)] string cashierName);

        [DispId(234)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool printRecTotalCardEx(decimal Sum, int type, string nameBank, string idEkv, string idTerm, double com, string oper, string epz, string plat, string avtor, string receiptNo, string rrn, [MarshalAs(UnmanagedType.Bool)][In] bool signatureRequired);
    }
}
