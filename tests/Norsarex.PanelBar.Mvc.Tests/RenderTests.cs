/*
 * Checks the HTML, CSS and script that PanelBarBuilder.RenderControl and RenderAbout produce.
 * TwoGroups is the shared fixture, also used by the other test classes: width 180, prefix "nav",
 * and two groups whose items carry IDs. The generated prefix appears in every class name, element
 * ID and script variable, so the expected strings below all start with "nav". Further tests cover
 * the two document.write wrapping modes, the font builders, FindItem, and enum settings given by
 * name.
 */
using System;
using System.Web.Mvc;
using Norsarex.PanelBar.Mvc;
using Xunit;

namespace Norsarex.PanelBar.Mvc.Tests
{
    public class RenderTests
    {
        /// <summary>
        /// The HtmlHelper is null, so rendering must not need a request. Items get IDs so that
        /// FindItem and Items.Get can reach them.
        /// </summary>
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
            // The output starts with a CRLF before the style block, and StartsWith depends on
            // that.
            Assert.StartsWith("\r\n<style type=\"text/css\">", html);
            Assert.Contains(".navPanelBar{", html);
            // The loading box width of 170px is 10 less than the Width(180) given in TwoGroups.
            Assert.Contains(".navLoading{background-color:#d4d0c8;border-color:#808080;border-style:solid;border-width:2px;color:#000000;font-family:arial,helvetica,sans-serif;font-size:13px;font-style:normal;font-weight:normal;padding:3px;text-align:center;text-decoration:none;width:170px;}", html);
            Assert.Contains("<!-- Norsarex PanelBar for ASP.NET MVC - Build 130 - HTML Structure -->", html);
            Assert.Contains("id=\"navRH1\" onclick=\"ispbVI(navFF,1);\">Support</td>", html);
            Assert.Contains("href=\"/prices\">Prices</a>", html);
            Assert.Contains("var navDetectedBrowser=\"ModernDHTML\"", html);
        }

        [Fact]
        public void IncludeAndInstanceScriptWrapTheBarInDocumentWrite()
        {
            string include = TwoGroups().IncludeScript(true).RenderControl().ToString();
            // Both modes escape the inner quotes for a JavaScript string. Only IncludeScript also
            // writes the shared script functions such as ispbRT.
            Assert.StartsWith("document.write(\"<style type=\\\"text/css\\\">", include);
            Assert.Contains("<div class=\\\"navReset navPanelBar\\\" id=\\\"navMY\\\">", include);
            Assert.Contains("function ispbRT(", include);

            string instance = TwoGroups().InstanceScript(true).RenderControl().ToString();
            Assert.StartsWith("document.write(\"<style type=\\\"text/css\\\">", instance);
            Assert.Contains("href=\\\"/prices\\\">Prices</a>", instance);
            Assert.DoesNotContain("function ispbRT(", instance);
        }

        [Fact]
        public void RenderAboutBreaksLinesAndShowsLicenceStatus()
        {
            string about = TwoGroups().RenderAbout().ToString();
            // Lines are joined with "<br />" and no CRLF is left, so the text fits on one HTML
            // line.
            Assert.StartsWith("Norsarex PanelBar for ASP.NET MVC<br />Version 7.0 - Build 130 (Op!Mjdfotf)<br />Designed for ASP.NET MVC 2", about);
            Assert.DoesNotContain("\r\n", about);
        }

        [Fact]
        public void FontBuildersReachTheStyleSheet()
        {
            string html = TwoGroups()
                .ButtonFont(font => font.Color("#000001").Weight("bold").PaddingLeft(3))
                .ButtonHoverFont(font => font.Color("#000002").TextDecoration("underline"))
                .ItemFont(font => font.Color("#000003").Alignment("left"))
                .ItemHoverFont(font => font.Color("#000004").Size("12px"))
                .RenderControl().ToString();
            // Settings not given keep their defaults in the sheet, so the expected text mixes set
            // values with default font and padding values.
            Assert.Contains(".navButton{background-image:none;color:#000001;font-family:arial,helvetica,sans-serif;font-size:13px;font-style:normal;font-weight:bold;padding-right:0px;padding-left:3px;", html);
            Assert.Contains(".navButton:hover{background-image:none;color:#000002;", html);
            Assert.Contains(";text-decoration:underline;width:100%;}.navSelectedButton{", html);
            // ItemFont is split: its alignment goes to the .navItem rule, while its color goes to
            // .navItemText.
            Assert.Contains(".navItem{font-family:arial,helvetica,sans-serif;font-size:11px;font-style:normal;font-weight:normal;padding-right:0px;padding-left:0px;text-align:left;}", html);
            Assert.Contains(".navItemText{color:#000003;", html);
            Assert.Contains(".navItemText:hover{color:#000004;font-family:arial,helvetica,sans-serif;font-size:12px;", html);
        }

        [Fact]
        public void FindItemChangesThatItemOnly()
        {
            // Find looks up the item by its ID "prices". The catalogue item in the same group must
            // stay unchanged.
            string html = TwoGroups().FindItem(find => find.Find("prices").Caption("Price list").URL("/price-list")).RenderControl().ToString();
            Assert.Contains("href=\"/price-list\">Price list</a>", html);
            Assert.Contains("href=\"/catalogue\">Catalogue</a>", html);
            Assert.Throws<Exception>(() => TwoGroups().FindItem(find => find.Find("missing")));
        }

        [Fact]
        public void EnumSettingsByNameReachTheOutput()
        {
            string html = TwoGroups()
                .ExpandMode("MultiGroupContentHeight")
                .Effect("None")
                .IconPosition("Left")
                .ScrollMode("BrowserScrollBar")
                .RenderControl().ToString();
            // The string overloads must produce the same output as the enum overloads. These
            // fragments are the expected result for the four names given.
            Assert.Contains("&quot;ispbZY&quot;:0,&quot;ispbZT&quot;:[],&quot;ispbYY&quot;:2,", html);
            Assert.Contains("&quot;ispbAB&quot;:2}", html);
            Assert.Contains(".navItemIcon{border:0px;height:32px;margin-right:5px;vertical-align:middle;width:32px;}", html);
            Assert.Contains("function navShowSection(){ispbAV(navFF,arguments);}", html);
            Assert.Throws<ArgumentException>(() => TwoGroups().ExpandMode("Sideways"));
            // Names must match exactly, including case, and a bad name gives an ArgumentException
            // rather than a plain Exception.
            Assert.Throws<ArgumentException>(() => TwoGroups().ScrollMode("browserscrollbar"));
        }
    }
}
