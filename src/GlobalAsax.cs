namespace ASP
{
    /// <summary>
    /// The application class, under the name that ASP.NET gives the class of a Global.asax.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
