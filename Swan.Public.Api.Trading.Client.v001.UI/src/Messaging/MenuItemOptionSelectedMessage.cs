/*
 * An MvvmCross messenger message that reports which MenuItemOption was selected; the option is
 * fixed when the message is created.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    public class MenuItemOptionSelectedMessage : MvxMessage
    {
        public MenuItemOptionSelectedMessage(object sender, MenuItemOption option) : base(sender)
        {
            Option = option;
        }

        public MenuItemOption Option { get; private set; }
    }
}
