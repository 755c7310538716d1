/*
 * Tests that drive PanelBarBuilder through its Groups, Items, Reset, validating setters and
 * licence notice, checking each result in the rendered HTML or the saved XML. Each test starts
 * from RenderTests.TwoGroups, which has groups "Products" and "Support", and chains edits before
 * calling RenderControl. Assert.Throws<Exception> matches only the exact Exception type, so a
 * setter that threw a subclass would fail these tests.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Xml;
using Norsarex.PanelBar.Mvc;
using Xunit;

namespace Norsarex.PanelBar.Mvc.Tests
{
    public class BuilderTests
    {
        [Fact]
        public void GroupsAndItemsBuildersEditTheLiveCollections()
        {
            // Edits run in order on the live lists. Add(0) makes the groups First, Products,
            // Support, so Get(2) is Support. Temporary is appended at index 3 and Remove(3) drops
            // it. Removing "Goods" takes out the renamed Products, which leaves First and Support
            // at indices 0 and 1.
            PanelBarBuilder builder = RenderTests.TwoGroups().Groups(groups =>
            {
                groups.Add(0).Caption("First").ID("first").ButtonImage("first.png").OnClick("track()")
                    .CaptionCssClass("lead").HtmlAboveItems("<em>above</em>").HtmlBelowItems("<em>below</em>")
                    .Expanded(true).UserData("group data");
                // The group is found here by its ID "first". Inside, Add(0) puts "Gone" ahead of
                // "Home". "Gone" is renamed and removed again by caption, so index 0 and ID "home"
                // both reach the same remaining item.
                groups.Get("first").Items(items =>
                {
                    items.Add().Caption("Home").URL("/home").ID("home").Target("_top").IconImage("home.png")
                        .IconALT("house").OnClick("log()").CaptionCssClass("plain").UserData("item data");
                    items.Add(0).Caption("Gone");
                    items.Get("Gone").Caption("Renamed");
                    items.Remove("Renamed");
                    items.Get("home").Caption("Start");
                    items.Get(0).URL("/start");
                });
                groups.Get(2).Items(items => items.Clear());
                groups.Get("Products").Caption("Goods");
                groups.Add().Caption("Temporary");
                groups.Remove(3);
                groups.Remove("Goods");
            });
            string html = builder.ExpandMode(ExpandModeConstants.MultiGroupContentHeight).RenderControl().ToString();
            // The group's OnClick script is put before the built-in ispbVI call with no separator,
            // while the item's "log()" below gets a trailing semicolon.
            Assert.Contains("id=\"navRH0\" onclick=\"track()ispbVI(navFF,0);\"><div class=\"navCollapse\"><img alt=\"\" src=\"first.png\" /></div></td>", html);
            Assert.Contains("id=\"navBF0\"><div><em>above</em></div><div class=\"navItemSpacing\"></div><div class=\"navItem\"><div class=\"navCollapse\"><a class=\"navCollapse\" href=\"/start\" onclick=\"log();\" target=\"_top\"><img class=\"navItemIcon\" src=\"home.png\" alt=\"house\"/></a></div><a class=\"navItemText\" href=\"/start\" onclick=\"log();\" target=\"_top\"><span class=\"plain\">Start</span></a></div><div class=\"navItemSpacing\"></div><div><em>below</em></div></div>", html);
            Assert.Contains("id=\"navRH1\" onclick=\"ispbVI(navFF,1);\">Support</td></tr></table></div></div><div class=\"navGroup\" id=\"navMC1\"><div class=\"navItems\" id=\"navBF1\"></div></div>", html);
            Assert.Contains("&quot;ispbES&quot;:[&quot;First&quot;,&quot;Support&quot;,", html);
            // First is the only group given Expanded(true), and it sits at index 0.
            Assert.Contains("&quot;ispbZT&quot;:[0]", html);
            Assert.DoesNotContain("Goods", html);
            Assert.DoesNotContain("Temporary", html);
            Assert.DoesNotContain("Renamed", html);

            // The HTML does not show user data or the group caption class, so the XML output is
            // checked for them.
            StringWriter xml = new StringWriter();
            builder.SaveXml(new XmlTextWriter(xml));
            Assert.Contains("UserDataString=\"group data\"", xml.ToString());
            Assert.Contains("UserDataString=\"item data\"", xml.ToString());
            Assert.Contains("CaptionCssClass=\"lead\"", xml.ToString());
        }

        [Fact]
        public void GroupsAndItemsBuildersRefuseUnknownPlaces()
        {
            PanelBarBuilder builder = RenderTests.TwoGroups();
            // With two groups, index 2 and the missing caption are out of range. Add(3) is past
            // the count, and group 0 has only items 0 and 1.
            Assert.Throws<Exception>(() => builder.Groups(groups => groups.Get(2)));
            Assert.Throws<Exception>(() => builder.Groups(groups => groups.Get("Missing")));
            Assert.Throws<Exception>(() => builder.Groups(groups => groups.Add(3)));
            Assert.Throws<Exception>(() => builder.Groups(groups => groups.Get(0).Items(items => items.Remove(2))));
        }

        [Fact]
        public void ResetMidChainBringsTheDefaultsBack()
        {
            // Reset also drops the groups, the width and the prefix, since the result must equal a
            // fresh builder with no edits. The fresh builder needs UserAgent(null) to match:
            // without that call TwoGroups reports ModernDHTML, but after Reset the output says
            // BasicHTML.
            string reset = RenderTests.TwoGroups().BorderSize(1).ButtonColor("#ff0000").Reset().RenderControl().ToString();
            string fresh = ((HtmlHelper)null).Norsarex_PanelBar().UserAgent(null).RenderControl().ToString();
            Assert.Equal(fresh, reset);
            Assert.Contains("var cspbDetectedBrowser=\"BasicHTML\"", reset);
        }

        [Fact]
        public void SettersRefuseBadValues()
        {
            PanelBarBuilder builder = RenderTests.TwoGroups();
            // Every refused call must leave the builder usable with its earlier settings. The
            // checks below confirm that the prefix is still "nav" after the bad GeneratedPrefix
            // calls.
            Assert.Throws<Exception>(() => builder.BorderSize(3));
            Assert.Throws<Exception>(() => builder.ButtonBorderSize(-1));
            Assert.Throws<Exception>(() => builder.GeneratedPrefix(""));
            Assert.Throws<Exception>(() => builder.GeneratedPrefix("my nav"));
            Assert.Throws<Exception>(() => builder.Name(""));
            Assert.Throws<Exception>(() => builder.Name("Panel\tBar"));
            // The casts give enum values that none of the named constants cover.
            Assert.Throws<Exception>(() => builder.ExpandMode((ExpandModeConstants)3));
            Assert.Throws<Exception>(() => builder.Effect((EffectConstants)2));
            Assert.Throws<Exception>(() => builder.IconPosition((IconPositionConstants)4));
            Assert.Throws<Exception>(() => builder.ScrollMode((ScrollModeConstants)(-1)));
            builder.IconPosition(IconPositionConstants.Right).ScrollMode(ScrollModeConstants.BrowserScrollBar);
            string html = builder.RenderControl().ToString();
            Assert.Contains("border-width:1px", html);
            Assert.Contains("var navDetectedBrowser", html);
            // Right places the icon margin on the left. The Left position in RenderTests yields
            // margin-right instead.
            Assert.Contains("margin-left:5px;vertical-align:middle;", html);
        }

        [Fact]
        public void UnlicensedBarGetsOneNoticeGroup()
        {
            PanelBarBuilder builder = RenderTests.TwoGroups();
            // The first render is thrown away so that the assert can show the notice group is not
            // added again on a second render. Setting UserData does not clear the notice.
            builder.RenderControl();
            string html = builder.UserData("any key").RenderControl().ToString();
            Assert.Equal(1, Occurrences(html, ">Fyqjsfe!Fwbmvbujpo</td>"));
            Assert.Contains("<!-- NOT LICENSED FOR PRODUCTION USE -->", html);
            Assert.Contains("(Op!Mjdfotf)", builder.RenderAbout().ToString());
        }

        /// <summary>
        /// Counts non-overlapping copies by how much text removing them takes out. For example, in
        /// "abab" with "ab" the length drops from 4 to 0, and 4 / 2 gives 2.
        /// </summary>
        internal static int Occurrences(string text, string part)
        {
            return (text.Length - text.Replace(part, "").Length) / part.Length;
        }
    }
}
