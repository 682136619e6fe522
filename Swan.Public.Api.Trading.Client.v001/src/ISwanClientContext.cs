/*
 * Adds a settable configuration and base currency to the shared client context contract.
 */
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001
{
    internal interface ISwanClientContext : Swan.Api.Client.ISwanClientContext
    {
        ConfigurationDto Configuration { get; set; }
        CurrencyDto BaseCurrency { get; set; }
    }
}
