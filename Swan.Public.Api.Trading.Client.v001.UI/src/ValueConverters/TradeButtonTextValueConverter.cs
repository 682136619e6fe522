/*
 * Turns a market buy/sell view model into display text by choosing one of three text keys from its
 * trade direction and resolving that key through the shared text source.
 */
using System;
using System.Globalization;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// The base class declares the typed Convert being overridden here; this converter reads only
    /// Direction, so no other state of the view model changes the text.
    /// </summary>
    public class TradeButtonTextValueConverter : TextServiceValueConverter<MarketBuySellViewModel>
    {
        /// <summary>
        /// targetType, parameter and culture are unused, so a given direction always maps to the
        /// same text key.
        /// </summary>
        protected override string Convert(MarketBuySellViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            // None gets the neutral PlaceTrade text, and any direction other than Buy falls
            // to SellTrade.
            return value.Direction == TradeDirection.None
                       ? TextService.SharedTextSource.GetText("PlaceTrade")
                       : TextService.SharedTextSource.GetText(value.Direction == TradeDirection.Buy
                                                                  ? "BuyTrade"
                                                                  : "SellTrade");
        }
    }
}
