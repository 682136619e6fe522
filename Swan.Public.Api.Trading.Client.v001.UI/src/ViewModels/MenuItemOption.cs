namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// Values are matched by name against localised text, so renaming a member changes the text
    /// key.
    /// </summary>
    public enum MenuItemOption
    {
        ///<summary> Default no action </summary>
        None = 0,
        ///<summary> Toggle the mini menu between Spread Bet and CFD modes </summary>
        ProductTypeSpreadBet = 1,
        ///<summary> Toggle the mini menu between CFD and Spread Bet </summary>
        ProductTypeCfd = 2,
        ///<summary> Toggle the mini menu between default and Account Selection modes </summary>
        SwitchAccount = 3,
        ///<summary> Toggle the mini menu to Show Markets and then Show Home </summary>
        Home = 4,
        ///<summary> Toggle the mini menu to Show Markets  </summary>
        Markets = 5,
        ///<summary> Toggle the mini menu to show menu to Show Watchlists  </summary>
        Watchlists = 6,
        ///<summary> Toggle the mini menu to show menu to Show Trades  </summary>
        Positions = 7,
        ///<summary> Toggle the mini menu to show menu to Show Open Orders  </summary>
        Orders = 8,
        ///<summary> Toggle the mini menu to show menu to Show Account Summary  </summary>
        Account = 9,
        ///<summary> Toggle the mini menu to show menu to Show Account History  </summary>
        AccountHistory = 10,
        ///<summary> Toggle the mini menu to select SpreadBet or CFD products </summary>
        ProductTypeSelection = 11,
        ///<summary> Toggle the mini menu to show Contact Details </summary>
        ContactDetails = 12,
        ///<summary> Logout and close the application </summary>
        Logout = 13,
        ///<summary> Toggle the mini menu to show Trade Booking screen </summary>
        TradeBooking = 14,
        ///<summary> Toggle the mini menu to show Order Booking screen </summary>
        OrderBooking = 15,
        ///<summary> Toggle the mini menu to show Market Info screen </summary>
        MarketInfo = 16,
        ///<summary> Toggle the mini menu to show Add to Watchlist screen </summary>
        AddToWatchlist = 17,
        ///<summary> Toggle the mini menu to show Chart screen </summary>
        Chart = 18,
        ///<summary> Toggle the mini menu to show Close Trade screen </summary>
        CloseTrade = 19,
        ///<summary> View linked orders menu option </summary>
        ViewLinkedOrders = 20,
        ///<summary> Add linked order menu option </summary>
        AddLinkedOrder = 21
    }
}
