/*
 * Tests a translation cache in TranslatorManager against a remote translation service reached
 * through CoreServiceClient. SetUp gives every test an ambient user context in the master
 * language, a business transaction, an ambient TransactionScope, an emptied cache, a memory
 * baseline and a running stopwatch. TearDown takes these down in the reverse direction. The cache
 * tests first assert that lookups return null, then fill the cache by group or by application and
 * compare lookups with fixed strings or with the fallback texts the service reports. The
 * performance tests only time the fills and print timings, cache counts and memory figures. The
 * create helpers each send a one-item create request and assert that the service echoes the sent
 * fields back.
 */
using System;
using System.Linq;
using NUnit.Framework;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.Translator.Services.Contracts.Core;
using Fenlalio.CommonLibrary.SOA;
using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Entities;
using System.Transactions;
using Fenlalio.CommonLibrary.Mvc;
using Fenlalio.Translator.DataBase.Loader;
using System.Diagnostics;
using System.Net.Security;

namespace Translator.Tests
{
    /// <summary>
    /// The fixture depends on static state: the cache inside TranslatorManager, the ambient user
    /// context, and its own static memory fields. SetUp and TearDown reset this state around every
    /// test. The null lookups that open the cache tests only hold because SetUp has just cleared
    /// the cache.
    /// </summary>
    [TestFixture]
    public class TranslatorManagerGetValuesByGroupTests
    {
        #region Transaction and Context

        /// <summary>
        /// Process handle captured by SetupMemoryStatistics and refreshed by ShowMemoryStatistics.
        /// It stays null until SetupMemoryStatistics runs, so ShowMemoryStatistics can only run
        /// after SetUp has executed.
        /// </summary>
        private static Process myProcess;
        /// <summary>
        /// Baselines and end readings in bytes. The start values are taken in SetUp and the end
        /// values whenever statistics are shown. The printed differences therefore cover everything
        /// from SetUp up to that call.
        /// </summary>
        private static Int64 GC_MemoryStart = 0;
        private static Int64 GC_MemoryEnd = 0;
        private static Int64 Process_MemoryStart = 0;
        private static Int64 Process_MemoryEnd = 0;

        /// <summary>
        /// Started as the last step of SetUp, so it times the test body but not the setup work.
        /// Only ShowTotalTestTime stops and reads it.
        /// </summary>
        private Stopwatch watchTest;
        /// <summary>
        /// Ambient transaction opened in SetUp and disposed in TearDown. Complete is never called
        /// on it in this fixture, so disposing it ends the transaction without committing.
        /// </summary>
        private TransactionScope scope;

        /// <summary>
        /// Culture code used for the ambient user context, for every cache lookup in the fixed-text
        /// tests, and for the language search in GetMasterLanguageId.
        /// </summary>
        public static String masterLanguageCode = "en-us";

        [SetUp]
        public void BeforeTestMethod()
        {
            // The user context is set first because every request message built later is
            // constructed from UserContext.CurrentUserContext.
            UserContext.CurrentUserContext = new UserContext(CommonSettings.IpAddress, Environment.UserName, Environment.UserName, Environment.UserName);

            UserContext.CurrentUserContext.CurrentLanguage = masterLanguageCode;

            // The fixture's full type name becomes the business transaction name, so all tests in
            // this class share one name.
            string transactionName = typeof(TranslatorManagerGetValuesByGroupTests).FullName;
            var applicationInfo = new ApplicationInfo
            {
                ClientApplicationName = CommonSettings.ApplicationName,
                ClientApplicationDateTime = DateTime.UtcNow
            };
            var sessionInfo = new SessionInfo
            {
                ResponsibleUser = CommonSettings.SystemUserCode,
                LoggedCompanyCode = CommonSettings.SystemCompanyCode
            };

            var process = new ProcessInfo();

            // The new object is not stored in a field. TearDown disposes
            // BusinessTransaction.CurrentContext instead of a reference held here.
            new BusinessTransaction(transactionName, applicationInfo, sessionInfo, process, false);

            // With TransactionScopeOption.Required the scope joins an ambient transaction if one
            // already exists and otherwise starts a new one. Its options come from
            // BaseEntity.DefaultTransactionOptions.
            scope = new TransactionScope(TransactionScopeOption.Required, BaseEntity.DefaultTransactionOptions);

            // Clearing the static cache here gives each test an empty cache. The IsNull asserts
            // made before each fill rely on this.
            TranslatorManager.CleanCache();

            // The memory baseline is taken after the cache has been cleared, so values left over
            // from an earlier test are not part of the starting figure.
            SetupMemoryStatistics();

            watchTest = new Stopwatch();
            watchTest.Start();
        }

        [TearDown]
        public void AfterTestMethod()
        {
            // The scope is disposed before the business context. After that the user context is
            // nulled and the cache cleared again, so no values loaded by this test remain in
            // memory for the next one.
            scope.Dispose();
            //Do not forget to dispose the context
            BusinessTransaction.CurrentContext.Dispose();
            
            UserContext.CurrentUserContext = null;
            
            TranslatorManager.CleanCache();
        }


        /// <summary>
        /// Stops the per-test stopwatch and prints its seconds with three decimals. For example,
        /// 1.23456 s prints as "1.235". After this call the stopwatch is no longer running.
        /// </summary>
        private void ShowTotalTestTime()
        {
            watchTest.Stop();
            Console.Out.WriteLine("Test Total Time: {0} s", watchTest.Elapsed.TotalSeconds.ToString("#0.000"));
        }

        private static void SetupMemoryStatistics()
        {
            myProcess = Process.GetCurrentProcess();

            // Passing true makes GC.GetTotalMemory force a full collection before reading. The
            // baseline therefore excludes garbage left over from setup.
            GC_MemoryStart = GC.GetTotalMemory(true);
            GC_MemoryEnd = 0;

            // PrivateMemorySize64 is the process's private memory at this moment. The end end
            // reading is compared with this value.
            Process_MemoryStart = myProcess.PrivateMemorySize64;
            Process_MemoryEnd = 0;

        }

        private static void ShowMemoryStatistics()
        {
            // The end reading also forces a collection, so the two GC figures compare live managed
            // memory only.
            GC_MemoryEnd = GC.GetTotalMemory(true);

            // The Process object keeps its first reading until it is refreshed.
            myProcess.Refresh();
            Process_MemoryEnd = myProcess.PrivateMemorySize64;

            WriteMemoryStatistics(GC_MemoryStart,
                GC_MemoryEnd,
                Process_MemoryStart,
                Process_MemoryEnd
                );
        }

        /// <summary>
        /// The parameters shadow the static fields of the same names, so the method prints only the
        /// values passed to it.
        /// </summary>
        private static void WriteMemoryStatistics(Int64 GC_MemoryStart,
            Int64 GC_MemoryEnd,
            Int64 Process_MemoryStart,
            Int64 Process_MemoryEnd
            )
        {
            Console.Out.WriteLine("Show the difference after allocating the memory");

            // Differences are converted to megabytes by dividing by 1,000,000, so 2,500,000 bytes
            // prints as "2.500 Mb". A negative figure means the end reading was below the
            // baseline.
            Console.Out.WriteLine("Memory Use reported by GC: {0} bytes ({1:0.000} Mb)", GC_MemoryEnd - GC_MemoryStart, (float)(GC_MemoryEnd - GC_MemoryStart) / 1000000);
            Console.Out.WriteLine("Memory Use reported by Process: {0} bytes\n", Process_MemoryEnd - Process_MemoryStart);

            Console.Out.WriteLine("Show how much memory was allocated by the process, and how much by the GC");

            // These two lines print the absolute end readings, not differences from the baseline.
            Console.Out.WriteLine("Memory allocated by the Garbage collector: {0} bytes ({1:0.000} Mb)", GC_MemoryEnd, (float)GC_MemoryEnd / 1000000);
            Console.Out.WriteLine("Memory allocated by the process: {0} bytes ({1:0.000} Mb)\n", Process_MemoryEnd, (float)Process_MemoryEnd / 1000000);
        }

        #endregion




        #region Test Methods


        [Test]
        public void GetValuesByGroup_LanguageManagement()
        {
            // The group code is the prefix of every sentence code checked below. For example, the
            // button sentence becomes "Translator.Core.LanguageManagement.CreateTopButton".
            String groupCode = "Translator.Core.LanguageManagement";

            // Assert Clean cache for all Sentence Types

            String sentenceCodeGridTitle = groupCode + ".LastModifiedLanguages_GridTitle";
            // The same grid title code is looked up once as Either and once as ShortText, and a
            // third lookup uses a Label sentence. All three must be null before the group is
            // loaded.
            SentenceTypeDataContract sentenceTypeEither = SentenceTypeDataContract.Either;
            String valueFromCacheLongText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle, masterLanguageCode, sentenceTypeEither);
            Assert.IsNull(valueFromCacheLongText);

            String sentenceCodeGridTitle2 = groupCode + ".LastModifiedLanguages_GridTitle";
            SentenceTypeDataContract sentenceTypeShortText = SentenceTypeDataContract.ShortText;
            String valueFromCacheShortText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle2, masterLanguageCode, sentenceTypeShortText);
            Assert.IsNull(valueFromCacheShortText);

            String sentenceCodeButton = groupCode + ".CreateTopButton";
            SentenceTypeDataContract sentenceTypeLabel = SentenceTypeDataContract.Label;
            String valueFromCacheButton = TranslatorManager.GetValueFromCache(sentenceCodeButton, masterLanguageCode, sentenceTypeLabel);
            Assert.IsNull(valueFromCacheButton);

            // Load cache for Application/Group

            Stopwatch watchCall = new Stopwatch();
            watchCall.Start();
            // The return value is ignored. The test only checks what this call leaves in the
            // cache, as read back through GetValueFromCache.
            TranslatorManager.GetValuesByGroup(groupCode, masterLanguageCode);
            watchCall.Stop();
            Console.Out.WriteLine(watchCall.Elapsed.TotalSeconds.ToString("#0.0") + " s");

            // Assert using a new method

            String sentenceCodeGridTitle3 = groupCode + ".LastModifiedLanguages_GridTitle";
            SentenceTypeDataContract sentenceTypeEither2 = SentenceTypeDataContract.Either;
            // After loading, an Either lookup must return the long text. A ShortText lookup of the
            // same code must return an empty string, not null, which the earlier null assert
            // separates from a missing entry.
            String valueExpectedLongText = "LAST MODIFIED LANGUAGES";
            String valueActualLongText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle3, masterLanguageCode, sentenceTypeEither2);
            Assert.AreEqual(valueExpectedLongText, valueActualLongText);

            String sentenceCodeGridTitle4 = groupCode + ".LastModifiedLanguages_GridTitle";
            SentenceTypeDataContract sentenceTypeShortText2 = SentenceTypeDataContract.ShortText;
            String valueExpectedShortText = String.Empty;
            String valueActualShortText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle4, masterLanguageCode, sentenceTypeShortText2);
            Assert.AreEqual(valueExpectedShortText, valueActualShortText);

            String sentenceCodeButton3 = groupCode + ".CreateTopButton";
            SentenceTypeDataContract sentenceTypeLabel3 = SentenceTypeDataContract.Label;
            // A Label lookup returns the button caption exactly as stored, with no case change.
            String valueExpectedButton = "Create";
            String valueActualButton = TranslatorManager.GetValueFromCache(sentenceCodeButton3, masterLanguageCode, sentenceTypeLabel3);
            Assert.AreEqual(valueExpectedButton, valueActualButton);
        }


        
        [Test]
        [Ignore("LoadGroupsToCache_Create_Translations loads all groups to cache")]
        public void LoadGroupsToCache_Marketplace()
        {
            // The criterion is passed unchanged as the Code filter of the group search in
            // LoadGroupsToCache.
            String searchCriteria = "Marketplace.%";

            LoadGroupsToCache(searchCriteria);
        }

        /// <summary>
        /// Searches sentence groups through the service, then fills the cache one group at a time
        /// via GetValuesByGroup in the master language. It times the whole loop and prints the
        /// group count, total time, average time and memory statistics.
        /// </summary>
        private static void LoadGroupsToCache(string criteria)
        {
            // Load all groups from database
            CustomList<SentenceGroupSearchQueryResultSetDataContract> groupsToFill = null;
            using (CoreServiceClient client = new CoreServiceClient())
            {
                var groupSearchRequest = new SentenceGroupSearchRequestMessage(UserContext.CurrentUserContext);
                groupSearchRequest.QueryParameters = new SentenceGroupSearchQueryParametersDataContract
                {
                    Code = criteria
                };

                var response = client.SentenceGroupSearch(groupSearchRequest);
                Assert.IsNotNull(response);
                // Only the list reference leaves the using block. The service client is disposed
                // when the block ends.
                groupsToFill = response.QueryResult.Items;
            }
            Assert.IsNotNull(groupsToFill);
            // Requiring at least one group ensures that index ends above zero, so the average
            // computed below never divides by zero.
            Assert.Greater(groupsToFill.Count, 0);

            Console.Out.WriteLine("Loading " + groupsToFill.Count + " groups of translations to Cache. Search Criteria: '" + criteria + "'\n");

            Stopwatch totalTimeWatch = new Stopwatch();
            totalTimeWatch.Start();

            int index = 0;

            foreach (var group in groupsToFill)
            {
                Stopwatch localTimer = new Stopwatch();
                localTimer.Start();

                // Call GetValuesByGroup for each group
                TranslatorManager.GetValuesByGroup(group.Code, masterLanguageCode);


                localTimer.Stop();
                index = index + 1;
                // Integer arithmetic truncates. With 3 groups, index 1 gives 33 and index 2 gives
                // 66.
                Int32 progress = index * 100 / groupsToFill.Count;
            }

            totalTimeWatch.Stop();


            Double totalTime = totalTimeWatch.Elapsed.TotalSeconds;
            // Average seconds per group. For example, 12 s over 4 groups gives 3.000 s.
            Double averageTime = totalTime / Convert.ToDouble(index);

            Console.Out.Write("\n");
            Console.Out.WriteLine("Loaded " + groupsToFill.Count + " groups of translations to Cache. Search Criteria: '" + criteria + "'");
            // Minutes are the seconds divided by 60, so 90 s prints as "1.5 m".
            Console.Out.WriteLine("Total Time ({0} groups): {1} s ({2:0.0} m)", index, totalTime.ToString("#0.000"), totalTime / 60);
            Console.Out.WriteLine("Average Time: {0} s\n", averageTime.ToString("#0.000"));

            ShowMemoryStatistics();
        }


        
        [Test]
        [Ignore("it is gonna be HUGE")]
        public void GetAllSentenceValues()
        {
            Console.Out.WriteLine("Get All Sentence Values");

            Stopwatch overallTimeWatch = new Stopwatch();
            overallTimeWatch.Start();

            // Declared outside the using block so the response can still be read after the client
            // is disposed.
            SentenceValueGetAllResponseMessage response = null;

            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                SentenceValueGetAllRequestMessage requestMessage = new SentenceValueGetAllRequestMessage(UserContext.CurrentUserContext);

                response = coreClient.SentenceValueGetAll(requestMessage);
                Assert.IsNotNull(response);
                Assert.IsNotNull(response.QueryResult);
                // Fails the test when the service returns no sentence values at all.
                Assert.Greater(response.QueryResult.Count, 0);
            }

            overallTimeWatch.Stop();
            Double overallTime = overallTimeWatch.Elapsed.TotalSeconds;
            Console.Out.WriteLine("Total Time: {0} s ({1:0.0} m)\n", overallTime.ToString("#0.000"), overallTime / 60);

            // The response is still referenced at this point, so the GC reading includes every
            // value it holds.
            ShowMemoryStatistics();



            // The item count is taken after the memory statistics, so counting does not affect the
            // figures printed.
            int totalSentences = response.QueryResult.Items.Count();
        }







        [Test]
        public void GetValuesByApplication_MarketplaceUserManagement()
        {
            String application = "Marketplace";
            // The fill below loads the whole "Marketplace" application. Only three sentences from
            // this one group are then checked.
            String groupCode = "Marketplace.Users.UserManagement";
            String allSentencesLanguageCode = masterLanguageCode;


            // Assert Clean cache for all Sentence Types

            String sentenceCodeGridTitle = groupCode + ".LastModified_GridTitle";
            SentenceTypeDataContract sentenceTypeEither = SentenceTypeDataContract.Either;
            String valueFromCacheLongText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle, allSentencesLanguageCode, sentenceTypeEither);
            Assert.IsNull(valueFromCacheLongText);

            String sentenceCodeGridTitle2 = groupCode + ".LastModified_GridTitle";
            SentenceTypeDataContract sentenceTypeShortText = SentenceTypeDataContract.ShortText;
            String valueFromCacheShortText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle2, allSentencesLanguageCode, sentenceTypeShortText);
            Assert.IsNull(valueFromCacheShortText);

            String sentenceCodeButton = groupCode + ".CreateTopButton";
            SentenceTypeDataContract sentenceTypeLabel = SentenceTypeDataContract.Label;
            String valueFromCacheButton = TranslatorManager.GetValueFromCache(sentenceCodeButton, allSentencesLanguageCode, sentenceTypeLabel);
            Assert.IsNull(valueFromCacheButton);

            // Load cache for Application/Group

            Stopwatch watchCall = new Stopwatch();
            watchCall.Start();
            // Unlike GetValuesByGroup, this fill is driven by the application name. Every call in
            // this fixture passes null as the third argument.
            TranslatorManager.FillCacheByApplication(application, allSentencesLanguageCode, null);
            watchCall.Stop();
            Console.Out.WriteLine(watchCall.Elapsed.TotalSeconds.ToString("#0.0") + " s");

            // Assert using a new method

            String sentenceCodeGridTitle3 = groupCode + ".LastModified_GridTitle";
            SentenceTypeDataContract sentenceTypeEither2 = SentenceTypeDataContract.Either;
            // Same pattern as the group test: Either gives the long text, ShortText gives an empty
            // string, and Label gives the button caption.
            String valueExpectedLongText = "LAST MODIFIED";
            String valueActualLongText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle3, allSentencesLanguageCode, sentenceTypeEither2);
            Assert.AreEqual(valueExpectedLongText, valueActualLongText);

            String sentenceCodeGridTitle4 = groupCode + ".LastModified_GridTitle";
            SentenceTypeDataContract sentenceTypeShortText2 = SentenceTypeDataContract.ShortText;
            String valueExpectedShortText = String.Empty;
            String valueActualShortText = TranslatorManager.GetValueFromCache(sentenceCodeGridTitle4, allSentencesLanguageCode, sentenceTypeShortText2);
            Assert.AreEqual(valueExpectedShortText, valueActualShortText);

            String sentenceCodeButton3 = groupCode + ".CreateTopButton";
            SentenceTypeDataContract sentenceTypeLabel3 = SentenceTypeDataContract.Label;
            String valueExpectedButton = "Create";
            String valueActualButton = TranslatorManager.GetValueFromCache(sentenceCodeButton3, allSentencesLanguageCode, sentenceTypeLabel3);
            Assert.AreEqual(valueExpectedButton, valueActualButton);

            // Prints memory use after the whole application has been cached in the master
            // language.
            ShowMemoryStatistics();
        }


        

        [Test]
        public void GetValuesByApplication_AssertUsingOriginalGetValue_Marketplace_UserManagement()
        {
            String application = "Marketplace";
            String languageCode = masterLanguageCode;
            String groupCode = "Marketplace.Users.UserManagement";
            var groupType = SentenceGroupTypeDataContract.Label;

            // The master language id is fetched from the service on each run rather than held as a
            // constant.
            var masterLanguageId = GetMasterLanguageId();

            GetValuesByApplication_AssertUsingOriginalGetValue(masterLanguageId, application, languageCode, groupCode, groupType);
        }

        /// <summary>
        /// Searches languages by masterLanguageCode and returns the Id of the first match. The
        /// Greater assert fails the test before FirstOrDefault could yield null.
        /// </summary>
        private static Int64 GetMasterLanguageId()
        {
            Int64 masterLanguageId;
            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                LanguageSearchRequestMessage languageSearchRequestMessage = new LanguageSearchRequestMessage(UserContext.CurrentUserContext);

                languageSearchRequestMessage.QueryParameters = new LanguageSearchQueryParametersDataContract
                {
                    Code = masterLanguageCode,
                };

                LanguageSearchResponseMessage languageSearchResponseMessage = coreClient.LanguageSearch(languageSearchRequestMessage);

                Assert.IsNotNull(languageSearchResponseMessage);
                Assert.IsNotNull(languageSearchResponseMessage.QueryResult);
                Assert.Greater(languageSearchResponseMessage.QueryResult.Count, 0);

                masterLanguageId = languageSearchResponseMessage.QueryResult.Items.FirstOrDefault().Id;
            }
            Assert.IsNotNull(masterLanguageId);

            return masterLanguageId;
        }

        [Test]
        public void GetValuesByApplication_AssertUsingOriginalGetValue_Translator_LanguageManagement()
        {
            String application = "Translator";
            String languageCode = masterLanguageCode;
            String groupCode = "Translator.Core.LanguageManagement";
            var groupType = SentenceGroupTypeDataContract.Label;

            var masterLanguageId = GetMasterLanguageId();

            GetValuesByApplication_AssertUsingOriginalGetValue(masterLanguageId, application, languageCode, groupCode, groupType);
        }

        [Test]
        public void GetValuesByApplication_AssertUsingOriginalGetValue_Global_Actions()
        {
            String application = "Global";
            String languageCode = masterLanguageCode;
            String groupCode = "Global.Actions";
            // This group is searched with type LabelNrf, while the other two wrappers use Label.
            // The helper finds the group by code and type together.
            var groupType = SentenceGroupTypeDataContract.LabelNrf;

            var masterLanguageId = GetMasterLanguageId();

            GetValuesByApplication_AssertUsingOriginalGetValue(masterLanguageId, application, languageCode, groupCode, groupType);
        }

        




        /// <summary>
        /// Creates es-SV with pt-PT as its fallback language, a sentence and its pt-PT text through
        /// the service: read in es-SV, the text comes from pt-PT. The scope rolls all of it back.
        /// </summary>
        [Test]
        public void CreateLanguageSentenceAndValue_FallBackLanguageText()
        {
            // Only the id is kept. It becomes the fallback language of the new es-SV language and
            // the language of the only value created.
            Int64 portugueseLanguageId;
            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                var searchRequest = new LanguageSearchRequestMessage(UserContext.CurrentUserContext)
                {
                    QueryParameters = new LanguageSearchQueryParametersDataContract { Code = "pt-PT" },
                };
                // First throws InvalidOperationException when the search returns no item, so a
                // missing pt-PT language stops the test here, before anything is created.
                portugueseLanguageId = coreClient.LanguageSearch(searchRequest).QueryResult.Items.First().Id;
            }

            var spanish = CreateLanguage_SpanishElSalvador(portugueseLanguageId);
            // The GUID suffix gives each run a sentence code that no earlier run can have used.
            var code = "Translator.Tests.CreateLanguageSentenceAndValue." + Guid.NewGuid();
            // The sentence receives a value only in pt-PT and none in es-SV. The es-SV read below
            // can therefore succeed only through the fallback language.
            var sentence = CreateSentence(code, SentenceTypeDataContract.Label);
            CreateSentenceValue("Texto em português", sentence.Id, portugueseLanguageId);

            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                var request = new GetSentenceValueRequestMessage(UserContext.CurrentUserContext)
                {
                    Code = code,
                    LanguageCode = spanish.Code,
                    SentenceType = SentenceTypeDataContract.Label,
                };

                // The value is read straight from the service, not from TranslatorManager's cache.
                var response = coreClient.GetSentenceValue(request);

                Assert.IsNotNull(response.Value);
                Assert.AreEqual("Texto em português", response.Value.Value);
            }
        }

        [Test]
        public void GetValuesByApplication_AllLanguagesBulk_Marketplace_Performance()
        {
            String application = "Marketplace";

            GetValuesByApplication_AllLanguagesBulk_Performance(application);
        }

        [Test]
        public void GetValuesByApplication_AllLanguagesOneByOne_Marketplace_Performance()
        {
            String application = "Marketplace";
            GetValuesByApplication_AllLanguagesOneByOne_Performance(application);
        }

        [Test]
        public void GetValuesByApplication_enUS_ptPT_Performance_Marketplace()
        {
            String application = "Marketplace";

            GetValuesByApplication_enUS_ptPT_Performance(application);
        }

        [Test]
        public void GetValuesByApplication_enUS_ptPT_Performance_Global()
        {
            String application = "Global";

            GetValuesByApplication_enUS_ptPT_Performance(application);
        }

        [Test]
        public void GetValuesByApplication_enUS_ptPT_Performance_Resource()
        {
            String application = "Resource";

            GetValuesByApplication_enUS_ptPT_Performance(application);
        }

        [Test]
        public void GetValuesByApplication_enUS_Performance_Translator_Global_Common()
        {

            String application1 = "Translator";
            String application2 = "Global";
            String application3 = "Common";
            String application4 = "Resource";

            Stopwatch overallTimer = new Stopwatch();
            overallTimer.Start();

            Stopwatch timer1 = new Stopwatch();
            timer1.Start();

            TranslatorManager.FillCacheByApplication(application1, masterLanguageCode, null);

            timer1.Stop();
            Console.Out.WriteLine("{0} s - {1} - {2}    cache total count = {3}", timer1.Elapsed.TotalSeconds.ToString("#0.000"), masterLanguageCode, application1, TranslatorManager.CountCachedValues(masterLanguageCode));


            Stopwatch timer2 = new Stopwatch();
            timer2.Start();

            TranslatorManager.FillCacheByApplication(application2, masterLanguageCode, null);

            timer2.Stop();
            Console.Out.WriteLine("{0} s - {1} - {2}    cache total count = {3}", timer2.Elapsed.TotalSeconds.ToString("#0.000"), masterLanguageCode, application2, TranslatorManager.CountCachedValues(masterLanguageCode));


            Stopwatch timer3 = new Stopwatch();
            timer3.Start();

            TranslatorManager.FillCacheByApplication(application3, masterLanguageCode, null);

            timer3.Stop();
            Console.Out.WriteLine("{0} s - {1} - {2}    cache total count = {3}", timer3.Elapsed.TotalSeconds.ToString("#0.000"), masterLanguageCode, application3, TranslatorManager.CountCachedValues(masterLanguageCode));

            Stopwatch timer4 = new Stopwatch();
            timer4.Start();

            TranslatorManager.FillCacheByApplication(application4, masterLanguageCode, null);

            timer4.Stop();
            Console.Out.WriteLine("{0} s - {1} - {2}    cache total count = {3}", timer4.Elapsed.TotalSeconds.ToString("#0.000"), masterLanguageCode, application4, TranslatorManager.CountCachedValues(masterLanguageCode));







            overallTimer.Stop();
            Console.Out.WriteLine("Total {0} s", overallTimer.Elapsed.TotalSeconds.ToString("#0.000"), masterLanguageCode);
        }


        /// <summary>
        /// Times one fill of the whole application, then prints memory statistics.
        /// </summary>
        private static void GetValuesByApplication_AllLanguagesBulk_Performance(string application)
        {
            Stopwatch watchCall = new Stopwatch();
            watchCall.Start();

            // Passes null for the language where the other callers pass a single code.
            TranslatorManager.FillCacheByApplication(application, null, null);

            watchCall.Stop();
            Console.Out.WriteLine(watchCall.Elapsed.TotalSeconds.ToString("#0.0") + " s");

            ShowMemoryStatistics();
        }

        /// <summary>
        /// Loads the full language list from the service, then fills the cache for the application
        /// once per language. Each fill is timed separately, and the total is printed at the end.
        /// </summary>
        private static void GetValuesByApplication_AllLanguagesOneByOne_Performance(string application)
        {
            CustomList<LanguageNameAndCodeDataContract> languages = null;

            using (CoreServiceClient cs = new CoreServiceClient())
            {
                var request = new GetAllLanguagesRequestMessage(UserContext.CurrentUserContext);
                var response = cs.GetAllLanguages(request);
                Assert.IsNotNull(response);
                languages = response.Languages.Items;
            }

            Assert.IsNotNull(languages);
            Assert.Greater(languages.Count, 0);

            Stopwatch totalOverallTimer = new Stopwatch();
            totalOverallTimer.Start();

            // Each iteration starts from an empty cache because the cache is cleared at the end of
            // the previous one. Each printed time therefore covers one language alone.
            foreach (LanguageNameAndCodeDataContract language in languages)
            {
                Stopwatch localLoopTimer = new Stopwatch();
                localLoopTimer.Start();

                TranslatorManager.FillCacheByApplication(application, language.Code, null);

                localLoopTimer.Stop();
                Console.Out.WriteLine("{0} s - {1}", localLoopTimer.Elapsed.TotalSeconds.ToString("#0.000"), language.Code);

                // Release the Cache object so it can be used on next iteration
                TranslatorManager.CleanCache();
            }

            totalOverallTimer.Stop();
            Console.Out.WriteLine("\n TOTAL: {0} s", totalOverallTimer.Elapsed.TotalSeconds.ToString("#0.000"));

            ShowMemoryStatistics();
        }

        private static void GetValuesByApplication_enUS_ptPT_Performance(string application)
        {
            // English is filled first, then Portuguese, with no cache clean between them. Each
            // count is read for its own language code.
            String language_english = "en-us";
            String language_portuguese = "pt-PT";

            Stopwatch timerEnglish = new Stopwatch();
            timerEnglish.Start();

            TranslatorManager.FillCacheByApplication(application, language_english, null);

            timerEnglish.Stop();
            Console.Out.WriteLine("{0} s - {1} ({2} values cached)", timerEnglish.Elapsed.TotalSeconds.ToString("#0.0"), language_english, TranslatorManager.CountCachedValues(language_english));


            Stopwatch timerPortuguese = new Stopwatch();
            timerPortuguese.Start();

            TranslatorManager.FillCacheByApplication(application, language_portuguese, null);

            timerPortuguese.Stop();
            Console.Out.WriteLine("{0} s - {1} ({2} values cached)", timerPortuguese.Elapsed.TotalSeconds.ToString("#0.0"), language_portuguese, TranslatorManager.CountCachedValues(language_portuguese));

            ShowMemoryStatistics();
        }




        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// Looks up the group by code and type and fetches its sentences from the service, with
        /// both the master language and the target language set to masterLanguageId. It asserts
        /// that every one of those sentences is missing from the cache, fills the cache for the
        /// whole application in languageCode, and then requires each cached value to equal the
        /// FallbackValueText the service returned for that sentence.
        /// </summary>
        private static void GetValuesByApplication_AssertUsingOriginalGetValue(Int64 masterLanguageId, String application, String languageCode, String groupCode, SentenceGroupTypeDataContract groupType)
        {
            // Call Translator Service

            Int64? sentenceGroupId = null;
            CustomList<SentenceGetAllByLanguageAndGroupQueryResultSetDataContract> sentenceGetAllByLanguageAndGroupQueryResultSetDataContractList = null;

            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                var sentenceGroupGetByCodeRequestMessage = new SentenceGroupGetByCodeRequestMessage(UserContext.CurrentUserContext);
                sentenceGroupGetByCodeRequestMessage.QueryParameters = new SentenceGroupGetByCodeQueryParametersDataContract
                {
                    Code = groupCode,
                    GroupType = groupType,
                };

                var sentenceGroupGetByCodeResponse = coreClient.SentenceGroupGetByCode(sentenceGroupGetByCodeRequestMessage);
                Assert.IsNotNull(sentenceGroupGetByCodeResponse);
                Assert.IsNotNull(sentenceGroupGetByCodeResponse.QueryResult);

                var sentenceGroup = sentenceGroupGetByCodeResponse.QueryResult.Items.FirstOrDefault();
                Assert.IsNotNull(sentenceGroup);

                sentenceGroupId = sentenceGroup.Id;
                Assert.IsNotNull(sentenceGroupId);

                // Because sentenceGroupId is an Int64?, the IsNotNull assert above already fails
                // the test when it is null, so this branch is always taken once the test gets
                // here.
                if (sentenceGroupId.HasValue)
                {
                    // Test SentenceGetAll
                    var sentenceGetAllByLanguageAndGroupRequestMessage = new SentenceGetAllByLanguageAndGroupRequestMessage(UserContext.CurrentUserContext);
                    sentenceGetAllByLanguageAndGroupRequestMessage.QueryParameters = new SentenceGetAllByLanguageAndGroupQueryParametersDataContract
                    {
                        MasterLanguageId = masterLanguageId,
                        LanguageId = masterLanguageId,
                        SentenceGroupId = sentenceGroupId.Value,
                    };

                    var sentenceGetAllByLanguageAndGroupResponseMessage = coreClient.SentenceGetAllByLanguageAndGroup(sentenceGetAllByLanguageAndGroupRequestMessage);

                    Assert.IsNotNull(sentenceGetAllByLanguageAndGroupResponseMessage);
                    sentenceGetAllByLanguageAndGroupQueryResultSetDataContractList = sentenceGetAllByLanguageAndGroupResponseMessage.QueryResult.Items;
                }
            }

            // If translations in group, assert translator fallback service works as expected.

            Assert.IsNotNull(sentenceGetAllByLanguageAndGroupQueryResultSetDataContractList);

            // An empty sentence list passes this loop and the check loop below without any assert,
            // so the test then only times the fill.
            foreach (var sentence in sentenceGetAllByLanguageAndGroupQueryResultSetDataContractList)
            {
                // Clean cache
                var sentenceCode = sentence.SentenceCode;
                var sentenceType = sentence.SentenceType;
                var translatedValueFromCache = TranslatorManager.GetValueFromCache(sentenceCode, languageCode, sentenceType);
                Assert.IsNull(translatedValueFromCache);
            }

            Stopwatch timer = new Stopwatch();
            timer.Start();

            // The fill covers the whole application, not just the group, so the cache holds more
            // than the sentences checked below.
            TranslatorManager.FillCacheByApplication(application, languageCode, null);

            timer.Stop();
            Console.Out.WriteLine(timer.Elapsed.TotalSeconds.ToString("#0.0") + " s");

            foreach (var sentence in sentenceGetAllByLanguageAndGroupQueryResultSetDataContractList)
            {
                var sentenceCode = sentence.SentenceCode;
                var sentenceType = sentence.SentenceType;
                var fallBackValueText = sentence.FallbackValueText;
                var valueFromCache = TranslatorManager.GetValueFromCache(sentenceCode, languageCode, sentenceType);
                // Both texts are printed before AreEqual throws, so a failing run shows the
                // expected and cached values side by side.
                if (fallBackValueText != valueFromCache)
                {
                    Console.Out.WriteLine(fallBackValueText);
                    Console.Out.WriteLine(valueFromCache);
                }
                Assert.AreEqual(fallBackValueText, valueFromCache);
            }
        }



        /// <summary>
        /// Builds an es-SV language whose fallback is the given id. When no id is passed the
        /// default of null is used and the language has no fallback. SaveLanguage sends it and
        /// checks the result.
        /// </summary>
        private static LanguageDataContract CreateLanguage_SpanishElSalvador(long? fallBackLanguageId = null)
        {
            var language = new LanguageCreateDataContract
            {
                Code = "es-SV",
                Description = "Spanish from El Salvador",
                Name = "Spanish (El Salvador)",
                FallBackLanguageId = fallBackLanguageId,
                IsHorizontal = false,
            };

            return SaveLanguage(language);
        }

        /// <summary>
        /// Same shape as the es-SV builder, with the ar-QA code and names.
        /// </summary>
        private static LanguageDataContract CreateLanguage_ArabicQatar(long? fallBackLanguageId = null)
        {
            var language = new LanguageCreateDataContract
            {
                Code = "ar-QA",
                Description = "Arabic from Qatar",
                Name = "Arabic (Qatar)",
                FallBackLanguageId = fallBackLanguageId,
                IsHorizontal = false,
            };

            return SaveLanguage(language);
        }

        /// <summary>
        /// Sends a create request with one language, takes the first created entity, and asserts
        /// that Code, Name, FallBackLanguageId and IsHorizontal were echoed back. Description is
        /// not compared.
        /// </summary>
        private static LanguageDataContract SaveLanguage(LanguageCreateDataContract language)
        {
            LanguageDataContract createdLanguage = null;

            using (var coreClient = new CoreServiceClient())
            {
                var createRequest = new CUDLanguageRequestMessage(UserContext.CurrentUserContext);

                // The wrapper and its Items list are both assigned before Add is called.
                createRequest.EntitiesToCreate = new CustomListDataContract<LanguageCreateDataContract>();
                createRequest.EntitiesToCreate.Items = new CustomList<LanguageCreateDataContract>();
                createRequest.EntitiesToCreate.Add(language);

                var createResponse = coreClient.CUDLanguage(createRequest);

                Assert.IsNotNull(createResponse);
                Assert.IsNotNull(createResponse.CreatedEntities);

                createdLanguage = createResponse.CreatedEntities.Items.FirstOrDefault();
            }

            Assert.IsNotNull(createdLanguage);
            Assert.AreEqual(language.Code, createdLanguage.Code);
            Assert.AreEqual(language.Name, createdLanguage.Name);
            Assert.AreEqual(language.FallBackLanguageId, createdLanguage.FallBackLanguageId);
            Assert.AreEqual(language.IsHorizontal, createdLanguage.IsHorizontal);

            return createdLanguage;
        }




        /// <summary>
        /// Creates one sentence with an empty description and the given type and fallback sentence.
        /// It asserts that the code, fallback sentence id and type come back unchanged.
        /// </summary>
        private static SentenceDataContract CreateSentence(string code, SentenceTypeDataContract sentenceType, long? fallbackSentenceId = null)
        {
            SentenceCreateDataContract sentence = new SentenceCreateDataContract
            {
                Code = code,
                Description = String.Empty,
                FallBackSentenceId = fallbackSentenceId,
                SentenceType = sentenceType
            };

            SentenceDataContract createdSentence = null;

            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                var createRequest = new CUDSentenceRequestMessage(UserContext.CurrentUserContext);
                createRequest.EntitiesToCreate = new CustomListDataContract<SentenceCreateDataContract>();
                createRequest.EntitiesToCreate.Items = new CustomList<SentenceCreateDataContract>();
                createRequest.EntitiesToCreate.Add(sentence);

                var createResponse = coreClient.CUDSentence(createRequest);

                Assert.IsNotNull(createResponse);
                Assert.IsNotNull(createResponse.CreatedEntities);

                createdSentence = createResponse.CreatedEntities.Items.FirstOrDefault();
            }

            Assert.IsNotNull(createdSentence);
            Assert.AreEqual(sentence.Code, createdSentence.Code);
            Assert.AreEqual(sentence.FallBackSentenceId, createdSentence.FallBackSentenceId);
            Assert.AreEqual(sentence.SentenceType, createdSentence.SentenceType);

            return createdSentence;
        }

        /// <summary>
        /// Creates one value for a sentence in a language. It asserts that the sentence id,
        /// language id and text come back unchanged. It is an instance method, unlike the other
        /// create helpers.
        /// </summary>
        private SentenceValueDataContract CreateSentenceValue(string value, Int64 sentenceId, Int64 languageId)
        {
            SentenceValueCreateDataContract sentenceValue = new SentenceValueCreateDataContract
            {
                LanguageId = languageId,
                SentenceId = sentenceId,
                Value = value,
            };

            SentenceValueDataContract createdSentenceValue = null;

            using (CoreServiceClient coreClient = new CoreServiceClient())
            {
                var createRequest = new CUDSentenceValueRequestMessage(UserContext.CurrentUserContext);
                createRequest.EntitiesToCreate = new CustomListDataContract<SentenceValueCreateDataContract>();
                createRequest.EntitiesToCreate.Items = new CustomList<SentenceValueCreateDataContract>();
                createRequest.EntitiesToCreate.Add(sentenceValue);

                var createResponse = coreClient.CUDSentenceValue(createRequest);

                Assert.IsNotNull(createResponse);
                Assert.IsNotNull(createResponse.CreatedEntities);

                createdSentenceValue = createResponse.CreatedEntities.Items.FirstOrDefault();
            }

            Assert.IsNotNull(createdSentenceValue);
            Assert.AreEqual(sentenceValue.SentenceId, createdSentenceValue.SentenceId);
            Assert.AreEqual(sentenceValue.LanguageId, createdSentenceValue.LanguageId);
            Assert.AreEqual(sentenceValue.Value, createdSentenceValue.Value);

            return createdSentenceValue;
        }



        #endregion
    }
}
