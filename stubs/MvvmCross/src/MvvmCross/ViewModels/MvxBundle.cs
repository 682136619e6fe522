// Stand-in for MvvmCross 3 (Cirrious.MvvmCross.ViewModels.MvxBundle): own code written from the callers in 005.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>Navigation parameters as strings, keyed by name (case-insensitive).</summary>
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data == null
                ? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, string>(data, StringComparer.OrdinalIgnoreCase);
        }

        public IDictionary<string, string> Data { get; private set; }

        /// <summary>The public properties of an (anonymous) object, each value as an invariant string.</summary>
        public static MvxBundle FromObject(object parameterValuesObject)
        {
            var bundle = new MvxBundle();
            if (parameterValuesObject != null)
            {
                foreach (var property in parameterValuesObject.GetType().GetProperties())
                {
                    var value = property.GetValue(parameterValuesObject);
                    bundle.Data[property.Name] = value is IFormattable formattable
                        ? formattable.ToString(null, CultureInfo.InvariantCulture)
                        : value?.ToString();
                }
            }
            return bundle;
        }
    }
}
