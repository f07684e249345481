/*
 * Gives the trading settings as static properties that read appSettings again on every access, all
 * through one helper that takes its key from the name of the calling property.
 */
using System;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace FT.TradingBL
{
    /// <summary>
    /// Trading settings, each read from the web.config appSettings key of its own name.
    /// </summary>
    public static class ConfigManager
    {
        #region Window limits
        /// <summary>
        /// Convert.ToInt32 returns 0 for a missing key and throws FormatException for a non-numeric
        /// value.
        /// </summary>
        public static int BESTFIVE_MAX_WINDOWS { get { return Convert.ToInt32(Value()); } }
        public static int SCRIP_MAX_WINDOWS { get { return Convert.ToInt32(Value()); } }
        public static int MARKETMOVE_MAX_WINDOWS { get { return Convert.ToInt32(Value()); } }
        public static int CHART_MAX_WINDOWS { get { return Convert.ToInt32(Value()); } }
        public static int ALERTS_MAX_WINDOWS { get { return Convert.ToInt32(Value()); } }
        #endregion

        #region Switches and colours
        /// <summary>
        /// A missing key yields null.
        /// </summary>
        public static string ADDENDUM_NOTICE_DISPLAY_FLAG { get { return Value(); } }
        public static string MW_COL_BACK_COLOR { get { return Value(); } }
        public static string MW_COL_FORE_COLOR { get { return Value(); } }
        public static string CONST_NEWS_ALLOWED { get { return Value(); } }
        public static string CONST_ALERT_ALLOWED { get { return Value(); } }
        public static string LBS_NSE_ON { get { return Value(); } }
        public static string LBS_BSE_ON { get { return Value(); } }
        #endregion

        /// <summary>
        /// CallerMemberName makes each getter pass its own name, so BESTFIVE_MAX_WINDOWS reads the
        /// key "BESTFIVE_MAX_WINDOWS"; renaming a property changes the key it reads.
        /// </summary>
        private static string Value([CallerMemberName] string strKey = "")
        {
            return ConfigurationManager.AppSettings[strKey];
        }
    }
}
