/*
 * An MvvmCross messenger message with no payload beyond its sender; its type alone is the signal.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class OrderExpiryPickerShowMessage : MvxMessage
    {
        public OrderExpiryPickerShowMessage(object sender) : base(sender)
        {
        }
    }
}
