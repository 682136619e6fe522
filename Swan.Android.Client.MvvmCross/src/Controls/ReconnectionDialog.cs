/*
 * Derives from ProgressDialog but displays a separate non-cancelable ProgressDialog that is
 * created lazily on first show. Visible shows or hides that inner dialog, and State refreshes its
 * message. Message fetches localised text keyed by the state's name.
 */
using Android.App;
using Android.Content;
using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.UI.Session;

namespace Swan.Android.Client.MvvmCross.Controls
{
	public class ReconnectionDialog : ProgressDialog
	{
		private readonly Context context;
		private readonly IMvxLanguageBinder textSource;
		private ProgressDialog dialog;
		private bool visible;
		private SessionManagementState state;

		public ReconnectionDialog(Context context, IMvxLanguageBinder textSource)
			: base(context)
		{
			this.context = context;
			this.textSource = textSource;
		}

		/// <summary>
		/// Created on first access and given the message for whatever State is set at that moment.
		/// </summary>
		private ProgressDialog Dialog
		{
			get
			{
				if (dialog == null)
				{
					dialog = new ProgressDialog(context);
					dialog.SetCancelable(false);
					dialog.SetMessage(this.Message);
				}

				return dialog;
			}
		}

		public bool Visible
		{
			get
			{
				return visible;
			}

			set
			{
				if (visible == value)
				{
					return;
				}

				visible = value;
				if (visible)
				{
					Dialog.Show();
				}
                else if (dialog != null)
				{
					dialog.Hide();
				}
			}
		}

		public SessionManagementState State
		{
			get
			{
				return state;
			}

			set
			{
				if (state == value)
				{
					return;
				}

				state = value;
				// Before the dialog exists only the field changes; the new message is applied when
				// Dialog creates it.
				if (dialog == null)
				{
					return;
				}

				dialog.SetMessage(Message);
			}
		}

		public string Message
		{
			get
            {
                // The enum member's name is the localisation key.
                return textSource.GetText(State.ToString());
			}
		}
	}
}
