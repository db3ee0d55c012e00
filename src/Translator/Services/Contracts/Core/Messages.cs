using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.CommonLibrary.SOA;

namespace Fenlalio.Translator.Services.Contracts.Core
{
    public class GetSentenceValueRequestMessage : RequestMessage
    {
        public GetSentenceValueRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        public string Code { get; set; }

        public string LanguageCode { get; set; }

        public SentenceTypeDataContract SentenceType { get; set; }
    }

    public class GetSentenceValueResponseMessage
    {
        /// <summary>
        /// The sentence's text in the language; null when the sentence is unknown or its text is
        /// empty.
        /// </summary>
        public SentenceValueDataContract Value { get; set; }
    }

    public class LanguageSearchRequestMessage : RequestMessage
    {
        public LanguageSearchRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        public LanguageSearchQueryParametersDataContract QueryParameters { get; set; }
    }

    public class LanguageSearchResponseMessage
    {
        public CustomListDataContract<LanguageDataContract> QueryResult { get; set; }
    }

    public class CUDSentenceRequestMessage : RequestMessage
    {
        public CUDSentenceRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        public CustomListDataContract<SentenceCreateDataContract> EntitiesToCreate { get; set; }
    }

    public class CUDSentenceResponseMessage
    {
        public CustomListDataContract<SentenceDataContract> CreatedEntities { get; set; }
    }

    public class CUDSentenceValueRequestMessage : RequestMessage
    {
        public CUDSentenceValueRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        public CustomListDataContract<SentenceValueCreateDataContract> EntitiesToCreate { get; set; }
    }

    public class CUDSentenceValueResponseMessage
    {
        public CustomListDataContract<SentenceValueDataContract> CreatedEntities { get; set; }
    }
}
