/*
 * Returns true for any nonzero decimal, negatives included. Because decimal compares by value,
 * 0.00m counts as zero.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class ZeroShowValueConverter : MvxValueConverter<Decimal, Boolean>
    {
        protected override Boolean Convert(Decimal value, Type targetType, Object parameter, CultureInfo culture)
        {
            return value != 0;
        }
    }
}
