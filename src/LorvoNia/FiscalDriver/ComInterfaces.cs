using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace LorvoNia.FiscalDriver
{
    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum PaymentType
    {

        [EnumMember(Value = @"CASH")]
        CASH = 0,

        [EnumMember(Value = @"CASHLESS")]
        CASHLESS = 1,
    }

    [GeneratedCode("NJsonSchema", "10.3.1.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ShiftStatus
    {

        [EnumMember(Value = @"CREATED")]
        CREATED = 0,

        [EnumMember(Value = @"OPENING")]
        OPENING = 1,

        [EnumMember(Value = @"OPENED")]
        OPENED = 2,

        [EnumMember(Value = @"CLOSING")]
        CLOSING = 3,

        [EnumMember(Value = @"CLOSED")]
        CLOSED = 4,
    }

    [ComVisible(true)]
    [Guid("B4D66A40-FE7E-4F59-8F0F-86E41D80F16E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILorvoniaComServer
    {
        [DispId(1)]
        bool stop();

        [DispId(2)]
        bool start([In] int PrinterModel);

        [DispId(3)]
        bool openPort([In, MarshalAs(UnmanagedType.BStr)] string SerialPortName, [In] int SerialPortBaud);

        [DispId(4)]
        bool closePort();

        [DispId(5)]
        bool printXReport();

        [DispId(6)]
        bool printZReport();

        [DispId(7)]
        bool printNullReceipt();

        [DispId(8)]
        bool printDuplicateReceipt();

        [DispId(9)]
        bool printRecCash([In] double Sum);

        [DispId(10)]
        bool beginFiscalReceipt([In] int CheckType, [In, MarshalAs(UnmanagedType.BStr)] string cashierName);

        [DispId(11)]
        bool endFiscalReceipt();
        [DispId(12)]
        bool openCashDrawer();
        [DispId(13)]
        bool printRecVoid();

        [DispId(14)]
        bool printText([In, MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(15)]
        bool printRecItem([In, MarshalAs(UnmanagedType.BStr)] string name, [In] double price, [In] double qty, [In] int tax, [In] double SumDisc, [In] double PerDisc);

        [DispId(16)]
        bool printRecTotal([In] double Sum, [In] int type);

        [DispId(17)]
        bool printReport([In] int type);

        [DispId(18)]
        bool printRecSubtotalAdjustment([In] double SumDis, [In] double PerDis);

        [DispId(19)]
        bool printPeriodicReport([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In, MarshalAs(UnmanagedType.BStr)] string end);
        [DispId(20)]
        bool displayText([In, MarshalAs(UnmanagedType.BStr)] string text, [In] double Sum);

        [DispId(21)]
        bool displayTextAt([In] int Line, [In, MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(22)]
        bool clearText();

        [DispId(23), ComVisible(true)]
        bool beginNonFiscal();

        [DispId(24)]
        bool printNonFiscalText([In, MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(25)]
        bool endNonFiscal();

        [DispId(26)]
        int LastError { [DispId(26)] get; }

        [DispId(27)]
        int LastErrorEx { [DispId(27)] get; }

        [DispId(28)]
        string LastErrorText { [DispId(28)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(29)]
        string LastErrorExText { [DispId(29)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(30)]
        int LastReceiptNum { [DispId(30)] get; }

        [DispId(31)]
        int SmenNum { [DispId(31)] get; }

        [DispId(32)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getTime();

        [DispId(33)]
        bool setTime([In, MarshalAs(UnmanagedType.BStr)] string time);

        [DispId(34)]
        bool printBarCode([In, MarshalAs(UnmanagedType.BStr)] string text, [In] int type);

        [DispId(35)]
        string SN { [DispId(35)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(36)]
        double CASH { [DispId(36)] get; }

        [DispId(37)]
        string LOWLEVELDATA { [DispId(37)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(38)]
        bool lowLevelCommand([In] int code, [In, MarshalAs(UnmanagedType.BStr)] string text);

        [DispId(39)]
        bool openPortEx([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] int Port);
        [DispId(40)]
        bool printKSEFReceipt([In] int type, [In, MarshalAs(UnmanagedType.BStr)] string begin, [In, MarshalAs(UnmanagedType.BStr)] string end);
    }

    [Guid("CB69F301-18DD-4ACE-8FB4-CACA1E21776E")]
    [ComVisible(true)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComConversionLoss]
    public interface IM301Manager
    {
        [PreserveSig]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(91)]
        int PrintZeroZReport();
    }
}
