// STAND-IN for the trading server's sign-in and market watch answers, which a real server gives
// and none is to be had here. It answers from the XML data file of the TRADING_SERVER_DATA setting
// (a path relative to the application's folder): the user, and the user's market watch profile.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FT.TradingBL;

namespace Stubs
{
    public class MarketWatchProfile
    {
        public string strId;
        public string strName;
        public string[] strIdArr;
        public string[] strNamesArr;
        // "id~width" entries separated by '|'
        public string strColumnsWidth;
        // One column per field id of the rows, MktSegId among them
        public DataTable dtRows;
    }

    public static class TradingServer
    {
        static XElement LoadData()
        {
            return XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["TRADING_SERVER_DATA"]));
        }

        /// <summary>
        /// Signs the user of the data file in: login mode, news vendor and an ON/OFF flag for each exchange (OFF when absent).
        /// </summary>
        public static User Login()
        {
            XElement xUser = LoadData().Element("User");
            User objUser = new User();
            objUser.LoginMode = (int)xUser.Attribute("LoginMode");
            objUser.NewsVendorId = (string)xUser.Attribute("NewsVendorId") ?? string.Empty;
            foreach (ExchangeFlag eFlag in Enum.GetValues(typeof(ExchangeFlag)))
            {
                objUser.ExchangesAllowed[((int)eFlag).ToString()] = (string)xUser.Attribute(eFlag.ToString()) ?? "OFF";
            }
            return objUser;
        }

        /// <summary>
        /// The profile of the data file: its columns, their widths, and its rows, whose '|'-separated
        /// values follow the field ids of the Rows element.
        /// </summary>
        public static MarketWatchProfile GetMarketWatch()
        {
            XElement xProfile = LoadData().Element("Profile");
            XElement[] xColumns = xProfile.Elements("Column").ToArray();
            MarketWatchProfile objProfile = new MarketWatchProfile();
            objProfile.strId = (string)xProfile.Attribute("Id");
            objProfile.strName = (string)xProfile.Attribute("Name");
            objProfile.strIdArr = xColumns.Select(x => (string)x.Attribute("Id")).ToArray();
            objProfile.strNamesArr = xColumns.Select(x => (string)x.Attribute("Name")).ToArray();
            objProfile.strColumnsWidth = string.Join("|", xColumns.Where(x => x.Attribute("Width") != null)
                .Select(x => (string)x.Attribute("Id") + "~" + (string)x.Attribute("Width")));
            objProfile.dtRows = new DataTable();
            XElement xRows = xProfile.Element("Rows");
            foreach (string strField in ((string)xRows.Attribute("Fields")).Split('|'))
            {
                objProfile.dtRows.Columns.Add(strField);
            }
            foreach (XElement xRow in xRows.Elements("Row"))
            {
                objProfile.dtRows.Rows.Add(xRow.Value.Split('|'));
            }
            return objProfile;
        }
    }
}
