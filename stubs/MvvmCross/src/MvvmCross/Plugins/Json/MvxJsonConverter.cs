// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.Json): own code written from the callers in 001 (plugin) and the JSON localisation it serves.
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;
using Newtonsoft.Json;

namespace Cirrious.MvvmCross.Plugins.Json
{
    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
    }

    public class MvxJsonConverter : IMvxJsonConverter
    {
        public T DeserializeObject<T>(string inputText)
        {
            return JsonConvert.DeserializeObject<T>(inputText);
        }
    }

    /// <summary>Registers the JSON converter.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxJsonConverter>())
            {
                Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            }
        }
    }
}
