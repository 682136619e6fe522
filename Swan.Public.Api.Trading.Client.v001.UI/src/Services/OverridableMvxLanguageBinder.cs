namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;

    using Cirrious.MvvmCross.Localization;

    /// <summary>
    /// Binds a language/text source to a View requesting text.
    /// </summary>
    /// <remarks>We need to be able to override text as a viable means to configure the application per customer, hence we amend the resource request here.</remarks>
    public class OverridableMvxLanguageBinder : MvxLanguageBinder
    {
        readonly IMvxLanguageBinder _textSourceOverrides;

        /// <param name="textSourceOverrides">The overriden text source.</param>
        /// <param name="owningObject">The owning object.</param>
        public OverridableMvxLanguageBinder(IMvxLanguageBinder textSourceOverrides, Type owningObject) : this(textSourceOverrides, owningObject.Namespace, owningObject.Name)
        {
        }

        /// <param name="textSourceOverrides">The overriden text source.</param>
        /// <param name="namespaceName">The namespace key for the Source we are binding to.</param>
        /// <param name="typeName">The type key for the Source we are binding to.</param>
        public OverridableMvxLanguageBinder(IMvxLanguageBinder textSourceOverrides, string namespaceName = null, string typeName = null) : base(namespaceName, typeName)
        {
            _textSourceOverrides = textSourceOverrides;
        }

        /// <summary>
        /// Looks in the override source first; the namespace and type keys are used only when
        /// falling back to the base text.
        /// </summary>
        protected override string GetText(string namespaceKey, string typeKey, string entryKey)
        {
            string overridenGetText;

            // This is OK as the exception is a 'known' unknown
            try
            {
                overridenGetText = _textSourceOverrides.GetText(entryKey);
                // An override that begins with the namespace key counts as no override, and the
                // base text is used instead.
                if (overridenGetText.StartsWith(namespaceKey))
                {
                    overridenGetText = base.GetText(namespaceKey, typeKey, entryKey);
                }
            }
            catch (KeyNotFoundException)
            {
                overridenGetText = base.GetText(namespaceKey, typeKey, entryKey);
            }
            return overridenGetText;
        }
    }
}
