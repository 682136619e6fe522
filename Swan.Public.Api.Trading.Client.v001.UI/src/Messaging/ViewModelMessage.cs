/*
 * A concrete text message that adds nothing to TextMessage.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ViewModelMessage : TextMessage
    {
        public ViewModelMessage(object sender, string message) : base(sender, message)
        {
        }
    }
}
