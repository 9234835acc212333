/*
 * Declares an imported COM interface whose members, addressed by dispatch IDs, report a version
 * and return booleans from initialization, port authorization, and printer setup or removal.
 */
using System.Runtime.InteropServices;

namespace Lorvonia.Common
{
    [Guid("266067CE-3EFC-4A1E-A9E0-2C7F3D1DC23C")]
    [ComImport()]
    public interface ILorvoniaKasa
    {
        [DispId(1)]
        string Version { get;}

        [DispId(2)]
        bool Init(bool openShift);

        [DispId(3)]
        bool SetupPrinter(string type, string name, object qrScale = null);

        [DispId(4)]
        bool RemovePrinter();

        [DispId(5)]
        bool InitWithPort(bool openShift, string port);

        [DispId(6)]
        bool AuthWithPort(bool openShift, string port);
    }
}
