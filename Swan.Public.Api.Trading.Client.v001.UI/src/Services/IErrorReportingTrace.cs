/*
 * MvvmCross trace that hands back its collected text and clears it in one call.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using Cirrious.CrossCore.Platform;

    public interface IErrorReportingTrace : IMvxTrace
    {
        string GetAndClearTrace();
    }
}
