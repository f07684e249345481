namespace FT.TradingBL
{
    /// <summary>
    /// Market watch column ids: a column's id is the number of its field.
    /// </summary>
    public enum MarketMovementEnum
    {
        TradeSymbol = 1, LTP, YWPClosePrice, HighPrice, LowPrice, Security_Id, Token, LTQ, ISIN, Underlying,
        Change, PercentChange, Alert, OptionType, StrikePrice, ExpiryDate, InstrumentName, TrendIndicator,
        InitialOpenInterest, LTPIndicator
    }

    /// <summary>
    /// Keys of User.ExchangesAllowed: the user's rights on each exchange.
    /// </summary>
    public enum ExchangeFlag
    {
        NSE = 1, NSE_FO, BSE, BSE_CURRENCY, IPO, MCX_FO, MCX_CM, NSE_CURRENCY, BSE_SX_CURRENCY, MCX_SX_CURRENCY,
        BSE_SX, NSE_COM, ACE, ICEX_CURRENCY, NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE, MSC, NCDX, BSE_COM
    }

    /// <summary>
    /// Market segment ids, the MktSegId of a market watch row.
    /// </summary>
    public enum Exchange
    {
        NSE = 1, NSE_FO, BSE, BSE_CURRENCY, IPO, IPONOMINAL, MCX_FO, MCX_SX_FO, MCX_CM, MCX_SX_CM, NSE_CURRENCY,
        NSE_CURRENCY_CM, MCX_SX_CURRENCY, BSE_SX, NSE_COM, ACE, BSE_SX_CURRENCY, BSE_SX_CM, ICEX_CURRENCY, ICEX_CM,
        NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE, NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE_CM, MSC, MSC_CM, NCDX, BSE_COM
    }
}
