/*
 * Configures and renders one panel bar through a fluent builder that wraps a single PanelBar
 * created in its constructor. The scalar setters copy their argument onto the matching PanelBar
 * property and return the same builder, so a chain is just a series of assignments where the last
 * write wins. Groups, FindItem and the font methods hand a callback a short-lived child builder
 * over a live part of the same panel. Load, save and reset calls run at the point they appear in
 * the chain. RenderControl and RenderAbout return MvcHtmlString instead of the builder, so they
 * can only end a chain.
 */
using System;
using System.IO;
using System.Xml;
using System.Web.Mvc;
namespace Norsarex.PanelBar.Mvc
{
    /// <summary>
    /// Fluent entry point: every setter writes straight into one PanelBar and returns this, so
    /// calls chain and later calls overwrite earlier ones.
    /// </summary>
    public class PanelBarBuilder
    {
        /// <summary>
        /// The only state of the builder, created once and never reassigned, so every child
        /// builder, persistence call and render works on this one object; it is not exposed, so
        /// callers see the panel only through rendering or saving.
        /// </summary>
        private PanelBar panelbar;

        /// <summary>
        /// Each builder gets its own PanelBar, so settings made on one builder never leak into
        /// another.
        /// </summary>
        public PanelBarBuilder()
        {
            panelbar = new PanelBar();
            // Default user agent applied before any configuration; calling UserAgent later
            // replaces it.
            panelbar.UserAgent = "Browser like Gecko";
        }

        #region Configuration

        /// <summary>
        /// None of the int setters check their argument; zero, negative or very large values pass
        /// straight to PanelBar, where any range rule has to live.
        /// </summary>
        public virtual PanelBarBuilder Height(int value)
        {
            panelbar.Height = value;
            return this;
        }

        public virtual PanelBarBuilder Width(int value)
        {
            panelbar.Width = value;
            return this;
        }

        /// <summary>
        /// The object is stored by reference with no copy or inspection here, so later changes to
        /// it by the caller are visible to the panel.
        /// </summary>
        public virtual PanelBarBuilder UserData(object value)
        {
            panelbar.UserData = value;
            return this;
        }

        public virtual PanelBarBuilder Left(int value)
        {
            panelbar.Left = value;
            return this;
        }

        public virtual PanelBarBuilder Top(int value)
        {
            panelbar.Top = value;
            return this;
        }

        public virtual PanelBarBuilder ZIndex(int value)
        {
            panelbar.ZIndex = value;
            return this;
        }

        public virtual PanelBarBuilder SectionHeight(int value)
        {
            panelbar.SectionHeight = value;
            return this;
        }

        public virtual PanelBarBuilder ItemSpacing(int value)
        {
            panelbar.ItemSpacing = value;
            return this;
        }

        public virtual PanelBarBuilder IconWidth(int value)
        {
            panelbar.IconWidth = value;
            return this;
        }

        public virtual PanelBarBuilder IconHeight(int value)
        {
            panelbar.IconHeight = value;
            return this;
        }

        /// <summary>
        /// Free-form strings such as this one are not validated, unlike the enum-backed settings,
        /// which have typed and string overloads.
        /// </summary>
        public virtual PanelBarBuilder Position(string value)
        {
            panelbar.Position = value;
            return this;
        }

        public virtual PanelBarBuilder GroupSelected(string value)
        {
            panelbar.GroupSelected = value;
            return this;
        }

        /// <summary>
        /// Colour strings are handed over verbatim; the builder checks neither format nor null.
        /// </summary>
        public virtual PanelBarBuilder OuterHighlightColor(string value)
        {
            panelbar.OuterHighlightColor = value;
            return this;
        }

        public virtual PanelBarBuilder OuterShadowColor(string value)
        {
            panelbar.OuterShadowColor = value;
            return this;
        }

        public virtual PanelBarBuilder InnerHighlightColor(string value)
        {
            panelbar.InnerHighlightColor = value;
            return this;
        }

        public virtual PanelBarBuilder InnerShadowColor(string value)
        {
            panelbar.InnerShadowColor = value;
            return this;
        }

        public virtual PanelBarBuilder BackgroundColor(string value)
        {
            panelbar.BackgroundColor = value;
            return this;
        }

        public virtual PanelBarBuilder BackgroundImage(string value)
        {
            panelbar.BackgroundImage = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonBackgroundImage(string value)
        {
            panelbar.ButtonBackgroundImage = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonOuterHighlightColor(string value)
        {
            panelbar.ButtonOuterHighlightColor = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonOuterShadowColor(string value)
        {
            panelbar.ButtonOuterShadowColor = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonInnerHighlightColor(string value)
        {
            panelbar.ButtonInnerHighlightColor = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonInnerShadowColor(string value)
        {
            panelbar.ButtonInnerShadowColor = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonColor(string value)
        {
            panelbar.ButtonColor = value;
            return this;
        }

        public virtual PanelBarBuilder LoadingText(string value)
        {
            panelbar.LoadingText = value;
            return this;
        }

        /// <summary>
        /// Replaces the default assigned in the constructor; a null argument is assigned as null
        /// like any other value.
        /// </summary>
        public virtual PanelBarBuilder UserAgent(string value)
        {
            panelbar.UserAgent = value;
            return this;
        }

        public virtual PanelBarBuilder BorderSize(int value)
        {
            panelbar.BorderSize = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonBorderSize(int value)
        {
            panelbar.ButtonBorderSize = value;
            return this;
        }

        public virtual PanelBarBuilder AutoSizeToFrame(bool value)
        {
            panelbar.AutoSizeToFrame = value;
            return this;
        }

        public virtual PanelBarBuilder ButtonHeight(int value)
        {
            panelbar.ButtonHeight = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollUpEnabledImage(string value)
        {
            panelbar.ScrollUpEnabledImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollUpDisabledImage(string value)
        {
            panelbar.ScrollUpDisabledImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollUpActiveImage(string value)
        {
            panelbar.ScrollUpActiveImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollDownEnabledImage(string value)
        {
            panelbar.ScrollDownEnabledImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollDownDisabledImage(string value)
        {
            panelbar.ScrollDownDisabledImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollDownActiveImage(string value)
        {
            panelbar.ScrollDownActiveImage = value;
            return this;
        }

        public virtual PanelBarBuilder GeneratedPrefix(string value)
        {
            panelbar.GeneratedPrefix = value;
            return this;
        }

        /// <summary>
        /// A value cast from an int that matches no defined member is stored unchanged, since
        /// nothing here checks Enum.IsDefined.
        /// </summary>
        public virtual PanelBarBuilder ExpandMode(ExpandModeConstants value)
        {
            panelbar.ExpandMode = value;
            return this;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and throws ArgumentException on an unknown name and
        /// ArgumentNullException on null; a numeric string parses even when no member has that
        /// value.
        /// </summary>
        public virtual PanelBarBuilder ExpandMode(string value)
        {
            // Enum.Parse trims surrounding whitespace and also accepts a comma-separated list of
            // names, ORing their values, while an empty string throws ArgumentException. The
            // assignment runs only after Parse returns, so a failed parse leaves the previous
            // ExpandMode in place and the exception ends the chain.
            panelbar.ExpandMode = (ExpandModeConstants)Enum.Parse(typeof(ExpandModeConstants), value);
            return this;
        }

        public virtual PanelBarBuilder Effect(EffectConstants value)
        {
            panelbar.Effect = value;
            return this;
        }

        /// <summary>
        /// Same parsing rules as the string ExpandMode overload: exact member name or a number,
        /// otherwise an exception.
        /// </summary>
        public virtual PanelBarBuilder Effect(string value)
        {
            // As with ExpandMode, a parse failure throws before the assignment, so Effect keeps
            // whatever value it had.
            panelbar.Effect = (EffectConstants)Enum.Parse(typeof(EffectConstants), value);
            return this;
        }

        public virtual PanelBarBuilder IconPosition(IconPositionConstants value)
        {
            panelbar.IconPosition = value;
            return this;
        }

        /// <summary>
        /// Same parsing rules as the string ExpandMode overload: exact member name or a number,
        /// otherwise an exception.
        /// </summary>
        public virtual PanelBarBuilder IconPosition(string value)
        {
            // A failed parse leaves IconPosition unchanged and propagates the exception out of the
            // chain.
            panelbar.IconPosition = (IconPositionConstants)Enum.Parse(typeof(IconPositionConstants), value);
            return this;
        }

        public virtual PanelBarBuilder FollowYScroll(bool value)
        {
            panelbar.FollowYScroll = value;
            return this;
        }

        public virtual PanelBarBuilder GroupSpacing(int value)
        {
            panelbar.GroupSpacing = value;
            return this;
        }

        public virtual PanelBarBuilder GroupSpacingColor(string value)
        {
            panelbar.GroupSpacingColor = value;
            return this;
        }

        public virtual PanelBarBuilder SelectedButtonBackgroundImage(string value)
        {
            panelbar.SelectedButtonBackgroundImage = value;
            return this;
        }

        public virtual PanelBarBuilder ScrollMode(ScrollModeConstants value)
        {
            panelbar.ScrollMode = value;
            return this;
        }

        /// <summary>
        /// Same parsing rules as the string ExpandMode overload: exact member name or a number,
        /// otherwise an exception.
        /// </summary>
        public virtual PanelBarBuilder ScrollMode(string value)
        {
            // A failed parse leaves ScrollMode unchanged, and settings chained before this call
            // stay applied.
            panelbar.ScrollMode = (ScrollModeConstants)Enum.Parse(typeof(ScrollModeConstants), value);
            return this;
        }

        public virtual PanelBarBuilder InsertHandlers(bool value)
        {
            panelbar.InsertHandlers = value;
            return this;
        }

        public virtual PanelBarBuilder Name(string value)
        {
            panelbar.Name = value;
            return this;
        }

        #endregion

        #region Scripts and paths

        /// <summary>
        /// Only the flag is stored here; what it changes in the output is decided when PanelBar
        /// renders.
        /// </summary>
        public virtual PanelBarBuilder IncludeScript(bool value)
        {
            panelbar.IncludeScript = value;
            return this;
        }

        public virtual PanelBarBuilder InstanceScript(bool value)
        {
            panelbar.InstanceScript = value;
            return this;
        }

        /// <summary>
        /// Path and file settings are stored as given; the builder does not combine, normalise or
        /// check them against the file system.
        /// </summary>
        public virtual PanelBarBuilder LocalImagePath(string value)
        {
            panelbar.LocalImagePath = value;
            return this;
        }

        public virtual PanelBarBuilder ServerImagePath(string value)
        {
            panelbar.ServerImagePath = value;
            return this;
        }


        public virtual PanelBarBuilder LocalURLPath(string value)
        {
            panelbar.LocalURLPath = value;
            return this;
        }

        public virtual PanelBarBuilder LocalCompilePath(string value)
        {
            panelbar.LocalCompilePath = value;
            return this;
        }

        public virtual PanelBarBuilder ServerIncludePath(string value)
        {
            panelbar.ServerIncludePath = value;
            return this;
        }

        public virtual PanelBarBuilder LoaderFile(string value)
        {
            panelbar.LoaderFile = value;
            return this;
        }

        public virtual PanelBarBuilder SnippetsFile(string value)
        {
            panelbar.SnippetsFile = value;
            return this;
        }

        public virtual PanelBarBuilder BasicHTMLFile(string value)
        {
            panelbar.BasicHTMLFile = value;
            return this;
        }

        public virtual PanelBarBuilder ModernDHTMLFile(string value)
        {
            panelbar.ModernDHTMLFile = value;
            return this;
        }

        public virtual PanelBarBuilder CoreLibraryFile(string value)
        {
            panelbar.CoreLibraryFile = value;
            return this;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Persistence calls act on the panel immediately, so their place in the chain matters:
        /// settings made before LoadState may be replaced, and SaveState records only what was set
        /// before it.
        /// </summary>
        public virtual PanelBarBuilder LoadState(String file)
        {
            // There is no try/catch, so an exception from PanelBar.LoadState leaves the panel with
            // every earlier setting applied and stops the chain before any later one.
            panelbar.LoadState(file);
            return this;
        }

        /// <summary>
        /// The caller's stream is forwarded without being opened or closed in this method.
        /// </summary>
        public virtual PanelBarBuilder LoadState(Stream stream)
        {
            panelbar.LoadState(stream);
            return this;
        }

        /// <summary>
        /// Saving does not end the chain, so a panel can be saved and then configured further, and
        /// the later settings are not in what was written.
        /// </summary>
        public virtual PanelBarBuilder SaveState(String file)
        {
            panelbar.SaveState(file);
            return this;
        }

        public virtual PanelBarBuilder SaveState(Stream stream)
        {
            panelbar.SaveState(stream);
            return this;
        }

        /// <summary>
        /// Reset runs at this point in the chain; whether settings made before it survive depends
        /// on PanelBar.Reset.
        /// </summary>
        public virtual PanelBarBuilder Reset()
        {
            panelbar.Reset();
            return this;
        }

        /// <summary>
        /// Like LoadState, this runs immediately and may replace settings made earlier in the
        /// chain.
        /// </summary>
        public virtual PanelBarBuilder LoadXml(String file)
        {
            panelbar.LoadXml(file);
            return this;
        }

        /// <summary>
        /// The reader is forwarded as is; where it starts reading depends on its current position.
        /// </summary>
        public virtual PanelBarBuilder LoadXml(XmlTextReader reader)
        {
            panelbar.LoadXml(reader);
            return this;
        }

        /// <summary>
        /// Writes the panel as configured up to this call; settings chained afterwards are not in
        /// the file.
        /// </summary>
        public virtual PanelBarBuilder SaveXml(String file)
        {
            panelbar.SaveXml(file);
            return this;
        }

        /// <summary>
        /// Forwards the caller's writer; output written before or after this call is up to the
        /// caller.
        /// </summary>
        public virtual PanelBarBuilder SaveXml(XmlTextWriter writer)
        {
            panelbar.SaveXml(writer);
            return this;
        }

        #endregion


        /// <summary>
        /// The callback runs synchronously against the same PanelBar, so items it changes are
        /// already changed when this returns.
        /// </summary>
        public virtual PanelBarBuilder FindItem(Action<FindItemBuilder> find)
        {
            // A new FindItemBuilder is created for each call. Because it wraps the same panel,
            // items added earlier through Groups can be found here, provided Groups runs first in
            // the chain.
            find(new FindItemBuilder(panelbar));
            return this;
        }

        /// <summary>
        /// The builder wraps the live Groups collection; groups added or removed in the callback
        /// change the panel directly.
        /// </summary>
        public virtual PanelBarBuilder Groups(Action<GroupsBuilder> groups)
        {
            // Every call creates a fresh GroupsBuilder over the same collection, so a second
            // Groups call sees the groups added by the first one.
            groups(new GroupsBuilder(panelbar.Groups));
            return this;
        }

        /// <summary>
        /// Each font callback edits the panel's existing font object in place rather than a copy.
        /// </summary>
        public virtual PanelBarBuilder ButtonFont(Action<ButtonFontBuilder> font)
        {
            // The callback runs before this returns, so font settings made inside it are in effect
            // for any save or render that follows in the chain.
            font(new ButtonFontBuilder(panelbar.ButtonFont));
            return this;
        }

        /// <summary>
        /// Edits the hover font object exposed by PanelBar in the same immediate way as ButtonFont.
        /// </summary>
        public virtual PanelBarBuilder ButtonHoverFont(Action<ButtonHoverFontBuilder> font)
        {
            font(new ButtonHoverFontBuilder(panelbar.ButtonHoverFont));
            return this;
        }

        /// <summary>
        /// Item fonts follow the same pattern, with a new builder made for each call over the
        /// panel's existing font object.
        /// </summary>
        public virtual PanelBarBuilder ItemFont(Action<ItemFontBuilder> font)
        {
            font(new ItemFontBuilder(panelbar.ItemFont));
            return this;
        }

        public virtual PanelBarBuilder ItemHoverFont(Action<ItemHoverFontBuilder> font)
        {
            font(new ItemHoverFontBuilder(panelbar.ItemHoverFont));
            return this;
        }

        /// <summary>
        /// Returns the rendered result rather than the builder, so nothing can be chained after it.
        /// </summary>
        public virtual MvcHtmlString RenderAbout()
        {
            return panelbar.RenderAbout();
        }

        /// <summary>
        /// Renders the current state, so this should be the last call after all configuration and
        /// loading.
        /// </summary>
        public virtual MvcHtmlString RenderControl()
        {
            // MvcHtmlString is written to Razor output without further HTML encoding, so the
            // markup from PanelBar reaches the page as produced. Calling this twice renders the
            // panel's state at each call.
            return panelbar.RenderControl();
        }
    }
}
