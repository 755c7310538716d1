/*
 * Round-trips a configured bar through the binary state format, by file and by stream, and through
 * XML, by file and by writer and reader. Each round trip compares the Gecko render before and
 * after. The tests also check that LoadState refuses bad input and that LoadXml skips unusable
 * attributes and appends groups. A final test checks that Reset writes the same XML as a fresh
 * bar.
 */
using System;
using System.IO;
using System.Xml;
using Norsarex.PanelBar.Core;
using Xunit;

namespace Norsarex.PanelBar.Core.Tests
{
	public class StateTests
	{
		/// <summary>
		/// Moves values off their defaults across the bar, its fonts, a group and that group's
		/// items. A field lost in a round trip then shows up in the render or in a direct check.
		/// </summary>
		private static PanelBar Configured()
		{
			PanelBar panelBar = RenderTests.TwoGroups();
			panelBar.Width = 200;
			panelBar.BorderSize = 1;
			panelBar.ExpandMode = ExpandModeConstants.MultiGroupContentHeight;
			panelBar.ScrollMode = ScrollModeConstants.BrowserScrollBar;
			panelBar.IconPosition = IconPositionConstants.Right;
			panelBar.GeneratedPrefix = "saved";
			panelBar.LoadingText = "Wait";
			panelBar.ButtonFont.Color = "#010203";
			panelBar.ButtonHoverFont.Size = "15px";
			panelBar.ItemFont.PaddingLeft = -4;
			panelBar.ItemHoverFont.TextDecoration = "overline";
			Group group = panelBar.Groups[1];
			group.Expanded = true;
			group.OnClick = "go()";
			group.HtmlAboveItems = "<hr>";
			group.Items[0].Target = "_blank";
			group.Items[0].IconImage = "icon.png";
			group.Items[0].CaptionCssClass = "strong";
			group.Items[1].UserData = "note";
			panelBar.UserAgent = RenderTests.Gecko;
			return panelBar;
		}

		private static string Rendered(PanelBar panelBar)
		{
			panelBar.UserAgent = RenderTests.Gecko;
			return panelBar.RenderControl().ToString();
		}

		[Fact]
		public void SaveStateThenLoadStateBringsTheBarBack()
		{
			PanelBar original = Configured();
			string expected = Rendered(original);
			// Rendering added the notice group to the original.
			Assert.Equal(3, original.Groups.Count);

			string file = Path.GetTempFileName();
			original.SaveState(file);
			PanelBar fromFile = new PanelBar();
			fromFile.LoadState(file);
			File.Delete(file);
			// The notice group is not saved, so only the two real groups come back. The loaded
			// render still equals the original's.
			Assert.Equal(2, fromFile.Groups.Count);
			Assert.Equal(expected, Rendered(fromFile));

			MemoryStream stream = new MemoryStream();
			original.SaveState(stream);
			// SaveState leaves the MemoryStream after the written bytes, so it is rewound before
			// loading.
			stream.Position = 0;
			PanelBar fromStream = new PanelBar();
			fromStream.LoadState(stream);
			Assert.Equal(expected, Rendered(fromStream));
			// UserData and a negative padding are checked directly, since the render may not show
			// them.
			Assert.Equal("note", fromStream.Groups[1].Items[1].UserData);
			Assert.Equal(-4, fromStream.ItemFont.PaddingLeft);
		}

		[Fact]
		public void LoadStateRefusesAWrongSignatureOrAShortStream()
		{
			// Six bytes cannot hold a valid state, and a saved state cut by one byte ends in the
			// middle of a field. Both make LoadState throw.
			Assert.Throws<Exception>(() => new PanelBar().LoadState(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6 })));
			MemoryStream stream = new MemoryStream();
			Configured().SaveState(stream);
			byte[] bytes = stream.ToArray();
			Array.Resize(ref bytes, bytes.Length - 1);
			Assert.Throws<Exception>(() => new PanelBar().LoadState(new MemoryStream(bytes)));
		}

		[Fact]
		public void SaveXmlThenLoadXmlBringsTheBarBack()
		{
			PanelBar original = Configured();
			string expected = Rendered(original);

			string file = Path.GetTempFileName();
			original.SaveXml(file);
			PanelBar fromFile = new PanelBar();
			fromFile.LoadXml(file);
			Assert.Equal(expected, Rendered(fromFile));

			StringWriter text = new StringWriter();
			original.SaveXml(new XmlTextWriter(text));
			PanelBar fromReader = new PanelBar();
			fromReader.LoadXml(new XmlTextReader(new StringReader(text.ToString())));
			Assert.Equal(expected, Rendered(fromReader));
			// The notice group's caption does not reach the XML.
			Assert.DoesNotContain("Op!Mjdfotf", text.ToString());

			PanelBar loaded = new PanelBar();
			// Non-default values read from XML, such as DocType None and ServerEvents Disabled,
			// are written back on save.
			loaded.LoadXml(new XmlTextReader(new StringReader("<PanelBar DocType=\"None\" ServerEvents=\"Disabled\" />")));
			StringWriter again = new StringWriter();
			loaded.SaveXml(new XmlTextWriter(again));
			Assert.Contains("DocType=\"None\"", again.ToString());
			Assert.Contains("ServerEvents=\"Disabled\"", again.ToString());

			File.WriteAllText(file, "<PanelBar><Group Caption=\"Open\"></PanelBar>");
			// An unclosed Group element makes LoadXml throw an XmlException. Opening the file with
			// FileShare.None afterwards confirms that the failed load released the file.
			Assert.ThrowsAny<XmlException>(() => new PanelBar().LoadXml(file));
			new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
			File.Delete(file);
		}

		[Fact]
		public void LoadXmlSkipsBadAttributesAndAppendsGroups()
		{
			// BorderSize 9, Width "wide", ExpandMode "Sideways" and Expanded "maybe" are unusable
			// and skipped, so those values stay at their defaults. Height and Effect are applied.
			string xml = "<PanelBar BorderSize=\"9\" Width=\"wide\" Height=\"250\" ExpandMode=\"Sideways\" Effect=\"None\"><Group Caption=\"Loaded\" Expanded=\"maybe\"><Item Caption=\"One\" URL=\"/one\" /></Group><Group Caption=\"Empty\" /></PanelBar>";
			PanelBar panelBar = RenderTests.TwoGroups();
			panelBar.LoadXml(new XmlTextReader(new StringReader(xml)));
			Assert.Equal(2, panelBar.BorderSize);
			Assert.Equal(125, panelBar.Width);
			Assert.Equal(250, panelBar.Height);
			Assert.Equal(ExpandModeConstants.SingleGroupCalculatedHeight, panelBar.ExpandMode);
			Assert.Equal(EffectConstants.None, panelBar.Effect);
			// LoadXml appends to the two existing groups, so the loaded groups sit at positions 2
			// and 3, and the self-closing Group has no items.
			Assert.Equal(4, panelBar.Groups.Count);
			Assert.Equal("Loaded", panelBar.Groups[2].Caption);
			Assert.Equal("/one", panelBar.Groups[2].Items[0].URL);
			Assert.Equal(0, panelBar.Groups[3].Items.Count);
		}

		[Fact]
		public void ResetBringsEveryDefaultBack()
		{
			PanelBar fresh = new PanelBar();
			StringWriter expected = new StringWriter();
			fresh.SaveXml(new XmlTextWriter(expected));

			PanelBar panelBar = Configured();
			panelBar.UserData = "data";
			panelBar.Reset();
			StringWriter actual = new StringWriter();
			panelBar.SaveXml(new XmlTextWriter(actual));
			// After Reset the bar writes the same XML as a fresh one, and also has no groups and
			// no UserData or UserAgent.
			Assert.Equal(expected.ToString(), actual.ToString());
			Assert.Equal(0, panelBar.Groups.Count);
			Assert.Null(panelBar.UserData);
			Assert.Null(panelBar.UserAgent);
		}
	}
}
