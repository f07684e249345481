namespace FT
{
    /// <summary>
    /// Base of the FT user controls: a control that fails sets ErrorFlag and ErrorMsg for its page to show.
    /// </summary>
    public class BaseUC : System.Web.UI.UserControl
    {
        public bool ErrorFlag;
        public string ErrorMsg = string.Empty;
    }
}
