/*
 * A text message with no members of its own; receivers tell it apart by type.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ValidationMessage : TextMessage
    {
        public ValidationMessage(object sender, string message)
            : base(sender, message)
        {
        }
    }
}
