using System;
using System.Xml;
using System.IO;


namespace Norsarex.PanelBar.Core
{
	/// Represents an item object.
	public class Item
	{
		// data members
		private bool substituted = false;
		private string autoScript = null;

		private object userData = null;
		private string caption = null;
		private string url = null;
		private string target = null;
		private string iconImage = null;
		private string iconALT = null;
		private string onClick = null;
		private string identifier = null;
		private string captionCssClass = null;
		private string name = null;

	    // returns if this control was substituted in a grid
	    internal bool IsSystemItem()
	    {
	        // Reports whether MarkAsSystem has been called on this item. It starts false, and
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
	        // before any field is read.
	        if (signature != 0x12CA8C48 && signature != 0x12CE8C48 && signature != 0x12D08C48 && signature != 0x12D68C48 && signature != 0x12DB8C48 &&
	            signature != 0x12E78C48)
	            return false; // invalid stream
	        // Caption, URL, target, icon and alternate text are present in every accepted build
	        // and are always read.
	        if (!Utility.ReadString(stream, ref caption))
	            return false;
	        if (!Utility.ReadString(stream, ref url))
	            return false;
	        if (!Utility.ReadString(stream, ref target))
	            return false;
	        if (!Utility.ReadString(stream, ref iconImage))
	            return false;
	        if (!Utility.ReadString(stream, ref iconALT))
	            return false;
	        // OnClick exists only from build 54 on; older streams leave it null.
	        if (build < 54)
	            onClick = null;
	        else
	        {
	            if (!Utility.ReadString(stream, ref onClick))
	                return false;
	        }
	        // Identifier, caption class and user data were added at build 71. Older streams clear
	        // them so no stale values survive a reload.
	        if (build < 71)
	        {
	            identifier = null;
	            captionCssClass = null;
	            userData = null;
	        }
	        else
	        {
	            if (!Utility.ReadString(stream, ref identifier))
	                return false;
	            if (!Utility.ReadString(stream, ref captionCssClass))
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
	        if (!Utility.WriteHeader(stream, 0x12D08C48, 7, 0))
	            return false;
	        if (!Utility.WriteString(stream, caption))
	            return false;
	        if (!Utility.WriteString(stream, url))
	            return false;
	        if (!Utility.WriteString(stream, target))
	            return false;
	        if (!Utility.WriteString(stream, iconImage))
	            return false;
	        if (!Utility.WriteString(stream, iconALT))
	            return false;
	        if (!Utility.WriteString(stream, onClick))
	            return false;
	        if (!Utility.WriteString(stream, identifier))
	            return false;
	        if (!Utility.WriteString(stream, captionCssClass))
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
	            case 'C': // Caption CaptionCssClass
	                if (optionName == "Caption")
	                    Caption = optionValue;
	                else if (optionName == "CaptionCssClass")
	                    CaptionCssClass = optionValue;
	                break;
	            case 'I': // IconALT IconImage ID
	                if (optionName == "IconALT")
	                    IconALT = optionValue;
	                else if (optionName == "IconImage")
	                    IconImage = optionValue;
	                else if (optionName.ToUpper() == "ID")
	                    ID = optionValue;
	                break;
	            case 'O': // OnClick
	                if (optionName == "OnClick")
	                    OnClick = optionValue;
	                break;
	            case 'T': // Target
	                if (optionName == "Target")
	                    Target = optionValue;
	                break;
	            case 'U': // URL UserDataString
	                if (optionName == "URL")
	                    URL = optionValue;
					else if (optionName == "UserDataString")
				UserDataString = optionValue;
	                break;
	        }
	    }

	    // generates an option string that can be appended in the html form for the object
	    internal bool WriteXml(System.Xml.XmlTextWriter writer, string controlPrefix)
	    {
	        // Each call receives the default value. Utility decides from it whether the attribute
	        // is emitted, so options that still hold their defaults may be left out of the markup.
	        if (!Utility.WriteStringAttribute(writer, caption, "Caption", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, captionCssClass, "CaptionCssClass", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, iconALT, "IconALT", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, iconImage, "IconImage", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, identifier, "ID", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, onClick, "OnClick", ""))
	            return false;
	        // The runat attribute is added only when a control prefix is supplied.
	        if (!Utility.IsNullOrEmpty(controlPrefix) && !Utility.WriteStringAttribute(writer, "server", "runat", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, target, "Target", ""))
	            return false;
	        if (!Utility.WriteStringAttribute(writer, url, "URL", ""))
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
        public Item()
        {
            substituted = false;
            autoScript = null;
        }

        #region Interface

        #region Properties

        /// Returns/sets the user data of the item object.
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Returns/sets the user data of the item object.")]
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

        /// Returns/sets the user data of the item object.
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

        /// Returns/sets the caption text of the item object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the caption text of the item object.")]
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

        /// Returns/sets the url of the item object.
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the url of the item object.")]
        public virtual string URL
        {
            get
            {
                return url;
            }
            set
            {
                url = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the target of the item object.
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the target of the item object.")]
        public virtual string Target
        {
            get
            {
                return target;
            }
            set
            {
                target = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the image name for the item object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the image name for the item object.")]
        public virtual string IconImage
        {
            get
            {
                return iconImage;
            }
            set
            {
                iconImage = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the alternate text for the item object.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the alternate text for the item object.")]
        public virtual string IconALT
        {
            get
            {
                return iconALT;
            }
            set
            {
                iconALT = Utility.NormalizeString(value);
            }
        }

        /// Returns/sets the on-click action for the item object.
        [System.ComponentModel.Category("Browser")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the on-click action for the item object.")]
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

        /// Returns/sets the identifier for the item object.
        [System.ComponentModel.Category("Misc")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the identifier for the item object.")]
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

        /// Returns/sets the css class of the item caption.
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue("")]
        [System.ComponentModel.Description("Returns/sets the css class of the item caption.")]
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
