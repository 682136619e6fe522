// Stand-in for Mono.Android: Android.Webkit (WebView, WebSettings, WebViewClient, WebChromeClient,
// ConsoleMessage, CacheModes, ClientError).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public enum CacheModes
    {
        Default = -1,
        NoCache = 2
    }

    public enum ClientError
    {
        Unknown = -1
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public CacheModes CacheMode { get; set; } = CacheModes.Default;

        public bool SupportZoomEnabled { get; private set; } = true;

        public void SetSupportZoom(bool support)
        {
            SupportZoomEnabled = support;
        }
    }

    public class ConsoleMessage : Java.Lang.Object
    {
        private readonly string message;

        public ConsoleMessage(string message)
        {
            this.message = message;
        }

        public string Message()
        {
            return message;
        }
    }

    /// <summary>
    /// Told of what the page does (its console messages).
    /// </summary>
    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage)
        {
            return false;
        }

        public virtual void OnConsoleMessage(string message, int lineNumber, string sourceID)
        {
        }
    }

    /// <summary>
    /// Told of what happens to the page's loading (its errors).
    /// </summary>
    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }
    }

    /// <summary>
    /// Holds the page it was asked to load (Url); the console host draws no pages.
    /// </summary>
    public class WebView : AbsoluteLayout
    {
        private readonly WebSettings settings = new WebSettings();

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public WebView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public WebSettings Settings
        {
            get { return settings; }
        }

        public string Url { get; private set; }

        public WebViewClient WebViewClient { get; private set; }

        public WebChromeClient WebChromeClient { get; private set; }

        public virtual void LoadUrl(string url)
        {
            // This stub only records the URL and never calls the clients. Android loads the page
            // and reports its errors and console messages through them.
            Url = url;
        }

        public virtual void SetWebViewClient(WebViewClient client)
        {
            WebViewClient = client;
        }

        public virtual void SetWebChromeClient(WebChromeClient client)
        {
            WebChromeClient = client;
        }
    }
}
