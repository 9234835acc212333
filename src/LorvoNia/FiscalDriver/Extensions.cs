using System.Net.Http;

namespace LorvoNia.FiscalDriver
{
    public static class Extensions
    {
        public static string ContentToString(this HttpContent httpContent)
        {
            var readAsStringAsync = httpContent.ReadAsStringAsync();
            return readAsStringAsync.Result;
        }
    }
}
