namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;

    using Cirrious.MvvmCross.Plugins.Messenger;

    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

    /// <summary>
    /// Turns requests from view models into messenger messages, looking up error texts by key.
    /// </summary>
    public class MessengerService : ServiceBase, IMessengerService
    {
        public IMvxMessenger Messenger { get; private set; }

        public ITextService TextService { get; private set; }

        public MessengerService(IMvxMessenger messenger, ITextService textService, ILogging logging) : base(logging)
        {
            Messenger = messenger;
            TextService = textService;
        }

        /// <summary>
        /// Used to publish errors
        /// </summary>
        /// <param name="message">The error message.</param>
        public void PublishErrorMessage(string message)
        {
            // Sometimes the client exception is null!
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            var errorMessage = new ErrorMessage(this, message);
            Messenger.Publish(errorMessage);
        }

        /// <summary>
        /// Display an error message, by ex.GetType().Name
        /// </summary>
        /// <param name="ex">The exception to be interpreted.</param>
        public void PublishClientExceptionMessage(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            // Only the type name is used as the text key, so subclasses need their own entries.
            PublishClientExceptionMessage(ex.GetType().Name);
        }

        /// <summary>
        /// Display an error message, by client exception key.
        /// </summary>
        /// <param name="entryKey">The entry key within the ClientExceptions.I18n file.</param>
        public void PublishClientExceptionMessage(string entryKey)
        {
            // Keys come from the client exception text source; what an unknown key returns depends
            // on that source.
            var errorMessage = TextService.ClientExceptionTextSource.GetText(entryKey);
            PublishErrorMessage(errorMessage);
        }
        
        /// <summary>
        /// Publishes a message that initiates the progress widget
        /// </summary>
        /// <param name="sender">The viewmodel request the call. Used to identify the owner.</param>
        /// <param name="message">The message being broadcast.</param>
        public void RequestShowProgressDialogue(object sender, string message)
        {
            // The sender is passed along so views can tell which view model owns the dialogue.
            var showMessage = new ProgressIndicatorShowMessage(sender, message);
            Messenger.Publish(showMessage);
        }

        /// <summary>
        /// Request the progress widget be hidden
        /// </summary>
        /// <param name="sender">The viewmodel request the call. Used to identify the owner.</param>
        public void RequestHideProgressDialogue(object sender)
        {
            var hideMessage = new ProgressIndicatorHideMessage(sender);
            Messenger.Publish(hideMessage);
        }

        /// <summary>
        /// Sends a message to the view to present/setup something
        /// </summary>
        /// <param name="sender">The viewmodel request the call. Used to identify the owner.</param>
        /// <param name="message">The message being broadcast.</param>
        public void PublishMessage(object sender, string message)
        {
            var viewModelMessage = new ViewModelMessage(sender, message);
            Messenger.Publish(viewModelMessage);
        }
    }
}
