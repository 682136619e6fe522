/*
 * Disposable model over an IAccount that exposes an AccountResourcesDto and raises an event when
 * the account resources are updated.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.Accounts;
    using Swan.Public.Api.Trading.Model.v001;

    public interface IAccountModel : IModelObject
    {
        event EventHandler<AccountResourcesUpdatedEventArgs> AccountResourcesUpdated;

        IAccount Account { get; }

        AccountResourcesDto AccountResources { get; }
    }
}
