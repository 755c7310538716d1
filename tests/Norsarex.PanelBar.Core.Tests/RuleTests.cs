/*
 * Tests the rules a bar enforces. An unlicensed bar gets exactly one extra notice group, however
 * often it is rendered. Setters throw on a bad size, prefix or name and keep the old value. Enum
 * setters take every declared member and refuse values past the end.
 */
using System;
using Norsarex.PanelBar.Core;
using Xunit;

namespace Norsarex.PanelBar.Core.Tests
{
	public class RuleTests
	{
		[Fact]
		public void UnlicensedBarGetsOneNoticeGroup()
		{
			// Two renders and a style sheet in between still leave just one notice group, placed
			// third after the two sample groups.
			PanelBar panelBar = RenderTests.TwoGroups();
			panelBar.RenderControl();
			panelBar.GenerateStyleSheet();
			string html = panelBar.RenderControl().ToString();
			Assert.Equal(3, panelBar.Groups.Count);
			Assert.Equal("Op!Mjdfotf", panelBar.Groups[2].Caption);
			Assert.Contains("<b>Group0</b>", html);
			Assert.Contains("NOT LICENSED FOR PRODUCTION USE", html);

			// Setting UserData to any string leaves the notice in About and in the output, and
			// adds no further group.
			panelBar.UserData = "any key";
			Assert.Contains("(Op!Mjdfotf)", panelBar.About);
			Assert.Contains("NOT LICENSED FOR PRODUCTION USE", panelBar.RenderControl().ToString());
			Assert.Equal(3, panelBar.Groups.Count);
		}

		[Fact]
		public void SettersRefuseValuesOutsideTheirRules()
		{
			PanelBar panelBar = new PanelBar();
			// BorderSize accepts 0 and ButtonBorderSize accepts 2. A BorderSize of 3 and a
			// ButtonBorderSize of -1 throw, and the failed set of 3 leaves 0 in place.
			panelBar.BorderSize = 0;
			panelBar.ButtonBorderSize = 2;
			Assert.Throws<Exception>(() => panelBar.BorderSize = 3);
			Assert.Throws<Exception>(() => panelBar.ButtonBorderSize = -1);
			Assert.Equal(0, panelBar.BorderSize);
			// An empty prefix or name, or one with a space or tab, throws, and the defaults "cspb"
			// and "PanelBar1" stay.
			Assert.Throws<Exception>(() => panelBar.GeneratedPrefix = "");
			Assert.Throws<Exception>(() => panelBar.GeneratedPrefix = "a b");
			Assert.Throws<Exception>(() => panelBar.Name = "");
			Assert.Throws<Exception>(() => panelBar.Name = "a\tb");
			Assert.Equal("cspb", panelBar.GeneratedPrefix);
			Assert.Equal("PanelBar1", panelBar.Name);
		}

		[Fact]
		public void EnumSettersAcceptEveryMemberAndRefuseOnePastTheLast()
		{
			PanelBar panelBar = new PanelBar();
			// Each loop sets every declared member, and none may throw.
			foreach (ExpandModeConstants value in Enum.GetValues(typeof(ExpandModeConstants)))
				panelBar.ExpandMode = value;
			foreach (EffectConstants value in Enum.GetValues(typeof(EffectConstants)))
				panelBar.Effect = value;
			foreach (IconPositionConstants value in Enum.GetValues(typeof(IconPositionConstants)))
				panelBar.IconPosition = value;
			foreach (ScrollModeConstants value in Enum.GetValues(typeof(ScrollModeConstants)))
				panelBar.ScrollMode = value;
			foreach (DocTypeConstants value in Enum.GetValues(typeof(DocTypeConstants)))
				panelBar.DocType = value;
			// One past the last member throws for each enum, and DocType also refuses -1. The
			// refused casts leave DocType at HTML5.
			Assert.Throws<Exception>(() => panelBar.ExpandMode = (ExpandModeConstants) 3);
			Assert.Throws<Exception>(() => panelBar.Effect = (EffectConstants) 2);
			Assert.Throws<Exception>(() => panelBar.IconPosition = (IconPositionConstants) 4);
			Assert.Throws<Exception>(() => panelBar.ScrollMode = (ScrollModeConstants) 3);
			Assert.Throws<Exception>(() => panelBar.DocType = (DocTypeConstants) 7);
			Assert.Throws<Exception>(() => panelBar.DocType = (DocTypeConstants) (-1));
			Assert.Equal(DocTypeConstants.HTML5, panelBar.DocType);
		}
	}
}
