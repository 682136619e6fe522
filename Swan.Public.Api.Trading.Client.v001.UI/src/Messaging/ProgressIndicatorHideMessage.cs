/*
 * An MvvmCross messenger message with no payload beyond its sender; its type alone is the signal.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ProgressIndicatorHideMessage : MvxMessage
    {
        public ProgressIndicatorHideMessage(object sender) : base(sender)
        {
        }
    }
}
