// Stand-in for MvvmCross 3 (Cirrious.CrossCore.Plugins): own code written from the callers in 001.
namespace Cirrious.CrossCore.Plugins
{
    /// <summary>A plugin's loader: registers the plugin's services in the container.</summary>
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }

    /// <summary>Run by the platform's setup for each bootstrap class found in the app assembly.</summary>
    public interface IMvxBootstrapAction
    {
        void Run();
    }

    /// <summary>An app names a plugin to load by deriving an empty class from this one.</summary>
    public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction
        where TPluginLoader : IMvxPluginLoader, new()
    {
        public virtual void Run()
        {
            new TPluginLoader().EnsureLoaded();
        }
    }
}
