/*
 * Each empty class derives from MvvmCross's MvxPluginBootstrapAction with one plugin's
 * PluginLoader as the type argument. MvvmCross's Android setup runs such bootstrap actions at
 * startup, and the base class does the loading, so the classes need no body.
 */
using Cirrious.CrossCore.Plugins;

namespace Swan.Android.Client.MvvmCross.Bootstrap
{
	/// <summary>
	/// The File plugin supplies the IMvxFileStore that AndroidCredentialsService takes in its
	/// constructor.
	/// </summary>
	public class FilePluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.File.PluginLoader>
	{
	}

	public class JsonLocalisationPluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.JsonLocalisation.PluginLoader>
	{
	}

	public class JsonPluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Json.PluginLoader>
	{
	}

	public class MessengerPluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Messenger.PluginLoader>
	{
	}

	public class ResourceLoaderPluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.ResourceLoader.PluginLoader>
	{
	}

	public class VisibilityPluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Visibility.PluginLoader>
	{
	}
}
