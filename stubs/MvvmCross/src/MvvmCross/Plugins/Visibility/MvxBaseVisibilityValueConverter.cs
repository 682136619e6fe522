// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.Plugins.Visibility): own code written from the callers in 005 and 001.
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Plugins;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    /// <summary>Converts a value to an MvxVisibility (the platform maps it to its own visibility).</summary>
    public abstract class MvxBaseVisibilityValueConverter<T> : MvxValueConverter<T>
    {
        protected override object Convert(T value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, parameter, culture);
        }

        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
    }

    public abstract class MvxBaseVisibilityValueConverter : MvxBaseVisibilityValueConverter<object>
    {
    }

    /// <summary>The visibility converters are plain classes of this assembly, so there is nothing to register.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}
