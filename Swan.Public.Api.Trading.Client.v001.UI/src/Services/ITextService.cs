/*
 * Provides MvvmCross language binders for localised text: shared text, ledger process types and
 * client exceptions, plus text for a given type, which can be narrowed to a product type.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Cirrious.MvvmCross.Localization;
    using Swan.Public.Api.Trading.Model.v001;

    public interface ITextService
    {
        IMvxLanguageBinder SharedTextSource { get; }

        IMvxLanguageBinder LedgerProcessTypesTextSource { get; }

        IMvxLanguageBinder GetSharedTextSourceForProductType(ProductType productType);

        IMvxLanguageBinder GetTextSourceForType(Type type);

        IMvxLanguageBinder GetTextSourceForType(Type type, ProductType productType);

        IMvxLanguageBinder ClientExceptionTextSource { get; }
    }
}
