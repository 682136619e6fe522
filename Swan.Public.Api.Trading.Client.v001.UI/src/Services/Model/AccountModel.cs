/*
 * Wraps an account so views can read its latest resources and hear about changes. It copies the
 * current resources at construction and replaces them on each account update before raising its
 * own AccountResourcesUpdated with the same arguments. On the account's disposing event it marks
 * itself invalid and removes both of its account subscriptions.
 */
using Swan.Public.Api.Trading.Client.v001.Accounts;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class AccountModel : ModelObject, IAccountModel
    {
        public IAccount Account { get; private set; }

        public AccountResourcesDto AccountResources { get; private set; }

        public event System.EventHandler<AccountResourcesUpdatedEventArgs> AccountResourcesUpdated;

        public AccountModel(IAccount account, IErrorReportingService errorReportingService) : base(errorReportingService)
        {
            Account = account;
            AccountResources = Account.Resources;

            Account.AccountResourcesUpdated += AccountOnAccountResourcesUpdated;
            Account.AccountDisposing += AccountOnAccountDisposing;

            IsValid = true;
        }

        private void AccountOnAccountResourcesUpdated(object sender, AccountResourcesUpdatedEventArgs accountResourcesUpdatedEventArgs)
        {
            // The stored resources are replaced before listeners are told, so a handler reading
            // AccountResources sees the new value.
            AccountResources = accountResourcesUpdatedEventArgs.AccountResources;

            // Copying the delegate to a local before the null check stops a listener removed on
            // another thread from turning into a null call.
            var handler = AccountResourcesUpdated;
            if (handler != null)
            {
                handler(this, accountResourcesUpdatedEventArgs);
            }
        }

        private void AccountOnAccountDisposing(object sender, AccountDisposingEventArgs accountDisposingEventArgs)
        {
            IsValid = false;

            Account.AccountDisposing -= AccountOnAccountDisposing;
            Account.AccountResourcesUpdated -= AccountOnAccountResourcesUpdated;
        }

        /// <summary>
        /// Nothing is released here; the account subscriptions are removed when the account
        /// disposes.
        /// </summary>
        public override void DoDispose()
        {
        }
    }
}
