/*
 * ToggleButton whose Label writes one string to the normal, on and off text, so the caption stays
 * the same whichever way the button is checked. Setting Locked to true swaps the background
 * resource. Exceptions in either setter are caught and published as an UnhandledExceptionMessage
 * through the MvvmCross messenger, so they do not propagate.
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
	public class DirectionalToggleButton
		: ToggleButton
	{
		private string stringValue;
		private bool _locked;

		protected DirectionalToggleButton(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public DirectionalToggleButton(Context context)
			: base(context)
		{
		}

		public DirectionalToggleButton(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		public DirectionalToggleButton(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		public string Label
		{
			get { return stringValue;}
			set
			{
				stringValue = value;
				try
				{
					Text = stringValue;
					TextOn = stringValue;
					TextOff = stringValue;
				}
				catch (Exception ex)
				{
					ReportException(ex);
				}
			}
		}

		public bool Locked
		{
			get
			{
				return _locked;
			}
			set
			{
				_locked = value;
				// Setting false only clears the flag; the background applied while locked is not
				// restored.
				if (_locked)
				{
					try
					{
						SetBackgroundResource(2130837528);
					}
					catch (Exception ex)
					{
						ReportException(ex);
					}
				}
			}
		}

		/// <summary>
		/// Resolved from Mvx on each use, so reporting an exception needs a messenger registered in
		/// the container.
		/// </summary>
		private IMvxMessenger MvxMessenger { get { return Mvx.Resolve<IMvxMessenger>(); } }

		protected void ReportException(Exception ex)
		{
			// No extra text is attached; the exception and this control, as sender, carry the
			// details.
			var publishMessage = new UnhandledExceptionMessage(this, null, ex, string.Empty);
			MvxMessenger.Publish(publishMessage);
		}
	}
}
