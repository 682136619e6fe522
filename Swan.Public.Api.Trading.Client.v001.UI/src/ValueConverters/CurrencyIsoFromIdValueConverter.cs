/*
 * Shows the ISO code of the configured currency with the given id. An unknown id gives an empty
 * string. The client service is resolved on each access, up to twice per conversion.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class CurrencyIsoFromIdValueConverter : MvxValueConverter<int, string>
    {
        private IClientService ClientService
        {
            get { return Mvx.Resolve<IClientService>(); }
        }

        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (ClientService.Configuration.Currencies.ContainsKey(value))
            {
                result = ClientService.Configuration.Currencies[value].IsoCode;
            }

            return result;
        }
    }
}
