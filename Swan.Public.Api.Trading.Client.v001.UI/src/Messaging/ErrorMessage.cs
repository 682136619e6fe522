/*
 * A text message with no members of its own; receivers tell it apart by type.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ErrorMessage : TextMessage
    {
        public ErrorMessage(object sender, string message)
            : base(sender, message)
        {
        }
    }
}
