// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using Fenlalio.CommonLibrary.Mvc;

namespace Fenlalio.CommonLibrary.MvcLib.Expressions
{
    public class StringValueWrapper : IValueWrapper
    {
        public StringValueWrapper(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
