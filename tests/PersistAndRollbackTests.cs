/*
 * These tests check that saving a Language, either directly or through the create/update/delete
 * business transaction, is undone when the surrounding TransactionScope is disposed without
 * Complete. SetUp creates a business transaction context and then opens the scope. Each test saves
 * inside that scope, disposes both through DisposeTransaction, and then looks the entity up by id,
 * expecting it to be gone. TearDown repeats the disposals so that a test which failed early still
 * rolls back.
 */
using NUnit.Framework;
using System;
using System.Linq;
using System.Transactions;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.Translator.Entities.Core;
using Fenlalio.Translator.Entities.Core.BusinessTransactions;

namespace Translator.Tests
{
    [TestFixture]
    public class PersistAndRollbackTests
    {
        /// <summary>
        /// A new scope is opened for each test. Complete is never called on it, so disposing it
        /// rolls back everything persisted inside it.
        /// </summary>
        private TransactionScope scope;

        [SetUp]
        public void BeforeTestMethod()
        {
            // start context
            var transactionName = typeof(PersistAndRollbackTests).FullName;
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
            // The new object is not kept in a field; the tests and the teardown reach it only
            // through BusinessTransaction.CurrentContext. It is created before the scope is
            // opened.
            new BusinessTransaction(transactionName, applicationInfo, sessionInfo, new ProcessInfo());

            // init transaction
            scope = new TransactionScope(TransactionScopeOption.Required, BaseEntity.DefaultTransactionOptions);
        }
        
        [TearDown]
        public void AfterTestMethod()
        {
            // A test that failed before DisposeTransaction still rolls back here; a scope already
            // disposed ignores a second Dispose, and a disposed context is no longer current.
            scope.Dispose();
            BusinessTransaction.CurrentContext?.Dispose();
        }

        /// <summary>
        /// This runs after the scope is disposed, so the lookup sees only committed data. A row
        /// that is still found is deleted, so later runs don't meet it, and then the assertion
        /// fails.
        /// </summary>
        private void AssertLanguageRollback(long id)
        {
            var obj = LanguageGenerated.Repository.GetById(id);
            if (obj != null)
                obj.Delete();
            
            Assert.IsTrue(obj == null);
        }

        /// <summary>
        /// The scope is disposed before the context. Tests call this before checking the rollback,
        /// and TearDown later performs the same disposals again.
        /// </summary>
        private void DisposeTransaction()
        {
            scope.Dispose();
            BusinessTransaction.CurrentContext.Dispose();
        }

        [Test]
        public void PersistLanguage_ArabicFromQatar()
        {
            Language instance = new Language()
            {
                Code = "ar-QA",
                Description = "Arabic from Qatar",
                Name = "Arabic (Qatar)",
                IsHorizontal = false,
            };
            
            // The insert happens inside the ambient scope opened in SetUp, so it joins that
            // transaction.
            instance.Persist();

            Assert.IsNotNull(instance.Id);
            Assert.Greater(instance.Id, 0);

            DisposeTransaction();

            // The id is still readable from the in-memory instance after its transaction has been
            // rolled back.
            AssertLanguageRollback(instance.Id);
        }

        [Test]
        public void CUDLanguageExecuteBT_ArabicFromQatar()
        {
            Language instance = new Language()
            {
                Code = "ar-QA",
                Description = "Arabic from Qatar",
                Name = "Arabic (Qatar)",
                IsHorizontal = false,
            };

            // initiate bt and input with the entity to create
            CUDLanguageBusinessTransaction bt = new CUDLanguageBusinessTransaction(BusinessTransaction.CurrentContext);
            // The input holds one entity, so the assertions below check only the first created
            // entity.
            bt.Input = new CUDLanguageBusinessTransactionInput()
            {
                EntitiesToCreate = new Fenlalio.CommonLibrary.Collections.CustomList<Language>() { instance },
            };

            // execute
            bt.Execute();

            // assert output
            Assert.IsNotNull(bt.Output);
            Assert.IsNotNull(bt.Output.CreatedEntities);
            var entityOutput = bt.Output.CreatedEntities.FirstOrDefault();
            Assert.IsNotNull(entityOutput);
            Assert.AreEqual(instance.Code, entityOutput.Code);
            Assert.AreEqual(instance.Name, entityOutput.Name);
            // FallBackLanguageId is never set on the instance, so this checks the output keeps
            // whatever default the new instance holds.
            Assert.AreEqual(instance.FallBackLanguageId, entityOutput.FallBackLanguageId);
            Assert.AreEqual(instance.IsHorizontal, entityOutput.IsHorizontal);

            Assert.IsNotNull(entityOutput.Id);
            Assert.Greater(entityOutput.Id, 0);

            DisposeTransaction();

            // The id comes from the output entity, not the input instance, so this checks the row
            // the transaction reported creating.
            AssertLanguageRollback(entityOutput.Id);
        }
    }
}
