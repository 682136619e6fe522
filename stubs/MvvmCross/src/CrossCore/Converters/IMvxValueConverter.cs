// Stand-in for MvvmCross 3 (Cirrious.CrossCore.Converters.IMvxValueConverter): own code written from the callers in 005 and 001.
using System;
using System.Globalization;

namespace Cirrious.CrossCore.Converters
{
    /// <summary>Turns a source value into the form a bound view shows, and back.</summary>
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
