// Stand-in for the maker's shared library Fenlalio.CommonLibrary: only what Translator calls.
using System;
using System.Transactions;

namespace Fenlalio.CommonLibrary.Entities
{
    /// <summary>
    /// An entity stored as one row of its table. An Id of zero or less marks an entity that is not
    /// saved yet.
    /// </summary>
    public abstract class BaseEntity
    {
        public Int64 Id { get; set; }

        public bool IsNew
        {
            get { return Id <= 0; }
        }

        public string ClassName
        {
            get { return GetType().FullName; }
        }

        public string LastModifiedBy { get; set; }

        public DateTime? LastModifiedOn { get; set; }

        /// <summary>
        /// Read committed, with the longest timeout the machine allows, so that a bulk load fits in
        /// one transaction.
        /// </summary>
        public static TransactionOptions DefaultTransactionOptions
        {
            get
            {
                return new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadCommitted,
                    Timeout = TransactionManager.MaximumTimeout,
                };
            }
        }

        /// <summary>
        /// The repository of the entity's own type; Persist and Delete go through it.
        /// </summary>
        protected abstract EntityRepository EntityRepository { get; }

        /// <summary>
        /// Inserts a new entity, which gets its Id, or updates a stored one.
        /// </summary>
        public virtual void Persist()
        {
            EntityRepository.SaveEntities(new[] { this });
        }

        public void Delete()
        {
            EntityRepository.DeleteEntity(this);
        }
    }
}
