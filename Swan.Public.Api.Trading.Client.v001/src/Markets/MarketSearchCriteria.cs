using System;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    public class MarketSearchCriteria
    {
        /// <summary>
        /// A null name matches every market, and IsSubsetOf recognises this instance by reference.
        /// </summary>
        public static readonly MarketSearchCriteria AllMarketsSearchCriteria = new MarketSearchCriteria(null);

        public MarketSearchCriteria(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// True when this criteria is covered by the supplied one. For example, a name of "UK 100"
        /// falls within "uk", because the prefix match ignores case.
        /// </summary>
        internal bool IsSubsetOf(MarketSearchCriteria searchCriteria)
        {
            return 
                // Criteria is All Markets
                ReferenceEquals(searchCriteria, AllMarketsSearchCriteria) || 
                // Criteria pair doesn't care about market name
                String.IsNullOrEmpty(searchCriteria.Name) || 
                // Current market name starts with supplied value
                (Name != null && Name.StartsWith(searchCriteria.Name, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
