/*
 * Adds a synchronous reader for an HTTP body, blocking on ReadAsStringAsync until the whole text
 * is available.
 */
using System.Net.Http;

namespace LorvoNia.FiscalDriver
{
    public static class Extensions
    {
        public static string ContentToString(this HttpContent httpContent)
        {
            return httpContent.ReadAsStringAsync().Result;
        }
    }
}
