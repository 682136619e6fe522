// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.File): own code written from the callers in 005 and 001.
using System;
using System.IO;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.File
{
    /// <summary>Text files by path relative to the app's own storage folder.</summary>
    public interface IMvxFileStore
    {
        bool Exists(string path);

        bool TryReadTextFile(string path, out string contents);

        void WriteFile(string path, string contents);

        void DeleteFile(string path);
    }

    public class MvxFileStore : IMvxFileStore
    {
        readonly string _rootFolder;

        public MvxFileStore(string rootFolder)
        {
            _rootFolder = rootFolder;
        }

        string FullPath(string path)
        {
            return Path.Combine(_rootFolder, path);
        }

        public bool Exists(string path)
        {
            return System.IO.File.Exists(FullPath(path));
        }

        public bool TryReadTextFile(string path, out string contents)
        {
            contents = Exists(path) ? System.IO.File.ReadAllText(FullPath(path)) : null;
            return contents != null;
        }

        public void WriteFile(string path, string contents)
        {
            var fullPath = FullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            System.IO.File.WriteAllText(fullPath, contents);
        }

        public void DeleteFile(string path)
        {
            System.IO.File.Delete(FullPath(path));
        }
    }

    /// <summary>Registers a file store on RootFolder (read when the store is first resolved).</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        /// <summary>The app's storage folder; the platform sets it. Defaults to "files" beside the app.</summary>
        public static string RootFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "files");

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxFileStore>())
            {
                Mvx.LazyConstructAndRegisterSingleton<IMvxFileStore>(() => new MvxFileStore(RootFolder));
            }
        }
    }
}
