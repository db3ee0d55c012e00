// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System.Collections.Generic;

namespace Fenlalio.CommonLibrary.Entities
{
    public class EntityList<T> : List<T> where T : BaseEntity
    {
    }
}
