namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.Localization;
    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// Text sources over the text resources: every source reads the general namespace key, and its
    /// type key is the resource file name (the type name for per-type sources). A product type's
    /// texts come from "{type key}.{product type}" where that holds the key, else from the type's
    /// own; product type 0 (none chosen yet) has no override.
    /// </summary>
    public class TextService : ITextService
    {
        public TextService()
        {
            SharedTextSource = new SettingsLanguageBinder(Constants.GeneralNamespace, Constants.SharedTextResourcesFileName);
            LedgerProcessTypesTextSource = new MvxLanguageBinder(Constants.GeneralNamespace, Constants.LedgerProcessTypeFileName);
            ClientExceptionTextSource = new MvxLanguageBinder(Constants.GeneralNamespace, Constants.ClientExceptionFileName);
        }

        /// <summary>
        /// Holds settings as well as texts, so a missing key throws KeyNotFoundException
        /// (ClientSettingsProvider tells a missing setting by it) instead of giving a placeholder.
        /// </summary>
        public IMvxLanguageBinder SharedTextSource { get; private set; }

        public IMvxLanguageBinder LedgerProcessTypesTextSource { get; private set; }

        public IMvxLanguageBinder ClientExceptionTextSource { get; private set; }

        public IMvxLanguageBinder GetSharedTextSourceForProductType(ProductType productType)
        {
            return GetTextSource(Constants.SharedTextResourcesFileName, productType);
        }

        public IMvxLanguageBinder GetTextSourceForType(Type type)
        {
            return new MvxLanguageBinder(Constants.GeneralNamespace, type.Name);
        }

        public IMvxLanguageBinder GetTextSourceForType(Type type, ProductType productType)
        {
            return GetTextSource(type.Name, productType);
        }

        static IMvxLanguageBinder GetTextSource(string typeKey, ProductType productType)
        {
            if (productType == default(ProductType))
            {
                return new MvxLanguageBinder(Constants.GeneralNamespace, typeKey);
            }

            // A key missing from the override gives a placeholder starting with the namespace
            // key, which OverridableMvxLanguageBinder takes as "no override".
            var textSourceOverrides = new MvxLanguageBinder(Constants.GeneralNamespace, typeKey + "." + productType);
            return new OverridableMvxLanguageBinder(textSourceOverrides, Constants.GeneralNamespace, typeKey);
        }

        /// <summary>
        /// Reads the text provider without the placeholder fallback.
        /// </summary>
        class SettingsLanguageBinder : MvxLanguageBinder
        {
            public SettingsLanguageBinder(string namespaceName, string typeName) : base(namespaceName, typeName)
            {
            }

            protected override string GetText(string namespaceKey, string typeKey, string entryKey)
            {
                return Mvx.Resolve<IMvxTextProvider>().GetText(namespaceKey, typeKey, entryKey);
            }
        }
    }
}
