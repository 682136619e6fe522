/*
 * Extends ErrorLogging so that every message, after the base handling, is also written to
 * Android's log. The tag is the provider's ClientIdentifier, and the Android level is picked from
 * the LoggingLevel.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.UI.Providers;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Android.Client.MvvmCross
{
	public class Logging : ErrorLogging
	{
		public Logging(IMvxMessenger messenger, IClientInformationProvider clientInformationProvider)
			: base(messenger, clientInformationProvider)
		{

		}

		public override void Log(string message, LoggingLevel loggingLevel)
		{
			base.Log(message, loggingLevel);

			// The whole ClientIdentifier string becomes the tag, so every entry carries the same
			// client description.
			string tag = ClientInformationProvider.ClientIdentifier;

			// A level not listed below writes nothing to the Android log, although base.Log has
			// already run.
			switch (loggingLevel)
			{
				case LoggingLevel.Debug:
					global::Android.Util.Log.Debug(tag, message);
					break;
				case LoggingLevel.Information:
					global::Android.Util.Log.Info(tag, message);
					break;
				case LoggingLevel.Warning:
					global::Android.Util.Log.Warn(tag, message);
					break;
				case LoggingLevel.Error:
					global::Android.Util.Log.Error(tag, message);
					break;
				case LoggingLevel.Fatal:
					// Fatal maps to Wtf, Android's most severe level.
					global::Android.Util.Log.Wtf(tag, message);
					break;
			}
		}
	}
}
