/*
 * Portrait activity for the main menu that, once started, answers each ConfirmationRequestMessage
 * on the messenger by showing a logout dialog. Each dialog button publishes a
 * ConfirmationResponseMessage carrying Yes or No, so the requester learns the user's choice only
 * through the messenger and never from a return value.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Android.Client.MvvmCross.Views;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainMenuView : ViewBase
	{
		public MainMenuView()
			: base(Resource.Layout.MainMenuView, true)
		{ }

		protected override void OnStart()
		{
			base.OnStart();

			// SubscribeOnMainThread runs the handler on the UI thread, which building and showing
			// an AlertDialog needs; the token is kept because MvvmCross messenger subscriptions
			// are held weakly and lapse once their token is collected.
			var confirmationRequestMessageToken =
				MvxMessenger.SubscribeOnMainThread<ConfirmationRequestMessage>(OnConfirmationRequestMessageRecieved);
			MvxSubscriptionTokens.Add(confirmationRequestMessageToken);
		}

		/// <summary>
		/// Logout confirmation; the user's answer goes back through the messenger as Yes or
		/// No.
		/// </summary>
		private void OnConfirmationRequestMessageRecieved(ConfirmationRequestMessage message)
		{
			var alertDialogBuilder = new AlertDialog.Builder(this);
			alertDialogBuilder.SetMessage("Logout?");

			alertDialogBuilder.SetPositiveButton("Logout", (s, e) =>
			{
				SendConfirmationResponse(ConfirmationResponseMessage.ConfirmationResponse.Yes);
			});

			alertDialogBuilder.SetNegativeButton("Cancel", (s, e) =>
			{
				SendConfirmationResponse(ConfirmationResponseMessage.ConfirmationResponse.No);
			});

			alertDialogBuilder.Create();
			// A dismissal by the back key or an outside tap presses neither button, so no response
			// message is published at all.
			alertDialogBuilder.Show();
		}

		private void SendConfirmationResponse(ConfirmationResponseMessage.ConfirmationResponse confirmationResponse)
		{
			var responseMessage = new ConfirmationResponseMessage(this, confirmationResponse);
			MvxMessenger.Publish(responseMessage);
		}
	}
}
