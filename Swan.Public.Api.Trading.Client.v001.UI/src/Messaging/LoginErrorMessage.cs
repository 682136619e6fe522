/*
 * An error message that also carries a URL and a title, both set only in the constructor.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class LoginErrorMessage : ErrorMessage
    {
        public LoginErrorMessage(object sender, string message, string url, string title) : base(sender, message)
        {
            Url = url;
            Title = title;
        }

        public string Url { get; private set; }
        public string Title { get; private set; }
    }
}
