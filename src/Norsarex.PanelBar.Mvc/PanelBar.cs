/*
 * Keeps one panel's settings, fonts, groups and items in memory and converts them to and from a
 * versioned binary stream and an XML document, and into generated HTML, CSS and script. Binary
 * loading runs LoadState, then ReadState, then Group.ReadState and Item.ReadState for each entry.
 * XML loading runs LoadXml, then ReadPanelBar, ReadGroups and ReadItems, with SetProperty applying
 * each attribute. Saving walks the same paths in reverse, and the binary field order is a contract
 * shared by ReadState and WriteState. Render and each Generate method first run
 * ApplyLicenseNotice, which may add or replace groups, before BuildFile writes output into a
 * Script.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.Mvc;

namespace Norsarex.PanelBar.Mvc
{
    /// <summary>
    /// Holds the whole sidebar state: layout, colours, fonts, groups and items, script-file names
    /// and licence state. It can round-trip through a versioned binary stream or an XML document,
    /// and renders itself as HTML, CSS and script.
    /// </summary>
    internal class PanelBar
    {
        /// <summary>
        /// Assigning through the UserData property runs Ox959 and CheckBranding again. Reset clears
        /// this field directly, so neither of them runs then, and hideBranding keeps whatever value
        /// it already had.
        /// </summary>
        object userData;
        /// <summary>
        /// Belongs to this control. Reset replaces it with a new instance rather than emptying it,
        /// ReadState clears it before loading, and the XML readers append to it. ApplyLicenseNotice
        /// and Render may add groups marked as system groups.
        /// </summary>
        Groups groups;
        /// <summary>
        /// The three fonts created at the top of Reset come first in the binary stream. In XML they
        /// are prefixed attributes of the PanelBar element. buttonHoverFont is stored separately:
        /// much later in the binary stream, but second among the four fonts in XML.
        /// </summary>
        ButtonFont buttonFont;
        ItemFont itemFont;
        ItemHoverFont itemHoverFont;
        int left;
        int top;
        int zIndex;
        /// <summary>
        /// Width and height are the only layout ints that Reset and ReadState assign through their
        /// virtual properties. Every other int here is written straight to its field in both
        /// places.
        /// </summary>
        int width;
        int sectionHeight;
        int itemSpacing;
        int iconWidth;
        int iconHeight;
        string position;
        /// <summary>
        /// Holds a lookup key as text, not a numeric index. AdjustedSelectedIndex resolves it
        /// through groups.IndexOf and falls back to 0 when nothing matches. Reset and WriteXml both
        /// use "0" as the default.
        /// </summary>
        string groupSelected;
        string outerHighlightColor;
        string outerShadowColor;
        string innerHighlightColor;
        string innerShadowColor;
        string backgroundColor;
        string backgroundImage;
        string buttonBackgroundImage;
        string buttonOuterHighlightColor;
        string buttonOuterShadowColor;
        string buttonInnerHighlightColor;
        string buttonInnerShadowColor;
        string buttonColor;
        /// <summary>
        /// Kept only in the binary stream. WriteXml writes no attribute for it and SetProperty has
        /// no case that sets it, so loading XML leaves the value the control already had.
        /// </summary>
        string clearPixelImage;
        string loadingText;
        /// <summary>
        /// Saved in neither format and cleared by Reset. DetectBrowser reads it on every render and
        /// on every Generate call that takes a browser type, so it must be assigned before those
        /// calls to have any effect.
        /// </summary>
        string userAgent;
        int borderSize;
        int buttonBorderSize;
        bool autoSizeToFrame;
        int height;
        int buttonHeight;
        string scrollUpEnabledImage;
        string scrollUpDisabledImage;
        string scrollUpActiveImage;
        string scrollDownEnabledImage;
        string scrollDownDisabledImage;
        string scrollDownActiveImage;
        /// <summary>
        /// Stored as a raw int in the binary stream and as the enum's ToString text in XML. "None"
        /// is the XML default, matching Reset.
        /// </summary>
        BehaviorConstants behaviorFlags;
        string generatedPrefix;
        ExpandModeConstants expandMode;
        EffectConstants effect;
        IconPositionConstants iconPosition;
        bool followYScroll;
        int groupSpacing;
        string groupSpacingColor;
        string selectedButtonBackgroundImage;
        ButtonHoverFont buttonHoverFont;
        ScrollModeConstants scrollMode;
        DocTypeConstants docType;
        /// <summary>
        /// Exists only in XML. Neither WriteState nor ReadState touches it, so a binary load keeps
        /// the value the control already had, which after Reset is true.
        /// </summary>
        bool insertHandlers;
        string name;
        bool includeScript;
        bool instanceScript;
        /// <summary>
        /// Saved in both formats. SetProperty assigns this field directly after Enum.Parse, so an
        /// XML value goes through no setter.
        /// </summary>
        ServerEventsConstants serverEvents;
        /// <summary>
        /// Defaults to an empty string rather than null, both in Reset and for streams below build
        /// 87, and XML also writes it against an empty-string default.
        /// </summary>
        string dataSourceID;
        string localImagePath;
        string serverImagePath;
        string localURLPath;
        string localCompilePath;
        string serverIncludePath;
        string loaderFile;
        string snippetsFile;
        string basicHTMLFile;
        string modernDHTMLFile;
        string coreLibraryFile;

        /// <summary>
        /// Not saved in either format. Ox959 sets it to true when one of its checks succeeds.
        /// ApplyLicenseNotice is the only place that sets it back to false, and it sets
        /// evaluationState to 60 at the same time.
        /// </summary>
        bool licensed;
        /// <summary>
        /// The code compares this against 0, -1, 30 and 60. The constructor starts it at 30, Ox959
        /// sets 0 on success or takes the result of Utility.Ox3FD, and ApplyLicenseNotice can force
        /// 60. Nothing in either save format stores it.
        /// </summary>
        int evaluationState;
        /// <summary>
        /// Only CheckBranding sets it to true and only the constructor sets it to false.
        /// IsLicensed72 reports its value.
        /// </summary>
        bool hideBranding;

        /// <summary>
        /// Reads the binary state in exactly the order WriteState writes it. Any reordering on one
        /// side corrupts every field after it. Returns false at the first failed read, and fields
        /// already read stay overwritten.
        /// </summary>
        bool
        ReadState(
                 Stream stream
             )
        {
            uint signature = 0;
            ushort majorVersion = 0;
            ushort minorVersion = 0;
            // Every gate below compares build alone. For a build 70 stream, for example, the
            // effect, icon-position and spacing fields gated at 71, the scroll mode at 82 and the
            // doc type at 83 are not read and take their defaults.
            ushort build = 0;

            bool ok = Utility.ReadHeader(stream, ref signature, ref majorVersion, ref minorVersion,
                                     ref build);
            if (!ok)
                return false;
            // Only these six signatures are accepted; any other value fails the whole load before
            // a field is touched.
            switch (signature)
            {
            case 315264076:
                break;
            case 315526220:
                break;
            case 316050508:
                break;
            case 316378188:
                break;
            case 317164620:
                break;
            // Any value that reaches the default label, other than this one, ends the load. This
            // value is the one WriteState writes, so a stream written by this class always passes
            // the check.
            default:
                if (signature != 315657292)
                    return false;
                break;
            }
            // The three font blocks follow the header in button, item, item-hover order, the same
            // order WriteState uses. Each font object reads its own block, and a font that fails
            // stops the whole load.
            ok = buttonFont.ReadState(stream);
            if (!ok)
                return false;
            ok = itemFont.ReadState(stream);
            if (!ok)
                return false;
            ok = itemHoverFont.ReadState(stream);
            if (!ok)
                return false;
            // The position and stacking ints go straight to their fields, with no range checks.
            ok = Utility.ReadInt(stream, ref left);
            if (!ok)
                return false;
            ok = Utility.ReadInt(stream, ref top);
            if (!ok)
                return false;
            ok = Utility.ReadInt(stream, ref zIndex);
            if (!ok)
                return false;
            // The value is read into a local so that Width is set only after a successful read. A
            // failed read returns before the property is touched.
            int widthValue = 0;
            ok = Utility.ReadInt(stream, ref widthValue);
            if (!ok)
                return false;
            // Goes through the virtual Width property, not the field, so a subclass override sees
            // loaded values too.
            Width = widthValue;
            // sectionHeight is read for every build. Only the extra int after it depends on the
            // build.
            ok = Utility.ReadInt(stream, ref sectionHeight);
            if (!ok)
                return false;
            // Streams with build below 49 carry an extra int here that no longer maps to a field.
            // It must still be consumed so that itemSpacing lines up.
            if (build < 49)
            {
                int unusedInt = 0;
                ok = Utility.ReadInt(stream, ref unusedInt);
                if (!ok)
                    return false;
            }
            // Once the extra pre-49 int has been consumed, itemSpacing sits at the same relative
            // position for every build.
            ok = Utility.ReadInt(stream, ref itemSpacing);
            if (!ok)
                return false;
            ok = Utility.ReadInt(stream, ref iconWidth);
            if (!ok)
                return false;
            ok = Utility.ReadInt(stream, ref iconHeight);
            if (!ok)
                return false;
            // Sixteen strings follow in fixed order: position, the selected-group key, four frame
            // colours, background colour and image, button background image, four button colours,
            // button colour, clear-pixel image and loading text. They go straight into fields, so
            // the NormalizeString call in each property setter does not run on loaded values.
            ok = Utility.ReadString(stream, ref position);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref groupSelected);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref outerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref outerShadowColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref innerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref innerShadowColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref backgroundColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref backgroundImage);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonBackgroundImage);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonOuterHighlightColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonOuterShadowColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonInnerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonInnerShadowColor);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref buttonColor);
            if (!ok)
                return false;
            // clearPixelImage is restored only from this stream, because XML never carries it.
            ok = Utility.ReadString(stream, ref clearPixelImage);
            if (!ok)
                return false;
            ok = Utility.ReadString(stream, ref loadingText);
            if (!ok)
                return false;
            // Older streams have one extra string after the loading text, which is read and
            // dropped.
            if (build < 49)
            {
                string unusedString = null;
                ok = Utility.ReadString(stream, ref unusedString);
                if (!ok)
                    return false;
            }
            // Each group is followed by its own item count and items, so counts are nested, not
            // global.
            int groupCount = 0;
            // A zero or negative count leaves the collection empty. The Clear below still runs,
            // and the loop body never does.
            ok = Utility.ReadInt(stream, ref groupCount);
            if (!ok)
                return false;
            // Existing groups are discarded first. A failure midway therefore leaves only the
            // groups read so far.
            groups.Clear();
            for (int i = 0; i < groupCount; i++)
            {
                Group group = groups.Add();
                // A null from Add aborts the load, leaving the collection partly filled.
                if (group == null)
                    return false;
                Items items = group.Items;
                // The group reads its own block first. Its item count follows right after that
                // block, not before it.
                ok = group.ReadState(stream);
                if (!ok)
                    return false;
                int itemCount = 0;
                // The count applies to this group only. A zero or negative value reads no items
                // and moves straight on to the next group.
                ok = Utility.ReadInt(stream, ref itemCount);
                if (!ok)
                    return false;
                for (int j = 0; j < itemCount; j++)
                {
                    // Items.Add appends a new Item at the end of the collection, so items keep the
                    // order in which they appear in the stream.
                    Item item = items.Add();
                    if (item == null)
                        return false;
                    // Item.ReadState reads and checks its own header. Each item therefore carries
                    // its own signature and build, and its fields are gated by that build rather
                    // than by the panel's.
                    ok = item.ReadState(stream);
                    if (!ok)
                        return false;
                }
            }
            // Border sizes were added at build 46. Older streams get 2, the same value Reset uses.
            if (build < 46)
            {
                // Both border sizes are assigned to their fields, here and in the else branch.
                // This bypasses the 0 to 2 check in the BorderSize and ButtonBorderSize setters,
                // so a stream value of 5 is stored as it is.
                borderSize = 2;
                buttonBorderSize = 2;
            }
            else
            {
                ok = Utility.ReadInt(stream, ref borderSize);
                if (!ok)
                    return false;
                ok = Utility.ReadInt(stream, ref buttonBorderSize);
                if (!ok)
                    return false;
            }
            // Builds before 49 have no sizing or scroll-image fields, so the Reset defaults are
            // applied instead. Height goes through the property, as in Reset.
            if (build < 49)
            {
                // These nine defaults match Reset. The sizing flag and button height are assigned
                // to fields, and only Height goes through its property.
                autoSizeToFrame = false;
                Height = 300;
                buttonHeight = 0;
                scrollUpEnabledImage = null;
                scrollUpDisabledImage = null;
                scrollUpActiveImage = null;
                scrollDownEnabledImage = null;
                scrollDownDisabledImage = null;
                scrollDownActiveImage = null;
            }
            else
            {
                ok = Utility.ReadBool(stream, ref autoSizeToFrame);
                if (!ok)
                    return false;
                // The height is read into a local so that the Height property is set only after a
                // successful read, as with Width above.
                int heightValue = 0;
                ok = Utility.ReadInt(stream, ref heightValue);
                if (!ok)
                    return false;
                Height = heightValue;
                // The button height and the six scroll-image names go straight to their fields, so
                // the image names skip NormalizeString.
                ok = Utility.ReadInt(stream, ref buttonHeight);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollUpEnabledImage);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollUpDisabledImage);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollUpActiveImage);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollDownEnabledImage);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollDownDisabledImage);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref scrollDownActiveImage);
                if (!ok)
                    return false;
            }
            // Path and file-name fields arrived at build 52. Each later "skipped" read removes a
            // string that some builds stored and later builds dropped. The ranges must match what
            // each build wrote exactly, or every following field shifts.
            if (build < 52)
            {
                // The null paths and the default loader and snippets file names are the same
                // values Reset assigns. localURLPath is handled separately further down, from
                // build 70.
                localImagePath = null;
                serverImagePath = null;
                localCompilePath = null;
                serverIncludePath = null;
                loaderFile = "loader.js";
                snippetsFile = "snippets.txt";
            }
            else
            {
                // Six strings in this order: local image path, server image path, local compile
                // path, server include path, loader file and snippets file. The dropped strings
                // below sit after them in the stream.
                ok = Utility.ReadString(stream, ref localImagePath);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref serverImagePath);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref localCompilePath);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref serverIncludePath);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref loaderFile);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref snippetsFile);
                if (!ok)
                    return false;
                // Worked counts for this block: a build 82 stream passes every gate and drops six
                // strings, a build 100 stream passes only the 101 and 106 gates and drops two, and
                // a build 106 stream drops none.
                if (build < 83)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                }
                // Each dropped string is read into a local that is never used. The read exists
                // only to move the stream past that string.
                if (build < 97)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                }
                if (build < 101)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                }
                // The order of these gates has to follow the stream layout, not the build numbers.
                // The pre-98 pair comes after the pre-101 string, so sorting the gates by build
                // would shift every later read.
                if (build < 98)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                    string skipped2 = "";
                    ok = Utility.ReadString(stream, ref skipped2);
                    if (!ok)
                        return false;
                }
                // The last dropped string in this block belongs to builds below 106, the same
                // upper bound used by most of the skip ranges further down.
                if (build < 106)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                }
            }
            // The behaviour flags arrive as one int from build 55 on. Earlier streams get None,
            // the same default Reset uses.
            if (build < 55)
            {
                behaviorFlags = BehaviorConstants.None;
            }
            else
            {
                int flags = 0;
                ok = Utility.ReadInt(stream, ref flags);
                if (!ok)
                    return false;
                // The cast accepts any int, including values that no named member has, and no
                // check follows.
                behaviorFlags = (BehaviorConstants)flags;
            }
            // Strings present only in builds 58 to 105 are read and discarded.
            if (build >= 58 && build < 106)
            {
                // For example, a build 60 stream drops one string here, while builds 57 and 106
                // drop none.
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
            }
            if (build < 64)
            {
                // includeScript false and Automatic server events are the defaults Reset uses.
                includeScript = false;
                serverEvents = ServerEventsConstants.Automatic;
            }
            else
            {
                // Read into the field, so IncludeScript's setter is not involved.
                ok = Utility.ReadBool(stream, ref includeScript);
                if (!ok)
                    return false;
                // Builds 64 to 84 stored one extra bool between includeScript and the
                // server-events value.
                if (build < 85)
                {
                    bool unusedFlag = false;
                    ok = Utility.ReadBool(stream, ref unusedFlag);
                    if (!ok)
                        return false;
                }
                // The server-events value is cast from the raw int, with no range check.
                int events = 0;
                ok = Utility.ReadInt(stream, ref events);
                if (!ok)
                    return false;
                serverEvents = (ServerEventsConstants)events;
            }
            // The generated prefix is stored from build 65 on. Earlier streams get "cspb", the
            // default Reset uses.
            if (build < 65)
            {
                generatedPrefix = "cspb";
            }
            else
            {
                // Read straight into the field, so the empty and whitespace checks in the
                // GeneratedPrefix setter do not run on loaded values.
                ok = Utility.ReadString(stream, ref generatedPrefix);
                if (!ok)
                    return false;
            }
            // The default for streams below build 68 is the same expand mode that Reset uses.
            if (build < 68)
            {
                expandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
            }
            else
            {
                int mode = 0;
                ok = Utility.ReadInt(stream, ref mode);
                if (!ok)
                    return false;
                expandMode = (ExpandModeConstants)mode;
            }
            if (build < 70)
            {
                // The local URL path is stored from build 70 on. It is not read together with the
                // other path fields above.
                localURLPath = null;
            }
            else
            {
                ok = Utility.ReadString(stream, ref localURLPath);
                if (!ok)
                    return false;
            }
            // Before build 71 there was no separate hover font for buttons, so buttonHoverFont is
            // initialised from buttonFont via CopyFrom.
            if (build < 71)
            {
                effect = EffectConstants.Slide;
                iconPosition = IconPositionConstants.Above;
                followYScroll = false;
                groupSpacing = 0;
                groupSpacingColor = null;
                selectedButtonBackgroundImage = null;
                buttonHoverFont.CopyFrom(buttonFont);
            }
            else
            {
                // value is reused for both enum reads and reset to 0 in between, so the second
                // read starts from a known value.
                int value = 0;
                ok = Utility.ReadInt(stream, ref value);
                if (!ok)
                    return false;
                effect = (EffectConstants)value;
                value = 0;
                ok = Utility.ReadInt(stream, ref value);
                if (!ok)
                    return false;
                iconPosition = (IconPositionConstants)value;
                // followYScroll, groupSpacing and groupSpacingColor go straight to their fields.
                ok = Utility.ReadBool(stream, ref followYScroll);
                if (!ok)
                    return false;
                ok = Utility.ReadInt(stream, ref groupSpacing);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref groupSpacingColor);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref selectedButtonBackgroundImage);
                if (!ok)
                    return false;
                // The button hover font block is the last part of the build-71 set. The scroll
                // mode that follows must stay after it in both ReadState and WriteState.
                ok = buttonHoverFont.ReadState(stream);
                if (!ok)
                    return false;
            }
            if (build < 82)
            {
                // CustomImagesOnClick is also Reset's default, so an old stream and a fresh
                // control agree on the scroll mode.
                scrollMode = ScrollModeConstants.CustomImagesOnClick;
            }
            else
            {
                int scroll = 0;
                ok = Utility.ReadInt(stream, ref scroll);
                if (!ok)
                    return false;
                // The cast bypasses the range check in the ScrollMode setter, as the enum casts
                // above bypass theirs.
                scrollMode = (ScrollModeConstants)scroll;
            }
            // Streams older than build 83 default to DocTypeConstants.None, while Reset uses
            // HTML5. A loaded old file therefore differs from a fresh control.
            if (build < 83)
            {
                docType = DocTypeConstants.None;
            }
            else
            {
                int doc = 0;
                ok = Utility.ReadInt(stream, ref doc);
                if (!ok)
                    return false;
                docType = (DocTypeConstants)doc;
            }
            // Two strings present only in builds 85 to 105 are read and dropped here.
            if (build >= 85 && build < 106)
            {
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
                string skipped2 = "";
                ok = Utility.ReadString(stream, ref skipped2);
                if (!ok)
                    return false;
            }
            if (build < 87)
            {
                // Older streams get an empty data-source identifier, not null, the same value
                // Reset uses.
                dataSourceID = "";
            }
            else
            {
                // Read into the field, as SetProperty also does for this value.
                ok = Utility.ReadString(stream, ref dataSourceID);
                if (!ok)
                    return false;
            }
            // For example, a build 97 stream reads and drops four strings across this block and
            // the two after it: two here, one for the range starting at 94 and one for the range
            // starting at 97.
            if (build >= 91 && build < 106)
            {
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
                string skipped2 = "";
                ok = Utility.ReadString(stream, ref skipped2);
                if (!ok)
                    return false;
            }
            if (build >= 94 && build < 106)
            {
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
            }
            if (build >= 97 && build < 106)
            {
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
            }
            // The name is stored from build 100 on. Earlier streams get "PanelBar1", the default
            // Reset uses.
            if (build < 100)
            {
                name = "PanelBar1";
            }
            else
            {
                // Read into the field, so the empty and whitespace checks in the Name setter do
                // not run. A stored name containing a space loads without error.
                ok = Utility.ReadString(stream, ref name);
                if (!ok)
                    return false;
                // Builds 100 to 105 store one more string right after the name.
                if (build < 106)
                {
                    string skipped = "";
                    ok = Utility.ReadString(stream, ref skipped);
                    if (!ok)
                        return false;
                }
            }
            // One more dropped string, for builds 101 to 105, comes before the script-file names.
            if (build >= 101 && build < 106)
            {
                string skipped = "";
                ok = Utility.ReadString(stream, ref skipped);
                if (!ok)
                    return false;
            }
            // The three script-file names and the instanceScript flag exist only from build 106
            // on; older streams get the Reset defaults.
            if (build < 106)
            {
                // These four defaults match the Reset values for the three script files and
                // instanceScript.
                basicHTMLFile = "basic.js";
                modernDHTMLFile = "modern.js";
                coreLibraryFile = "panelbar.js";
                instanceScript = false;
            }
            else
            {
                ok = Utility.ReadString(stream, ref basicHTMLFile);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref modernDHTMLFile);
                if (!ok)
                    return false;
                ok = Utility.ReadString(stream, ref coreLibraryFile);
                if (!ok)
                    return false;
                // instanceScript is the last field of the stream.
                ok = Utility.ReadBool(stream, ref instanceScript);
                if (!ok)
                    return false;
            }
            // Any bytes after the instanceScript flag stay unread. The stream is left positioned
            // just past it.
            return true;
        }

        /// <summary>
        /// Writes the current layout in full, with no build gating. The header helper gets the same
        /// signature value ReadState accepts, plus 7 and 0. The field order here is the contract
        /// ReadState follows.
        /// </summary>
        bool
        WriteState(
                 Stream stream
             )
        {
            // The outer int signature is not written here. SaveState writes it first, and
            // LoadState checks it before calling ReadState.
            bool ok = Utility.WriteHeader(stream, 315657292, 7, 0);
            if (!ok)
                return false;
            // The fonts go first, in the same order ReadState reads them.
            ok = buttonFont.WriteState(stream);
            if (!ok)
                return false;
            ok = itemFont.WriteState(stream);
            if (!ok)
                return false;
            ok = itemHoverFont.WriteState(stream);
            if (!ok)
                return false;
            // Values come from the fields, not the properties, so an override of Width or Height
            // is not consulted when saving.
            ok = Utility.WriteInt(stream, left);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, top);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, zIndex);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, width);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, sectionHeight);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, itemSpacing);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, iconWidth);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, iconHeight);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, position);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, groupSelected);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, outerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, outerShadowColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, innerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, innerShadowColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, backgroundColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, backgroundImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonBackgroundImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonOuterHighlightColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonOuterShadowColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonInnerHighlightColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonInnerShadowColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, buttonColor);
            if (!ok)
                return false;
            // clearPixelImage is written here even though XML never carries it.
            ok = Utility.WriteString(stream, clearPixelImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, loadingText);
            if (!ok)
                return false;
            // A trailing group for which IsSystemGroup returns true is left out of the count and
            // never written. ApplyLicenseNotice applies the same IsSystemGroup test on the last
            // group before appending its group.
            int groupCount = groups.Count;
            // For example, with three user groups followed by one trailing group that passes
            // IsSystemGroup, the count written is 3 and the loop stops before the fourth. A group
            // that passes the test anywhere else in the list is written like any other.
            if (groupCount > 0 && groups[groupCount - 1].IsSystemGroup())
                groupCount--;
            ok = Utility.WriteInt(stream, groupCount);
            if (!ok)
                return false;
            for (int i = 0; i < groupCount; i++)
            {
                Group group = groups[i];
                // Each group writes its own block before its item count, the order ReadState
                // expects.
                ok = group.WriteState(stream);
                if (!ok)
                    return false;
                Items items = group.Items;
                int itemCount = items.Count;
                // The count is taken from the live collection just before it is written, so the
                // item loop and the stored count always agree.
                ok = Utility.WriteInt(stream, itemCount);
                if (!ok)
                    return false;
                for (int j = 0; j < itemCount; j++)
                {
                    Item item = items[j];
                    // Each item writes its own header, so items can be read on their own terms
                    // within the panel stream.
                    ok = item.WriteState(stream);
                    if (!ok)
                        return false;
                }
            }
            // From here on every field is written unconditionally, in the order ReadState expects
            // from a stream that passes every build gate. None of the strings that ReadState drops
            // for older builds are written.
            ok = Utility.WriteInt(stream, borderSize);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, buttonBorderSize);
            if (!ok)
                return false;
            ok = Utility.WriteBool(stream, autoSizeToFrame);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, height);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, buttonHeight);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollUpEnabledImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollUpDisabledImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollUpActiveImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollDownEnabledImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollDownDisabledImage);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, scrollDownActiveImage);
            if (!ok)
                return false;
            // The six path and file-name strings go out together, matching the block that
            // ReadState reads from build 52 on.
            ok = Utility.WriteString(stream, localImagePath);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, serverImagePath);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, localCompilePath);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, serverIncludePath);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, loaderFile);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, snippetsFile);
            if (!ok)
                return false;
            // Enums are written as their int values, matching the casts in ReadState.
            ok = Utility.WriteInt(stream, (int)behaviorFlags);
            if (!ok)
                return false;
            ok = Utility.WriteBool(stream, includeScript);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)serverEvents);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, generatedPrefix);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)expandMode);
            if (!ok)
                return false;
            // localURLPath sits here, apart from the other paths, matching its build-70 position
            // in ReadState.
            ok = Utility.WriteString(stream, localURLPath);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)effect);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)iconPosition);
            if (!ok)
                return false;
            ok = Utility.WriteBool(stream, followYScroll);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, groupSpacing);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, groupSpacingColor);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, selectedButtonBackgroundImage);
            if (!ok)
                return false;
            // The hover font block closes the set of fields ReadState gates at build 71.
            ok = buttonHoverFont.WriteState(stream);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)scrollMode);
            if (!ok)
                return false;
            ok = Utility.WriteInt(stream, (int)docType);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, dataSourceID);
            if (!ok)
                return false;
            // The name is written as stored. The string that builds 100 to 105 kept after it is
            // not written.
            ok = Utility.WriteString(stream, name);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, basicHTMLFile);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, modernDHTMLFile);
            if (!ok)
                return false;
            ok = Utility.WriteString(stream, coreLibraryFile);
            if (!ok)
                return false;
            // instanceScript is the last value written. Nothing follows it in the stream.
            ok = Utility.WriteBool(stream, instanceScript);
            if (!ok)
                return false;
            return true;
        }

        /// <summary>
        /// Maps an XML attribute name to a property. The switch on the first character only narrows
        /// the string compares, and unknown names are ignored. A null name or value does nothing.
        /// An empty name throws on propertyName[0], and bad numbers, booleans or enum names throw
        /// from Convert or Enum.Parse. ReadPanelBar swallows these per attribute.
        /// </summary>
        void SetProperty( string propertyName, string value )
        {
            if (propertyName == null || value == null)
                return;
            // The switch uses the exact first character, so a lower-case name such as "left"
            // matches no case and is ignored. Item.SetProperty upper-cases the character instead.
            switch (propertyName[0])
            {
                case 'Z':
                    // Every numeric case uses Convert.ToInt32, which throws on text such as "12px"
                    // or "1.5". The caller swallows the exception and the old value stays.
                    if (propertyName == "ZIndex")
                        ZIndex = Convert.ToInt32(value);
                    break;
                case 'A':
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, with
                    // surrounding whitespace allowed, but throws on "1" or "yes".
                    if (propertyName == "AutoSizeToFrame")
                        AutoSizeToFrame = Convert.ToBoolean(value);
                    break;
                case 'B':
                    // Enum.Parse, as called in this class, is case-sensitive. It accepts a member
                    // name, a comma-separated list of names, or a numeric string, and the numeric
                    // form is accepted even when no member has that value.
                    if (propertyName == "BackgroundColor")
                        BackgroundColor = value;
                    else if (propertyName == "BackgroundImage")
                        BackgroundImage = value;
                    else if (propertyName == "BasicHTMLFile")
                        BasicHTMLFile = value;
                    else if (propertyName == "BehaviorFlags")
                        BehaviorFlags = (BehaviorConstants)Enum.Parse(
                                            behaviorFlags.GetType(), value);
                    else if (propertyName == "BorderSize")
                        BorderSize = Convert.ToInt32(value);
                    else if (propertyName == "ButtonBackgroundImage")
                        ButtonBackgroundImage = value;
                    else if (propertyName == "ButtonBorderSize")
                        ButtonBorderSize = Convert.ToInt32(value);
                    else if (propertyName == "ButtonColor")
                        ButtonColor = value;
                    else if (propertyName == "ButtonHeight")
                        ButtonHeight = Convert.ToInt32(value);
                    else if (propertyName == "ButtonInnerHighlightColor")
                        ButtonInnerHighlightColor = value;
                    else if (propertyName == "ButtonInnerShadowColor")
                        ButtonInnerShadowColor = value;
                    else if (propertyName == "ButtonOuterHighlightColor")
                        ButtonOuterHighlightColor = value;
                    else if (propertyName == "ButtonOuterShadowColor")
                        ButtonOuterShadowColor = value;
                    break;
                case 'C':
                    // The only 'C' name handled here is the core library file. The colour names
                    // all begin with another letter.
                    if (propertyName == "CoreLibraryFile")
                        CoreLibraryFile = value;
                    break;
                case 'D':
                    // DataSourceID and ServerEvents are set on their fields directly; every other
                    // entry goes through its property setter and that setter's checks.
                    if (propertyName == "DataSourceID")
                        dataSourceID = value;
                    else if (propertyName == "DocType")
                        DocType = (DocTypeConstants)Enum.Parse(
                                      docType.GetType(), value);
                    break;
                case 'E':
                    // Effect and ExpandMode go through their setters. A value that parses but lies
                    // outside the setter's range, such as "5", still throws after parsing
                    // succeeds.
                    if (propertyName == "Effect")
                        Effect = (EffectConstants)Enum.Parse(
                                     effect.GetType(), value);
                    else if (propertyName == "ExpandMode")
                        ExpandMode = (ExpandModeConstants)Enum.Parse(
                                         expandMode.GetType(), value);
                    break;
                case 'F':
                    if (propertyName == "FollowYScroll")
                        FollowYScroll = Convert.ToBoolean(value);
                    break;
                case 'G':
                    // GeneratedPrefix goes through its setter, so an empty or
                    // whitespace-containing prefix throws and the old one stays.
                    if (propertyName == "GeneratedPrefix")
                        GeneratedPrefix = value;
                    else if (propertyName == "GroupSelected")
                        GroupSelected = value;
                    else if (propertyName == "GroupSpacing")
                        GroupSpacing = Convert.ToInt32(value);
                    else if (propertyName == "GroupSpacingColor")
                        GroupSpacingColor = value;
                    break;
                case 'H':
                    // Height takes any int, since its setter has no check.
                    if (propertyName == "Height")
                        Height = Convert.ToInt32(value);
                    break;
                case 'I':
                    // Seven of these nine 'I' names go through plain setters. IconPosition parses
                    // an enum name and is range-checked, and the two spacing and size ints go
                    // through Convert.ToInt32.
                    if (propertyName == "IconHeight")
                        IconHeight = Convert.ToInt32(value);
                    else if (propertyName == "IconPosition")
                        IconPosition = (IconPositionConstants)Enum.Parse(
                                           iconPosition.GetType(), value);
                    else if (propertyName == "IconWidth")
                        IconWidth = Convert.ToInt32(value);
                    else if (propertyName == "IncludeScript")
                        IncludeScript = Convert.ToBoolean(value);
                    else if (propertyName == "InnerHighlightColor")
                        InnerHighlightColor = value;
                    else if (propertyName == "InnerShadowColor")
                        InnerShadowColor = value;
                    else if (propertyName == "InsertHandlers")
                        InsertHandlers = Convert.ToBoolean(value);
                    else if (propertyName == "InstanceScript")
                        InstanceScript = Convert.ToBoolean(value);
                    else if (propertyName == "ItemSpacing")
                        ItemSpacing = Convert.ToInt32(value);
                    break;
                case 'L':
                    // Left assigns an int, and the remaining 'L' names are strings that go through
                    // NormalizeString in their setters.
                    if (propertyName == "Left")
                        Left = Convert.ToInt32(value);
                    else if (propertyName == "LoaderFile")
                        LoaderFile = value;
                    else if (propertyName == "LoadingText")
                        LoadingText = value;
                    else if (propertyName == "LocalCompilePath")
                        LocalCompilePath = value;
                    else if (propertyName == "LocalImagePath")
                        LocalImagePath = value;
                    else if (propertyName == "LocalURLPath")
                        LocalURLPath = value;
                    break;
                case 'M':
                    if (propertyName == "ModernDHTMLFile")
                        ModernDHTMLFile = value;
                    break;
                case 'N':
                    // The Name setter rejects empty or whitespace text, so an attribute value such
                    // as "Panel Bar" throws and the old name stays.
                    if (propertyName == "Name")
                        Name = value;
                    break;
                case 'O':
                    if (propertyName == "OuterHighlightColor")
                        OuterHighlightColor = value;
                    else if (propertyName == "OuterShadowColor")
                        OuterShadowColor = value;
                    break;
                case 'P':
                    // Position is stored as given after NormalizeString. No list of allowed values
                    // is checked here.
                    if (propertyName == "Position")
                        Position = value;
                    break;
                case 'S':
                    // The six scroll-image names go through their setters' NormalizeString, as do
                    // all the plain string properties in this switch.
                    if (propertyName == "ScrollDownActiveImage")
                        ScrollDownActiveImage = value;
                    else if (propertyName == "ScrollDownDisabledImage")
                        ScrollDownDisabledImage = value;
                    else if (propertyName == "ScrollDownEnabledImage")
                        ScrollDownEnabledImage = value;
                    else if (propertyName == "ScrollMode")
                        ScrollMode = (ScrollModeConstants)Enum.Parse(
                                         scrollMode.GetType(), value);
                    else if (propertyName == "ScrollUpActiveImage")
                        ScrollUpActiveImage = value;
                    else if (propertyName == "ScrollUpDisabledImage")
                        ScrollUpDisabledImage = value;
                    else if (propertyName == "ScrollUpEnabledImage")
                        ScrollUpEnabledImage = value;
                    else if (propertyName == "SectionHeight")
                        SectionHeight = Convert.ToInt32(value);
                    else if (propertyName == "SelectedButtonBackgroundImage")
                        SelectedButtonBackgroundImage = value;
                    else if (propertyName == "ServerEvents")
                        serverEvents = (ServerEventsConstants)Enum.Parse(
                                           serverEvents.GetType(), value);
                    else if (propertyName == "ServerImagePath")
                        ServerImagePath = value;
                    else if (propertyName == "ServerIncludePath")
                        ServerIncludePath = value;
                    else if (propertyName == "SnippetsFile")
                        SnippetsFile = value;
                    break;
                case 'T':
                    // Top and Width go through plain setters. Width, like Height, accepts any int,
                    // including negative values.
                    if (propertyName == "Top")
                        Top = Convert.ToInt32(value);
                    break;
                case 'W':
                    if (propertyName == "Width")
                        Width = Convert.ToInt32(value);
                    break;
            }
        }

        /// <summary>
        /// Adds one Item per Item start element until the end of the enclosing Group element.
        /// Attributes that fail to apply are skipped one by one, so a bad attribute never drops the
        /// whole item.
        /// </summary>
        bool
        ReadItems(
                 XmlTextReader reader,
                 Group     group
             )
        {
            // Each Read advances one node. The loop ends at the closing Group tag or at the end of
            // input, and true is returned in both cases.
            while (reader.Read())
            {
                // IsStartElement first moves past whitespace, comments and processing instructions
                // to the next content node, then tests its name.
                if (reader.IsStartElement("Item"))
                {
                    Items items = group.Items;
                    Item item = items.Add();
                    if (item == null)
                        return false;
                    // When no attributes remain, the reader stays on the last attribute. The next
                    // Read then moves on past the element.
                    while (reader.MoveToNextAttribute())
                    {
                        try
                        {
                            // An exception from one attribute is swallowed, so the remaining
                            // attributes of the same item are still applied.
                            item.SetProperty(reader.Name, reader.Value);
                        }
                        catch {}
                    }
                }
                // Child elements of an Item are passed over. A nested element named Item would
                // still add a further item to the same group.
                if (Utility.IsEndElement(reader, "Group"))
                    break;
            }
            return true;
        }

        /// <summary>
        /// Adds one Group for each Group start element under PanelBar and hands each non-empty
        /// group to ReadItems, which consumes input up to that group's end tag. It stops at the
        /// closing PanelBar tag or at the end of input.
        /// </summary>
        bool
        ReadGroups(
                 XmlTextReader reader
             )
        {
            while (reader.Read())
            {
                if (reader.IsStartElement("Group"))
                {
                    // Read before walking the attributes. Once the reader sits on an attribute
                    // node, IsEmptyElement no longer reports the element, so a self-closing Group
                    // would otherwise try to read items.
                    bool isEmpty = reader.IsEmptyElement;
                    Group group = groups.Add();
                    if (group == null)
                        return false;
                    while (reader.MoveToNextAttribute())
                    {
                        try
                        {
                            // As with items, a failing attribute is dropped and the other
                            // attributes of the group are still applied.
                            group.SetProperty(reader.Name, reader.Value);
                        }
                        catch {}
                    }
                    // An empty Group element has no children, and entering ReadItems would consume
                    // nodes that belong to later groups.
                    if (!isEmpty) {
                        bool ok = ReadItems(reader, group);
                        if (!ok)
                            return false;
                    }
                }
                // After ReadItems returns, the reader is on the group's end tag, so the next Read
                // here moves to the following sibling.
                if (Utility.IsEndElement(reader, "PanelBar"))
                    break;
            }
            return true;
        }

        /// <summary>
        /// Groups are appended to the existing collection, not cleared, so loading XML into a
        /// populated control adds to what is there. Font attributes are routed by prefix, and every
        /// other attribute goes to SetProperty.
        /// </summary>
        bool
        ReadPanelBar(
                 XmlTextReader reader
             )
        {
            while (reader.Read())
            {
                if (reader.IsStartElement("PanelBar"))
                {
                    // Captured before the attribute walk, for the same reason as in ReadGroups.
                    bool isEmpty = reader.IsEmptyElement;
                    while (reader.MoveToNextAttribute())
                    {
                        try
                        {
                            // For example, an attribute named "ItemFont-X" sends "X" and its value
                            // to itemFont.SetProperty. An attribute without any of the four
                            // prefixes goes to the panel's own SetProperty.
                            string attributeName = reader.Name;
                            // The Substring offsets equal the prefix lengths: "ButtonFont-" is 11
                            // characters, "ButtonHoverFont-" 16, "ItemFont-" 9 and
                            // "ItemHoverFont-" 14. Renaming a prefix means changing its offset
                            // too.
                            if (attributeName.StartsWith(
                                        "ButtonFont-"))
                                buttonFont.SetProperty(
                                    attributeName.Substring(11),
                                    reader.Value);
                            else if (attributeName.StartsWith(
                                         "ButtonHoverFont-"))
                                buttonHoverFont.SetProperty(
                                    attributeName.Substring(16),
                                    reader.Value);
                            else if (attributeName.StartsWith(
                                         "ItemFont-"))
                                itemFont.SetProperty(
                                    attributeName.Substring(9),
                                    reader.Value);
                            else if (attributeName.StartsWith(
                                         "ItemHoverFont-"))
                                itemHoverFont.SetProperty(
                                    attributeName.Substring(14),
                                    reader.Value);
                            else
                                SetProperty(attributeName, reader.Value);
                        }
                        catch {}
                    }
                    // A self-closing PanelBar has no groups, so reading stops here.
                    if (isEmpty)
                        break;
                    // ReadGroups continues from the current position and returns at the closing
                    // PanelBar tag, so the check below then ends this loop as well.
                    bool ok = ReadGroups(reader);
                    if (!ok)
                        return false;
                }
                // Anything after the closing PanelBar tag is never read.
                if (Utility.IsEndElement(reader, "PanelBar"))
                    break;
            }
            return true;
        }

        /// <summary>
        /// Writes PanelBar attributes in alphabetical order, then the four fonts, then nested Group
        /// and Item elements. Each helper also receives the same default that Reset sets.
        /// </summary>
        bool
        WriteXml(
                 XmlTextWriter writer
             )
        {
            // Setting Formatting changes the writer object itself. When the writer comes from the
            // caller through SaveXml(XmlTextWriter), the caller's writer keeps indented formatting
            // afterwards.
            writer.Formatting = Formatting.Indented;
            // WriteStartDocument has to be the first call on the writer, so this method cannot add
            // a PanelBar to a writer that has already produced output.
            writer.WriteStartDocument();
            writer.WriteStartElement("PanelBar");
            bool ok = Utility.WriteBoolAttribute(
                             writer,
                             autoSizeToFrame,
                             "AutoSizeToFrame",
                             false);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, backgroundColor,
                                "BackgroundColor", "#808080");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, backgroundImage,
                                "BackgroundImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, basicHTMLFile,
                                "BasicHTMLFile", "basic.js");
            if (!ok)
                return false;
            // Enums are written with ToString, which gives member names that SetProperty parses
            // back with Enum.Parse. An undefined value is written as its number, which Enum.Parse
            // also accepts.
            ok = Utility.WriteStringAttribute(writer, behaviorFlags.ToString(),
                                "BehaviorFlags", "None");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, borderSize, "BorderSize", 2);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonBackgroundImage,
                                "ButtonBackgroundImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, buttonBorderSize,
                                "ButtonBorderSize", 2);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonColor,
                                "ButtonColor", "#d4d0c8");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, buttonHeight, "ButtonHeight", 0);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonInnerHighlightColor,
                                "ButtonInnerHighlightColor", "#ffffff");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonInnerShadowColor,
                                "ButtonInnerShadowColor", "#808080");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonOuterHighlightColor,
                                "ButtonOuterHighlightColor", "#d4d0c8");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, buttonOuterShadowColor,
                                "ButtonOuterShadowColor", "#404040");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, coreLibraryFile,
                                "CoreLibraryFile", "panelbar.js");
            if (!ok)
                return false;
            // dataSourceID defaults to "" both here and in Reset. The path fields default to null
            // in Reset but are also given "" as their XML default.
            ok = Utility.WriteStringAttribute(writer, dataSourceID, "DataSourceID", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, docType.ToString(),
                                "DocType", "HTML5");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, effect.ToString(), "Effect", "Slide");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, expandMode.ToString(),
                                "ExpandMode", "SingleGroupCalculatedHeight");
            if (!ok)
                return false;
            ok = Utility.WriteBoolAttribute(writer, followYScroll, "FollowYScroll", false);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, generatedPrefix,
                                "GeneratedPrefix", "cspb");
            if (!ok)
                return false;
            // groupSelected is written as stored text, so a key that names no group round-trips
            // unchanged.
            ok = Utility.WriteStringAttribute(writer, groupSelected, "GroupSelected", "0");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, groupSpacing, "GroupSpacing", 0);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, groupSpacingColor,
                                "GroupSpacingColor", "");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, height, "Height", 300);
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, iconHeight, "IconHeight", 32);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, iconPosition.ToString(),
                                "IconPosition", "Above");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, iconWidth, "IconWidth", 32);
            if (!ok)
                return false;
            ok = Utility.WriteBoolAttribute(writer, includeScript,
                                "IncludeScript", false);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, innerHighlightColor,
                                "InnerHighlightColor", "#d4d0c8");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, innerShadowColor,
                                "InnerShadowColor", "#404040");
            if (!ok)
                return false;
            ok = Utility.WriteBoolAttribute(writer, insertHandlers,
                                "InsertHandlers", true);
            if (!ok)
                return false;
            ok = Utility.WriteBoolAttribute(writer, instanceScript,
                                "InstanceScript", false);
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, itemSpacing, "ItemSpacing", 10);
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, left, "Left", 0);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, loaderFile, "LoaderFile", "loader.js");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, loadingText,
                                "LoadingText", "Loading PanelBar...");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, localCompilePath,
                                "LocalCompilePath", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, localImagePath, "LocalImagePath", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, localURLPath, "LocalURLPath", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, modernDHTMLFile,
                                "ModernDHTMLFile", "modern.js");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, name, "Name", "PanelBar1");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, outerHighlightColor,
                                "OuterHighlightColor", "#ffffff");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, outerShadowColor,
                                "OuterShadowColor", "#808080");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, position, "Position", "relative");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollDownActiveImage,
                                "ScrollDownActiveImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollDownDisabledImage,
                                "ScrollDownDisabledImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollDownEnabledImage,
                                "ScrollDownEnabledImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollMode.ToString(),
                                "ScrollMode", "CustomImagesOnClick");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollUpActiveImage,
                                "ScrollUpActiveImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollUpDisabledImage,
                                "ScrollUpDisabledImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, scrollUpEnabledImage,
                                "ScrollUpEnabledImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, sectionHeight, "SectionHeight", 32);
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, selectedButtonBackgroundImage,
                                "SelectedButtonBackgroundImage", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, serverEvents.ToString(),
                                "ServerEvents", "Automatic");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, serverImagePath,
                                "ServerImagePath", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, serverIncludePath,
                                "ServerIncludePath", "");
            if (!ok)
                return false;
            ok = Utility.WriteStringAttribute(writer, snippetsFile,
                                "SnippetsFile", "snippets.txt");
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, top, "Top", 0);
            if (!ok)
                return false;
            // Width and Height are written from their fields with defaults 125 and 300, the same
            // values Reset assigns through the properties.
            ok = Utility.WriteIntAttribute(writer, width, "Width", 125);
            if (!ok)
                return false;
            ok = Utility.WriteIntAttribute(writer, zIndex, "ZIndex", 0);
            if (!ok)
                return false;
            // ReadPanelBar reads font values as prefixed attributes of PanelBar. The four font
            // writes therefore sit after the last PanelBar attribute and before the first child
            // element, since no attribute can be added to an element once a child has been
            // started.
            ok = buttonFont.WriteXml(writer);
            if (!ok)
                return false;
            ok = buttonHoverFont.WriteXml(writer);
            if (!ok)
                return false;
            ok = itemFont.WriteXml(writer);
            if (!ok)
                return false;
            ok = itemHoverFont.WriteXml(writer);
            if (!ok)
                return false;
            // The same trailing-group exclusion as in WriteState, so both save formats leave out
            // that group.
            int groupCount = groups.Count;
            // The same trailing-group exclusion as in WriteState applies here, and Ox8A7 uses it
            // too.
            if (groupCount > 0 && groups[groupCount - 1].IsSystemGroup())
                groupCount--;
            for (int i = 0; i < groupCount; i++)
            {
                // The Group element is opened before group.WriteXml, so the group's attributes
                // land on it. The item elements then follow as its children.
                writer.WriteStartElement("Group");
                Group group = groups[i];
                // A null mode is passed to both Group.WriteXml and Item.WriteXml. Ox8A7 passes its
                // prefix in this position instead.
                ok = group.WriteXml(writer, null);
                if (!ok)
                    return false;
                Items items = group.Items;
                for (int itemCount = items.Count, j = 0; j < itemCount; j++)
                {
                    writer.WriteStartElement("Item");
                    Item item = items[j];
                    // Item.WriteXml writes only attributes, and the Item element is closed right
                    // after it, so items never have children.
                    ok = item.WriteXml(writer, null);
                    if (!ok)
                        return false;
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Closes PanelBar after the last group, so the groups and the four font sets share one
            // root element.
            writer.WriteEndElement();
            // Also closes any element that is still open and ends the document. The writer itself
            // is closed by SaveXml, not here.
            writer.WriteEndDocument();
            return true;
        }

        /// <summary>
        /// Changes the group list according to licence state, so every render or generate call that
        /// runs it can alter Groups. When evaluationState is 60 or higher, all user groups are
        /// replaced by a notice. From 30 to 59, and at -1, one notice group is appended, but only
        /// when the last group does not already pass the IsSystemGroup test, so repeated calls do
        /// not stack notices.
        /// </summary>
        void ApplyLicenseNotice()
        {
            // Utility.OxB13 being 0 overrides a positive licence check and forces the expired
            // state.
            if (licensed && Utility.OxB13 == 0)
            {
                // This is the only place that sets licensed back to false, and evaluationState
                // jumps straight to 60, which leads into the branch below that replaces all
                // groups.
                licensed = false;
                evaluationState = 60;
            }
            // A licensed control returns here without touching the groups.
            if (licensed)
                return;
            // From 60 upward, the user's groups are discarded. The branch taken depends on
            // Utility.OxB13 once more.
            if (evaluationState >= 60)
            {
                if (Utility.OxB13 == 0)
                {
                    // After this Clear the user's groups are gone from memory, so any later save
                    // can only write what remains in the collection.
                    groups.Clear();
                    // Each notice group and item is marked with MarkAsSystem immediately after
                    // Add, before its caption or URL is set.
                    Group group = groups.Add();
                    group.MarkAsSystem();
                    group.Caption = Utility.DecodeString("Fyqjsfe!Fwbmvbujpo");
                    Item item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("Uif!fwbmvbujpo!qfsjpe!ibt!" +
                                                "foefe-!qmfbtf!wjtju;");
                    item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("xxx/dpbmftzt/dpn");
                    // URL goes through the Item property, so it is normalized like any URL a user
                    // sets.
                    item.URL = Utility.DecodeString("iuuq;00xxx/dpbmftzt/dpn");
                    item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("QbofmCbs!ibt!tupqqfe!" +
                                                "gvodujpojoh/");
                }
                else
                {
                    // This branch differs from the one above in its captions and item count: one
                    // notice item instead of three.
                    groups.Clear();
                    Group group = groups.Add();
                    group.MarkAsSystem();
                    group.Caption = Utility.DecodeString("Op!Mjdfotf");
                    Item item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("Qmfbtf!tff!zpvs!sfhjtusbujpo" +
                                                "!f.nbjm/");
                }
            }
            else if (evaluationState >= 30)
            {
                // Only appends when the list does not already end in a group for which
                // IsSystemGroup is true.
                if (groups.Count == 0 ||
                        !groups[groups.Count - 1].IsSystemGroup())
                {
                    // The group is appended after all user groups, so the user's own group indexes
                    // do not change.
                    Group group = groups.Add();
                    group.MarkAsSystem();
                    group.Caption = Utility.DecodeString("Fyqjsfe!Fwbmvbujpo");
                    Item item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("Uif!fwbmvbujpo!qfsjpe!ibt!" +
                                                "foefe-!qmfbtf!wjtju;");
                    item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("xxx/dpbmftzt/dpn");
                    item.URL = Utility.DecodeString("iuuq;00xxx/dpbmftzt/dpn");
                }
            }
            else if (evaluationState == -1)
            {
                // -1 follows the same append-once rule as the 30 to 59 branch. Any other value
                // below 30, such as 0 or 10, leaves the groups unchanged.
                if (groups.Count == 0 ||
                        !groups[groups.Count - 1].IsSystemGroup())
                {
                    Group group = groups.Add();
                    group.MarkAsSystem();
                    group.Caption = Utility.DecodeString("Fwbmvbujpo!Wfstjpo");
                    Item item = group.Items.Add();
                    item.MarkAsSystem();
                    item.Caption = Utility.DecodeString("xxx/dpbmftzt/dpn");
                    item.URL = Utility.DecodeString("iuuq;00xxx/dpbmftzt/dpn");
                }
            }
        }

        /// <summary>
        /// Sets hideBranding only when UserData is a string equal to the decoded key. Once set, it
        /// is never cleared here.
        /// </summary>
        void CheckBranding()
        {
            // A UserData value that is not a string never changes hideBranding.
            if (userData is string)
            {
                string hideKey = Utility.DecodeString("IjefCsboejoh");
                // string == compares ordinally and case-sensitively, so a key that differs only in
                // letter case does not match.
                if (userData.ToString() == hideKey)
                    hideBranding = true;
            }
        }

        /// <summary>
        /// Walks one group in flat numbering, where the group itself takes one index and each of
        /// its items the next ones. With group A of 2 items followed by group B, A is 0, its items
        /// 1 and 2, and B is 3. counter is shared across groups and advanced for every position
        /// passed.
        /// </summary>
        bool
        FindInGroup(
                 int    index,
                 Group    candidate,
                 ref Group     group,
                 ref Item     item,
                 ref int counter
             )
        {
            // When counter equals index on entry, the target is the group heading itself.
            if (index == counter)
            {
                group = candidate;
                // A hit on the group itself leaves item untouched, so callers should preset item
                // to tell the two cases apart.
                return true;
            }
            // counter is advanced past the heading before the items are checked, so the first item
            // gets the next index.
            counter++;
            for (int count = candidate.Items.Count, i = 0;
                    i < count;
                    i++)
            {
                // current is fetched for every position, but it is kept only when the index
                // matches.
                Item current = candidate.Items[i];
                if (index == counter)
                {
                    group = candidate;
                    item = current;
                    return true;
                }
                counter++;
            }
            // On a miss, counter has advanced by one plus the item count, so the next group starts
            // at the right flat index. A group with 2 items moves counter from 0 to 3.
            return false;
        }

        /// <summary>
        /// Leaves group and item unchanged when index is negative or past the last position.
        /// </summary>
        void
        FindByIndex(
                int    index,
                ref Group     group,
                ref Item     item
            )
        {
            // The walk stops at the first group that claims the index. With groups of 2 items and
            // 1 item, the positions run from 0 to 4, and index 4 resolves to the second group's
            // only item.
            int count = groups.Count;
            // counter starts at 0 and is shared by all FindInGroup calls, which gives the flat
            // numbering.
            int counter = 0;
            for (int i = 0; i < count; i++)
            {
                bool found = FindInGroup(index, groups[i],
                                   ref group, ref item, ref counter);
                if (found)
                    break;
            }
        }

        /// <summary>
        /// Picks BasicHTML or ModernDHTML from the user agent. When Utility.IsNullOrEmpty rejects
        /// the agent, type keeps the value the caller passed in, which is -1 in DetectedBrowser.
        /// </summary>
        void
        DetectBrowser(
                ref GenerateConstants type
             ) {
            if (Utility.IsNullOrEmpty(userAgent))
                return;
            // These are case-sensitive, culture-sensitive String.IndexOf calls, and only the first
            // "MSIE" occurrence is examined.
            int msie = userAgent.IndexOf("MSIE");
            int gecko = userAgent.IndexOf("Gecko");
            int presto = userAgent.IndexOf("Presto");
            // The version digit sits 5 characters after "MSIE", after the space: for "MSIE 7.0",
            // msie + 5 points at '7'. The length test keeps the index inside the string.
            if (msie != -1 && userAgent.Length - msie > 5 &&
                    userAgent[msie + 5] == '7') {
                // Versions 7, 8 and 9 take their own checks, and each returns as soon as it
                // matches.
                type = GenerateConstants.ModernDHTML;
                return;
            }
            if (msie != -1 && userAgent.Length - msie > 5 &&
                    userAgent[msie + 5] == '8') {
                type = GenerateConstants.ModernDHTML;
                return;
            }
            if (msie != -1 && userAgent.Length - msie > 5 &&
                    userAgent[msie + 5] == '9') {
                type = GenerateConstants.ModernDHTML;
                return;
            }
            // Version 10 needs two digits, hence the extra length check. A "1" followed by
            // anything else falls through to BasicHTML.
            if (msie != -1 && userAgent.Length - msie > 6 &&
                    userAgent[msie + 5] == '1' && userAgent[msie + 6] == '0') {
                type = GenerateConstants.ModernDHTML;
                return;
            }
            // Any agent with Gecko or Presto counts as modern, whatever its version.
            if (gecko != -1 || presto != -1) {
                type = GenerateConstants.ModernDHTML;
                return;
            }
            // Anything not matched above becomes BasicHTML. Examples are an agent containing "MSIE
            // 6.0" with neither Gecko nor Presto, and an agent with none of the three markers.
            type = GenerateConstants.BasicHTML;
        }

        /// <summary>
        /// Wraps the generated CSS and markup in document.write calls. The SetEscape(true/false)
        /// pairs bracket exactly the content placed inside the script string literals. instanceOnly
        /// leaves out the library script from BuildFile.GenerateInitialization.
        /// </summary>
        void
        GenerateScript(
                GenerateConstants type,
                bool      instanceOnly,
                Script   output
            ) {
            // The escaped quotes produce document.write("<style type=\"text/css\">, so the
            // attribute quotes stay escaped inside the script string.
            output.Write("document.write(\"<style type=\\\"text/css\\\">");
            output.SetEscape(true);
            BuildFile.GenerateCSS(this, output);
            output.SetEscape(false);
            output.Write("</style>\");\r\n");
            // The library initialization goes between the two document.write calls, outside any
            // string literal, which is why escaping is switched off for it.
            if (!instanceOnly)
                BuildFile.GenerateInitialization(this, type, output);
            output.Write("\r\ndocument.write(\"");
            output.SetEscape(true);
            BuildFile.GenerateHTML(this, type, output);
            output.SetEscape(false);
            // Each document.write call ends with CRLF, so the CSS call, the optional
            // initialization and the markup call each start on their own line.
            output.Write("\");\r\n");
        }

        /// <summary>
        /// Steps run in order: placeholder, browser detection, licence notice, then output. The
        /// licence notice must come after the placeholder, or its "last group" test sees an empty
        /// list.
        /// </summary>
        void
        Render(
                Script output
            ) {
                // type starts as BasicHTML and changes only if DetectBrowser recognises the user
                // agent.
                GenerateConstants type = GenerateConstants.BasicHTML;
            // An empty panel gets one placeholder group, and all button colours are set to the
            // background colour. The button then blends in instead of drawing a bevelled empty
            // bar. This changes the stored colours permanently.
            if (groups.Count == 0) {
                // The placeholder group is added only when the list is empty, so it appears on the
                // first render of an empty control and stays there afterwards.
                Group group = groups.Add();
                group.MarkAsSystem();
                // The colours are assigned to the fields directly, which skips NormalizeString in
                // the colour setters.
                buttonColor = backgroundColor;
                buttonInnerHighlightColor = backgroundColor;
                buttonInnerShadowColor = backgroundColor;
                buttonOuterHighlightColor = backgroundColor;
                buttonOuterShadowColor = backgroundColor;
            }
            // Browser detection runs before the licence notice but after the placeholder. Its
            // result does not depend on the groups.
            DetectBrowser(ref type);
            ApplyLicenseNotice();
            // instanceScript wins over includeScript when both are set.
            if (instanceScript) {
                GenerateScript(type, true, output);
                return;
            }
            if (includeScript) {
                GenerateScript(type, false, output);
                return;
            }
            // Plain output: a style block followed by the markup, with no document.write wrapping
            // and no initialization script.
            output.Write("\r\n<style type=\"text/css\">");
            BuildFile.GenerateCSS(this, output);
            output.Write("</style>");
            // The same type chosen above goes to GenerateHTML, so the markup and the script paths
            // agree on BasicHTML or ModernDHTML.
            BuildFile.GenerateHTML(this, type, output);
        }

        /// <summary>
        /// Returns the first item whose ID equals identifier, comparing case-sensitively. Null ID
        /// items are skipped, and null arguments give null.
        /// </summary>
        Item
        FindItemInGroup(
                 Group     group,
                 string    identifier
             )
        {
            if (group == null || identifier == null)
                return null;
            Items items = group.Items;
            // Only the direct items of the group are searched.
            for (int count = items.Count, i = 0; i < count; i++)
            {
                Item item = items[i];
                string id = item.ID;
                if (id != null && id == identifier)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Returns group when target is one of its direct items, compared by reference, and null
        /// when it is not or when either argument is null. Two distinct items with equal fields do
        /// not match each other.
        /// </summary>
        Group
        FindGroupOfItem(
                 Group     group,
                 Item     target
             )
        {
            if (group == null || target == null)
                return null;
            Items items = group.Items;
            for (int count = items.Count, i = 0; i < count; i++)
            {
                Item item = items[i];
                if (item == target)
                    return group;
            }
            return null;
        }

        /// <summary>
        /// Always false, so DetectedBrowser always goes through DetectBrowser.
        /// </summary>
        internal
        bool IsDesignMode()
        {
            return false;
        }

        /// <summary>
        /// Reports the licensed field as it stands. It does not run Ox959 again.
        /// </summary>
        internal
        bool IsLicensed()
        {
            return licensed;
        }

        /// <summary>
        /// Returns hideBranding, which only CheckBranding sets to true.
        /// </summary>
        internal
        bool IsLicensed72()
        {
            return hideBranding;
        }

        /// <summary>
        /// A constant false. Nothing in this class changes it.
        /// </summary>
        internal
        bool IsLicensedStudio()
        {
            return false;
        }

        /// <summary>
        /// A constant false, like IsCallback below.
        /// </summary>
        internal
        bool IsPostBack()
        {
            return false;
        }

        internal
        bool IsCallback()
        {
            return false;
        }

        /// <summary>
        /// Index of the group named by groupSelected. An unmatched selection falls back to the
        /// first group.
        /// </summary>
        internal
        int AdjustedSelectedIndex()
        {
            // With the default key "0", the result is whatever groups.IndexOf returns for that
            // text, or 0 when it finds nothing.
            int index = groups.IndexOf(groupSelected);
            if (index == -1)
                index = 0;
            return index;
        }

        /// <summary>
        /// Mixes the UTF-8 bytes of user, then of key, into one 32-bit value. Multiplication wraps
        /// silently in the default unchecked context. User names shorter than 3 bytes and null
        /// inputs return false. The final mask clears the sign bit, so hash is always at most
        /// int.MaxValue.
        /// </summary>
        internal
        bool OxB16(
                string     user,
                string     key,
                ref uint hash
            )
        {
            // Returning false leaves hash untouched, so callers should not read it after a
            // failure.
            if (user == null || key == null)
                return false;
            // UTF-8 means a non-ASCII character adds two to four bytes, and each byte is mixed
            // separately. "é" contributes the bytes 195 and 169.
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            // The length test counts bytes, not characters. The two-character name "éé" is four
            // bytes long and passes.
            if (count < 3)
                return false;
            int value = 525169288;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                // The parity of the byte picks the branch. 'a' (97) is odd and multiplies by 150,
                // and 'b' (98) is even and multiplies by 45.
                if (b % 2 != 0)
                {
                    value *= 53 + b;
                    value ^= 1059264871;
                }
                else
                {
                    // For bytes above 143 this multiplier is negative; 200 gives -57. A byte of
                    // 143 would give zero, but 143 is odd, so this branch never multiplies by
                    // zero.
                    value *= 143 - b;
                    value ^= 763942038;
                }
                // The parity test also works for negative values, since -3 % 2 is -1 in C#, which
                // is not zero.
                if (value % 2 != 0)
                    value += 61;
            }
            // An empty key skips this loop, and the hash then depends only on the user bytes.
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                if (b % 2 != 0)
                {
                    // 153 + b and 25 + b are always positive for byte values 0 to 255, so neither
                    // key multiplier is ever zero or negative.
                    value *= 153 + b;
                    value ^= 781295474;
                }
                else
                {
                    value *= 25 + b;
                    value ^= 662792891;
                }
                if (value % 2 != 0)
                    value += 107;
            }
            // Masking with int.MaxValue clears bit 31. A value of -1 becomes 2147483647.
            hash = (uint)(value & int.MaxValue);
            return true;
        }

        /// <summary>
        /// Same scheme as OxB16 with different constants. Changing any constant changes every hash
        /// this method produces.
        /// </summary>
        internal
        bool Ox63E(
                string     user,
                string     key,
                ref uint hash
            )
        {
            if (user == null || key == null)
                return false;
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            if (count < 3)
                return false;
            // The structure is the same as OxB16. Only the starting value, the multipliers, the
            // XOR constants and the odd-value adjustments differ.
            int value = 1375122682;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                if (b % 2 != 0)
                {
                    // 'A' (65) is odd and multiplies the running value by 264.
                    value *= 199 + b;
                    value ^= 640283208;
                }
                else
                {
                    // 209 - b is zero only for b = 209, which is odd, so this branch never
                    // multiplies by zero. Even bytes from 210 upward give negative multipliers.
                    value *= 209 - b;
                    value ^= 866729983;
                }
                // The parity test adds 163 to any odd running value, positive or negative, before
                // the next byte.
                if (value % 2 != 0)
                    value += 163;
            }
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                if (b % 2 != 0)
                {
                    // 89 + b and 149 + b are positive for every byte value.
                    value *= 89 + b;
                    value ^= 1523736462;
                }
                else
                {
                    value *= 149 + b;
                    value ^= 1173232044;
                }
                if (value % 2 != 0)
                    value += 209;
            }
            // As in OxB16, the mask limits the result to 0 through 2147483647.
            hash = (uint)(value & int.MaxValue);
            return true;
        }

        /// <summary>
        /// Ox63E plus a fixed offset. The addition on uint wraps above uint.MaxValue, so the result
        /// may exceed int.MaxValue.
        /// </summary>
        internal
        bool Ox4C0(
                string     user,
                string     key,
                ref uint hash
            )
        {
            // A failure in Ox63E, caused by a null argument or a user name shorter than 3 bytes,
            // is passed straight on.
            bool ok = Ox63E(user, key, ref hash);
            if (!ok)
                return false;
            // Because Ox63E returns at most 2147483647, the sum lies between 2045429412 and
            // 4192913059.
            hash += 2045429412;
            return true;
        }

        /// <summary>
        /// Bytes are read as sbyte here, so UTF-8 bytes of 128 and up become negative. This changes
        /// both the odd/even branch and the multiplier compared with the byte-based variants.
        /// </summary>
        internal
        bool Ox66D(
                string     user,
                string     key,
                ref uint hash
            )
        {
            if (user == null || key == null)
                return false;
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            if (count < 3)
                return false;
            int value = 1576706602;
            for (int i = 0; i < count; i++)
            {
                // The cast reinterprets the byte. 0xC3 (195) becomes -61, and -61 % 2 is -1, so it
                // takes the odd branch.
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    // For 0xC3 the multiplier is 87 + (-61) = 26.
                    value *= 87 + sb;
                    value ^= 2109194237;
                }
                else
                {
                    // For 0xC2 (-62) the multiplier is 99 + 62 = 161. 99 - sb is zero only for sb
                    // = 99, which is odd, so this branch never multiplies by zero.
                    value *= 99 - sb;
                    value ^= 2004794237;
                }
                if (value % 2 != 0)
                    value += 31;
            }
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    value *= 197 + sb;
                    value ^= 2004803319;
                }
                else
                {
                    // 11 + sb goes negative for even bytes below -11. sb = -128 gives -117.
                    value *= 11 + sb;
                    value ^= 2104999645;
                }
                if (value % 2 != 0)
                    value += 55;
            }
            // The same mask as OxB16 applies, so this variant also stays within 0 through
            // 2147483647.
            hash = (uint)(value & int.MaxValue);
            return true;
        }

        /// <summary>
        /// Uses uint arithmetic and no final mask, so the full 32-bit range can come back.
        /// </summary>
        internal
        bool Ox67C(
                string     user,
                string     key,
                ref uint hash
            )
        {
            if (user == null || key == null)
                return false;
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            if (count < 3)
                return false;
            // The running value is a uint here, so multiplication wraps modulo 2^32 and the parity
            // tests see only non-negative values.
            uint value = 895916090;
            for (int i = 0; i < count; i++)
            {
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    // 151 + sb stays between 23 and 278, so this cast never wraps.
                    value *= (uint)(151 + sb);
                    value ^= 3957059583;
                }
                else
                {
                    // 67 - sb is negative for sb above 67, and the uint cast wraps it. sb = 126
                    // gives -59, which becomes 4294967237.
                    value *= (uint)(67 - sb);
                    value ^= 3219906027;
                }
                if (value % 2 != 0)
                    value += 81;
            }
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    // 221 + sb lies between 93 and 348, and 179 + sb between 51 and 306, so
                    // neither key cast wraps.
                    value *= (uint)(221 + sb);
                    value ^= 3741040603;
                }
                else
                {
                    value *= (uint)(179 + sb);
                    value ^= 3688857047;
                }
                if (value % 2 != 0)
                    value += 19;
            }
            // No mask is applied, so values above int.MaxValue are returned as they are.
            hash = value;
            return true;
        }

        /// <summary>
        /// The odd/even adjustment is reversed from the other variants: 45 or 55 is added when the
        /// value is even.
        /// </summary>
        internal
        bool OxEBB(
                string     user,
                string     key,
                ref uint hash
            )
        {
            if (user == null || key == null)
                return false;
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            if (count < 3)
                return false;
            uint value = 693014797;
            for (int i = 0; i < count; i++)
            {
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    // 33 + sb is negative for odd sb below -33. sb = -127 gives -94, which the
                    // cast turns into 4294967202.
                    value *= (uint)(33 + sb);
                    value ^= 4018069375;
                }
                else
                {
                    // 101 - sb is negative for even sb above 101. sb = 126 gives -25, which wraps
                    // to 4294967271.
                    value *= (uint)(101 - sb);
                    value ^= 3988684279;
                }
                // An even running value of 100 becomes 145, while an odd value is left as it is.
                if (value % 2 == 0)
                    value += 45;
            }
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                sbyte sb = (sbyte)bytes[i];
                if (sb % 2 != 0)
                {
                    // 65 + sb wraps for odd sb below -65. sb = -127 gives -62, which becomes
                    // 4294967234.
                    value *= (uint)(65 + sb);
                    value ^= 4158618587;
                }
                else
                {
                    // 233 + sb stays between 105 and 360, so this cast never wraps.
                    value *= (uint)(233 + sb);
                    value ^= 2129624765;
                }
                if (value % 2 == 0)
                    value += 55;
            }
            // As in Ox67C, the full uint range can be returned.
            hash = value;
            return true;
        }

        /// <summary>
        /// OxEBB plus a fixed offset, wrapping like Ox4C0.
        /// </summary>
        internal
        bool OxAE9(
                string     user,
                string     key,
                ref uint hash
            )
        {
            // A failure in OxEBB is passed straight on, and hash keeps whatever the caller
            // supplied.
            bool ok = OxEBB(user, key, ref hash);
            if (!ok)
                return false;
            // For example, an OxEBB result of 3042521688 plus 1252445608 gives 4294967296, which
            // wraps to 0.
            hash += 1252445608;
            return true;
        }

        /// <summary>
        /// Identical to OxB16 except for the offset added before masking. The two must be changed
        /// together if they are meant to stay related.
        /// </summary>
        internal
        bool Ox0BD(
                string     user,
                string     key,
                ref uint hash
            )
        {
            if (user == null || key == null)
                return false;
            byte[] bytes = Encoding.UTF8.GetBytes(user);
            int count = bytes.Length;
            if (count < 3)
                return false;
            int value = 525169288;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                if (b % 2 != 0)
                {
                    value *= 53 + b;
                    value ^= 1059264871;
                }
                else
                {
                    value *= 143 - b;
                    value ^= 763942038;
                }
                if (value % 2 != 0)
                    value += 61;
            }
            bytes = Encoding.UTF8.GetBytes(key);
            count = bytes.Length;
            for (int i = 0; i < count; i++)
            {
                byte b = bytes[i];
                if (b % 2 != 0)
                {
                    value *= 153 + b;
                    value ^= 781295474;
                }
                else
                {
                    value *= 25 + b;
                    value ^= 662792891;
                }
                if (value % 2 != 0)
                    value += 107;
            }
            // The addition uses unchecked int arithmetic, so a large value wraps negative before
            // the mask. 2000000000 plus this offset wraps to -1852296552, and the mask then gives
            // 295187096.
            value += 442670744;
            hash = (uint)(value & int.MaxValue);
            return true;
        }

        /// <summary>
        /// Tries four registry locations in turn, each with its own hasher, and stops at the first
        /// match. With no match, an evaluationState of 0 is kept without a file check. Otherwise
        /// evaluationState is taken from Utility.Ox3FD. A licensed control returns at once, so this
        /// never revokes a licence.
        /// </summary>
        internal
        void Ox959()
        {
            // Once licensed is true, every later call, including the ones made from the UserData
            // setter, returns at this point.
            if (licensed)
                return;
            string registryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]DTQbofmCbs/NWD");
            // Each StringPairCheck wraps one of the hashers above. Utility.OxEA9 receives the
            // hasher together with userData, so changing UserData can change the outcome.
            StringPairCheck hasher = new StringPairCheck(OxAE9);
            bool found = Utility.OxEA9(registryKey, 7, userData, hasher);
            // Later lookups run only while found is false, so the order of these four calls
            // decides which check is tried first.
            if (!found) {
                registryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]VJFohjoft/NWD");
                hasher = new StringPairCheck(Ox4C0);
                found = Utility.OxEA9(registryKey, 7, userData, hasher);
            }
            if (!found) {
                registryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]VJFohjoft/Dpnqmfuf");
                hasher = new StringPairCheck(OxB16);
                found = Utility.OxEA9(registryKey, 7, userData, hasher);
            }
            if (!found) {
                registryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]QCDpnqmfuf");
                hasher = new StringPairCheck(Ox0BD);
                found = Utility.OxEA9(registryKey, 7, userData, hasher);
            }
            if (!found) {
                // evaluationState can be 0 here only if an earlier call to Utility.Ox3FD returned
                // 0, because the success path below also sets licensed, which ends later calls at
                // the top.
                if (evaluationState == 0)
                    return;
                string licensePath = Utility.DecodeString("Mjdfotft]49578::1.FF54.67::.6BFF.2587849C5888");
                // The constructor reaches this call with evaluationState at 30, so the first
                // lookup that finds nothing always ends here.
                evaluationState = Utility.Ox3FD(licensePath, 103);
                return;
            }
            // Success sets both fields together. Only ApplyLicenseNotice later clears licensed.
            licensed = true;
            evaluationState = 0;
        }

        /// <summary>
        /// Writes groups and items as child elements, optionally with a prefix on their names. It
        /// returns false, writing nothing, when no groups remain after the trailing-group
        /// exclusion.
        /// </summary>
        internal
        bool Ox8A7(
            XmlTextWriter writer,
            string     prefix
            )
        {
            int groupCount = groups.Count;
            if (groupCount > 0 && groups[groupCount - 1].IsSystemGroup())
                groupCount--;
            // Returning false with nothing written lets the caller tell apart an empty result from
            // a written one.
            if (groupCount == 0)
                return false;
            // With the prefix "pb:", the element names become "pb:Group" and "pb:Item". With a
            // null or empty prefix they stay plain.
            string groupElement = "Group";
            if (!Utility.IsNullOrEmpty(prefix))
                groupElement = prefix + groupElement;
            string itemElement = "Item";
            if (!Utility.IsNullOrEmpty(prefix))
                itemElement = prefix + itemElement;
            for (int i = 0; i < groupCount; i++)
            {
                writer.WriteStartElement(groupElement);
                Group group = groups[i];
                // The prefix is also passed as mode, so Item.WriteXml adds runat="server" to each
                // item whenever the prefix is non-empty.
                bool ok = group.WriteXml(writer, prefix);
                if (!ok)
                    return false;
                Items items = group.Items;
                for (int itemCount = items.Count, j = 0; j < itemCount; j++)
                {
                    writer.WriteStartElement(itemElement);
                    Item item = items[j];
                    ok = item.WriteXml(writer, prefix);
                    if (!ok)
                        return false;
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return true;
        }

        /// <summary>
        /// MvcHtmlString.Create keeps the view from encoding the text again, so the &lt;br /&gt;
        /// tags render as line breaks.
        /// </summary>
        [Description("Renders the about information for this control.")]
        public MvcHtmlString RenderAbout()
        {
            // About uses CRLF line breaks, so they are turned into HTML breaks for display.
            return MvcHtmlString.Create(About.Replace("\r\n", "<br />"));
        }

        [Description("Renders the required code for this control instance.")]
        public MvcHtmlString RenderControl()
        {
            // Each call builds a fresh Script with the current generatedPrefix, so every render
            // starts from empty output.
            Script output = new Script(null, generatedPrefix);
            // Render can change this control: it may add a placeholder group, recolour the buttons
            // and apply the licence notice.
            Render(output);
            return MvcHtmlString.Create(output.GetText());
        }

        /// <summary>
        /// Reset must run first because it creates the collections and fonts. evaluationState
        /// starts at 30 so that, without a licence, Ox959 consults Ox3FD; with 0 it would skip that
        /// step.
        /// </summary>
        public PanelBar()
        {
            // Reset builds the collections and fonts, so it must run before anything reads them.
            Reset();
            licensed = false;
            evaluationState = 30;
            hideBranding = false;
            // The licence check runs once here with userData null, and again each time UserData is
            // assigned.
            Ox959();
        }

        /// <summary>
        /// The setter has no range check. Zero and negative heights are stored as given, from code,
        /// from XML or from the stream.
        /// </summary>
        [Description("Gets or sets the height of the Web server control.")]
        [Category("Layout")]
        [DefaultValue(300)]
        public virtual int Height
        {
            get { return height; }
            set { height = value; }
        }

        [Description("Gets or sets the width of the Web server control.")]
        [Category("Layout")]
        [DefaultValue(125)]
        public virtual int Width
        {
            get { return width; }
            set { width = value; }
        }

        [Description("Returns about information for the panelbar control.")]
        [Browsable(false)]
        public virtual string About
        {
            get
            {
                string status;
                // The checks run in order, so licensed wins over any evaluationState, and 0 and -1
                // win over the Utility.OxB13 test.
                if (licensed) {
                    status = Utility.DecodeString("Mjdfotfe");
                } else if (evaluationState == 0) {
                    status = Utility.DecodeString("Fwbmvbujpo");
                } else if (evaluationState == -1) {
                    status = Utility.DecodeString("Usjbm");
                } else if (Utility.OxB13 == 0) {
                    status = Utility.DecodeString("Fyqjsfe");
                } else {
                    status = Utility.DecodeString("Op!Mjdfotf");
                }
                // The framework label and the bitness are filled into the fourth line of the text
                // below.
                string frameworkVersion = "MVC 2";
                string bitness = "32";
                // IntPtr.Size is 8 only in a 64-bit process.
                if (IntPtr.Size == 8) {
                    bitness = "64";
                }
                // The version shown is built from the literal 7 and 0, and the build number comes
                // from Utility.Build.
                return(
                       string.Format(
                           "Norsarex PanelBar for {0}\r\n"+
                               "Version {1}.{2} - Build {3} ({4})\r\n"+
                               "Designed for ASP.NET {5} ({6}-bit)\r\n"+
                               "Copyright (c) 2000-2024 Norsarex, Inc.",
                               "ASP.NET MVC",
                               7, 0, Utility.Build, status, frameworkVersion, bitness
                           ) );
            }
        }

        [Description("Returns/sets the user data of the panelbar control.")]
        [Browsable(false)]
        public virtual object UserData
        {
            // Once licensed, Ox959 returns at once, so later assignments still re-run
            // CheckBranding but no longer change the licence state.
            get { return userData; }
            // Setting user data re-runs the licence lookup and the branding check, since both
            // depend on userData.
            set { userData = value; Ox959(); CheckBranding(); }
        }

        [Description("Returns the groups collection object.")]
        [Browsable(false)]
        public virtual Groups Groups
        {
            // Returns the live collection. Adding or removing groups through it changes what is
            // saved and rendered.
            get { return groups; }
        }

        [Description("Returns the button font object.")]
        [Category("Objects")]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)]
        public virtual ButtonFont ButtonFont
        {
            // There is no setter. Font settings are changed through the returned object, and Reset
            // swaps in a new one.
            get { return buttonFont; }
        }

        [Description("Returns the item font object.")]
        [Category("Objects")]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)]
        public virtual ItemFont ItemFont
        {
            get { return itemFont; }
        }

        [Description("Returns the item hover font object.")]
        [Category("Objects")]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)]
        public virtual ItemHoverFont ItemHoverFont
        {
            get { return itemHoverFont; }
        }

        [Description("Returns/sets the left position of the panelbar control.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public virtual int Left
        {
            // Left, Top and ZIndex go through plain setters with no checks.
            get { return left; }
            set { left = value; }
        }

        [Description("Returns/sets the top position of the panelbar control.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public virtual int Top
        {
            get { return top; }
            set { top = value; }
        }

        [Description("Returns/sets the z-index position of the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public virtual int ZIndex
        {
            get { return zIndex; }
            set { zIndex = value; }
        }

        [Description("Returns/sets the section height of the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(32)]
        public virtual int SectionHeight
        {
            get { return sectionHeight; }
            set { sectionHeight = value; }
        }

        [Description("Returns/sets the item spacing for the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(10)]
        public virtual int ItemSpacing
        {
            get { return itemSpacing; }
            set { itemSpacing = value; }
        }

        [Description("Returns/sets the icon width for the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(32)]
        public virtual int IconWidth
        {
            get { return iconWidth; }
            set { iconWidth = value; }
        }

        [Description("Returns/sets the icon height for the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(32)]
        public virtual int IconHeight
        {
            get { return iconHeight; }
            set { iconHeight = value; }
        }

        [Description("Returns/sets the position type of the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue("relative")]
        public virtual string Position
        {
            // Position is stored after NormalizeString, with no check against a list of values.
            get { return position; }
            set { position = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the group selected in the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("0")]
        public virtual string GroupSelected
        {
            // Any text is accepted as the key. AdjustedSelectedIndex falls back to the first group
            // if it matches nothing.
            get { return groupSelected; }
            set { groupSelected = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the outer highlight color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("#ffffff")]
        public virtual string OuterHighlightColor
        {
            get { return outerHighlightColor; }
            set { outerHighlightColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the outer shadow color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("#808080")]
        public virtual string OuterShadowColor
        {
            get { return outerShadowColor; }
            set { outerShadowColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the inner highlight color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("#d4d0c8")]
        public virtual string InnerHighlightColor
        {
            get { return innerHighlightColor; }
            set { innerHighlightColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the inner shadow color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("#404040")]
        public virtual string InnerShadowColor
        {
            get { return innerShadowColor; }
            set { innerShadowColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the background color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("#808080")]
        public virtual string BackgroundColor
        {
            // When the panel has no groups, Render copies this colour into all five button colour
            // fields.
            get { return backgroundColor; }
            set { backgroundColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the background image of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the background image of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ButtonBackgroundImage
        {
            get { return buttonBackgroundImage; }
            set { buttonBackgroundImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the outer highlight color of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("#d4d0c8")]
        public virtual string ButtonOuterHighlightColor
        {
            get { return buttonOuterHighlightColor; }
            set { buttonOuterHighlightColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the outer shadow color of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("#404040")]
        public virtual string ButtonOuterShadowColor
        {
            get { return buttonOuterShadowColor; }
            set { buttonOuterShadowColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the inner highlight color of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("#ffffff")]
        public virtual string ButtonInnerHighlightColor
        {
            get { return buttonInnerHighlightColor; }
            set { buttonInnerHighlightColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the inner shadow color of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("#808080")]
        public virtual string ButtonInnerShadowColor
        {
            get { return buttonInnerShadowColor; }
            set { buttonInnerShadowColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the color of the group buttons.")]
        [Category("Appearance")]
        [DefaultValue("#d4d0c8")]
        public virtual string ButtonColor
        {
            get { return buttonColor; }
            set { buttonColor = Utility.NormalizeString(value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string ClearPixelImage
        {
            // Hidden from designers and from XML, but saved in the binary stream.
            get { return clearPixelImage; }
            set { clearPixelImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the loading text for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("Loading PanelBar...")]
        public virtual string LoadingText
        {
            get { return loadingText; }
            set { loadingText = Utility.NormalizeString(value); }
        }

        [Description("Generates panelbar source code.")]
        public virtual string GeneratePanelBar(
            GenerateConstants type
            ) {
            // ApplyLicenseNotice runs before the type check, so even a call that throws for a bad
            // type has already applied the notice.
            ApplyLicenseNotice();
            // Only 0 and 1 are accepted. DetectBrowser may then replace the requested type, so
            // callers cannot force BasicHTML when an agent is set.
            if (type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
                throw new Exception("Invalid parameter value");
            DetectBrowser(ref type);
            Script output = new Script(null, generatedPrefix);
            // Only the markup is produced here. GenerateStyleSheet and GenerateJavaScript return
            // the CSS and the initialization separately.
            BuildFile.GenerateHTML(this, type, output);
            return output.GetText();
        }

        [Description("Generates style sheet source code.")]
        public virtual string GenerateStyleSheet()
        {
            // No browser detection is needed here, since GenerateCSS takes no browser type.
            ApplyLicenseNotice();
            Script output = new Script(null, generatedPrefix);
            BuildFile.GenerateCSS(this, output);
            return output.GetText();
        }

        [Description("Generates java script source code.")]
        public virtual string GenerateJavaScript(
            GenerateConstants type
            ) {
            ApplyLicenseNotice();
            if (type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
                throw new Exception("Invalid parameter value");
            DetectBrowser(ref type);
            Script output = new Script(null, generatedPrefix);
            // Produces only the initialization for the detected or requested type, without CSS or
            // markup.
            BuildFile.GenerateInitialization(this, type, output);
            return output.GetText();
        }

        [Description("Generates on-load event source code.")]
        public virtual string GenerateOnLoadEvent()
        {
            ApplyLicenseNotice();
            // GenerateShow receives this control and its string is returned directly, with no
            // Script object involved.
            return BuildFile.GenerateShow(this);
        }

        [Description("Generates on-resize event source code.")]
        public virtual string GenerateOnResizeEvent()
        {
            ApplyLicenseNotice();
            // GenerateRefresh, like GenerateShow, receives the control after the licence notice
            // has been applied.
            return BuildFile.GenerateRefresh(this);
        }

        [Description("Loads the panelbar state from the specified file.")]
        public virtual void LoadState(
            string file)
        {
            // FileShare.ReadWrite lets other handles read and write the file while it is open
            // here. The using block closes it even when an exception is thrown.
            using (FileStream fileStream = new FileStream(file, FileMode.Open,
                                    FileAccess.Read, FileShare.ReadWrite))
            {
                // The signature is read as a plain int before ReadState reads its own header.
                int signature = 0;
                bool ok = Utility.ReadInt(fileStream, ref signature);
                // The file starts with an int signature. -1789118871 is the SaveState value
                // 2505848425 viewed as a signed int (2505848425 − 4294967296).
                if (ok && signature == -1789118871)
                    ok = ReadState(fileStream);
                else
                    ok = false;
                // A wrong signature and a failed read both end in the same exception, so the
                // message does not say which happened.
                if (!ok)
                    throw new Exception("File I/O error occurred");
            }
        }

        [Description("Loads the panelbar state from the specified stream.")]
        public virtual void LoadState(
            Stream stream)
        {
            // The caller's stream is neither closed nor rewound. Reading starts at its current
            // position.
            int signature = 0;
            bool ok = Utility.ReadInt(stream, ref signature);
            if (ok && signature == -1789118871)
                ok = ReadState(stream);
            else
                ok = false;
            if (!ok)
                throw new Exception("Stream I/O error occurred");
        }

        [Description("Saves the panelbar state to the specified file.")]
        public virtual void SaveState(
            string file)
        {
            // FileMode.Create truncates an existing file, so a failure while writing leaves a
            // shortened file, not the old contents.
            using (FileStream fileStream = new FileStream(file, FileMode.Create,
                                    FileAccess.Write, FileShare.ReadWrite))
            {
                // Written as an int first so that LoadState can reject a file before ReadState
                // looks at it.
                uint signature      = 2505848425u;
                // The cast reinterprets the bits and never changes them, so LoadState's signed
                // comparison matches.
                bool ok = Utility.WriteInt(fileStream, (int)signature);
                if (ok)
                    ok = WriteState(fileStream);
                if (!ok)
                    throw new Exception("File I/O error occurred");
            }
        }

        [Description("Saves the panelbar state to the specified stream.")]
        public virtual void SaveState(
            Stream stream)
        {
            // The stream is written from its current position and left open for the caller.
            uint signature      = 2505848425u;
            bool ok = Utility.WriteInt(stream, (int)signature);
            if (ok)
                ok = WriteState(stream);
            if (!ok)
                throw new Exception("Stream I/O error occurred");
        }

        /// <summary>
        /// Also replaces Groups and the font objects with new instances, so references taken
        /// earlier no longer affect this control. Width and Height go through their virtual
        /// properties.
        /// </summary>
        [Description("Resets the panelbar control to the default state.")]
        public virtual void Reset()
        {
            // licensed, evaluationState and hideBranding are not touched here, so a reset keeps
            // the licence state.
            userData          = null;
            // The old Groups object is dropped, not cleared, so a reference to it taken earlier
            // keeps its contents but no longer belongs to this control.
            groups            = new Groups();
            buttonFont        = new ButtonFont();
            itemFont          = new ItemFont();
            itemHoverFont     = new ItemHoverFont();
            left              = 0;
            top               = 0;
            zIndex            = 0;
            // Width is set through the property. A subclass override therefore sees the default as
            // it is assigned.
            Width             = 125;
            sectionHeight     = 32;
            itemSpacing       = 10;
            iconWidth         = 32;
            iconHeight        = 32;
            position          = "relative";
            groupSelected     = "0";
            outerHighlightColor       = "#ffffff";
            outerShadowColor          = "#808080";
            innerHighlightColor       = "#d4d0c8";
            innerShadowColor          = "#404040";
            backgroundColor           = "#808080";
            backgroundImage           = null;
            buttonBackgroundImage     = null;
            buttonOuterHighlightColor = "#d4d0c8";
            buttonOuterShadowColor    = "#404040";
            buttonInnerHighlightColor = "#ffffff";
            buttonInnerShadowColor    = "#808080";
            buttonColor               = "#d4d0c8";
            clearPixelImage          = null;
            loadingText             = "Loading PanelBar...";
            // After a reset no agent is known, so DetectBrowser leaves the requested type as it is
            // until UserAgent is assigned again.
            userAgent               = null;
            borderSize              = 2;
            buttonBorderSize        = 2;
            autoSizeToFrame         = false;
            Height                  = 300;
            buttonHeight            = 0;
            scrollUpEnabledImage    = null;
            scrollUpDisabledImage   = null;
            scrollUpActiveImage     = null;
            scrollDownEnabledImage  = null;
            scrollDownDisabledImage = null;
            scrollDownActiveImage   = null;
            behaviorFlags  = BehaviorConstants.None;
            generatedPrefix           = "cspb";
            expandMode                = ExpandModeConstants.
                                        SingleGroupCalculatedHeight;
            effect                    = EffectConstants.Slide;
            iconPosition              = IconPositionConstants.Above;
            followYScroll             = false;
            groupSpacing              = 0;
            groupSpacingColor         = null;
            selectedButtonBackgroundImage = null;
            // The hover font is created later than the other three, but before anything in this
            // class reads it.
            buttonHoverFont           = new ButtonHoverFont();
            scrollMode                = ScrollModeConstants.
                                        CustomImagesOnClick;
            // HTML5 here differs from the None that ReadState gives streams older than build 83.
            docType                   = DocTypeConstants.HTML5;
            insertHandlers            = true;
            name                     = "PanelBar1";
            includeScript             = false;
            instanceScript            = false;
            serverEvents              = ServerEventsConstants.Automatic;
            dataSourceID              = "";
            localImagePath            = null;
            serverImagePath           = null;
            localURLPath              = null;
            localCompilePath          = null;
            serverIncludePath         = null;
            loaderFile                = "loader.js";
            snippetsFile              = "snippets.txt";
            basicHTMLFile             = "basic.js";
            modernDHTMLFile           = "modern.js";
            coreLibraryFile           = "panelbar.js";
        }

        [Description("Loads the panelbar xml from the specified file.")]
        public virtual void LoadXml(
            string file)
        {
            // XmlTextReader opens the file itself, and the finally block closes it whether
            // ReadPanelBar returns normally or throws.
            XmlTextReader reader = new XmlTextReader(file);
            // A null resolver stops the reader from fetching external DTDs or entities named in
            // the file.
            reader.XmlResolver = null;
            bool success;
            try
            {
                // ReadPanelBar appends groups to whatever the control already holds.
                success = ReadPanelBar(reader);
            }
            finally
            {
                reader.Close();
            }
            if ( !success )
                throw new Exception("File I/O error occurred");
        }

        [Description("Loads the panelbar xml from the specified reader.")]
        public virtual void LoadXml(
            XmlTextReader reader)
        {
            // Unlike the file overload, this one keeps the caller's reader open and leaves its
            // XmlResolver as the caller set it.
            bool success = ReadPanelBar(reader);
            if ( !success )
                throw new Exception("XmlTextReader I/O error occurred");
        }

        [Description("Saves the panelbar xml to the specified file.")]
        public virtual void SaveXml(
            string file)
        {
            // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding out of the
            // XML declaration.
            XmlTextWriter writer = new XmlTextWriter(file, null);
            bool ok = WriteXml( writer );
            // The file is closed before the result is checked, so a false result still leaves
            // whatever had been written.
            writer.Close();
            if (!ok)
                throw new Exception("File I/O error occurred");
        }

        [Description("Saves the panelbar xml to the specified writer.")]
        public virtual void SaveXml(
            XmlTextWriter writer)
        {
            // The caller's writer is not closed here, and WriteXml also switches it to indented
            // formatting.
            bool ok = WriteXml( writer );
            if (!ok)
                throw new Exception("XmlTextWriter I/O error occurred");
        }

        [Description("Returns/sets the user agent for the panelbar control.")]
        [Browsable(false)]
        public virtual string UserAgent
        {
            get { return userAgent; }
            // Assign this before rendering or generating so that DetectBrowser can choose a type.
            // It is not saved.
            set { userAgent = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the border size of the panelbar control.")]
        [Category("Layout")]
        [DefaultValue(2)]
        public virtual int BorderSize
        {
            get { return borderSize; }
            // Only 0, 1 or 2 are accepted; ReadState assigns the field directly and bypasses this
            // check.
            set {
                // For example, 3 or -1 throws, while 0, 1 and 2 are stored.
                if (value < 0 || value > 2)
                    throw new Exception("Invalid property value");
                borderSize = value;
            }
        }

        [Description("Returns/sets the border size of the group buttons.")]
        [Category("Layout")]
        [DefaultValue(2)]
        public virtual int ButtonBorderSize
        {
            get { return buttonBorderSize; }
            set {
                // The same 0 to 2 rule as BorderSize, also bypassed when ReadState assigns the
                // field.
                if (value < 0 || value > 2)
                    throw new Exception("Invalid property value");
                buttonBorderSize = value;
            }
        }

        [Description("Returns/sets whether the panelbar " +
                     "automatically resizes to fit frame.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public virtual bool AutoSizeToFrame
        {
            get { return autoSizeToFrame; }
            set { autoSizeToFrame = value; }
        }

        [Description("Returns/sets the height of the group buttons.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public virtual int ButtonHeight
        {
            // 0 is the default in Reset and in XML. The setter has no range check.
            get { return buttonHeight; }
            set { buttonHeight = value; }
        }

        [Description("Returns/sets the scroll up enabled image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollUpEnabledImage
        {
            get { return scrollUpEnabledImage; }
            // Each scroll-image property stores its value after NormalizeString. All six default
            // to null in Reset and to "" in XML.
            set { scrollUpEnabledImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the scroll up disabled image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollUpDisabledImage
        {
            get { return scrollUpDisabledImage; }
            set { scrollUpDisabledImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the scroll up active image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollUpActiveImage
        {
            get { return scrollUpActiveImage; }
            set { scrollUpActiveImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the scroll down enabled image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollDownEnabledImage
        {
            get { return scrollDownEnabledImage; }
            set { scrollDownEnabledImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the scroll down disabled image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollDownDisabledImage
        {
            get { return scrollDownDisabledImage; }
            set { scrollDownDisabledImage = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the scroll down active image for the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string ScrollDownActiveImage
        {
            get { return scrollDownActiveImage; }
            set { scrollDownActiveImage = Utility.NormalizeString(value); }
        }

        [Description("Generates include script source code.")]
        public virtual string GenerateIncludeScript(
            GenerateConstants type
            ) {
            // Returns the same full script, library initialization included, that Render writes
            // when includeScript is set and instanceScript is not.
            ApplyLicenseNotice();
            if (type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
                throw new Exception("Invalid parameter value");
            DetectBrowser(ref type);
            Script output = new Script(null, generatedPrefix);
            GenerateScript(type, false, output);
            return output.GetText();
        }

        [Description("Returns the detected web browser.")]
        [Browsable(false)]
        public virtual GenerateConstants DetectedBrowser
        {
            get {
                // -1 is the result when neither IsDesignMode nor DetectBrowser picks a browser,
                // which happens when the user agent is rejected.
                GenerateConstants browser = (GenerateConstants)(-1);
                // IsDesignMode is always false, so the else branch always runs.
                bool              detected = IsDesignMode();
                if (detected) {
                    browser = GenerateConstants.ModernDHTML;
                } else {
                    DetectBrowser(ref browser);
                }
                return browser;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual BehaviorConstants BehaviorFlags
        {
            // No range or flag check is made; any value is stored.
            get { return behaviorFlags; }
            set { behaviorFlags = value; }
        }

        [Description("Returns/sets the generated prefix for the " +
                     "panelbar source code.")]
        [Category("Behavior")]
        [DefaultValue("cspb")]
        public virtual string GeneratedPrefix
        {
            get { return generatedPrefix; }
            set {
                // The prefix is rejected when empty or when it contains any whitespace. A null
                // value throws on Length before the check.
                if (value.Length == 0)
                    throw new Exception("Invalid property value");
                for (int i = 0; i < value.Length; i++)
                    if (Char.IsWhiteSpace(value[i]))
                        throw new Exception("Invalid property value");
                generatedPrefix = Utility.NormalizeString(value);
            }
        }

        [Description("Returns/sets the expand mode of the panelbar control.")]
        [Category("Behavior")]
        [DefaultValue(ExpandModeConstants.SingleGroupCalculatedHeight)]
        public virtual ExpandModeConstants ExpandMode
        {
            get { return expandMode; }
            set {
                // Valid range is 0 to 2. Values read from a stream or by a direct field assignment
                // skip this check.
                if (value < ExpandModeConstants.SingleGroupCalculatedHeight || value > ExpandModeConstants.MultiGroupContentHeight)
                    throw new Exception("Invalid property value");
                expandMode = value;
            }
        }

        [Description("Returns/sets the display effect for the " +
                     "panelbar control.")]
        [Category("Behavior")]
        [DefaultValue(EffectConstants.Slide)]
        public virtual EffectConstants Effect
        {
            get { return effect; }
            set {
                // The accepted range runs from EffectConstants.None to Slide by the enum's numeric
                // order.
                if (value < EffectConstants.None || value > EffectConstants.Slide)
                    throw new Exception("Invalid property value");
                effect = value;
            }
        }

        [Description("Returns/sets the icon position for the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(IconPositionConstants.Above)]
        public virtual IconPositionConstants IconPosition
        {
            get { return iconPosition; }
            set {
                // The accepted range runs from Above to Right by numeric order. Values outside it
                // throw, while a cast value from the stream does not.
                if (value < IconPositionConstants.Above || value > IconPositionConstants.Right)
                    throw new Exception("Invalid property value");
                iconPosition = value;
            }
        }

        [Description("Returns/sets whether the panelbar follows " +
                     "the vertical scrollbar.")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public virtual bool FollowYScroll
        {
            get { return followYScroll; }
            set { followYScroll = value; }
        }

        [Description("Returns/sets the group spacing for the " +
                     "panelbar control.")]
        [Category("Layout")]
        [DefaultValue(0)]
        public virtual int GroupSpacing
        {
            get { return groupSpacing; }
            set { groupSpacing = value; }
        }

        [Description("Returns/sets the group spacing color of the " +
                     "panelbar control.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string GroupSpacingColor
        {
            get { return groupSpacingColor; }
            set { groupSpacingColor = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the selected background image of the " +
                     "group buttons.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public virtual string SelectedButtonBackgroundImage
        {
            get { return selectedButtonBackgroundImage; }
            set { selectedButtonBackgroundImage = Utility.NormalizeString(value); }
        }

        [Description("Returns the button hover font object.")]
        [Category("Objects")]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)]
        public virtual ButtonHoverFont ButtonHoverFont
        {
            get { return buttonHoverFont; }
        }

        [Description("Finds the item object with the specified identifier.")]
        public virtual Item FindItem(
            string identifier
            ) {
            // Unlike FindItemInGroup, a missing identifier or missing item throws here instead of
            // returning null.
            if (identifier == null)
                throw new Exception("Identifier is null");
            // Groups are searched in order, and only their direct items. When the same ID occurs
            // in two groups, the item in the earlier group is returned.
            for (int count = groups.Count, i = 0; i < count; i++)
            {
                Group group = groups[i];
                Item item = FindItemInGroup(group, identifier);
                if (item != null)
                    return item;
            }
            throw new Exception("Item not found");
        }

        [Description("Returns/sets the scroll mode of the panelbar control.")]
        [Category("Behavior")]
        [DefaultValue(ScrollModeConstants.CustomImagesOnClick)]
        public virtual ScrollModeConstants ScrollMode
        {
            get { return scrollMode; }
            set {
                // The range runs from CustomImagesOnClick to BrowserScrollBar by numeric order.
                if (value < ScrollModeConstants.CustomImagesOnClick || value > ScrollModeConstants.BrowserScrollBar)
                    throw new Exception("Invalid property value");
                scrollMode = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual DocTypeConstants DocType
        {
            get { return docType; }
            set {
                // The accepted range is None to HTML5. The default is HTML5 in Reset and in XML,
                // but None for older streams.
                if (value < DocTypeConstants.None || value > DocTypeConstants.HTML5)
                    throw new Exception("Invalid property value");
                docType = value;
            }
        }

        [Description("Returns/sets whether the panelbar " +
                     "automatically inserts event handlers.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        [Browsable(false)]
        public virtual bool InsertHandlers
        {
            // Saved only in XML, with true as the default. The binary stream leaves it unchanged.
            get { return insertHandlers; }
            set { insertHandlers = value; }
        }

        [Description("Returns/sets the control name for the panelbar " +
                     "source code.")]
        [Category("Behavior")]
        [DefaultValue("PanelBar1")]
        public virtual string Name
        {
            get { return name; }
            set {
                // Same rules as GeneratedPrefix: the name must be non-empty and free of
                // whitespace.
                if (value.Length == 0)
                    throw new Exception("Invalid property value");
                for (int i = 0; i < value.Length; i++)
                    if (Char.IsWhiteSpace(value[i]))
                        throw new Exception("Invalid property value");
                name = Utility.NormalizeString(value);
            }
        }

        [Description("Generates instance script source code.")]
        public virtual string GenerateInstanceScript(
            GenerateConstants type
            ) {
            // The same as GenerateIncludeScript, except that the library initialization is left
            // out.
            ApplyLicenseNotice();
            if (type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
                throw new Exception("Invalid parameter value");
            DetectBrowser(ref type);
            Script output = new Script(null, generatedPrefix);
            GenerateScript(type, true, output);
            return output.GetText();
        }

        [Description("Returns/sets whether the panelbar " +
                     "renders include script source code.")]
        [Category("DotNet")]
        [DefaultValue(false)]
        public virtual bool IncludeScript
        {
            get { return includeScript; }
            // Render uses the script form only when this or InstanceScript is true, and otherwise
            // writes a plain style block and markup.
            set { includeScript = value; }
        }

        [Description("Returns/sets whether the panelbar " +
                     "renders instance script source code.")]
        [Category("DotNet")]
        [DefaultValue(false)]
        public virtual bool InstanceScript
        {
            get { return instanceScript; }
            set { instanceScript = value; }
        }

        [Description("Returns/sets the local image path for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("")]
        public virtual string LocalImagePath
        {
            get { return localImagePath; }
            // These path and file-name properties are saved in both formats and normalized on set.
            // Nothing in this class reads them while rendering.
            set { localImagePath = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the server image path for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("")]
        public virtual string ServerImagePath
        {
            get { return serverImagePath; }
            set { serverImagePath = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the local url path for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("")]
        public virtual string LocalURLPath
        {
            get { return localURLPath; }
            set { localURLPath = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the local compile path for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("")]
        public virtual string LocalCompilePath
        {
            get { return localCompilePath; }
            set { localCompilePath = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the server include path for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("")]
        public virtual string ServerIncludePath
        {
            get { return serverIncludePath; }
            set { serverIncludePath = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the loader file for the panelbar control.")]
        [Category("Studio")]
        [DefaultValue("loader.js")]
        public virtual string LoaderFile
        {
            get { return loaderFile; }
            // The default "loader.js" is also what ReadState gives streams older than build 52.
            set { loaderFile = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the snippets file for the panelbar control.")]
        [Category("Studio")]
        [DefaultValue("snippets.txt")]
        public virtual string SnippetsFile
        {
            get { return snippetsFile; }
            set { snippetsFile = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the basic html file for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("basic.js")]
        public virtual string BasicHTMLFile
        {
            get { return basicHTMLFile; }
            // The three script-file names default to "basic.js", "modern.js" and "panelbar.js",
            // here, in Reset and for streams older than build 106.
            set { basicHTMLFile = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the modern dhtml file for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("modern.js")]
        public virtual string ModernDHTMLFile
        {
            get { return modernDHTMLFile; }
            set { modernDHTMLFile = Utility.NormalizeString(value); }
        }

        [Description("Returns/sets the core library file for the " +
                     "panelbar control.")]
        [Category("Studio")]
        [DefaultValue("panelbar.js")]
        public virtual string CoreLibraryFile
        {
            get { return coreLibraryFile; }
            set { coreLibraryFile = Utility.NormalizeString(value); }
        }
    }
}
