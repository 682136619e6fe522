namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the unit in which a distance or charge is expressed.
    /// </summary>
    public enum DistanceType
    {
        /// <summary>
        /// The value is expressed in points.
        /// </summary>
        Points = 0,

        /// <summary>
        /// The value is expressed as a percentage.
        /// </summary>
        Percentage = 1
    }
}
