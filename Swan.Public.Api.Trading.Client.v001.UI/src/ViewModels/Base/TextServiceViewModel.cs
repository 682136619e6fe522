/*
 * Base for view models that expose localised text sources through an ITextService given at
 * construction. TextSource looks up the source for the runtime type, so each subclass gets its own
 * text unless it overrides the property. Every getter queries the service on each access without
 * caching. All of these members are kept out of JSON and data-contract serialization.
 */
using System.Runtime.Serialization;
using Cirrious.MvvmCross.Localization;
using Newtonsoft.Json;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public abstract class TextServiceViewModel : ViewModel, ITextServiceViewModel
    {
        protected TextServiceViewModel(ITextService textService)
        {
            TextService = textService;
        }

        [JsonIgnore]
        [IgnoreDataMember]
        public ITextService TextService { get; private set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public virtual IMvxLanguageBinder TextSource
        {
            get
            {
                return TextService.GetTextSourceForType(GetType());
            }
        }

        [JsonIgnore]
        [IgnoreDataMember]
        public IMvxLanguageBinder SharedTextSource
        {
            get
            {
                return TextService.SharedTextSource;
            }
        }

        [JsonIgnore]
        [IgnoreDataMember]
        public IMvxLanguageBinder LedgerProcessTypesTextSource
        {
            get
            {
                return TextService.GetTextSourceForType(typeof(LedgerProcessType));
            }
        }
    }
}
