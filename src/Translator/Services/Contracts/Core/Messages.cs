/*
 * Defines the request and response pairs of CoreServiceClient's operations. Each request derives
 * from RequestMessage and passes the caller's UserContext to its base constructor, carrying either
 * plain fields or a QueryParameters or EntitiesToCreate contract. Each response wraps its result
 * in one property. The service reads into a request's QueryParameters or EntitiesToCreate without
 * a null check, so these must be set before the call.
 */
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

        /// <summary>
        /// Must match a stored code exactly, together with SentenceType.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// A code that matches no language falls back to the master language alone.
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// The same code with a different type is a different sentence, so the type must match too.
        /// </summary>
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

        /// <summary>
        /// Its Code decides the result: null lists every language, and any other value matches that
        /// code exactly.
        /// </summary>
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

        /// <summary>
        /// Items carry no Ids; the created sentences come back in the response with theirs.
        /// </summary>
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

        /// <summary>
        /// Each item must name a sentence and a language by Id, since neither is looked up by code.
        /// </summary>
        public CustomListDataContract<SentenceValueCreateDataContract> EntitiesToCreate { get; set; }
    }

    public class CUDSentenceValueResponseMessage
    {
        public CustomListDataContract<SentenceValueDataContract> CreatedEntities { get; set; }
    }

    public class SentenceGroupSearchRequestMessage : RequestMessage
    {
        public SentenceGroupSearchRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        /// <summary>
        /// Its Code is passed to SQL LIKE as the pattern.
        /// </summary>
        public SentenceGroupSearchQueryParametersDataContract QueryParameters { get; set; }
    }

    public class SentenceGroupSearchResponseMessage
    {
        public CustomListDataContract<SentenceGroupSearchQueryResultSetDataContract> QueryResult { get; set; }
    }

    public class SentenceGroupGetByCodeRequestMessage : RequestMessage
    {
        public SentenceGroupGetByCodeRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        /// <summary>
        /// A group is returned only when both its Code and GroupType match.
        /// </summary>
        public SentenceGroupGetByCodeQueryParametersDataContract QueryParameters { get; set; }
    }

    public class SentenceGroupGetByCodeResponseMessage
    {
        public CustomListDataContract<SentenceGroupSearchQueryResultSetDataContract> QueryResult { get; set; }
    }

    public class SentenceGetAllByLanguageAndGroupRequestMessage : RequestMessage
    {
        public SentenceGetAllByLanguageAndGroupRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        /// <summary>
        /// MasterLanguageId, LanguageId and SentenceGroupId are all used, so each needs a value.
        /// </summary>
        public SentenceGetAllByLanguageAndGroupQueryParametersDataContract QueryParameters { get; set; }
    }

    public class SentenceGetAllByLanguageAndGroupResponseMessage
    {
        public CustomListDataContract<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract> QueryResult { get; set; }
    }

    /// <summary>
    /// Takes no parameters, and the response holds every value of every language.
    /// </summary>
    public class SentenceValueGetAllRequestMessage : RequestMessage
    {
        public SentenceValueGetAllRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }
    }

    public class SentenceValueGetAllResponseMessage
    {
        public CustomListDataContract<SentenceValueDataContract> QueryResult { get; set; }
    }

    /// <summary>
    /// Takes no parameters, and the response lists every stored language.
    /// </summary>
    public class GetAllLanguagesRequestMessage : RequestMessage
    {
        public GetAllLanguagesRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }
    }

    public class GetAllLanguagesResponseMessage
    {
        /// <summary>
        /// Each entry holds only a language's Code and Name.
        /// </summary>
        public CustomListDataContract<LanguageNameAndCodeDataContract> Languages { get; set; }
    }

    public class CUDLanguageRequestMessage : RequestMessage
    {
        public CUDLanguageRequestMessage(UserContext userContext)
            : base(userContext)
        {
        }

        /// <summary>
        /// The languages are saved through CUDLanguageBusinessTransaction within the current
        /// business transaction.
        /// </summary>
        public CustomListDataContract<LanguageCreateDataContract> EntitiesToCreate { get; set; }
    }

    public class CUDLanguageResponseMessage
    {
        /// <summary>
        /// Built from the saved Language objects, including each FallBackLanguageId but without
        /// audit fields.
        /// </summary>
        public CustomListDataContract<LanguageDataContract> CreatedEntities { get; set; }
    }
}
