/*
 * Declares a COM dispatch contract for the fiscal driver. Its members with DispIds 1 to 40 repeat,
 * in the same order and with the same names, the members of ILorvoniaComServer, and members 41 to
 * 45 add an extended total, a card total and three setter calls. Every operation reports its
 * outcome only as a bool. Error codes and texts, receipt and shift counters, the serial, cash and
 * low-level data are read through separate get-only properties. Strings cross the boundary as
 * BSTRs, except in setA.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Text;
using System.Runtime.CompilerServices;

namespace LorvoNia.FiscalDriver.Interfaces
{
    /// <summary>
    /// Late-bound callers invoke members by these DispId numbers, so renumbering or reusing a
    /// number breaks clients that cached it.
    /// </summary>
    public interface ICUni
    {
        /// <summary>
        /// InternalCall marks each method as having no managed body. The runtime supplies the call,
        /// which for a COM interface means dispatching to the object behind the reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        bool stop();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        bool start([In] int PrinterModel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        bool openPort([In, MarshalAs(UnmanagedType.BStr)] string SerialPortName, [In] int SerialPortBaud);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        bool closePort();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        bool printXReport();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        bool printZReport();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        bool printNullReceipt();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        bool printDuplicateReceipt();

        /// <summary>
        /// Money and quantities are doubles throughout, so decimal amounts are not exact in binary;
        /// for example, 0.1 + 0.2 yields 0.30000000000000004 rather than 0.3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        bool printRecCash([In] double Sum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        bool beginFiscalReceipt([In] int CheckType, [In, MarshalAs(UnmanagedType.BStr)] string cashierName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        bool endFiscalReceipt();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        bool openCashDrawer();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        bool printRecVoid();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        bool printText([In, MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        bool printRecItem([In, MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax, [In] double SumDisc, [In] double PerDisc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        bool printRecTotal([In] double Sum, [In] int type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        bool printReport([In] int type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        bool printRecSubtotalAdjustment([In] double SumDis, [In] double PerDis);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        bool printPeriodicReport([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In, MarshalAs(UnmanagedType.BStr)] string end);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        bool displayText([In, MarshalAs(UnmanagedType.BStr)] string text, [In] double Sum);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        bool displayTextAt([In] int Line, [In, MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        bool clearText();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        bool beginNonFiscal();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        bool printNonFiscalText([In, MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        bool endNonFiscal();

        /// <summary>
        /// Each property repeats its DispId on the getter, so the getter is invoked under the same
        /// number the property is published with.
        /// </summary>
        [DispId(26)]
        int LastError { [MethodImpl(MethodImplOptions.InternalCall), DispId(26)] get; }

        [DispId(27)]
        int LastErrorEx { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] get; }

        [DispId(28)]
        string LastErrorText { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string LastErrorExText { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(30)]
        int LastReceiptNum { [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] get; }

        [DispId(31)]
        int SmenNum { [MethodImpl(MethodImplOptions.InternalCall), DispId(31)] get; }

        /// <summary>
        /// The return attribute makes the string come back as a BSTR, which the marshaller turns
        /// into a managed string and then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getTime();

        /// <summary>
        /// The time is passed as free text; this signature fixes no format, and nothing here checks
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        bool setTime([In, MarshalAs(UnmanagedType.BStr)] string time);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        bool printBarCode([In, MarshalAs(UnmanagedType.BStr)] string text, [In] int type);

        [DispId(35)]
        string SN { [MethodImpl(MethodImplOptions.InternalCall), DispId(35)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(36)]
        double CASH { [MethodImpl(MethodImplOptions.InternalCall), DispId(36)] get; }

        [DispId(37)]
        string LOWLEVELDATA { [MethodImpl(MethodImplOptions.InternalCall), DispId(37)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        bool lowLevelCommand([In] int code, [In, MarshalAs(UnmanagedType.BStr)] string text);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        bool openPortEx([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] int Port);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        bool printKSEFReceipt([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In] [MarshalAs(UnmanagedType.BStr)] string end);
        /// <summary>
        /// Takes the same arguments as printRecTotal under DispId 16, plus an rrn string. As a
        /// separate DispId, it leaves existing callers of 16 unaffected.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        bool printRecTotalEx([In] double Sum, [In] int type, [In, MarshalAs(UnmanagedType.BStr)] string rrn);
        /// <summary>
        /// Unlike the other string parameters, a has no MarshalAs and is a StringBuilder. Interop
        /// marshals it as a writable character buffer rather than a BSTR, so the callee can change
        /// its contents, and the caller must give it enough capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        bool setA(StringBuilder a, [In] bool print);
        /// <summary>
        /// Takes its text as a BSTR, with the same trailing print flag that setA and setU carry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        bool setB([In, MarshalAs(UnmanagedType.BStr)] string b,[In] bool print);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        bool setU([In, MarshalAs(UnmanagedType.BStr)] string u, [In] bool print);
        /// <summary>
        /// Takes nine positional arguments, seven BSTR strings and two doubles, so callers must
        /// keep this exact order; swapping two string arguments still compiles and is only caught
        /// at run time, if at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        bool printRecTotalCard([In] double Sum, [In, MarshalAs(UnmanagedType.BStr)] string idEkv, [In, MarshalAs(UnmanagedType.BStr)] string idTerm, [In] double com, [In, MarshalAs(UnmanagedType.BStr)] string oper, [In, MarshalAs(UnmanagedType.BStr)] string epz, [In, MarshalAs(UnmanagedType.BStr)] string plat, [In, MarshalAs(UnmanagedType.BStr)] string avtor, [In, MarshalAs(UnmanagedType.BStr)] string rrn);
    }
}
