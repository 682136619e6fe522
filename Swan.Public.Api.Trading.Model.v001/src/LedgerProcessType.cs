namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the type of a ledger entry.
    /// </summary>
    public enum LedgerProcessType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 (the default value) names no member. Each Adjustment member
        /// is one above its base entry, for example Trade 5 and TradeAdjustment 6.
        /// </summary>
        Commission = 1,
        CommissionAdjustment = 2,
        Dividends = 3,
        DividendsAdjustment = 4,
        Trade = 5,
        TradeAdjustment = 6,
        Eft = 7,
        EftOverride = 8,
        Financing = 9,
        FinancingAdjustment = 10,
        GuaranteedOrderCharge = 11,
        GuaranteedOrderChargeAdjustment = 12,
        CashBalanceInterest = 13,
        MarketingCharge = 14,
        Bacs = 15,
        Cheque = 16,
        TradingWriteOff = 17,
        DebtWriteOff = 18,
        GoodWillGesture = 19,
        MiscellaneousAdjustment = 20,
        FundsTransferCharge = 21,
        FxConversionCharge = 22,
        EftCharge = 23,
        BalanceBroughtForward = 24,
        InterAccountTransfers = 25,
        RollingCharge = 26,
        FxSweep = 27,
        RolloverCharge = 28,
        MetaTraderTransfer = 29,
        EWallet = 30,
        ExchangePermissions = 31,
        ExchangePermissionsAdjustment = 32
    }
}
