// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using Fenlalio.CommonLibrary.Collections;

namespace Fenlalio.CommonLibrary.SOA
{
    /// <summary>
    /// A list sent in a service message.
    /// </summary>
    public class CustomListDataContract<T>
    {
        public CustomListDataContract()
        {
            Items = new CustomList<T>();
        }

        public CustomList<T> Items { get; set; }

        public int Count
        {
            get { return Items.Count; }
        }

        public void Add(T item)
        {
            Items.Add(item);
        }
    }
}
