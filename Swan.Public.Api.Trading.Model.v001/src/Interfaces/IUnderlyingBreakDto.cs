using System;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    public interface IUnderlyingBreakDto
    {
        /// <summary>
        /// TimeSpan values, so a break carries no date or time zone.
        /// </summary>
        TimeSpan BreakStart { get; }
        TimeSpan BreakEnd { get; }
    }
}
