/*
 * Direction of a price move, with None as the default member.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public enum PriceDirection
    {
        None,
        Up,
        Down
    }
}
