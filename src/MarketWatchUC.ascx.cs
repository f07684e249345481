/*
 * Builds a market watch grid inside a user control. A host first fills the control's state through
 * its setters and public fields: the user object, parallel column id and name arrays, the width
 * string, feature flags and device flags. It then calls InitialiseMarketWatch, which stores the
 * profile and passes the DataTable to BindDataGrid. BindDataGrid turns each column into a
 * ColumnAttributes entry with CSS, alignment, visibility and width, and sizes the grid from the
 * summed widths. It then limits the table to the market segments the user may see through
 * FilterDataTable and hands table and columns to ftgMW.BindReportGrid. Failures are logged rather
 * than rethrown, and only BindDataGrid also raises ErrorFlag and ErrorMsg.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT;
using FT.GenericBL;
using FT.TradingBL;
using System.Collections.Generic;

public partial class UserControls_MarketWatchUC :FT.BaseUC
{
    #region Datafields
    #region public and private variables declaration
    
    /// <summary>
    /// Column id that BindDataGrid hides. FilterDataTable declares a local of the same name that
    /// hides this constant inside that method, and its row filter writes the column name as a
    /// literal.
    /// </summary>
    public const string strMktSegId = "MktSegId";
   
    /// <summary>
    /// strRemove and strAction are compared against column ids, not names, and both make a column
    /// center aligned.
    /// </summary>
    public const string strRemove = "Remove";
    public const string strAction = "Action";
    /// <summary>
    /// Separator for the width string passed to MarketWatchColumnsWidth; BindDataGrid splits on it
    /// before looking up each column's width.
    /// </summary>
    char[] chPipeDelimiter = { '|' };

    #region DataFieds Names
    
        /// <summary>
        /// These values are compared with strNamesArr, not strIdArr, and a match hides the column
        /// with zero width. The == comparison is ordinal and case-sensitive, so each value must
        /// equal the incoming column name exactly, whatever the constant itself is called.
        /// </summary>
        public const string strHidLTP = "hidLTP";
        public const string strHidBuyPrice = "hidBuyPrice";
        public const string strHidSellPrice = "hidSellPrice";
        public const string strHidBuyQty = "hidBuyQty";
        public const string strHidSellQty = "hidSellQty";
        public const string strHidOpen = "hidOpen";
        public const string strHidHigh = "hidHigh";
        public const string strHidLow = "hidLow";
        public const string strHidClose = "hidClose";
        public const string strHidVolume = "hidVolume";
        public const string strHidNetChange = "hidNetChange";
        public const string strHidInst = "hidInst";
        public const string strHidSeries = "hidSeries";
        public const string strHidExpiryDate = "hidExpiryDate";
        public const string strHidStrikePrice = "hidStrikePrice";
        public const string strHidOptionType ="hidOptionType";
        public const string strHidScripDesc = "hidScripDesc";
        public const string strHidExch = "hidExchange";
        public const string strHidSymbol = "hidSymbol";
        public const string strHidActualFaceValue = "hidActualFaceValue";
        public const string strHidCouponRate = "hidCouponRate";
        public const string strHidFrequency = "hidFrequency";
        public const string strHidRedumption = "hidRedemption";
        public const string strHidSettlementDate = "hidSettelmentDate";
        public const string strHidMonthsInYear = "hidMonthsInYear";
        public const string strHidDaysYear = "hidDaysInYear";
        public const string strHidLastIntPaymentDate = "hidLastIntPaymentDate";
        public const string strHidNextIntPaymentDate = "hidNextIntPaymentDate";
        public const string strHidPeriod = "hidPeriod";
        public const string strHidNoCoupon = "hidNoCoupon";
    #endregion

    /// <summary>
    /// strChartFlag, strSORFlag and strAlertFlag are copied unchanged onto every ColumnAttributes
    /// entry in BindDataGrid. They stay empty unless SetOCXFlag, SetSORFlag or SetAlertFlag is
    /// called first.
    /// </summary>
    public string strChartFlag = string.Empty;

    public string strSORFlag = string.Empty;

    public string strAlertFlag = string.Empty;

    /// <summary>
    /// Holds "-1" until InitialiseMarketWatch replaces it with the caller's profile id.
    /// </summary>
    public string strDefaultProfId = "-1";

    public string strDefaultProfileName = string.Empty;
    private string strWindowMode = string.Empty;
    #region Declaring window limits for each type
    //Maximum BestFive windows allowed from web.config
    public int iMaxBestFive = ConfigManager.BESTFIVE_MAX_WINDOWS;

    //Maximum SecInfo windows allowed from web.config
    public int iMaxSecInfo = ConfigManager.SCRIP_MAX_WINDOWS;

    //Maximum MktMov windows allowed from web.config
    public int iMaxMktMov = ConfigManager.MARKETMOVE_MAX_WINDOWS;

    //Maximum Charts windows allowed from web.config
    public int iMaxCharts = ConfigManager.CHART_MAX_WINDOWS;

    //Maximum Alerts windows allowed from web.config
    public int iSetAlerts = ConfigManager.ALERTS_MAX_WINDOWS;

    public string strActionFlag = string.Empty;
    #endregion
    /// <summary>
    /// Pipe-separated width list set by MarketWatchColumnsWidth and split on each bind. An empty
    /// string splits into one empty element, not an empty array.
    /// </summary>
    private string strColumnsWidth = String.Empty;
    /// <summary>
    /// strNamesArr and strIdArr are parallel. BindDataGrid loops over strIdArr.Length and indexes
    /// strNamesArr with the same i, so both must be assigned before binding and strNamesArr must be
    /// at least as long. A null or shorter array throws inside the loop, which ends in the
    /// ErrorFlag path.
    /// </summary>
    public string[] strNamesArr;
    public string[] strIdArr;
    string strInitialSort = String.Empty;
    public string strTemplateName = String.Empty;
    public string strAddendumFlag = String.Empty;
    /// <summary>
    /// The report grid this control drives. Page_Load, the MWGridPadding and MWGridCellSpacing
    /// setters and BindDataGrid all write to it directly, so it must be non-null before any of them
    /// runs.
    /// </summary>
    protected FTReportGridUC ftgMW;
    /// <summary>
    /// Hides the inherited Profile with an explicit cast of Context.Profile; the cast throws
    /// InvalidCastException if the profile is of another type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }

    /// <summary>
    /// Same pattern as Profile: a typed view of Context.ApplicationInstance whose explicit cast
    /// throws if the instance is of another type.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Supplies ExchangesAllowed for FilterDataTable and NewsVendorId for the News column. It is
    /// assigned only by SetUserObject, so that call must come before BindDataGrid. Otherwise those
    /// reads throw NullReferenceException, which is caught and logged.
    /// </summary>
    FT.TradingBL.User objUser;

    /// <summary>
    /// bMobileDevice and bTabletDevice default to false and are written only through the write-only
    /// IsMobileDevice and IsTabletDevice properties. BindDataGrid reads them to choose CSS, hidden
    /// columns and the filter mode.
    /// </summary>
    protected bool bMobileDevice;

    protected bool bTabletDevice;
    public bool IsMobileDevice
    {
        set
        {
            bMobileDevice = value;
        }
    }
    public bool IsTabletDevice
    {
        set
        {
            bTabletDevice = value;
        }
    }

    /// <summary>
    /// Forwards straight to ftgMW instead of storing the value, so it takes effect only once ftgMW
    /// exists; MWGridCellSpacing below works the same way.
    /// </summary>
    public int MWGridPadding
    {
        set
        {
            ftgMW.CellPadding = value;
        }
    }

    public int MWGridCellSpacing
    {
        set
        {
            ftgMW.CellSpacing = value;
        }
    }
    

    
    #endregion
    #endregion

    #region Public_Methods
    /// <summary>
    /// This method initialises the user control
    /// </summary>
    /// <param name="lsProfileId">Profile Id</param>
    /// <param name="lsProfileName">Profile Name</param>
    /// <param name="dtMktWatchData">DataTable containing Market Watch data</param>
    public void InitialiseMarketWatch(String lsProfileId, string lsProfileName, DataTable dtMktWatchData, bool frmMobile)
    {
        // BindDataGrid catches its own failures and sets ErrorFlag and ErrorMsg; this catch only logs.
        try
        {
            // Profile id and name are stored before binding, so they keep the new values even when
            // BindDataGrid fails.
            strDefaultProfId = lsProfileId;
            strDefaultProfileName = lsProfileName;
            BindDataGrid(dtMktWatchData, frmMobile);
        }
        catch (Exception error)
        {
            ErrorLog.WriteLog("MarketwatchUC.aspx", "InitialiseMarketWatch", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, error);
        }
    }
    #endregion

    /// <summary>
    /// Turns off the grid's CSV, email, print and custom paging options on every load and reads the
    /// addendum display flag. A failure here is only logged, and the page carries on.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try {
            this.ftgMW.CSVReport = false;
            this.ftgMW.EmailReport = false;
            this.ftgMW.PrintReport = false;
            this.ftgMW.CustomPaging = false;
            this.strAddendumFlag = ConfigManager.ADDENDUM_NOTICE_DISPLAY_FLAG;
        } catch (Exception error) {
            ErrorLog.WriteLog("MarketwatchUC.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, error);
        }
    }

    /// <summary>
    /// This method is used to bind the grid data in the Market watch user control
    /// </summary>
    /// <param name="dtMktWatch">DataTable of Market Watch Data</param>
    public void BindDataGrid(DataTable dtMktWatch, bool frmMobile)
    {
        try
        {
            #region Clear the Grid
            #region Manage column width
            ftgMW.EmptyDataText = MsgManager.GetMsgCodeValue("MW1");
            // Split once per bind. GetColumnWidth then searches this array for each column id and
            // falls back to 30 when no usable width comes back.
            string[] strWidthArr = strColumnsWidth.Split(chPipeDelimiter);
            List<ColumnAttributes> lstfgMWColumns = new List<ColumnAttributes>();
            // Running total of column widths. Columns hidden below have their width set to 0
            // before it is added, so only visible columns count. Example: visible widths 30, 80
            // and 60 plus two hidden columns give 170.
            int iColWidth = 0;
            for (int i = 0; i < strIdArr.Length; i++)
            {
                #region Dynamic columns based on cookie vales(aggregators)
                ColumnAttributes objColumnAttributes = new ColumnAttributes();
                objColumnAttributes.strColName = strNamesArr[i];

                // Swaps the raw name for its culture-specific display name. The later hid*, News
                // and Alert checks still read strNamesArr[i], not this translated value.
                objColumnAttributes.strColName = ResourceManager.GetCultureSpecificNames(objColumnAttributes.strColName);
                objColumnAttributes.strColId = strIdArr[i];
                objColumnAttributes.iColWidth = GetColumnWidth(strWidthArr, strIdArr[i]);
                // Non-tablet columns get the menu-style classes. The tablet branch starts from a
                // centered class and overrides it with left alignment for TradeSymbol and right
                // alignment for LTP, YWPClosePrice, HighPrice and LowPrice.
                if (!bTabletDevice)
                {
                    objColumnAttributes.strCssClass = "mwMnu mwMnuTxt nodrag nodrop";
                    objColumnAttributes.strSymbolCss = "mwSymTxt txtbd";
                    objColumnAttributes.strRowCss = "mwCntTxt mwRwCsr";
                    objColumnAttributes.strLeftPad = "pL2";
                    objColumnAttributes.strRightPad = "pR2";
                }
                else
                {
                    objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taC";
                    if (strIdArr[i] == ((int)MarketMovementEnum.TradeSymbol).ToString())
                    {
                        objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taL";//Left Align this column
                    }
                    if(strIdArr[i] == ((int)MarketMovementEnum.LTP).ToString())
                    {
                        objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taR";//Right Align this column
                    }
                    if (strIdArr[i] == ((int)MarketMovementEnum.YWPClosePrice).ToString())
                    {
                        objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taR";//Right Align this column
                    }
                    if(strIdArr[i] == ((int)MarketMovementEnum.HighPrice).ToString())
                    {
                        objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taR";//Right Align this column
                    }
                    if (strIdArr[i] == ((int)MarketMovementEnum.LowPrice).ToString())
                    {
                        objColumnAttributes.strCssClass = "bc5 tc3 bd h25 taR";//Right Align this column
                    }
                    objColumnAttributes.strRowCss = "bc6";
                    objColumnAttributes.strRightPad = "fs12 taR";
                    objColumnAttributes.strItemCss = "fs12 tc3";
                }

                // The alignment chain after these flags takes the first matching case: the listed
                // ids go left, Remove, Action and Alert go center, LTP goes right, and all others
                // go left. On mobile or tablet, YWPClosePrice, HighPrice and LowPrice are later
                // switched to right.
                objColumnAttributes.ChartsAllowed = strChartFlag;
                objColumnAttributes.SORAllowed = strSORFlag;
                objColumnAttributes.AlertAllowed = strAlertFlag;

                //Description and Symbol columns should be left aligned
                if (strIdArr[i] == ((int)MarketMovementEnum.TradeSymbol).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Security_Id).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Token).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.LTQ).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.ISIN).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Underlying).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Change).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.PercentChange).ToString()
                    )
                    objColumnAttributes.HorizontalAlign = HorizontalAlign.Left;
                    //Remove, Action and Alert columns should be center aligned
                else if (strIdArr[i] == strRemove || strIdArr[i] == strAction || strIdArr[i] == ((int)MarketMovementEnum.Alert).ToString())
                    objColumnAttributes.HorizontalAlign = HorizontalAlign.Center;
                //Price field is right aligned
                else if (strIdArr[i] == ((int)MarketMovementEnum.LTP).ToString())
                    objColumnAttributes.HorizontalAlign = HorizontalAlign.Right;
                //Rest of the fields will default to Left align
                else
                    objColumnAttributes.HorizontalAlign = HorizontalAlign.Left;

                // Desktop columns take their back and fore colors from configuration. On tablets
                // the item class is set instead, replacing the "fs12 tc3" assigned earlier, so
                // tablet items end with "tc10".
                if (!bTabletDevice)
                {
                    objColumnAttributes.strItemBackColor = ConfigManager.MW_COL_BACK_COLOR;
                    objColumnAttributes.strItemForeColor = ConfigManager.MW_COL_FORE_COLOR;
                }
                else
                {
                    objColumnAttributes.strItemCss = "tc10";
                }
                #region Pending to be moved to front end
                // Some columns are hidden by id and others by name; a match sets isVisible false
                // and width 0, so the column adds nothing to the grid width. Every check from here
                // on only hides, so a column hidden here cannot be made visible again by the News,
                // Alert or device checks.
                if (strIdArr[i] == ((int)MarketMovementEnum.OptionType).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.StrikePrice).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.ExpiryDate).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.InstrumentName).ToString()
                    || strIdArr[i] == strMktSegId
                    || strNamesArr[i] == strHidLTP
                    || strNamesArr[i] == strHidBuyPrice
                    || strNamesArr[i] == strHidSellPrice
                    || strNamesArr[i] == strHidInst
                    || strNamesArr[i] == strHidSeries
                    || strNamesArr[i] == strHidExpiryDate
                    || strNamesArr[i] == strHidStrikePrice
                    || strNamesArr[i] == strHidOptionType
                    || strNamesArr[i] == strHidScripDesc
                    || strNamesArr[i] == strHidExch
                    || strNamesArr[i] == strHidBuyQty
                    || strNamesArr[i] == strHidSellQty
                    || strNamesArr[i] == strHidOpen
                    || strNamesArr[i] == strHidHigh
                    || strNamesArr[i] == strHidLow
                    || strNamesArr[i] == strHidClose
                    || strNamesArr[i] == strHidVolume
                    || strNamesArr[i] == strHidNetChange
                    || strNamesArr[i] == strHidInst
                    || strNamesArr[i] == strHidSymbol
                    || strNamesArr[i] == "ISIN"  // Added for ISIN 
                    || strNamesArr[i] == "OldToken" // Added for OldToken 
                    || strNamesArr[i] == "GlobalIndexFlag"
                    || strNamesArr[i] == "SPOSFlag"
                    || strNamesArr[i] == strHidActualFaceValue
                    || strNamesArr[i] == strHidCouponRate
                    || strNamesArr[i] == strHidFrequency
                    || strNamesArr[i] == strHidRedumption
                    || strNamesArr[i] == strHidSettlementDate
                    || strNamesArr[i] == strHidMonthsInYear
                    || strNamesArr[i] == strHidDaysYear
                    || strNamesArr[i] == strHidLastIntPaymentDate
                    || strNamesArr[i] == strHidNextIntPaymentDate
                    || strNamesArr[i] == strHidPeriod
                    || strNamesArr[i] == strHidNoCoupon
                    || strNamesArr[i] == "AssetToken"
                    )
                {
                    objColumnAttributes.isVisible = false;
                    objColumnAttributes.iColWidth = 0;
                }
                #endregion
                // News is hidden when configuration turns it off, or when the user's NewsVendorId
                // equals string.Empty. The vendor check runs only when news is not "OFF", and it
                // dereferences objUser.
                if (strNamesArr[i] == "News")
                {
                    if (ConfigManager.CONST_NEWS_ALLOWED == "OFF")
                    {
                        objColumnAttributes.isVisible = false;
                        objColumnAttributes.iColWidth = 0;
                    }
                    else if(objUser.NewsVendorId == string.Empty)
                    {
                        objColumnAttributes.isVisible = false;
                        objColumnAttributes.iColWidth = 0;
                    }
                }
                if (strNamesArr[i] == "Alert")
                {
                    // Unlike the News check, this reads the logged-in user from SessionManager
                    // rather than objUser. A LoginMode of 1 hides the column even when alerts are
                    // allowed in configuration.
                    if ((ConfigManager.CONST_ALERT_ALLOWED == "OFF") || SessionManager.GetLoggedinUser.LoginMode == 1)//viewer cannot place alert
                    {
                        objColumnAttributes.isVisible = false;
                        objColumnAttributes.iColWidth = 0;
                    }
                }
                // Mobile and tablet layouts drop further columns, matched mostly by id and by name
                // for the two flag columns. They also right-align the close, high and low price
                // columns, overriding the Left chosen by the alignment chain above.
                if (bMobileDevice || bTabletDevice)
                {
                    if (strIdArr[i] == ((int)MarketMovementEnum.TrendIndicator).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.InitialOpenInterest).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Token).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.LTQ).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Underlying).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.ISIN).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Security_Id).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.Change).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.LTPIndicator).ToString()
                    || strIdArr[i] == ((int)MarketMovementEnum.PercentChange).ToString()
                    || strIdArr[i] == "ISIN"// Added for ISIN 
                        || strIdArr[i] == "OldToken" // Added for OldToken 
                        || strIdArr[i] == ((int)MarketMovementEnum.Alert).ToString()
                        || strNamesArr[i] == "GlobalIndexFlag"
                        || strNamesArr[i] == "SPOSFlag"
                    )
                    {
                        objColumnAttributes.isVisible = false;
                        objColumnAttributes.iColWidth = 0;
                    }

                    if (strIdArr[i] == ((int)MarketMovementEnum.YWPClosePrice).ToString())
                    {
                        objColumnAttributes.HorizontalAlign = HorizontalAlign.Right;
                    }

                    if (strIdArr[i] == ((int)MarketMovementEnum.HighPrice).ToString())
                    {
                        objColumnAttributes.HorizontalAlign = HorizontalAlign.Right;
                    }

                    if (strIdArr[i] == ((int)MarketMovementEnum.LowPrice).ToString())
                    {
                        objColumnAttributes.HorizontalAlign = HorizontalAlign.Right;
                    }


                }

                // Added only after all hide checks, so the total reflects each column's final
                // width. Hidden entries still go into the list, carrying isVisible false.
                iColWidth += objColumnAttributes.iColWidth;
                lstfgMWColumns.Add(objColumnAttributes);
                #endregion
            }
            // A mobile caller gets the summed width as a percentage, a tablet always gets 100
            // percent, and everything else gets pixels, because assigning an int to Unit yields a
            // pixel unit. Example: a total of 170 gives 170% when frmMobile is true and 170px on
            // desktop.
            if (frmMobile)
            {
                ftgMW.Width = Unit.Percentage(iColWidth);
            }
            else if (bTabletDevice)
            {
                ftgMW.Width = Unit.Percentage(100);
            }
            else
            {
                ftgMW.Width = iColWidth;
            }
            #endregion
            #region Pending
            //called to filter the data table
            if (bMobileDevice)
            {
                // The mobile branch of FilterDataTable is chosen by frmMobile for mobile devices
                // and by bTabletDevice otherwise, so a tablet also gets the LBS exchange switches.
                FilterDataTable(dtMktWatch, frmMobile); 
            }
            else
            {
                FilterDataTable(dtMktWatch, bTabletDevice);
            }
            #endregion

            #region Pending
            // The row styling and BindReportGrid use this request-based detection, while the column
            // layout above uses the bTabletDevice field.
            bool bTabletRequest = Utility.IsTabletDevice();

            if (bMobileDevice)
            {
                // Mobile row classes win over tablet styling. A tablet request gets the tablet
                // classes and a zero border only when bMobileDevice is false, and desktop rows
                // keep the grid's own classes.
                ftgMW.GridRowCss = "grdRows mwCntTxt mwRwCsr";
                ftgMW.GridAltRowCss = "grdAltRows mwCntTxt mwRwCsr";
            }
            else if (bTabletRequest)
            {
                ftgMW.CssClass = "w100";
                ftgMW.GridRowCss = "bc6 h25";
                ftgMW.GridAltRowCss = "bc7 h25";
                ftgMW.GridHeaderCss = "w30";//Its header width should be different so that below row have drawer button

                ftgMW.BorderWidth = 0;
            }
            #endregion
            #endregion
            // Binds the filtered table with the full column list, hidden entries included, and
            // passes on the mobile flag and the request-based tablet flag.
            ftgMW.BindReportGrid(dtMktWatch, lstfgMWColumns, bMobileDevice, bTabletRequest);
        }
        catch (Exception error)
        {
            ErrorLog.WriteLog("MarketWatchUC.aspx", "BindDataGrid", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, error);
            // The exception is not rethrown, so the host learns of a failed bind only through
            // ErrorFlag and the MW6 message.
            ErrorFlag = true;
             ErrorMsg = MsgManager.GetMsgCodeValue("MW6");
        }
    }

    /// <summary>
    /// Limits dtMktWatch to the market segments the user's exchange permissions allow. It builds a
    /// comma-separated list of segment ids and uses it as the default view's row filter. In the
    /// mobile branch, the LBS_NSE_ON and LBS_BSE_ON switches can force four flags OFF without
    /// reading the dictionary. Any exception is logged, and the method returns without setting a
    /// filter.
    /// </summary>
    private void FilterDataTable(DataTable dtMktWatch, bool frmMobile)
    {
        try
        {
            // Every read below uses the dictionary indexer, so ExchangesAllowed must hold a key
            // for each exchange flag read. A missing key throws KeyNotFoundException and ends the
            // method in the catch.
            Dictionary<string, string> dictExchange = objUser.ExchangesAllowed;
            // Local list that hides the class constant of the same name. It starts empty so the
            // first enabled segment is added without a leading comma.
            string strMktSegId = string.Empty;
            string strNSE_CM;
            string strNSE_FO;
            string strBSE_CA;
            string strBSE_CURRENCY;
            if(frmMobile)
            {
                #region NSE and BFO Mobile
                // An "OFF" switch forces both related flags OFF, so those segments drop out of the
                // filter whatever the user's permissions say. Any other switch value defers to the
                // dictionary.
                if (ConfigManager.LBS_NSE_ON == "OFF")
                {
                    strNSE_CM = "OFF";
                    strNSE_FO = "OFF";
                }
                else
                {
                    strNSE_CM = dictExchange[((int)ExchangeFlag.NSE).ToString()];
                    strNSE_FO = dictExchange[((int)ExchangeFlag.NSE_FO).ToString()];
                }
                #endregion
                #region BSE and MCX flag mobile
                if (ConfigManager.LBS_BSE_ON == "OFF")
                {
                    strBSE_CA = "OFF";
                    strBSE_CURRENCY = "OFF";
                }
                else
                {
                    strBSE_CA = dictExchange[((int)ExchangeFlag.BSE).ToString()];
                    strBSE_CURRENCY = dictExchange[((int)ExchangeFlag.BSE_CURRENCY).ToString()];
                }
                #endregion
            }
            else
            {
                // The non-mobile path always reads all four flags from the dictionary, ignoring
                // the LBS switches.
                strNSE_CM = dictExchange[((int)ExchangeFlag.NSE).ToString()];
                strNSE_FO = dictExchange[((int)ExchangeFlag.NSE_FO).ToString()];
                strBSE_CA = dictExchange[((int)ExchangeFlag.BSE).ToString()];
                strBSE_CURRENCY = dictExchange[((int)ExchangeFlag.BSE_CURRENCY).ToString()];
            }
            // The flags from here on are read the same way on every path; only the four above
            // depend on the mobile switches.
            string strIPO = dictExchange[((int)ExchangeFlag.IPO).ToString()];
            string strMCX_FO = dictExchange[((int)ExchangeFlag.MCX_FO).ToString()];
            string strMCX_CM = dictExchange[((int)ExchangeFlag.MCX_CM).ToString()];
            string strNSE_CURRENCY = dictExchange[((int)ExchangeFlag.NSE_CURRENCY).ToString()];
            string strBSE_SX_CURRENCY = dictExchange[((int)ExchangeFlag.BSE_SX_CURRENCY).ToString()];
            string strMCX_SX_CURRENCY = dictExchange[((int)ExchangeFlag.MCX_SX_CURRENCY).ToString()];
            string strBSE_SX = dictExchange[((int)ExchangeFlag.BSE_SX).ToString()];
            string strNSE_COM = dictExchange[((int)ExchangeFlag.NSE_COM).ToString()];
            string strACE = dictExchange[((int)ExchangeFlag.ACE).ToString()];
            string strICEX_CURRENCY = dictExchange[((int)ExchangeFlag.ICEX_CURRENCY).ToString()];
            string strNSE_GIFT = dictExchange[((int)ExchangeFlag.NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE).ToString()];
            string strMSC = dictExchange[((int)ExchangeFlag.MSC).ToString()];
            string strNCDX = dictExchange[((int)ExchangeFlag.NCDX).ToString()];
            string strBSE_COM = dictExchange[((int)ExchangeFlag.BSE_COM).ToString()];
            #region Return data
            // Each flag counts as enabled only when it equals "ON" exactly. Each enabled flag
            // appends its segment id, with a comma first unless the list is still empty, and some
            // flags append two ids. Example: if only strNSE_FO and strIPO are ON, the list holds
            // the NSE_FO id, then the IPO id, then the IPONOMINAL id, as three comma-separated
            // integers.
            if (strNSE_CM == "ON")
            {
                strMktSegId = ((int)Exchange.NSE).ToString();
            }
            if (strNSE_FO == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.NSE_FO).ToString();
            }
            if (strBSE_CA == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.BSE).ToString();
            }
            if (strBSE_CURRENCY == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.BSE_CURRENCY).ToString();
            }
            if (strIPO == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.IPO).ToString();
                // This second id is added with an unconditional comma; the list cannot be empty at
                // this point because an id was appended on the line before. The same holds for
                // each paired id below.
                strMktSegId = strMktSegId + "," + ((int)Exchange.IPONOMINAL).ToString();
                
            }
            if (strMCX_FO == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.MCX_FO).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.MCX_SX_FO).ToString();
            }
            if (strMCX_CM == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.MCX_CM).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.MCX_SX_CM).ToString();
            }
            if (strNSE_CURRENCY == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.NSE_CURRENCY).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.NSE_CURRENCY_CM).ToString();
            }
            if (strMCX_SX_CURRENCY == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.MCX_SX_CURRENCY).ToString();
            }
            if (strBSE_SX == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.BSE_SX).ToString();
            }
            if (strNSE_COM == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.NSE_COM).ToString();
            }
            if (strACE == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.ACE).ToString();
            }
            if (strBSE_SX_CURRENCY == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.BSE_SX_CURRENCY).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.BSE_SX_CM).ToString();
            }
            if (strICEX_CURRENCY == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.ICEX_CURRENCY).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.ICEX_CM).ToString();
            }
            if (strNSE_GIFT == "ON")
            {
                if (strMktSegId.Trim() != String.Empty)
                    strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.NATIONALSTOCKEXCHANGEOFINDIAGIFTEXCHANGE_CM).ToString();
            }
			
			if (strMSC == "ON")
            {
                if (strMktSegId.Trim() != String.Empty) strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.MSC).ToString();
                strMktSegId = strMktSegId + "," + ((int)Exchange.MSC_CM).ToString();
            }
			
			if (strNCDX == "ON")
            {
                if (strMktSegId.Trim() != String.Empty) strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.NCDX).ToString();
            }

            if (strBSE_COM == "ON")
            {
                if (strMktSegId.Trim() != String.Empty) strMktSegId = strMktSegId + ",";
                strMktSegId = strMktSegId + ((int)Exchange.BSE_COM).ToString();
            }

            // With no enabled segment, every row is cleared from the table itself. Otherwise only
            // the default view is filtered, and the rows stay in the table.
            if (strMktSegId == String.Empty)
            {
                dtMktWatch.Clear();
            }
            else
            {
                // The ids go into the expression unquoted, so this relies on dtMktWatch having a
                // MktSegId column with values that compare against integer ids. Example: three
                // enabled ids a, b and c give "MktSegId in (a,b,c)".
                dtMktWatch.DefaultView.RowFilter = "MktSegId in (" + strMktSegId + ")";
            }

            #endregion
        }
        catch (Exception error)
        {
            ErrorLog.WriteLog("MarketWatchUC", "FilterDataTable", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, error);
        }
    }

    /// <summary>
    /// Returns the configured width for a column id. It returns 30 when the lookup gives an empty
    /// or whitespace string, and also when anything throws, for example Trim on a null result or
    /// Convert.ToInt32 on non-numeric text. Example: "120" gives 120, " " gives 30, and "abc" gives
    /// 30.
    /// </summary>
    private int GetColumnWidth(string[] strWidthArr, string strID)
    {
        try
        {
            string strWidth = CommonMethods.FindValue(strWidthArr, strID);
            if (strWidth.Trim().Length == 0)
            {
                strWidth="30";
            }
            return Convert.ToInt32(strWidth);
        }
        catch (Exception)
        {
            return 30;
        }
    }

    public void SetUserObject(FT.TradingBL.User objCurrUser)
    {
        // Stores the user that FilterDataTable and the News check read. Call this before
        // InitialiseMarketWatch or BindDataGrid.
        objUser = objCurrUser;
    }

    public void SetOCXFlag(string strOcxFlag)
    {
        // Stored as strChartFlag, which BindDataGrid copies into ChartsAllowed on every column
        // during the next bind.
        strChartFlag = strOcxFlag;
    }

    public void SetSORFlag(string striSORFlag)
    {
        strSORFlag = striSORFlag;
    }

    public void SetAlertFlag(string striAlertFlag)
    {
        strAlertFlag = striAlertFlag;
    }

    public void SetWindowMode(string strWndMode)
    {
        strWindowMode = strWndMode;
    }

    /// <summary>
    /// Expects the pipe-separated string that BindDataGrid splits; it takes effect on the next
    /// bind.
    /// </summary>
    public void MarketWatchColumnsWidth(string strColsWidth)
    {
        strColumnsWidth = strColsWidth;
    }

    public void SetMaximumPopup(int iBestFive, int iSecInfo, int iMktMov, int iCharts)
    {
        // Overrides four of the configured window limits; iSetAlerts keeps its value from
        // ConfigManager.
        iMaxBestFive = iBestFive;
        iMaxSecInfo = iSecInfo;
        iMaxMktMov = iMktMov;
        iMaxCharts = iCharts;
    }
    
    public void SetInitialSortCol(string strColId)
    {
        strInitialSort = strColId;
    }
}
