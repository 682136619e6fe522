/*
 * A messenger message that carries a list of market search results. The property cannot be
 * reassigned, but the list is stored by reference, so changes made through another reference to it
 * still show through.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Mix of serializable classes and actual message class")]
    public class MarketSearchResultsMessage : MvxMessage
    {
        public IList<MarketSearchResultDto> MarketSearchResults { get; private set; }

        public MarketSearchResultsMessage(object sender, IList<MarketSearchResultDto> marketSearchResults)
            : base(sender)
        {
            MarketSearchResults = marketSearchResults;
        }
    }
}
