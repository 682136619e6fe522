/*
 * Lets converters form a pipeline. Subclasses transform the value and call base.Convert, which
 * hands the result to the next converter, or returns it unchanged when no next converter is set.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public abstract class ChainingValueConverter<T> : MvxValueConverter<T>
    {
        private readonly IMvxValueConverter next;

        protected ChainingValueConverter(IMvxValueConverter next)
        {
            this.next = next;
        }

        protected override object Convert(T value, Type targetType, object parameter, CultureInfo culture)
        {
            if (next != null)
                return next.Convert(value, targetType, parameter, culture);

            return value;
        }
    }
}
