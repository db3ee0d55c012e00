/*
 * Defines the sentence group entity, whose single static repository maps Code, Description and
 * GroupType to the sentence_group table's columns.
 */
using Fenlalio.CommonLibrary.Entities;

namespace Fenlalio.Translator.Entities.Core
{
    public class SentenceGroup : BaseEntity
    {
        public static readonly EntityRepository<SentenceGroup> Repository = new EntityRepository<SentenceGroup>("sentence_group", "code", "description", "group_type");

        public string Code { get; set; }

        public string Description { get; set; }

        public SentenceGroupTypeEnum GroupType { get; set; }

        protected override EntityRepository EntityRepository
        {
            get { return Repository; }
        }
    }
}
