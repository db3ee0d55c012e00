/*
 * Times lookups of the sentence key "Global.Actions.Accept" in the master language through two
 * TranslatorTests helpers. SetUp installs a user context, opens a business transaction and clears
 * the translator cache, and TearDown undoes all three. Each Watch helper wraps one call in a
 * Stopwatch, prints the elapsed milliseconds and returns the watch, so the Multiple tests can
 * average ten runs. The fixture carries Ignore, so NUnit reports these tests as ignored in normal
 * runs.
 */
using NUnit.Framework;
using System;
using System.Diagnostics;
using System.Linq;

namespace Translator.Tests
{
    [TestFixture, Ignore("Performance tests")]
    public class TranslatorPerformance
    {

        [SetUp]
        public void BeforeTestMethod()
        {
            // CurrentLanguage is set to the same master language code that the BTM helper is
            // passed explicitly.
            Fenlalio.CommonLibrary.MvcLib.STS.UserContext.CurrentUserContext = new Fenlalio.CommonLibrary.MvcLib.STS.UserContext
                (Fenlalio.CommonLibrary.Common.CommonSettings.IpAddress, Environment.UserName, Environment.UserName, Environment.UserName)
            {
                CurrentLanguage = TranslatorTests.masterLanguageCode
            };

            string scope = typeof(TranslatorPerformance).FullName;
            var application = new Fenlalio.CommonLibrary.BusinessTransactions.ApplicationInfo()
            {
                ClientApplicationName = Fenlalio.CommonLibrary.Common.CommonSettings.ApplicationName,
                ClientApplicationDateTime = DateTime.UtcNow
            };
            var session = new Fenlalio.CommonLibrary.BusinessTransactions.SessionInfo()
            {
                ResponsibleUser = Fenlalio.CommonLibrary.Common.CommonSettings.SystemUserCode,
                LoggedCompanyCode = Fenlalio.CommonLibrary.Common.CommonSettings.SystemCompanyCode
            };
            var process = new Fenlalio.CommonLibrary.BusinessTransactions.ProcessInfo();

            // The transaction object is not stored; TearDown reaches it through
            // BusinessTransaction.CurrentContext instead.
            new Fenlalio.CommonLibrary.BusinessTransactions.BusinessTransaction(scope, application, session, process, false);

            // Clearing here makes the first timed call of every test start with an empty cache.
            Fenlalio.Translator.Services.Contracts.Core.TranslatorManager.CleanCache();
        }

        [TearDown]
        public void AfterTestMethod()
        {
            Fenlalio.CommonLibrary.MvcLib.STS.UserContext.CurrentUserContext = null;

            // The disposal targets whatever is current when TearDown runs, which is the
            // transaction SetUp opened.
            Fenlalio.CommonLibrary.BusinessTransactions.BusinessTransaction.CurrentContext.Dispose();

            // Clearing again keeps cached translations from carrying over to whatever runs after
            // this fixture.
            Fenlalio.Translator.Services.Contracts.Core.TranslatorManager.CleanCache();
        }

        [Test]
        public void GetSentenceValueBTMPerformance()
        {
            WatchGetSentenceValueBTM();
        }

        [Test]
        public void GetSentenceValueBTMPerformanceMultiple()
        {
            var watches = new System.Collections.Generic.List<Stopwatch>();
            // Only the first of the ten runs follows SetUp's cache clear, so later runs may be
            // served from the cache.
            for (int i = 0; i < 10; i++)
            {
                watches.Add(WatchGetSentenceValueBTM());
            }
            // The "#0" format rounds to whole milliseconds, so an average of 12.6 prints as "13
            // ms".
            Console.Out.WriteLine("Average: " + watches.Average(watch => watch.Elapsed.TotalMilliseconds).ToString("#0") + " ms");
        }

        private Stopwatch WatchGetSentenceValueBTM()
        {
            var watch = new Stopwatch();
            watch.Start();
            TranslatorTests.CallGetSentenceValueBTM("Global.Actions.Accept"
                                                            , TranslatorTests.masterLanguageCode
                                                            , Fenlalio.Translator.Services.Contracts.Core.SentenceTypeDataContract.BaseSentence);
            watch.Stop();
            Console.Out.WriteLine(watch.Elapsed.TotalMilliseconds.ToString("#0") + " ms");
            // The stopped watch is returned so callers can read Elapsed after the console line is
            // written.
            return watch;
        }

        [Test]
        public void TranslatorValueWrapperPerformance()
        {
            WatchTranslatorValueWrapper();
        }

        [Test]
        public void TranslatorValueWrapperPerformanceMultiple()
        {
            var watches = new System.Collections.Generic.List<Stopwatch>();
            for (int i = 0; i < 10; i++)
            {
                watches.Add(WatchTranslatorValueWrapper());
            }
            Console.Out.WriteLine("Average: " + watches.Average(watch => watch.Elapsed.TotalMilliseconds).ToString("#0") + " ms");
        }

        [Test]
        public void TranslatorValueWrapperPerformanceMultipleNoCache()
        {
            var watches = new System.Collections.Generic.List<Stopwatch>();
            for (int i = 0; i < 10; i++)
            {
                // Clearing before each iteration makes all ten calls start with an empty cache,
                // unlike the cached variant above.
                Fenlalio.Translator.Services.Contracts.Core.TranslatorManager.CleanCache();

                watches.Add(WatchTranslatorValueWrapper());
            }
            Console.Out.WriteLine("Average: " + watches.Average(watch => watch.Elapsed.TotalMilliseconds).ToString("#0") + " ms");
        }

        private Stopwatch WatchTranslatorValueWrapper()
        {
            var watch = new Stopwatch();
            watch.Start();
            // The watch covers both building the wrapper and reading its Value, and the string
            // itself is discarded.
            string value = TranslatorTests.TranslatorValueWrapper("Global.Actions.Accept"
                                                                                , Fenlalio.Translator.Services.Contracts.Core.SentenceTypeDataContract.BaseSentence
                                                                                , null).Value;
            watch.Stop();
            Console.Out.WriteLine(watch.Elapsed.TotalMilliseconds.ToString("#0") + " ms");
            return watch;
        }

    }
}
