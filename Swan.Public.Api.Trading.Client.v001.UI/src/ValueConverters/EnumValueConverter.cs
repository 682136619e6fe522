/*
 * Localizes an enum value by using its member name, from ToString, as the key in a text source
 * chosen for the enum's type.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class EnumValueConverter<T> : TextServiceValueConverter<T>
    {
        protected override string Convert(T value, Type targetType, object parameter, CultureInfo culture)
        {
            IMvxLanguageBinder languageBinder = TextService.GetTextSourceForType(typeof(T));
            return  languageBinder.GetText(value.ToString());
        }
    }
}
