/*
 * Gives a view model a messenger service and forwards messaging and progress-dialogue requests to
 * it. The constructor takes the text service from that same messenger service and hands it to the
 * base class, so one object supplies both. Each forward except PublishErrorMessage passes this
 * view model along as the sender.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    /// <summary>
    /// Currently deals with all text and error messaging
    /// </summary>
    public abstract class MessengerServiceViewModel : TextServiceViewModel, IMessengerViewModel
    {
        protected MessengerServiceViewModel(IMessengerService messengerService)
            : base(messengerService.TextService)
        {
            MessengerService = messengerService;
        }

        /// <summary>
        /// Excluded from data-contract and Json.NET serialization, so serializing the view model's
        /// state leaves the service out.
        /// </summary>
        [IgnoreDataMember]
        [JsonIgnore]
        public IMessengerService MessengerService { get; private set; }

        public void PublishErrorMessage(string message)
        {
            MessengerService.PublishErrorMessage(message);
        }

        public void PublishMessage(string message)
        {
            MessengerService.PublishMessage(this, message);
        }

        public void RequestShowProgressDialogue(string message)
        {
            MessengerService.RequestShowProgressDialogue(this, message);
        }

        public void RequestHideProgressDialogue()
        {
            MessengerService.RequestHideProgressDialogue(this);
        }
    }
}
