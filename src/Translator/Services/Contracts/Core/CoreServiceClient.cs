/*
 * Answers the translator service's requests directly over the entity repositories. Queries turn
 * entities into data contracts, and create operations build entities from the request, save them
 * and return them from the same objects. Text lookups share two helpers: LanguageChain builds the
 * ordered list of language Ids to try, and ResolveValue walks a sentence and its fallback
 * sentences, taking the value in the earliest language of that list. The client keeps no state, so
 * Dispose has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.SOA;
using Fenlalio.Translator.Entities.Core;
using Fenlalio.Translator.Entities.Core.BusinessTransactions;
using Fenlalio.Translator.Services.Contracts.Core.Generated;

namespace Fenlalio.Translator.Services.Contracts.Core
{
    /// <summary>
    /// The client of the core service. Each operation runs in process, on the caller's thread, over
    /// the entities' repositories, so it joins the caller's TransactionScope.
    /// </summary>
    public class CoreServiceClient : IDisposable
    {
        /// <summary>
        /// The master language: the last language a text falls back to.
        /// </summary>
        public const string MasterLanguageCode = "en-us";

        public void Dispose()
        {
        }

        /// <summary>
        /// A sentence is found by code and type together, and an empty response comes back when
        /// none matches.
        /// </summary>
        public GetSentenceValueResponseMessage GetSentenceValue(GetSentenceValueRequestMessage request)
        {
            var response = new GetSentenceValueResponseMessage();
            var sentence = Sentence.Repository
                .Query("code = @p0 AND sentence_type = @p1", request.Code, (SentenceTypeEnum)request.SentenceType)
                .FirstOrDefault();
            if (sentence == null)
            {
                return response;
            }

            // An unknown language code gives a null Id, so the chain holds only the master
            // language.
            var language = Language.Repository.GetByCode(request.LanguageCode);
            // The master language must be stored, or master.Id throws a NullReferenceException on
            // the next line.
            var master = Language.Repository.GetByCode(MasterLanguageCode);
            var value = ResolveValue(sentence, LanguageChain(language == null ? (Int64?)null : language.Id, master.Id));
            // A resolved but empty text is dropped here, so Value stays null.
            // SentenceGetAllByLanguageAndGroup keeps such a text instead.
            if (value != null && !String.IsNullOrEmpty(value.Value))
            {
                response.Value = ToDataContract(value);
            }
            return response;
        }

        /// <summary>
        /// GetAuditFields decides whether LastModifiedBy and LastModifiedOn are filled.
        /// </summary>
        public GetLanguageByCodeResponseMessage GetLanguageByCode(GetLanguageByCodeRequestMessage request)
        {
            var language = Language.Repository.GetByCode(request.Code);
            return new GetLanguageByCodeResponseMessage
            {
                QueryResult = language == null ? null : ToDataContract(language, request.GetAuditFields),
            };
        }

        public LanguageSearchResponseMessage LanguageSearch(LanguageSearchRequestMessage request)
        {
            var code = request.QueryParameters.Code;
            // Query("TRUE") matches every row. An empty-string code is not null, so it only
            // matches a stored empty code.
            var languages = code == null ? Language.Repository.Query("TRUE") : Language.Repository.Query("code = @p0", code);
            var response = new LanguageSearchResponseMessage { QueryResult = new CustomListDataContract<LanguageDataContract>() };
            response.QueryResult.Items.AddRange(languages.Select(language => ToDataContract(language, false)));
            return response;
        }

        public CUDSentenceResponseMessage CUDSentence(CUDSentenceRequestMessage request)
        {
            // The request carries no Ids or group, so each sentence is created with Group and
            // GroupId null.
            var sentences = request.EntitiesToCreate.Items
                .Select(entity => new Sentence
                {
                    Code = entity.Code,
                    Description = entity.Description,
                    FallBackSentenceId = entity.FallBackSentenceId,
                    SentenceType = (SentenceTypeEnum)entity.SentenceType,
                })
                .ToList();
            Sentence.Repository.Save(sentences);

            var response = new CUDSentenceResponseMessage { CreatedEntities = new CustomListDataContract<SentenceDataContract>() };
            // The response is built from the same entity objects after Save, so it carries
            // whatever Id saving gave them.
            response.CreatedEntities.Items.AddRange(sentences.Select(sentence => new SentenceDataContract
            {
                Id = sentence.Id,
                Code = sentence.Code,
                Description = sentence.Description,
                FallBackSentenceId = sentence.FallBackSentenceId,
                SentenceType = (SentenceTypeDataContract)sentence.SentenceType,
            }));
            return response;
        }

        public CUDSentenceValueResponseMessage CUDSentenceValue(CUDSentenceValueRequestMessage request)
        {
            // SentenceId is set without a Sentence object, so the SentenceId getter returns
            // exactly this number.
            var values = request.EntitiesToCreate.Items
                .Select(entity => new SentenceValue
                {
                    SentenceId = entity.SentenceId,
                    LanguageId = entity.LanguageId,
                    Value = entity.Value,
                })
                .ToList();
            SentenceValue.Repository.Save(values);

            var response = new CUDSentenceValueResponseMessage { CreatedEntities = new CustomListDataContract<SentenceValueDataContract>() };
            response.CreatedEntities.Items.AddRange(values.Select(ToDataContract));
            return response;
        }

        public GetAllLanguagesResponseMessage GetAllLanguages(GetAllLanguagesRequestMessage request)
        {
            var response = new GetAllLanguagesResponseMessage { Languages = new CustomListDataContract<LanguageNameAndCodeDataContract>() };
            // Only code and name are returned, for every stored language.
            response.Languages.Items.AddRange(Language.Repository.Query("TRUE").Select(language => new LanguageNameAndCodeDataContract
            {
                Code = language.Code,
                Name = language.Name,
            }));
            return response;
        }

        public SentenceGroupSearchResponseMessage SentenceGroupSearch(SentenceGroupSearchRequestMessage request)
        {
            // The request code is used as the LIKE pattern unchanged, so a code without wildcards
            // matches only itself.
            var groups = SentenceGroup.Repository.Query("code LIKE @p0", request.QueryParameters.Code);
            return new SentenceGroupSearchResponseMessage { QueryResult = ToDataContracts(groups) };
        }

        public SentenceGroupGetByCodeResponseMessage SentenceGroupGetByCode(SentenceGroupGetByCodeRequestMessage request)
        {
            // The cast keeps the number, which matches because both group enums share their
            // numbers.
            var groups = SentenceGroup.Repository.Query("code = @p0 AND group_type = @p1",
                request.QueryParameters.Code, (SentenceGroupTypeEnum)request.QueryParameters.GroupType);
            return new SentenceGroupGetByCodeResponseMessage { QueryResult = ToDataContracts(groups) };
        }

        public SentenceGetAllByLanguageAndGroupResponseMessage SentenceGetAllByLanguageAndGroup(SentenceGetAllByLanguageAndGroupRequestMessage request)
        {
            var parameters = request.QueryParameters;
            // The chain is built once and reused for every sentence of the group. For example,
            // language 3 falling back to 2, with master 1, gives [3, 2, 1].
            var languageIds = LanguageChain(parameters.LanguageId, parameters.MasterLanguageId);
            var response = new SentenceGetAllByLanguageAndGroupResponseMessage
            {
                QueryResult = new CustomListDataContract<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract>(),
            };
            // Only sentences whose group_id equals the group's Id are listed. A sentence with no
            // value anywhere in its chain gets a null FallbackValueText.
            foreach (var sentence in Sentence.Repository.Query("group_id = @p0", parameters.SentenceGroupId))
            {
                var value = ResolveValue(sentence, languageIds);
                response.QueryResult.Add(new SentenceGetAllByLanguageAndGroupQueryResultSetDataContract
                {
                    SentenceCode = sentence.Code,
                    SentenceType = (SentenceTypeDataContract)sentence.SentenceType,
                    FallbackValueText = value == null ? null : value.Value,
                });
            }
            return response;
        }

        public SentenceValueGetAllResponseMessage SentenceValueGetAll(SentenceValueGetAllRequestMessage request)
        {
            var response = new SentenceValueGetAllResponseMessage { QueryResult = new CustomListDataContract<SentenceValueDataContract>() };
            response.QueryResult.Items.AddRange(SentenceValue.Repository.Query("TRUE").Select(ToDataContract));
            return response;
        }

        /// <summary>
        /// Creates the languages through CUDLanguageBusinessTransaction, in the current business
        /// transaction.
        /// </summary>
        public CUDLanguageResponseMessage CUDLanguage(CUDLanguageRequestMessage request)
        {
            // CUDLanguageBusinessTransactionInput takes a CustomList, so the request items are
            // copied into one.
            var languages = new CustomList<Language>();
            languages.AddRange(request.EntitiesToCreate.Items.Select(entity => new Language
            {
                Code = entity.Code,
                Name = entity.Name,
                Description = entity.Description,
                IsHorizontal = entity.IsHorizontal,
                FallBackLanguageId = entity.FallBackLanguageId,
            }));
            // The transaction receives the ambient BusinessTransaction.CurrentContext.
            var bt = new CUDLanguageBusinessTransaction(BusinessTransaction.CurrentContext)
            {
                Input = new CUDLanguageBusinessTransactionInput { EntitiesToCreate = languages },
            };
            bt.Execute();

            var response = new CUDLanguageResponseMessage { CreatedEntities = new CustomListDataContract<LanguageDataContract>() };
            // Output.CreatedEntities is the list built above, so the response reads the Ids from
            // the same Language objects.
            response.CreatedEntities.Items.AddRange(bt.Output.CreatedEntities.Select(language => ToDataContract(language, false)));
            return response;
        }

        /// <summary>
        /// The languages a text is looked for in, in order: the language, its fallback languages
        /// in turn, then the master language.
        /// </summary>
        private static List<Int64> LanguageChain(Int64? languageId, Int64 masterLanguageId)
        {
            var languageIds = new List<Int64>();
            // The Contains check stops at the first repeated Id. For example, if 5 falls back to 4
            // and 4 back to 5, the loop adds 5 and 4, then stops on 5. A null FallBackLanguageId
            // ends the loop as well.
            for (var id = languageId; id.HasValue && !languageIds.Contains(id.Value); id = Language.Repository.GetById(id.Value).FallBackLanguageId)
            {
                languageIds.Add(id.Value);
            }
            // The master is appended last unless a fallback already reached it. For example, with
            // 5 falling back to 1 and master 1, the chain is [5, 1] and not [5, 1, 1].
            if (!languageIds.Contains(masterLanguageId))
            {
                languageIds.Add(masterLanguageId);
            }
            return languageIds;
        }

        /// <summary>
        /// The value that gives the sentence's text: its value in the first language of the chain
        /// that has one, else the same for its fallback sentence. A stored empty text counts; null
        /// when no value is found.
        /// </summary>
        private static SentenceValue ResolveValue(Sentence sentence, List<Int64> languageIds)
        {
            while (sentence != null)
            {
                // A single query fetches the sentence's values in every language of the chain at
                // once.
                var values = SentenceValue.Repository.Query("sentence_id = @p0 AND language_id = ANY(@p1)", sentence.Id, languageIds.ToArray());
                // Values are ranked by their language's position in the chain. With chain [5, 4,
                // 1] and values in languages 1 and 4, the indexes are 2 and 1, so language 4's
                // value wins.
                var value = values.OrderBy(entry => languageIds.IndexOf(entry.LanguageId)).FirstOrDefault();
                if (value != null)
                {
                    return value;
                }
                // The next sentence is tried only after no language in the chain had a value, and
                // a sentence without FallBackSentenceId ends the walk with null.
                sentence = sentence.FallBackSentenceId.HasValue ? Sentence.Repository.GetById(sentence.FallBackSentenceId.Value) : null;
            }
            return null;
        }

        /// <summary>
        /// When withAuditFields is false, LastModifiedBy and LastModifiedOn stay null.
        /// </summary>
        private static LanguageDataContract ToDataContract(Language language, bool withAuditFields)
        {
            return new LanguageDataContract
            {
                Id = language.Id,
                Code = language.Code,
                Name = language.Name,
                Description = language.Description,
                IsHorizontal = language.IsHorizontal,
                FallBackLanguageId = language.FallBackLanguageId,
                LastModifiedBy = withAuditFields ? language.LastModifiedBy : null,
                LastModifiedOn = withAuditFields ? language.LastModifiedOn : null,
            };
        }

        /// <summary>
        /// SentenceGroupSearch and SentenceGroupGetByCode both answer with this result type, so
        /// they share the conversion.
        /// </summary>
        private static CustomListDataContract<SentenceGroupSearchQueryResultSetDataContract> ToDataContracts(List<SentenceGroup> groups)
        {
            var result = new CustomListDataContract<SentenceGroupSearchQueryResultSetDataContract>();
            result.Items.AddRange(groups.Select(group => new SentenceGroupSearchQueryResultSetDataContract
            {
                Id = group.Id,
                Code = group.Code,
                Description = group.Description,
                GroupType = (SentenceGroupTypeDataContract)group.GroupType,
            }));
            return result;
        }

        private static SentenceValueDataContract ToDataContract(SentenceValue value)
        {
            return new SentenceValueDataContract
            {
                Id = value.Id,
                SentenceId = value.SentenceId,
                LanguageId = value.LanguageId,
                Value = value.Value,
            };
        }
    }
}
