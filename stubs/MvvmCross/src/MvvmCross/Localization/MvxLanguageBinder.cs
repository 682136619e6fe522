// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Localization language binder): own code written from the callers in 005 and 001.
using System.Collections.Generic;
using Cirrious.CrossCore;

namespace Cirrious.MvvmCross.Localization
{
    /// <summary>Texts of one type key, read from the registered IMvxTextProvider.</summary>
    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);

        string GetText(string entryKey, params object[] args);
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        readonly string _namespaceName;
        readonly string _typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string entryKey)
        {
            return GetText(_namespaceName, _typeName, entryKey);
        }

        /// <summary>The text is a format string for the arguments.</summary>
        public string GetText(string entryKey, params object[] args)
        {
            return string.Format(GetText(entryKey), args);
        }

        /// <summary>
        /// A missing text does not throw: it gives "namespaceKey.typeKey.entryKey", so callers can
        /// tell it by its namespace start or its key end.
        /// </summary>
        protected virtual string GetText(string namespaceKey, string typeKey, string entryKey)
        {
            try
            {
                return Mvx.Resolve<IMvxTextProvider>().GetText(namespaceKey, typeKey, entryKey);
            }
            catch (KeyNotFoundException)
            {
                return namespaceKey + "." + typeKey + "." + entryKey;
            }
        }
    }
}
