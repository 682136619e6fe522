/*
 * Extension methods that turn raw Lightstreamer update fields into trading DTOs, returning null
 * when a needed field has no value instead of building a partial object.
 */
namespace Swan.Public.Api.Trading.Client.v001.Extensions
{
    using Swan.Api.Client.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    internal static class UpdateInfoExtensions
    {
        public static InstructionIdentifierDto GetInstructionIdentifier(this global::Lightstreamer.DotNet.Client.IUpdateInfo updateInfo, int index)
        {
            var val = updateInfo.GetLongNullable(index);
            return (val.HasValue) ? new InstructionIdentifierDto(val.Value) : null;
        }

        public static PriceDistanceDto GetPriceDistance(this global::Lightstreamer.DotNet.Client.IUpdateInfo updateInfo, int index)
        {
            PriceDistanceDto priceDistance = null;
            var distanceValue = updateInfo.GetDecimalNullable(index);
            // The type code is read from the field right after the distance, so callers pass the
            // distance's index. For example, values 1.5 and 2 give a distance of 1.5 with the
            // DistanceType whose value is 2. A missing value in either field yields null.
            var distanceTypeValue = updateInfo.GetIntNullable(index + 1);

            if (distanceValue.HasValue && distanceTypeValue.HasValue)
            {
                priceDistance = new PriceDistanceDto(distanceValue.Value, (DistanceType)distanceTypeValue.Value);
            }

            return priceDistance;
        }
    }
}
