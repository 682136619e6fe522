/*
 * Tracks whether a view model is currently shown, turning IsDisplayed on in DoStart and off in
 * DoStop, and uses that flag to choose how Close behaves. OnDisplayed and OnHidden are empty hooks
 * for subclasses to override. Title reads the Title key from the view model's text source.
 */
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class DisplayableViewModel : MessengerServiceViewModel, IDisplayableViewModel
    {
        protected bool IsDisplayed { get; private set; }

        protected DisplayableViewModel(IMessengerService messengerService) : base(messengerService)
        {
        }

        public virtual string Title
        {
            get { return TextSource.GetText("Title"); }
        }

        public virtual void DoStart()
        {
            IsDisplayed = true;
        }

        public virtual void OnDisplayed()
        {
        }

        public virtual void OnHidden()
        {
        }

        public virtual void DoStop()
        {
            IsDisplayed = false;
        }

        /// <summary>
        /// A shown view model publishes any non-empty closing message and then asks MvvmCross to
        /// close it. One that is not shown is only removed from history through the messenger, and
        /// its closing message is dropped.
        /// </summary>
        protected virtual void Close(string closingMessage)
        {
            if (IsDisplayed)
            {
                if (!string.IsNullOrEmpty(closingMessage))
                {
                    PublishMessage(closingMessage);
                }
                base.Close(this);
            }
            else
            {
                MessengerService.Messenger.Publish(new RemoveFromHistoryMessage(this));
            }
        }
    }
}
