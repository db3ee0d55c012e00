using System;
using Fenlalio.CommonLibrary.Entities;

namespace Fenlalio.Translator.Entities.Core
{
    public class Sentence : BaseEntity
    {
        public static readonly EntityRepository<Sentence> Repository = new EntityRepository<Sentence>("sentence", "code", "description", "sentence_type", "group_id", "fallback_sentence_id");

        private Int64? groupId;

        public string Code { get; set; }

        public string Description { get; set; }

        public SentenceTypeEnum SentenceType { get; set; }

        public SentenceGroup Group { get; set; }

        /// <summary>
        /// The Id of Group when a group is set, so that a sentence made with a new group is stored
        /// with the Id that the group gets when it is saved.
        /// </summary>
        public Int64? GroupId
        {
            get { return Group != null ? Group.Id : groupId; }
            set { groupId = value; }
        }

        public Int64? FallBackSentenceId { get; set; }

        public EntityList<SentenceValue> Values { get; set; }

        protected override EntityRepository EntityRepository
        {
            get { return Repository; }
        }

        /// <summary>
        /// Persists the sentence, then its Values under the sentence's Id.
        /// </summary>
        public override void Persist()
        {
            base.Persist();
            if (Values != null)
            {
                foreach (var value in Values)
                {
                    value.Sentence = this;
                }
                SentenceValue.Repository.Save(Values);
            }
        }
    }
}
