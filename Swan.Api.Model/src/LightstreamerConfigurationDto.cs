using System;

namespace Swan.Api.Model
{
	internal class LightstreamerConfigurationDto
	{
		public string Host { get; private set; }
		public int Port { get; private set; }
		public int HttpsPort { get; private set; }
		public string AdapterSet { get; private set; }
		public bool IsHttps { get; private set; }
		public string Username { get; private set; }

		public string Uri
		{
			get
			{
				return IsHttps
					? string.Format("https://{0}:{1}", Host, HttpsPort)
					: string.Format("http://{0}:{1}", Host, Port);
			}
		}

		internal LightstreamerConfigurationDto()
		{
			Host = null;
			Port = 0;
			HttpsPort = 0;
			AdapterSet = null;
			IsHttps = false;
			Username = null;
		}

		public LightstreamerConfigurationDto(string host, int port, int httpsPort, string adapterSet, bool isHttps,
		                                     string username)
		{
			Host = host;
			Port = port;
			HttpsPort = httpsPort;
			AdapterSet = adapterSet;
			IsHttps = isHttps;
			Username = username;
		}
		
		/// <summary>
		/// Copies every field, so existing holders of this instance see the new settings. update
		/// must not be null.
		/// </summary>
		internal void Update(LightstreamerConfigurationDto update)
		{
			Host = update.Host;
			Port = update.Port;
			HttpsPort = update.HttpsPort;
			AdapterSet = update.AdapterSet;
			IsHttps = update.IsHttps;
			Username = update.Username;
		}
	}
}
