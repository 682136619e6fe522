/*
 * An abstract base for messenger messages that carry one string, which a subclass constructor sets
 * once.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public abstract class TextMessage : MvxMessage
    {
        public string Message { get; private set; }

        protected TextMessage(object sender, string message) : base(sender)
        {
            Message = message;
        }
    }
}
