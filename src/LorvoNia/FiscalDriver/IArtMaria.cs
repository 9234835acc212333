/*
 * Declares the managed view of a COM interface, identified by its GUID, through which the program
 * drives a device object: opening a port by number and baud rate or by string and port, receipt
 * and item calls, reports, printed text and card data. Each method passes its arguments straight
 * to the COM object. The int returned by the PreserveSig members is that object's own status code,
 * so callers must check it themselves. Read-only properties hand back text, flags and limits after
 * calls. Nothing here keeps state; any state lives in the COM object behind the interface.
 */
using System;
using System.Runtime.InteropServices;

namespace LorvoNia.FiscalDriver
{
    /// <summary>
    /// ComImport with Guid makes the runtime treat this as an existing COM interface. With no
    /// InterfaceType attribute it is dual, so both vtable order and DispIds matter. Early-bound
    /// calls go by slot, and the slots follow the order of declaration, property getters included.
    /// Inserting, removing or reordering any member here shifts every later slot and sends calls to
    /// the wrong native method.
    /// </summary>
    [ComImport]
    [Guid("673D436B-7521-4620-B19B-C891FD476CAD")]
    public interface IArtMaria
    {
        /// <summary>
        /// PreserveSig returns the native return value as this int instead of turning a failure
        /// code into an exception. The same holds for every PreserveSig member below, so a failed
        /// call returns quietly unless the result is tested.
        /// </summary>
        [PreserveSig]
        [DispId(1)]
        int openPort([In] int iPortNumber, [In] int iBaudRate);
        [PreserveSig]
        [DispId(2)]
        int closePort();
        [PreserveSig]
        [DispId(3)]
        int CancelCheck();
        [PreserveSig]
        [DispId(4)]
        int CopyCheck();
        [PreserveSig]
        [DispId(5)]
        int XReport();
        [PreserveSig]
        [DispId(6)]
        int ZReport();
        /// <summary>
        /// Unlike the uint amounts elsewhere, lSum is signed, so it can carry a negative value. A
        /// caller that casts a negative int to a uint parameter in an unchecked context wraps
        /// instead, so -1 arrives as 4294967295.
        /// </summary>
        [PreserveSig]
        [DispId(7)]
        int InOut([In] int lSum);
        [PreserveSig]
        [DispId(8)]
        int OpenDrawer();
        [PreserveSig]
        [DispId(9)]
        int NullCheck();
        [PreserveSig]
        [DispId(10)]
        int CONf();
        [PreserveSig]
        [DispId(11)]
        int CNAL();
        [PreserveSig]
        [DispId(12)]
        int RepByArt();
        [PreserveSig]
        [DispId(13)]
        int RepByDis();
        /// <summary>
        /// Both dates cross as BSTR text. Their format is not checked here and is sent exactly as
        /// given.
        /// </summary>
        [PreserveSig]
        [DispId(14)]
        int RepByDate([In, MarshalAs(UnmanagedType.BStr)] string BegDate, [In, MarshalAs(UnmanagedType.BStr)] string EndDate);
        [PreserveSig]
        [DispId(15)]
        int RepByDateFull([In, MarshalAs(UnmanagedType.BStr)] string BegDate, [In, MarshalAs(UnmanagedType.BStr)] string EndDate);
        [PreserveSig]
        [DispId(16)]
        int RepByNum([In] int lBegNum, [In] int lEndNum);
        [PreserveSig]
        [DispId(17)]
        int RepByNumFull([In] int lBegNum, [In] int lEndNum);
        [PreserveSig]
        [DispId(18)]
        int LongName([In, MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(19)]
        int SmenBegin([In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string name);
        [PreserveSig]
        [DispId(20)]
        int OpenCheck([In, MarshalAs(UnmanagedType.BStr)] string Department);
        /// <summary>
        /// No [In] is written, but a uint passed by value is in-only anyway.
        /// </summary>
        [PreserveSig]
        [DispId(21)]
        int Display(uint ulSum);
        [PreserveSig]
        [DispId(22)]
        int ClearDisplay();
        /// <summary>
        /// Takes seventeen arguments bound purely by position. Swapping two of the int flags, or
        /// two of the uint amounts, still compiles and sends the values to the wrong slots.
        /// </summary>
        [PreserveSig]
        [DispId(23)]
        int ReturnItem([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] int iTaxV, [In] int iTaxG, [In] int iTaxD, [In] int iTaxE, [In] int iTaxJ, [In] int iTaxZ, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);
        [PreserveSig]
        [DispId(24)]
        int RegistrItem([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] int iTaxV, [In] int iTaxG, [In] int iTaxD, [In] int iTaxE, [In] int iTaxJ, [In] int iTaxZ, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);
        /// <summary>
        /// Has the same leading shape as RegistrItem but only two tax flags, eleven arguments in
        /// all, so calls cannot be switched between the two without reworking the argument list.
        /// </summary>
        [PreserveSig]
        [DispId(25)]
        int RegistrItemEx([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);
        [PreserveSig]
        [DispId(26)]
        int ReturnItemEx([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);
        /// <summary>
        /// Six unsigned amounts come before the flag. The default of true for print is a C#
        /// optional value compiled into each call site, so a call that omits it sends true. COM
        /// interop marshals the bool as VARIANT_BOOL.
        /// </summary>
        [PreserveSig]
        [DispId(27)]
        int CloseCheck([In]uint ulOplata, [In]uint ulReturn, [In]uint ulTara, [In]uint ulCheck, [In]uint ulCredit, [In]uint ulNal, [In]bool print = true);
        [PreserveSig]
        [DispId(28)]
        int SetRetCheckNum([In, MarshalAs(UnmanagedType.BStr)] string Number);
        [PreserveSig]
        [DispId(29)]
        int TextComment([In] int iTopDown, [In] int iPrint, [In] int iBold, [In, MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(30)]
        int ClearComment();

        /// <summary>
        /// Without PreserveSig, a failing return code is thrown as a COMException and the method
        /// returns nothing.
        /// </summary>
        [DispId(31)]
        void Debugger([In] bool bDebug);

        /// <summary>
        /// A get-only property whose BSTR result the marshaler turns into a managed string. A
        /// failure code from the getter throws rather than returning.
        /// </summary>
        [DispId(32)]
        string LastCheckNum { [DispId(32)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// DispId 300 is out of numeric sequence, but the vtable slot comes from declaration order.
        /// This getter therefore still sits directly after LastCheckNum.
        /// </summary>
        [DispId(300)]
        string LastZRepNum { [DispId(300)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The bool read here crosses as VARIANT_BOOL, the default for COM interfaces.
        /// </summary>
        [DispId(33)]
        bool isConnect { [DispId(33)] get; }

        [DispId(34)]
        string Version { [DispId(34)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(35)]
        string Taxes { [DispId(35)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [PreserveSig]
        [DispId(36)]
        int SetARMO([In] int iMode);
        [PreserveSig]
        [DispId(37)]
        int RegistrUniversal([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] int iTaxV, [In] int iTaxG, [In] int iTaxD, [In] int iTaxE, [In] int iTaxJ, [In] int iTaxZ, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);
        [PreserveSig]
        [DispId(38)]
        int ReturnUniversal([In, MarshalAs(UnmanagedType.BStr)] string name, [In]uint ulSum, [In]uint ulPrice, [In]uint ulQnty, [In] int iWeight, [In] int iRound, [In] int iTaxA, [In] int iTaxB, [In] int iTaxV, [In] int iTaxG, [In] int iTaxD, [In] int iTaxE, [In] int iTaxJ, [In] int iTaxZ, [In] uint ulCode, [In, MarshalAs(UnmanagedType.BStr)] string DisName, [In] int lDiscount);

        /// <summary>
        /// Both limits come back as double, not as an integer type.
        /// </summary>
        [DispId(39)]
        double MaxArtCount { [DispId(39)] get; }

        [DispId(40)]
        double MaxArtWeightCount { [DispId(40)] get; }
        /// <summary>
        /// Each of these string getters holds its own vtable slot, even though they differ only by
        /// name and DispId.
        /// </summary>
        [DispId(200)]
        string s1 { [DispId(200)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(201)]
        string s2 { [DispId(201)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(202)]
        string s3 { [DispId(202)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(203)]
        string s4 { [DispId(203)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(204)]
        string s5 { [DispId(204)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(205)]
        string s6 { [DispId(205)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(206)]
        string s7 { [DispId(206)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(207)]
        string s8 { [DispId(207)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(208)]
        string s9 { [DispId(208)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(209)]
        string s10 { [DispId(209)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(210)]
        string s11 { [DispId(210)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [PreserveSig]
        [DispId(211)]
        int CCAS();
        [PreserveSig]
        [DispId(212)]
        int CTIM([In, MarshalAs(UnmanagedType.BStr)] string time);
        [PreserveSig]
        [DispId(213)]
        int GETD();
        [PreserveSig]
        [DispId(214)]
        int PPOD([In] int iMode);
        /// <summary>
        /// Void and not PreserveSig, like Debugger, so failures surface as exceptions.
        /// </summary>
        [DispId(215)]
        void ShowError([In] bool bShow);
        [DispId(216)]
        string LastErrorText { [DispId(216)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [PreserveSig]
        [DispId(217)]
        int GLCN();
        [PreserveSig]
        [DispId(218)]
        int FEED([In] int iLines);
        [PreserveSig]
        [DispId(219)]
        int HDZV();
        /// <summary>
        /// The single bool argument is marshaled as VARIANT_BOOL.
        /// </summary>
        [PreserveSig]
        [DispId(220)]
        int OpenDoc([In] bool bMode);
        [PreserveSig]
        [DispId(221)]
        int PrintDoc();
        [PreserveSig]
        [DispId(222)]
        int NLPR([In] int iTax1, [In] int iTax2);
        /// <summary>
        /// No [In] is written, but a string passed by value is in-only by default.
        /// </summary>
        [PreserveSig]
        [DispId(223)]
        int HEAD([MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(224)]
        int BOTM([MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(225)]
        int INSP([MarshalAs(UnmanagedType.BStr)] string FN, [MarshalAs(UnmanagedType.BStr)] string ID, [MarshalAs(UnmanagedType.BStr)] string INN, [MarshalAs(UnmanagedType.BStr)] string name);
        [PreserveSig]
        [DispId(226)]
        int CUTR([In] int iCutter, [In] int iBeeper);
        [PreserveSig]
        [DispId(227)]
        int SPAS([In, MarshalAs(UnmanagedType.BStr)] string Pass);
        [PreserveSig]
        [DispId(228)]
        int CRES();
        [PreserveSig]
        [DispId(229)]
        int PLIM([In, MarshalAs(UnmanagedType.BStr)] string Lim);
        [PreserveSig]
        [DispId(230)]
        int DLIM([In, MarshalAs(UnmanagedType.BStr)] string Lim);
        [PreserveSig]
        [DispId(231)]
        int CFIS();
        [PreserveSig]
        [DispId(232)]
        int NREP();
        /// <summary>
        /// These getters continue the DispIds from 233 to 241. They are declared after NREP, so
        /// their slots come after it regardless of their names.
        /// </summary>
        [DispId(233)]
        string s12 { [DispId(233)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(234)]
        string s13 { [DispId(234)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(235)]
        string s14 { [DispId(235)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(236)]
        string s15 { [DispId(236)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(237)]
        string s16 { [DispId(237)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(238)]
        string s17 { [DispId(238)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(239)]
        string s18 { [DispId(239)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(240)]
        string s19 { [DispId(240)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(241)]
        string s20 { [DispId(241)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Takes a string and an int in place of openPort's two ints. It is a separate member with
        /// its own slot.
        /// </summary>
        [PreserveSig]
        [DispId(242)]
        int openPortEx([In, MarshalAs(UnmanagedType.BStr)] string IP, [In] int Port);
        [PreserveSig]
        [DispId(243)]
        int PCOD([In] int PlaceBelowFiscalPart, [In] int BarCodeType, [In, MarshalAs(UnmanagedType.BStr)] string BarCode);
        [PreserveSig]
        [DispId(244)]
        int PRAV([In, MarshalAs(UnmanagedType.BStr)] string depName);
        /// <summary>
        /// Price and quantity are unsigned, while Weight and round are signed ints.
        /// </summary>
        [PreserveSig]
        [DispId(245)]
        int AVLS([In]uint price, [In]uint qty, [In] int Weight, [In] int round, [In, MarshalAs(UnmanagedType.BStr)] string name);
        [PreserveSig]
        [DispId(246)]
        int CAVL([In] uint Sum, [In, MarshalAs(UnmanagedType.BStr)] string name);
        [PreserveSig]
        [DispId(247)]
        int AVNS([In] uint Sum, [In] int tax1, [In] int tax2, [In, MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(248)]
        int CLAV([In, MarshalAs(UnmanagedType.BStr)] string depName);
        [PreserveSig]
        [DispId(249)]
        int mAVN([In] uint Sum, [In] int tax1, [In] int tax2, [In, MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(250)]
        int mDIS([In] uint Sum, [In] int tax1, [In] int tax2, [In, MarshalAs(UnmanagedType.BStr)] string text);
        [PreserveSig]
        [DispId(251)]
        int SetEmail([In, MarshalAs(UnmanagedType.BStr)] string email);
        /// <summary>
        /// The missing MarshalAs does not change the marshaling: a string on a COM interface still
        /// crosses as a BSTR by default.
        /// </summary>
        [DispId(252)]
        string LastFiscalNum { [DispId(30)] get; }
        [DispId(253)]
        string LastReceiptPath { [DispId(30)] get; }
        [DispId(254)]
        string LastReceiptId { [DispId(30)] get; }
        [PreserveSig]
        [DispId(255)]
        int PrintCheck([In, MarshalAs(UnmanagedType.BStr)] string id);
        /// <summary>
        /// Nine BSTR strings come before the bool. signatureRequired has no default here, so every
        /// call must supply it.
        /// </summary>
        [PreserveSig]
        [DispId(256)]
        int SetCardData([In, MarshalAs(UnmanagedType.BStr)] string cardMask,
            [In, MarshalAs(UnmanagedType.BStr)] string bankName,
            [In, MarshalAs(UnmanagedType.BStr)] string authCode,
            [In, MarshalAs(UnmanagedType.BStr)] string rrn,
            [In, MarshalAs(UnmanagedType.BStr)] string paymentSystem,
            [In, MarshalAs(UnmanagedType.BStr)] string ownerName,
            [In, MarshalAs(UnmanagedType.BStr)] string terminal,
            [In, MarshalAs(UnmanagedType.BStr)] string acquirerAndSeller,
            [In, MarshalAs(UnmanagedType.BStr)] string receiptNo,
            bool signatureRequired);
        [PreserveSig]
        [DispId(257)]
        int SetPhone([In, MarshalAs(UnmanagedType.BStr)] string phone);
        /// <summary>
        /// Has the same parameter list and print default as CloseCheck but its own DispId and slot,
        /// so the two are distinct calls to the COM object.
        /// </summary>
        [PreserveSig]
        [DispId(258)]
        int CloseCheckExt([In] uint ulOplata,
            [In] uint ulReturn,
            [In] uint ulTara,
            [In] uint ulCheck,
            [In] uint ulCredit,
            [In] uint ulNal,
            [In] bool print = true);
        [PreserveSig]
        [DispId(259)]
        int AddItemBarcode([In, MarshalAs(UnmanagedType.BStr)] string barcode);
        /// <summary>
        /// Puts Sum and PaymentType ahead of SetCardData's fields. Here signatureRequired defaults
        /// to false, so a call that leaves it out sends false.
        /// </summary>
        [PreserveSig]
        [DispId(260)]
        int SetCardDataExt(
            [In] uint Sum,
            [In] int PaymentType,
            [In, MarshalAs(UnmanagedType.BStr)] string cardMask,
            [In, MarshalAs(UnmanagedType.BStr)] string bankName,
            [In, MarshalAs(UnmanagedType.BStr)] string authCode,
            [In, MarshalAs(UnmanagedType.BStr)] string rrn,
            [In, MarshalAs(UnmanagedType.BStr)] string paymentSystem,
            [In, MarshalAs(UnmanagedType.BStr)] string ownerName,
            [In, MarshalAs(UnmanagedType.BStr)] string terminal,
            [In, MarshalAs(UnmanagedType.BStr)] string acquirerAndSeller,
            [In, MarshalAs(UnmanagedType.BStr)] string receiptNo,
            [In] bool signatureRequired = false);
    }
}
