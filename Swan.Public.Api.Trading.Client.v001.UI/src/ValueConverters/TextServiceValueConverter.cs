/*
 * Base class for converters that output localized strings. It resolves the text service once, in
 * the constructor, so that service must be registered before any subclass is created.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public abstract class TextServiceValueConverter<T> : MvxValueConverter<T, string>
    {
        public ITextService TextService { get; private set; }

        protected TextServiceValueConverter()
        {
            TextService = Mvx.Resolve<ITextService>();
        }
    }
}
