/*
 * Integration tests for the translator: they read sentence values, languages and scopes through
 * the core service client, the value wrapper and the static loaders, and compare them with
 * expected English text. SetUp installs a user context in the master language and opens a business
 * transaction, and TearDown clears the context and disposes that transaction. Both clear the
 * translator cache, so a value cached by one test cannot satisfy a lookup in another. Most checks
 * go through AssertMasterValue, which passes through AssertValue to CallGetSentenceValueBTM, so
 * each assertion is one service round trip. Some tests persist sentences under a fresh GUID code,
 * so repeated runs never collide on an existing row.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Common.Context;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Helpers;
using Fenlalio.CommonLibrary.MvcBase.ValueWrappers;
using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.Translator.DataBase.Loader;
using Fenlalio.Translator.Entities.Core;
using Fenlalio.Translator.Services.Contracts.Core;
using Fenlalio.Translator.Services.Contracts.Core.Generated;

namespace Translator.Tests
{
    /// <summary>
    /// The tests share static state: UserContext.CurrentUserContext,
    /// BusinessTransaction.CurrentContext, the translator cache and the culture helpers. SetUp and
    /// TearDown rebuild or clear that state around each test.
    /// </summary>
    [TestFixture]
    public class TranslatorTests
    {
        /// <summary>
        /// The master language code in lower case. It is used for the user context and for every
        /// master-value lookup. LoadLanguages checks "en-US" instead, and string.Equals is
        /// case-sensitive, so the two spellings are not interchangeable.
        /// </summary>
        public static string masterLanguageCode = "en-us";

        /// <summary>
        /// This runs before each test. The user context must exist before the transaction is built
        /// and before any request message, because every request copies
        /// UserContext.CurrentUserContext.
        /// </summary>
        [SetUp]
        public void BeforeTestMethod()
        {
            // The IP address comes from settings, and the local Windows user name fills the three
            // user-related arguments.
            UserContext.CurrentUserContext = new UserContext(CommonSettings.IpAddress, Environment.UserName, Environment.UserName, Environment.UserName);
            UserContext.CurrentUserContext.CurrentLanguage = masterLanguageCode;
            UserContext.CurrentUserContext.CultureCode = masterLanguageCode;

            // The fixture's full type name is passed as the transaction's context name.
            var runningUnitTestContext = typeof(TranslatorTests).FullName;

            var processApplicationInfo = new ApplicationInfo()
            {
                ClientApplicationName = CommonSettings.ApplicationName,
                ClientApplicationDateTime = DateTime.UtcNow
            };

            var sessionInfo = new SessionInfo()
            {
                ResponsibleUser = CommonSettings.SystemUserCode,
                LoggedCompanyCode = CommonSettings.SystemCompanyCode
            };

            var processInfo = new ProcessInfo();

            // The new transaction is not stored in a variable. TearDown reaches it through
            // BusinessTransaction.CurrentContext, so this constructor call must stay for TearDown
            // to have something to dispose.
            new BusinessTransaction(runningUnitTestContext, processApplicationInfo, sessionInfo, processInfo, false);

            // The cache is cleared so each test starts without translations cached by an earlier
            // test.
            TranslatorManager.CleanCache();
        }

        /// <summary>
        /// The user context is cleared first, then the ambient transaction is disposed, then the
        /// cache is cleared. This also drops any entries the test itself cached.
        /// </summary>
        [TearDown]
        public void AfterTestMethod()
        {
            // The static context is nulled so a later test cannot run with a stale user or
            // language.
            UserContext.CurrentUserContext = null;

            // This throws if SetUp did not leave a current transaction, for example if SetUp
            // failed before its BusinessTransaction call.
            BusinessTransaction.CurrentContext.Dispose();
            TranslatorManager.CleanCache();
        }

        // Validations of Master Sentence Values

        [Test]
        public void GlobalSentenceAccept()
        {
            AssertMasterValue(
                "Global.Actions.Accept",
                "Accept",
                SentenceTypeDataContract.Generic);
        }

        /// <summary>
        /// Each call is a separate service request, and the test stops at the first mismatch. A
        /// failure therefore names only the first broken code, not all of them.
        /// </summary>
        [Test]
        public void ConsistentGlobal()
        {
            AssertMasterValue(
                "Global.Actions.Accept",
                "Accept",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Activate",
                "Activate",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Add",
                "Add",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Back",
                "Back",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Cancel",
                "Cancel",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Close",
                "Close",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Create",
                "Create",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Delete",
                "Delete",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Detail",
                "Detail",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Edit",
                "Edit",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Remove",
                "Remove",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Global.Actions.Save",
                "Save",
                SentenceTypeDataContract.Generic);
        }

        /// <summary>
        /// Codes are grouped by screen. The same sentence type is passed as stored, so PageTitle
        /// entries and Title1 or GridTitle children are looked up separately.
        /// </summary>
        [Test]
        public void ConsistentTranslator()
        {
            AssertMasterValue(
                "Translator.Core.TranslationManagement",
                "TranslationManagement",
                SentenceTypeDataContract.PageTitle);

            AssertMasterValue(
                "Translator.Core.TranslationManagement.LanguageManagementLink1",
                "Language Management",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Translator.Core.TranslationManagement.SentenceManagementLink1",
                "Sentence Translation Management",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Translator.Core.TranslationManagement.SentenceGroupManagementLink1",
                "Sentence Groups Translation Management",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Translator.Core.TranslationManagement.HorizontalLanguageManagementLink1",
                "Scope Management",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Translator.Core.LanguageManagement",
                "Language Management",
                SentenceTypeDataContract.PageTitle);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.LastModifiedLanguages_GridTitle",
                "LAST MODIFIED LANGUAGES",
                SentenceTypeDataContract.GridTitle);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.AllLanguages_GridTitle",
                "ALL LANGUAGES",
                SentenceTypeDataContract.GridTitle);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.SearchWidget",
                "Search for Language",
                SentenceTypeDataContract.Title1);
        }

        [Test]
        public void ConsistentMarketplace()
        {
            AssertMasterValue(
                "Marketplace.Common.WorkArea",
                "Home",
                SentenceTypeDataContract.PageTitle);

            // The expected text keeps its leading space, because Assert.AreEqual compares strings
            // exactly.
            AssertMasterValue(
                "Marketplace.Common.WorkArea.BreadCrumb",
                " Work Area",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                    "Marketplace.Common.WorkArea.Dashboard",
                    "Dashboard",
                    SentenceTypeDataContract.Title1);

            AssertMasterValue(
                    "Marketplace.Common.WorkArea.GetStarted",
                    "Get Started",
                    SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Marketplace.Common.ConfigurationManagement",
                "Configuration",
                SentenceTypeDataContract.PageTitle);

            AssertMasterValue(
                "Marketplace.Common.MyCompanyData",
                "My Company",
                SentenceTypeDataContract.PageTitle);

            AssertMasterValue(
                "Marketplace.Messages.MessageManagement",
                "Messages",
                SentenceTypeDataContract.PageTitle);

            AssertMasterValue(
                "Marketplace.Common.MoreOptions",
                "More Options",
                SentenceTypeDataContract.PageTitle);
        }

        /// <summary>
        /// This pins the language to masterLanguageCode, so callers give only the code, the
        /// expected text and the sentence type.
        /// </summary>
        private void AssertMasterValue(
            string code,
            string masterValue,
            SentenceTypeDataContract type)
        {
            AssertValue(code, masterLanguageCode, masterValue, type);
        }

        /// <summary>
        /// This compares the service result with the expected value. A null result fails against
        /// any non-null expectation, which covers a missing sentence.
        /// </summary>
        private void AssertValue(
            string code,
            string languageCode,
            string value,
            SentenceTypeDataContract type)
        {
            string translation = CallGetSentenceValueBTM(
                code,
                languageCode,
                type);

            Assert.AreEqual(value, translation);
        }

        /// <summary>
        /// The call is public and static so the other tests can use it outside AssertValue. It
        /// returns null when the service gives no response or no value wrapper, and the inner
        /// string otherwise.
        /// </summary>
        public static string CallGetSentenceValueBTM(
            string code,
            string languageCode,
            SentenceTypeDataContract type)
        {
            string value = null;

            // The using block disposes the client once the single request finishes, even if the
            // call throws.
            using (CoreServiceClient client = new CoreServiceClient())
            {
                var request = new GetSentenceValueRequestMessage(UserContext.CurrentUserContext)
                {
                    Code = code,
                    LanguageCode = languageCode,
                    SentenceType = type
                };

                GetSentenceValueResponseMessage response = client.GetSentenceValue(request);

                // Both null checks fold "no response" and "no value" into one null return. Callers
                // therefore cannot tell these two cases apart.
                if (response != null && response.Value != null)
                {
                    value = response.Value.Value;
                }
            }

            return value;
        }


        /// <summary>
        /// This reads the same Global.Actions.Accept entry as GlobalSentenceAccept, but through the
        /// wrapper's Value getter instead of the service client.
        /// </summary>
        [Test]
        public void TranslatorValueWrapper()
        {
            string expected = "Accept";

            var translatorValueWrapper = new TranslatorValueWrapper()
            {
                ScreenCode = "Global.Actions.Accept",
                ScopeCode = SentenceTypeDataContract.Generic
            };

            string result = translatorValueWrapper.Value;

            Assert.AreEqual(expected, result);
        }

        /// <summary>
        /// This builds a wrapper for the given screen code and scope. The default text is wrapped
        /// in a StringValueWrapper only when it is not null, so a null argument leaves DefaultValue
        /// null rather than holding a wrapped null.
        /// </summary>
        public static TranslatorValueWrapper TranslatorValueWrapper(
            string screenCode,
            SentenceTypeDataContract scopeCode,
            string defaultValue = null)
        {
            return new TranslatorValueWrapper()
            {
                ScreenCode = screenCode,
                ScopeCode = scopeCode,
                DefaultValue = defaultValue == null ? null : new Fenlalio.CommonLibrary.MvcLib.Expressions.StringValueWrapper(defaultValue)
            };
        }
        
        /// <summary>
        /// This persists a HelpText sentence whose only value is an empty string. It then expects
        /// the service to return a response whose Value is null, so an empty help text reads back
        /// as no value.
        /// </summary>
        [Test]
        public void CallGetSentenceValueBTM_EmptyHelpText_Old()
        {
            var id = Guid.NewGuid().ToString();
            var code = "Translator.Tests.CallGetSentenceValueBTM_EmptyHelpText_Old." + id;
            var languageCode = masterLanguageCode;
            var type = SentenceTypeDataContract.HelpText;
            // The value is empty on purpose, because the test is about how empty help text comes
            // back. The numeric ids on the value and the group are taken as given.
            var value = "";

            var sv = new SentenceValue()
            {
                LanguageId = 1,
                SentenceId = 1,
                Value = value
            };

            var sentence = new Sentence()
            {
                SentenceType = SentenceTypeEnum.HelpText,
                Code = code,
                GroupId = 1,
                Description = "",
                Values = new EntityList<SentenceValue>
                {
                    sv
                }
            };

            // The sentence must be saved before the request, or the service would be asked for a
            // code that does not exist.
            sentence.Persist();

            using (var client = new CoreServiceClient())
            {
                var request = new GetSentenceValueRequestMessage(UserContext.CurrentUserContext)
                {
                    Code = code,
                    LanguageCode = languageCode,
                    SentenceType = type
                };

                var response = client.GetSentenceValue(request);

                Assert.IsNotNull(response);
                // Only the outer Value is checked. Through CallGetSentenceValueBTM this case would
                // return null, the same as a missing sentence.
                Assert.IsNull(response.Value);
            }
        }

        /// <summary>
        /// NUnit skips this test and reports the given reason. Its setup matches the test above,
        /// but it expects the opposite outcome for the same empty help text.
        /// </summary>
        [Ignore("For Now")]
        [Test]
        public void CallGetSentenceValueBTM_EmptyHelpText_Optimization()
        {
            var id = Guid.NewGuid().ToString();
            var code = "Translator.Tests.CallGetSentenceValueBTM_EmptyHelpText_Optimization." + id;
            var languageCode = masterLanguageCode;
            var type = SentenceTypeDataContract.HelpText;
            var value = "";

            var sv = new SentenceValue()
            {
                LanguageId = 1,
                SentenceId = 1,
                Value = value
            };

            var sentence = new Sentence()
            {
                SentenceType = SentenceTypeEnum.HelpText,
                Code = code,
                GroupId = 1,
                Description = "",
                Values = new EntityList<SentenceValue>
                {
                    sv
                }
            };

            sentence.Persist();

            using (var client = new CoreServiceClient())
            {
                var request = new GetSentenceValueRequestMessage(UserContext.CurrentUserContext)
                {
                    Code = code,
                    LanguageCode = languageCode,
                    SentenceType = type
                };

                var response = client.GetSentenceValue(request);

                Assert.IsNotNull(response);
                Assert.IsNotNull(response.Value);
                Assert.IsNotNull(response.Value.Value);
                // Here the expected outcome is the stored empty string, returned inside a non-null
                // Value.
                Assert.AreEqual("", response.Value.Value);
            }
        }


        /// <summary>
        /// This pairs each Global.Actions code of type Generic with a LanguageManagement code of
        /// type Title1. It expects both members of a pair to yield the same text, for example
        /// "Edit" for both Global.Actions.Edit and EditColLink.
        /// </summary>
        [Test]
        public void GlobalSentenceFallback_LanguageManagement()
        {
            AssertMasterValue(
                "Global.Actions.Edit",
                "Edit",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.EditColLink",
                "Edit",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Global.Actions.Detail",
                "Detail",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.DisplayColLink",
                "Detail",
                SentenceTypeDataContract.Title1);

            AssertMasterValue(
                "Global.Actions.Create",
                "Create",
                SentenceTypeDataContract.Generic);

            AssertMasterValue(
                "Translator.Core.LanguageManagement.CreateBoxLink",
                "Create",
                SentenceTypeDataContract.Title1);
        }

        /// <summary>
        /// This expects a fixed placeholder text for an unknown code, from both the service and the
        /// wrapper, even when a default value is given.
        /// </summary>
        public void OldMissingSentence()
        {
            string id = Guid.NewGuid().ToString();
            string code = "Translator.Tests.MissingSentence." + id;
            string defaultValue = id;
            SentenceTypeDataContract type = SentenceTypeDataContract.Generic;

            // For example, a code of Translator.Tests.MissingSentence.<guid> with the Generic type
            // formats as "Missing Sentence [Translator.Tests.MissingSentence.<guid>].[Generic]".
            // The enum is formatted by its name.
            string missingValue = string.Format("Missing Sentence [{0}].[{1}]", code, type);

            // The cache is cleared here as well as in SetUp, so the first lookup below cannot be
            // served from the cache.
            TranslatorManager.CleanCache();

            {
                string translation = CallGetSentenceValueBTM(
                    code,
                    masterLanguageCode,
                    type);
                Assert.AreEqual(missingValue, translation);

                System.Console.Out.WriteLine(translation);
            }

            {
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    null).Value;
                Assert.AreEqual(missingValue, translation);

                System.Console.Out.WriteLine(translation);
            }

            {
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    defaultValue).Value;
                // Supplying a default value does not change the expected placeholder here.
                Assert.AreEqual(missingValue, translation);

                System.Console.Out.WriteLine(translation);
            }

            // Clearing the cache again checks that the placeholder comes back when the code is
            // read without the cache.
            TranslatorManager.CleanCache();

            {
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    defaultValue).Value;
                Assert.AreEqual(missingValue, translation);

                System.Console.Out.WriteLine(translation);
            }
        }

        /// <summary>
        /// The steps run in order and each depends on the one before. An unknown code first reads
        /// as null. A wrapper with a default then makes that default readable through the service.
        /// It stays readable after the cache is cleared.
        /// </summary>
        [Test]
        public void ImplementedInsertMissingSentence()
        {
            string id = Guid.NewGuid().ToString();
            string code = "Translator.Tests.ImplementedInsertMissingSentence." + id;
            string defaultValue = id;
            SentenceTypeDataContract type = SentenceTypeDataContract.Generic;


            {
                // The code contains a fresh GUID, so it cannot exist yet, and the service returns
                // no value.
                string translation = CallGetSentenceValueBTM(
                    code,
                    masterLanguageCode,
                    type);
                Assert.IsNull(translation);
            }

            {
                // The wrapper turns "no value and no default" into String.Empty, not null.
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    null).Value;
                Assert.AreEqual(String.Empty, translation);
            }

            {
                // With a default, the wrapper returns the default. This is the first step after
                // which the code exists, as the next service call expects.
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    defaultValue).Value;
                Assert.AreEqual(defaultValue, translation);
            }

            {
                // The service now returns the default value, so reading the wrapper with a default
                // has made the sentence readable.
                string translation = CallGetSentenceValueBTM(
                    code,
                    masterLanguageCode,
                    type);
                Assert.AreEqual(defaultValue, translation);
            }

            {
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    null).Value;
                Assert.AreEqual(defaultValue, translation);
            }

            // Clearing the cache shows that the value did not live only in the cache. After the
            // reload it still comes back as the default.
            TranslatorManager.CleanCache();

            {
                string translation = TranslatorValueWrapper(
                    code,
                    type,
                    null).Value;
                Assert.AreEqual(defaultValue, translation);
            }
        }

        // Technical operation
        public void GetMasterLanguageByCodeBTM()
        {
            // This checks the stored master-language row field by field. It expects id 1, no
            // fallback language, and IsHorizontal false.
            string expectedLanguageCode = masterLanguageCode;

            using (CoreServiceClient client = new CoreServiceClient())
            {
                GetLanguageByCodeRequestMessage request = new GetLanguageByCodeRequestMessage(UserContext.CurrentUserContext);
                request.Code = expectedLanguageCode;
                // Audit fields are requested along with the language, but no assertion reads them.
                request.GetAuditFields = true;

                GetLanguageByCodeResponseMessage response = client.GetLanguageByCode(request);

                Assert.IsNotNull(response);
                LanguageDataContract language = response.QueryResult;

                Assert.IsNotNull(language);
                Assert.AreEqual(1, language.Id);
                Assert.AreEqual(expectedLanguageCode, language.Code);
                Assert.AreEqual("English (United States)", language.Name);
                Assert.AreEqual("English from the United States.", language.Description);
                Assert.AreEqual(false, language.IsHorizontal);
                // The master language is expected to have no fallback language.
                Assert.IsNull(language.FallBackLanguageId);
            }
        }

        /// <summary>
        /// This sends a search with empty query parameters and expects the results to include the
        /// master language with id 1.
        /// </summary>
        [Test]
        public static void LanguageSearchBTM()
        {
            using (CoreServiceClient client = new CoreServiceClient())
            {
                var request = new LanguageSearchRequestMessage(UserContext.CurrentUserContext)
                {
                    QueryParameters = new LanguageSearchQueryParametersDataContract()
                };

                var response = client.LanguageSearch(request);

                Assert.IsNotNull(response);
                Assert.IsNotNull(response.QueryResult);
                // Count is checked to be at least one before Items is searched. Only the master
                // language is then looked for, so extra languages do not fail the test.
                Assert.GreaterOrEqual(response.QueryResult.Count, 1);

                // Code.Equals is case-sensitive, so the match needs exactly "en-us".
                var language = response.QueryResult.Items.FirstOrDefault(entry => entry.Code.Equals(masterLanguageCode));

                Assert.IsNotNull(language);
                Assert.AreEqual(1, language.Id);
                Assert.AreEqual(masterLanguageCode, language.Code);
                Assert.AreEqual("English (United States)", language.Name);
            }
        }


        /// <summary>
        /// This loads the languages with alternate languages allowed. It checks that both static
        /// collections on CommonCultureHelper are filled and that they contain the "en-US" culture
        /// name.
        /// </summary>
        [Test]
        public static void LoadLanguages()
        {
            var allowAlternateLanguages = true;
            var masterCultureInfoName = "en-US";

            TranslatorManager.LoadLanguages(allowAlternateLanguages);

            Assert.IsNotNull(CommonCultureHelper.AllowedLanguages);
            // The count is checked apart from the null check, so an empty but non-null collection
            // still fails.
            Assert.AreNotEqual(0, CommonCultureHelper.AllowedLanguages.Count);

            Assert.IsNotNull(CommonCultureHelper.AllowedLanguageCodes);
            Assert.AreNotEqual(0, CommonCultureHelper.AllowedLanguageCodes.Length);

            // AllowedLanguages is keyed by culture name, so the lookup uses the "en-US" spelling,
            // not masterLanguageCode.
            Assert.IsTrue(CommonCultureHelper.AllowedLanguages.ContainsKey(
                    masterCultureInfoName
                ));

            var langs = new List<string>(CommonCultureHelper.AllowedLanguageCodes);

            Assert.IsNotNull(langs.FirstOrDefault(
                    code => code.Equals(masterCultureInfoName)
                ));

            // This hands null to the helper after the checks, the same pattern LoadScopes uses at
            // its end.
            Fenlalio.CommonLibrary.Helpers.CommonCultureHelper.LoadAllowedLanguages(null);
        }

        /// <summary>
        /// This resets the scope codes, checks that they are null, and loads them through the
        /// translator. It then expects the "Gov" scope among them, and resets them again at the
        /// end.
        /// </summary>
        [Test]
        public static void LoadScopes()
        {
            var allowAlternateLanguages = true;
            var govCode = "Gov";

            // LoadScopes(null) is called first so that the non-null check after loading proves
            // this test filled ScopeCodes. The assert below confirms that null leaves ScopeCodes
            // null.
            Fenlalio.CommonLibrary.MvcLib.Helpers.MvcCultureHelper.LoadScopes(null);

            Assert.IsNull(Fenlalio.CommonLibrary.MvcLib.Helpers.MvcCultureHelper.ScopeCodes);

            // The same flag as in LoadLanguages is passed when loading scopes.
            TranslatorManager.LoadScopes(allowAlternateLanguages);

            Assert.IsNotNull(Fenlalio.CommonLibrary.MvcLib.Helpers.MvcCultureHelper.ScopeCodes);

            var langs = new List<string>(Fenlalio.CommonLibrary.MvcLib.Helpers.MvcCultureHelper.ScopeCodes);

            Assert.IsNotNull(langs.FirstOrDefault(
                    s => s.Equals(govCode)
                ));

            // The helper is reset with null, which the start of this test shows leaves ScopeCodes
            // null, so no loaded scopes remain for later tests.
            Fenlalio.CommonLibrary.MvcLib.Helpers.MvcCultureHelper.LoadScopes(null);

        }
    }
}
