// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Localization.MvxLanguageConverter): own code written from the callers in 001.
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Cirrious.MvvmCross.Localization
{
    /// <summary>For text bindings: the value is a view model's text source, the parameter the text key.</summary>
    public class MvxLanguageConverter : MvxValueConverter<IMvxLanguageBinder, string>
    {
        protected override string Convert(IMvxLanguageBinder value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : value.GetText((string)parameter);
        }
    }
}
