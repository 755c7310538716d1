using System.Web.Mvc;
using Norsarex.PanelBar.Mvc;
using Xunit;

namespace Norsarex.PanelBar.Mvc.Tests
{
    public class RenderTests
    {
        internal static PanelBarBuilder TwoGroups()
        {
            return ((HtmlHelper)null).Norsarex_PanelBar()
                .Width(180)
                .GeneratedPrefix("nav")
                .Groups(groups =>
                {
                    groups.Add().Caption("Products").Items(items =>
                    {
                        items.Add().Caption("Catalogue").URL("/catalogue").ID("catalogue");
                        items.Add().Caption("Prices").URL("/prices").ID("prices");
                    });
                    groups.Add().Caption("Support").Items(items =>
                    {
                        items.Add().Caption("Contact").URL("/contact").ID("contact");
                    });
                });
        }

        [Fact]
        public void RenderControlWritesStyleSheetAndModernMarkup()
        {
            string html = TwoGroups().RenderControl().ToString();
            Assert.StartsWith("\r\n<style type=\"text/css\">", html);
            Assert.Contains(".navPanelBar{", html);
            Assert.Contains("<!-- Norsarex PanelBar for ASP.NET MVC - Build 130 - HTML Structure -->", html);
            Assert.Contains("id=\"navRH1\" onclick=\"ispbVI(navFF,1);\">Support</td>", html);
            Assert.Contains("href=\"/prices\">Prices</a>", html);
            Assert.Contains("var navDetectedBrowser=\"ModernDHTML\"", html);
        }
    }
}
