/*
 * Converts between a currency object and its numeric id for two-way binding.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class CurrencyIntValueConverter : MvxValueConverter<CurrencyDto, int>
    {
        /// <summary>
        /// The service is resolved again on every access, so a successful lookup resolves it twice.
        /// </summary>
        private IClientService ClientService
        {
            get { return Mvx.Resolve<IClientService>(); }
        }

        protected override int Convert(CurrencyDto value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.Id;
        }

        /// <summary>
        /// An id missing from the configured currencies yields a placeholder currency with id 0 and
        /// empty strings instead of failing.
        /// </summary>
        protected override CurrencyDto ConvertBack(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new CurrencyDto(0, string.Empty, string.Empty);

            if (ClientService.Configuration.Currencies.ContainsKey(value))
            {
                result = ClientService.Configuration.Currencies[value];
            }

            return result;
        }
    }
}
