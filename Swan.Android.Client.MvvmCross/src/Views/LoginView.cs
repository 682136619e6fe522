/*
 * Login activity without an options menu that listens for login errors while in the foreground and
 * shows them in an alert dialog. It ignores the clear-all-history broadcast, so it stays open when
 * other screens close. It forces the soft keyboard open on resume and hides it on pause. When an
 * error carries a link, the dialog offers Cancel and Ok, and Ok opens that link.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity (Theme="@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class LoginView : ViewBase
    {
        public LoginView() : base(Resource.Layout.LoginView, true)
        {
        }

        //don't finish yourself when clear history broadcast gets received
        protected override void ClearAllHistoryMessageRecieved(ClearAllHistoryMessage clearAllHistoryMessage)
        {
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The token joins the base class list, which ViewBase disposes in OnStop, so errors
            // are only shown while this screen is started.
            MvxSubscriptionTokens.Add(MvxMessenger.SubscribeOnMainThread<LoginErrorMessage>(OnLoginError));
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        protected override void OnPause()
        {
            base.OnPause();
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The keyboard is hidden through the window token of the loginUsername field, so the
            // layout must contain that id.
            imm.HideSoftInputFromWindow(Window.FindViewById<TextView>(Resource.Id.loginUsername).WindowToken, HideSoftInputFlags.None);
        }

        private void OnLoginError(LoginErrorMessage loginErrorMessage)
        {
            var textSource = Mvx.Resolve<ITextService>().SharedTextSource;
            var cancelText = textSource.GetText("Cancel");
            var okText = textSource.GetText("Ok");

            var updateAlert = new AlertDialog.Builder(this);
            updateAlert.SetMessage(loginErrorMessage.Message);

            // With no title and no link, the dialog shows only the message and has no buttons.
            if (! string.IsNullOrEmpty(loginErrorMessage.Title))
            {
                updateAlert.SetTitle(loginErrorMessage.Title);
            }

            if (!string.IsNullOrEmpty(loginErrorMessage.Url))
            {
                updateAlert.SetNegativeButton(cancelText, delegate(object sender, DialogClickEventArgs args)
                {
                    ((AlertDialog)sender).Cancel();
                });
                // Ok opens the error's link with an ActionView intent; AlertDialog buttons close
                // the dialog after their handler runs.
                updateAlert.SetPositiveButton(okText, delegate(object sender, DialogClickEventArgs args)
                {
                    var storeIntent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(loginErrorMessage.Url));
                    StartActivity(storeIntent);
                });
            }

            updateAlert.Create().Show();
        }
    }
}
