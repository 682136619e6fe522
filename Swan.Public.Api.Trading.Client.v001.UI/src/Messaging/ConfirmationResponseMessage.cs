/*
 * An MvvmCross messenger message that carries a yes or no answer, fixed at construction. The enum
 * starts at 1, so a default zero value is neither No nor Yes.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ConfirmationResponseMessage : MvxMessage
    {
        public enum ConfirmationResponse
        {
            No = 1,
            Yes = 2
        }

        public ConfirmationResponseMessage(object sender, ConfirmationResponse reponse) : base(sender)
        {
            Reponse = reponse;
        }

        public ConfirmationResponse Reponse { get; private set; }
    }
}
