using System;
using System.IO;
using System.Text;
using System.Xml;


namespace Norsarex.PanelBar.Core
{
	/// Represents a group.
	public class Group
	{
		// data members
		private bool substituted = false;
		private string autoScript = null;

		private object userData = null;
		private Items items = null;
		private string caption = null;
		private string buttonImage = null;
		private string onClick = null;
		private bool expanded = false;
		private string identifier = null;
		private string captionCssClass = null;
		private string htmlAboveItems = null;
		private string htmlBelowItems = null;
		private string name = null;

		// returns if this control was substituted in a grid
		internal bool IsSystemGroup()
		{
			// Reports whether MarkAsSystem has been called on this group. It starts false, and
			// nothing shown resets it once set.
			return substituted;
		}

		// sets if the control in a grid was substituted with a copy of itself
		internal void MarkAsSystem()
		{
			substituted = true;
		}

		// sets the javascript generated automatically by onselect="property:method(args)"
		internal void SetAutoScript(string script)
		{
			// The script is stored as given, including null. GetOnClick appends it after
			// OnClick whenever it is not null.
			autoScript = script;
		}

		// returns the string representation of the Caption
		internal string GetEscapedCaption()
		{
			// A null caption stays null, so callers can tell "no caption" apart from an empty one.
			if (caption == null)
				return null;
			StringBuilder builder = new StringBuilder("");
			// Escapes the caption so it can sit inside a quoted script string. For example, a"b
			// becomes a\"b and a line break becomes \n. The backslash needs its own case; without
			// it, a caption ending in a backslash would escape the closing quote.
			for (int length = caption.Length, i = 0; i < length; i++)
			{
				char ch = caption[i];
				switch (ch)
				{
					case '\n':
						builder.Append('\\');
						builder.Append('n');
						break;
					case '\r':
						builder.Append('\\');
						builder.Append('r');
						break;
					case '\t':
						builder.Append('\\');
						builder.Append('t');
						break;
					case '"':
						builder.Append('\\');
						builder.Append('"');
						break;
					case '\'':
						builder.Append('\\');
						builder.Append('\'');
						break;
					case '\\':
						builder.Append('\\');
						builder.Append('\\');
						break;
					default:
						builder.Append(ch);
						break;
				}
			}
			return builder.ToString();
		}

		// reads the options for the object from a binary stream
		internal bool ReadState(System.IO.Stream stream)
		{
			uint signature = 0;
			ushort majorVersion = 0;
			ushort minorVersion = 0;
			ushort build = 0;
			// The header is read first. The build it yields decides which optional fields follow,
			// so the reads below must stay in this exact order.
			if (!Utility.ReadHeader(stream, ref signature, ref majorVersion, ref minorVersion, ref build))
				return false;
			// Only these header signatures are accepted. Any other signature makes the read fail
			// without touching further fields, although caption and earlier fields may already
			// have been overwritten by an earlier read.
			if (signature != 0x12CA8C4A && signature != 0x12CE8C4A && signature != 0x12D08C4A && signature != 0x12D68C4A && signature != 0x12DB8C4A && signature != 0x12E78C4A)
				return false; // invalid stream
			if (!Utility.ReadString(stream, ref caption))
				return false;
			// Streams below build 49 carry no button image, so the field is cleared rather than
			// left with a previous value.
			if (build < 49)
				buttonImage = null;
			else
			{
                // Builds 49 to 70 store an extra integer and string before the button image. They
                // are read only to move past them, and their values are discarded.
                if(build < 71)
                {
                    int tempInt = 0;
                    if (!Utility.ReadInt(stream, ref tempInt))
                        return false;
                    String tempStr = "";
                    if (!Utility.ReadString(stream, ref tempStr))
                        return false;
                }
                 if (!Utility.ReadString(stream, ref buttonImage))
					return false;
			}
			// OnClick exists only from build 54 on; older streams leave it null.
			if (build < 54)
				onClick = null;
			else
			{
				if (!Utility.ReadString(stream, ref onClick))
					return false;
			}
			// The expanded flag exists only from build 68 on; older streams load collapsed.
			if (build < 68)
				expanded = false;
			else
			{
				if (!Utility.ReadBool(stream, ref expanded))
					return false;
			}
            // Identifier, caption class, the two html blocks and user data were added at build 71.
            // Older streams clear them so no stale values survive a reload.
            if (build < 71)
            {
                identifier = null;
                captionCssClass = null;
                htmlAboveItems = null;
                htmlBelowItems = null;
                userData = null;
            }
            else
            {
                if (!Utility.ReadString(stream, ref identifier))
                    return false;
                if (!Utility.ReadString(stream, ref captionCssClass))
                    return false;
                if (!Utility.ReadString(stream, ref htmlAboveItems))
                    return false;
                if (!Utility.ReadString(stream, ref htmlBelowItems))
                    return false;
                String userDataText = null;
                if (!Utility.ReadString(stream, ref userDataText))
                    return false;
                // An empty stored string loads as no user data, matching how WriteState writes
                // null for empty user data.
                if (userDataText == null || userDataText.Length == 0)
                    userData = null;
                else
                    userData = userDataText;
            }
            return true;
		}

		// writes the options for the object to a binary stream
		internal bool WriteState(System.IO.Stream stream)
		{
			// The fields are written in the same order that ReadState reads them for build 71
			// and later. Adding or reordering a field here requires the same change there.
			if (!Utility.WriteHeader(stream, 0x12D08C4A, 7, 0))
				return false;
			if (!Utility.WriteString(stream, caption))
				return false;
			if (!Utility.WriteString(stream, buttonImage))
				return false;
			if (!Utility.WriteString(stream, onClick))
				return false;
			if (!Utility.WriteBool(stream, expanded))
				return false;
			if (!Utility.WriteString(stream, identifier))
				return false;
            if (!Utility.WriteString(stream, captionCssClass))
                return false;
            if (!Utility.WriteString(stream, htmlAboveItems))
                return false;
            if (!Utility.WriteString(stream, htmlBelowItems))
                return false;
			// Only non-empty string user data is persisted. Any other object type, or an empty
			// string, is written as null and reloads as null.
			string userDataText = null;
			if (userData is String && userData.ToString().Length > 0)
				userDataText = userData.ToString();
			if (!Utility.WriteString(stream, userDataText))
				return false;
			return true;
		}

		// sets an option for the object from its name and value
		internal void SetProperty(string optionName, string optionValue)
		{
			// A null name or null value is ignored rather than clearing the option.
			if (optionName == null || optionValue == null)
				return;
			// The switch on the upper-cased first letter only narrows the candidates. The full
			// comparisons below are case-sensitive, except for ID, which matches in any case.
			switch (Char.ToUpper(optionName[0]))
			{
				case 'B': // ButtonImage
					if (optionName == "ButtonImage")
						ButtonImage = optionValue;
					break;
				case 'C': // Caption CaptionCssClass
					if (optionName == "Caption")
						Caption = optionValue;
					else if (optionName == "CaptionCssClass")
						CaptionCssClass = optionValue;
					break;
				case 'E': // Expanded
					if (optionName == "Expanded")
						Expanded = Convert.ToBoolean(optionValue);
					break;
				case 'H': // HtmlAboveItems HtmlBelowItems
					if (optionName == "HtmlAboveItems")
						HtmlAboveItems = optionValue;
					else if (optionName == "HtmlBelowItems")
						HtmlBelowItems = optionValue;
					break;
				case 'I': // ID
					if (optionName.ToUpper() == "ID")
						ID = optionValue;
					break;
				case 'O': // OnClick
					if (optionName == "OnClick")
						OnClick = optionValue;
					break;
				case 'U': // UserDataString
					if (optionName == "UserDataString")
				UserDataString = optionValue;
					break;
			}
		}

		// generates an option string that can be appended in the html form for the object
		internal bool WriteXml(System.Xml.XmlTextWriter writer, string controlPrefix)
		{
			// Each call receives the default value. Utility decides from it whether the attribute
			// is emitted, so options that still hold their defaults may be left out of the markup.
			if (!Utility.WriteStringAttribute(writer, buttonImage, "ButtonImage", ""))
				return false;
			if (!Utility.WriteStringAttribute(writer, caption, "Caption", ""))
				return false;
			if (!Utility.WriteStringAttribute(writer, captionCssClass, "CaptionCssClass", ""))
				return false;
			if (!Utility.WriteBoolAttribute(writer, expanded, "Expanded", false))
				return false;
			if (!Utility.WriteStringAttribute(writer, htmlAboveItems, "HtmlAboveItems", ""))
				return false;
			if (!Utility.WriteStringAttribute(writer, htmlBelowItems, "HtmlBelowItems", ""))
				return false;
			if (!Utility.WriteStringAttribute(writer, identifier, "ID", ""))
				return false;
			if (!Utility.WriteStringAttribute(writer, onClick, "OnClick", ""))
				return false;
			// The runat attribute is added only when a control prefix is supplied.
			if (!Utility.IsNullOrEmpty(controlPrefix) && !Utility.WriteStringAttribute(writer, "server", "runat", ""))
				return false;
			// User data is emitted only when it is a non-empty string, the same rule WriteState
			// applies.
			if (userData is String && userData.ToString().Length > 0 &&
					!Utility.WriteStringAttribute(writer, userData.ToString(), "UserDataString", ""))
				return false;
			return true;
		}

		// returns the OnClick event string that needs to be placed on the html controls
		internal string GetOnClick()
		{
			// When an automatic script is set, the user's OnClick runs first, then the automatic
			// script, and "return false" is appended. For example, OnClick "f()" with auto script
			// "g()" gives "f();g();return false". Without an automatic script, OnClick is returned
			// unchanged and may be null.
			if (autoScript != null)
			{
				if (onClick != null)
					return onClick + ";" + autoScript + ";return false";
				return autoScript + ";return false";
			}
			return onClick;
		}

        // constructor
        public Group()
        {
            substituted = false;
            autoScript = null;
            // Every group owns its own item collection from construction, so Items is never null.
            items = new Items();
            expanded = false;
        }

        #region Interface

        #region Properties

        /// Returns/sets the user data of the group object.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns/sets the user data of the group object.")]
        public virtual object UserData
        {
            get
            {
                return userData;
            }
            set
            {
                userData = value;
            }
        }

        /// Returns/sets the user data of the group object.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual string UserDataString
        {
            set
            {
                // Normalized text that is empty clears the user data instead of storing an empty
                // string.
                string text = Utility.NormalizeString(value);
                if (text == null || text.Length == 0)
                    userData = null;
                else
                    userData = text;
            }
        }

        /// Returns the items collection object.
        [System.ComponentModel.Description("Returns the items collection object.")]
        public virtual Items Items
        {
            get
            {
                return items;
            }
        }

        /// Returns/sets the caption text of the group object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the caption text of the group object.")]
        public virtual string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the button image for the group object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the button image for the group object.")]
        public virtual string ButtonImage
        {
            get
            {
                return buttonImage;
            }
            set
            {
                buttonImage = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the on-click action for the group object.
        [System.ComponentModel.Category("Browser")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the on-click action for the group object.")]
        public virtual string OnClick
        {
            get
            {
                return onClick;
            }
            set
            {
                onClick = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the expanded state of the group object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Returns/sets the expanded state of the group object.")]
        public virtual bool Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
            }
        }

        /// Returns/sets the identifier for the group object.
        [System.ComponentModel.Category("Misc")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the identifier for the group object.")]
        public virtual string ID
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the css class of the group caption.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the css class of the group caption.")]
        public virtual string CaptionCssClass
        {
            get
            {
                return captionCssClass;
            }
            set
            {
                captionCssClass = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the html inserted above the item objects.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the html inserted above the item objects.")]
        public virtual string HtmlAboveItems
        {
            get
            {
                return htmlAboveItems;
            }
            set
            {
                htmlAboveItems = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the html inserted below the item objects.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the html inserted below the item objects.")]
        public virtual string HtmlBelowItems
        {
            get
            {
                return htmlBelowItems;
            }
            set
            {
                htmlBelowItems = Utility.NormalizeString(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = Utility.NormalizeString(value);
            }
        }

        #endregion

        #endregion
	}
}
