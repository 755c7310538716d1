/*
 * Round-trips a configured bar through the binary state format and the XML format, by file, by
 * stream and by XML reader and writer. The check is that a reloaded empty builder renders exactly
 * the same HTML as the original. Persister is tested as a converter between the two formats
 * without any builder. The unlicensed notice group must appear once after a reload, and the XML
 * must not contain it.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Xml;
using Norsarex.PanelBar.Mvc;
using Xunit;

namespace Norsarex.PanelBar.Mvc.Tests
{
    public class PersistenceTests
    {
        /// <summary>
        /// These settings are chosen to go beyond TwoGroups: fonts, including a negative
        /// PaddingRight, an expanded group with OnClick, and an item with Target and IconImage. A
        /// field that failed to persist would then change the rendered output.
        /// </summary>
        private static PanelBarBuilder Configured()
        {
            return RenderTests.TwoGroups()
                .Height(280)
                .BorderSize(1)
                .ExpandMode(ExpandModeConstants.SingleGroupContentHeight)
                .IconPosition(IconPositionConstants.Below)
                .LoadingText("Wait")
                .ButtonFont(font => font.Color("#010203").PaddingRight(-2))
                .ButtonHoverFont(font => font.Size("15px"))
                .ItemHoverFont(font => font.TextDecoration("overline"))
                .Groups(groups => groups.Get(1).Expanded(true).OnClick("go()").Items(items => items.Get(0).Target("_blank").IconImage("c.png")));
        }

        /// <summary>
        /// Builds a bar with a null HtmlHelper and no settings, so that a loaded builder gets
        /// everything from the saved data.
        /// </summary>
        private static PanelBarBuilder Empty()
        {
            return ((HtmlHelper)null).Norsarex_PanelBar();
        }

        [Fact]
        public void SaveStateThenLoadStateRendersTheSameBar()
        {
            PanelBarBuilder original = Configured();
            string expected = original.RenderControl().ToString();
            string file = Path.GetTempFileName();
            original.SaveState(file);
            string fromFile = Empty().LoadState(file).RenderControl().ToString();
            File.Delete(file);
            Assert.Equal(expected, fromFile);
            // The notice caption must not be doubled, even though the loaded state holds the
            // groups of a bar that already rendered it.
            Assert.Equal(1, BuilderTests.Occurrences(fromFile, ">Fyqjsfe!Fwbmvbujpo</td>"));

            MemoryStream stream = new MemoryStream();
            original.SaveState(stream);
            // SaveState leaves the stream at its end, so the position must go back to 0 or
            // LoadState would read nothing.
            stream.Position = 0;
            Assert.Equal(expected, Empty().LoadState(stream).RenderControl().ToString());
            // Five arbitrary bytes that are not saved state must make LoadState throw exactly
            // Exception.
            Assert.Throws<Exception>(() => Empty().LoadState(new MemoryStream(new byte[] { 9, 9, 9, 9, 1 })));
        }

        [Fact]
        public void SaveXmlThenLoadXmlRendersTheSameBar()
        {
            PanelBarBuilder original = Configured();
            string expected = original.RenderControl().ToString();
            string file = Path.GetTempFileName();
            original.SaveXml(file);
            Assert.Equal(expected, Empty().LoadXml(file).RenderControl().ToString());

            StringWriter text = new StringWriter();
            original.SaveXml(new XmlTextWriter(text));
            Assert.DoesNotContain("Fyqjsfe", text.ToString());
            Assert.Equal(expected, Empty().LoadXml(new XmlTextReader(new StringReader(text.ToString()))).RenderControl().ToString());

            StringWriter again = new StringWriter();
            // A minimal XML document with only two root attributes must load, and both values must
            // be written again by SaveXml.
            Empty().LoadXml(new XmlTextReader(new StringReader("<PanelBar DocType=\"None\" ServerEvents=\"Disabled\" />"))).SaveXml(new XmlTextWriter(again));
            Assert.Contains("DocType=\"None\"", again.ToString());
            Assert.Contains("ServerEvents=\"Disabled\"", again.ToString());

            File.WriteAllText(file, "<PanelBar><Group Caption=\"Open\"></PanelBar>");
            // ThrowsAny accepts XmlException or any subclass for the unclosed Group element.
            Assert.ThrowsAny<XmlException>(() => Empty().LoadXml(file));
            // Opening with FileShare.None fails with an IOException if the failed LoadXml still
            // holds the file open. The Delete call that follows has the same need.
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            File.Delete(file);
        }

        [Fact]
        public void PersisterConvertsStateToXmlAndBack()
        {
            string expected = Configured().RenderControl().ToString();
            string state = Path.GetTempFileName();
            string xml = Path.GetTempFileName();
            string stateAgain = Path.GetTempFileName();
            Configured().SaveState(state);

            // Each Persister converts through its own instance: state to XML here, then that XML
            // back to state. Both outputs must still render the original bar.
            Persister toXml = new Persister();
            toXml.LoadState(state);
            toXml.SaveXml(xml);
            Assert.Equal(expected, Empty().LoadXml(xml).RenderControl().ToString());

            Persister toState = new Persister();
            toState.LoadXml(xml);
            toState.SaveState(stateAgain);
            Assert.Equal(expected, Empty().LoadState(stateAgain).RenderControl().ToString());
            File.Delete(state);
            File.Delete(xml);
            File.Delete(stateAgain);
        }
    }
}
