using Fenlalio.CommonLibrary.Mvc;
using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.Translator.Services.Contracts.Core;

namespace Fenlalio.CommonLibrary.MvcBase.ValueWrappers
{
    /// <summary>
    /// A translator text, read in the current user's language when Value is read.
    /// </summary>
    public class TranslatorValueWrapper : IValueWrapper
    {
        public string ScreenCode { get; set; }

        public SentenceTypeDataContract ScopeCode { get; set; }

        /// <summary>
        /// The master-language text of the sentence when it does not exist yet; may be null.
        /// </summary>
        public IValueWrapper DefaultValue { get; set; }

        public string Value
        {
            get
            {
                return TranslatorManager.GetValue(ScreenCode, UserContext.CurrentUserContext.CurrentLanguage, ScopeCode,
                    DefaultValue == null ? null : DefaultValue.Value);
            }
        }
    }
}
