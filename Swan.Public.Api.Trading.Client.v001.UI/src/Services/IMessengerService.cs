/*
 * Wraps the MvvmCross messenger with helpers that publish error messages, client exception
 * messages and plain messages, and that show or hide a progress dialogue for a sender; it also
 * exposes the text service.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using Cirrious.MvvmCross.Plugins.Messenger;

    public interface IMessengerService
    {
        IMvxMessenger Messenger { get; }

        ITextService TextService { get; }

        void PublishErrorMessage(string message);

        void PublishClientExceptionMessage(Exception ex);
        /// <summary>
        /// Overload that takes an entry key instead of an exception.
        /// </summary>
        void PublishClientExceptionMessage(string entryKey);

        void RequestShowProgressDialogue(object sender, string message);

        void RequestHideProgressDialogue(object sender);

        void PublishMessage(object sender, string message);
    }
}
