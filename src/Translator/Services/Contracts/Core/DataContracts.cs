/*
 * Defines the plain data contracts the core service exchanges: two enums mirroring the entity
 * enums, and property-only classes for languages, sentences, values and groups in create, result
 * and query-parameter forms. CoreServiceClient converts between these and the entities with
 * numeric casts, so each enum member must keep the number of its entity counterpart.
 */
using System;

namespace Fenlalio.Translator.Services.Contracts.Core
{
    /// <summary>
    /// The service's form of SentenceTypeEnum: the same names and numbers.
    /// </summary>
    public enum SentenceTypeDataContract
    {
        /// <summary>
        /// CoreServiceClient casts between this enum and SentenceTypeEnum by number. A number with
        /// no counterpart passes through the cast unchanged rather than failing.
        /// </summary>
        BaseSentence = 0,
        Generic = 1,
        PageTitle = 2,
        Title1 = 3,
        GridTitle = 4,
        Label = 5,
        HelpText = 6,
        ShortText = 7,
        Either = 8,
        TextComments = 9,
        GeoLocation = 10,
    }

    /// <summary>
    /// The service's form of SentenceGroupTypeEnum: the same names and numbers.
    /// </summary>
    public enum SentenceGroupTypeDataContract
    {
        /// <summary>
        /// The cast to SentenceGroupTypeEnum also goes by number, so these numbers must stay equal
        /// to the entity's.
        /// </summary>
        Label = 0,
        LabelNrf = 1,
        Layout = 2,
        LoadedFromDataBaseClient = 3,
    }

    public class LanguageDataContract
    {
        public Int64 Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsHorizontal { get; set; }

        /// <summary>
        /// LanguageChain follows this Id to the next language. A null value ends the chain before
        /// the master is appended.
        /// </summary>
        public Int64? FallBackLanguageId { get; set; }

        /// <summary>
        /// Filled only when GetLanguageByCode is asked for audit fields, and null in every other
        /// response.
        /// </summary>
        public string LastModifiedBy { get; set; }

        public DateTime? LastModifiedOn { get; set; }
    }

    public class LanguageSearchQueryParametersDataContract
    {
        /// <summary>
        /// The language's code; null finds every language.
        /// </summary>
        public string Code { get; set; }
    }

    /// <summary>
    /// There is no Id and no group here, so sentences created from this contract belong to no
    /// group.
    /// </summary>
    public class SentenceCreateDataContract
    {
        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The sentence whose value ResolveValue tries next when this sentence has none in the
        /// chain's languages.
        /// </summary>
        public Int64? FallBackSentenceId { get; set; }

        public SentenceTypeDataContract SentenceType { get; set; }
    }

    public class SentenceDataContract
    {
        public Int64 Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public Int64? FallBackSentenceId { get; set; }

        public SentenceTypeDataContract SentenceType { get; set; }
    }

    /// <summary>
    /// CUDSentenceValue copies these Ids as given, without looking up the sentence or language.
    /// </summary>
    public class SentenceValueCreateDataContract
    {
        public Int64 LanguageId { get; set; }

        public Int64 SentenceId { get; set; }

        public string Value { get; set; }
    }

    public class SentenceValueDataContract
    {
        public Int64 Id { get; set; }

        public Int64 SentenceId { get; set; }

        public Int64 LanguageId { get; set; }

        public string Value { get; set; }
    }

    public class LanguageCreateDataContract
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsHorizontal { get; set; }

        public Int64? FallBackLanguageId { get; set; }
    }

    /// <summary>
    /// Returned by GetAllLanguages, which needs nothing more than code and name.
    /// </summary>
    public class LanguageNameAndCodeDataContract
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }

    public class SentenceGroupSearchQueryParametersDataContract
    {
        /// <summary>
        /// A pattern of group codes, with % as the wildcard (SQL LIKE).
        /// </summary>
        public string Code { get; set; }
    }

    public class SentenceGroupGetByCodeQueryParametersDataContract
    {
        public string Code { get; set; }

        public SentenceGroupTypeDataContract GroupType { get; set; }
    }

    public class SentenceGroupSearchQueryResultSetDataContract
    {
        public Int64 Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public SentenceGroupTypeDataContract GroupType { get; set; }
    }

    public class SentenceGetAllByLanguageAndGroupQueryParametersDataContract
    {
        /// <summary>
        /// Appended at the end of the language chain, unless the fallbacks already reached it.
        /// </summary>
        public Int64 MasterLanguageId { get; set; }

        /// <summary>
        /// The first language tried, before its fallback languages.
        /// </summary>
        public Int64 LanguageId { get; set; }

        /// <summary>
        /// Only sentences whose group_id equals this Id are returned.
        /// </summary>
        public Int64 SentenceGroupId { get; set; }
    }

    public class SentenceGetAllByLanguageAndGroupQueryResultSetDataContract
    {
        public string SentenceCode { get; set; }

        public SentenceTypeDataContract SentenceType { get; set; }

        /// <summary>
        /// The sentence's text in the language, resolved as GetSentenceValue does; an empty stored
        /// text stays empty, and null means that no text was found.
        /// </summary>
        public string FallbackValueText { get; set; }
    }
}
