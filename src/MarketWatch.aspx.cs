/*
 * Signs the user in once per session, fetches the market watch profile and works out the device
 * from the User-Agent. It then hands all of this to the market watch control before asking it to
 * build its grid, and shows any error the control reports.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT.GenericBL;
using FT.TradingBL;
using Stubs;

/// <summary>
/// The start page: signs the user in and shows the user's market watch profile.
/// </summary>
public class MarketWatch : Page
{
    protected UserControls_MarketWatchUC ucMW;
    protected Label lblError;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            User objUser = SessionManager.GetLoggedinUser;
            // Only the first load of a session signs in; later loads reuse the stored user.
            if (objUser == null)
            {
                objUser = TradingServer.Login();
                Session[SessionManager.strLoggedinUser] = objUser;
            }
            MarketWatchProfile objProfile = TradingServer.GetMarketWatch();
            // Request.Browser.IsMobileDevice is false for every phone under Mono, so the User-Agent decides.
            bool bTablet = Utility.IsTabletDevice();
            // An iPad agent also contains "Mobile", so the tablet test comes first and such a
            // request counts only as a tablet.
            bool bPhone = !bTablet && (Request.UserAgent ?? string.Empty).Contains("Mobile");
            ucMW.strIdArr = objProfile.strIdArr;
            ucMW.strNamesArr = objProfile.strNamesArr;
            ucMW.IsMobileDevice = bPhone;
            ucMW.IsTabletDevice = bTablet;
            ucMW.SetUserObject(objUser);
            ucMW.MarketWatchColumnsWidth(objProfile.strColumnsWidth);
            ucMW.InitialiseMarketWatch(objProfile.strId, objProfile.strName, objProfile.dtRows, bPhone);
            if (ucMW.ErrorFlag)
            {
                lblError.Text = ucMW.ErrorMsg;
            }
        }
        catch (Exception error)
        {
            // Exceptions are only logged; lblError shows just the errors the control reports
            // itself.
            ErrorLog.WriteLog("MarketWatch.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, error);
        }
    }
}
