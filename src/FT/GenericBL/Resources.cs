namespace FT.GenericBL
{
    public static class MsgManager
    {
        static readonly System.Resources.ResourceManager rmMessages =
            new System.Resources.ResourceManager("MarketWatch.FT.GenericBL.Messages", typeof(MsgManager).Assembly);

        /// <summary>
        /// The text of a message code in the current UI culture, from Messages.resx.
        /// </summary>
        public static string GetMsgCodeValue(string strMsgCode)
        {
            return rmMessages.GetString(strMsgCode);
        }
    }

    public static class ResourceManager
    {
        static readonly System.Resources.ResourceManager rmColumnNames =
            new System.Resources.ResourceManager("MarketWatch.FT.GenericBL.ColumnNames", typeof(ResourceManager).Assembly);

        /// <summary>
        /// The header of a column name in the current UI culture, from ColumnNames.resx; the name itself when there is none.
        /// </summary>
        public static string GetCultureSpecificNames(string strName)
        {
            return rmColumnNames.GetString(strName) ?? strName;
        }
    }
}
