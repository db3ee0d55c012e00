using System;
using Fenlalio.CommonLibrary.Entities;

namespace Fenlalio.Translator.Entities.Core
{
    public class SentenceValue : BaseEntity
    {
        public static readonly EntityRepository<SentenceValue> Repository = new EntityRepository<SentenceValue>("sentence_value", "sentence_id", "language_id", "value");

        private Int64 sentenceId;

        public Sentence Sentence { get; set; }

        /// <summary>
        /// The Id of Sentence when a sentence is set, so that a value made with a new sentence is
        /// stored with the Id that the sentence gets when it is saved.
        /// </summary>
        public Int64 SentenceId
        {
            get { return Sentence != null ? Sentence.Id : sentenceId; }
            set { sentenceId = value; }
        }

        public Int64 LanguageId { get; set; }

        public string Value { get; set; }

        protected override EntityRepository EntityRepository
        {
            get { return Repository; }
        }
    }
}
