using Fenlalio.CommonLibrary.Entities;
using Fenlalio.Translator.Entities.Core;

namespace Fenlalio.Translator.DataBase.Loader
{
    /// <summary>
    /// Bulk load of groups, sentences and values: the Process methods build the entities in lists,
    /// the Save methods store each list in batches, groups first, then sentences, then values.
    /// </summary>
    public static class NextWayDBLoader
    {
        public static SentenceGroup ProcessGroup(string code, string description, SentenceGroupTypeEnum groupType, EntityList<SentenceGroup> groups)
        {
            var group = new SentenceGroup
            {
                Code = code,
                Description = description,
                GroupType = groupType,
            };
            groups.Add(group);
            return group;
        }

        /// <summary>
        /// Gives the language's stored value of the sentence with this code and type the new text,
        /// or makes the sentence, in group (which may be null), and its value in the language.
        /// The language's dictionaries must be initialized.
        /// </summary>
        public static void ProcessSentence(string code, string description, SentenceTypeEnum sentenceType, string value,
            EntityList<Sentence> sentences, EntityList<SentenceValue> values, Language language, SentenceGroup group)
        {
            var valuesByCode = language.ValuesByTypeAndCode[sentenceType];
            SentenceValue sentenceValue;
            if (valuesByCode.TryGetValue(code, out sentenceValue))
            {
                sentenceValue.Value = value;
                values.Add(sentenceValue);
                return;
            }

            var sentence = new Sentence
            {
                Code = code,
                Description = description,
                SentenceType = sentenceType,
                Group = group,
            };
            sentenceValue = new SentenceValue
            {
                Sentence = sentence,
                LanguageId = language.Id,
                Value = value,
            };
            sentences.Add(sentence);
            values.Add(sentenceValue);
            valuesByCode.Add(code, sentenceValue);
        }

        public static void SaveSentenceGroups(EntityList<SentenceGroup> groups)
        {
            SentenceGroup.Repository.Save(groups);
        }

        public static void SaveSentences(EntityList<Sentence> sentences)
        {
            Sentence.Repository.Save(sentences);
        }

        public static void SaveSentenceValues(EntityList<SentenceValue> values)
        {
            SentenceValue.Repository.Save(values);
        }
    }
}
