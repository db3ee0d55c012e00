// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System;

namespace Fenlalio.CommonLibrary.Common.Context
{
    /// <summary>
    /// Holds the current object of one type for the running thread, such as the current business
    /// transaction or user context.
    /// </summary>
    public static class ThreadContext<T> where T : class
    {
        [ThreadStatic]
        private static T current;

        public static T Current
        {
            get { return current; }
            set { current = value; }
        }
    }
}
