/*
 * WebView for charts with JavaScript and DOM storage enabled, zoom disabled, and toast-reporting
 * clients attached. Every constructor, including the JNI one, runs Initialise. BindUrl loads a URL
 * only when the bound value changes.
 */
using System;
using System.Diagnostics;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;

namespace Swan.Android.Client.MvvmCross.Controls
{
	/// <summary>
	/// Register gives the Java-side class this name so layouts can refer to it.
	/// </summary>
	[Register("ChartWebView")]
	public class ChartWebView
		: WebView
	{
		private string bindUrl;

		protected ChartWebView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			Initialise();
		}

		public ChartWebView(Context context)
			: base(context)
		{
			Initialise();
		}

		public ChartWebView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			Initialise();
		}

		public ChartWebView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialise();
		}

		private void Initialise()
		{
			Settings.JavaScriptEnabled = true;
			Settings.DomStorageEnabled = true;
			Settings.SetSupportZoom(false);
			// Caching is turned off only while a debugger is attached; otherwise the default cache
			// mode stays.
			if (Debugger.IsAttached)
			{
				Settings.CacheMode = CacheModes.NoCache;
			}

			var webViewClient = new ToastyWebViewClient();
			var chromeClient = new ToastyWebChromeClient(this);

			SetWebViewClient(webViewClient);
			SetWebChromeClient(chromeClient);
		}

		public string BindUrl
		{
			get
			{
				return bindUrl;
			}
			set
			{
				// Assigning the current URL again does nothing, so repeated bindings of the same
				// value don't reload the page.
				if (bindUrl == value)
				{
					return;
				}
				bindUrl = value;
				LoadUrl(value);
			}
		}
	}
}
