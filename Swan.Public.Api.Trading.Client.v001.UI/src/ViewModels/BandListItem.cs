/*
 * Holds one row of display text: a band range and its amount.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class BandListItem
    {
        public string BandRange { get; set; }
        public string Amount { get; set; }
    }
}
