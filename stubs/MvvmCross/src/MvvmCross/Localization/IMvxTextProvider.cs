// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Localization text provider): own code written from the callers in 005 and 001.
namespace Cirrious.MvvmCross.Localization
{
    /// <summary>Texts keyed by namespace key, type key and entry name.</summary>
    public interface IMvxTextProvider
    {
        /// <summary>Throws KeyNotFoundException when there is no such text.</summary>
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxTextProviderBuilder
    {
        /// <summary>The one provider the builder fills; texts loaded later show through it.</summary>
        IMvxTextProvider TextProvider { get; }

        /// <summary>Loads the builder's resource files from the given localisation folder.</summary>
        void LoadResources(string whichLocalisationFolder);
    }
}
