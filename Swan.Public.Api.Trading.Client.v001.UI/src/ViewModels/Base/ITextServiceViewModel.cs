/*
 * Exposes a view model's text service and three language binders: one for its own texts, one for
 * shared texts and one for ledger process type texts.
 */
using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public interface ITextServiceViewModel
    {
        ITextService TextService { get; }
        IMvxLanguageBinder TextSource { get; }
        IMvxLanguageBinder SharedTextSource { get; }
        IMvxLanguageBinder LedgerProcessTypesTextSource { get; }
    }
}
