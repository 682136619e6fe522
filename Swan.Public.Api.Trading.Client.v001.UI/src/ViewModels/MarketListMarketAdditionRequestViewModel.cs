/*
 * Holds the market ids of a request to add markets to a market list, notifies listeners when the
 * id collection is replaced, and turns the ids into a MarketListMarketAdditionRequestDto. Equality
 * compares the two id collections with ListEquals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class MarketListMarketAdditionRequestViewModel : Base.ViewModel, IUpdatableViewModel<MarketListMarketAdditionRequestDto>, IEquatable<MarketListMarketAdditionRequestViewModel>
    {
        
        /// <summary>
        /// The update argument is ignored, so applying a DTO leaves MarketIds unchanged.
        /// </summary>
        public virtual void Update(MarketListMarketAdditionRequestDto update)
        {
        }
        private ObservableCollection<int> _marketIds;
        public ObservableCollection<int> MarketIds
        {
            get { return _marketIds; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning the same instance raises no events, and adding items to the current
                // collection never reaches this setter.
                if (!Equals(value, _marketIds))
                {
                    _marketIds = value; RaisePropertyChanged(() => MarketIds); InvokeMarketIdsChanged();
                }
            }
        }
        public event System.EventHandler MarketIdsChanged;
        private void InvokeMarketIdsChanged() { var handler = MarketIdsChanged; if (handler != null) handler(this, EventArgs.Empty); }
        public MarketListMarketAdditionRequestDto ToDto()
        {
            // ToList builds a new list, so later edits to MarketIds do not reach the DTO; a null
            // MarketIds makes ToList throw ArgumentNullException.
            var result = new MarketListMarketAdditionRequestDto(MarketIds.ToList());
            return result;
        }

  public bool Equals(MarketListMarketAdditionRequestViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return MarketIds.ListEquals(other.MarketIds);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check keeps a derived instance from ever equaling a base instance
            // here.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MarketListMarketAdditionRequestViewModel) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes only the number of ids, which collections equal under ListEquals share.
                var result = (MarketIds != null ? MarketIds.Count : 0);
                return result;
            }
        }

        public MarketListMarketAdditionRequestViewModel()
        {

        }

        
    }
}
