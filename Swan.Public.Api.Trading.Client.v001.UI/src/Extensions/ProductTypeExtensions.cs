using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Extensions
{
    public static class ProductTypeExtensions
    {
        /// <summary>
        /// Any value other than CFD maps to the spread betting option, including values added to
        /// ProductType later.
        /// </summary>
        public static MenuItem<ProductType> ToMenuItem(this ProductType value, IMvxLanguageBinder textSource)
        {
            var option = value == ProductType.CFD ? MenuItemOption.ProductTypeCfd : MenuItemOption.ProductTypeSpreadBet;
            // The menu text is looked up by the option's enum name, so renaming an option also
            // changes its localization key.
            var text = textSource.GetText(option.ToString());
            var menuItem = new MenuItem<ProductType>(option, text, value);
            return menuItem;
        }
    }
}
