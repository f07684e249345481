/*
 * Drives the market watch control the way the start page does, then checks the grid through its
 * columns, rows and rendered HTML. Each test runs under a fresh HttpContext that has a chosen
 * User-Agent and an in-memory session holding the user. Show does the set-up with fixed column ids
 * and names and four rows from four segments. The assertions also depend on the settings and log
 * path in the test folder's web.config.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using FT.GenericBL;
using FT.TradingBL;
using Xunit;

public class MarketWatchUCTests
{
    // The test folder is the application's folder, and its web.config holds the test's settings, as under Mono's ASP.NET host.
    static MarketWatchUCTests()
    {
        // A static constructor runs once, before any instance of the class exists, and so before
        // any test builds an HttpContext.
        AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
    }

    #region Set-up as the start page does it
    // The class that ASP.NET compiles from MarketWatchUC.ascx derives from the control and sets its grid.
    class MarketWatchUnderTest : UserControls_MarketWatchUC
    {
        /// <summary>
        /// No markup is parsed here, so the constructor creates the grid field itself; Grid and
        /// RunPageLoad open the protected grid and Page_Load to the tests.
        /// </summary>
        public MarketWatchUnderTest() { ftgMW = new FTReportGridUC(); }
        public FTReportGridUC Grid { get { return ftgMW; } }
        public void RunPageLoad() { Page_Load(this, EventArgs.Empty); }
    }

    class UserAgentRequest : SimpleWorkerRequest
    {
        readonly string strUserAgent;
        public UserAgentRequest(string strUA) : base("MarketWatch.aspx", "", TextWriter.Null) { strUserAgent = strUA; }
        /// <summary>
        /// SimpleWorkerRequest has no headers of its own, so the User-Agent index answers with the
        /// chosen string, which Request.UserAgent and through it Utility.IsTabletDevice read.
        /// </summary>
        public override string GetKnownRequestHeader(int index) { return index == HeaderUserAgent ? strUserAgent : base.GetKnownRequestHeader(index); }
    }

    /// <summary>
    /// The desktop agent has neither "iPad" nor "Mobile", while the iPad one has both.
    /// </summary>
    const string strDesktop = "Mozilla/5.0 (X11; Linux x86_64) Firefox/128.0";
    const string strPhone = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148 Safari/604.1";
    const string strIPad = "Mozilla/5.0 (iPad; CPU OS 17_0 like Mac OS X) Mobile/15E148 Safari/604.1";

    /// <summary>
    /// These are parallel arrays, and Rows uses the ids as its columns, so grid and table columns
    /// keep this order; indexes 6 to 8 are "9", "hidLTP" and "MktSegId".
    /// </summary>
    static readonly string[] strIds = { "1", "2", "3", "18", "News", "13", "9", "hidLTP", "MktSegId" };
    static readonly string[] strNames = { "TradeSymbol", "LTP", "YWPClosePrice", "TrendIndicator", "News", "Alert", "ISIN", "hidLTP", "MktSegId" };

    /// <summary>
    /// Every ExchangeFlag gets an entry, ON only for those passed, so NewUser() turns every
    /// exchange OFF.
    /// </summary>
    static User NewUser(params ExchangeFlag[] eAllowed)
    {
        User objUser = new User { NewsVendorId = "2" };
        foreach (ExchangeFlag eFlag in Enum.GetValues(typeof(ExchangeFlag)))
            objUser.ExchangesAllowed[((int)eFlag).ToString()] = eAllowed.Contains(eFlag) ? "ON" : "OFF";
        return objUser;
    }

    /// <summary>
    /// These flags cover the MktSegIds of Rows: 1 is Exchange.NSE, 3 BSE, 6 IPONOMINAL and 7
    /// MCX_FO.
    /// </summary>
    static User AllSegments() { return NewUser(ExchangeFlag.NSE, ExchangeFlag.BSE, ExchangeFlag.IPO, ExchangeFlag.MCX_FO); }

    static DataTable Rows()
    {
        DataTable dtRows = new DataTable();
        foreach (string strField in strIds) dtRows.Columns.Add(strField);
        foreach (string[] strRow in new[] { new[] { "RELIANCE", "1" }, new[] { "TATASTEEL", "3" }, new[] { "ACME IPO", "6" }, new[] { "GOLD FUT", "7" } })
            dtRows.Rows.Add(strRow[0], "100.5", "99", "UP", "N", "A", "INE" + strRow[1], "100.5", strRow[1]);
        return dtRows;
    }

    /// <summary>
    /// The user goes into the session because SessionManager reads it from there; the calls after
    /// that follow the start page's order.
    /// </summary>
    static MarketWatchUnderTest Show(User objUser, string strUserAgent, bool bPhone = false, bool bTablet = false, DataTable dtRows = null)
    {
        HttpContext.Current = new HttpContext(new UserAgentRequest(strUserAgent));
        SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        HttpContext.Current.Session[SessionManager.strLoggedinUser] = objUser;
        MarketWatchUnderTest ucMW = new MarketWatchUnderTest();
        ucMW.strIdArr = strIds;
        ucMW.strNamesArr = strNames;
        ucMW.IsMobileDevice = bPhone;
        ucMW.IsTabletDevice = bTablet;
        ucMW.SetUserObject(objUser);
        // "3~wide" is not a number, and hidLTP and MktSegId have no entry.
        ucMW.MarketWatchColumnsWidth("1~120|2~80|3~wide|18~40|News~50|13~50|9~60");
        ucMW.InitialiseMarketWatch("1", "Default", dtRows ?? Rows(), bPhone);
        return ucMW;
    }

    static string Html(MarketWatchUnderTest ucMW)
    {
        StringWriter swHtml = new StringWriter();
        ucMW.Grid.RenderControl(new HtmlTextWriter(swHtml));
        return swHtml.ToString();
    }

    static bool Shown(MarketWatchUnderTest ucMW, string strId)
    {
        // The header row is checked because its cells are hidden by the same rule as the data
        // cells.
        return ucMW.Grid.HeaderRow.Cells[Array.IndexOf(strIds, strId)].Style["display"] != "none";
    }
    #endregion

    #region Showing, filtering and laying out the grid
    [Fact]
    public void ProfileGetsOneColumnPerIdWithHeaderAndWidth()
    {
        MarketWatchUnderTest ucMW = Show(AllSegments(), strDesktop);
        Assert.False(ucMW.ErrorFlag);
        Assert.Equal(strIds, ucMW.Grid.Columns.Cast<BoundField>().Select(bf => bf.DataField));
        Assert.Equal(new[] { "Symbol", "Last Price", "Prev. Close", "Trend", "News" }, ucMW.Grid.Columns.Cast<BoundField>().Take(5).Select(bf => bf.HeaderText));
        // 3 has a non-numeric width and takes 30; hidden columns add nothing.
        Assert.Equal(new[] { 120, 80, 30, 40, 50, 50, 0, 0, 0 }, ucMW.Grid.Columns.Cast<BoundField>().Select(bf => (int)bf.HeaderStyle.Width.Value));
        // The grid width is the sum of the shown widths: 120+80+30+40+50+50 = 370.
        Assert.Equal(Unit.Pixel(370), ucMW.Grid.Width);
        Assert.Contains(">RELIANCE</td>", Html(ucMW));
    }

    [Fact]
    public void OnlyRowsOfAllowedSegmentsAreShownWithIPOTakingIPONominal()
    {
        // With only NSE and IPO, RELIANCE (1) and ACME IPO (6) stay, and TATASTEEL (3) and GOLD
        // FUT (7) go.
        string strHtml = Html(Show(NewUser(ExchangeFlag.NSE, ExchangeFlag.IPO), strDesktop));
        Assert.Contains("RELIANCE", strHtml);
        Assert.Contains("ACME IPO", strHtml);
        Assert.DoesNotContain("TATASTEEL", strHtml);
        Assert.DoesNotContain("GOLD FUT", strHtml);
    }

    [Fact]
    public void HelperColumnsGoOutInEveryRowButHidden()
    {
        MarketWatchUnderTest ucMW = Show(AllSegments(), strDesktop);
        Assert.Equal(4, ucMW.Grid.Rows.Count);
        foreach (GridViewRow gvRow in ucMW.Grid.Rows)
            foreach (int i in new[] { 6, 7, 8 })
            {
                Assert.Equal("none", gvRow.Cells[i].Style["display"]);
                // A hidden cell keeps its text, while an empty bound value would render as
                // "&nbsp;".
                Assert.NotEqual("&nbsp;", gvRow.Cells[i].Text);
            }
        Assert.Contains("display:none;\">INE1</td>", Html(ucMW));
    }

    [Fact]
    public void NewsNeedsANewsVendorAndAlertIsHiddenFromViewers()
    {
        MarketWatchUnderTest ucTrader = Show(AllSegments(), strDesktop);
        Assert.True(Shown(ucTrader, "News") && Shown(ucTrader, "13"));

        User objViewer = AllSegments();
        objViewer.NewsVendorId = string.Empty;
        objViewer.LoginMode = 1;
        MarketWatchUnderTest ucViewer = Show(objViewer, strDesktop);
        Assert.False(Shown(ucViewer, "News"));
        Assert.False(Shown(ucViewer, "13"));
        // Hiding News and 13 takes 50 each off the total: 370 - 100 = 270.
        Assert.Equal(Unit.Pixel(270), ucViewer.Grid.Width);
    }

    [Fact]
    public void PhoneDropsSecondaryColumnsAndTakesTheLbsSwitches()
    {
        MarketWatchUnderTest ucMW = Show(AllSegments(), strPhone, bPhone: true);
        Assert.False(Shown(ucMW, "18"));
        Assert.False(Shown(ucMW, "13"));
        Assert.Equal(Unit.Percentage(280), ucMW.Grid.Width);
        Assert.Equal("grdRows mwCntTxt mwRwCsr", ucMW.Grid.GridRowCss);
        // LBS_BSE_ON is OFF in the test settings, so BSE rows go although the user may trade BSE.
        string strHtml = Html(ucMW);
        Assert.Contains("RELIANCE", strHtml);
        Assert.DoesNotContain("TATASTEEL", strHtml);
        // With TATASTEEL gone, ACME IPO is the second row and carries the alternating class.
        Assert.Contains("<tr class=\"grdAltRows mwCntTxt mwRwCsr\">", strHtml);
    }

    [Fact]
    public void TabletGetsFullWidthTabletCssAndDropsSecondaryColumns()
    {
        MarketWatchUnderTest ucMW = Show(AllSegments(), strIPad, bTablet: true);
        Assert.Equal(Unit.Percentage(100), ucMW.Grid.Width);
        Assert.Equal("w100", ucMW.Grid.CssClass);
        Assert.Equal("bc5 tc3 bd h25 taL", ucMW.Grid.Columns[0].HeaderStyle.CssClass);
        Assert.Equal("bc5 tc3 bd h25 taR", ucMW.Grid.Columns[1].HeaderStyle.CssClass);
        Assert.Equal("tc10", ucMW.Grid.Columns[0].ItemStyle.CssClass);
        Assert.False(Shown(ucMW, "18"));
        Assert.Contains("<tr class=\"bc7 h25\">", Html(ucMW));
    }

    [Fact]
    public void PageLoadSwitchesExportsOffAndDesktopCellsTakeConfiguredColours()
    {
        MarketWatchUnderTest ucMW = Show(AllSegments(), strDesktop);
        // All four flags start out true, so their being false afterwards shows that Page_Load
        // reset them.
        ucMW.Grid.CSVReport = ucMW.Grid.EmailReport = ucMW.Grid.PrintReport = ucMW.Grid.CustomPaging = true;
        ucMW.RunPageLoad();
        Assert.False(ucMW.Grid.CSVReport || ucMW.Grid.EmailReport || ucMW.Grid.PrintReport || ucMW.Grid.CustomPaging);
        Assert.Equal("ON", ucMW.strAddendumFlag);
        Assert.Contains("background-color:#123456;color:#654321;", Html(ucMW));
    }

    [Fact]
    public void BindingFailureIsLoggedAndGivesMW6()
    {
        string strLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "MarketWatch.log");
        // WriteLog appends, so deleting the log first leaves only this test's entries to read.
        if (File.Exists(strLog)) File.Delete(strLog);
        DataTable dtRows = Rows();
        // The grid still has a BoundField for "3" but the table has no such column, so binding
        // throws.
        dtRows.Columns.Remove("3");
        MarketWatchUnderTest ucMW = Show(AllSegments(), strDesktop, dtRows: dtRows);
        Assert.True(ucMW.ErrorFlag);
        Assert.Equal("The market watch could not be loaded.", ucMW.ErrorMsg);
        string strLogText = File.ReadAllText(strLog);
        Assert.Contains("MarketWatchUC.aspx BindDataGrid:", strLogText);
        // "  at " appears only when the stack trace is written, which the test settings switch ON.
        Assert.Contains("  at ", strLogText);
    }
    #endregion

    [Fact]
    public void NoAllowedSegmentGivesAnEmptyGridWithMW1()
    {
        MarketWatchUnderTest ucMW = Show(NewUser(), strDesktop);
        // No segment is allowed, so every row is filtered out and the grid shows its empty-data
        // text instead.
        Assert.Empty(ucMW.Grid.Rows);
        Assert.Contains("There are no scrips in this market watch.", Html(ucMW));
    }
}
