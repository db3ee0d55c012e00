// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
namespace Fenlalio.CommonLibrary.Mvc
{
    /// <summary>
    /// A text that a view shows, known now or looked up when it is read.
    /// </summary>
    public interface IValueWrapper
    {
        string Value { get; }
    }
}
