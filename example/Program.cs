/*
 * Sets up a user context and a business transaction, then prints four texts through
 * TranslatorValueWrapper. Before each read, Print changes the language on the shared
 * UserContext.CurrentUserContext. Because each call overwrites that language, every read depends
 * on the call before it having set its own language.
 */
using System;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.MvcBase.ValueWrappers;
using Fenlalio.CommonLibrary.MvcLib.Expressions;
using Fenlalio.CommonLibrary.MvcLib.STS;
using Fenlalio.Translator.Services.Contracts.Core;

namespace Translator.Example
{
    /// <summary>
    /// Reads a few texts through TranslatorValueWrapper, as a view would. Run it after
    /// `bash db/setup.sh`.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Print writes CurrentLanguage on this context, so it must exist before the first
            // Print.
            UserContext.CurrentUserContext = new UserContext(CommonSettings.IpAddress, Environment.UserName, Environment.UserName, Environment.UserName);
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
            // All four prints run inside this business transaction, which the using block disposes
            // once they finish.
            using (new BusinessTransaction(typeof(Program).FullName, applicationInfo, sessionInfo, new ProcessInfo()))
            {
                Print("en-us", "Global.Actions.Accept", null);
                // The same code as the line above is read again; only the current language
                // differs.
                Print("pt-PT", "Global.Actions.Accept", null);
                Print("pt-PT", "Global.Actions.Add", null);
                // The first run stores the default as the master text; later runs read it back.
                Print("en-us", "Example.Welcome", "Welcome to Translator");
            }
        }

        private static void Print(string languageCode, string code, string defaultValue)
        {
            // The wrapper reads no language of its own, so it picks up the one set here.
            UserContext.CurrentUserContext.CurrentLanguage = languageCode;
            var wrapper = new TranslatorValueWrapper
            {
                ScreenCode = code,
                ScopeCode = SentenceTypeDataContract.Generic,
                DefaultValue = defaultValue == null ? null : new StringValueWrapper(defaultValue),
            };
            // Reading wrapper.Value performs the lookup, and a null DefaultValue is passed on as a
            // null default.
            Console.WriteLine("{0} {1}: {2}", languageCode, code, wrapper.Value);
        }
    }
}
