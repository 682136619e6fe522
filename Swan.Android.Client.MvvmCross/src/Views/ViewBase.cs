/*
 * Base activity that ties the Android lifecycle to MvvmCross view models and the app-wide
 * messenger. OnCreate loads the layout passed to the constructor, binds the title and a
 * reconnection dialog, and subscribes to the history messages that finish the activity. OnStart
 * subscribes to progress, validation and error messages, and OnStop disposes the tokens kept in
 * MvxSubscriptionTokens. OnStart, OnResume, OnPause and OnStop are forwarded to a view model that
 * implements ILifeCycleViewModel. A failing base lifecycle call is published as
 * UnhandledExceptionMessage and then rethrown, and options menu picks become messenger messages.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Android.Client.MvvmCross.Controls;
using Swan.Android.Client.MvvmCross.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Localization;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)
    ]
    public abstract class ViewBase : MvxActivity
    {
        /// <summary>
        /// Holds subscriptions that live from OnStart to OnStop; subclasses add their own tokens
        /// here, and UnsubscribeFromMessages disposes and clears all of them.
        /// </summary>
        protected List<MvxSubscriptionToken> MvxSubscriptionTokens;

        /// <summary>
        /// These three tokens are kept apart from the list and disposed only in OnDestroy, so
        /// OnStop leaves them in place.
        /// </summary>
        private MvxSubscriptionToken clearAllHistoryMessageSubscription;
        private MvxSubscriptionToken removeFromHistoryMessageSubscription;
        private MvxSubscriptionToken progressIndicatorHideMessageSubscription;
        /// <summary>
        /// Layout resource id passed to SetContentView in OnCreate.
        /// </summary>
        private readonly int viewId;
        /// <summary>
        /// When true, OnCreateOptionsMenu returns false and no menu is shown.
        /// </summary>
        private readonly bool noMenu;
        private ProgressDialog progressDialogue;
        /// <summary>
        /// Cancels a pending delayed show of the progress dialog; a new source replaces it on each
        /// show request.
        /// </summary>
        private CancellationTokenSource progressDialogueCancellationTokenSource;

        private ReconnectionDialog reconnectionDialog;
        /// <summary>
        /// Shared by every ViewBase instance, so a new toast cancels the one still on screen even
        /// when it came from another activity; Locker guards it.
        /// </summary>
        private static Toast toast;
        /// <summary>
        /// Set in Dispose so that Finish returns at once on a disposed activity.
        /// </summary>
        private bool _disposed;
        private readonly static object Locker = new Object();

        /// <summary>
        /// Null when the view model does not implement IClientServiceViewModel;
        /// ReconnectionViewModel is then null too.
        /// </summary>
        private IClientServiceViewModel ClientServiceViewModel
        {
            get { return ViewModel as IClientServiceViewModel; }
        }

        private ReconnectionViewModel ReconnectionViewModel
        {
            get { return ClientServiceViewModel == null ? null : ClientServiceViewModel.ReconnectionViewModel; }
        }

        /// <summary>
        /// Resolved from the MvvmCross container on every access rather than cached.
        /// </summary>
        protected IMvxMessenger MvxMessenger
        {
            get { return Mvx.Resolve<IMvxMessenger>(); }
        }

        protected ViewBase(int viewId, bool noMenu = false)
        {
            this.viewId = viewId;
            this.noMenu = noMenu;
            MvxSubscriptionTokens = new List<MvxSubscriptionToken>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
                throw;
            }

            // These subscriptions last until OnDestroy, so a stopped activity in the back stack
            // can still be finished by them.
            clearAllHistoryMessageSubscription = MvxMessenger.SubscribeOnMainThread<ClearAllHistoryMessage>(ClearAllHistoryMessageRecieved);
            removeFromHistoryMessageSubscription = MvxMessenger.SubscribeOnMainThread<RemoveFromHistoryMessage>(RemoveFromHistoryMessageRecieved);

            BindTitle();

            // The demo theme is set before SetContentView so the inflated layout uses it.
            var vm = ViewModel as IClientServiceViewModel;
            if (vm != null && vm.IsDemo)
            {
                SetTheme(Resource.Style.SwanDemoTheme);
            }

            SetContentView(viewId);

            // Both steps need the inflated layout, so they run after SetContentView.
            BindReconnectionDialog();
            BindEmptyView();

            // Each created screen hands itself to the navigation service.
            var serviceNavigation = Mvx.Resolve<INavigationService>();
            serviceNavigation.SetActivity(this);
        }

        private void BindTitle()
        {
            var displayableViewModel = ViewModel as IDisplayableViewModel;

            if (displayableViewModel != null)
            {
                // Bound only when the view model implements IDisplayableViewModel, because the
                // binding targets its Title.
                this.CreateBinding().For("Title").To<IDisplayableViewModel>(vm => vm.Title).Apply();
            }
        }

        private void BindReconnectionDialog()
        {
            // Screens whose view model has no ReconnectionViewModel get no reconnection dialog,
            // and reconnectionDialog stays null.
            if (ReconnectionViewModel == null) return;

            reconnectionDialog = new ReconnectionDialog(this, ReconnectionViewModel.TextSource);

            var set = this.CreateBindingSet<ViewBase, IClientServiceViewModel>();
            // The dialog's visibility follows IsSessionReconnecting and its State follows the
            // reconnection state, both one way from view model to dialog.
            set.Bind(reconnectionDialog).For(p => p.Visible).To(vm => vm.ReconnectionViewModel.IsSessionReconnecting).OneWay();
            set.Bind(reconnectionDialog).For(p => p.State).To(vm => vm.ReconnectionViewModel.State).OneWay();
            set.Apply();
        }

        private void BindEmptyView()
        {
            // When the layout has a listView, emptyElement is shown in its place while the list
            // has no items; FindViewById returns null when an id is absent.
            var lv = FindViewById<ListView>(Resource.Id.listView);
            if (lv != null)
            {
                lv.EmptyView = FindViewById(Resource.Id.emptyElement);
            }
        }

        /// <summary>
        /// Finishes every ViewBase that still holds this subscription; LoginView overrides it to
        /// stay open.
        /// </summary>
        protected virtual void ClearAllHistoryMessageRecieved(ClearAllHistoryMessage clearAllHistoryMessage)
        {
            Finish();
        }

        protected virtual void RemoveFromHistoryMessageRecieved(RemoveFromHistoryMessage removeFromHistoryMessage)
        {
            // Only the activity whose view model sent the message closes, and the comparison is by
            // reference.
            if (ReferenceEquals(removeFromHistoryMessage.Sender, ViewModel))
            {
                Finish();
            }
        }

        public override void Finish()
        {
            // A disposed activity is not finished again, and the IsFinishing check below stops a
            // second finish while one is in progress.
            if (_disposed) return;

            try
            {
                if (!IsFinishing)
                {
                    base.Finish();
                }
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
            }
        }

        private void PublishUnhandledException(Exception ex)
        {
            // Reports the exception, this activity and its view model through the messenger; each
            // caller decides whether to rethrow.
            var msg = new UnhandledExceptionMessage(this, ViewModel, ex, string.Empty);
            MvxMessenger.Publish(msg);
        }

        /// <summary>
        /// Called from OnStart; every subscription uses SubscribeOnMainThread, so handlers can
        /// touch views directly.
        /// </summary>
        private void SubscribeToMessages()
        {
            SubscribeToProgressMessages();
            SubscribeToValidationMessages();
            SubscribeToErrorMessages();
        }

        private void SubscribeToProgressMessages()
        {
            // Show messages arrive on the main thread, as hide messages do, so a hide published
            // after a show is always handled after it.
            MvxSubscriptionTokens.Add(MvxMessenger.SubscribeOnMainThread<ProgressIndicatorShowMessage>(ShowProgressDialogue));
            // The hide token goes into its own field rather than the list, so OnStop leaves it in
            // place and only OnDestroy disposes it.
            progressIndicatorHideMessageSubscription = MvxMessenger.SubscribeOnMainThread<ProgressIndicatorHideMessage>(HideProgressDialogue);
        }

        private void SubscribeToValidationMessages()
        {
            SubscribeToToastMessage<ValidationMessage>();
        }

        private void SubscribeToErrorMessages()
        {
            // ErrorMessage and ViewModelMessage are both shown as a long toast of their Message
            // text.
            SubscribeToMessage<ErrorMessage>(msg => ShowToastMessage(msg.Message));
            SubscribeToMessage<ViewModelMessage>(msg => ShowToastMessage(msg.Message));
        }

        /// <summary>
        /// The TextMessage constraint gives access to Message for the toast.
        /// </summary>
        private void SubscribeToToastMessage<T>() where T : TextMessage
        {
            SubscribeToMessage<T>(msg => ShowToastMessage(msg.Message));
        }

        private void SubscribeToMessage<T>(Action<T> deliveryAction) where T : MvxMessage
        {
            MvxSubscriptionTokens.Add(MvxMessenger.SubscribeOnMainThread(deliveryAction));
        }

        private void UnsubscribeFromMessages()
        {
            // Disposing each token ends its subscription, and clearing the list lets the next
            // OnStart add fresh tokens without duplicates.
            foreach (var mvxSubscriptionToken in MvxSubscriptionTokens)
            {
                mvxSubscriptionToken.Dispose();
            }

            MvxSubscriptionTokens.Clear();
        }

        /// <summary>
        /// A show request waits 250 ms before the dialog appears, so work that ends sooner never
        /// flashes a dialog; a newer show or any hide cancels the pending one.
        /// </summary>
        private void ShowProgressDialogue(ProgressIndicatorShowMessage message)
        {
            CancelRequestShowProgressDialog();

            progressDialogueCancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = progressDialogueCancellationTokenSource.Token;
            
            // For example, a show at 0 ms and a hide at 100 ms cancel the token, so at 250 ms the
            // continuation sees the cancellation and shows nothing.
            Task.Delay(250, cancellationToken).ContinueWith(task =>
            {
                RunOnUiThread(() => 
                { 
                    // Both checks are needed because cancellation can happen after the delay has
                    // ended but before this runs on the UI thread.
                    if (!task.IsCanceled && !cancellationToken.IsCancellationRequested)
                    {
                        // Dismisses any dialog still showing, so only one progress dialog is open
                        // and the new one replaces the field.
                        HideProgressDialogue();
                        progressDialogue = ProgressDialog.Show(this, string.Empty, message.Message); 
                    }
                });
            });
        }

        private void CancelRequestShowProgressDialog()
        {
            // Null until the first show request, so there is nothing to cancel before that.
            if (progressDialogueCancellationTokenSource != null)
            {
                progressDialogueCancellationTokenSource.Cancel();
            }
        }

        private void HideProgressDialogue(ProgressIndicatorHideMessage message)
        {
            CancelRequestShowProgressDialog();
            HideProgressDialogue();
        }

        private void HideProgressDialogue()
        {
            // Dismisses only a dialog that exists and is on screen; a pending delayed show is left
            // alone here, which is why the message handler cancels it first.
            if (progressDialogue != null && progressDialogue.IsShowing)
            {
                progressDialogue.Dismiss();
            }
        }

        protected override void OnStart()
        {
            try
            {
                base.OnStart();
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
                throw;
            }

            // Subscribing here and unsubscribing in OnStop limits toasts and progress dialogs to
            // the started activity; the view model hears of the start only after this.
            SubscribeToMessages();
            var vm = ViewModel as ILifeCycleViewModel;
            if (vm != null)
            {
                vm.OnStart();
            }
        }

        /// <summary>
        /// As in OnStart, OnPause and OnStop, a failing base call is published and rethrown, and
        /// the view model learns of the resume as OnDisplayed only after base succeeds.
        /// </summary>
        protected override void OnResume()
        {
            try
            {
                base.OnResume();
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
                throw;
            }

            var vm = ViewModel as ILifeCycleViewModel;
            if (vm != null)
            {
                vm.OnDisplayed();
            }
        }

        protected override void OnPause()
        {
            try
            {
                base.OnPause();
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
                throw;
            }

            // Pausing is reported to the view model as OnHidden.
            var vm = ViewModel as ILifeCycleViewModel;
            if (vm != null)
            {
                vm.OnHidden();
            }
        }

        protected override void OnStop()
        {
            try
            {
                base.OnStop();
            }
            catch (Exception ex)
            {
                PublishUnhandledException(ex);
                throw;
            }

            // Disposes the tokens from OnStart and from subclasses before the view model's OnStop
            // runs.
            UnsubscribeFromMessages();
            var vm = ViewModel as ILifeCycleViewModel;
            if (vm != null)
            {
                vm.OnStop();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning false keeps the menu from showing on screens built with noMenu.
            if (noMenu) return false;

            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            OverrideMenuText(menu);
            return true;
        }

        protected void OverrideMenuText(IMenu menu)
        {
            var textServiceViewModel = ViewModel as ITextServiceViewModel;
            if (textServiceViewModel != null)
            {
                for (int i = 0; i < menu.Size(); i++)
                {
                    var menuItem = menu.GetItem(i);
                    // The key is "OptionsMenu" followed by the item's condensed title, so a
                    // condensed title X is looked up as OptionsMenuX.
                    var itemText = textServiceViewModel.SharedTextSource.GetText("OptionsMenu" + menuItem.TitleCondensedFormatted);
                    // Empty texts and texts that begin with the namespace prefix are skipped, so
                    // that item keeps the title from the menu resource.
                    if (!String.IsNullOrEmpty(itemText) && !itemText.StartsWith("Swan.Public.Api"))
                    {
                        menuItem.SetTitle(itemText).SetTitleCondensed(itemText);
                    }
                }
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            MenuItemOption? menuItemOption = null;

            // newDeal, newWorkingOrder, history and favoriteMarket map to menu options published
            // as MenuItemOptionSelectedMessage; newsHeadline publishes ShowMarketInfoMessage
            // instead.
            switch (item.ItemId)
            {
                case Resource.Id.newDeal:
                    menuItemOption = MenuItemOption.TradeBooking;
                    break;
                case Resource.Id.newWorkingOrder:
                    menuItemOption = MenuItemOption.OrderBooking;
                    break;
                case Resource.Id.history:
                    menuItemOption = MenuItemOption.AccountHistory;
                    break;
                case Resource.Id.favoriteMarket:
                    menuItemOption = MenuItemOption.AddToWatchlist;
                    break;
                case Resource.Id.newsHeadline:
                    ShowMarketInfoMessage msg = new ShowMarketInfoMessage(this);
                    MvxMessenger.Publish(msg);
                    break;
            }

            if (menuItemOption != null)
            {
                var msg = new MenuItemOptionSelectedMessage(this, menuItemOption.Value);
                MvxMessenger.Publish(msg);
            }

            // Returns true only for the four mapped items; newsHeadline and unknown ids return
            // false, so Android's normal menu handling continues.
            return menuItemOption != null;
        }

        private void ShowToastMessage(string message)
        {
            lock (Locker)
            {
                // Cancelling the previous toast stops a burst of messages from queueing up, so
                // only the latest stays on screen.
                if (toast != null)
                {
                    toast.Cancel();
                }
                
                // ApplicationContext keeps the toast from being tied to this activity.
                toast = Toast.MakeText(ApplicationContext, message, ToastLength.Long);
                toast.Show();
            }
        }

        protected override void OnDestroy()
        {
            // Disposes the three tokens kept outside the list and sets each field to null.
            if (clearAllHistoryMessageSubscription != null)
            {
                clearAllHistoryMessageSubscription.Dispose();
                clearAllHistoryMessageSubscription = null;
            }

            if (removeFromHistoryMessageSubscription != null)
            {
                removeFromHistoryMessageSubscription.Dispose();
                removeFromHistoryMessageSubscription = null;
            }

            if (progressIndicatorHideMessageSubscription != null)
            {
                progressIndicatorHideMessageSubscription.Dispose();
                progressIndicatorHideMessageSubscription = null;
            }

            // Cancels a pending delayed show so that it does not open a dialog for a destroyed
            // activity.
            CancelRequestShowProgressDialog();

            // The view model is disposed along with its activity when it implements
            // ILifeCycleViewModel, before base.OnDestroy runs.
            var disposableViewModel = ViewModel as ILifeCycleViewModel;
            if (disposableViewModel != null)
            {
                disposableViewModel.Dispose();
            }
            
            base.OnDestroy();
        }

        /// <summary>
        /// Marks the activity as disposed after base cleanup, so any later Finish call returns at
        /// once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _disposed = true;
        }

    }
}
