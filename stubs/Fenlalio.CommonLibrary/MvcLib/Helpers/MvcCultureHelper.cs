// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System.Collections.Generic;
using System.Linq;

namespace Fenlalio.CommonLibrary.MvcLib.Helpers
{
    /// <summary>
    /// The scope codes (horizontal languages) an application offers.
    /// </summary>
    public static class MvcCultureHelper
    {
        public static string[] ScopeCodes { get; private set; }

        /// <summary>
        /// Replaces the scope codes; null clears them.
        /// </summary>
        public static void LoadScopes(IEnumerable<string> codes)
        {
            ScopeCodes = codes == null ? null : codes.ToArray();
        }
    }
}
