/*
 * Demo variant of the login screen that keeps LoginView's layout and behaviour and changes only
 * what the back button does.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity (Theme="@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class DemoLoginView : LoginView
    {

        public override void OnBackPressed() 
        {
            var vm = ViewModel as DemoLoginViewModel;
            if (vm == null)
            {
                base.OnBackPressed();
                return;
            }

            // With a DemoLoginViewModel bound, back runs its demo login command instead of leaving
            // the screen; any other view model gets normal back handling.
            vm.DemoLoginCommand.Execute(null);

        }
    }
}
