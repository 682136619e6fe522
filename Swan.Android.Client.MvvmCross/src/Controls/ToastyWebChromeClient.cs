/*
 * Shows each JavaScript console message from the given WebView as a short toast, for both the
 * ConsoleMessage overload and the older string overload, then hands the message to the base
 * implementation.
 */
using Android.Webkit;
using Android.Widget;

namespace Swan.Android.Client.MvvmCross.Controls
{
	public class ToastyWebChromeClient
		: WebChromeClient
	{
		private readonly WebView webView;

		public ToastyWebChromeClient(WebView webView)
		{
			this.webView = webView;
		}

		public override bool OnConsoleMessage(ConsoleMessage consoleMessage)
		{
			Toast.MakeText(webView.Context, consoleMessage.Message(), ToastLength.Short).Show();
			// The base result is returned unchanged.
			return base.OnConsoleMessage(consoleMessage);
		}

		public override void OnConsoleMessage(string message, int lineNumber, string sourceID)
		{
			Toast.MakeText(webView.Context, message, ToastLength.Short).Show();
			base.OnConsoleMessage(message, lineNumber, sourceID);
		}
	}
}
