/*
 * A messenger message that carries only its sender; subscribers react to its type alone.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ClearAllHistoryMessage : MvxMessage
    {
        public ClearAllHistoryMessage(object sender)
            : base(sender)
        {
        }
    }
}
