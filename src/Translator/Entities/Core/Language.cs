using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenlalio.Translator.Entities.Core
{
    public class Language : LanguageGenerated
    {
        /// <summary>
        /// The language's values, each with its sentence, by sentence type and then sentence code;
        /// filled by InitializeDictionaries.
        /// </summary>
        public Dictionary<SentenceTypeEnum, Dictionary<string, SentenceValue>> ValuesByTypeAndCode { get; private set; }

        /// <summary>
        /// Reads the language's stored values and their sentences into ValuesByTypeAndCode.
        /// </summary>
        public void InitializeDictionaries()
        {
            var sentences = Sentence.Repository
                .Query("id IN (SELECT sentence_id FROM sentence_value WHERE language_id = @p0)", Id)
                .ToDictionary(sentence => sentence.Id);
            ValuesByTypeAndCode = Enum.GetValues<SentenceTypeEnum>().ToDictionary(type => type, type => new Dictionary<string, SentenceValue>());
            foreach (var value in SentenceValue.Repository.Query("language_id = @p0", Id))
            {
                value.Sentence = sentences[value.SentenceId];
                ValuesByTypeAndCode[value.Sentence.SentenceType][value.Sentence.Code] = value;
            }
        }
    }
}
