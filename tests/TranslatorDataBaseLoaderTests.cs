/*
 * Integration tests for the translator database loader. They build sentence groups, sentences and
 * sentence values through NextWayDBLoader, check whether each is new or stored, and save them in
 * parent-to-child order. SetUp opens a TransactionScope and a BusinessTransaction before every
 * test, and TearDown disposes both, so each test's writes happen inside one ambient transaction
 * that is never completed. EnUs fetches the master language that ProcessSentence receives.
 * LoadGroupsSentencesValues is the shared load helper; most tests call it with different group and
 * sentence counts and print how long each load took.
 */
namespace Translator.Tests
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Transactions;
    using NUnit.Framework;
    using Fenlalio.CommonLibrary.BusinessTransactions;
    using Fenlalio.CommonLibrary.Common;
    using Fenlalio.CommonLibrary.Entities;
    using Fenlalio.Translator.DataBase.Loader;
    using Fenlalio.Translator.Entities.Core;

    /// <summary>
    /// Every test runs between SetUp and TearDown, so the database work of a whole test, including
    /// several loads in one test, shares a single scope.
    /// </summary>
    [TestFixture]
    public class TranslatorDataBaseLoaderTests
    {
        /// <summary>
        /// The master language code.
        /// </summary>
        private string masterLanguageCode = "en-us";
        #region Nunit

        /// <summary>
        /// Ambient transaction for one test. TearDown disposes it without calling Complete, which
        /// under System.Transactions rules means it is not committed.
        /// </summary>
        private TransactionScope scope;
        /// <summary>
        /// Times each test from SetUp to TearDown.
        /// </summary>
        private Stopwatch watchTotal;

        [SetUp]
        public void SetUp()
        {
            watchTotal = new Stopwatch();
            watchTotal.Start();

            // Required joins an ambient transaction if one exists, or starts a new one.
            scope = new TransactionScope(TransactionScopeOption.Required, BaseEntity.DefaultTransactionOptions);
            var applicationInfo = new ApplicationInfo
                                      {
                                          ClientApplicationName = CommonSettings.ApplicationName,
                                          ClientApplicationDateTime = DateTime.UtcNow,
                                      };
            var sessionInfo = new SessionInfo
                                   {
                                       ResponsibleUser = CommonSettings.SystemUserCode,
                                       LoggedCompanyCode = CommonSettings.SystemCompanyCode,
                                   };
            // The new object is not kept. TearDown disposes BusinessTransaction.CurrentContext
            // rather than a stored reference.
            new BusinessTransaction(typeof(TranslatorDataBaseLoaderTests).FullName, applicationInfo, sessionInfo, new ProcessInfo(), false);
        }

        [TearDown]
        public void TearDown()
        {
            var watch1 = new Stopwatch();
            watch1.Start();
            // The business context is disposed before the scope, which reverses the order in which
            // SetUp created them.
            BusinessTransaction.CurrentContext.Dispose();
            watch1.Stop();

            var watch3 = new Stopwatch();
            watch3.Start();
            // Disposed with no Complete call, so none of the test's database work is committed.
            scope.Dispose();
            watch3.Stop();

            watchTotal.Stop();
        }
        #endregion

        [NUnit.Framework.Test]
        public void ProcessAndPersistSentenceGroup()
        {
            EnUs();
            // A fresh Guid makes the group code differ in each run and each call.
            var groupCode = "Test.ProcessAndPersistSentenceGroup." + Guid.NewGuid();
            Fenlalio.Translator.Entities.Core.SentenceGroup g = null;
            var groups = new EntityList<Fenlalio.Translator.Entities.Core.SentenceGroup>();

            // ProcessGroup returns the group and also puts it into groups. Saving that list is
            // what moves g from new (Id zero or less) to stored (positive Id), as the asserts on
            // either side show.
            g = NextWayDBLoader.ProcessGroup(groupCode, "Translator.Tests.TranslatorDataBaseLoaderTests", SentenceGroupTypeEnum.LoadedFromDataBaseClient, groups);

            Assert.IsTrue(g.IsNew);
            Assert.LessOrEqual(g.Id, 0);

            NextWayDBLoader.SaveSentenceGroups(groups);

            Assert.IsFalse(g.IsNew);
            Assert.Greater(g.Id, 0);
            Assert.AreEqual(groupCode, g.Code);

            // Removes the row created above within the still-open scope.
            g.Delete();
        }

        [NUnit.Framework.Test]
        public void ProcessAndPersistSentence()
        {
            var enUs = EnUs();
            Fenlalio.Translator.Entities.Core.SentenceGroup g = null;
            var groups = new EntityList<Fenlalio.Translator.Entities.Core.SentenceGroup>();
            var values = new EntityList<SentenceValue>();
            var sentences = new EntityList<Sentence>();
            var groupCode = "Test.ProcessAndPersistSentence." + Guid.NewGuid();
            var value = Guid.NewGuid().ToString();
            var code = groupCode + "." + value;

            g = NextWayDBLoader.ProcessGroup(groupCode, "Translator.Tests.TranslatorDataBaseLoaderTests", SentenceGroupTypeEnum.LoadedFromDataBaseClient, groups);
            // The null last argument gives no group here, unlike the load helper, which passes the
            // group it has just processed.
            NextWayDBLoader.ProcessSentence(code, "Translator.Tests.TranslatorDataBaseLoaderTests", SentenceTypeEnum.TextComments, value, sentences, values, enUs, null);

            var s = sentences.First();
            var v = values.First();

            Assert.IsTrue(g.IsNew);
            Assert.AreEqual(groupCode, g.Code);
            Assert.LessOrEqual(g.Id, 0);
            Assert.IsTrue(s.IsNew);
            Assert.AreEqual(code, s.Code);
            Assert.LessOrEqual(s.Id, 0);
            Assert.IsTrue(v.IsNew);
            Assert.AreEqual(value, v.Value);
            Assert.LessOrEqual(v.Id, 0);

            // Saving groups leaves the sentence alone: s stays new, with a non-positive Id, until
            // its own list is saved.
            NextWayDBLoader.SaveSentenceGroups(groups);

            Assert.IsFalse(g.IsNew);
            Assert.Greater(g.Id, 0);
            Assert.AreEqual(groupCode, g.Code);
            Assert.IsTrue(s.IsNew);
            Assert.LessOrEqual(s.Id, 0);

            NextWayDBLoader.SaveSentences(sentences);

            Assert.IsFalse(s.IsNew);
            Assert.Greater(s.Id, 0);
            Assert.AreEqual(code, s.Code);
            Assert.IsTrue(v.IsNew);
            Assert.LessOrEqual(v.Id, 0);

            // Saving the sentences already gives each value its sentence's new Id, before the
            // values themselves are saved. This is why values are saved last.
            Assert.AreEqual(s.Id, v.SentenceId);

            NextWayDBLoader.SaveSentenceValues(values);

            Assert.IsFalse(v.IsNew);
            Assert.Greater(v.Id, 0);
            Assert.AreEqual(value, v.Value);
            Assert.AreEqual(s.Id, v.SentenceId);

            // Deleted in the reverse of the save order: value, then sentence, then group.
            v.Delete();
            s.Delete();
            g.Delete();
        }

        [NUnit.Framework.Test]
        public void A_Load1Values()
        {
            // One group with one sentence, the smallest load.
            LoadGroupsSentencesValues(EnUs(), 1, 1);
        }

        public void B_Load10Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 10);
        }

        public void C_Load100Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 100);
        }

        public void D_Load1000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 1000);
        }

        [NUnit.Framework.Test]
        public void E_Load10000Values()
        {
            // One group holding 10000 sentences, with one value each.
            LoadGroupsSentencesValues(EnUs(), 1, 10000);
        }

        public void F_Load100000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 100000);
        }

        public void F_Load250000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 250000);
        }

        public void F_Load500000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 500000);
        }

        public void F_Load750000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 750000);
        }

        public void G_Load1000000Values()
        {
            LoadGroupsSentencesValues(EnUs(), 1, 1000000);
        }
        [NUnit.Framework.Test]
        public void Simulate1_10groups_1sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 1);
        }

        [NUnit.Framework.Test]
        public void Simulate2_10groups_10sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 10);
        }

        [NUnit.Framework.Test]
        public void Simulate3_100groups_100sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 100, 100);
        }

        [NUnit.Framework.Test]
        public void Simulate4_1000groups_100sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 1000, 100);
        }

        [NUnit.Framework.Test]
        public void Simulate5_2000groups_100sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 2000, 100);
        }

        [NUnit.Framework.Test]
        public void Simulate6_2000groups_600sentences()
        {
            // numGroups times numSentences gives the load size: 2000 groups with 600 sentences
            // make 1,200,000 sentences and as many values, all in one scope.
            LoadGroupsSentencesValues(EnUs(), 2000, 600);
        }

        [NUnit.Framework.Test]
        public void Simulate_1groups_Ysentences()
        {
            // Runs several loads back to back in one test's scope. The group count stays at one
            // while sentences grow tenfold, from 1 to 100000, and each load prints its own timing
            // line.
            LoadGroupsSentencesValues(EnUs(), 1, 1);
            LoadGroupsSentencesValues(EnUs(), 1, 10);
            LoadGroupsSentencesValues(EnUs(), 1, 100);
            LoadGroupsSentencesValues(EnUs(), 1, 1000);
            LoadGroupsSentencesValues(EnUs(), 1, 10000);
            LoadGroupsSentencesValues(EnUs(), 1, 100000);
        }

        [NUnit.Framework.Test]
        public void Simulate_Xgroups_A_1sentences()
        {
            // Sentences stay at one while groups grow tenfold, so each load makes as many groups
            // as sentences.
            LoadGroupsSentencesValues(EnUs(), 10, 1);
            LoadGroupsSentencesValues(EnUs(), 100, 1);
            LoadGroupsSentencesValues(EnUs(), 1000, 1);
            LoadGroupsSentencesValues(EnUs(), 10000, 1);
            LoadGroupsSentencesValues(EnUs(), 100000, 1);
        }

        [NUnit.Framework.Test]
        public void Simulate_Xgroups_B_10sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 10);
            LoadGroupsSentencesValues(EnUs(), 100, 10);
            LoadGroupsSentencesValues(EnUs(), 1000, 10);
            LoadGroupsSentencesValues(EnUs(), 10000, 10);
        }

        [NUnit.Framework.Test]
        public void Simulate_Xgroups_C_100sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 100);
            LoadGroupsSentencesValues(EnUs(), 100, 100);
            LoadGroupsSentencesValues(EnUs(), 1000, 100);
        }

        [NUnit.Framework.Test]
        public void Simulate_Xgroups_D_1000sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 1000);
            LoadGroupsSentencesValues(EnUs(), 100, 1000);
        }

        [NUnit.Framework.Test]
        public void Simulate_Xgroups_E_10000sentences()
        {
            LoadGroupsSentencesValues(EnUs(), 10, 10000);
        }

        [NUnit.Framework.Test]
        public void Simulate_Nloaders()
        {
            // 10 loaders of 1000 groups with 100 sentences each give 1,000,000 sentences and
            // values in total.
            int groupsEachLoader = 1000;
            int sentencesEachGroup = 100;
            int numLoaders = 10;
            int i0 = 0;
            // Each pass is one loader; the loop ends after numLoaders passes, all in the same scope.
            while (i0 < numLoaders)
            {
                LoadGroupsSentencesValues(EnUs(), groupsEachLoader, sentencesEachGroup);
                i0++;
            }
        }

        /// <summary>
        /// Checks the stored en-us row field by field: Id 1, its exact name and description, not
        /// horizontal, and no fallback language.
        /// </summary>
        public static void LoadMasterLanguage()
        {
            var code = "en-us";

            var l = Language.Repository.GetByCode(code);

            Assert.IsNotNull(l);
            Assert.AreEqual("Fenlalio.Translator.Entities.Core.Language", l.ClassName);
            Assert.AreEqual(1L, l.Id);
            Assert.AreEqual("en-us", l.Code);
            Assert.AreEqual("English (United States)", l.Name);
            Assert.AreEqual("English from the United States.", l.Description);
            Assert.IsFalse(l.IsHorizontal);
            Assert.IsNull(l.FallBackLanguageId);
        }

        public Language EnUs()
        {
            // how it is registered in the database
            var code = masterLanguageCode;

            // Looked up again on each call and initialized before it is returned. The assert fails
            // the test if the master language row is missing.
            var l = Language.Repository.GetByCode(code);

            Assert.NotNull(l);
            l.InitializeDictionaries();
            return l;
        }

        /// <summary>
        /// Builds numGroups groups with numSentences sentences each and one value per sentence. It
        /// then saves groups, sentences and values in that order, checking between saves that each
        /// child's parent is already stored.
        /// </summary>
        public static void LoadGroupsSentencesValues(Language enUs, int numGroups, int numSentences)
        {
            Console.Out.Write("{0} groups with {1} sentences each. ", numGroups, numSentences);
            var watch = new Stopwatch();
            watch.Start();

            var groups = new EntityList<Fenlalio.Translator.Entities.Core.SentenceGroup>();
            var values = new EntityList<SentenceValue>();
            var sentences = new EntityList<Sentence>();

            Fenlalio.Translator.Entities.Core.SentenceGroup g = null;

            for (int i0 = 0; i0 < numGroups; i0++)
            {
                // Each group code is "Tests." plus a new Guid, so codes do not repeat across loops
                // or runs.
                var groupCode = "Tests." + Guid.NewGuid();
                g = NextWayDBLoader.ProcessGroup(groupCode, "Translator.Tests.TranslatorDataBaseLoaderTests.LoadGroupsSentencesValues." + groupCode
                    , SentenceGroupTypeEnum.Layout, groups);

                for (int i1 = 0; i1 < numSentences; i1++)
                {
                    // Code and value are the same string, for example Tests.<guid>.3 when i1 is 3.
                    // The checks below rely on this: the code starts with the group code and
                    // equals the value.
                    var value = groupCode + "." + i1.ToString();
                    var code = value;

                    // Passing g ties the sentence to the group processed just above, which the
                    // later check of s0.Group relies on.
                    NextWayDBLoader.ProcessSentence(code, "Translator.Tests.TranslatorDataBaseLoaderTests.LoadGroupsSentencesValues." + code,
                                                    SentenceTypeEnum.GeoLocation, value, sentences, values, enUs, g);
                }
            }

            // Every group must still be unsaved at this point.
            foreach (var g0 in groups)
            {
                Assert.IsTrue(g0.IsNew);
            }

            // Saved directly through the repository here, not through
            // NextWayDBLoader.SaveSentenceGroups as in the single-item tests.
            SentenceGroup.Repository.Save(groups);

            foreach (var s0 in sentences)
            {
                Assert.IsTrue(s0.IsNew);
                // The group of every sentence must already be stored before the sentences are
                // saved.
                Assert.IsFalse(s0.Group.IsNew);
                Assert.IsTrue(s0.Code.StartsWith(s0.Group.Code));
            }

            Sentence.Repository.Save(sentences);

            foreach (var v0 in values)
            {
                Assert.IsTrue(v0.IsNew);
                // Likewise, each value's sentence must be stored before the values are saved.
                Assert.IsFalse(v0.Sentence.IsNew);
                Assert.IsTrue(v0.Sentence.Code.Equals(v0.Value));
            }

            SentenceValue.Repository.Save(values);

            foreach (var v0 in values)
            {
                Assert.IsFalse(v0.IsNew);
                Assert.IsFalse(v0.Sentence.IsNew);
                // After saving, every value is stored and its sentence code still ends with the
                // value.
                Assert.IsTrue(v0.Sentence.Code.EndsWith(v0.Value));
            }
            watch.Stop();
            // Prints seconds with one decimal, for example 12.3 s, ending the line that was
            // started above with the counts.
            Console.Out.WriteLine(watch.Elapsed.TotalSeconds.ToString("#0.0") + " s");
        }
    }
}
