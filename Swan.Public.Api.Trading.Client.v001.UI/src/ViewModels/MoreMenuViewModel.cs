/*
 * Builds a three-entry menu (Account, ContactDetails, Logout) with labels from TextSource and
 * turns a chosen entry into navigation or logout. SelectMenuOption only forwards to
 * SelectMainMenuOption, which runs the base handling first and then acts on the option.
 */
using System.Collections.Generic;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.MvvmCross.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class MoreMenuViewModel : OptionsListWithLogoutViewModel
    {
        public MoreMenuViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
            Options = new List<MenuItem>
            {
                MenuItem.GetMenuItem(MenuItemOption.Account, TextSource),
                MenuItem.GetMenuItem(MenuItemOption.ContactDetails, TextSource),
                MenuItem.GetMenuItem(MenuItemOption.Logout, TextSource)
            };
        }

        public override void SelectMenuOption(MenuItemOption option)
        {
            SelectMainMenuOption(option);
        }

        protected override void SelectMainMenuOption(MenuItemOption option)
        {
            // The base handling runs for every option before this class navigates, including
            // options this switch ignores.
            base.SelectMainMenuOption(option);

            // Any option other than these three gets only the base handling and no navigation
            // here.
            switch (option)
            {
                case MenuItemOption.Account:
                    ShowViewModel<AccountViewModel>();
                    break;
                case MenuItemOption.ContactDetails:
                    ShowViewModel<ContactDetailsViewModel>();
                    break;
                case MenuItemOption.Logout:
                    Logout();
                    break;
            }
        }
    }
}
