namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// The only setting exposed, read-only; a plain bool, so never null.
    /// </summary>
    public interface IOrderSettingsDto
    {
        bool AllowMultipleClosingOrders { get; }
    }
}
