/*
 * A messenger message that carries one chosen market search result from its sender to subscribers.
 * The result is set in the constructor and cannot be reassigned afterwards. The attribute silences
 * the StyleCop rule that a file may hold only one class.
 */
using System.Diagnostics.CodeAnalysis;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Mix of serializable classes and actual message class")]
    public class MarketSearchResultSelectedMessage : MvxMessage
    {
        public MarketSearchResultDto SelectedMarketSearchResult { get; private set; }

        public MarketSearchResultSelectedMessage(object sender, MarketSearchResultDto selectedMarketSearchResult)
            : base(sender)
        {
            SelectedMarketSearchResult = selectedMarketSearchResult;
        }
    }
}
