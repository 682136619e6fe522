namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    public interface IPriceDistanceDto
    {
        /// <summary>
        /// Distance alone is incomplete; read it together with DistanceType below.
        /// </summary>
        decimal Distance { get; }
        DistanceType DistanceType { get; }
    }
}
