// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using Fenlalio.CommonLibrary.MvcLib.STS;

namespace Fenlalio.CommonLibrary.SOA
{
    /// <summary>
    /// The base of the service's request messages: each carries the user context it is sent in.
    /// </summary>
    public abstract class RequestMessage
    {
        protected RequestMessage(UserContext userContext)
        {
            UserContext = userContext;
        }

        public UserContext UserContext { get; private set; }
    }
}
