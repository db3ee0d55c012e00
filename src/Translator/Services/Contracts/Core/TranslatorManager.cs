using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Helpers;
using Fenlalio.CommonLibrary.MvcLib.Helpers;
using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.CommonLibrary.SOA;
using Fenlalio.Translator.Services.Contracts.Core.Generated;

namespace Fenlalio.Translator.Services.Contracts.Core
{
    /// <summary>
    /// The client side of the translator: a cache of texts by language code, sentence code and
    /// sentence type, filled through CoreServiceClient.
    /// </summary>
    public static class TranslatorManager
    {
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<Tuple<string, SentenceTypeDataContract>, string>> cache =
            new ConcurrentDictionary<string, ConcurrentDictionary<Tuple<string, SentenceTypeDataContract>, string>>();

        public static void CleanCache()
        {
            cache.Clear();
        }

        /// <summary>
        /// The cached text; null when it is not cached.
        /// </summary>
        public static string GetValueFromCache(string code, string languageCode, SentenceTypeDataContract type)
        {
            ConcurrentDictionary<Tuple<string, SentenceTypeDataContract>, string> values;
            string value;
            return cache.TryGetValue(languageCode, out values) && values.TryGetValue(Tuple.Create(code, type), out value) ? value : null;
        }

        public static int CountCachedValues(string languageCode)
        {
            ConcurrentDictionary<Tuple<string, SentenceTypeDataContract>, string> values;
            return cache.TryGetValue(languageCode, out values) ? values.Count : 0;
        }

        /// <summary>
        /// Loads the texts of a group's sentences in a language into the cache and returns them;
        /// null when no group has the code.
        /// </summary>
        public static CustomList<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract> GetValuesByGroup(string groupCode, string languageCode)
        {
            using (var client = new CoreServiceClient())
            {
                var group = SearchGroups(client, groupCode).FirstOrDefault(entry => entry.Code == groupCode);
                return group == null ? null : LoadGroups(client, new[] { group.Id }, languageCode);
            }
        }

        /// <summary>
        /// Loads into the cache the texts of every group whose code starts with the application's
        /// name and a dot, in the language or, when languageCode is null, in every language; only
        /// groups of groupType when it is given.
        /// </summary>
        public static void FillCacheByApplication(string application, string languageCode, SentenceGroupTypeDataContract? groupType)
        {
            using (var client = new CoreServiceClient())
            {
                var groupIds = SearchGroups(client, application + ".%")
                    .Where(group => groupType == null || group.GroupType == groupType)
                    .Select(group => group.Id)
                    .ToList();
                var languageCodes = new List<string> { languageCode };
                if (languageCode == null)
                {
                    var languages = client.GetAllLanguages(new GetAllLanguagesRequestMessage(UserContext.CurrentUserContext)).Languages.Items;
                    languageCodes = languages.Select(language => language.Code).ToList();
                }
                foreach (var code in languageCodes)
                {
                    LoadGroups(client, groupIds, code);
                }
            }
        }

        /// <summary>
        /// The text of a sentence in a language: from the cache, else from the service. A sentence
        /// the service has no text for is created with defaultValue as its master-language text,
        /// when a default is given; else the text is String.Empty and nothing is cached.
        /// </summary>
        public static string GetValue(string code, string languageCode, SentenceTypeDataContract type, string defaultValue)
        {
            var value = GetValueFromCache(code, languageCode, type);
            if (value != null)
            {
                return value;
            }

            using (var client = new CoreServiceClient())
            {
                var request = new GetSentenceValueRequestMessage(UserContext.CurrentUserContext)
                {
                    Code = code,
                    LanguageCode = languageCode,
                    SentenceType = type,
                };
                var response = client.GetSentenceValue(request);
                value = response.Value == null ? null : response.Value.Value;
                if (value == null)
                {
                    if (defaultValue == null)
                    {
                        return String.Empty;
                    }
                    CreateSentence(client, code, type, defaultValue);
                    value = defaultValue;
                }
            }
            AddToCache(code, languageCode, type, value);
            return value;
        }

        /// <summary>
        /// Loads the non-horizontal languages as the allowed cultures; a language with a fallback
        /// language counts only when allowAlternateLanguages.
        /// </summary>
        public static void LoadLanguages(bool allowAlternateLanguages)
        {
            var languages = SearchLanguages(allowAlternateLanguages).Where(language => !language.IsHorizontal);
            CommonCultureHelper.LoadAllowedLanguages(languages.Select(language => CultureInfo.GetCultureInfo(language.Code)).ToList());
        }

        /// <summary>
        /// Loads the codes of the horizontal languages as the scopes; a language with a fallback
        /// language counts only when allowAlternateLanguages.
        /// </summary>
        public static void LoadScopes(bool allowAlternateLanguages)
        {
            var scopes = SearchLanguages(allowAlternateLanguages).Where(language => language.IsHorizontal);
            MvcCultureHelper.LoadScopes(scopes.Select(language => language.Code).ToList());
        }

        private static List<LanguageDataContract> SearchLanguages(bool allowAlternateLanguages)
        {
            using (var client = new CoreServiceClient())
            {
                var request = new LanguageSearchRequestMessage(UserContext.CurrentUserContext)
                {
                    QueryParameters = new LanguageSearchQueryParametersDataContract(),
                };
                return client.LanguageSearch(request).QueryResult.Items
                    .Where(language => allowAlternateLanguages || !language.FallBackLanguageId.HasValue)
                    .ToList();
            }
        }

        private static CustomList<SentenceGroupSearchQueryResultSetDataContract> SearchGroups(CoreServiceClient client, string codePattern)
        {
            var request = new SentenceGroupSearchRequestMessage(UserContext.CurrentUserContext)
            {
                QueryParameters = new SentenceGroupSearchQueryParametersDataContract { Code = codePattern },
            };
            return client.SentenceGroupSearch(request).QueryResult.Items;
        }

        /// <summary>
        /// Reads the texts of the groups' sentences in the language, caches each one found and
        /// returns them all.
        /// </summary>
        private static CustomList<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract> LoadGroups(CoreServiceClient client, IEnumerable<Int64> groupIds, string languageCode)
        {
            var masterLanguageId = GetLanguage(client, CoreServiceClient.MasterLanguageCode).Id;
            var languageId = GetLanguage(client, languageCode).Id;
            var sentences = new CustomList<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract>();
            foreach (var groupId in groupIds)
            {
                var request = new SentenceGetAllByLanguageAndGroupRequestMessage(UserContext.CurrentUserContext)
                {
                    QueryParameters = new SentenceGetAllByLanguageAndGroupQueryParametersDataContract
                    {
                        MasterLanguageId = masterLanguageId,
                        LanguageId = languageId,
                        SentenceGroupId = groupId,
                    },
                };
                sentences.AddRange(client.SentenceGetAllByLanguageAndGroup(request).QueryResult.Items);
            }
            foreach (var sentence in sentences.Where(entry => entry.FallbackValueText != null))
            {
                AddToCache(sentence.SentenceCode, languageCode, sentence.SentenceType, sentence.FallbackValueText);
            }
            return sentences;
        }

        private static void AddToCache(string code, string languageCode, SentenceTypeDataContract type, string value)
        {
            var values = cache.GetOrAdd(languageCode, key => new ConcurrentDictionary<Tuple<string, SentenceTypeDataContract>, string>());
            values[Tuple.Create(code, type)] = value;
        }

        private static LanguageDataContract GetLanguage(CoreServiceClient client, string languageCode)
        {
            var request = new GetLanguageByCodeRequestMessage(UserContext.CurrentUserContext)
            {
                Code = languageCode,
            };
            return client.GetLanguageByCode(request).QueryResult;
        }

        /// <summary>
        /// Creates the sentence, with no group, and its master-language value.
        /// </summary>
        private static void CreateSentence(CoreServiceClient client, string code, SentenceTypeDataContract type, string masterValue)
        {
            var sentenceRequest = new CUDSentenceRequestMessage(UserContext.CurrentUserContext)
            {
                EntitiesToCreate = new CustomListDataContract<SentenceCreateDataContract>(),
            };
            sentenceRequest.EntitiesToCreate.Add(new SentenceCreateDataContract
            {
                Code = code,
                Description = String.Empty,
                SentenceType = type,
            });
            var sentence = client.CUDSentence(sentenceRequest).CreatedEntities.Items.First();

            var valueRequest = new CUDSentenceValueRequestMessage(UserContext.CurrentUserContext)
            {
                EntitiesToCreate = new CustomListDataContract<SentenceValueCreateDataContract>(),
            };
            valueRequest.EntitiesToCreate.Add(new SentenceValueCreateDataContract
            {
                LanguageId = GetLanguage(client, CoreServiceClient.MasterLanguageCode).Id,
                SentenceId = sentence.Id,
                Value = masterValue,
            });
            client.CUDSentenceValue(valueRequest);
        }
    }
}
