/*
 * A text message whose text is the progress message given at construction; it adds no members of
 * its own.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class ProgressIndicatorShowMessage : TextMessage
    {
        public ProgressIndicatorShowMessage(object sender, string progressMessage) 
            : base(sender, progressMessage)
        {
        }
    }
}
