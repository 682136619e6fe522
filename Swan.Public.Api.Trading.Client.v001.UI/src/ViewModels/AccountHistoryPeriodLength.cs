/*
 * Account history range, either the last seven days or the last fifty items, numbered from 1.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public enum AccountHistoryPeriodLength
    {
        Last7Days = 1,
        Last50Items
    }
}
