namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the unit type of a fee.
    /// </summary>
    public enum UnitType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a defined unit.
        /// </summary>
        Percentage = 1,
        BasisPoint = 2,
        Pip = 3,
        FixedRate = 4,
        Point = 5
    }
}
