// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using Fenlalio.CommonLibrary.Common.Context;

namespace Fenlalio.CommonLibrary.MvcLib.STS
{
    /// <summary>
    /// The signed-in user of the running thread. The stand-in keeps only what Translator reads:
    /// the current language and culture.
    /// </summary>
    public class UserContext
    {
        public UserContext(string ipAddress, string userName, string userLogin, string userDisplayName)
        {
        }

        public static UserContext CurrentUserContext
        {
            get { return ThreadContext<UserContext>.Current; }
            set { ThreadContext<UserContext>.Current = value; }
        }

        public string CurrentLanguage { get; set; }

        public string CultureCode { get; set; }
    }
}
