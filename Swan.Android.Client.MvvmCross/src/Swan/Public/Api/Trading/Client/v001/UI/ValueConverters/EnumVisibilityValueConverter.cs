/*
 * Shows a view (Visible) when the bound integer equals the number in the converter parameter, and
 * hides it (Gone) otherwise.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Android.Views;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class EnumVisibilityValueConverter : MvxValueConverter<int, ViewStates>
    {
        protected override ViewStates Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var par = parameter.ToString();
            // A leading "!" inverts the result, so value 2 with parameter "!2" gives Gone.
            var isNegation = par.StartsWith("!");
            par = par.Replace("!", "");
            var parameterValue = int.Parse(par);
            var state =  value == parameterValue;
            state = isNegation ? !state : state;

            return !state ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
