/*
 * Gives Visible when the value equals any entry in the supplied list and Collapsed otherwise. An
 * empty list therefore always gives Collapsed.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public abstract class EnumVisibilityValueConverter<T> : MvxBaseVisibilityValueConverter<T>
    {
        protected MvxVisibility Convert(T value, IList<T> matchingEnums)
        {
            return matchingEnums.Any(v => value.Equals(v)) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
