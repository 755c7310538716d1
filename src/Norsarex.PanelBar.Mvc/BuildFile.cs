/*
 * Turns a PanelBar's settings into page output, written in three parts to one Script writer.
 * GenerateCSS writes the style rules, and in ModernDHTML mode GenerateInitialization writes the
 * shared browser script. GenerateHTML writes the markup, a hidden JSON settings block and a small
 * per-bar script defining ShowSection, SetHeight and Refresh. The class names and element ids
 * written here are the ones the script builds from its own constants, so the three parts must
 * change together. GenerateShow and GenerateRefresh return one-line calls to the per-bar
 * functions.
 */
using System;

namespace Norsarex.PanelBar.Mvc
{
	internal class BuildFile
	{
		/// <summary>
		/// Writes one rule per element class in a fixed order. Every rule text ends with "}.", so
		/// the next class name written through WritePrefixed becomes the next selector, and the
		/// opening Write(".") supplies the first dot. A setting either switches a value inside a
		/// rule or, as for GroupSpacing, ItemSpacing and Items, changes the rule body to hide the
		/// element or leave the body empty.
		/// </summary>
		internal static void GenerateCSS(PanelBar oPanelBar, Script oResponseWriter)
		{
			string sGeneratedPrefix = oPanelBar.GeneratedPrefix;

			bool bAutoSizeToFrame = oPanelBar.AutoSizeToFrame;
			string sBackgroundImage = oPanelBar.BackgroundImage;
			int iBorderSize = oPanelBar.BorderSize;
			string sBackgroundColor = oPanelBar.BackgroundColor;
			string sButtonBackgroundImage = oPanelBar.ButtonBackgroundImage;
			int iButtonBorderSize = oPanelBar.ButtonBorderSize;
			string sButtonColor = oPanelBar.ButtonColor;
			ExpandModeConstants eExpandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
			eExpandMode = oPanelBar.ExpandMode;
			int iButtonHeight = oPanelBar.ButtonHeight;
			string sButtonInnerHighlightColor = oPanelBar.ButtonInnerHighlightColor;
			string sButtonInnerShadowColor = oPanelBar.ButtonInnerShadowColor;
			string sButtonOuterHighlightColor = oPanelBar.ButtonOuterHighlightColor;
			string sButtonOuterShadowColor = oPanelBar.ButtonOuterShadowColor;
			int iGroupSpacing = oPanelBar.GroupSpacing;
			string sGroupSpacingColor = oPanelBar.GroupSpacingColor;
			int iIconHeight = oPanelBar.IconHeight;
			IconPositionConstants eIconPosition = IconPositionConstants.Above;
			eIconPosition = oPanelBar.IconPosition;
			int iIconWidth = oPanelBar.IconWidth;
			string sInnerHighlightColor = oPanelBar.InnerHighlightColor;
			string sInnerShadowColor = oPanelBar.InnerShadowColor;
			int iItemSpacing = oPanelBar.ItemSpacing;
			int iLeft = oPanelBar.Left;
			string sLocalImagePath = oPanelBar.LocalImagePath;
			string sOuterHighlightColor = oPanelBar.OuterHighlightColor;
			string sOuterShadowColor = oPanelBar.OuterShadowColor;
			string sPosition = oPanelBar.Position;
			string sScrollDownActiveImage = oPanelBar.ScrollDownActiveImage;
			string sScrollDownDisabledImage = oPanelBar.ScrollDownDisabledImage;
			string sScrollDownEnabledImage = oPanelBar.ScrollDownEnabledImage;
			ScrollModeConstants eScrollMode = ScrollModeConstants.CustomImagesOnClick;
			eScrollMode = oPanelBar.ScrollMode;
			string sScrollUpActiveImage = oPanelBar.ScrollUpActiveImage;
			string sScrollUpDisabledImage = oPanelBar.ScrollUpDisabledImage;
			string sScrollUpEnabledImage = oPanelBar.ScrollUpEnabledImage;
			string sSelectedButtonBackgroundImage = oPanelBar.SelectedButtonBackgroundImage;
			string sServerImagePath = oPanelBar.ServerImagePath;
			int iTop = oPanelBar.Top;
			int iWidth = oPanelBar.Width;
			int iZIndex = oPanelBar.ZIndex;

			// Image URLs use the local path only in design mode without a studio licence, and the
			// server path otherwise. An empty chosen path leaves sImagePath null. GenerateHTML
			// repeats the same choice, so CSS and markup images share one base.
			string sImagePath = null;
			if (oPanelBar.IsDesignMode() && !oPanelBar.IsLicensedStudio())
			{
				if (!Utility.IsNullOrEmpty(sLocalImagePath))
				{
					sImagePath = sLocalImagePath;
				}
			}
			else
			{
				if (!Utility.IsNullOrEmpty(sServerImagePath))
				{
					sImagePath = sServerImagePath;
				}
			}

			// The button font supplies the Loading box and the Button and SelectedButton rules,
			// including their padding and alignment.
			ButtonFont oButtonFont = oPanelBar.ButtonFont;
			string sButtonAlignment = oButtonFont.Alignment;
			string sButtonColor_Font = oButtonFont.Color;
			string sButtonFamily = oButtonFont.Family;
			int iButtonPaddingLeft = oButtonFont.PaddingLeft;
			int iButtonPaddingRight = oButtonFont.PaddingRight;
			string sButtonSize = oButtonFont.Size;
			string sButtonStyle = oButtonFont.Style;
			string sButtonTextDecoration = oButtonFont.TextDecoration;
			string sButtonWeight = oButtonFont.Weight;

			// Only six settings are read from the hover font. The hover rules leave out padding
			// and alignment, so a hovered button keeps those values from its normal rule.
			ButtonHoverFont oButtonHoverFont = oPanelBar.ButtonHoverFont;
			string sButtonColor_HoverFont = oButtonHoverFont.Color;
			string sButtonFamily_HoverFont = oButtonHoverFont.Family;
			string sButtonSize_HoverFont = oButtonHoverFont.Size;
			string sButtonStyle_HoverFont = oButtonHoverFont.Style;
			string sButtonTextDecoration_HoverFont = oButtonHoverFont.TextDecoration;
			string sButtonWeight_HoverFont = oButtonHoverFont.Weight;

			// The item font's colour and decoration go to ItemText, and its other settings go to
			// the Item rule.
			ItemFont oItemFont = oPanelBar.ItemFont;
			string sItemAlignment = oItemFont.Alignment;
			string sItemColor = oItemFont.Color;
			string sItemFamily = oItemFont.Family;
			int iItemPaddingLeft = oItemFont.PaddingLeft;
			int iItemPaddingRight = oItemFont.PaddingRight;
			string sItemSize = oItemFont.Size;
			string sItemStyle = oItemFont.Style;
			string sItemTextDecoration = oItemFont.TextDecoration;
			string sItemWeight = oItemFont.Weight;

			ItemHoverFont oItemHoverFont = oPanelBar.ItemHoverFont;
			string sItemColor_HoverFont = oItemHoverFont.Color;
			string sItemFamily_HoverFont = oItemHoverFont.Family;
			string sItemSize_HoverFont = oItemHoverFont.Size;
			string sItemStyle_HoverFont = oItemHoverFont.Style;
			string sItemTextDecoration_HoverFont = oItemHoverFont.TextDecoration;
			string sItemWeight_HoverFont = oItemHoverFont.Weight;

			// The Loading box has 3px padding and a 2px border on each side, so 2 * 5 is
			// subtracted to keep its outer width at Width: Width 200 gives a 190px box. A negative
			// result is clamped to 0.
			int iTableWidth = iWidth - 2 * 5;
			if (iTableWidth < 0)
			{
				iTableWidth = 0;
			}

			// The button table sits inside both the bar borders and the button borders, each
			// counted as many pixels per side as its size setting. Width 200 with BorderSize 2 and
			// ButtonBorderSize 2 gives 200 - 2 * (2 + 2) = 192.
			int iGroupWidth = iWidth - 2 * (iBorderSize + iButtonBorderSize);
			if (iGroupWidth < 0)
			{
				iGroupWidth = 0;
			}

			// Groups sit inside the bar borders only, so the same example gives 196.
			int iScrollWidth = iWidth - 2 * iBorderSize;
			if (iScrollWidth < 0)
			{
				iScrollWidth = 0;
			}

			// Generate the CSS

			// write out the start delimiter
			oResponseWriter.Write("\r\n");

			// The banner comment is skipped when IsLicensed72 is true. Otherwise IsLicensedStudio
			// picks one of two texts, both carrying Utility.Build.
			if (!oPanelBar.IsLicensed72())
			{
				if (oPanelBar.IsLicensedStudio())
				{
					oResponseWriter.Write("/* Norsarex PanelBar Studio - Build ");
					oResponseWriter.WriteInt(Utility.Build);
					oResponseWriter.Write(" - CSS Definitions */\r\n");
				}
				else
				{
					oResponseWriter.Write("/* Norsarex PanelBar for ");
					oResponseWriter.Write("ASP.NET MVC");
					oResponseWriter.Write(" - Build ");
					oResponseWriter.WriteInt(Utility.Build);
					oResponseWriter.Write(" - CSS Definitions */\r\n");
				}
			}

			// write out the CSS standard styles & logic
			oResponseWriter.Write(".");
			// The Reset rule gives the bar and all it contains content-box sizing, normal line
			// height, zero margin and padding and no max-width. The width sums above depend on
			// those values.
			oResponseWriter.WritePrefixed("Reset,.");
			oResponseWriter.WritePrefixed("Reset *,.");
			oResponseWriter.WritePrefixed("Reset input{box-sizing:content-box;line-height:normal;margin:0px;max-width:none;padding:0px;}.");
			oResponseWriter.WritePrefixed("PanelBar{");
			// Without AutoSizeToFrame the bar is an inline block sized by the widths below; with
			// it, the div stays a block.
			if (!bAutoSizeToFrame)
			{
				oResponseWriter.Write("display:inline-block;");
			}
			// A zero font size on the container stops white space between inline children from
			// taking room; text sizes come from the font rules.
			oResponseWriter.Write("font-size:0px;left:");
			oResponseWriter.WriteInt(iLeft);
			oResponseWriter.Write("px;-moz-user-select:none;-ms-user-select:none;-webkit-user-select:none;position:");
			oResponseWriter.Write(sPosition);
			oResponseWriter.Write(";top:");
			oResponseWriter.WriteInt(iTop);
			oResponseWriter.Write("px;z-index:");
			oResponseWriter.WriteInt(iZIndex);
			oResponseWriter.Write(";}.");

			// The Loading box shows LoadingText in the button colours until the script first opens
			// a group. At that point the script hides this box and shows the OuterBorder block.
			oResponseWriter.WritePrefixed("Loading{background-color:");
			oResponseWriter.WriteColor(sButtonColor);
			oResponseWriter.Write(";border-color:");
			oResponseWriter.WriteColor(sOuterShadowColor);
			oResponseWriter.Write(";border-style:solid;border-width:2px;color:");
			oResponseWriter.WriteColor(sButtonColor_Font);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sButtonFamily);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sButtonSize);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sButtonStyle);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sButtonWeight);
			oResponseWriter.Write(";padding:3px;text-align:");
			oResponseWriter.Write(sButtonAlignment);
			oResponseWriter.Write(";text-decoration:");
			oResponseWriter.Write(sButtonTextDecoration);
			oResponseWriter.Write(";");
			if (!bAutoSizeToFrame)
			{
				oResponseWriter.Write("width:");
				oResponseWriter.WriteInt(iTableWidth);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("}.");

			// Each bar border layer is either 1px or absent: BorderSize 0 draws none, 1 draws the
			// outer layer only, and 2 or more draws both. Shadow colours go top and left,
			// highlights right and bottom. The outer layer starts hidden until the first opening.
			oResponseWriter.WritePrefixed("OuterBorder{border-top-color:");
			oResponseWriter.WriteColor(sOuterShadowColor);
			oResponseWriter.Write(";border-right-color:");
			oResponseWriter.WriteColor(sOuterHighlightColor);
			oResponseWriter.Write(";border-bottom-color:");
			oResponseWriter.WriteColor(sOuterHighlightColor);
			oResponseWriter.Write(";border-left-color:");
			oResponseWriter.WriteColor(sOuterShadowColor);
			oResponseWriter.Write(";border-style:solid;border-width:");
			if (iBorderSize < 1)
			{
				oResponseWriter.Write("0");
			}
			else
			{
				oResponseWriter.Write("1");
			}
			oResponseWriter.Write("px;display:none;}.");

			oResponseWriter.WritePrefixed("InnerBorder{border-top-color:");
			oResponseWriter.WriteColor(sInnerShadowColor);
			oResponseWriter.Write(";border-right-color:");
			oResponseWriter.WriteColor(sInnerHighlightColor);
			oResponseWriter.Write(";border-bottom-color:");
			oResponseWriter.WriteColor(sInnerHighlightColor);
			oResponseWriter.Write(";border-left-color:");
			oResponseWriter.WriteColor(sInnerShadowColor);
			oResponseWriter.Write(";border-style:solid;border-width:");
			if (iBorderSize < 2)
			{
				oResponseWriter.Write("0");
			}
			else
			{
				oResponseWriter.Write("1");
			}
			oResponseWriter.Write("px;}.");

			// Button borders use the same 0, 1 and 2 thresholds with ButtonBorderSize. Their
			// colours are the reverse: highlight on top and left, shadow on right and bottom.
			oResponseWriter.WritePrefixed("ButtonOuterBorder{border-top-color:");
			oResponseWriter.WriteColor(sButtonOuterHighlightColor);
			oResponseWriter.Write(";border-right-color:");
			oResponseWriter.WriteColor(sButtonOuterShadowColor);
			oResponseWriter.Write(";border-bottom-color:");
			oResponseWriter.WriteColor(sButtonOuterShadowColor);
			oResponseWriter.Write(";border-left-color:");
			oResponseWriter.WriteColor(sButtonOuterHighlightColor);
			oResponseWriter.Write(";border-style:solid;border-width:");
			if (iButtonBorderSize < 1)
			{
				oResponseWriter.Write("0");
			}
			else
			{
				oResponseWriter.Write("1");
			}
			oResponseWriter.Write("px;}.");

			oResponseWriter.WritePrefixed("ButtonInnerBorder{border-top-color:");
			oResponseWriter.WriteColor(sButtonInnerHighlightColor);
			oResponseWriter.Write(";border-right-color:");
			oResponseWriter.WriteColor(sButtonInnerShadowColor);
			oResponseWriter.Write(";border-bottom-color:");
			oResponseWriter.WriteColor(sButtonInnerShadowColor);
			oResponseWriter.Write(";border-left-color:");
			oResponseWriter.WriteColor(sButtonInnerHighlightColor);
			oResponseWriter.Write(";border-style:solid;border-width:");
			if (iButtonBorderSize < 2)
			{
				oResponseWriter.Write("0");
			}
			else
			{
				oResponseWriter.Write("1");
			}
			oResponseWriter.Write("px;}.");

			// With AutoSizeToFrame the button table fills the bar; otherwise it takes the group
			// width worked out above.
			oResponseWriter.WritePrefixed("ButtonContainer{background-color:");
			oResponseWriter.WriteColor(sButtonColor);
			oResponseWriter.Write(";border:0px;border-spacing:0px;cursor:pointer;width:");
			if (bAutoSizeToFrame)
			{
				oResponseWriter.Write("100%");
			}
			else
			{
				oResponseWriter.WriteInt(iGroupWidth);
				oResponseWriter.Write("px");
			}
			oResponseWriter.Write(";}.");

			// The button image name goes to WriteImageUrl together with the chosen path. A height
			// is written only for a positive ButtonHeight, so 0 leaves the height to the content.
			oResponseWriter.WritePrefixed("Button{background-image:");
			oResponseWriter.WriteImageUrl(sImagePath, sButtonBackgroundImage);
			oResponseWriter.Write(";color:");
			oResponseWriter.WriteColor(sButtonColor_Font);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sButtonFamily);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sButtonSize);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sButtonStyle);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sButtonWeight);
			oResponseWriter.Write(";");
			if (iButtonHeight > 0)
			{
				oResponseWriter.Write("height:");
				oResponseWriter.WriteInt(iButtonHeight);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("padding-right:");
			oResponseWriter.WriteInt(iButtonPaddingRight);
			oResponseWriter.Write("px;padding-left:");
			oResponseWriter.WriteInt(iButtonPaddingLeft);
			oResponseWriter.Write("px;text-align:");
			oResponseWriter.Write(sButtonAlignment);
			oResponseWriter.Write(";text-decoration:");
			oResponseWriter.Write(sButtonTextDecoration);
			oResponseWriter.Write(";width:100%;}.");

			// The hover rule repeats the background and height but not padding or alignment, which
			// the Button rule still applies to the hovered cell.
			oResponseWriter.WritePrefixed("Button:hover{background-image:");
			oResponseWriter.WriteImageUrl(sImagePath, sButtonBackgroundImage);
			oResponseWriter.Write(";color:");
			oResponseWriter.WriteColor(sButtonColor_HoverFont);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sButtonFamily_HoverFont);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sButtonSize_HoverFont);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sButtonStyle_HoverFont);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sButtonWeight_HoverFont);
			oResponseWriter.Write(";");
			if (iButtonHeight > 0)
			{
				oResponseWriter.Write("height:");
				oResponseWriter.WriteInt(iButtonHeight);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("text-decoration:");
			oResponseWriter.Write(sButtonTextDecoration_HoverFont);
			oResponseWriter.Write(";width:100%;}.");

			// The script swaps a button cell between the Button and SelectedButton classes as
			// groups open and close. An empty SelectedButtonBackgroundImage falls back to the
			// normal button image, here and in the hover rule below.
			oResponseWriter.WritePrefixed("SelectedButton{background-image:");
			if (!Utility.IsNullOrEmpty(sSelectedButtonBackgroundImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sSelectedButtonBackgroundImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl(sImagePath, sButtonBackgroundImage);
			}
			oResponseWriter.Write(";color:");
			oResponseWriter.WriteColor(sButtonColor_Font);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sButtonFamily);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sButtonSize);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sButtonStyle);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sButtonWeight);
			oResponseWriter.Write(";");
			if (iButtonHeight > 0)
			{
				oResponseWriter.Write("height:");
				oResponseWriter.WriteInt(iButtonHeight);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("padding-right:");
			oResponseWriter.WriteInt(iButtonPaddingRight);
			oResponseWriter.Write("px;padding-left:");
			oResponseWriter.WriteInt(iButtonPaddingLeft);
			oResponseWriter.Write("px;text-align:");
			oResponseWriter.Write(sButtonAlignment);
			oResponseWriter.Write(";text-decoration:");
			oResponseWriter.Write(sButtonTextDecoration);
			oResponseWriter.Write(";width:100%;}.");

			oResponseWriter.WritePrefixed("SelectedButton:hover{background-image:");
			if (!Utility.IsNullOrEmpty(sSelectedButtonBackgroundImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sSelectedButtonBackgroundImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl(sImagePath, sButtonBackgroundImage);
			}
			oResponseWriter.Write(";color:");
			oResponseWriter.WriteColor(sButtonColor_HoverFont);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sButtonFamily_HoverFont);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sButtonSize_HoverFont);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sButtonStyle_HoverFont);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sButtonWeight_HoverFont);
			oResponseWriter.Write(";");
			if (iButtonHeight > 0)
			{
				oResponseWriter.Write("height:");
				oResponseWriter.WriteInt(iButtonHeight);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("text-decoration:");
			oResponseWriter.Write(sButtonTextDecoration_HoverFont);
			oResponseWriter.Write(";width:100%;}.");

			// Groups start hidden, and the script shows them and sets their height when opening
			// them. Without AutoSizeToFrame their width is iScrollWidth.
			oResponseWriter.WritePrefixed("Group{background-color:");
			oResponseWriter.WriteColor(sBackgroundColor);
			oResponseWriter.Write(";background-image:");
			oResponseWriter.WriteImageUrl(sImagePath, sBackgroundImage);
			oResponseWriter.Write(";display:none;overflow:hidden;");
			if (!bAutoSizeToFrame)
			{
				oResponseWriter.Write("width:");
				oResponseWriter.WriteInt(iScrollWidth);
				oResponseWriter.Write("px;");
			}
			oResponseWriter.Write("}.");

			// A positive GroupSpacing gives a bar of that height in GroupSpacingColor between
			// groups; 0 or less hides the spacer divs.
			oResponseWriter.WritePrefixed("GroupSpacing{ ");
			if (iGroupSpacing > 0)
			{
				oResponseWriter.Write("background-color:");
				oResponseWriter.WriteColor(sGroupSpacingColor);
				oResponseWriter.Write(";font-size:0px;height:");
				oResponseWriter.WriteInt(iGroupSpacing);
				oResponseWriter.Write("px;");
			}
			else
			{
				oResponseWriter.Write("display:none;");
			}
			oResponseWriter.Write("}.");

			oResponseWriter.WritePrefixed("Items{");
			// Only SingleGroupCalculatedHeight positions the items absolutely and hides them until
			// the script places them over the open group. BrowserScrollBar lets the browser scroll
			// them, while the custom image modes hide the overflow and scroll by moving and
			// clipping. The other expand modes get an empty rule, so their items flow inside their
			// group.
			if (eExpandMode == ExpandModeConstants.SingleGroupCalculatedHeight)
			{
				oResponseWriter.Write("display:none;overflow:");
				if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
				{
					oResponseWriter.Write("auto");
				}
				else
				{
					oResponseWriter.Write("hidden");
				}
				oResponseWriter.Write(";position:absolute;");
			}
			oResponseWriter.Write("}.");

			// Padding and alignment here come from the item font. Colour and decoration go on
			// ItemText so that its hover rule can change them.
			oResponseWriter.WritePrefixed("Item{font-family:");
			oResponseWriter.Write(sItemFamily);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sItemSize);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sItemStyle);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sItemWeight);
			oResponseWriter.Write(";padding-right:");
			oResponseWriter.WriteInt(iItemPaddingRight);
			oResponseWriter.Write("px;padding-left:");
			oResponseWriter.WriteInt(iItemPaddingLeft);
			oResponseWriter.Write("px;text-align:");
			oResponseWriter.Write(sItemAlignment);
			oResponseWriter.Write(";}.");

			// A positive ItemSpacing makes each spacer div that tall; 0 or less hides them all.
			oResponseWriter.WritePrefixed("ItemSpacing{");
			if (iItemSpacing > 0)
			{
				oResponseWriter.Write("font-size:0px;height:");
				oResponseWriter.WriteInt(iItemSpacing);
				oResponseWriter.Write("px;");
			}
			else
			{
				oResponseWriter.Write("display:none;");
			}
			oResponseWriter.Write("}.");

			oResponseWriter.WritePrefixed("ItemText{color:");
			oResponseWriter.WriteColor(sItemColor);
			oResponseWriter.Write(";text-decoration:");
			oResponseWriter.Write(sItemTextDecoration);
			oResponseWriter.Write(";}.");

			oResponseWriter.WritePrefixed("ItemText:hover{color:");
			oResponseWriter.WriteColor(sItemColor_HoverFont);
			oResponseWriter.Write(";font-family:");
			oResponseWriter.Write(sItemFamily_HoverFont);
			oResponseWriter.Write(";font-size:");
			oResponseWriter.Write(sItemSize_HoverFont);
			oResponseWriter.Write(";font-style:");
			oResponseWriter.Write(sItemStyle_HoverFont);
			oResponseWriter.Write(";font-weight:");
			oResponseWriter.Write(sItemWeight_HoverFont);
			oResponseWriter.Write(";text-decoration:");
			oResponseWriter.Write(sItemTextDecoration_HoverFont);
			oResponseWriter.Write(";}.");

			// Icons get the IconWidth by IconHeight size. Only Left and Right add a 5px gap toward
			// the caption and middle alignment, because Above and Below put the icon in its own
			// Collapse block.
			oResponseWriter.WritePrefixed("ItemIcon{border:0px;height:");
			oResponseWriter.WriteInt(iIconHeight);
			oResponseWriter.Write("px;");
			if (eIconPosition == IconPositionConstants.Right)
			{
				oResponseWriter.Write("margin-left:5px;vertical-align:middle;");
			}
			else if (eIconPosition == IconPositionConstants.Left)
			{
				oResponseWriter.Write("margin-right:5px;vertical-align:middle;");
			}
			oResponseWriter.Write("width:");
			oResponseWriter.WriteInt(iIconWidth);
			oResponseWriter.Write("px;}.");

			// Collapse wraps button images and icons; its zero line height lets the block's height
			// come from the image.
			oResponseWriter.WritePrefixed("Collapse{line-height:0px;}.");

			oResponseWriter.WritePrefixed("ScrollDownActiveImage{background-image:");
			// The six arrow rules share one pattern. Under BrowserScrollBar the image is none;
			// otherwise it is the named image with the chosen path if set, else the built-in
			// inline GIF written here. All six start hidden, 16px square and absolutely placed,
			// and the script moves, shows and reclasses them.
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollDownActiveImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollDownActiveImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAAAAAICAgNTQyAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAEKjDISasUOGt9t8fdt4ViRpbCWZJA6wJmsL1w7LmjfHuq2H8/ng4FshgnEQA7");
			}
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}.");

			oResponseWriter.WritePrefixed("ScrollDownDisabledImage{background-image:");
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollDownDisabledImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollDownDisabledImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAEBAQICAgNTQyP///wAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAEN1DISSsQI+utwx1VKHiYWJGgOaHq+klBLAduCc8Z/K5xrtsr3y9FIQ5bRyRLeZk5nYCodEqNRgAAOw==");
			}
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}.");

			oResponseWriter.WritePrefixed("ScrollDownEnabledImage{background-image:");
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollDownEnabledImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollDownEnabledImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAAAAAEBAQICAgNTQyP///wAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAENnDISWsYJOutxSVVOHiYWJGgOaHq+klALANuCc8UO8nnS9E9W0s39BWFKpJgyWw2A9CodAqNAAA7");
			}
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}.");

			oResponseWriter.WritePrefixed("ScrollUpActiveImage{background-image:");
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollUpActiveImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollUpActiveImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAAAAAICAgNTQyAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAEKzDISasUOGt9t8fdt4ViRpbCWaoC4KlAPAZbbHN0Zu9mjoK+H+szfFmOkwgAOw==");
			}
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}.");

			oResponseWriter.WritePrefixed("ScrollUpDisabledImage{background-image:");
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollUpDisabledImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollUpDisabledImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAEBAQICAgNTQyP///wAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAENVDISSsQI+utwx1VKHiYWJGgOaHq+p0huwbB+Up0Tsl575YSTgZ3a8mMRRWpx2QCntCo9BkBADs=");
			}
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}.");

			oResponseWriter.WritePrefixed("ScrollUpEnabledImage{background-image:");
			if (eScrollMode == ScrollModeConstants.BrowserScrollBar)
			{
				oResponseWriter.Write("none");
			}
			else if (!Utility.IsNullOrEmpty(sScrollUpEnabledImage))
			{
				oResponseWriter.WriteImageUrl(sImagePath, sScrollUpEnabledImage);
			}
			else
			{
				oResponseWriter.WriteImageUrl("data:image/gif;base64,", "R0lGODlhEAAQALMAAAAAAEBAQICAgNTQyP///wAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAACwAAAAAEAAQAAAENnDISWsYJOutxSVVOHiYWJGgOaHq+lVAyE5Afb5SrVOz7rul1gjXmhWJKpJgyWw2A9CodAqNAAA7");
			}
			// The last rule ends with a line break instead of "}.", since no selector follows it.
			oResponseWriter.Write(";display:none;height:16px;position:absolute;width:16px;}\r\n");

			// The end marker pairs with the banner and uses the same IsLicensed72 test.
			if (!oPanelBar.IsLicensed72())
			{
				// write out the end marker
				oResponseWriter.Write("/* End PanelBar */\r\n");
			}
		}

		/// <summary>
		/// Writes only the leading line break unless the mode is ModernDHTML, so BasicHTML pages
		/// get no shared script and rely on the stubs GenerateHTML writes. In ModernDHTML the
		/// script is fixed text. It keeps state for each bar keyed by its generated prefix and
		/// finds elements by joining that prefix to the ids GenerateHTML writes.
		/// </summary>
		internal static void GenerateInitialization(PanelBar oPanelBar, GenerateConstants eGenerateMode, Script oResponseWriter)
		{
			string sGeneratedPrefix = oPanelBar.GeneratedPrefix;

			// write out the start delimiter
			oResponseWriter.Write("\r\n");

			if (eGenerateMode == GenerateConstants.ModernDHTML)
			{
				// Unlike GenerateCSS, a studio licence drops this banner as well.
				if (!oPanelBar.IsLicensed72() && !oPanelBar.IsLicensedStudio())
				{
					oResponseWriter.Write("// Norsarex PanelBar for ");
					oResponseWriter.Write("ASP.NET MVC");
					oResponseWriter.Write(" - Modern DHTML Script\r\n");
					oResponseWriter.Write("// Build ");
					oResponseWriter.WriteInt(Utility.Build);
					oResponseWriter.Write(" - Copyright (c) 2000-2024 Norsarex, Inc.\r\n");
				}

				// The leading numbers mirror enum values: 0, 1 and 2 for ExpandModeConstants, 0
				// and 1 for EffectConstants, and 0, 1 and 2 for ScrollModeConstants. The quoted
				// strings are the id suffixes and class names the markup and CSS use. Slides step
				// every 25 ms (ispbAA). Custom scrolling moves 8px (ispbPX) every 50 ms (ispbDM),
				// or every 15 ms (ispbWL) while the mouse is held.
				oResponseWriter.Write(
				   "var ispbAS=0,ispbCM=1,ispbGB=2,ispbKB=0,ispbNS=1,ispbRO=0,ispbVB=1,ispbYV=2,ispbDD=\"MY\",ispbZZ=\"PT\",ispbWE=\"PB\",ispbCT=\"VV\",ispbFY=\"RH\",ispbVU=\"Button\",ispbEJ=\"SelectedButton\",ispbDG=\"MC\",ispbZG=\"BF\",ispbKV=\"BY\",ispbOO=\"FT\",ispbEG=\"ScrollDownActiveImage\",ispbGD=\"ScrollDownDisabledImage\",ispbHX=\"ScrollDownEnabledImage\",ispbKA=\"ScrollUpActiveImage\",ispbMB=\"ScrollUpDisabledImage\",ispbOD=\"ScrollUpEnabledImage\",ispbSO=3,ispbAA=25,ispbPE=0,ispbRI=1,ispbJB=2,ispbPX=8,ispbDM=50,ispbWL=15,");
				// ispbAX lists the prefixes of the bars on the page, and ispbPA caches each bar's
				// state. ispbAL turns &gt;, &lt;, &quot; and &amp; back into characters, doing
				// &amp; last so that "&amp;lt;" ends as "&lt;" and not "<". ispbQX and ispbBJ look
				// elements up by prefix plus id, adding an index for per-group elements.
				oResponseWriter.Write(
				   "ispbYR=200,ispbGQ=10,ispbUB=8,ispbAX=[],ispbDR=true,ispbPA={};function ispbRT(ispbTL){var ispbIT=String(ispbTL);ispbIT+=\"px\";return ispbIT}function ispbAL(ispbDU){var ispbIT=ispbDU;if(ispbIT!=null){ispbIT=ispbIT.replace(/&gt;/g,\">\");ispbIT=ispbIT.replace(/&lt;/g,\"<\");ispbIT=ispbIT.replace(/&quot;/g,'\"');ispbIT=ispbIT.replace(/&amp;/g,\"&\")}return ispbIT}function ispbWH(ispbZX,ispbCI){return ispbZX+ispbCI}function ispbQX(ispbZX,ispbCI){var ispbWY=ispbWH(ispbZX,ispbCI),ispbIT=document.getElementById(ispbWY);return ispbIT}function ispbBJ(ispbZX,ispbCI,ispbPQ){var ispbWY=ispbZX+ispbCI+ispbPQ,ispbIT=document.getElementById(ispbWY);return ispbIT}function ispbDK(ispbZX,ispbJF){return ispbZX+ispbJF}function ispbMW(ispbZX){var ispbIT=ispbPA[ispbZX];if(typeof ispbIT==\"undefined\"){var ispbCW=ispbQX(ispbZX,");
				// ispbMW builds a bar's state on first use from the hidden PT block: decode,
				// JSON.parse, then fill each missing key with a default. These defaults, such as
				// Height 300 (ispbVK), SectionHeight 32 (ispbVQ), Slide,
				// SingleGroupCalculatedHeight and CustomImagesOnClick, match the conditions under
				// which GenerateHTML leaves keys out. The open group (ispbAF) and the frame height
				// (ispbLI) start at -1.
				oResponseWriter.Write(
				   "ispbZZ),ispbNW=ispbAL(ispbCW.innerHTML);ispbIT=JSON.parse(ispbNW);if(ispbIT.ispbBX==null)ispbIT.ispbBX=false;if(ispbIT.ispbES==null)ispbIT.ispbES=[];if(ispbIT.ispbZY==null)ispbIT.ispbZY=ispbNS;if(ispbIT.ispbZT==null)ispbIT.ispbZT=[];if(ispbIT.ispbYY==null)ispbIT.ispbYY=ispbAS;if(ispbIT.ispbHP==null)ispbIT.ispbHP=false;if(ispbIT.ispbIY==null)ispbIT.ispbIY=0;if(ispbIT.ispbVK==null)ispbIT.ispbVK=300;if(ispbIT.ispbNM==null)ispbIT.ispbNM=false;if(ispbIT.ispbVQ==null)ispbIT.ispbVQ=32;if(ispbIT.ispbWC==null)ispbIT.ispbWC=0;if(ispbIT.ispbAB==null)ispbIT.ispbAB=ispbRO;ispbIT.ispbLI=-1;ispbIT.ispbNV=0;ispbIT.ispbAF=-1;");
				// ispbFP adds up offsets along the offsetParent chain until it reaches the bar's
				// MY element, giving a position relative to the bar. ispbJX accepts a group index
				// or a caption.
				oResponseWriter.Write(
				   "ispbIT.ispbRP=false;ispbIT.ispbFU=false;ispbIT.ispbXM=0;ispbIT.ispbAN=false;ispbIT.ispbYS=ispbDM;ispbIT.ispbJT=0;ispbIT.ispbZK=0;ispbIT.ispbCB=null;ispbPA[ispbZX]=ispbIT}return ispbIT}function ispbFP(ispbZX,ispbNR){var ispbIT={},ispbWY=ispbWH(ispbZX,ispbDD),ispbXY=0,ispbWC=0;while(ispbNR.id!=ispbWY){ispbXY+=ispbNR.offsetLeft;ispbWC+=ispbNR.offsetTop;ispbNR=ispbNR.offsetParent}ispbIT.ispbXY=ispbXY;ispbIT.ispbWC=ispbWC;return ispbIT}function ispbJX(ispbZX,ispbWY){var ispbIT=0,ispbLU,ispbOV=ispbMW(ispbZX),ispbJJ=typeof ispbWY;if(ispbJJ==\"string\"){var ispbKZ=ispbWY.toLowerCase(),ispbES=ispbOV.ispbES;ispbLU=ispbES.length;for(var ispbPQ=0;ispbPQ<ispbLU;ispbPQ++){var ispbSI=ispbES[ispbPQ].");
				// Captions are matched case-insensitively against the ispbES list, and an
				// unmatched caption selects group 0. Any index is clamped to the group range, so 7
				// with three groups opens group 2. ispbKT ends an animation and replays, without
				// animation, the one request queued during it.
				oResponseWriter.Write(
				   "toLowerCase();if(ispbSI==ispbKZ){ispbIT=ispbPQ;break}}}else if(ispbJJ==\"number\")ispbIT=ispbWY;ispbIT=Math.max(ispbIT,0);ispbLU=ispbOV.ispbES.length;ispbIT=Math.min(ispbIT,ispbLU-1);return ispbIT}function ispbIW(ispbZX,ispbYK,ispbRD){if(ispbYK!=-1){var ispbLY=ispbBJ(ispbZX,ispbFY,ispbYK);ispbLY.className=ispbDK(ispbZX,ispbVU)}if(ispbRD!=-1){var ispbEZ=ispbBJ(ispbZX,ispbFY,ispbRD);ispbEZ.className=ispbDK(ispbZX,ispbEJ)}}function ispbKT(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbRP=false;var ispbCB=ispbOV.ispbCB;if(ispbCB!=null){ispbOV.ispbCB=null;ispbAV(ispbCB.ispbZX,ispbCB.ispbIX)}}function ispbWX(ispbZX){var ispbOV=ispbMW(ispbZX),");
				// ispbWX works out the section height: a frame height minus the height of the
				// buttons block (VV), raised to at least SectionHeight and at least 32. With
				// AutoSizeToFrame the frame is the parent's client height, or the window's height
				// minus twice the bar's top when the parent is the body. Otherwise it is Height,
				// unless SetHeight stored one. Height 300 with 120px of buttons gives 180.
				oResponseWriter.Write(
				   "ispbIN=ispbQX(ispbZX,ispbCT),ispbNL=ispbIN.offsetHeight,ispbPM=0;if(ispbOV.ispbBX){var ispbKN=ispbQX(ispbZX,ispbDD),ispbPG=ispbKN.parentElement,ispbQI=ispbPG.tagName.toLowerCase();if(ispbQI==\"body\"){ispbPM=2*ispbKN.offsetTop;ispbOV.ispbLI=document.documentElement.clientHeight}else ispbOV.ispbLI=ispbPG.clientHeight}else if(ispbOV.ispbLI==-1)ispbOV.ispbLI=ispbOV.ispbVK;var ispbNV=ispbOV.ispbLI-ispbNL-ispbPM;ispbNV=Math.max(ispbNV,ispbOV.ispbVQ);ispbNV=Math.max(ispbNV,32);ispbOV.ispbNV=ispbNV}function ispbYF(ispbZX,ispbEE,ispbWO){if(ispbWO.offsetParent==ispbEE){ispbWO.style.left=\"0px\";ispbWO.style.top=\"0px\"}else{var ispbUO=ispbFP(ispbZX,");
				// ispbYF lays the items over their group. ispbSX and ispbUN set and clear the clip
				// that shows only the section's height, which is skipped under BrowserScrollBar
				// because there the items scroll natively. ispbJM puts the up arrow at the top
				// right of the items and the down arrow 16px above the section's bottom.
				oResponseWriter.Write(
				   "ispbEE);ispbWO.style.left=ispbRT(ispbUO.ispbXY);ispbWO.style.top=ispbRT(ispbUO.ispbWC)}ispbWO.style.width=ispbRT(ispbEE.offsetWidth)}function ispbSX(ispbZX,ispbEE,ispbJQ,ispbWO,ispbFW){var ispbOV=ispbMW(ispbZX);if(ispbFW)ispbWO.style.height=ispbRT(ispbJQ);if(ispbOV.ispbAB!=ispbYV)ispbWO.style.clip=\"rect(0px \"+ispbEE.offsetWidth+\"px \"+ispbJQ+\"px 0px)\"}function ispbUN(ispbZX,ispbWO){var ispbOV=ispbMW(ispbZX);if(ispbOV.ispbAB!=ispbYV)ispbWO.style.clip=\"rect(auto auto auto auto)\"}function ispbJM(ispbZX,ispbWO){var ispbOV=ispbMW(ispbZX);if(ispbOV.ispbAB!=ispbYV){var ispbMK=ispbQX(ispbZX,ispbKV),ispbVR=ispbWO.offsetLeft+ispbWO.offsetWidth-16,ispbDL=ispbWO.offsetTop;");
				// ispbZH sets the arrow classes. An arrow is active while scrolling that way.
				// Otherwise up is enabled only when the offset ispbXM is above 0, and down only
				// when offset plus section height is below the items' height.
				oResponseWriter.Write(
				   "ispbMK.style.left=ispbRT(ispbVR);ispbMK.style.top=ispbRT(ispbDL);ispbMK.style.display=\"block\";var ispbOI=ispbQX(ispbZX,ispbOO);ispbDL+=ispbOV.ispbNV-16;ispbOI.style.left=ispbRT(ispbVR);ispbOI.style.top=ispbRT(ispbDL);ispbOI.style.display=\"block\"}}function ispbZH(ispbZX,ispbWO,ispbDX){var ispbOV=ispbMW(ispbZX);if(ispbOV.ispbAB!=ispbYV){var ispbMK=ispbQX(ispbZX,ispbKV),ispbOI=ispbQX(ispbZX,ispbOO);if(ispbDX==ispbRI)ispbMK.className=ispbDK(ispbZX,ispbKA);else if(ispbDX==ispbJB)ispbOI.className=ispbDK(ispbZX,ispbEG);else{var ispbXM=ispbOV.ispbXM;if(ispbXM>0)ispbMK.className=ispbDK(ispbZX,ispbOD);else ispbMK.");
				// ispbHV shows the new items from offset 0, clipped and with arrows when they are
				// taller than the section, unclipped otherwise.
				oResponseWriter.Write(
				   "className=ispbDK(ispbZX,ispbMB);var ispbBB=ispbXM+ispbOV.ispbNV;if(ispbBB<ispbWO.offsetHeight)ispbOI.className=ispbDK(ispbZX,ispbHX);else ispbOI.className=ispbDK(ispbZX,ispbGD)}}}function ispbHV(ispbZX,ispbYK,ispbRD,ispbEE){var ispbOV=ispbMW(ispbZX);if(ispbYK!=-1){var ispbYO=ispbBJ(ispbZX,ispbZG,ispbYK);ispbYO.style.display=\"none\"}var ispbWO=ispbBJ(ispbZX,ispbZG,ispbRD);if(ispbOV.ispbAB==ispbYV)ispbWO.style.height=ispbRT(ispbOV.ispbNV);else ispbWO.style.height=\"auto\";ispbWO.style.display=\"block\";ispbYF(ispbZX,ispbEE,ispbWO);ispbOV.ispbXM=0;var ispbNV=ispbOV.ispbNV;if(ispbWO.offsetHeight>ispbNV){ispbSX(ispbZX,");
				// ispbYJ runs one slide step per 25 ms tick: the old group shrinks by floor(h/3)+1
				// and the new one grows by floor(gap/3)+1, clamped at 0 and at the target. Opening
				// to 180 runs 61, 101, 128, 146, 158, 166, 171, 175, 177, 179, 180, which is
				// eleven steps.
				oResponseWriter.Write(
				   "ispbEE,ispbNV,ispbWO,false);ispbJM(ispbZX,ispbWO);ispbZH(ispbZX,ispbWO,ispbPE)}else ispbUN(ispbZX,ispbWO)}function ispbYJ(ispbZX,ispbYK,ispbNO,ispbXH,ispbRD,ispbST,ispbJQ){var ispbOV=ispbMW(ispbZX),ispbPY=ispbBJ(ispbZX,ispbDG,ispbYK),ispbEE=ispbBJ(ispbZX,ispbDG,ispbRD),ispbUY=0;if(ispbXH!=0){ispbUY=Math.floor(ispbXH/ispbSO)+1;ispbXH-=ispbUY;ispbXH=Math.max(ispbXH,0);ispbPY.style.height=ispbRT(ispbXH)}var ispbIG=0;if(ispbJQ!=ispbST){ispbIG=Math.floor((ispbST-ispbJQ)/ispbSO)+1;ispbJQ+=ispbIG;ispbJQ=Math.min(ispbJQ,ispbST);");
				// Once neither group moves, the old group's height is reset to its full value for
				// its next opening, and ispbHV and ispbKT finish the switch.
				oResponseWriter.Write(
				   "ispbEE.style.height=ispbRT(ispbJQ)}var ispbYO=ispbBJ(ispbZX,ispbZG,ispbYK);if(ispbUY!=0){ispbSX(ispbZX,ispbPY,ispbXH,ispbYO,true);ispbYF(ispbZX,ispbPY,ispbYO);if(ispbXH==0)ispbPY.style.display=\"none\"}var ispbWO=ispbBJ(ispbZX,ispbZG,ispbOV.ispbAF);if(ispbIG!=0){ispbYF(ispbZX,ispbEE,ispbWO);ispbSX(ispbZX,ispbEE,ispbJQ,ispbWO,true)}if(ispbUY!=0||ispbIG!=0)setTimeout(function(){ispbYJ(ispbZX,ispbYK,ispbNO,ispbXH,ispbRD,ispbST,ispbJQ)},ispbAA);else{ispbPY.style.height=ispbRT(ispbNO);if(ispbOV.ispbAB==ispbYV){ispbYO.style.overflow=\"auto\";ispbWO.style.overflow=\"auto\"}ispbHV(ispbZX,ispbYK,");
				// ispbSU switches the one open group in SingleGroupCalculatedHeight, and asking
				// for the open group does nothing. It slides only for a non-instant request with
				// Effect Slide. Otherwise it hides both groups, recalculates the section height
				// and shows the new group at once. The arrows are hidden during the change.
				oResponseWriter.Write(
				   "ispbRD,ispbEE);ispbKT(ispbZX)}}function ispbSU(ispbZX,ispbWY,ispbKS){var ispbOV=ispbMW(ispbZX),ispbRD=ispbJX(ispbZX,ispbWY),ispbYK=ispbOV.ispbAF;if(ispbRD!=ispbYK){ispbOV.ispbAF=ispbRD;ispbIW(ispbZX,ispbYK,ispbRD);var ispbPY=null;if(ispbYK!=-1)ispbPY=ispbBJ(ispbZX,ispbDG,ispbYK);var ispbEE=ispbBJ(ispbZX,ispbDG,ispbRD),ispbMK=ispbQX(ispbZX,ispbKV);ispbMK.style.display=\"none\";var ispbOI=ispbQX(ispbZX,ispbOO);ispbOI.style.display=\"none\";if(!ispbKS&&ispbOV.ispbZY==ispbNS){ispbOV.ispbRP=true;var ispbNV=ispbOV.ispbNV,ispbNO=ispbNV,ispbST=ispbNV;ispbEE.");
				oResponseWriter.Write(
				   "style.height=\"0px\";ispbEE.style.display=\"block\";var ispbYO=ispbBJ(ispbZX,ispbZG,ispbYK),ispbWO=ispbBJ(ispbZX,ispbZG,ispbRD);if(ispbOV.ispbAB==ispbYV){ispbYO.style.overflow=\"hidden\";ispbWO.style.overflow=\"hidden\"}ispbWO.style.display=\"block\";ispbYJ(ispbZX,ispbYK,ispbNO,ispbNO,ispbRD,ispbST,0)}else{if(ispbPY!=null)ispbPY.style.display=\"none\";ispbEE.style.display=\"none\";ispbWX(ispbZX);ispbEE.style.height=ispbRT(ispbOV.ispbNV);ispbEE.style.display=\"block\";ispbHV(ispbZX,ispbYK,ispbRD,ispbEE)}}}function ispbTS(ispbZX,ispbYK,ispbNO,ispbXH,ispbRD,ispbST,ispbJQ){var ispbPY=ispbBJ(ispbZX,ispbDG,ispbYK),ispbEE=ispbBJ(ispbZX,");
				// ispbTS and ispbWZ do the same for SingleGroupContentHeight, where each group
				// takes its content height and only the group divs are animated.
				oResponseWriter.Write(
				   "ispbDG,ispbRD),ispbUY=0;if(ispbXH!=0){ispbUY=Math.floor(ispbXH/ispbSO)+1;ispbXH-=ispbUY;ispbXH=Math.max(ispbXH,0);ispbPY.style.height=ispbRT(ispbXH);if(ispbXH==0)ispbPY.style.display=\"none\"}var ispbIG=0;if(ispbJQ!=ispbST){ispbIG=Math.floor((ispbST-ispbJQ)/ispbSO)+1;ispbJQ+=ispbIG;ispbJQ=Math.min(ispbJQ,ispbST);ispbEE.style.height=ispbRT(ispbJQ)}if(ispbUY!=0||ispbIG!=0)setTimeout(function(){ispbTS(ispbZX,ispbYK,ispbNO,ispbXH,ispbRD,ispbST,ispbJQ)},ispbAA);else{ispbPY.style.height=ispbRT(ispbNO);ispbKT(ispbZX)}}function ispbWZ(ispbZX,ispbWY,ispbKS){var ispbOV=ispbMW(ispbZX),");
				oResponseWriter.Write(
				   "ispbRD=ispbJX(ispbZX,ispbWY),ispbYK=ispbOV.ispbAF;if(ispbRD!=ispbYK){ispbOV.ispbAF=ispbRD;ispbIW(ispbZX,ispbYK,ispbRD);var ispbPY=null;if(ispbYK!=-1)ispbPY=ispbBJ(ispbZX,ispbDG,ispbYK);var ispbEE=ispbBJ(ispbZX,ispbDG,ispbRD),ispbNV;if(!ispbKS&&ispbOV.ispbZY==ispbNS){ispbOV.ispbRP=true;var ispbNO=ispbPY.offsetHeight;ispbNV=ispbOV.ispbNV;if(ispbNO<ispbNV)ispbNO=ispbNV;ispbEE.style.display=\"block\";var ispbST=ispbEE.offsetHeight;ispbEE.style.height=\"0px\";if(ispbST<ispbNV)ispbST=ispbNV;ispbTS(ispbZX,ispbYK,ispbNO,ispbNO,");
				// ispbZN and ispbVG grow or shrink a single group on its own, as
				// MultiGroupContentHeight needs.
				oResponseWriter.Write(
				   "ispbRD,ispbST,0)}else{if(ispbPY!=null)ispbPY.style.display=\"none\";ispbEE.style.display=\"block\";var ispbJQ=ispbEE.offsetHeight;ispbNV=ispbOV.ispbNV;if(ispbJQ<ispbNV)ispbEE.style.height=ispbRT(ispbNV)}}}function ispbZN(ispbZX,ispbRD,ispbST,ispbJQ){var ispbEE=ispbBJ(ispbZX,ispbDG,ispbRD),ispbIG=0;if(ispbJQ!=ispbST){ispbIG=Math.floor((ispbST-ispbJQ)/ispbSO)+1;ispbJQ+=ispbIG;ispbJQ=Math.min(ispbJQ,ispbST);ispbEE.style.height=ispbRT(ispbJQ)}if(ispbIG!=0)setTimeout(function(){ispbZN(ispbZX,ispbRD,ispbST,ispbJQ)},ispbAA);else ispbKT(ispbZX)}function ispbVG(ispbZX,ispbYK,ispbNO,");
				// ispbON toggles each requested group: a closed one opens and an open one closes.
				// A single array argument is unwrapped, so ShowSection([0,2]) and ShowSection(0,2)
				// both reach groups 0 and 2.
				oResponseWriter.Write(
				   "ispbXH){var ispbPY=ispbBJ(ispbZX,ispbDG,ispbYK),ispbUY=0;if(ispbXH!=0){ispbUY=Math.floor(ispbXH/ispbSO)+1;ispbXH-=ispbUY;ispbXH=Math.max(ispbXH,0);ispbPY.style.height=ispbRT(ispbXH);if(ispbXH==0)ispbPY.style.display=\"none\"}if(ispbUY!=0)setTimeout(function(){ispbVG(ispbZX,ispbYK,ispbNO,ispbXH)},ispbAA);else{ispbPY.style.height=ispbRT(ispbNO);ispbKT(ispbZX)}}function ispbON(ispbZX,ispbTR,ispbKS){var ispbOV=ispbMW(ispbZX);if(ispbTR.length==1&&typeof ispbTR[0]==\"object\")ispbTR=ispbTR[0];for(var ispbLU=ispbTR.length,ispbPQ=0;ispbPQ<ispbLU;ispbPQ++){var ispbWY=ispbTR[ispbPQ],ispbRD=ispbJX(ispbZX,ispbWY),");
				// ispbED is the common entry point. During an animation it only stores the
				// request, replacing any earlier one, for ispbKT to replay. On the first opening
				// it hides the Loading box and shows the bordered block, as a block with
				// AutoSizeToFrame and as an inline block otherwise.
				oResponseWriter.Write(
				   "ispbEE=ispbBJ(ispbZX,ispbDG,ispbRD);ispbOV.ispbAF=ispbRD;if(ispbEE.style.display!=\"block\"){ispbIW(ispbZX,-1,ispbRD);if(!ispbKS&&ispbOV.ispbZY==ispbNS){ispbOV.ispbRP=true;ispbEE.style.display=\"block\";var ispbST=ispbEE.offsetHeight;ispbEE.style.height=\"0px\";ispbZN(ispbZX,ispbRD,ispbST,0)}else ispbEE.style.display=\"block\"}else{var ispbYK=ispbRD,ispbPY=ispbEE;ispbIW(ispbZX,ispbYK,-1);if(!ispbKS&&ispbOV.ispbZY==ispbNS){ispbOV.ispbRP=true;var ispbNO=ispbPY.offsetHeight;ispbVG(ispbZX,ispbYK,ispbNO,ispbNO)}else ispbPY.style.display=\"none\"}}}function ispbED(ispbZX,ispbIX,ispbKS){var ispbOV=ispbMW(ispbZX);if(!ispbOV.ispbRP){if(ispbOV.");
				oResponseWriter.Write(
				   "ispbAF==-1){var ispbQL=ispbQX(ispbZX,ispbWE);ispbQL.style.display=\"none\";var ispbIN=ispbQX(ispbZX,ispbCT);if(ispbOV.ispbBX)ispbIN.style.display=\"block\";else ispbIN.style.display=\"inline-block\"}var ispbYY=ispbOV.ispbYY;if(ispbYY==ispbAS){ispbOV.ispbFU=true;ispbSU(ispbZX,ispbIX,ispbKS);ispbOV.ispbFU=false}else if(ispbYY==ispbCM)ispbWZ(ispbZX,ispbIX,ispbKS);else ispbYY==ispbGB&&ispbON(ispbZX,ispbIX,ispbKS)}else{var ispbCB={};ispbCB.ispbZX=ispbZX;ispbCB.ispbIX=ispbIX;ispbOV.ispbCB=ispbCB}}function ispbVI(ispbZX,ispbWY){var ispbOV=ispbMW(ispbZX),");
				// ispbVI is the click path written on each button and passes a non-instant
				// request; in MultiGroupContentHeight it wraps the index in an array. ispbII and
				// ispbXC set the scroll delay to 15 ms and back to 50 ms. ispbXZ stops scrolling
				// and resets the arrows. ispbNK scrolls up by at most 8px per step until the
				// offset reaches 0.
				oResponseWriter.Write(
				   "ispbYY=ispbOV.ispbYY;if(ispbYY!=ispbGB)ispbED(ispbZX,ispbWY,false);else{var ispbIX=[];ispbIX.push(ispbWY);ispbED(ispbZX,ispbIX,false)}}function ispbII(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbYS=ispbWL}function ispbXC(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbYS=ispbDM}function ispbXZ(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbAN=true;var ispbWO=ispbBJ(ispbZX,ispbZG,ispbOV.ispbAF);ispbZH(ispbZX,ispbWO,ispbPE)}function ispbNK(ispbZX){var ispbOV=ispbMW(ispbZX);if(!ispbOV.ispbAN){var ispbXM=ispbOV.ispbXM;if(ispbXM>0){var ispbZD=Math.min(ispbXM,ispbPX);ispbXM-=ispbZD;");
				oResponseWriter.Write(
				   "ispbOV.ispbXM=ispbXM;var ispbBB=ispbXM+ispbOV.ispbNV,ispbWO=ispbBJ(ispbZX,ispbZG,ispbOV.ispbAF);ispbWO.style.top=ispbRT(ispbWO.offsetTop+ispbZD);ispbWO.style.clip=\"rect(\"+ispbXM+\"px \"+ispbWO.offsetWidth+\"px \"+ispbBB+\"px 0px)\";ispbZH(ispbZX,ispbWO,ispbRI);setTimeout(function(){ispbNK(ispbZX)},ispbOV.ispbYS)}else ispbXZ(ispbZX)}}function ispbDO(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbAN=false;ispbOV.ispbYS=ispbDM;ispbNK(ispbZX)}function ispbRE(ispbZX){var ispbOV=ispbMW(ispbZX);if(!ispbOV.ispbAN){var ispbXM=ispbOV.ispbXM,ispbBB=ispbXM+ispbOV.ispbNV,ispbWO=ispbBJ(ispbZX,ispbZG,ispbOV.ispbAF),");
				// ispbRE scrolls down the same way until the section's bottom meets the items'
				// bottom. ispbPU restarts a 200 ms timer on each window scroll, so following
				// begins only once scrolling pauses.
				oResponseWriter.Write(
				   "ispbPM=ispbWO.offsetHeight;if(ispbBB<ispbPM){var ispbZD=Math.min(ispbPM-ispbBB,ispbPX);ispbXM+=ispbZD;ispbOV.ispbXM=ispbXM;ispbBB+=ispbZD;ispbWO.style.top=ispbRT(ispbWO.offsetTop-ispbZD);ispbWO.style.clip=\"rect(\"+ispbXM+\"px \"+ispbWO.offsetWidth+\"px \"+ispbBB+\"px 0px)\";ispbZH(ispbZX,ispbWO,ispbJB);setTimeout(function(){ispbRE(ispbZX)},ispbOV.ispbYS)}else ispbXZ(ispbZX)}}function ispbLX(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbAN=false;ispbOV.ispbYS=ispbDM;ispbRE(ispbZX)}function ispbPU(ispbZX){var ispbOV=ispbMW(ispbZX),ispbJT=ispbOV.ispbJT;ispbJT!=0&&clearTimeout(ispbJT);ispbOV.ispbJT=setTimeout(function(){ispbQT(ispbZX)},");
				// ispbPN runs every 10 ms. Each run moves the bar's top an eighth of the way
				// toward page scroll plus Top, by at least 1px, and stops when they are equal.
				// From 0 toward 400 it goes 50, 93, 131 and so on.
				oResponseWriter.Write(
				   "ispbYR)}function ispbQT(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbJT=0;if(ispbOV.ispbZK==0)ispbOV.ispbZK=setInterval(function(){ispbPN(ispbZX)},ispbGQ)}function ispbPN(ispbZX){var ispbOV=ispbMW(ispbZX),ispbZC=window.pageYOffset||document.documentElement.scrollTop||0;ispbZC+=ispbOV.ispbWC;var ispbKN=ispbQX(ispbZX,ispbDD),ispbUA=ispbOV.ispbWC;if(ispbKN.style.top!==\"\")ispbUA=parseInt(ispbKN.style.top,10);var ispbAZ=0;if(ispbUA>ispbZC){ispbAZ=-Math.floor((ispbUA-ispbZC)/ispbUB);ispbAZ=Math.min(ispbAZ,-1)}else if(ispbUA<ispbZC){ispbAZ=Math.floor((ispbZC-ispbUA)/ispbUB);ispbAZ=Math.max(ispbAZ,1)}if(ispbAZ!=0){ispbUA+=ispbAZ;ispbKN.style.top=ispbRT(ispbUA)}if(ispbUA==ispbZC){clearInterval(ispbOV.");
				// ispbAV is the instant path behind ShowSection and ignores null. ispbEQ backs
				// SetHeight and acts only in SingleGroupCalculatedHeight and only for a number. It
				// stores the height, and, unless an animation is running, reopens the current
				// group to recalculate and grows the bar to at least that height. ispbWP backs
				// Refresh and acts only with AutoSizeToFrame.
				oResponseWriter.Write(
				   "ispbZK);ispbOV.ispbZK=0}}function ispbAV(ispbZX,ispbIX){ispbIX!=null&&ispbED(ispbZX,ispbIX,true)}function ispbEQ(ispbZX,ispbVK){if(typeof ispbVK==\"number\"){var ispbOV=ispbMW(ispbZX);if(ispbOV.ispbYY==ispbAS){ispbOV.ispbLI=ispbVK;if(!ispbOV.ispbRP){var ispbYK=ispbOV.ispbAF;if(ispbYK!=-1){ispbOV.ispbAF=-1;ispbAV(ispbZX,ispbYK)}var ispbKN=ispbQX(ispbZX,ispbDD);if(ispbKN.offsetHeight<ispbVK)ispbKN.style.height=ispbRT(ispbVK)}}}}function ispbWP(ispbZX){var ispbOV=ispbMW(ispbZX);ispbOV.ispbBX&&!ispbOV.ispbFU&&ispbEQ(ispbZX,-1)}function ispbOM(){for(var ispbLU=ispbAX.length,ispbPQ=0;ispbPQ<ispbLU;ispbPQ++){var ispbZX=ispbAX[ispbPQ],");
				// On load, each bar with InsertHandlers opens its ispbIY index, or its ispbZT list
				// in MultiGroupContentHeight. Without InsertHandlers the page must call
				// ShowSection itself, as GenerateShow provides. Resize refreshes those same bars,
				// and scroll drives FollowYScroll. Load and resize are hooked only if ispbDR is
				// true when this runs; scroll is hooked regardless.
				oResponseWriter.Write(
				   "ispbOV=ispbMW(ispbZX);if(ispbOV.ispbNM)if(ispbOV.ispbYY!=ispbGB)ispbAV(ispbZX,ispbOV.ispbIY);else ispbAV(ispbZX,ispbOV.ispbZT)}}function ispbFI(){for(var ispbLU=ispbAX.length,ispbPQ=0;ispbPQ<ispbLU;ispbPQ++){var ispbZX=ispbAX[ispbPQ],ispbOV=ispbMW(ispbZX);ispbOV.ispbNM&&ispbWP(ispbZX)}}function ispbWA(){for(var ispbLU=ispbAX.length,ispbPQ=0;ispbPQ<ispbLU;ispbPQ++){var ispbZX=ispbAX[ispbPQ],ispbOV=ispbMW(ispbZX);ispbOV.ispbHP&&ispbPU(ispbZX)}}if(window.addEventListener){if(ispbDR){window.addEventListener(\"load\",ispbOM,false);window.addEventListener(\"resize\",ispbFI,false)}window.addEventListener(\"scroll\",ispbWA,false)}else if(window.attachEvent){if(ispbDR){window.attachEvent(\"onload\",ispbOM);window.attachEvent(\"onresize\",");
				oResponseWriter.Write(
				   "ispbFI)}window.attachEvent(\"onscroll\",ispbWA)}");

				oResponseWriter.Write("\r\n");

				if (!oPanelBar.IsLicensed72() && !oPanelBar.IsLicensedStudio())
				{
					// write out the end marker
					oResponseWriter.Write("// End PanelBar\r\n");
				}
			}
		}

		/// <summary>
		/// Writes the banner, then either the BasicHTML table or the ModernDHTML div tree with its
		/// hidden JSON settings. In both modes a script block follows that defines ShowSection,
		/// SetHeight and Refresh for this bar. In design mode, item links point to "#" and item
		/// click actions and targets are left out.
		/// </summary>
		internal static void GenerateHTML(PanelBar oPanelBar, GenerateConstants eGenerateMode, Script oResponseWriter)
		{
			string sGeneratedPrefix = oPanelBar.GeneratedPrefix;

			bool bLicensed = oPanelBar.IsLicensed();
			int iAdjustedSelectedIndex = oPanelBar.AdjustedSelectedIndex();
			bool bAutoSizeToFrame = oPanelBar.AutoSizeToFrame;
			string sBackgroundColor = oPanelBar.BackgroundColor;
			string sButtonBackgroundImage = oPanelBar.ButtonBackgroundImage;
			int iButtonBorderSize = oPanelBar.ButtonBorderSize;
			string sButtonColor = oPanelBar.ButtonColor;
			int iButtonHeight = oPanelBar.ButtonHeight;
			DocTypeConstants eDocType = DocTypeConstants.HTML5;
			eDocType = oPanelBar.DocType;
			EffectConstants eEffect = EffectConstants.Slide;
			eEffect = oPanelBar.Effect;
			ExpandModeConstants eExpandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
			eExpandMode = oPanelBar.ExpandMode;
			bool bFollowYScroll = oPanelBar.FollowYScroll;
			int iHeight = oPanelBar.Height;
			bool bInsertHandlers = oPanelBar.InsertHandlers;
			IconPositionConstants eIconPosition = IconPositionConstants.Above;
			eIconPosition = oPanelBar.IconPosition;
			string sLocalImagePath = oPanelBar.LocalImagePath;
			int iLeft = oPanelBar.Left;
			string sLoadingText = oPanelBar.LoadingText;
			string sPosition = oPanelBar.Position;
			ScrollModeConstants eScrollMode = ScrollModeConstants.CustomImagesOnClick;
			eScrollMode = oPanelBar.ScrollMode;
			int iSectionHeight = oPanelBar.SectionHeight;
			string sServerImagePath = oPanelBar.ServerImagePath;
			int iTop = oPanelBar.Top;
			int iWidth = oPanelBar.Width;
			int iZIndex = oPanelBar.ZIndex;

			// Same path choice as GenerateCSS, so icons and button images share a base with the
			// CSS images.
			string sImagePath = null;
			if (oPanelBar.IsDesignMode() && !oPanelBar.IsLicensedStudio())
			{
				if (!Utility.IsNullOrEmpty(sLocalImagePath))
				{
					sImagePath = sLocalImagePath;
				}
			}
			else
			{
				if (!Utility.IsNullOrEmpty(sServerImagePath))
				{
					sImagePath = sServerImagePath;
				}
			}

			Groups oGroups = oPanelBar.Groups;
			int iGroupCount = oGroups.Count;

			ButtonFont oButtonFont = oPanelBar.ButtonFont;
			string sButtonAlignment = oButtonFont.Alignment;
			string sButtonColor_Font = oButtonFont.Color;

			ItemFont oItemFont = oPanelBar.ItemFont;
			string sItemColor = oItemFont.Color;

			// Generate the HTML

			// write out the start delimiter
			oResponseWriter.Write("\r\n");

			// Same banner rule as GenerateCSS, here as an HTML comment.
			if (!oPanelBar.IsLicensed72())
			{
				if (oPanelBar.IsLicensedStudio())
				{
					oResponseWriter.Write("<!-- Norsarex PanelBar Studio - Build ");
					oResponseWriter.WriteInt(Utility.Build);
					oResponseWriter.Write(" - HTML Structure -->\r\n");
				}
				else
				{
					oResponseWriter.Write("<!-- Norsarex PanelBar for ");
					oResponseWriter.Write("ASP.NET MVC");
					oResponseWriter.Write(" - Build ");
					oResponseWriter.WriteInt(Utility.Build);
					oResponseWriter.Write(" - HTML Structure -->\r\n");
				}

				// apply for Demo Mode
				if (!bLicensed)
				{
					// This line sits inside the banner block, so it is not written when
					// IsLicensed72 is true, even if IsLicensed is false.
					oResponseWriter.Write("<!-- NOT LICENSED FOR PRODUCTION USE -->\r\n");
				}
			}

			// BasicHTML is a plain table. Each group is a full-width header row in ButtonColor,
			// and each item is a row with a 10px blank cell before it. Every group is shown open,
			// and nothing in this mode hides or toggles one.
			if (eGenerateMode == GenerateConstants.BasicHTML)
			{
				oResponseWriter.Write("<table bgcolor=\"");
				oResponseWriter.WriteColor(sBackgroundColor);
				oResponseWriter.Write("\" width=\"");
				oResponseWriter.WriteInt(iWidth);
				oResponseWriter.Write("\" border=\"0\" cellpadding=\"4\" cellspacing=\"0\">");

				int iContainerWidth = iWidth;

				for (int i = 0; i < iGroupCount; i++)
				{
					Group oGroup = oGroups[i];
					string sButtonImage = oGroup.ButtonImage;
					string sCaption = oGroup.Caption;
					string sCaptionCssClass = oGroup.CaptionCssClass;
					string sOnClick = oGroup.GetClickAction();

					oResponseWriter.Write("<tr><td colspan=\"2\" align=\"left\" bgcolor=\"");
					oResponseWriter.WriteColor(sButtonColor);
					oResponseWriter.Write("\" width=\"");
					oResponseWriter.WriteInt(iContainerWidth);
					oResponseWriter.Write("\">");

					// A group click action becomes the onclick of a "#" link around the caption,
					// passed through WriteEncoded. In this mode it is written even in design mode.
					if (!Utility.IsNullOrEmpty(sOnClick))
					{
						oResponseWriter.Write("<a href=\"#\" onclick=\"");
						oResponseWriter.WriteEncoded(sOnClick);
						oResponseWriter.Write("\">");
					}

					oResponseWriter.Write("<font color=\"");
					oResponseWriter.WriteColor(sButtonColor_Font);
					oResponseWriter.Write("\" face=\"sans-serif\" size=\"2\">");

					// A button image replaces the bold caption.
					if (!Utility.IsNullOrEmpty(sButtonImage))
					{
						oResponseWriter.Write("<img alt=\"\" border=\"0\" src=\"");
						oResponseWriter.Write(sImagePath);
						oResponseWriter.Write(sButtonImage);
						oResponseWriter.Write("\">");
					}
					else
					{
						oResponseWriter.Write("<b>");
						if (!Utility.IsNullOrEmpty(sCaptionCssClass))
						{
							oResponseWriter.Write("<span class=\"");
							oResponseWriter.Write(sCaptionCssClass);
							oResponseWriter.Write("\">");
						}
						oResponseWriter.Write(sCaption);
						if (!Utility.IsNullOrEmpty(sCaptionCssClass))
						{
							oResponseWriter.Write("</span>");
						}
						oResponseWriter.Write("</b>");
					}

					oResponseWriter.Write("</font>");

					if (!Utility.IsNullOrEmpty(sOnClick))
					{
						oResponseWriter.Write("</a>");
					}

					oResponseWriter.Write("</td></tr>");

					Items oItems = oGroup.Items;
					for (int iItemCount = oItems.Count, iItem = 0; iItem < iItemCount; iItem++)
					{
						Item oItem = oItems[iItem];
						string sItemCaption = oItem.Caption;
						string sItemCaptionCssClass = oItem.CaptionCssClass;
						string sItemOnClick = oItem.GetClickAction();
						string sItemTarget = oItem.Target;
						string sItemURL;
						// In design mode every item gets "#" as its URL, which also makes each one
						// a link in the test below.
						if (!oPanelBar.IsDesignMode())
						{
							sItemURL = oItem.URL;
						}
						else
						{
							sItemURL = "#";
						}

						oResponseWriter.Write("<tr><td width=\"10\" bgcolor=\"");
						oResponseWriter.WriteColor(sBackgroundColor);
						oResponseWriter.Write("\"></td><td align=\"left\" bgcolor=\"");
						oResponseWriter.WriteColor(sBackgroundColor);
						oResponseWriter.Write("\">");

						// An item becomes a link when it has a URL or a click action; with only an
						// action, the href is "#".
						if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
						{
							oResponseWriter.Write("<a href=\"");

							if (!Utility.IsNullOrEmpty(sItemURL))
							{
								oResponseWriter.Write(sItemURL);
							}
							else
							{
								oResponseWriter.Write("#");
							}

							oResponseWriter.Write("\"");
							if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
							{
								oResponseWriter.Write(" onclick=\"");
								oResponseWriter.Write(sItemOnClick);
								oResponseWriter.Write("\"");
							}

							if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
							{
								oResponseWriter.Write(" target=\"");
								oResponseWriter.Write(sItemTarget);
								oResponseWriter.Write("\"");
							}

							oResponseWriter.Write(">");
						}

						// Without a caption the cell holds only the empty link, or nothing at all.
						if (!Utility.IsNullOrEmpty(sItemCaption))
						{
							oResponseWriter.Write("<font color=\"");
							oResponseWriter.WriteColor(sItemColor);
							oResponseWriter.Write("\" face=\"sans-serif\" size=\"2\">");
							if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
							{
								oResponseWriter.Write("<span class=\"");
								oResponseWriter.Write(sItemCaptionCssClass);
								oResponseWriter.Write("\">");
							}
							oResponseWriter.Write(sItemCaption);
							if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
							{
								oResponseWriter.Write("</span>");
							}
							oResponseWriter.Write("</font>");
						}

						if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
						{
							oResponseWriter.Write("</a>");
						}

						oResponseWriter.Write("</td></tr>");
					}
				}

				oResponseWriter.Write("</table>");
			}

			if (eGenerateMode == GenerateConstants.ModernDHTML)
			{
				// The ids written here are the ones the script builds from its constants: MY for
				// the bar, PB for the Loading box and VV for the bordered block. Each group adds
				// RH for its button, MC for the group and BF for its items, each followed by the
				// group index. BY and FT are the arrows and PT holds the settings. An id renamed
				// here but not in the script breaks its lookup.
				oResponseWriter.Write("<div class=\"");
				oResponseWriter.WritePrefixed("Reset ");
				oResponseWriter.WritePrefixed("PanelBar\" id=\"");
				oResponseWriter.WritePrefixed("MY\"><div class=\"");
				oResponseWriter.WritePrefixed("Loading\" id=\"");
				oResponseWriter.WritePrefixed("PB\">");
				oResponseWriter.Write(sLoadingText);
				oResponseWriter.Write("</div><div class=\"");
				oResponseWriter.WritePrefixed("OuterBorder\" id=\"");
				oResponseWriter.WritePrefixed("VV\"><div class=\"");
				oResponseWriter.WritePrefixed("InnerBorder\">");

				for (int i = 0; i < iGroupCount; i++)
				{
					Group oGroup = oGroups[i];
					string sButtonImage = oGroup.ButtonImage;
					string sCaption = oGroup.Caption;
					string sCaptionCssClass = oGroup.CaptionCssClass;
					string sHtmlAboveItems = oGroup.HtmlAboveItems;
					string sHtmlBelowItems = oGroup.HtmlBelowItems;
					string sOnClick = oGroup.GetClickAction();

					// Spacers go only between groups, so three groups give two.
					if (i > 0)
					{
						oResponseWriter.Write("<div class=\"");
						oResponseWriter.WritePrefixed("GroupSpacing\"></div>");
					}

					oResponseWriter.Write("<div class=\"");
					oResponseWriter.WritePrefixed("ButtonOuterBorder\"><div class=\"");
					oResponseWriter.WritePrefixed("ButtonInnerBorder\">");

					oResponseWriter.Write("<table class=\"");
					oResponseWriter.WritePrefixed("ButtonContainer\"");
					// Only HTML401Quirks adds cellpadding and cellspacing attributes; the other
					// doc types rely on the ButtonContainer rule's border-spacing.
					if (eDocType == DocTypeConstants.HTML401Quirks)
					{
						oResponseWriter.Write(" cellpadding=\"0\" cellspacing=\"0\"");
					}
					oResponseWriter.Write("><tr><td class=\"");
					// Button cells get ids RH0, RH1 and so on after the prefix, which ispbIW uses
					// to swap their classes.
					oResponseWriter.WritePrefixed("Button\" id=\"");
					oResponseWriter.WritePrefixed("RH");
					oResponseWriter.WriteInt(i);
					oResponseWriter.Write("\" onclick=\"");

					// The group's own click action, encoded, runs first, followed by ispbVI with
					// the variable whose name is written through WritePrefixed("FF"), which the
					// script block below sets to GeneratedPrefix. With no action, or in design
					// mode, only the ispbVI call is written.
					if (!Utility.IsNullOrEmpty(sOnClick) && !oPanelBar.IsDesignMode())
					{
						oResponseWriter.WriteEncoded(sOnClick);
					}

					oResponseWriter.Write("ispbVI(");
					oResponseWriter.WritePrefixed("FF,");
					oResponseWriter.WriteInt(i);
					oResponseWriter.Write(");\">");

					if (!Utility.IsNullOrEmpty(sButtonImage))
					{
						oResponseWriter.Write("<div class=\"");
						oResponseWriter.WritePrefixed("Collapse\"><img alt=\"\" src=\"");
						oResponseWriter.Write(sImagePath);
						oResponseWriter.Write(sButtonImage);
						oResponseWriter.Write("\" /></div>");
					}
					else
					{
						if (!Utility.IsNullOrEmpty(sCaptionCssClass))
						{
							oResponseWriter.Write("<span class=\"");
							oResponseWriter.Write(sCaptionCssClass);
							oResponseWriter.Write("\">");
						}
						oResponseWriter.Write(sCaption);
						if (!Utility.IsNullOrEmpty(sCaptionCssClass))
						{
							oResponseWriter.Write("</span>");
						}
					}

					// The group div is the part the script grows and shrinks; the items div inside
					// it is the part it positions, clips and scrolls.
					oResponseWriter.Write("</td></tr></table></div></div><div class=\"");
					oResponseWriter.WritePrefixed("Group\" id=\"");
					oResponseWriter.WritePrefixed("MC");
					oResponseWriter.WriteInt(i);
					oResponseWriter.Write("\"><div class=\"");
					oResponseWriter.WritePrefixed("Items\" id=\"");
					oResponseWriter.WritePrefixed("BF");
					oResponseWriter.WriteInt(i);
					oResponseWriter.Write("\">");

					// HtmlAboveItems and HtmlBelowItems are written raw, each in its own div,
					// before the first spacer and after the last one.
					if (!Utility.IsNullOrEmpty(sHtmlAboveItems))
					{
						oResponseWriter.Write("<div>");
						oResponseWriter.Write(sHtmlAboveItems);
						oResponseWriter.Write("</div>");
					}

					// A spacer goes before the first item and after every item, so n items give n
					// + 1 spacers and an empty group gets none.
					bool bIsFirstItem = true;

					Items oItems = oGroup.Items;
					for (int iItemCount = oItems.Count, iItem = 0; iItem < iItemCount; iItem++)
					{
						Item oItem = oItems[iItem];
						string sItemCaption = oItem.Caption;
						string sItemCaptionCssClass = oItem.CaptionCssClass;
						string sItemIconALT = oItem.IconALT;
						string sItemIconImage = oItem.IconImage;
						string sItemOnClick = oItem.GetClickAction();
						string sItemTarget = oItem.Target;
						string sItemURL;
						if (!oPanelBar.IsDesignMode())
						{
							sItemURL = oItem.URL;
						}
						else
						{
							sItemURL = "#";
						}

						if (bIsFirstItem == true)
						{
							oResponseWriter.Write("<div class=\"");
							oResponseWriter.WritePrefixed("ItemSpacing\"></div>");
						}

						oResponseWriter.Write("<div class=\"");
						oResponseWriter.WritePrefixed("Item\">");

						// The four positions differ only in order. Above puts the icon in a
						// Collapse block before the caption link, and Below puts it after. Right
						// and Left write the icon link directly after or before the caption link.
						// Icon and caption are separate links to the same URL, each written only
						// when its image or caption is set.
						switch (eIconPosition)
						{
							case IconPositionConstants.Above:
								if (!Utility.IsNullOrEmpty(sItemIconImage))
								{
									oResponseWriter.Write("<div class=\"");
									oResponseWriter.WritePrefixed("Collapse\">");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("Collapse\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										// The action is closed with ";". Action and target are
										// inserted between the href value and the closing quote
										// written below, giving href="url" onclick="act;"
										// target="t".
										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										// Targets are left out in design mode, like click actions.
										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									// The alt attribute is written empty when IconALT is not set.
									oResponseWriter.Write("<img class=\"");
									oResponseWriter.WritePrefixed("ItemIcon\" src=\"");
									oResponseWriter.Write(sImagePath);
									oResponseWriter.Write(sItemIconImage);
									oResponseWriter.Write("\" alt=\"");
									if (!Utility.IsNullOrEmpty(sItemIconALT))
									{
										oResponseWriter.Write(sItemIconALT);
									}
									oResponseWriter.Write("\"/>");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}

									oResponseWriter.Write("</div>");
								}

								if (!Utility.IsNullOrEmpty(sItemCaption))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("ItemText\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("<span class=\"");
										oResponseWriter.Write(sItemCaptionCssClass);
										oResponseWriter.Write("\">");
									}
									oResponseWriter.Write(sItemCaption);
									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("</span>");
									}

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}
								break;

							// Right: caption link first, then the icon link, with no Collapse
							// block around it.
							case IconPositionConstants.Right:
								if (!Utility.IsNullOrEmpty(sItemCaption))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("ItemText\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("<span class=\"");
										oResponseWriter.Write(sItemCaptionCssClass);
										oResponseWriter.Write("\">");
									}
									oResponseWriter.Write(sItemCaption);
									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("</span>");
									}

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}

								if (!Utility.IsNullOrEmpty(sItemIconImage))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("Collapse\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									oResponseWriter.Write("<img class=\"");
									oResponseWriter.WritePrefixed("ItemIcon\" src=\"");
									oResponseWriter.Write(sImagePath);
									oResponseWriter.Write(sItemIconImage);
									oResponseWriter.Write("\" alt=\"");
									if (!Utility.IsNullOrEmpty(sItemIconALT))
									{
										oResponseWriter.Write(sItemIconALT);
									}
									oResponseWriter.Write("\"/>");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}
								break;

							// Below: caption link first, then the icon in its own Collapse block.
							case IconPositionConstants.Below:
								if (!Utility.IsNullOrEmpty(sItemCaption))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("ItemText\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("<span class=\"");
										oResponseWriter.Write(sItemCaptionCssClass);
										oResponseWriter.Write("\">");
									}
									oResponseWriter.Write(sItemCaption);
									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("</span>");
									}

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}

								if (!Utility.IsNullOrEmpty(sItemIconImage))
								{
									oResponseWriter.Write("<div class=\"");
									oResponseWriter.WritePrefixed("Collapse\">");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("Collapse\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									oResponseWriter.Write("<img class=\"");
									oResponseWriter.WritePrefixed("ItemIcon\" src=\"");
									oResponseWriter.Write(sImagePath);
									oResponseWriter.Write(sItemIconImage);
									oResponseWriter.Write("\" alt=\"");
									if (!Utility.IsNullOrEmpty(sItemIconALT))
									{
										oResponseWriter.Write(sItemIconALT);
									}
									oResponseWriter.Write("\"/>");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}

									oResponseWriter.Write("</div>");
								}
								break;

							// Left: icon link first, then the caption link.
							case IconPositionConstants.Left:
								if (!Utility.IsNullOrEmpty(sItemIconImage))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("Collapse\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									oResponseWriter.Write("<img class=\"");
									oResponseWriter.WritePrefixed("ItemIcon\" src=\"");
									oResponseWriter.Write(sImagePath);
									oResponseWriter.Write(sItemIconImage);
									oResponseWriter.Write("\" alt=\"");
									if (!Utility.IsNullOrEmpty(sItemIconALT))
									{
										oResponseWriter.Write(sItemIconALT);
									}
									oResponseWriter.Write("\"/>");

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}

								if (!Utility.IsNullOrEmpty(sItemCaption))
								{
									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("<a class=\"");
										oResponseWriter.WritePrefixed("ItemText\" href=\"");

										if (!Utility.IsNullOrEmpty(sItemURL))
										{
											oResponseWriter.Write(sItemURL);
										}
										else
										{
											oResponseWriter.Write("#");
										}

										if (!Utility.IsNullOrEmpty(sItemOnClick) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" onclick=\"");
											oResponseWriter.Write(sItemOnClick);
											oResponseWriter.Write(";");
										}

										if (!Utility.IsNullOrEmpty(sItemTarget) && !oPanelBar.IsDesignMode())
										{
											oResponseWriter.Write("\" target=\"");
											oResponseWriter.Write(sItemTarget);
										}

										oResponseWriter.Write("\">");
									}

									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("<span class=\"");
										oResponseWriter.Write(sItemCaptionCssClass);
										oResponseWriter.Write("\">");
									}
									oResponseWriter.Write(sItemCaption);
									if (!Utility.IsNullOrEmpty(sItemCaptionCssClass))
									{
										oResponseWriter.Write("</span>");
									}

									if (!Utility.IsNullOrEmpty(sItemURL) || !Utility.IsNullOrEmpty(sItemOnClick))
									{
										oResponseWriter.Write("</a>");
									}
								}
								break;
						}

						// Closes the item and writes the spacer that follows it.
						oResponseWriter.Write("</div><div class=\"");
						oResponseWriter.WritePrefixed("ItemSpacing\"></div>");

						bIsFirstItem = false;
					}

					if (!Utility.IsNullOrEmpty(sHtmlBelowItems))
					{
						oResponseWriter.Write("<div>");
						oResponseWriter.Write(sHtmlBelowItems);
						oResponseWriter.Write("</div>");
					}

					oResponseWriter.Write("</div></div>");
				}
				// The arrow divs exist only in SingleGroupCalculatedHeight, the one mode whose
				// items are clipped. They start with the disabled-up and enabled-down classes.
				// Under BrowserScrollBar they get no handlers, and their CSS has no image.
				if (eExpandMode == ExpandModeConstants.SingleGroupCalculatedHeight)
				{
					oResponseWriter.Write("<div class=\"");
					oResponseWriter.WritePrefixed("ScrollUpDisabledImage\" id=\"");
					oResponseWriter.WritePrefixed("BY\"");

					// In on-click mode, pressing an arrow scrolls until the button is released or
					// the pointer leaves it.
					if (eScrollMode == ScrollModeConstants.CustomImagesOnClick)
					{
						oResponseWriter.Write(" onmousedown=\"ispbDO(");
						oResponseWriter.WritePrefixed("FF);\" onmouseup=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\" onmouseout=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\"");
					}
					else if (eScrollMode == ScrollModeConstants.CustomImagesOnMouseOver)
					{
						// In mouse-over mode the pointer over an arrow scrolls, and holding the
						// button down shortens the step delay to 15 ms until release.
						oResponseWriter.Write(" onmouseover=\"ispbDO(");
						oResponseWriter.WritePrefixed("FF);\" onmouseout=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\" onmousedown=\"ispbII(");
						oResponseWriter.WritePrefixed("FF);\" onmouseup=\"ispbXC(");
						oResponseWriter.WritePrefixed("FF);\"");
					}

					oResponseWriter.Write("></div><div class=\"");
					oResponseWriter.WritePrefixed("ScrollDownEnabledImage\" id=\"");
					oResponseWriter.WritePrefixed("FT\"");

					if (eScrollMode == ScrollModeConstants.CustomImagesOnClick)
					{
						oResponseWriter.Write(" onmousedown=\"ispbLX(");
						oResponseWriter.WritePrefixed("FF);\" onmouseup=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\" onmouseout=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\"");
					}
					else if (eScrollMode == ScrollModeConstants.CustomImagesOnMouseOver)
					{
						oResponseWriter.Write(" onmouseover=\"ispbLX(");
						oResponseWriter.WritePrefixed("FF);\" onmouseout=\"ispbXZ(");
						oResponseWriter.WritePrefixed("FF);\" onmousedown=\"ispbII(");
						oResponseWriter.WritePrefixed("FF);\" onmouseup=\"ispbXC(");
						oResponseWriter.WritePrefixed("FF);\"");
					}

					oResponseWriter.Write("></div>");
				}
				// Closes the InnerBorder, OuterBorder and bar divs.
				oResponseWriter.Write("</div></div></div>");
			}

			if (eGenerateMode == GenerateConstants.ModernDHTML)
			{
				// The settings block stays hidden. The script reads its innerHTML and turns each
				// &quot; back into a quote before JSON.parse.
				oResponseWriter.Write("<div id=\"");
				oResponseWriter.WritePrefixed("PT\" style=\"display:none;\">");
				// Settings are written as JSON inside a hidden div, with quotes encoded as &quot;.
				// Keys are written only when they differ from the script defaults, so this list
				// and the defaults in GenerateInitialization must change together.
				oResponseWriter.Write("{&quot;ispbDT&quot;:");
				// ispbDT is written first and unconditionally, so every later key can begin with a
				// comma.
				oResponseWriter.WriteInt((int)eDocType);

				if (bAutoSizeToFrame)
				{
					oResponseWriter.Write(",&quot;ispbBX&quot;:");
					oResponseWriter.WriteBool(bAutoSizeToFrame);
				}

				// The captions let the script find a group by name, as in ShowSection("Support").
				// With no groups the key is left out and the script uses an empty list.
				if (iGroupCount != 0)
				{
					oResponseWriter.Write(",&quot;ispbES&quot;:[");

					bool bIsFirst = true;
					int iCount = oGroups.Count;
					for (int i = 0; i < iCount; i++)
					{
						string sCaption = oGroups[i].Caption;
						if (bIsFirst)
						{
							bIsFirst = false;
						}
						else
						{
							oResponseWriter.Write(",");
						}

						oResponseWriter.Write("&quot;");
						oResponseWriter.WriteEncoded(sCaption);
						oResponseWriter.Write("&quot;");
					}

					oResponseWriter.Write("]");
				}

				// Slide is the script's default, so only None is written.
				if (eEffect != EffectConstants.Slide)
				{
					oResponseWriter.Write(",&quot;ispbZY&quot;:");
					oResponseWriter.WriteInt((int)eEffect);
				}

				// Lists the indices of groups with Expanded set: groups 0 and 2 expanded give
				// [0,2], and none expanded gives []. The load handler opens these when
				// InsertHandlers is set.
				if (iGroupCount != 0 && eExpandMode == ExpandModeConstants.MultiGroupContentHeight)
				{
					oResponseWriter.Write(",&quot;ispbZT&quot;:[");

					bool bIsFirst = true;
					int iCount = oGroups.Count;
					for (int i = 0; i < iCount; i++)
					{
						bool bExpanded = oGroups[i].Expanded;
						if (bExpanded)
						{
							if (bIsFirst)
							{
								bIsFirst = false;
							}
							else
							{
								oResponseWriter.Write(",");
							}

							oResponseWriter.WriteInt(i);
						}
					}

					oResponseWriter.Write("]");
				}

				// Only the two content-height modes are written, as 1 and 2.
				if (eExpandMode != ExpandModeConstants.SingleGroupCalculatedHeight)
				{
					oResponseWriter.Write(",&quot;ispbYY&quot;:");
					oResponseWriter.WriteInt((int)eExpandMode);
				}

				// FollowYScroll makes the window scroll handler move this bar.
				if (bFollowYScroll)
				{
					oResponseWriter.Write(",&quot;ispbHP&quot;:");
					oResponseWriter.WriteBool(bFollowYScroll);
				}

				// The load handler opens this index when InsertHandlers is set; 0 is the script's
				// default and is left out.
				if (iAdjustedSelectedIndex != 0)
				{
					oResponseWriter.Write(",&quot;ispbIY&quot;:");
					oResponseWriter.WriteInt(iAdjustedSelectedIndex);
				}

				// Height serves as the frame height for the section when AutoSizeToFrame is off
				// and SetHeight has not stored one.
				if (iHeight != 300)
				{
					oResponseWriter.Write(",&quot;ispbVK&quot;:");
					oResponseWriter.WriteInt(iHeight);
				}

				// InsertHandlers decides whether the load handler opens groups and the resize
				// handler refreshes this bar; without it, the page calls ShowSection itself.
				if (bInsertHandlers)
				{
					oResponseWriter.Write(",&quot;ispbNM&quot;:");
					oResponseWriter.WriteBool(bInsertHandlers);
				}

				// SectionHeight is the least height an open section gets.
				if (iSectionHeight != 32)
				{
					oResponseWriter.Write(",&quot;ispbVQ&quot;:");
					oResponseWriter.WriteInt(iSectionHeight);
				}

				// Top is also the offset that FollowYScroll keeps below the page's scroll
				// position.
				if (iTop != 0)
				{
					oResponseWriter.Write(",&quot;ispbWC&quot;:");
					oResponseWriter.WriteInt(iTop);
				}

				// Written as 1 for the mouse-over mode and 2 for the browser-scroll mode.
				if (eScrollMode != ScrollModeConstants.CustomImagesOnClick)
				{
					oResponseWriter.Write(",&quot;ispbAB&quot;:");
					oResponseWriter.WriteInt((int)eScrollMode);
				}

				// Closes the object; a trailing comma cannot occur, since only keys after the
				// first begin with one.
				oResponseWriter.Write("}");
				oResponseWriter.Write("</div>");
			}

			// The script block is written in both modes, so a page can call the same three
			// functions either way.
			oResponseWriter.Write("<script type=\"text/javascript\">");

			if (eGenerateMode == GenerateConstants.BasicHTML)
			{
				// BasicHTML defines the three functions as empty stubs, so page calls to them do
				// nothing instead of failing.
				oResponseWriter.Write("var ");
				oResponseWriter.WritePrefixed("DetectedBrowser=\"BasicHTML\"");
				oResponseWriter.Write(";function ");
				oResponseWriter.WritePrefixed("ShowSection(");

				if (eExpandMode == ExpandModeConstants.SingleGroupCalculatedHeight || eExpandMode == ExpandModeConstants.SingleGroupContentHeight)
				{
					oResponseWriter.Write("id");
				}
				// it will devolve into an empty call in all three cases
				oResponseWriter.Write("){}function ");
				oResponseWriter.WritePrefixed("SetHeight(px){}function ");
				oResponseWriter.WritePrefixed("Refresh(){}");
			}

			if (eGenerateMode == GenerateConstants.ModernDHTML)
			{
				oResponseWriter.Write("var ");
				oResponseWriter.WritePrefixed("DetectedBrowser=\"ModernDHTML\"");
				oResponseWriter.Write(";var ");
				oResponseWriter.WritePrefixed("FF=\"");
				oResponseWriter.Write(sGeneratedPrefix);
				oResponseWriter.Write("\"");
				// The typeof test keeps this from throwing when the shared script has not run. A
				// bar missing from ispbAX gets no load, resize or scroll handling.
				oResponseWriter.Write(";if(typeof ispbAX!=\"undefined\"){ispbAX.push(");
				oResponseWriter.WritePrefixed("FF");
				oResponseWriter.Write(");");

				if (oPanelBar.IsLicensedStudio())
				{
					// Studio-licensed output sets ispbDR to false, the flag the shared script
					// tests before hooking load and resize.
					oResponseWriter.Write("ispbDR=false;");
				}

				oResponseWriter.Write("}function ");
				// In the single-group modes ShowSection(id) opens one group by index or caption.
				// In MultiGroupContentHeight it takes any number of arguments and toggles each
				// one. Both go through ispbAV, the instant path, unlike button clicks.
				oResponseWriter.WritePrefixed("ShowSection(");
				if (eExpandMode == ExpandModeConstants.SingleGroupCalculatedHeight || eExpandMode == ExpandModeConstants.SingleGroupContentHeight)
				{
					oResponseWriter.Write("id){ispbAV(");

					oResponseWriter.WritePrefixed("FF");
					oResponseWriter.Write(",id");
				}
				else if (eExpandMode == ExpandModeConstants.MultiGroupContentHeight)
				{
					oResponseWriter.Write("){ispbAV(");

					oResponseWriter.WritePrefixed("FF");
					oResponseWriter.Write(",arguments");
				}
				oResponseWriter.Write(");}function ");
				// SetHeight passes its pixel value to ispbEQ.
				oResponseWriter.WritePrefixed("SetHeight(px){ispbEQ(");

				oResponseWriter.WritePrefixed("FF");
				oResponseWriter.Write(",px);}function ");

				// Refresh calls ispbWP, which recalculates only with AutoSizeToFrame and not while
				// ispbSU is running.
				oResponseWriter.WritePrefixed("Refresh(){ispbWP(");

				oResponseWriter.WritePrefixed("FF");
				oResponseWriter.Write(");}");
			}

			oResponseWriter.Write("</script>\r\n");

			// Same IsLicensed72 test as the opening banner.
			if (!oPanelBar.IsLicensed72())
			{
				// write out the end marker
				oResponseWriter.Write("<!-- End PanelBar -->\r\n");
			}
		}

		/// <summary>
		/// Builds the call that opens the initial groups without a click. With GeneratedPrefix
		/// "pb1" and adjusted index 2 it gives "pb1ShowSection(2)". In MultiGroupContentHeight with
		/// groups 0 and 2 expanded it gives "pb1ShowSection(0,2)", and with none expanded
		/// "pb1ShowSection()", which opens nothing.
		/// </summary>
		internal static string GenerateShow(PanelBar oPanelBar)
		{
			// DECLARATIONS /////////////////////////////////////////////////

			string sScript = "";

			string sGeneratedPrefix = oPanelBar.GeneratedPrefix;
			int iAdjustedSelectedIndex = oPanelBar.AdjustedSelectedIndex();
			ExpandModeConstants eExpandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
			eExpandMode = oPanelBar.ExpandMode;

			// GENERATE /////////////////////////////////////////////////////

			// Generate the server caller.

			sScript = sScript + sGeneratedPrefix + "ShowSection(";

			// In the single-group modes the adjusted selected index is the only argument.
			if (eExpandMode == ExpandModeConstants.SingleGroupCalculatedHeight || eExpandMode == ExpandModeConstants.SingleGroupContentHeight)
			{
				sScript = sScript + iAdjustedSelectedIndex;
			}
			else if (eExpandMode == ExpandModeConstants.MultiGroupContentHeight)
			{
				// Mirrors the ispbZT list in GenerateHTML, joining the expanded indices with
				// commas.
				bool bIsFirst = true;
				Groups oGroups = oPanelBar.Groups;
				for (int iGroupCount = oGroups.Count, i = 0; i < iGroupCount; i++)
				{
					if (oGroups[i].Expanded)
					{
						if (!bIsFirst)
						{
							sScript = sScript + ",";
						}

						sScript = sScript + i;

						bIsFirst = false;
					}
				}
			}
			sScript = sScript + ")";

			// return it
			return sScript;
		}

		/// <summary>
		/// Returns the call to the per-bar Refresh, such as "pb1Refresh()", which has an effect
		/// only when AutoSizeToFrame is set.
		/// </summary>
		internal static string GenerateRefresh(PanelBar oPanelBar)
		{
			// DECLARATIONS /////////////////////////////////////////////////

			string sScript = "";

			string sGeneratedPrefix = oPanelBar.GeneratedPrefix;

			// GENERATE /////////////////////////////////////////////////////

			// Generate the server caller.

			sScript = sScript + sGeneratedPrefix + "Refresh()";

			// return it
			return sScript;
		}
	}
}
