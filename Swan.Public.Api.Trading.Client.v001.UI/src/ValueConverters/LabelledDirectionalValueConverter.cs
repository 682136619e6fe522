/*
 * Formats a directional value into localised text. The binding parameter is a key in the shared
 * text source, and value.Value fills the format's first placeholder.
 */
using System;
using System.Globalization;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class LabelledDirectionalValueConverter : TextServiceValueConverter<DirectionalValueViewModel>
    {
        protected override string Convert(DirectionalValueViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format(TextService.SharedTextSource.GetText(parameter.ToString()), value.Value);
        }
    }
}
