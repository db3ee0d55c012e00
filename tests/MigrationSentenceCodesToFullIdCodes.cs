/*
 * Each test rewrites one translations XML file so that every Sentence's Code attribute holds a
 * full id taken from a semicolon-separated map, keyed by the old code and the sentence Type. The
 * map is read first into a nested dictionary: code, then type, then full id. The XML is then
 * loaded and its PrimaryLanguage is checked against the expected language. Sentences are rewritten
 * in memory and the result is saved as a new timestamped file in the working folder, so the source
 * file is left as it was. Counters for each outcome are printed at the end.
 */
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Translator.Tests
{
    [TestFixture]
    public class MigrationSentenceCodesToFullIdCodes
    {
        /// <summary>
        /// Both the map file and the output file are resolved against this folder by plain string
        /// concatenation, so it must end with a separator.
        /// </summary>
        private static string WORKING_FOLDER = @"C:/@Work/AlneDex/TEMP/Translator/";

        private static string sentenceCodesMapFileName = "SentenceCodeMap.csv";

        /// <summary>
        /// Static initializers run in textual order, so WORKING_FOLDER must stay declared above
        /// this field.
        /// </summary>
        private static string OFFICIAL_TRANSLATIONS_FOLDER = WORKING_FOLDER + "Translation Backups/";

        /// <summary>
        /// Each test pairs a file with the language it must declare, and a wrong pairing fails
        /// before any output is written.
        /// </summary>
        [Test]
        public void MigrateSentenceCodesXML_ptPT()
        {
            var fileName = WORKING_FOLDER + @"LanraNixTranslator_pt-PT_2011-10-06_221454.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "pt-PT");
        }

        [Test]
        public void MigrateSentenceCodesXML_esES()
        {
            var fileName = WORKING_FOLDER + @"LanraNixTranslator_es-ES_2011-10-06_221521.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "es-ES");
        }

        [Test]
        public void MigrateSentenceCodesXML_csCZ()
        {
            var fileName = WORKING_FOLDER + @"LanraNixTranslator_cs-CZ_2011-10-19_110211_Final.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "cs-CZ");
        }

        [Test]
        public void MigrateSentenceCodesXML_Official_ptPT()
        {
            var fileName = OFFICIAL_TRANSLATIONS_FOLDER + @"pt-PT.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "pt-PT");
        }

        [Test]
        public void MigrateSentenceCodesXML_Official_esES()
        {
            var fileName = OFFICIAL_TRANSLATIONS_FOLDER + @"es-ES.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "es-ES");
        }

        [Test]
        public void MigrateSentenceCodesXML_Official_csCZ()
        {
            var fileName = OFFICIAL_TRANSLATIONS_FOLDER + @"cs-CZ.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "cs-CZ");
        }

        [Test]
        public void MigrateSentenceCodesXML_Official_enGB()
        {
            var fileName = OFFICIAL_TRANSLATIONS_FOLDER + @"en-GB.xml";
            MigrateSentenceCodesOnTranslationsXML(fileName, "en-GB");
        }
        

        /// <summary>
        /// It carries no [Test] attribute, so NUnit runs it only through the tests above.
        /// </summary>
        public void MigrateSentenceCodesOnTranslationsXML(string translationsXmlFileName, string languageCode)
        {
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            // read .csv file
            Console.Out.WriteLine("Reading .csv file '{0}'...", sentenceCodesMapFileName);
            var csvContents = File.ReadAllLines(WORKING_FOLDER + sentenceCodesMapFileName);
            // An empty map file fails the test before the XML is read.
            Assert.Greater(csvContents.Length, 0);

            // process each row in .csv file
            var replacementsOK = 0;
            var notReplacedCode = 0;
            var notReplacedSentenceType = 0;
            var emptyCodes = 0;
            var sentenceMap = new Dictionary<string, Dictionary<string, string>>();
            for (var i = 0; i < csvContents.Length; i++)
            {
                // Every line, including the first, is read as code;fullId;type. A blank line or a
                // line with fewer than three fields throws IndexOutOfRangeException, and any extra
                // fields are ignored.
                var values = csvContents[i].Split(';');
                var sentenceCode = values[0];
                var fullId = values[1];
                var sentenceType = values[2];

                // try create full ids by type dictionary for the sentence code
                Dictionary<string, string> fullIdsBySentenceType;
                // For example, the rows "A1;X.1;Text" and "A1;X.2;Title" build sentenceMap["A1"] =
                // { Text: X.1, Title: X.2 }.
                if (!sentenceMap.TryGetValue(sentenceCode, out fullIdsBySentenceType))
                {
                    fullIdsBySentenceType = new Dictionary<string, string>();
                    sentenceMap.Add(sentenceCode, fullIdsBySentenceType);
                }

                // create map of sentence type to full id (for the sentence code)
                if (!fullIdsBySentenceType.ContainsKey(sentenceType))
                {
                    fullIdsBySentenceType.Add(sentenceType, fullId);
                }
            }

            // read .xml file
            Console.Out.WriteLine("Reading .xml file '{0}'...", translationsXmlFileName);
            var xml = File.ReadAllText(translationsXmlFileName);

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            // update xml (internally) replacing the sentence codes
            Console.Out.WriteLine("Updating xml...");

            // check if language is ok
            var primaryLanguage = xmlDoc.DocumentElement.Attributes["PrimaryLanguage"].Value;
            // The comparison is case-sensitive, so "pt-pt" in the file would not match "pt-PT".
            Assert.AreEqual(languageCode, primaryLanguage);

            // update sentence codes
            var sentenceGroupNodes = xmlDoc.DocumentElement.SelectNodes("SentenceGroup");
            // Only SentenceGroup elements directly under the root, and Sentence elements directly
            // under each group, are visited. Sentences nested anywhere else keep their codes.
            foreach (XmlNode sentenceGroupNode in sentenceGroupNodes)
            {
                var sentenceNodes = sentenceGroupNode.SelectNodes("Sentence");
                foreach (XmlNode sentenceNode in sentenceNodes)
                {
                    // A sentence missing Code or Type throws NullReferenceException, which aborts
                    // the run before anything is written.
                    var sentenceCode = sentenceNode.Attributes["Code"].Value;
                    var sentenceType = sentenceNode.Attributes["Type"].Value;

                    Dictionary<string, string> fullCodeBySentenceType;
                    if (sentenceMap.TryGetValue(sentenceCode, out fullCodeBySentenceType))
                    {
                        string fullId;
                        if (fullCodeBySentenceType.TryGetValue(sentenceType, out fullId))
                        {
                            // A map row with an empty full id, such as "A1;;Text", leaves the old
                            // code in place and is counted separately from replacements.
                            if (string.IsNullOrEmpty(fullId))
                            {
                                emptyCodes++;
                                continue;
                            }

                            // Only the in-memory document changes; nothing reaches disk until Save
                            // below.
                            sentenceNode.Attributes["Code"].Value = fullId;
                            replacementsOK++;
                        }
                        else
                        {
                            // The code exists in the map, but not for this type, so the sentence
                            // keeps its old code.
                            notReplacedSentenceType++;
                            Console.Out.WriteLine("Sentence type '{0}' not found for code {1}", sentenceType, sentenceCode);
                        }
                    }
                    else
                    {
                        notReplacedCode++;
                        Console.Out.WriteLine("Sentence code not found in the map: {0}", sentenceCode);
                    }
                }
            }

            // write new .xml file
            var newFileName = string.Format("LanraNixTranslator_CodesMigration_{0}_{1:yyyy-MM-dd_HHmmss}.xml", languageCode, DateTime.UtcNow);
            // The name embeds the language and the UTC time to the second, for example
            // "..._CodesMigration_pt-PT_" followed by the yyyy-MM-dd_HHmmss timestamp and ".xml".
            Console.Out.WriteLine("Writing .xml file '{0}' to '{1}' ...", newFileName, WORKING_FOLDER);
            // A null encoding makes the writer use UTF-8. The using block flushes and closes the
            // file before the summary is printed.
            using (var w = new XmlTextWriter(WORKING_FOLDER + newFileName, null))
            {
                // The output is re-indented, so its whitespace can differ from the source file
                // even where no code changed.
                w.Formatting = Formatting.Indented;
                xmlDoc.Save(w);
            }

            // The elapsed time covers reading the map, reading the XML, rewriting it and saving
            // it.
            sw.Stop();
            Console.Out.WriteLine();
            Console.Out.WriteLine("Success!");
            Console.Out.WriteLine("{0} Replacements OK", replacementsOK);
            // This counts sentences whose code had no entry in the map at all.
            Console.Out.WriteLine("{0} Sentences not found", notReplacedCode);
            Console.Out.WriteLine("{0} Sentence types not found", notReplacedSentenceType);
            Console.Out.WriteLine("{0} codes are empty", emptyCodes);
            Console.Out.WriteLine();
            Console.Out.WriteLine("Total Time:");
            Console.Out.WriteLine(sw.Elapsed.TotalSeconds.ToString("#0.000") + " s");
            Console.Out.WriteLine();
        }
    }
}
