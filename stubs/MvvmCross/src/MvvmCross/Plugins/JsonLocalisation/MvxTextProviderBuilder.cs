// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.JsonLocalisation): own code written from the callers in 005 and 001.
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.Json;
using Cirrious.MvvmCross.Plugins.ResourceLoader;

namespace Cirrious.MvvmCross.Plugins.JsonLocalisation
{
    /// <summary>Texts held in memory, keyed by namespace key, type key and name.</summary>
    public class MvxDictionaryTextProvider : IMvxTextProvider
    {
        readonly object _sync = new object();
        readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        static string Key(string namespaceKey, string typeKey, string name)
        {
            return namespaceKey + "|" + typeKey + "|" + name;
        }

        public void AddOrReplace(string namespaceKey, string typeKey, string name, string text)
        {
            lock (_sync)
            {
                _texts[Key(namespaceKey, typeKey, name)] = text;
            }
        }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            lock (_sync)
            {
                string text;
                if (_texts.TryGetValue(Key(namespaceKey, typeKey, name), out text))
                {
                    return text;
                }
            }
            throw new KeyNotFoundException("No text " + namespaceKey + "." + typeKey + "." + name);
        }
    }

    /// <summary>
    /// Loads one flat JSON object of texts ({ "Name": "text", ... }) per type key from the
    /// resource "{rootFolderForResources}/{localisation folder}/{file name}.json"; a later load
    /// replaces the texts it holds. A missing file is traced and skipped.
    /// </summary>
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        readonly string _generalNamespaceKey;
        readonly string _rootFolderForResources;
        readonly MvxDictionaryTextProvider _textProvider = new MvxDictionaryTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
        {
            _generalNamespaceKey = generalNamespaceKey;
            _rootFolderForResources = rootFolderForResources;
        }

        /// <summary>Type key → resource file name (without ".json").</summary>
        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public IMvxTextProvider TextProvider
        {
            get { return _textProvider; }
        }

        public void LoadResources(string whichLocalisationFolder)
        {
            var resourceLoader = Mvx.Resolve<IMvxResourceLoader>();
            var jsonConverter = Mvx.Resolve<IMvxJsonConverter>();

            foreach (var resourceFile in ResourceFiles)
            {
                var path = _rootFolderForResources + "/" + whichLocalisationFolder + "/" + resourceFile.Value + ".json";
                if (!resourceLoader.ResourceExists(path))
                {
                    MvxTrace.Trace(MvxTraceLevel.Warning, "Language file could not be loaded - " + path);
                    continue;
                }

                var texts = jsonConverter.DeserializeObject<Dictionary<string, string>>(resourceLoader.GetTextResource(path));
                foreach (var text in texts)
                {
                    _textProvider.AddOrReplace(_generalNamespaceKey, resourceFile.Key, text.Key, text.Value);
                }
            }
        }
    }

    /// <summary>JSON texts are read through the resource loader and the JSON converter, so both are loaded too.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            new ResourceLoader.PluginLoader().EnsureLoaded();
            new Json.PluginLoader().EnsureLoaded();
        }
    }
}
