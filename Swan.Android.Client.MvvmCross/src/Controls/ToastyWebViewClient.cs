/*
 * Toasts page-load errors after the base handling has run.
 */
using Android.Webkit;
using Android.Widget;

namespace Swan.Android.Client.MvvmCross.Controls
{
	public class ToastyWebViewClient
		: WebViewClient
	{
		public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
		{
			base.OnReceivedError(view, errorCode, description, failingUrl);
			// The code and the description are joined with no separator.
			Toast.MakeText(view.Context, errorCode + description, ToastLength.Short).Show();
		}
	}
}
