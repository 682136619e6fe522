/*
 * Abstract TextView base that gives subclasses ReportException. That method publishes the
 * exception as an UnhandledExceptionMessage on the MvvmCross messenger, with the view as sender
 * and an empty text.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

namespace Swan.Android.Client.MvvmCross.Controls
{
	public abstract class ErrorReportingTextView
		: TextView
	{
		protected ErrorReportingTextView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected ErrorReportingTextView(Context context)
			: base(context)
		{
		}

		protected ErrorReportingTextView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		protected ErrorReportingTextView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		/// <summary>
		/// Looked up through Mvx.Resolve each time, so subclasses need no injected messenger but
		/// one must be registered in the container.
		/// </summary>
		private IMvxMessenger MvxMessenger { get { return Mvx.Resolve<IMvxMessenger>(); } }

		protected void ReportException(Exception ex)
		{
			var publishMessage = new UnhandledExceptionMessage(this, null, ex, string.Empty);
			MvxMessenger.Publish(publishMessage);
		}
	}
}
