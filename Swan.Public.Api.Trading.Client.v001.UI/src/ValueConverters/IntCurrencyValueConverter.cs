/*
 * The inverse of CurrencyIntValueConverter: it converts an id to its configured currency and a
 * currency back to its id.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class IntCurrencyValueConverter : MvxValueConverter<int, CurrencyDto>
    {
        private IClientService ClientService
        {
            get { return Mvx.Resolve<IClientService>(); }
        }

        /// <summary>
        /// An id missing from the configured currencies yields a placeholder currency with id 0 and
        /// empty strings. The client service is resolved again on each property access.
        /// </summary>
        protected override CurrencyDto Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new CurrencyDto(0, string.Empty, string.Empty);

            if (ClientService.Configuration.Currencies.ContainsKey(value))
            {
                result = ClientService.Configuration.Currencies[value];
            }

            return result;
        }

        protected override int ConvertBack(CurrencyDto value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Id;
        }
    }
}
