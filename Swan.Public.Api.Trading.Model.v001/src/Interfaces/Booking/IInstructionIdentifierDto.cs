namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IInstructionIdentifierDto
    {
        /// <summary>
        /// A 64-bit long; other DTOs hold it through InstructionIdentifierDto.
        /// </summary>
        long SurrogateId { get; }
    }
}
