/*
 * Holds the input and output types of the language-creating business transaction, and the
 * transaction itself. The caller sets Input, calls Execute, then reads Output, which stays null
 * until Execute has run.
 */
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;

namespace Fenlalio.Translator.Entities.Core.BusinessTransactions
{
    public class CUDLanguageBusinessTransactionInput
    {
        public CustomList<Language> EntitiesToCreate { get; set; }
    }

    public class CUDLanguageBusinessTransactionOutput
    {
        public CustomList<Language> CreatedEntities { get; set; }
    }

    /// <summary>
    /// Creates the input's languages; the output holds them with their new Ids.
    /// </summary>
    public class CUDLanguageBusinessTransaction
    {
        public CUDLanguageBusinessTransaction(BusinessTransaction context)
        {
            Context = context;
        }

        public BusinessTransaction Context { get; private set; }

        public CUDLanguageBusinessTransactionInput Input { get; set; }

        public CUDLanguageBusinessTransactionOutput Output { get; private set; }

        public void Execute()
        {
            Language.Repository.Save(Input.EntitiesToCreate);
            // CreatedEntities is the same list instance as Input.EntitiesToCreate, not a copy, so
            // it shows whatever Save set on those languages.
            Output = new CUDLanguageBusinessTransactionOutput
            {
                CreatedEntities = Input.EntitiesToCreate,
            };
        }
    }
}
