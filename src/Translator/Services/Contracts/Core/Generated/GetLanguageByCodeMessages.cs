using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.CommonLibrary.SOA;

namespace Fenlalio.Translator.Services.Contracts.Core.Generated
{
    public class GetLanguageByCodeRequestMessage : RequestMessage
    {
        public GetLanguageByCodeRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        public string Code { get; set; }

        /// <summary>
        /// Whether the result carries LastModifiedBy and LastModifiedOn.
        /// </summary>
        public bool GetAuditFields { get; set; }
    }

    public class GetLanguageByCodeResponseMessage
    {
        /// <summary>
        /// The language; null when no language has the code.
        /// </summary>
        public LanguageDataContract QueryResult { get; set; }
    }
}
