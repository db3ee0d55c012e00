// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Fenlalio.CommonLibrary.Helpers
{
    /// <summary>
    /// The cultures an application offers, by culture name (en-US).
    /// </summary>
    public static class CommonCultureHelper
    {
        public static Dictionary<string, CultureInfo> AllowedLanguages { get; private set; }

        public static string[] AllowedLanguageCodes { get; private set; }

        /// <summary>
        /// Replaces the allowed cultures; null clears both collections.
        /// </summary>
        public static void LoadAllowedLanguages(IEnumerable<CultureInfo> cultures)
        {
            AllowedLanguages = cultures == null ? null : cultures.ToDictionary(culture => culture.Name);
            AllowedLanguageCodes = AllowedLanguages == null ? null : AllowedLanguages.Keys.ToArray();
        }
    }
}
