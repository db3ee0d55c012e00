/*
 * Declares Language's column properties and one static LanguageRepository shared by every
 * Language, which BaseEntity reaches through EntityRepository.
 */
using System;
using System.Linq;
using Fenlalio.CommonLibrary.Entities;

namespace Fenlalio.Translator.Entities.Core
{
    /// <summary>
    /// The generated part of Language: its columns and its repository.
    /// </summary>
    public class LanguageGenerated : BaseEntity
    {
        public static readonly LanguageRepository Repository = new LanguageRepository();

        public string Code { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsHorizontal { get; set; }

        public Int64? FallBackLanguageId { get; set; }

        protected override EntityRepository EntityRepository
        {
            get { return Repository; }
        }
    }

    public class LanguageRepository : EntityRepository<Language>
    {
        /// <summary>
        /// The column names follow the property order: Code, Name, Description, IsHorizontal,
        /// FallBackLanguageId.
        /// </summary>
        public LanguageRepository()
            : base("language", "code", "name", "description", "is_horizontal", "fallback_language_id")
        {
        }

        public Language GetByCode(string code)
        {
            // Gives null when no language has the code, and the first row the query returns when
            // several do.
            return Query("code = @p0", code).FirstOrDefault();
        }
    }
}
