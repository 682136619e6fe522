/*
 * Identifies a position by a single 64-bit surrogate id.
 */
namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface IPositionIdentifierDto
    public interface IPositionIdentifierDto
    {
        long SurrogateId { get; }
    }
    #endregion
}
