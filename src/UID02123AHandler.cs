using System.Web;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The start: ASP.NET hands each request for UID02123A.aspx (web.config) to this handler.
    /// </summary>
    public class UID02123AHandler : IHttpHandler
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            UID02123AUI objAction = new UID02123AUI();
            objAction.OnInit(objHttpContext);
            objAction.Process();
            objAction.Render(new HtmlTextWriter(objHttpContext.Response.Output));
        }
    }
}
