/*
 * An MvvmCross messenger message that carries nothing but its sender, so its type alone is the
 * signal.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ConfirmationRequestMessage : MvxMessage
    {
        public ConfirmationRequestMessage(object sender)
            : base(sender)
        {
        }
    }
}
