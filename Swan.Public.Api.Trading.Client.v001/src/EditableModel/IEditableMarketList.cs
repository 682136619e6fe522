/*
 * Describes a market list with an editable name and change notifications, plus a read-only default
 * flag, parent id and child lists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.EditableModel
{
    public interface IEditableMarketList : INotifyPropertyChanged
    {
        MarketListIdDto Id { get; }
        string Name { get; set; }
        bool IsDefault { get; }
        MarketListIdDto ParentId { get; }
        IList<MarketListDto> Children { get; }
    }
}
