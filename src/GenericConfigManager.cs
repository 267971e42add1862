/*
 * Reads the API key from appSettings once, when the type is initialized; it is null if the setting
 * is absent.
 */
using System.Configuration;

namespace eBuzz.Common
{
    public static class GenericConfigManager
    {
        public static readonly string EBUZZ_API_KEY = ConfigurationManager.AppSettings["EBUZZ_API_KEY"];
    }
}
