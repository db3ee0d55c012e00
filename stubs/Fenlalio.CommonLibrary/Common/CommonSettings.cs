// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System;

namespace Fenlalio.CommonLibrary.Common
{
    /// <summary>
    /// Settings shared by every application. The connection string and the client address come
    /// from the environment variables TRANSLATOR_DB and TRANSLATOR_IP_ADDRESS when they are set.
    /// </summary>
    public static class CommonSettings
    {
        public static string ApplicationName
        {
            get { return "Translator"; }
        }

        public static string SystemUserCode
        {
            get { return "system"; }
        }

        public static string SystemCompanyCode
        {
            get { return "system"; }
        }

        public static string IpAddress
        {
            get { return Environment.GetEnvironmentVariable("TRANSLATOR_IP_ADDRESS") ?? "127.0.0.1"; }
        }

        public static string ConnectionString
        {
            get { return Environment.GetEnvironmentVariable("TRANSLATOR_DB") ?? "Host=localhost;Username=translator;Password=translator;Database=translator"; }
        }
    }
}
