/*
 * View model that exposes its messenger service and publishes errors and progress dialogue
 * requests without passing a sender.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    using Services;

    public interface IMessengerViewModel
    {
        IMessengerService MessengerService { get; }

        void PublishErrorMessage(string message);

        void RequestShowProgressDialogue(string message);

        void RequestHideProgressDialogue();
    }
}
