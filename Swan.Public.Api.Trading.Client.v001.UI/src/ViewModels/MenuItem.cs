/*
 * Menu entry that pairs an option with display text and a command parameter; the non-generic
 * MenuItem uses the option itself as the parameter and gets its text from a language binder.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using Cirrious.MvvmCross.Localization;

    public class MenuItem<TCommandParameter>
    {
        public MenuItem(MenuItemOption option, string name, TCommandParameter commandParameter)
        {
            this.Option = option;
            this.Name = name;
            this.CommandParameter = commandParameter;
        }

        public MenuItemOption Option { get; set; }

        public string Name { get; set; }

        public TCommandParameter CommandParameter { get; set; }
    }

    public class MenuItem : MenuItem<MenuItemOption>
    {
        public MenuItem(MenuItemOption option, string name, MenuItemOption commandParameter) : base(option, name, commandParameter)
        {
        }

        /// <summary>
        /// The enum member name is the text key, so Chart looks up "Chart"; the option then becomes
        /// both Option and CommandParameter.
        /// </summary>
        public static MenuItem GetMenuItem(MenuItemOption option, IMvxLanguageBinder textSource)
        {
            var text = textSource.GetText(option.ToString());

            return new MenuItem(option, text, option);
        }
    }
}
