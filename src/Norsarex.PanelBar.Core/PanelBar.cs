/*
 * PanelBar keeps every sidebar setting in private fields and exposes them through properties, some
 * of which check their input. To produce output it hands itself and a CodeWriter built with the
 * current prefix to BuildFile. Each public generator first calls ApplyLicenseState, which may
 * append or substitute a system notice group, then range-checks the requested GenerateConstants
 * and lets DetectBrowser override it from UserAgent. The licence fields are set in the constructor
 * and again by the UserData setter through ValidateLicense, which tries four key and hash pairs
 * with Utility.CheckLicense. Settings persist either as a binary stream, whose header build number
 * tells ReadState which fields to expect, or as XML with one PanelBar element carrying attributes
 * and nested Group and Item elements. Both save paths leave out a trailing system group.
 */
using System;
using System.ComponentModel;
using System.IO;
using Microsoft.AspNetCore.Html;
using System.Xml;
using System.Text;

namespace Norsarex.PanelBar.Core
{
	/// <summary>
	/// Builds the markup, style sheet and script for a sidebar of groups and items. It also applies
	/// the licence state to the group list and saves or loads its settings as binary state or XML.
	/// </summary>
	public class PanelBar
	{
		/// <summary>
		/// Holds the caller's user data. Besides being returned by UserData, it is the value
		/// ValidateLicense passes to Utility.CheckLicense and the value CheckUserData compares.
		/// </summary>
		private object userData;
		/// <summary>
		/// The collection that Groups returns. ApplyLicenseState and RenderAll may add
		/// system-marked groups to it, and ApplyLicenseState can also clear it outright.
		/// </summary>
		private Groups groups;
		/// <summary>
		/// The font objects are created in Reset and exposed read-only. ReadState and ReadXml
		/// update these same instances through their own ReadState and SetProperty methods and do
		/// not replace them.
		/// </summary>
		private ButtonFont buttonFont;
		private ItemFont itemFont;
		private ItemHoverFont itemHoverFont;
		private int left;
		private int top;
		private int zIndex;
		private int width;
		private int sectionHeight;
		private int itemSpacing;
		private int iconWidth;
		private int iconHeight;
		/// <summary>
		/// Strings like this one pass through Utility.NormalizeString when set through a property,
		/// but ReadState writes stream values straight into the fields.
		/// </summary>
		private string position;
		/// <summary>
		/// Kept as a string, not an index. AdjustedSelectedIndex resolves it against the groups and
		/// falls back to 0 when nothing matches.
		/// </summary>
		private string groupSelected;
		private string outerHighlightColor;
		private string outerShadowColor;
		private string innerHighlightColor;
		private string innerShadowColor;
		private string backgroundColor;
		private string backgroundImage;
		private string buttonBackgroundImage;
		private string buttonOuterHighlightColor;
		private string buttonOuterShadowColor;
		private string buttonInnerHighlightColor;
		private string buttonInnerShadowColor;
		private string buttonColor;
		private string clearPixelImage;
		private string loadingText;
		/// <summary>
		/// When non-empty, this decides the output type in DetectBrowser and overrides the type
		/// passed to the generators. Reset clears it.
		/// </summary>
		private string userAgent;
		/// <summary>
		/// The setters hold both border sizes to the range 0..2, but ReadState assigns the stored
		/// ints to these fields without that check.
		/// </summary>
		private int borderSize;
		private int buttonBorderSize;
		private bool autoSizeToFrame;
		/// <summary>
		/// Reset, ReadState and SetProperty assign height and width through their virtual
		/// properties, while WriteState and WriteXml read these fields directly.
		/// </summary>
		private int height;
		private int buttonHeight;
		private string scrollUpEnabledImage;
		private string scrollUpDisabledImage;
		private string scrollUpActiveImage;
		private string scrollDownEnabledImage;
		private string scrollDownDisabledImage;
		private string scrollDownActiveImage;
		/// <summary>
		/// This value is cast from a stored int or parsed from an attribute value, and the property
		/// setter applies no range check to it.
		/// </summary>
		private BehaviorConstants behaviorFlags;
		/// <summary>
		/// Passed to every CodeWriter this class creates. The setter rejects empty values and
		/// values containing whitespace, but Reset and ReadState assign the field directly.
		/// </summary>
		private string generatedPrefix;
		/// <summary>
		/// The setters range-check these enum fields. ReadState casts stored ints to them with no
		/// check.
		/// </summary>
		private ExpandModeConstants expandMode;
		private EffectConstants effect;
		private IconPositionConstants iconPosition;
		private bool followYScroll;
		private int groupSpacing;
		private string groupSpacingColor;
		private string selectedButtonBackgroundImage;
		private ButtonHoverFont buttonHoverFont;
		private ScrollModeConstants scrollMode;
		private DocTypeConstants docType;
		private bool insertHandlers;
		/// <summary>
		/// Set through Name, this follows the same non-empty, whitespace-free rule as the prefix.
		/// Reset and ReadState assign it directly.
		/// </summary>
		private string name;
		/// <summary>
		/// RenderAll reads these two flags to choose between output wrapped in document.write calls
		/// and a plain style block followed by markup.
		/// </summary>
		private bool includeScript;
		private bool instanceScript;
		/// <summary>
		/// This class sets it in ReadState and in SetProperty's ServerEvents branch, and both
		/// assign the field without a range check.
		/// </summary>
		private ServerEventsConstants serverEvents;
		/// <summary>
		/// Starts as an empty string, not null, and SetProperty assigns it without NormalizeString.
		/// </summary>
		private string dataSourceID;
		/// <summary>
		/// These path and file strings are stored, saved and loaded. This class applies no rule to
		/// them beyond NormalizeString in their setters.
		/// </summary>
		private string localImagePath;
		private string serverImagePath;
		private string localURLPath;
		private string localCompilePath;
		private string serverIncludePath;
		private string loaderFile;
		private string snippetsFile;
		private string basicHTMLFile;
		private string modernDHTMLFile;
		private string coreLibraryFile;

		/// <summary>
		/// About is rebuilt on every call, so the rendered text follows the current licence fields
		/// and Utility.LicenseStatus.
		/// </summary>
		[Description("Renders the about information for this control.")]
		public HtmlString RenderAbout()
		{
			// Turns the CRLF separators in About into HTML line breaks, so each line of the about
			// text shows on its own line.
			return new HtmlString(this.About.Replace("\r\n", "<br />"));
		}

		/// <summary>
		/// Unlike the Generate methods, this takes no output type. RenderAll starts from BasicHTML,
		/// and only a non-empty UserAgent changes that.
		/// </summary>
		[Description("Renders the required code for this control instance.")]
		public HtmlString RenderControl()
		{
			// Every generator makes a new writer with the current prefix, so a prefix change takes
			// effect on the next render.
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			// RenderAll may add a placeholder group and recolour the buttons before writing, so
			// calling this changes the control's state.
			RenderAll(writer);
			// The HtmlString wrapper marks the collected output as markup, so Razor does not
			// encode it again.
			return new HtmlString(writer.GetOutput());
		}

		public PanelBar()
		{
			// Reset must run before the licence check: it creates the groups and fonts that later
			// calls use, and it clears userData.
			Reset();
			// ValidateLicense returns at once when isLicensed is true, so the field must be false
			// before the check below.
			isLicensed = false;
			// A starting state of 30 means an unlicensed instance gets an appended notice group
			// from ApplyLicenseState, while its own groups are kept.
			evaluationState = 30;
			// Only CheckUserData sets this flag, and the constructor does not call it, so a new
			// instance starts unmatched.
			userDataKeyMatched = false;
			// This runs with userData null, because Reset just cleared it. Setting UserData later
			// runs the check again with the new value.
			ValidateLicense();
		}
	
		/// <summary>
		/// There is no range check. Any int, including zero or a negative value, is stored and
		/// later written to binary state and XML.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(300)]
		[Description("Gets or sets the height of the Web server control.")]
		public virtual int Height
		{
			get { return (height); }
			set { height = value; }
		}
	
		/// <summary>
		/// The 125 here matches the value Reset assigns and the default that WriteXml passes for
		/// the Width attribute.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(125)]
		[Description("Gets or sets the width of the Web server control.")]
		public virtual int Width
		{
			get { return (width); }
			set { width = value; }
		}
	
		[Browsable(false), Description("Returns about information for the panelbar control.")]
		public virtual string About
		{
			get
			{
				string licenseText;
				// The licence text comes from encoded strings. The first matching state wins:
				// licensed, evaluation state 0, evaluation state -1, then LicenseStatus.
				if (isLicensed)
					licenseText = Utility.DecodeString("Mjdfotfe");
				else {
					if (evaluationState == 0)
						licenseText = Utility.DecodeString("Fwbmvbujpo");
					else if (evaluationState == -1)
						licenseText = Utility.DecodeString("Usjbm");
					else if (Utility.LicenseStatus == 0)
						licenseText = Utility.DecodeString("Fwbmvbujpo");
					else
						licenseText = Utility.DecodeString("Op!Mjdfotf");
				}
				
				// platformText and bitness fill the {5} and {6} slots of the format string below.
				string platformText = "Core MVC 7.0";
				string bitness = "32";
				// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so this reports the
				// bitness of the running process.
				if (System.IntPtr.Size == 8)
					bitness = "64";
				
				// The version shown as {1}.{2} uses the same 7 and 0 that WriteState passes to
				// WriteHeader. The CRLF separators are what RenderAbout turns into line breaks.
				return(string.Format("Norsarex PanelBar for {0}\r\nVersion {1}.{2} - Build {3} ({4})\r\nDesigned for ASP.NET {5} ({6}-bit)\r\nCopyright (c) 2000-2024 Norsarex, Inc.", "ASP.NET Core MVC",  7,  0,  Utility.Build,  licenseText,  platformText,  bitness) );
			}
		}
	
		[Browsable(false), Description("Returns/sets the user data of the panelbar control.")]
		public virtual object UserData
		{
			get
			{
				return(userData);
			}
	
			set
			{
				userData = value;
				// The licence check runs before CheckUserData. Once a key has matched,
				// ValidateLicense returns at once, so a licensed instance stays licensed whatever
				// is assigned later.
				ValidateLicense();
				// CheckUserData can only set the match flag, so if a different value is assigned
				// later, IsLicensed72 still returns true.
				CheckUserData();
			}
		}
	
		/// <summary>
		/// The property is read-only, but the collection may hold a trailing system group, so Count
		/// can be one more than the number of groups a caller added.
		/// </summary>
		[Browsable(false), Description("Returns the groups collection object.")]
		public virtual Groups Groups
		{
			get
			{
				return(groups);
			}
		}
	
		/// <summary>
		/// DesignerSerializationVisibility.Content tells designers to serialize the font's own
		/// properties instead of the object reference, which fits a getter-only property.
		/// </summary>
		[Category("Objects"), Description("Returns the button font object.")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public virtual ButtonFont ButtonFont
		{
			get
			{
				return(buttonFont);
			}
		}
	
		/// <summary>
		/// ItemFont passes 2 to its base Font constructor and declares its own DefaultValue
		/// attributes for Color, Size and TextDecoration.
		/// </summary>
		[Category("Objects"), Description("Returns the item font object.")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public virtual ItemFont ItemFont
		{
			get
			{
				return(itemFont);
			}
		}
	
		[Category("Objects"), Description("Returns the item hover font object.")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public virtual ItemHoverFont ItemHoverFont
		{
			get
			{
				return(itemHoverFont);
			}
		}
	
		/// <summary>
		/// Left, Top and ZIndex accept any int. Binary state writes them in the order left, top,
		/// zIndex, and ReadState reads them back in that order.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Returns/sets the left position of the panelbar control.")]
		public virtual int Left
		{
			get
			{
				return(left);
			}
	
			set
			{
				left = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Returns/sets the top position of the panelbar control.")]
		public virtual int Top
		{
			get
			{
				return(top);
			}
	
			set
			{
				top = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Returns/sets the z-index position of the panelbar control.")]
		public virtual int ZIndex
		{
			get
			{
				return(zIndex);
			}
	
			set
			{
				zIndex = value;
			}
		}
	
		/// <summary>
		/// SectionHeight, ItemSpacing and the icon sizes below have no range check. ReadState and
		/// WriteState handle them as plain ints.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(32)]
		[Description("Returns/sets the section height of the panelbar control.")]
		public virtual int SectionHeight
		{
			get
			{
				return(sectionHeight);
			}
	
			set
			{
				sectionHeight = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(10)]
		[Description("Returns/sets the item spacing for the panelbar control.")]
		public virtual int ItemSpacing
		{
			get
			{
				return(itemSpacing);
			}
	
			set
			{
				itemSpacing = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(32)]
		[Description("Returns/sets the icon width for the panelbar control.")]
		public virtual int IconWidth
		{
			get
			{
				return(iconWidth);
			}
	
			set
			{
				iconWidth = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(32)]
		[Description("Returns/sets the icon height for the panelbar control.")]
		public virtual int IconHeight
		{
			get
			{
				return(iconHeight);
			}
	
			set
			{
				iconHeight = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue("relative")]
		[Description("Returns/sets the position type of the panelbar control.")]
		public virtual string Position
		{
			get
			{
				return(position);
			}
	
			set
			{
				// Every string setter passes through NormalizeString, so readers get the
				// normalized form and not the raw input.
				position = Utility.NormalizeString(value);
			}
		}
	
		/// <summary>
		/// The default "0" is a string, and groups.IndexOf in AdjustedSelectedIndex decides which
		/// group it matches.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("0")]
		[Description("Returns/sets the group selected in the panelbar control.")]
		public virtual string GroupSelected
		{
			get
			{
				return(groupSelected);
			}
	
			set
			{
				groupSelected = Utility.NormalizeString(value);
			}
		}
	
		/// <summary>
		/// Colour strings are stored after normalization. Nothing here checks that they form a
		/// valid CSS colour.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("#ffffff")]
		[Description("Returns/sets the outer highlight color of the panelbar control.")]
		public virtual string OuterHighlightColor
		{
			get
			{
				return(outerHighlightColor);
			}
	
			set
			{
				outerHighlightColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#808080")]
		[Description("Returns/sets the outer shadow color of the panelbar control.")]
		public virtual string OuterShadowColor
		{
			get
			{
				return(outerShadowColor);
			}
	
			set
			{
				outerShadowColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#d4d0c8")]
		[Description("Returns/sets the inner highlight color of the panelbar control.")]
		public virtual string InnerHighlightColor
		{
			get
			{
				return(innerHighlightColor);
			}
	
			set
			{
				innerHighlightColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#404040")]
		[Description("Returns/sets the inner shadow color of the panelbar control.")]
		public virtual string InnerShadowColor
		{
			get
			{
				return(innerShadowColor);
			}
	
			set
			{
				innerShadowColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#808080")]
		[Description("Returns/sets the background color of the panelbar control.")]
		public virtual string BackgroundColor
		{
			get
			{
				return(backgroundColor);
			}
	
			set
			{
				backgroundColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the background image of the panelbar control.")]
		public virtual string BackgroundImage
		{
			get
			{
				return(backgroundImage);
			}
	
			set
			{
				backgroundImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the background image of the group buttons.")]
		public virtual string ButtonBackgroundImage
		{
			get
			{
				return(buttonBackgroundImage);
			}
	
			set
			{
				buttonBackgroundImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#d4d0c8")]
		[Description("Returns/sets the outer highlight color of the group buttons.")]
		public virtual string ButtonOuterHighlightColor
		{
			get
			{
				return(buttonOuterHighlightColor);
			}
	
			set
			{
				buttonOuterHighlightColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#404040")]
		[Description("Returns/sets the outer shadow color of the group buttons.")]
		public virtual string ButtonOuterShadowColor
		{
			get
			{
				return(buttonOuterShadowColor);
			}
	
			set
			{
				buttonOuterShadowColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#ffffff")]
		[Description("Returns/sets the inner highlight color of the group buttons.")]
		public virtual string ButtonInnerHighlightColor
		{
			get
			{
				return(buttonInnerHighlightColor);
			}
	
			set
			{
				buttonInnerHighlightColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#808080")]
		[Description("Returns/sets the inner shadow color of the group buttons.")]
		public virtual string ButtonInnerShadowColor
		{
			get
			{
				return(buttonInnerShadowColor);
			}
	
			set
			{
				buttonInnerShadowColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("#d4d0c8")]
		[Description("Returns/sets the color of the group buttons.")]
		public virtual string ButtonColor
		{
			get
			{
				return(buttonColor);
			}
	
			set
			{
				buttonColor = Utility.NormalizeString(value);
			}
		}
	
		/// <summary>
		/// The value is hidden from property grids and editor completion. Binary state saves and
		/// loads it, but WriteXml writes no attribute for it and SetProperty has no branch for it.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual string ClearPixelImage
		{
			get
			{
				return(clearPixelImage);
			}
	
			set
			{
				clearPixelImage = Utility.NormalizeString(value);
			}
		}
		
		/// <summary>
		/// The same default text appears in the DefaultValue attribute, in Reset and in WriteXml's
		/// LoadingText call, so all three must change together.
		/// </summary>
		[Category("Appearance"), DefaultValue("Loading PanelBar..."), Description("Returns/sets the loading text for the panelbar control.")]
		public virtual string LoadingText
		{
			get { return (loadingText); }
			set { loadingText = Utility.NormalizeString(value); }
		}
	
		[Description("Generates panelbar source code.")]
		public virtual string GeneratePanelBar(GenerateConstants type)
		{
			// The licence state is applied before the range check. Even a call that then throws
			// may already have added or replaced the notice group.
			ApplyLicenseState();
			// Only the range from BasicHTML to ModernDHTML is accepted. Values cast from
			// out-of-range integers throw here.
			if(type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
				throw new System.Exception("Invalid parameter value");
			// When a user agent is set, the detected browser replaces the caller's type. The
			// argument only counts when UserAgent is null or empty.
			DetectBrowser(ref type);
			// The writer is built only after the type is settled, and this one instance collects
			// everything BuildFile.GenerateHTML emits.
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			BuildFile.GenerateHTML(this, type, writer);
			return(writer.GetOutput());
		}
	
		/// <summary>
		/// GenerateCSS is given no type, so no range check or browser detection runs here.
		/// </summary>
		[Description("Generates style sheet source code.")]
		public virtual string GenerateStyleSheet()
		{
			ApplyLicenseState();
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			BuildFile.GenerateCSS(this, writer);
			return(writer.GetOutput());
		}
	
		/// <summary>
		/// The steps follow the same order as in GeneratePanelBar: licence state, range check,
		/// detection, then a fresh writer. The output is BuildFile's initialization script.
		/// </summary>
		[Description("Generates java script source code.")]
		public virtual string GenerateJavaScript(GenerateConstants type)
		{
			ApplyLicenseState();
			if(type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
				throw new System.Exception("Invalid parameter value");
			DetectBrowser(ref type);
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			BuildFile.GenerateInitialization(this, type, writer);
			return(writer.GetOutput());
		}
	
		/// <summary>
		/// BuildFile.GenerateShow returns a string itself, so no CodeWriter or prefix is created
		/// here.
		/// </summary>
		[Description("Generates on-load event source code.")]
		public virtual string GenerateOnLoadEvent()
		{
			ApplyLicenseState();
			return(BuildFile.GenerateShow(this));
		}
	
		/// <summary>
		/// Works like GenerateOnLoadEvent, but the string comes from BuildFile.GenerateRefresh.
		/// </summary>
		[Description("Generates on-resize event source code.")]
		public virtual string GenerateOnResizeEvent()
		{
			ApplyLicenseState();
			return(BuildFile.GenerateRefresh(this));
		}
	
		[Description("Loads the panelbar state from the specified file.")]
		public virtual void LoadState(string file)
		{
			// FileMode.Open throws if the file does not exist. FileShare.ReadWrite lets other
			// handles read or write the file meanwhile. The using block closes the file even when
			// the I/O exception below is thrown.
			using(System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
			{
				// The int read here must match the one SaveState writes. SaveState casts
				// 2505848425U to int, which gives 2505848425 - 4294967296 = -1789118871.
				int signature = 0;
				bool result = Utility.ReadInt(fileStream, ref signature);
				// ReadState only runs if the leading int was read and matched. Any other value or
				// a short read gives the same I/O exception.
				if(result == true &&  signature == -1789118871)
					result = ReadState(fileStream);
				else
					result = false;
				// A failure partway through may leave some fields already overwritten. State is
				// not rolled back.
				if(result == false)
					throw new System.Exception("File I/O error occurred");
			}
		}
	
		/// <summary>
		/// The caller keeps ownership of the stream. Reading starts at its current position, and
		/// the stream is left open.
		/// </summary>
		[Description("Loads the panelbar state from the specified stream.")]
		public virtual void LoadState(Stream stream)
		{
			int signature = 0;
			bool result = Utility.ReadInt(stream, ref signature);
			if(result == true &&  signature == -1789118871)
				result = ReadState(stream);
			else
				result = false;
			if(result == false)
				throw new System.Exception("Stream I/O error occurred");
		}
	
		/// <summary>
		/// FileMode.Create replaces any existing file, and bytes already written stay there if a
		/// later step fails.
		/// </summary>
		[Description("Saves the panelbar state to the specified file.")]
		public virtual void SaveState(string file)
		{
			using(System.IO.FileStream fileStream = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
			{
				// This unsigned constant is written as a signed int. LoadState compares against
				// the signed form, -1789118871.
				uint signature = 2505848425U;
				
				bool result = Utility.WriteInt(fileStream, (int) signature);
				if(result == true)
					result = WriteState(fileStream);
				if(result == false)
					throw new System.Exception("File I/O error occurred");
			}
		}
	
		/// <summary>
		/// The signature is written at the stream's current position, and the stream stays open for
		/// the caller.
		/// </summary>
		[Description("Saves the panelbar state to the specified stream.")]
		public virtual void SaveState(Stream stream)
		{
			uint signature = 2505848425U;
			
			bool result = Utility.WriteInt(stream, (int) signature);
			if(result == true)
				result = WriteState(stream);
			if(result == false)
				throw new System.Exception("Stream I/O error occurred");
		}
	
		[Description("Resets the panelbar control to the default state.")]
		public virtual void Reset()
		{
			// Reset leaves isLicensed, evaluationState and userDataKeyMatched untouched, so a
			// licensed instance stays licensed after a reset even though userData is cleared.
			this.userData = null;
			// New font and group objects are created here, so references to the old ones taken
			// earlier no longer affect this control.
			this.groups = new Groups();
			this.buttonFont = new ButtonFont();
			this.itemFont = new ItemFont();
			this.itemHoverFont = new ItemHoverFont();
			this.left = 0;
			this.top = 0;
			this.zIndex = 0;
			// Width and Height are set through their virtual properties, not the fields, so any
			// override sees the default values too.
			this.Width = 125;
			this.sectionHeight = 32;
			this.itemSpacing = 10;
			this.iconWidth = 32;
			this.iconHeight = 32;
			this.position = "relative";
			this.groupSelected = "0";
			this.outerHighlightColor = "#ffffff";
			this.outerShadowColor = "#808080";
			this.innerHighlightColor = "#d4d0c8";
			this.innerShadowColor = "#404040";
			this.backgroundColor = "#808080";
			this.backgroundImage = null;
			this.buttonBackgroundImage = null;
			this.buttonOuterHighlightColor = "#d4d0c8";
			this.buttonOuterShadowColor = "#404040";
			this.buttonInnerHighlightColor = "#ffffff";
			this.buttonInnerShadowColor = "#808080";
			this.buttonColor = "#d4d0c8";
			this.clearPixelImage = null;
			this.loadingText = "Loading PanelBar...";
			// Clearing the user agent makes DetectBrowser keep the caller's type until UserAgent
			// is set again.
			this.userAgent = null;
			this.borderSize = 2;
			this.buttonBorderSize = 2;
			this.autoSizeToFrame = false;
			this.Height = 300;
			this.buttonHeight = 0;
			this.scrollUpEnabledImage = null;
			this.scrollUpDisabledImage = null;
			this.scrollUpActiveImage = null;
			this.scrollDownEnabledImage = null;
			this.scrollDownDisabledImage = null;
			this.scrollDownActiveImage = null;
			this.behaviorFlags = BehaviorConstants.None;
			// This assigns the field, so the GeneratedPrefix setter's checks do not run. The
			// literal must stay free of whitespace.
			this.generatedPrefix = "cspb";
			this.expandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
			this.effect = EffectConstants.Slide;
			this.iconPosition = IconPositionConstants.Above;
			this.followYScroll = false;
			this.groupSpacing = 0;
			this.groupSpacingColor = null;
			this.selectedButtonBackgroundImage = null;
			this.buttonHoverFont = new ButtonHoverFont();
			this.scrollMode = ScrollModeConstants.CustomImagesOnClick;
			this.docType = DocTypeConstants.HTML5;
			this.insertHandlers = true;
			this.name = "PanelBar1";
			this.includeScript = false;
			this.instanceScript = false;
			this.serverEvents = ServerEventsConstants.Automatic;
			// The empty string, not null, matches the "" default that WriteXml passes for
			// DataSourceID.
			this.dataSourceID = "";
			this.localImagePath = null;
			this.serverImagePath = null;
			this.localURLPath = null;
			this.localCompilePath = null;
			this.serverIncludePath = null;
			this.loaderFile = "loader.js";
			this.snippetsFile = "snippets.txt";
			this.basicHTMLFile = "basic.js";
			this.modernDHTMLFile = "modern.js";
			// These file names must agree with the defaults that ReadState assigns for older
			// builds and with the defaults passed in WriteXml.
			this.coreLibraryFile = "panelbar.js";
		}
	
		[Description("Loads the panelbar xml from the specified file.")]
		public virtual void LoadXml(string file)
		{
			// XmlTextReader opens the path itself, so the file stays open until the finally block
			// below closes it.
			XmlTextReader reader = new XmlTextReader(file);
			// A null resolver stops the reader from fetching any external entity or DTD that the
			// file refers to.
			reader.XmlResolver = null;
			bool result;
			try
			{
				// ReadXml appends groups, so a caller who wants to replace them must clear the
				// groups first. Malformed XML shows up as an exception from the reader, not as a
				// false result.
				result = ReadXml(reader);
			}
			finally
			{
				reader.Close();
			}
			// A false result comes only from a null group or item returned by Add, because errors
			// in individual attributes are caught during the read.
			if(result == false)
				throw new System.Exception("File I/O error occurred");
		}
	
		/// <summary>
		/// The caller's reader is not closed and gets no null resolver here, so its own settings
		/// apply.
		/// </summary>
		[Description("Loads the panelbar xml from the specified reader.")]
		public virtual void LoadXml(XmlTextReader reader)
		{
			if(ReadXml(reader) == false)
				throw new System.Exception("XmlTextReader I/O error occurred");
		}
	
		[Description("Saves the panelbar xml to the specified file.")]
		public virtual void SaveXml(string file)
		{
			// With a null encoding, XmlTextWriter writes UTF-8 and leaves the encoding attribute
			// out of the declaration.
			XmlTextWriter writer = new XmlTextWriter(file, null);
			bool result = WriteXml(writer);
			// Closing flushes the indented output to the file before the result is checked.
			writer.Close();
			if(result == false)
				throw new System.Exception("File I/O error occurred");
		}
	
		[Description("Saves the panelbar xml to the specified writer.")]
		public virtual void SaveXml(XmlTextWriter writer)
		{
			// WriteXml begins with WriteStartDocument, so this writer must not have written
			// anything yet. It is left open for the caller.
			if(WriteXml(writer) == false)
				throw new System.Exception("XmlTextWriter I/O error occurred");
		}
	
		/// <summary>
		/// Neither WriteState nor WriteXml saves this value, so it must be set again after a load.
		/// Reset clears it.
		/// </summary>
		[Browsable(false), Description("Returns/sets the user agent for the panelbar control.")]
		public virtual string UserAgent
		{
			get
			{
				return(userAgent);
			}
	
			set
			{
				userAgent = Utility.NormalizeString(value);
			}
		}
	
		[Category("Layout")]
		[DefaultValue(2)]
		[Description("Returns/sets the border size of the panelbar control.")]
		public virtual int BorderSize
		{
			get
			{
				return(borderSize);
			}
	
			set
			{
				// The only accepted values are 0, 1 and 2. Anything else throws and leaves the
				// previous value in place.
				if(value < 0 || value > 2)
					throw new System.Exception("Invalid property value");
				borderSize = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(2)]
		[Description("Returns/sets the border size of the group buttons.")]
		public virtual int ButtonBorderSize
		{
			get
			{
				return(buttonBorderSize);
			}
	
			set
			{
				// The same 0..2 rule as BorderSize, checked before the field changes.
				if(value < 0 || value > 2)
					throw new System.Exception("Invalid property value");
				buttonBorderSize = value;
			}
		}
	
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Returns/sets whether the panelbar automatically resizes to fit frame.")]
		public virtual bool AutoSizeToFrame
		{
			get
			{
				return(autoSizeToFrame);
			}
	
			set
			{
				autoSizeToFrame = value;
			}
		}
	
		/// <summary>
		/// The default 0 is stored as it is, and the setter accepts any int.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Returns/sets the height of the group buttons.")]
		public virtual int ButtonHeight
		{
			get
			{
				return(buttonHeight);
			}
	
			set
			{
				buttonHeight = value;
			}
		}
	
		/// <summary>
		/// The six scroll images have no validation. ReadState reads all six together and resets
		/// all six for files older than build 49.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll up enabled image for the panelbar control.")]
		public virtual string ScrollUpEnabledImage
		{
			get
			{
				return(scrollUpEnabledImage);
			}
	
			set
			{
				scrollUpEnabledImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll up disabled image for the panelbar control.")]
		public virtual string ScrollUpDisabledImage
		{
			get
			{
				return(scrollUpDisabledImage);
			}
	
			set
			{
				scrollUpDisabledImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll up active image for the panelbar control.")]
		public virtual string ScrollUpActiveImage
		{
			get
			{
				return(scrollUpActiveImage);
			}
	
			set
			{
				scrollUpActiveImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll down enabled image for the panelbar control.")]
		public virtual string ScrollDownEnabledImage
		{
			get
			{
				return(scrollDownEnabledImage);
			}
	
			set
			{
				scrollDownEnabledImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll down disabled image for the panelbar control.")]
		public virtual string ScrollDownDisabledImage
		{
			get
			{
				return(scrollDownDisabledImage);
			}
	
			set
			{
				scrollDownDisabledImage = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the scroll down active image for the panelbar control.")]
		public virtual string ScrollDownActiveImage
		{
			get
			{
				return(scrollDownActiveImage);
			}
	
			set
			{
				scrollDownActiveImage = Utility.NormalizeString(value);
			}
		}
	
		[Description("Generates include script source code.")]
		public virtual string GenerateIncludeScript(GenerateConstants type)
		{
			ApplyLicenseState();
			if(type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
				throw new System.Exception("Invalid parameter value");
			DetectBrowser(ref type);
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			// With instanceOnly false, BuildFile.GenerateInitialization runs between the style and
			// markup document.write calls.
			WriteScript(type, false, writer);
			return(writer.GetOutput());
		}
	
		[Browsable(false), Description("Returns the detected web browser.")]
		public virtual GenerateConstants DetectedBrowser
		{
			get
			{
				// The -1 stays the result when no user agent is set, because DetectBrowser then
				// returns without changing it. Callers must handle a value outside the enum.
				GenerateConstants detected = ((GenerateConstants) (-1));
				// IsDesignMode returns false in this class, so browser detection always decides
				// the result here.
				if(IsDesignMode())
					detected = GenerateConstants.ModernDHTML;
				else
					DetectBrowser(ref detected);
				return(detected);
			}
		}
	
		/// <summary>
		/// The property is hidden from the editor, and nothing in this class checks its value.
		/// </summary>
		[Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual BehaviorConstants BehaviorFlags
		{
			get
			{
				return(behaviorFlags);
			}
	
			set
			{
				behaviorFlags = value;
			}
		}
	
		[Category("Behavior")]
		[DefaultValue("cspb")]
		[Description("Returns/sets the generated prefix for the panelbar source code.")]
		public virtual string GeneratedPrefix
		{
			get
			{
				return(generatedPrefix);
			}
	
			set
			{
				// A null value throws NullReferenceException here, not the invalid-property
				// exception. The prefix is used as an identifier in the generated code, so it must
				// not be empty and must not contain whitespace.
				if(value.Length == 0)
					throw new System.Exception("Invalid property value");
				for(int index = 0; index < value.Length; index++)
				{
					if(char.IsWhiteSpace(value[index]))
						throw new System.Exception("Invalid property value");
				}
				// The checks run on the raw value, and the normalized result is what gets stored.
				generatedPrefix = Utility.NormalizeString(value);
			}
		}
	
		[Category("Behavior")]
		[DefaultValue(ExpandModeConstants.SingleGroupCalculatedHeight)]
		[Description("Returns/sets the expand mode of the panelbar control.")]
		public virtual ExpandModeConstants ExpandMode
		{
			get
			{
				return(expandMode);
			}
	
			set
			{
				// These range checks assume the enum values are contiguous between the two named
				// bounds. Reordering the enum would change what is accepted.
				if(value < ExpandModeConstants.SingleGroupCalculatedHeight || value > ExpandModeConstants.MultiGroupContentHeight)
					throw new System.Exception("Invalid property value");
				// The field is assigned only after the range check passes, so a rejected value
				// leaves the old mode in place.
				expandMode = value;
			}
		}
	
		[Category("Behavior")]
		[DefaultValue(EffectConstants.Slide)]
		[Description("Returns/sets the display effect for the panelbar control.")]
		public virtual EffectConstants Effect
		{
			get
			{
				return(effect);
			}
	
			set
			{
				// Makes the same contiguous-range assumption as ExpandMode, here between None and
				// Slide.
				if(value < EffectConstants.None || value > EffectConstants.Slide)
					throw new System.Exception("Invalid property value");
				effect = value;
			}
		}
	
		[Category("Layout")]
		[DefaultValue(IconPositionConstants.Above)]
		[Description("Returns/sets the icon position for the panelbar control.")]
		public virtual IconPositionConstants IconPosition
		{
			get
			{
				return(iconPosition);
			}
	
			set
			{
				// Accepts the values from Above to Right as the enum declares them, under the same
				// contiguous-range assumption.
				if(value < IconPositionConstants.Above || value > IconPositionConstants.Right)
					throw new System.Exception("Invalid property value");
				iconPosition = value;
			}
		}
	
		/// <summary>
		/// Stored as given. Binary state writes it as a bool right after the icon position.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Returns/sets whether the panelbar follows the vertical scrollbar.")]
		public virtual bool FollowYScroll
		{
			get { return(followYScroll); }
			set { followYScroll = value; }
		}
	
		/// <summary>
		/// There is no range check, and the value is saved as an int just before groupSpacingColor.
		/// </summary>
		[Category("Layout")]
		[DefaultValue(0)]
		[Description("Returns/sets the group spacing for the panelbar control.")]
		public virtual int GroupSpacing
		{
			get
			{
				return(groupSpacing);
			}
	
			set
			{
				groupSpacing = value;
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the group spacing color of the panelbar control.")]
		public virtual string GroupSpacingColor
		{
			get
			{
				return(groupSpacingColor);
			}
	
			set
			{
				groupSpacingColor = Utility.NormalizeString(value);
			}
		}
	
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Returns/sets the selected background image of the group buttons.")]
		public virtual string SelectedButtonBackgroundImage
		{
			get { return(selectedButtonBackgroundImage); }
			set { selectedButtonBackgroundImage = Utility.NormalizeString(value); }
		}
	
		[Category("Objects"), Description("Returns the button hover font object.")]
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		public virtual ButtonHoverFont ButtonHoverFont
		{
			// For files older than build 71, ReadState copies ButtonFont into this font, so its
			// values match the button font as it was at load time.
			get { return(buttonHoverFont); }
		}
	
		[Description("Finds the item object with the specified identifier.")]
		public virtual Item FindItem(string identifier)
		{
			if(identifier == null)
				throw new System.Exception("Identifier is null");
			// Groups are searched in order and the first item whose ID matches exactly wins.
			// Duplicate IDs later in the list can't be reached this way.
			int count = groups.Count;
			for(int groupIndex = 0; groupIndex < count; groupIndex++)
			{
				Group group = groups[groupIndex];
				// FindItemInGroup returns null for a miss, which lets the loop move on to the next
				// group.
				Item item = FindItemInGroup(group, identifier);
				if(item != null)
					return(item);
			}
			// A miss throws instead of returning null, so callers that only want to test for an
			// item must catch this exception.
			throw new System.Exception("Item not found");
		}
	
		[Category("Behavior")]
		[DefaultValue(ScrollModeConstants.CustomImagesOnClick)]
		[Description("Returns/sets the scroll mode of the panelbar control.")]
		public virtual ScrollModeConstants ScrollMode
		{
			get
			{
				return(scrollMode);
			}
	
			set
			{
				if(value < ScrollModeConstants.CustomImagesOnClick || value > ScrollModeConstants.BrowserScrollBar)
					throw new System.Exception("Invalid property value");
				scrollMode = value;
			}
		}
	
		/// <summary>
		/// Enum.Parse in SetProperty accepts numeric strings as well as names, so this range check
		/// is what rejects a number outside None..HTML5.
		/// </summary>
		[Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual DocTypeConstants DocType
		{
			get
			{
				return(docType);
			}
	
			set
			{
				if(value < DocTypeConstants.None || value > DocTypeConstants.HTML5)
					throw new System.Exception("Invalid property value");
				docType = value;
			}
		}
	
		/// <summary>
		/// WriteXml writes InsertHandlers and SetProperty reads it back, but it is not part of the
		/// binary layout, so LoadState leaves the current value in place.
		/// </summary>
		[Browsable(false)]
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Returns/sets whether the panelbar automatically inserts event handlers.")]
		public virtual bool InsertHandlers
		{
			get { return(insertHandlers); }
			set { insertHandlers = value; }
		}
	
		[Category("Behavior")]
		[DefaultValue("PanelBar1")]
		[Description("Returns/sets the control name for the panelbar source code.")]
		public virtual string Name
		{
			get
			{
				return(name);
			}
	
			set
			{
				// As with GeneratedPrefix, the name must be non-empty and free of whitespace, and
				// null throws NullReferenceException.
				if(value.Length == 0)
					throw new System.Exception("Invalid property value");
				for(int index = 0; index < value.Length; index++)
				{
					if(char.IsWhiteSpace(value[index]))
						throw new System.Exception("Invalid property value");
				}
				name = Utility.NormalizeString(value);
			}
		}
	
		[Description("Generates instance script source code.")]
		public virtual string GenerateInstanceScript(GenerateConstants type)
		{
			ApplyLicenseState();
			if(type < GenerateConstants.BasicHTML || type > GenerateConstants.ModernDHTML)
				throw new System.Exception("Invalid parameter value");
			DetectBrowser(ref type);
			CodeWriter writer = new CodeWriter(null, this.generatedPrefix);
			// With instanceOnly true, BuildFile.GenerateInitialization is skipped, leaving only
			// the style and markup document.write calls.
			WriteScript(type, true, writer);
			return(writer.GetOutput());
		}
	
		/// <summary>
		/// Among this class's render paths, RenderAll is the one that reads these two flags. Each
		/// Generate method's output form is fixed by the method itself.
		/// </summary>
		[Category("DotNet")]
		[DefaultValue(false)]
		[Description("Returns/sets whether the panelbar renders include script source code.")]
		public virtual bool IncludeScript
		{
			get { return(includeScript); }
			set { includeScript = value; }
		}
	
		[Category("DotNet")]
		[DefaultValue(false)]
		[Description("Returns/sets whether the panelbar renders instance script source code.")]
		public virtual bool InstanceScript
		{
			get { return(instanceScript); }
			set { instanceScript = value; }
		}
	
		[Category("Studio"), DefaultValue(""), Description("Returns/sets the local image path for the panelbar control.")]
		public virtual string LocalImagePath
		{
			get { return(localImagePath); }
			set { localImagePath = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue(""), Description("Returns/sets the server image path for the panelbar control.")]
		public virtual string ServerImagePath
		{
			get { return(serverImagePath); }
			set { serverImagePath = Utility.NormalizeString(value); }
		}
	
		/// <summary>
		/// LocalURLPath is stored apart from the other path strings in the binary layout, after
		/// expandMode, and ReadState reads it only from build 70.
		/// </summary>
		[Category("Studio"), DefaultValue(""), Description("Returns/sets the local url path for the panelbar control.")]
		public virtual string LocalURLPath
		{
			get { return(localURLPath); }
			set { localURLPath = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue(""), Description("Returns/sets the local compile path for the panelbar control.")]
		public virtual string LocalCompilePath
		{
			get { return(localCompilePath); }
			set { localCompilePath = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue(""), Description("Returns/sets the server include path for the panelbar control.")]
		public virtual string ServerIncludePath
		{
			get { return(serverIncludePath); }
			set { serverIncludePath = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue("loader.js"), Description("Returns/sets the loader file for the panelbar control.")]
		public virtual string LoaderFile
		{
			get { return(loaderFile); }
			set { loaderFile = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue("snippets.txt"), Description("Returns/sets the snippets file for the panelbar control.")]
		public virtual string SnippetsFile
		{
			get { return(snippetsFile); }
			set { snippetsFile = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue("basic.js"), Description("Returns/sets the basic html file for the panelbar control.")]
		public virtual string BasicHTMLFile
		{
			get { return(basicHTMLFile); }
			set { basicHTMLFile = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue("modern.js"), Description("Returns/sets the modern dhtml file for the panelbar control.")]
		public virtual string ModernDHTMLFile
		{
			get { return(modernDHTMLFile); }
			set { modernDHTMLFile = Utility.NormalizeString(value); }
		}
	
		[Category("Studio"), DefaultValue("panelbar.js"), Description("Returns/sets the core library file for the panelbar control.")]
		public virtual string CoreLibraryFile
		{
			get { return(coreLibraryFile); }
			set { coreLibraryFile = Utility.NormalizeString(value); }
		}
	
		/// <summary>
		/// These fields are set by the constructor and ValidateLicense. ApplyLicenseState reads
		/// them, and it can also move the state to 60 when LicenseStatus is 0.
		/// </summary>
		bool isLicensed;
		/// <summary>
		/// In this class the value is 30 from the constructor, 0 once licensed, or 60 as set by
		/// ApplyLicenseState. About and ApplyLicenseState also test for -1.
		/// </summary>
		int evaluationState;
		/// <summary>
		/// Read by IsLicensed72.
		/// </summary>
		bool userDataKeyMatched;
	
		/// <summary>
		/// This reads the fields in exactly the order WriteState writes them. The build number from
		/// the header decides which fields older files hold. Fields gated by build &lt; N were
		/// added in build N and get their default values here. Obsolete fields are still read so
		/// the stream stays aligned.
		/// </summary>
		private bool ReadState(Stream stream)
		{
			uint signature = 0;
			ushort majorVersion = 0;
			ushort minorVersion = 0;
			ushort build = 0;
			// majorVersion and minorVersion are read but never checked. Only the signature and the
			// build number steer the parse.
			if(Utility.ReadHeader(stream, ref signature, ref majorVersion, ref minorVersion, ref build) == false)
				return(false);
			// Only the listed header signatures are accepted. 315657292U is the one WriteState
			// writes now, and the others come from older formats.
			switch(signature)
			{
				case 315264076U:break;
				case 315526220U:break;
				case 316050508U:break;
				case 316378188U:break;
				case 317164620U:break;
				default:
					if(signature != 315657292U)
						return(false);
					break;
			}
			// The three fonts come first in every format. Their ReadState must use the same order
			// as their WriteState.
			if(buttonFont.ReadState(stream) == false)
				return(false);
			if(itemFont.ReadState(stream) == false)
				return(false);
			if(itemHoverFont.ReadState(stream) == false)
				return(false);
			// Ints read through ref land directly in the fields, so these three are already set
			// even if a later read fails.
			if(Utility.ReadInt(stream, ref this.left) == false)
				return(false);
			if(Utility.ReadInt(stream, ref this.top) == false)
				return(false);
			if(Utility.ReadInt(stream, ref this.zIndex) == false)
				return(false);
			// intValue is a scratch slot, reused below for Width, the group count, Height and each
			// enum.
			int intValue = 0;
			if(Utility.ReadInt(stream, ref intValue) == false)
				return(false);
			// Width goes through the property, and so does Height further down, so a subclass
			// override still runs on load.
			this.Width = intValue;
			if(Utility.ReadInt(stream, ref this.sectionHeight) == false)
				return(false);
			// Files older than build 49 have an extra int here. It is read and discarded.
			if(build < 49)
			{
				int obsoleteInt = 0;
				if(Utility.ReadInt(stream, ref obsoleteInt) == false)
					return(false);
			}
			if(Utility.ReadInt(stream, ref this.itemSpacing) == false)
				return(false);
			if(Utility.ReadInt(stream, ref this.iconWidth) == false)
				return(false);
			if(Utility.ReadInt(stream, ref this.iconHeight) == false)
				return(false);
			// Strings read here bypass NormalizeString, so a loaded value may differ in form from
			// the same text set through a property.
			if(Utility.ReadString(stream, ref this.position) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.groupSelected) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.outerHighlightColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.outerShadowColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.innerHighlightColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.innerShadowColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.backgroundColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.backgroundImage) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonBackgroundImage) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonOuterHighlightColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonOuterShadowColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonInnerHighlightColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonInnerShadowColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.buttonColor) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.clearPixelImage) == false)
				return(false);
			if(Utility.ReadString(stream, ref this.loadingText) == false)
				return(false);
			// The second extra field in files before build 49 is a string that follows
			// loadingText.
			if(build < 49)
			{
				string obsoleteString = null;
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
			}
			// This int is the number of groups that follow. Each group is stored as its own
			// fields, then an item count, then that many items.
			intValue = 0;
			if(Utility.ReadInt(stream, ref intValue) == false)
				return(false);
			// Loading replaces all groups, including any system group added earlier by
			// ApplyLicenseState.
			groups.Clear();
			// Negative or zero counts add no groups. The count is not bounded, so a corrupt value
			// can trigger many Add calls before the stream runs out.
			for(int groupIndex = 0; groupIndex < intValue; groupIndex++)
			{
				Group group = groups.Add();
				// A null from Add stops the load, so any limit in the collection becomes a load
				// failure.
				if(group == null)
					return(false);
				Items items = group.Items;
				// The group's fields come before its item count, the same order WriteState uses.
				if(group.ReadState(stream) == false)
					return(false);
				int itemCount = 0;
				if(Utility.ReadInt(stream, ref itemCount) == false)
					return(false);
				// An item count of zero or less reads no items for this group.
				for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					Item item = items.Add();
					if(item == null)
						return(false);
					if(item.ReadState(stream) == false)
						return(false);
				}
			}
			// Border sizes were first stored at build 46. Older files get the default of 2 for
			// both.
			if(build < 46)
			{
				borderSize = 2;
				buttonBorderSize = 2;
			} else {
				if(Utility.ReadInt(stream, ref this.borderSize) == false)
					return(false);
				if(Utility.ReadInt(stream, ref this.buttonBorderSize) == false)
					return(false);
			}
			// Files before build 49 lack these fields, so the Reset values are assigned here,
			// overwriting any earlier settings on this instance.
			if(build < 49)
			{
				autoSizeToFrame = false;
				this.Height = 300;
				buttonHeight = 0;
				scrollUpEnabledImage = null;
				scrollUpDisabledImage = null;
				scrollUpActiveImage = null;
				scrollDownEnabledImage = null;
				scrollDownDisabledImage = null;
				scrollDownActiveImage = null;
			} else {
				// The values read here skip the property setters. For example, a stored border
				// size of 5 is accepted even though the BorderSize setter rejects it.
				if(Utility.ReadBool(stream, ref autoSizeToFrame) == false)
					return(false);
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.Height = intValue;
				if(Utility.ReadInt(stream, ref this.buttonHeight) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollUpEnabledImage) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollUpDisabledImage) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollUpActiveImage) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollDownEnabledImage) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollDownDisabledImage) == false)
					return(false);
				if(Utility.ReadString(stream, ref scrollDownActiveImage) == false)
					return(false);
			}
			// localURLPath is not handled here. It has its own build 70 check further down.
			if(build < 52)
			{
				localImagePath = null;
				serverImagePath = null;
				localCompilePath = null;
				serverIncludePath = null;
				loaderFile = "loader.js";
				snippetsFile = "snippets.txt";
			} else {
				if(Utility.ReadString(stream, ref localImagePath) == false)
					return(false);
				if(Utility.ReadString(stream, ref serverImagePath) == false)
					return(false);
				if(Utility.ReadString(stream, ref localCompilePath) == false)
					return(false);
				if(Utility.ReadString(stream, ref serverIncludePath) == false)
					return(false);
				if(Utility.ReadString(stream, ref loaderFile) == false)
					return(false);
				if(Utility.ReadString(stream, ref snippetsFile) == false)
					return(false);
				// These build checks overlap: a file older than build 83 has all five obsolete
				// strings, one older than 97 has four, and so on. They must stay in this order.
				if(build < 83)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
				}
				if(build < 97)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
				}
				if(build < 101)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
				}
				// For example, a build 99 file skips the 83, 97 and 98 blocks and reads one string
				// each for the 101 and 106 blocks, two in all. A build 90 file reads five.
				if(build < 98)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
					string obsoleteString2 = "";
					if(Utility.ReadString(stream, ref obsoleteString2) == false)
						return(false);
				}
				if(build < 106)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
				}
			}
			// Files before build 55 get None, and no bytes are read for it.
			if(build < 55)
				behaviorFlags = BehaviorConstants.None;
			else {
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				// Enum values are cast directly from the stream with no range check, unlike the
				// property setters.
				this.behaviorFlags = ((BehaviorConstants) intValue);
			}
			// This obsolete string exists only in builds 58 through 105.
			if(build >= 58 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
			}
			if(build < 64)
			{
				includeScript = false;
				serverEvents = ServerEventsConstants.Automatic;
			} else {
				if(Utility.ReadBool(stream, ref includeScript) == false)
					return(false);
				// Builds 64 through 84 carry an extra bool between includeScript and the
				// serverEvents int.
				if(build < 85)
				{
					bool obsoleteBool = false;
					if(Utility.ReadBool(stream, ref obsoleteBool) == false)
						return(false);
				}
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				serverEvents = ((ServerEventsConstants) intValue);
			}
			// A stored prefix is assigned without the setter's checks for empty values and
			// whitespace.
			if(build < 65)
				generatedPrefix = "cspb";
			else if(Utility.ReadString(stream, ref this.generatedPrefix) == false)
				return(false);
			if(build < 68)
				expandMode = ExpandModeConstants.SingleGroupCalculatedHeight;
			else {
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.expandMode = ((ExpandModeConstants) intValue);
			}
			if(build < 70)
				localURLPath = null;
			else if(Utility.ReadString(stream, ref this.localURLPath) == false)
				return(false);
			// None of these six fields or the hover font exist in files before build 71, so they
			// all get the Reset values here.
			if(build < 71)
			{
				effect = EffectConstants.Slide;
				iconPosition = IconPositionConstants.Above;
				followYScroll = false;
				groupSpacing = 0;
				groupSpacingColor = null;
				selectedButtonBackgroundImage = null;
				// Before build 71 there was no separate hover font stored, so the hover font
				// copies the button font.
				buttonHoverFont.CopyFrom(buttonFont);
			} else {
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.effect = ((EffectConstants) intValue);
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.iconPosition = ((IconPositionConstants) intValue);
				if(Utility.ReadBool(stream, ref followYScroll) == false)
					return(false);
				if(Utility.ReadInt(stream, ref this.groupSpacing) == false)
					return(false);
				if(Utility.ReadString(stream, ref this.groupSpacingColor) == false)
					return(false);
				if(Utility.ReadString(stream, ref this.selectedButtonBackgroundImage) == false)
					return(false);
				if(buttonHoverFont.ReadState(stream) == false)
					return(false);
			}
			// Files before build 82 get the same scroll mode that Reset assigns.
			if(build < 82)
				scrollMode = ScrollModeConstants.CustomImagesOnClick;
			else {
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.scrollMode = ((ScrollModeConstants) intValue);
			}
			// Files older than build 83 load with DocType None, while Reset sets HTML5. An old
			// file therefore renders differently from a fresh control.
			if(build < 83)
				docType = DocTypeConstants.None;
			else {
				intValue = 0;
				if(Utility.ReadInt(stream, ref intValue) == false)
					return(false);
				this.docType = ((DocTypeConstants) intValue);
			}
			// Builds 85 through 105 hold two obsolete strings at this point.
			if(build >= 85 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
				string obsoleteString2 = "";
				if(Utility.ReadString(stream, ref obsoleteString2) == false)
					return(false);
			}
			// dataSourceID is read from build 87 on, and older files get the empty string.
			if(build < 87)
				dataSourceID = "";
			else if(Utility.ReadString(stream, ref this.dataSourceID) == false)
				return(false);
			// Builds 91 to 105 hold two more obsolete strings here, and the next two blocks add
			// one each for builds 94 to 105 and 97 to 105. They are read in this order.
			if(build >= 91 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
				string obsoleteString2 = "";
				if(Utility.ReadString(stream, ref obsoleteString2) == false)
					return(false);
			}
			if(build >= 94 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
			}
			if(build >= 97 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
			}
			// Before build 100 the name resets to PanelBar1. Builds 100 to 105 store one obsolete
			// string after the name.
			if(build < 100)
				name = "PanelBar1";
			else {
				if(Utility.ReadString(stream, ref this.name) == false)
					return(false);
				if(build < 106)
				{
					string obsoleteString = "";
					if(Utility.ReadString(stream, ref obsoleteString) == false)
						return(false);
				}
			}
			if(build >= 101 && build < 106)
			{
				string obsoleteString = "";
				if(Utility.ReadString(stream, ref obsoleteString) == false)
					return(false);
			}
			// From build 106 on, the three script file names and instanceScript are stored. Older
			// files get the Reset values.
			if(build < 106)
			{
				basicHTMLFile = "basic.js";
				modernDHTMLFile = "modern.js";
				coreLibraryFile = "panelbar.js";
				instanceScript = false;
			} else {
				if(Utility.ReadString(stream, ref basicHTMLFile) == false)
					return(false);
				if(Utility.ReadString(stream, ref modernDHTMLFile) == false)
					return(false);
				if(Utility.ReadString(stream, ref coreLibraryFile) == false)
					return(false);
				if(Utility.ReadBool(stream, ref instanceScript) == false)
					return(false);
			}
			// Nothing is checked for trailing data. Extra bytes after the last field are ignored.
			return(true);
		}
	
		/// <summary>
		/// Always writes the newest layout. The 7 and 0 passed with the signature must agree with
		/// what ReadState expects.
		/// </summary>
		private bool WriteState(Stream stream)
		{
			// ReadState checks the signature written here against its list of accepted values.
			if(Utility.WriteHeader(stream, 315657292U,  7,  0) == false)
				return(false);
			if(buttonFont.WriteState(stream) == false)
				return(false);
			if(itemFont.WriteState(stream) == false)
				return(false);
			if(itemHoverFont.WriteState(stream) == false)
				return(false);
			// From here on, each write must stay in the same order as the matching read in
			// ReadState, or every later field shifts.
			if(Utility.WriteInt(stream, this.left) == false)
				return(false);
			if(Utility.WriteInt(stream, this.top) == false)
				return(false);
			if(Utility.WriteInt(stream, this.zIndex) == false)
				return(false);
			// The width and height fields are written directly, bypassing the virtual getters.
			if(Utility.WriteInt(stream, this.width) == false)
				return(false);
			if(Utility.WriteInt(stream, this.sectionHeight) == false)
				return(false);
			if(Utility.WriteInt(stream, this.itemSpacing) == false)
				return(false);
			if(Utility.WriteInt(stream, this.iconWidth) == false)
				return(false);
			if(Utility.WriteInt(stream, this.iconHeight) == false)
				return(false);
			if(Utility.WriteString(stream, this.position) == false)
				return(false);
			if(Utility.WriteString(stream, this.groupSelected) == false)
				return(false);
			if(Utility.WriteString(stream, this.outerHighlightColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.outerShadowColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.innerHighlightColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.innerShadowColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.backgroundColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.backgroundImage) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonBackgroundImage) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonOuterHighlightColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonOuterShadowColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonInnerHighlightColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonInnerShadowColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.buttonColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.clearPixelImage) == false)
				return(false);
			if(Utility.WriteString(stream, this.loadingText) == false)
				return(false);
			int groupCount;
			groupCount = groups.Count;
			// A trailing system group added by ApplyLicenseState or RenderAll is left out, so
			// notice groups are never saved. Only the last group is checked.
			if(groupCount > 0 && groups[groupCount - 1].IsSystemGroup() == true)
				groupCount--;
			if(Utility.WriteInt(stream, groupCount) == false)
				return(false);
			// Each group writes its own fields, then its item count, then its items, matching the
			// nested loops in ReadState.
			for(int groupIndex = 0; groupIndex < groupCount; groupIndex++)
			{
				Group group = groups[groupIndex];
				if(group.WriteState(stream) == false)
					return(false);
				Items items = group.Items;
				int itemCount;
				itemCount = items.Count;
				if(Utility.WriteInt(stream, itemCount) == false)
					return(false);
				for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					if(items[itemIndex].WriteState(stream) == false)
						return(false);
				}
			}
			// The border sizes come after all the groups, so ReadState can read them only once its
			// group loop is finished.
			if(Utility.WriteInt(stream, this.borderSize) == false)
				return(false);
			if(Utility.WriteInt(stream, this.buttonBorderSize) == false)
				return(false);
			if(Utility.WriteBool(stream, this.autoSizeToFrame) == false)
				return(false);
			// The height field is written directly, as width was earlier.
			if(Utility.WriteInt(stream, this.height) == false)
				return(false);
			if(Utility.WriteInt(stream, this.buttonHeight) == false)
				return(false);
			if(Utility.WriteString(stream, scrollUpEnabledImage) == false)
				return(false);
			if(Utility.WriteString(stream, scrollUpDisabledImage) == false)
				return(false);
			if(Utility.WriteString(stream, scrollUpActiveImage) == false)
				return(false);
			if(Utility.WriteString(stream, scrollDownEnabledImage) == false)
				return(false);
			if(Utility.WriteString(stream, scrollDownDisabledImage) == false)
				return(false);
			if(Utility.WriteString(stream, scrollDownActiveImage) == false)
				return(false);
			if(Utility.WriteString(stream, this.localImagePath) == false)
				return(false);
			if(Utility.WriteString(stream, this.serverImagePath) == false)
				return(false);
			if(Utility.WriteString(stream, this.localCompilePath) == false)
				return(false);
			if(Utility.WriteString(stream, this.serverIncludePath) == false)
				return(false);
			if(Utility.WriteString(stream, this.loaderFile) == false)
				return(false);
			if(Utility.WriteString(stream, this.snippetsFile) == false)
				return(false);
			// Enums are written as ints, so renumbering an enum changes how files saved earlier
			// load.
			if(Utility.WriteInt(stream, (int) this.behaviorFlags) == false)
				return(false);
			if(Utility.WriteBool(stream, this.includeScript) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.serverEvents) == false)
				return(false);
			if(Utility.WriteString(stream, this.generatedPrefix) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.expandMode) == false)
				return(false);
			if(Utility.WriteString(stream, this.localURLPath) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.effect) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.iconPosition) == false)
				return(false);
			if(Utility.WriteBool(stream, this.followYScroll) == false)
				return(false);
			if(Utility.WriteInt(stream, this.groupSpacing) == false)
				return(false);
			if(Utility.WriteString(stream, this.groupSpacingColor) == false)
				return(false);
			if(Utility.WriteString(stream, this.selectedButtonBackgroundImage) == false)
				return(false);
			// The hover font is written among the fields that ReadState gates on build 71, after
			// selectedButtonBackgroundImage.
			if(buttonHoverFont.WriteState(stream) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.scrollMode) == false)
				return(false);
			if(Utility.WriteInt(stream, (int) this.docType) == false)
				return(false);
			if(Utility.WriteString(stream, this.dataSourceID) == false)
				return(false);
			if(Utility.WriteString(stream, this.name) == false)
				return(false);
			if(Utility.WriteString(stream, this.basicHTMLFile) == false)
				return(false);
			if(Utility.WriteString(stream, this.modernDHTMLFile) == false)
				return(false);
			if(Utility.WriteString(stream, this.coreLibraryFile) == false)
				return(false);
			// instanceScript is the last field, and ReadState stops right after reading it.
			if(Utility.WriteBool(stream, this.instanceScript) == false)
				return(false);
			return(true);
		}
	
		/// <summary>
		/// Maps one XML attribute to a property. Unknown names and null values are ignored.
		/// Conversion and validation errors are thrown to the caller, which swallows them per
		/// attribute. An empty name throws at propertyName[0].
		/// </summary>
		private void SetProperty(string propertyName, string propertyValue)
		{
			if(propertyName == null || propertyValue == null)
				return;
			// Switching on the first character narrows each lookup to a few exact, case-sensitive
			// name comparisons. A name that matches no branch is ignored.
			switch(propertyName[0])
			{
				case 'A' :
					if(propertyName == "AutoSizeToFrame")
					{
						// Convert.ToBoolean accepts "True" or "False" in any letter case and
						// throws FormatException for anything else.
						AutoSizeToFrame = Convert.ToBoolean(propertyValue);
						return;
					}
					break;
				case 'B' :
					if(propertyName == "BackgroundColor")
					{
						BackgroundColor = propertyValue;
						return;
					}
					else if(propertyName == "BackgroundImage")
					{
						BackgroundImage = propertyValue;
						return;
					}
					else if(propertyName == "BasicHTMLFile")
					{
						BasicHTMLFile = propertyValue;
						return;
					}
					else if(propertyName == "BehaviorFlags")
					{
						// Enum.Parse accepts the names that ToString wrote in WriteXml, including
						// comma-separated flag combinations.
						BehaviorFlags = ((BehaviorConstants) Enum.Parse(this.behaviorFlags.GetType(), propertyValue));
						return;
					}
					else if(propertyName == "BorderSize")
					{
						// The value goes through the BorderSize setter, so "3" parses but then
						// throws, and the caller's catch keeps the old size.
						BorderSize = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "ButtonBackgroundImage")
					{
						ButtonBackgroundImage = propertyValue;
						return;
					}
					else if(propertyName == "ButtonBorderSize")
					{
						ButtonBorderSize = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "ButtonColor")
					{
						ButtonColor = propertyValue;
						return;
					}
					else if(propertyName == "ButtonHeight")
					{
						ButtonHeight = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "ButtonInnerHighlightColor")
					{
						ButtonInnerHighlightColor = propertyValue;
						return;
					}
					else if(propertyName == "ButtonInnerShadowColor")
					{
						ButtonInnerShadowColor = propertyValue;
						return;
					}
					else if(propertyName == "ButtonOuterHighlightColor")
					{
						ButtonOuterHighlightColor = propertyValue;
						return;
					}
					else if(propertyName == "ButtonOuterShadowColor")
					{
						ButtonOuterShadowColor = propertyValue;
						return;
					}
					break;
				case 'C' :
					if(propertyName == "CoreLibraryFile")
					{
						CoreLibraryFile = propertyValue;
						return;
					}
					break;
				case 'D' :
					if(propertyName == "DataSourceID")
					{
						// DataSourceID is assigned to the field directly, so it is not normalized.
						dataSourceID = propertyValue;
						return;
					}
					else if(propertyName == "DocType")
					{
						// Enum.Parse here is case-sensitive, so "html5" throws while "HTML5"
						// parses.
						DocType = ((DocTypeConstants) Enum.Parse(this.docType.GetType(), propertyValue));
						return;
					}
					break;
				case 'E' :
					if(propertyName == "Effect")
					{
						Effect = ((EffectConstants) Enum.Parse(this.effect.GetType(), propertyValue));
						return;
					}
					else if(propertyName == "ExpandMode")
					{
						ExpandMode = ((ExpandModeConstants) Enum.Parse(this.expandMode.GetType(), propertyValue));
						return;
					}
					break;
				case 'F' :
					if(propertyName == "FollowYScroll")
					{
						FollowYScroll = Convert.ToBoolean(propertyValue);
						return;
					}
					break;
				case 'G' :
					if(propertyName == "GeneratedPrefix")
					{
						// The value goes through the setter, so a prefix containing a space is
						// rejected and the current prefix stays.
						GeneratedPrefix = propertyValue;
						return;
					}
					else if(propertyName == "GroupSelected")
					{
						GroupSelected = propertyValue;
						return;
					}
					else if(propertyName == "GroupSpacing")
					{
						GroupSpacing = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "GroupSpacingColor")
					{
						GroupSpacingColor = propertyValue;
						return;
					}
					break;
				case 'H' :
					if(propertyName == "Height")
					{
						// Convert.ToInt32 parses with the current culture and throws
						// FormatException or OverflowException on bad input, which the caller
						// swallows.
						Height = Convert.ToInt32(propertyValue);
						return;
					}
					break;
				case 'I' :
					if(propertyName == "IconHeight")
					{
						IconHeight = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "IconPosition")
					{
						IconPosition = ((IconPositionConstants) Enum.Parse(this.iconPosition.GetType(), propertyValue));
						return;
					}
					else if(propertyName == "IconWidth")
					{
						IconWidth = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "IncludeScript")
					{
						IncludeScript = Convert.ToBoolean(propertyValue);
						return;
					}
					else if(propertyName == "InnerHighlightColor")
					{
						InnerHighlightColor = propertyValue;
						return;
					}
					else if(propertyName == "InnerShadowColor")
					{
						InnerShadowColor = propertyValue;
						return;
					}
					else if(propertyName == "InsertHandlers")
					{
						InsertHandlers = Convert.ToBoolean(propertyValue);
						return;
					}
					else if(propertyName == "InstanceScript")
					{
						InstanceScript = Convert.ToBoolean(propertyValue);
						return;
					}
					else if(propertyName == "ItemSpacing")
					{
						ItemSpacing = Convert.ToInt32(propertyValue);
						return;
					}
					break;
				case 'L' :
					if(propertyName == "Left")
					{
						Left = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "LoaderFile")
					{
						LoaderFile = propertyValue;
						return;
					}
					else if(propertyName == "LoadingText")
					{
						LoadingText = propertyValue;
						return;
					}
					else if(propertyName == "LocalCompilePath")
					{
						LocalCompilePath = propertyValue;
						return;
					}
					else if(propertyName == "LocalImagePath")
					{
						LocalImagePath = propertyValue;
						return;
					}
					else if(propertyName == "LocalURLPath")
					{
						LocalURLPath = propertyValue;
						return;
					}
					break;
				case 'M' :
					if(propertyName == "ModernDHTMLFile")
					{
						ModernDHTMLFile = propertyValue;
						return;
					}
					break;
				case 'N' :
					if(propertyName == "Name")
					{
						Name = propertyValue;
						return;
					}
					break;
				case 'O' :
					if(propertyName == "OuterHighlightColor")
					{
						OuterHighlightColor = propertyValue;
						return;
					}
					else if(propertyName == "OuterShadowColor")
					{
						OuterShadowColor = propertyValue;
						return;
					}
					break;
				case 'P' :
					if(propertyName == "Position")
					{
						Position = propertyValue;
						return;
					}
					break;
				case 'S' :
					if(propertyName == "ScrollDownActiveImage")
					{
						ScrollDownActiveImage = propertyValue;
						return;
					}
					else if(propertyName == "ScrollDownDisabledImage")
					{
						ScrollDownDisabledImage = propertyValue;
						return;
					}
					else if(propertyName == "ScrollDownEnabledImage")
					{
						ScrollDownEnabledImage = propertyValue;
						return;
					}
					else if(propertyName == "ScrollMode")
					{
						ScrollMode = ((ScrollModeConstants) Enum.Parse(this.scrollMode.GetType(), propertyValue));
						return;
					}
					else if(propertyName == "ScrollUpActiveImage")
					{
						ScrollUpActiveImage = propertyValue;
						return;
					}
					else if(propertyName == "ScrollUpDisabledImage")
					{
						ScrollUpDisabledImage = propertyValue;
						return;
					}
					else if(propertyName == "ScrollUpEnabledImage")
					{
						ScrollUpEnabledImage = propertyValue;
						return;
					}
					else if(propertyName == "SectionHeight")
					{
						SectionHeight = Convert.ToInt32(propertyValue);
						return;
					}
					else if(propertyName == "SelectedButtonBackgroundImage")
					{
						SelectedButtonBackgroundImage = propertyValue;
						return;
					}
					else if(propertyName == "ServerEvents")
					{
						// This assigns the field, so any name or number that Enum.Parse accepts is
						// kept without a range check.
						serverEvents = ((ServerEventsConstants) Enum.Parse(this.serverEvents.GetType(), propertyValue));
						return;
					}
					else if(propertyName == "ServerImagePath")
					{
						ServerImagePath = propertyValue;
						return;
					}
					else if(propertyName == "ServerIncludePath")
					{
						ServerIncludePath = propertyValue;
						return;
					}
					else if(propertyName == "SnippetsFile")
					{
						SnippetsFile = propertyValue;
						return;
					}
					break;
				case 'T' :
					if(propertyName == "Top")
					{
						Top = Convert.ToInt32(propertyValue);
						return;
					}
					break;
				case 'W' :
					if(propertyName == "Width")
					{
						// Width goes through its virtual property here, as it does in Reset and
						// ReadState.
						Width = Convert.ToInt32(propertyValue);
						return;
					}
					break;
				case 'Z' :
					if(propertyName == "ZIndex")
					{
						ZIndex = Convert.ToInt32(propertyValue);
						return;
					}
					break;
			}
		}
	
		/// <summary>
		/// Reads Item elements until the closing Group tag. A malformed attribute is skipped and
		/// does not stop the load.
		/// </summary>
		private bool ReadItems(XmlTextReader reader, Group group)
		{
			while(reader.Read())
			{
				// IsStartElement first moves past whitespace and other non-content nodes, so the
				// indentation WriteXml produces is skipped.
				if(reader.IsStartElement("Item"))
				{
					// The item is added before its attributes are set, so an item whose attributes
					// all fail stays in the list with default values.
					Item item = group.Items.Add();
					if(item == null)
						return(false);
					// MoveToNextAttribute walks the Item element's attributes in document order.
					// Once it returns false, the next Read continues after the element.
					while(reader.MoveToNextAttribute())
					{
						try
						{
							// Names reach Item.SetProperty unprefixed, the same form WriteXml
							// writes when it passes a null prefix.
							item.SetProperty(reader.Name, reader.Value);
						} catch {
						}
					}
				}
				// Item end tags are simply read past. Only the Group end tag ends this loop.
				if(Utility.IsEndElement(reader, "Group"))
					break;
			}
			return(true);
		}
	
		private bool ReadGroups(XmlTextReader reader)
		{
			while(reader.Read())
			{
				if(reader.IsStartElement("Group"))
				{
					// IsEmptyElement must be read before moving onto the attributes, because
					// afterwards the reader sits on an attribute node.
					bool isEmpty = reader.IsEmptyElement;
					// Each group is added before its attributes are set, after any groups already
					// present.
					Group group = groups.Add();
					if(group == null)
						return(false);
					while(reader.MoveToNextAttribute())
					{
						try
						{
							group.SetProperty(reader.Name, reader.Value);
						} catch {
						}
					}
					// A self-closing Group has no end tag. Calling ReadItems for it would consume
					// the following sibling elements.
					if(isEmpty == false && ReadItems(reader, group) == false)
						return(false);
				}
				// Reaching the PanelBar end tag ends the group loop, and the method returns
				// without reading further.
				if(Utility.IsEndElement(reader, "PanelBar"))
					break;
			}
			return(true);
		}
	
		/// <summary>
		/// Existing groups are not cleared, so groups loaded from XML are appended to the current
		/// ones. A self-closing root stops the read once its attributes are applied.
		/// </summary>
		private bool ReadXml(XmlTextReader reader)
		{
			while(reader.Read())
			{
				// Nodes before the PanelBar start tag are read past without effect.
				if(reader.IsStartElement("PanelBar"))
				{
					bool isEmpty = reader.IsEmptyElement;
					while(reader.MoveToNextAttribute())
					{
						try
						{
							// Font settings arrive as PanelBar attributes carrying a font prefix,
							// and all other attributes go to SetProperty. A failing attribute is
							// dropped on its own, so the attributes already applied from the same
							// element stay applied.
							string attributeName = reader.Name;
							// The prefixes are removed by length: "ButtonFont-" is 11 characters,
							// "ButtonHoverFont-" 16, "ItemFont-" 9 and "ItemHoverFont-" 14. A
							// renamed prefix needs its length changed too.
							if(attributeName.StartsWith("ButtonFont-") == true)
								buttonFont.SetProperty(attributeName.Substring(11), reader.Value);
							else if(attributeName.StartsWith("ButtonHoverFont-") == true)
								buttonHoverFont.SetProperty(attributeName.Substring(16), reader.Value);
							else if(attributeName.StartsWith("ItemFont-") == true)
								itemFont.SetProperty(attributeName.Substring(9), reader.Value);
							else if(attributeName.StartsWith("ItemHoverFont-") == true)
								itemHoverFont.SetProperty(attributeName.Substring(14), reader.Value);
							else
								SetProperty(attributeName, reader.Value);
						} catch {
						}
					}
					if(isEmpty == true)
						break;
					// ReadGroups stops on the closing PanelBar tag, and the same test follows
					// here, so the outer loop ends there too.
					if(ReadGroups(reader) == false)
						return(false);
				}
				if(Utility.IsEndElement(reader, "PanelBar"))
					break;
			}
			return(true);
		}
	
		private bool WriteXml(XmlTextWriter writer)
		{
			// All attributes must be written before the font elements and Group children, because
			// XmlWriter cannot add attributes to an element after content has started.
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("PanelBar");
			// Attributes are written in alphabetical order. Where a property has a DefaultValue
			// attribute, each call's last argument mirrors it.
			if(Utility.WriteBoolAttribute(writer, autoSizeToFrame, "AutoSizeToFrame", false) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, backgroundColor, "BackgroundColor", "#808080") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, backgroundImage, "BackgroundImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, basicHTMLFile, "BasicHTMLFile", "basic.js") == false)
				return(false);
			// ToString gives the enum name that SetProperty later passes to Enum.Parse. The same
			// holds for the other enum attributes below.
			if(Utility.WriteStringAttribute(writer, behaviorFlags.ToString(), "BehaviorFlags", "None") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, borderSize, "BorderSize", 2) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonBackgroundImage, "ButtonBackgroundImage", "") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, buttonBorderSize, "ButtonBorderSize", 2) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonColor, "ButtonColor", "#d4d0c8") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, buttonHeight, "ButtonHeight", 0) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonInnerHighlightColor, "ButtonInnerHighlightColor", "#ffffff") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonInnerShadowColor, "ButtonInnerShadowColor", "#808080") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonOuterHighlightColor, "ButtonOuterHighlightColor", "#d4d0c8") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, buttonOuterShadowColor, "ButtonOuterShadowColor", "#404040") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, coreLibraryFile, "CoreLibraryFile", "panelbar.js") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, dataSourceID, "DataSourceID", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, docType.ToString(), "DocType", "HTML5") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, effect.ToString(), "Effect", "Slide") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, expandMode.ToString(), "ExpandMode", "SingleGroupCalculatedHeight") == false)
				return(false);
			if(Utility.WriteBoolAttribute(writer, followYScroll, "FollowYScroll", false) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, generatedPrefix, "GeneratedPrefix", "cspb") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, groupSelected, "GroupSelected", "0") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, groupSpacing, "GroupSpacing", 0) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, groupSpacingColor, "GroupSpacingColor", "") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, height, "Height", 300) == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, iconHeight, "IconHeight", 32) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, iconPosition.ToString(), "IconPosition", "Above") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, iconWidth, "IconWidth", 32) == false)
				return(false);
			if(Utility.WriteBoolAttribute(writer, includeScript, "IncludeScript", false) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, innerHighlightColor, "InnerHighlightColor", "#d4d0c8") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, innerShadowColor, "InnerShadowColor", "#404040") == false)
				return(false);
			if(Utility.WriteBoolAttribute(writer, insertHandlers, "InsertHandlers", true) == false)
				return(false);
			if(Utility.WriteBoolAttribute(writer, instanceScript, "InstanceScript", false) == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, itemSpacing, "ItemSpacing", 10) == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, left, "Left", 0) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, loaderFile, "LoaderFile", "loader.js") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, loadingText, "LoadingText", "Loading PanelBar...") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, localCompilePath, "LocalCompilePath", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, localImagePath, "LocalImagePath", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, localURLPath, "LocalURLPath", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, modernDHTMLFile, "ModernDHTMLFile", "modern.js") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, name, "Name", "PanelBar1") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, outerHighlightColor, "OuterHighlightColor", "#ffffff") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, outerShadowColor, "OuterShadowColor", "#808080") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, position, "Position", "relative") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollDownActiveImage, "ScrollDownActiveImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollDownDisabledImage, "ScrollDownDisabledImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollDownEnabledImage, "ScrollDownEnabledImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollMode.ToString(), "ScrollMode", "CustomImagesOnClick") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollUpActiveImage, "ScrollUpActiveImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollUpDisabledImage, "ScrollUpDisabledImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, scrollUpEnabledImage, "ScrollUpEnabledImage", "") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, sectionHeight, "SectionHeight", 32) == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, selectedButtonBackgroundImage, "SelectedButtonBackgroundImage", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, serverEvents.ToString(), "ServerEvents", "Automatic") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, serverImagePath, "ServerImagePath", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, serverIncludePath, "ServerIncludePath", "") == false)
				return(false);
			if(Utility.WriteStringAttribute(writer, snippetsFile, "SnippetsFile", "snippets.txt") == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, top, "Top", 0) == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, width, "Width", 125) == false)
				return(false);
			if(Utility.WriteIntAttribute(writer, zIndex, "ZIndex", 0) == false)
				return(false);
			// The four fonts are written after every PanelBar attribute and before the first
			// Group.
			if(buttonFont.WriteXml(writer) == false)
				return(false);
			if(buttonHoverFont.WriteXml(writer) == false)
				return(false);
			if(itemFont.WriteXml(writer) == false)
				return(false);
			if(itemHoverFont.WriteXml(writer) == false)
				return(false);
			int groupCount;
			groupCount = groups.Count;
			// As in WriteState, a trailing system group is not saved.
			if(groupCount > 0 && groups[groupCount - 1].IsSystemGroup() == true)
				groupCount--;
			for(int groupIndex = 0; groupIndex < groupCount; groupIndex++)
			{
				// The element is opened before group.WriteXml so that the group's attributes land
				// on it. Each item below is handled the same way.
				writer.WriteStartElement("Group");
				Group group = groups[groupIndex];
				// Passing a null prefix gives unprefixed attributes, matching what ReadGroups and
				// ReadItems expect.
				if(group.WriteXml(writer, null) == false)
					return(false);
				Items items = group.Items;
				int itemCount;
				itemCount = items.Count;
				for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					writer.WriteStartElement("Item");
					if(items[itemIndex].WriteXml(writer, null) == false)
						return(false);
					writer.WriteEndElement();
				}
				// Closes the Group after all its items, producing the Group end tag that ReadItems
				// looks for.
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			// WriteEndDocument closes any elements still open. The writer itself is closed by
			// SaveXml or by the caller.
			writer.WriteEndDocument();
			return(true);
		}
	
		/// <summary>
		/// Adjusts the group list to match the licence state. State 60 or more replaces all groups
		/// with a notice group. State 30 or more, or -1, appends a notice group. It runs before
		/// every render.
		/// </summary>
		private void ApplyLicenseState()
		{
			// If a licensed instance sees LicenseStatus 0, it drops to the 60 state, and from then
			// on its groups are replaced.
			if(isLicensed == true && Utility.LicenseStatus == 0)
			{
				isLicensed = false;
				evaluationState = 60;
			}
			// A licensed instance skips everything below, so its groups are never touched.
			if(isLicensed == false)
			{
				if(evaluationState >= 60)
				{
					// Both branches clear the groups first, so each call rebuilds a single notice
					// group instead of adding another. The status only decides which notice.
					if(Utility.LicenseStatus == 0)
					{
						// The caller's groups are removed and not restored, so from this point
						// Groups only holds the notice.
						groups.Clear();
						Group group = groups.Add();
						// Marking the group as system is what lets WriteState, WriteXml and
						// WriteGroupsXml leave the notice out.
						group.MarkAsSystem();
						// Captions come from encoded strings through Utility.DecodeString, as in
						// About.
						group.Caption = Utility.DecodeString("Fyqjsfe!Fwbmvbujpo");
						Item item = group.Items.Add();
						item.MarkAsSystem();
						item.Caption = Utility.DecodeString("Uif!fwbmvbujpo!qfsjpe!ibt!foefe-!qmfbtf!wjtju;");
						item = group.Items.Add();
						item.MarkAsSystem();
						item.Caption = Utility.DecodeString("xxx/dpbmftzt/dpn");
						item.URL = Utility.DecodeString("iuuq;00xxx/dpbmftzt/dpn");
						item = group.Items.Add();
						item.MarkAsSystem();
						item.Caption = Utility.DecodeString("QbofmCbs!ibt!tupqqfe!gvodujpojoh/");
					} else {
						groups.Clear();
						Group group = groups.Add();
						group.MarkAsSystem();
						group.Caption = Utility.DecodeString("Op!Mjdfotf");
						Item item = group.Items.Add();
						item.MarkAsSystem();
						item.Caption = Utility.DecodeString("Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm/");
					}
				} else if(evaluationState >= 30)
				{
					// Adding only when the last group is not a system group keeps repeated render
					// calls from stacking duplicate notice groups.
					if(groups.Count == 0 || groups[groups.Count - 1].IsSystemGroup() == false)
					{
						if(Utility.LicenseStatus == 0)
						{
							Group group = groups.Add();
							group.MarkAsSystem();
							group.Caption = Utility.DecodeString("Fwbmvbujpo!Wfstjpo");
							Item item = group.Items.Add();
							item.MarkAsSystem();
							item.Caption = Utility.DecodeString("xxx/dpbmftzt/dpn");
							item.URL = Utility.DecodeString("iuuq;00xxx/dpbmftzt/dpn");
						} else {
							Group group = groups.Add();
							group.MarkAsSystem();
							group.Caption = Utility.DecodeString("Op!Mjdfotf");
							Item item = group.Items.Add();
							item.MarkAsSystem();
							item.Caption = Utility.DecodeString("Qmfbtf!tff!zpvs!sfhjtusbujpo!f.nbjm/");
						}
					}
				} else if(evaluationState == -1)
				{
					if(groups.Count == 0 || groups[groups.Count - 1].IsSystemGroup() == false)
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
		}
	
		/// <summary>
		/// Sets a flag when a string userData equals the encoded value. The flag is never cleared
		/// here, so it stays set after userData changes.
		/// </summary>
		private void CheckUserData()
		{
			if(userData is string)
			{
				// The decoded key is compared with the string using ordinal equality, and user
				// data of any other type is ignored.
				string key = Utility.DecodeString("IjefCsboejoh");
				if(userData.ToString() == key)
					userDataKeyMatched = true;
			}
		}
	
		/// <summary>
		/// Leaves the type unchanged when there is no user agent. Otherwise it picks ModernDHTML
		/// for the matched engines and BasicHTML for everything else.
		/// </summary>
		private void DetectBrowser(ref GenerateConstants type)
		{
			if(Utility.IsNullOrEmpty(userAgent))
				return;
			// The three searches run once, up front, and the checks below only test these
			// positions.
			int msiePosition = userAgent.IndexOf("MSIE");
			int geckoPosition = userAgent.IndexOf("Gecko");
			int prestoPosition = userAgent.IndexOf("Presto");
			// The length check makes sure the index after "MSIE " exists before it is read. For
			// "MSIE 7.0", msiePosition + 5 is the '7'.
			if(msiePosition != -1 && userAgent.Length - msiePosition > 5 && userAgent[msiePosition + 5] == '7')
			{
				type = GenerateConstants.ModernDHTML;
				return;
			}
			// Versions 8 and 9 repeat the single-digit test with a different character.
			if(msiePosition != -1 && userAgent.Length - msiePosition > 5 && userAgent[msiePosition + 5] == '8')
			{
				type = GenerateConstants.ModernDHTML;
				return;
			}
			if(msiePosition != -1 && userAgent.Length - msiePosition > 5 && userAgent[msiePosition + 5] == '9')
			{
				type = GenerateConstants.ModernDHTML;
				return;
			}
			// This checks two digits. For "MSIE 10.0", offset 5 is '1' and offset 6 is '0', so the
			// length must be more than 6.
			if(msiePosition != -1 && userAgent.Length - msiePosition > 6 && userAgent[msiePosition + 5] == '1' && userAgent[msiePosition + 6] == '0')
			{
				type = GenerateConstants.ModernDHTML;
				return;
			}
			// A user agent containing "Gecko" or "Presto" gets ModernDHTML, unless an MSIE check
			// above already matched.
			if(geckoPosition != -1 || prestoPosition != -1)
			{
				// "Gecko" or "Presto" anywhere in the string is enough. Their positions are used
				// only to tell whether they were found.
				type = GenerateConstants.ModernDHTML;
				return;
			}
			// For example, a user agent containing "MSIE 6.0" and neither "Gecko" nor "Presto"
			// fails every check above and gets BasicHTML.
			type = GenerateConstants.BasicHTML;
		}
	
		/// <summary>
		/// Emits the style sheet and markup as document.write calls. Escaping is switched on only
		/// for the generated content, so the quotes in the wrappers stay literal. With instanceOnly
		/// set, the shared library script is left out.
		/// </summary>
		private void WriteScript(GenerateConstants type, bool instanceOnly, CodeWriter writer)
		{
			// Escaping is still off at this point, so the quotes in the style tag are escaped by
			// hand for the JavaScript string literal.
			writer.Write("document.write(\"<style type=\\\"text/css\\\">");
			writer.SetScriptEscaping(true);
			BuildFile.GenerateCSS(this, writer);
			writer.SetScriptEscaping(false);
			// Ends the first document.write string and statement before any initialization script.
			writer.Write("</style>\");\r\n");
			if(instanceOnly == false)
				BuildFile.GenerateInitialization(this, type, writer);
			// Opens a second document.write whose escaped argument is the generated markup.
			writer.Write("\r\ndocument.write(\"");
			writer.SetScriptEscaping(true);
			BuildFile.GenerateHTML(this, type, writer);
			writer.SetScriptEscaping(false);
			writer.Write("\");\r\n");
		}
	
		private void RenderAll(CodeWriter writer)
		{
			// DetectBrowser only ever assigns BasicHTML or ModernDHTML, so BuildFile always
			// receives a declared type here, unlike the -1 that DetectedBrowser can return.
			GenerateConstants type = GenerateConstants.BasicHTML;
			// An empty bar gets a system placeholder group. The button colours are set to the
			// background colour so the placeholder blends in. This permanently changes the colours
			// on this instance.
			if(groups.Count == 0)
			{
				// Because the placeholder is the last group and is marked as system,
				// ApplyLicenseState in state 30 adds no notice after it, and the save paths drop
				// it.
				groups.Add().MarkAsSystem();
				buttonColor = backgroundColor;
				buttonInnerHighlightColor = backgroundColor;
				buttonInnerShadowColor = backgroundColor;
				buttonOuterHighlightColor = backgroundColor;
				buttonOuterShadowColor = backgroundColor;
			}
			// Browser detection runs before the licence state is applied. Without a user agent,
			// the BasicHTML default stays.
			DetectBrowser(ref type);
			ApplyLicenseState();
			// InstanceScript takes precedence over IncludeScript when both are set.
			if(instanceScript)
			{
				WriteScript(type, true, writer);
				return;
			}
			if(includeScript)
			{
				WriteScript(type, false, writer);
				return;
			}
			// The plain path writes a style block followed by the markup, with no script wrapping.
			writer.Write("\r\n<style type=\"text/css\">");
			BuildFile.GenerateCSS(this, writer);
			writer.Write("</style>");
			BuildFile.GenerateHTML(this, type, writer);
		}
	
		private Item FindItemInGroup(Group group, string identifier)
		{
			// A null group or identifier yields null here, not an exception as in FindItem.
			if(group == null || identifier == null)
				return(null);
			Items items = group.Items;
			int itemCount = items.Count;
			for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
			{
				Item item = items[itemIndex];
				string itemID = item.ID;
				// Items with a null ID never match. The comparison is ordinal and case-sensitive.
				if(itemID != null && itemID == identifier)
					return(item);
			}
			return(null);
		}
	
		/// <summary>
		/// Returns a constant false, so DetectedBrowser always falls through to DetectBrowser.
		/// </summary>
		internal bool IsDesignMode()
		{
			return(false);
		}
	
		/// <summary>
		/// Reports the field that ValidateLicense sets and that ApplyLicenseState may clear.
		/// </summary>
		internal bool IsLicensed()
		{
			return(isLicensed);
		}
	
		/// <summary>
		/// Reports the flag CheckUserData sets. Nothing in this class clears it.
		/// </summary>
		internal bool IsLicensed72()
		{
			return(userDataKeyMatched);
		}
	
		/// <summary>
		/// Returns a constant false, as IsPostBack and IsCallback below also do.
		/// </summary>
		internal bool IsLicensedStudio()
		{
			return(false);
		}
	
		internal bool IsPostBack()
		{
			return(false);
		}
	
		internal bool IsCallback()
		{
			return(false);
		}
	
		internal int AdjustedSelectedIndex()
		{
			// An unknown or unmatched GroupSelected value falls back to the first group.
			int index = groups.IndexOf(groupSelected);
			if(index == -1)
				index = 0;
			// With no groups at all the result is still 0, so callers must check Count before
			// indexing.
			return(index);
		}
	
		/// <summary>
		/// Returns false for a null key or data, or for a key under 3 UTF-8 bytes. Int arithmetic
		/// wraps in the default unchecked context. Masking with 0x7FFFFFFF keeps the result in
		/// 0..2147483647.
		/// </summary>
		internal bool HashTertiaryKey(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			// The key is hashed as UTF-8 bytes, so a non-ASCII character counts as two to four
			// bytes toward the three-byte minimum. For example, "é" alone is two bytes and is
			// rejected.
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			// Each byte multiplies the running value by an offset derived from the byte and then
			// XORs in a constant. For example, 'a' (97) is odd and multiplies by 53 + 97 = 150,
			// while 'b' (98) is even and multiplies by 143 - 98 = 45.
			int value = 525169288;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				// Parity is tested with % on signed values, so negative values give -1. The != 0
				// test covers both odd cases.
				if((current % 2) != 0)
				{
					value *= (53 + current);
					value ^= 1059264871;
				} else {
					value *= (143 - current);
					value ^= 763942038;
				}
				// An odd running value gets a fixed amount added, so the parity test feeds into
				// the next step.
				if((value % 2) != 0)
					value += 61;
			}
			// The data bytes continue from the value the key loop left, with their own offsets and
			// constants.
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				if((current % 2) != 0)
				{
					value *= (153 + current);
					value ^= 781295474;
				} else {
					value *= (25 + current);
					value ^= 662792891;
				}
				if((value % 2) != 0)
					value += 107;
			}
			// Masking clears the sign bit, so a negative running value such as -1 becomes
			// 2147483647.
			hash = ((uint) (value & 0x7FFFFFFF));
			return(true);
		}
	
		internal bool HashSecondaryBase(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			// Same structure as HashTertiaryKey, but with a different seed, offsets, constants and
			// addends.
			int value = 1375122682;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				if((current % 2) != 0)
				{
					value *= (199 + current);
					value ^= 640283208;
				} else {
					value *= (209 - current);
					value ^= 866729983;
				}
				if((value % 2) != 0)
					value += 163;
			}
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				if((current % 2) != 0)
				{
					value *= (89 + current);
					value ^= 1523736462;
				} else {
					value *= (149 + current);
					value ^= 1173232044;
				}
				if((value % 2) != 0)
					value += 209;
			}
			// The result is masked like HashTertiaryKey's, which leaves room for the constant that
			// HashSecondaryKey adds.
			hash = ((uint) (value & 0x7FFFFFFF));
			return(true);
		}
	
		internal bool HashSecondaryKey(string key, string data, ref uint hash)
		{
			if(HashSecondaryBase(key, data, ref hash) == false)
				return(false);
			// The masked base is at most 2147483647, and 2147483647 + 2045429412 = 4192913059,
			// which still fits in a uint without wrapping.
			hash += 2045429412U;
			return(true);
		}
	
		internal bool HashLegacyKeyA(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			// Unlike the byte-based hashes above, this one works on sbyte values.
			int value = 1576706602;
			for(int index = 0; index < length; index++)
			{
				// Bytes are cast to sbyte, so bytes of 128 and above become negative. Multipliers
				// and parity then differ from a byte-based loop.
				sbyte current = (sbyte) bytes[index];
				// For example, a byte of 201 becomes -55, which is odd, so the multiplier is 87 +
				// (-55) = 32. A byte of 200 becomes -56, which is even, giving 99 - (-56) = 155.
				if((current % 2) != 0)
				{
					value *= (87 + current);
					value ^= 2109194237;
				} else {
					value *= (99 - current);
					value ^= 2004794237;
				}
				if((value % 2) != 0)
					value += 31;
			}
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				sbyte current = (sbyte) bytes[index];
				if((current % 2) != 0)
				{
					value *= (197 + current);
					value ^= 2004803319;
				} else {
					value *= (11 + current);
					value ^= 2104999645;
				}
				if((value % 2) != 0)
					value += 55;
			}
			// Masked the same way as HashTertiaryKey.
			hash = ((uint) (value & 0x7FFFFFFF));
			return(true);
		}
	
		internal bool HashLegacyKeyB(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			// The running value is a uint here, so multiplication wraps modulo 2^32 and no mask is
			// applied at the end.
			uint value = 895916090U;
			for(int index = 0; index < length; index++)
			{
				sbyte current = (sbyte) bytes[index];
				if((current % 2) != 0)
				{
					value *= (uint) (151 + current);
					value ^= 3957059583U;
				} else {
					// The offset is computed as an int and then cast. For a byte of 100, 67 - 100
					// = -33 becomes 4294967263 as a uint.
					value *= (uint) (67 - current);
					value ^= 3219906027U;
				}
				if((value % 2U) != 0U)
					value += 81U;
			}
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				sbyte current = (sbyte) bytes[index];
				if((current % 2) != 0)
				{
					value *= (uint) (221 + current);
					value ^= 3741040603U;
				} else {
					value *= (uint) (179 + current);
					value ^= 3688857047U;
				}
				if((value % 2U) != 0U)
					value += 19U;
			}
			// The full 32-bit value is returned, so unlike the masked variants the result can
			// exceed 2147483647.
			hash = value;
			return(true);
		}
	
		internal bool HashPrimaryBase(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			// This hash also uses uint arithmetic and applies no final mask.
			uint value = 693014797U;
			for(int index = 0; index < length; index++)
			{
				sbyte current = (sbyte) bytes[index];
				if((current % 2) != 0)
				{
					value *= (uint) (33 + current);
					value ^= 4018069375U;
				} else {
					value *= (uint) (101 - current);
					value ^= 3988684279U;
				}
				// This variant adjusts the value when it is even, where the others adjust when it
				// is odd.
				if((value % 2U) == 0U)
					value += 45U;
			}
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				sbyte current = (sbyte) bytes[index];
				if((current % 2) != 0)
				{
					value *= (uint) (65 + current);
					value ^= 4158618587U;
				} else {
					value *= (uint) (233 + current);
					value ^= 2129624765U;
				}
				if((value % 2U) == 0U)
					value += 55U;
			}
			hash = value;
			return(true);
		}
	
		internal bool HashPrimaryKey(string key, string data, ref uint hash)
		{
			if(HashPrimaryBase(key, data, ref hash) == false)
				return(false);
			// The base is unmasked, so this addition can wrap. For example, a base of 3100000000
			// gives 4352445608, which is stored as 4352445608 - 4294967296 = 57478312.
			hash += 1252445608U;
			return(true);
		}
	
		internal bool HashQuaternaryKey(string key, string data, ref uint hash)
		{
			if(key == null || data == null)
				return(false);
			byte[] bytes = Encoding.UTF8.GetBytes(key);
			int length = bytes.Length;
			if(length < 3)
				return(false);
			int value = 525169288;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				if((current % 2) != 0)
				{
					value *= (53 + current);
					value ^= 1059264871;
				} else {
					value *= (143 - current);
					value ^= 763942038;
				}
				if((value % 2) != 0)
					value += 61;
			}
			bytes = Encoding.UTF8.GetBytes(data);
			length = bytes.Length;
			for(int index = 0; index < length; index++)
			{
				byte current = bytes[index];
				if((current % 2) != 0)
				{
					value *= (153 + current);
					value ^= 781295474;
				} else {
					value *= (25 + current);
					value ^= 662792891;
				}
				if((value % 2) != 0)
					value += 107;
			}
			// The key and data loops are the same as in HashTertiaryKey. Only this constant added
			// before masking makes the result different.
			value += 442670744;
			// The addition before the mask can overflow the int first. For example, 2000000000 +
			// 442670744 wraps to -1852296552, and the mask then yields 295187096.
			hash = ((uint) (value & 0x7FFFFFFF));
			return(true);
		}
	
		/// <summary>
		/// Tries the four key and hash pairs in order, and the first match marks the instance
		/// licensed. If none match, isLicensed and evaluationState stay as they were. Once
		/// licensed, it returns without checking again.
		/// </summary>
		internal void ValidateLicense()
		{
			if(isLicensed == true)
				return;
			// Each attempt pairs one decoded key string with one hash method, and every attempt
			// passes 7 and the current userData to Utility.CheckLicense.
			string primaryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]DTQbofmCbs/NWD");
			// The hash method is passed as a LicenseKeyHash delegate, so CheckLicense decides how
			// it is called and on what.
			LicenseKeyHash keyHash = new LicenseKeyHash(HashPrimaryKey);
			bool found = Utility.CheckLicense(primaryKey, 7, userData, keyHash);
			// The nested switches on a bool act as an if/else chain. A true result breaks out to
			// the licensed assignments, and only the innermost default returns early.
			switch(found)
			{
				case true:break;
				default:
					string secondaryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]VJFohjoft/NWD");
					keyHash = new LicenseKeyHash(HashSecondaryKey);
					found = Utility.CheckLicense(secondaryKey, 7, userData, keyHash);
					switch(found)
					{
						case true:break;
						default:
							string tertiaryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]VJFohjoft/Dpnqmfuf");
							keyHash = new LicenseKeyHash(HashTertiaryKey);
							found = Utility.CheckLicense(tertiaryKey, 7, userData, keyHash);
							switch(found)
							{
								case true:break;
								default:
									string quaternaryKey = Utility.DecodeString("Tpguxbsf]Dpbmftzt]QCDpnqmfuf");
									keyHash = new LicenseKeyHash(HashQuaternaryKey);
									found = Utility.CheckLicense(quaternaryKey, 7, userData, keyHash);
									switch(found)
									{
										case true:break;
										default: return;
									}
								break;
							}
						break;
					}
				break;
			}
			// From here on, About reports the licensed text and ApplyLicenseState leaves the
			// groups alone, unless LicenseStatus reads 0.
			isLicensed = true;
			evaluationState = 0;
		}
	
		/// <summary>
		/// Returns false when only a system group or nothing is present, and the caller cannot tell
		/// this apart from a write failure. A non-empty prefix is put before the element names, for
		/// example "pb" gives "pbGroup".
		/// </summary>
		internal bool WriteGroupsXml(XmlTextWriter writer, string prefix)
		{
			int groupCount;
			groupCount = groups.Count;
			if(groupCount > 0 && groups[groupCount - 1].IsSystemGroup() == true)
				groupCount--;
			if(groupCount == 0)
				return(false);
			// The element names are built once. With a null or empty prefix they stay "Group" and
			// "Item", as in WriteXml.
			string groupElement = "Group";
			if(Utility.IsNullOrEmpty(prefix) == false)
				groupElement = prefix + groupElement;
			string itemElement = "Item";
			if(Utility.IsNullOrEmpty(prefix) == false)
				itemElement = prefix + itemElement;
			// No enclosing element or document start is written, so the caller must already have
			// an element open to hold these.
			for(int groupIndex = 0; groupIndex < groupCount; groupIndex++)
			{
				writer.WriteStartElement(groupElement);
				Group group = groups[groupIndex];
				// The same prefix goes to Group.WriteXml and Item.WriteXml, and they decide how it
				// affects their attributes.
				if(group.WriteXml(writer, prefix) == false)
					return(false);
				Items items = group.Items;
				int itemCount;
				itemCount = items.Count;
				for(int itemIndex = 0; itemIndex < itemCount; itemIndex++)
				{
					writer.WriteStartElement(itemElement);
					if(items[itemIndex].WriteXml(writer, prefix) == false)
						return(false);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			return(true);
		}
	}
}
