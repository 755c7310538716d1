/*
 * Adds an HtmlHelper extension that returns a new PanelBarBuilder on each call.
 */
using System.Web;
using System.Web.Mvc;

namespace Norsarex.PanelBar.Mvc
{
    public static class MvcExtensions
    {

        public static PanelBarBuilder Norsarex_PanelBar(this HtmlHelper helper)
        {
            return new PanelBarBuilder();
        }
    }

}
