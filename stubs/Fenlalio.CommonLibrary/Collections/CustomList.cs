// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System.Collections.Generic;

namespace Fenlalio.CommonLibrary.Collections
{
    public class CustomList<T> : List<T>
    {
    }
}
