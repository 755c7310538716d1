/*
 * Renders the two-group sample bar with no user agent and with a Gecko one, and checks the markup,
 * the prefixed ids and the document.write wrapping. It also checks the About text, the piece each
 * Generate method returns, the onload and onresize calls, browser detection for each user agent,
 * and the placeholder for an empty bar. TwoGroups and Gecko also serve as fixtures for the rule
 * and state tests.
 */
using System;
using Norsarex.PanelBar.Core;
using Xunit;

namespace Norsarex.PanelBar.Core.Tests
{
	public class RenderTests
	{
		/// <summary>
		/// Used wherever a test needs the ModernDHTML output.
		/// </summary>
		internal const string Gecko = "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0";

		/// <summary>
		/// Names carry the group index, then the item index: group 1, item 0 gets caption "Item10",
		/// URL "/page10" and ID "id10".
		/// </summary>
		internal static PanelBar TwoGroups()
		{
			PanelBar panelBar = new PanelBar();
			for (int groupIndex = 0; groupIndex < 2; groupIndex++)
			{
				Group group = panelBar.Groups.Add();
				group.Caption = "Group" + groupIndex;
				for (int itemIndex = 0; itemIndex < 2; itemIndex++)
				{
					Item item = group.Items.Add();
					item.Caption = "Item" + groupIndex + itemIndex;
					item.URL = "/page" + groupIndex + itemIndex;
					item.ID = "id" + groupIndex + itemIndex;
				}
			}
			return panelBar;
		}

		[Fact]
		public void RenderControlWritesStyleGroupsItemsAndPrefixedIds()
		{
			PanelBar panelBar = TwoGroups();
			panelBar.GeneratedPrefix = "pb1";
			// No UserAgent is set, so the output is the BasicHTML form built from tables and font
			// tags.
			string basic = panelBar.RenderControl().ToString();
			Assert.StartsWith("\r\n<style type=\"text/css\">", basic);
			Assert.Contains("<b>Group1</b>", basic);
			Assert.Contains("<a href=\"/page01\"><font color=\"#ffffff\" face=\"sans-serif\" size=\"2\">Item01</font></a>", basic);
			Assert.Contains("var pb1DetectedBrowser=\"BasicHTML\"", basic);

			// Setting UserAgent switches the same bar to ModernDHTML, where class names, ids and
			// script names all start with the prefix "pb1".
			panelBar.UserAgent = Gecko;
			string modern = panelBar.RenderControl().ToString();
			Assert.Contains(".pb1PanelBar{", modern);
			Assert.Contains("id=\"pb1MY\"", modern);
			// Each group heading's id is the prefix, "RH" and the group index, and its click
			// handler receives the same index.
			Assert.Contains("id=\"pb1RH1\" onclick=\"ispbVI(pb1FF,1);\">Group1</td>", modern);
			Assert.Contains("href=\"/page11\">Item11</a>", modern);
			Assert.Contains("var pb1DetectedBrowser=\"ModernDHTML\"", modern);
		}

		[Fact]
		public void IncludeAndInstanceScriptWrapTheBarInDocumentWrite()
		{
			PanelBar panelBar = TwoGroups();
			panelBar.UserAgent = Gecko;
			panelBar.IncludeScript = true;
			string include = panelBar.RenderControl().ToString();
			// With IncludeScript the whole output is one document.write string, so inner quotes
			// come out as \". The shared functions, such as ispbRT, are included.
			Assert.StartsWith("document.write(\"<style type=\\\"text/css\\\">", include);
			Assert.Contains("<div class=\\\"cspbReset cspbPanelBar\\\" id=\\\"cspbMY\\\">", include);
			Assert.Contains("function ispbRT(", include);

			panelBar.IncludeScript = false;
			// InstanceScript keeps the document.write wrapping but leaves the shared functions
			// out.
			panelBar.InstanceScript = true;
			string instance = panelBar.RenderControl().ToString();
			Assert.StartsWith("document.write(\"<style type=\\\"text/css\\\">", instance);
			Assert.Contains("<div class=\\\"cspbReset cspbPanelBar\\\" id=\\\"cspbMY\\\">", instance);
			Assert.DoesNotContain("function ispbRT(", instance);
		}

		[Fact]
		public void RenderAboutBreaksLinesAndShowsLicenceStatus()
		{
			// The About lines are joined with <br /> and contain no CRLF.
			string about = new PanelBar().RenderAbout().ToString();
			Assert.StartsWith("Norsarex PanelBar for ASP.NET Core MVC<br />Version 7.0 - Build 130 (Op!Mjdfotf)<br />Designed for ASP.NET Core MVC 7.0", about);
			Assert.DoesNotContain("\r\n", about);
		}

		[Fact]
		public void GenerateMethodsReturnTheirPiece()
		{
			PanelBar panelBar = TwoGroups();
			// The Replace strips the comment banner, so the check starts at the table that opens
			// the BasicHTML structure.
			Assert.StartsWith("\r\n<table bgcolor=\"#808080\"", panelBar.GeneratePanelBar(GenerateConstants.BasicHTML).Replace("<!-- Norsarex PanelBar for ASP.NET Core MVC - Build 130 - HTML Structure -->\r\n<!-- NOT LICENSED FOR PRODUCTION USE -->\r\n", ""));
			string css = panelBar.GenerateStyleSheet();
			Assert.Contains(".cspbPanelBar{", css);
			// GenerateStyleSheet returns only the rules, without the style element. For BasicHTML,
			// GenerateJavaScript returns just a line break.
			Assert.DoesNotContain("<style", css);
			Assert.Contains("function ispbRT(", panelBar.GenerateJavaScript(GenerateConstants.ModernDHTML));
			Assert.Equal("\r\n", panelBar.GenerateJavaScript(GenerateConstants.BasicHTML));
			Assert.Contains("function ispbRT(", panelBar.GenerateIncludeScript(GenerateConstants.ModernDHTML));
			string instance = panelBar.GenerateInstanceScript(GenerateConstants.ModernDHTML);
			Assert.StartsWith("document.write(", instance);
			Assert.DoesNotContain("function ispbRT(", instance);
			// Values outside the enum, such as 2 and -1, throw.
			Assert.Throws<Exception>(() => panelBar.GeneratePanelBar((GenerateConstants) 2));
			Assert.Throws<Exception>(() => panelBar.GenerateJavaScript((GenerateConstants) (-1)));
		}

		[Fact]
		public void OnLoadAndOnResizeEventsCallThePrefixedFunctions()
		{
			PanelBar panelBar = TwoGroups();
			panelBar.GeneratedPrefix = "side";
			// "Group1" matches a group caption and gives index 1. An unknown caption falls back to
			// group 0.
			panelBar.GroupSelected = "Group1";
			Assert.Equal("sideShowSection(1)", panelBar.GenerateOnLoadEvent());
			panelBar.GroupSelected = "missing";
			Assert.Equal("sideShowSection(0)", panelBar.GenerateOnLoadEvent());
			panelBar.ExpandMode = ExpandModeConstants.MultiGroupContentHeight;
			panelBar.Groups[0].Expanded = true;
			panelBar.Groups[1].Expanded = true;
			// In MultiGroupContentHeight mode every expanded group's index is passed.
			Assert.Equal("sideShowSection(0,1)", panelBar.GenerateOnLoadEvent());
			Assert.Equal("sideRefresh()", panelBar.GenerateOnResizeEvent());
		}

		/// <summary>
		/// The 6.0 compatible token and a truncated token give BasicHTML. Tokens 7.0 to 10.0 and
		/// the other engines give ModernDHTML.
		/// </summary>
		[Theory]
		[InlineData("Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0)", GenerateConstants.ModernDHTML)]
		[InlineData("Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)", GenerateConstants.ModernDHTML)]
		[InlineData("Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1)", GenerateConstants.ModernDHTML)]
		[InlineData("Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.2)", GenerateConstants.ModernDHTML)]
		[InlineData("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)", GenerateConstants.BasicHTML)]
		[InlineData("Mozilla/4.0 (compatible; MSIE 1", GenerateConstants.BasicHTML)]
		[InlineData(Gecko, GenerateConstants.ModernDHTML)]
		[InlineData("Opera/9.80 (Windows NT 6.1) Presto/2.12.388 Version/12.16", GenerateConstants.ModernDHTML)]
		public void DetectedBrowserFollowsTheUserAgent(string userAgent, GenerateConstants expected)
		{
			PanelBar panelBar = new PanelBar();
			// Before any UserAgent is set, DetectedBrowser is -1 and asking for BasicHTML gives a
			// table.
			Assert.Equal((GenerateConstants) (-1), panelBar.DetectedBrowser);
			Assert.Contains("<table", panelBar.GeneratePanelBar(GenerateConstants.BasicHTML));
			panelBar.UserAgent = userAgent;
			Assert.Equal(expected, panelBar.DetectedBrowser);
			// Once the browser is detected as ModernDHTML, asking for BasicHTML still returns the
			// modern markup with the cspbMY id.
			Assert.Equal(expected == GenerateConstants.ModernDHTML, panelBar.GeneratePanelBar(GenerateConstants.BasicHTML).Contains("cspbMY"));
		}

		[Fact]
		public void EmptyBarRendersPlaceholderInBackgroundColour()
		{
			// Rendering a bar with no groups adds one group with a null caption and copies
			// BackgroundColor into the three button colours.
			PanelBar panelBar = new PanelBar();
			panelBar.BackgroundColor = "#123456";
			panelBar.RenderControl();
			Assert.Equal("#123456", panelBar.ButtonColor);
			Assert.Equal("#123456", panelBar.ButtonOuterShadowColor);
			Assert.Equal("#123456", panelBar.ButtonInnerHighlightColor);
			Assert.Single(panelBar.Groups);
			Assert.Null(panelBar.Groups[0].Caption);
		}
	}
}
