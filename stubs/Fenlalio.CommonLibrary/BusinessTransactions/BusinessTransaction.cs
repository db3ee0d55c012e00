// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System;
using Fenlalio.CommonLibrary.Common.Context;

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class ApplicationInfo
    {
        public string ClientApplicationName { get; set; }

        public DateTime ClientApplicationDateTime { get; set; }
    }

    public class SessionInfo
    {
        public string ResponsibleUser { get; set; }

        public string LoggedCompanyCode { get; set; }
    }

    public class ProcessInfo
    {
    }

    /// <summary>
    /// The context of one unit of work. A new object becomes the current context of its thread;
    /// disposing it clears that context. The stand-in keeps only the session, which the audit
    /// stamp reads.
    /// </summary>
    public class BusinessTransaction : IDisposable
    {
        public BusinessTransaction(string name, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, bool isReadOnly = false)
        {
            SessionInfo = sessionInfo;
            CurrentContext = this;
        }

        public static BusinessTransaction CurrentContext
        {
            get { return ThreadContext<BusinessTransaction>.Current; }
            private set { ThreadContext<BusinessTransaction>.Current = value; }
        }

        public SessionInfo SessionInfo { get; private set; }

        public void Dispose()
        {
            if (CurrentContext == this)
            {
                CurrentContext = null;
            }
        }
    }
}
