// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.ResourceLoader): own code written from the callers in 001 (plugin) and the JSON localisation it serves.
using System;
using System.IO;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.ResourceLoader
{
    /// <summary>Read-only text resources shipped with the app (Android: its assets), by relative path.</summary>
    public interface IMvxResourceLoader
    {
        bool ResourceExists(string resourcePath);

        string GetTextResource(string resourcePath);
    }

    public class MvxResourceLoader : IMvxResourceLoader
    {
        readonly string _rootFolder;

        public MvxResourceLoader(string rootFolder)
        {
            _rootFolder = rootFolder;
        }

        public bool ResourceExists(string resourcePath)
        {
            return System.IO.File.Exists(Path.Combine(_rootFolder, resourcePath));
        }

        public string GetTextResource(string resourcePath)
        {
            return System.IO.File.ReadAllText(Path.Combine(_rootFolder, resourcePath));
        }
    }

    /// <summary>Registers a resource loader on RootFolder (read when the loader is first resolved).</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        /// <summary>
        /// The app's assets folder; the platform may set it. Defaults to the "Assets" folder beside
        /// the app (where the app's Assets/** content is copied), else the app's own folder.
        /// </summary>
        public static string RootFolder { get; set; } = Directory.Exists(Path.Combine(AppContext.BaseDirectory, "Assets"))
            ? Path.Combine(AppContext.BaseDirectory, "Assets")
            : AppContext.BaseDirectory;

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxResourceLoader>())
            {
                Mvx.LazyConstructAndRegisterSingleton<IMvxResourceLoader>(() => new MvxResourceLoader(RootFolder));
            }
        }
    }
}
