/*
 * Base for screens that show a list of menu items. The view binds to Options, and picking an item
 * runs SelectMenuOptionCommand, which passes the item's CommandParameter to the subclass's
 * SelectMenuOption.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.MvvmCross.ViewModels.Base
{
    public abstract class OptionsListViewModel : AsyncClientServiceViewModel
    {
        protected IList<MenuItem> options;

        protected OptionsListViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        public IList<MenuItem> Options
        {
            get
            {
                return options;
            }

            set
            {
                options = value;
                RaisePropertyChanged(() => Options);
            }
        }

        public ICommand SelectMenuOptionCommand
        {
            get
            {
                // A new command is built on each read. It passes only the item's CommandParameter
                // on, so subclasses decide by option rather than by item.
                return new MvxCommand<MenuItem>(item => SelectMenuOption(item.CommandParameter));
            }
        }

        public abstract void SelectMenuOption(MenuItemOption option);
    }
}
