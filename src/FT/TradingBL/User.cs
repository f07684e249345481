using System.Collections.Generic;
using System.Web;

namespace FT.TradingBL
{
    /// <summary>
    /// The logged-in user.
    /// </summary>
    public class User
    {
        // "ON"/"OFF" keyed by ((int)ExchangeFlag.X).ToString()
        public Dictionary<string, string> ExchangesAllowed = new Dictionary<string, string>();
        public string NewsVendorId = string.Empty;
        // 1 is a view-only login
        public int LoginMode;
    }

    public static class SessionManager
    {
        // Session key under which the page keeps the logged-in User
        public const string strLoggedinUser = "LoggedinUser";

        public static User GetLoggedinUser
        {
            get { return (User)HttpContext.Current.Session[strLoggedinUser]; }
        }
    }
}
