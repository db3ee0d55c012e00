namespace Fenlalio.Translator.Entities.Core
{
    public class Language : LanguageGenerated
    {
    }
}
