using System;
using System.Collections.ObjectModel;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using MarketListMarketRemovalRequestDto = Swan.Public.Api.Trading.Model.v001.MarketListMarketRemovalRequestDto;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// Holds the ids of markets to remove from a list, and converts them to a DTO for sending.
    /// </summary>
    public class MarketListMarketRemovalRequestViewModel :
        ViewModel,
        IUpdatableViewModel<MarketListMarketRemovalRequestDto>,
        IEquatable<MarketListMarketRemovalRequestViewModel>
    {
        private ObservableCollection<Int32> _marketIds;

        public virtual void Update(MarketListMarketRemovalRequestDto update)
        {
        }

        public ObservableCollection<Int32> MarketIds
        {
            get { return _marketIds; }
            set
            {
                // The same reference, or both null, is a no-op and raises nothing. Adding or
                // removing ids in the existing collection does not pass through this setter.
                if (Equals(value, _marketIds)) return;
                _marketIds = value;
                RaisePropertyChanged(() => MarketIds);
                InvokeMarketIdsChanged();
            }
        }

        public event EventHandler MarketIdsChanged;

        private void InvokeMarketIdsChanged()
        {
            // Copy first so that a handler removed between the null check and the call cannot
            // leave a null to invoke.
            var handler = MarketIdsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public MarketListMarketRemovalRequestDto ToDto()
        {
            // MarketIds must be set, because a null collection throws here. The DTO gets a copied
            // list, so later edits to the collection do not reach it.
            var dto = new MarketListMarketRemovalRequestDto(MarketIds.ToList());
            return dto;
        }

        public bool Equals(MarketListMarketRemovalRequestViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return MarketIds.ListEquals(other.MarketIds);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact type keeps a subclass instance from comparing equal to a base
            // instance, so equality stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketListMarketRemovalRequestViewModel)obj);
        }

        public override int GetHashCode()
        {
            var result = MarketIds != null ? MarketIds.Count : 0;
            return result;
        }
    }
}
