/*
 * Builds a ClientIdentifier string once, in the constructor, describing this install: client type,
 * OS release, SDK level, UI locale, package name, and the package's version code and name. Most
 * parts come from helpers that swallow any exception and return "?", so a failed lookup appears as
 * "?" in the identifier and construction goes on.
 */
using System.Globalization;
using System.Threading;
using Android.Content;
using Android.OS;
using Swan.Public.Api.Trading.Client.v001.UI.Providers;

namespace Swan.Android.Client.MvvmCross.Providers
{
	public class ClientInformationProvider
		: IClientInformationProvider
	{
		public string ClientIdentifier { get; private set; }

		public string ClientType { get; private set; }

		public ClientInformationProvider(Context context)
		{
			ClientType = "Android";
			string clientVersion = GetClientVersion();
			string sdkVersion = GetSdkVersion();
			string packageName = context.PackageName;
			string versionCode = GetVersionCode(context);
			string versionName = GetVersionName(context);
			string locale = GetLocale();

			// The placeholders are out of argument order, with {5} for ClientType and {6} for
			// locale; if the OS release lookup fails, for example, the result begins
			// "ClientType=Android, ClientVersion=?, ...".
			ClientIdentifier = string.Format(CultureInfo.InvariantCulture, "ClientType={5}, ClientVersion={0}, SdkVersion={1}, Locale={6}, PackageName={2}, VersionCode={3}, VersionName={4}", clientVersion, sdkVersion, packageName, versionCode, versionName, ClientType, locale);
		}

		private string GetLocale()
		{
			// Uses the constructing thread's UI culture, so the identifier keeps the locale that
			// was current at construction.
			return Thread.CurrentThread.CurrentUICulture.Name;
		}

		private string GetClientVersion()
		{
			string version = "?";

			try
			{
				version = Build.VERSION.Release;
			}
			catch
			{
			}

			return version;
		}

		public string GetSdkVersion()
		{
			string version = "?";

			try
			{
				version = Build.VERSION.Sdk;
			}
			catch
			{
			}

			return version;
		}

		public string GetVersionCode(Context context)
		{
			string version = "?";

			try
			{
				// Flags 0 requests no extra package details; VersionCode and VersionName are
				// filled regardless.
				global::Android.Content.PM.PackageInfo info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
				// Invariant culture keeps the digits the same whatever the device locale.
				version = info.VersionCode.ToString(CultureInfo.InvariantCulture);
			}
			catch
			{
			}

			return version;
		}

		public string GetVersionName(Context context)
		{
			string version = "?";

			try
			{
				global::Android.Content.PM.PackageInfo info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
				version = info.VersionName;
			}
			catch
			{
			}

			return version;
		}
	}
}
