using Norsarex.PanelBar.Core;
using Xunit;

namespace Norsarex.PanelBar.Core.Tests
{
	public class RenderTests
	{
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
			panelBar.UserAgent = "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0";
			string html = panelBar.RenderControl().ToString();
			Assert.StartsWith("\r\n<style type=\"text/css\">", html);
			Assert.Contains(".pb1PanelBar{", html);
			Assert.Contains("id=\"pb1MY\"", html);
			Assert.Contains("id=\"pb1RH1\" onclick=\"ispbVI(pb1FF,1);\">Group1</td>", html);
			Assert.Contains("href=\"/page11\">Item11</a>", html);
			Assert.Contains("var pb1DetectedBrowser=\"ModernDHTML\"", html);
		}
	}
}
