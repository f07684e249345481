using System.Web;

namespace FT.GenericBL
{
    public static class CommonMethods
    {
        /// <summary>
        /// The value of the entry for an id among entries of the form "id~value"; empty when there is none.
        /// </summary>
        public static string FindValue(string[] strEntries, string strId)
        {
            foreach (string strEntry in strEntries)
            {
                string[] strPair = strEntry.Split('~');
                if (strPair.Length == 2 && strPair[0] == strId)
                {
                    return strPair[1];
                }
            }
            return string.Empty;
        }
    }

    public static class Utility
    {
        /// <summary>
        /// True when the current request comes from a tablet: an iPad, or Android without "Mobile".
        /// </summary>
        public static bool IsTabletDevice()
        {
            string strUserAgent = HttpContext.Current.Request.UserAgent ?? string.Empty;
            return strUserAgent.Contains("iPad") || (strUserAgent.Contains("Android") && !strUserAgent.Contains("Mobile"));
        }
    }
}
