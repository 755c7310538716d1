/*
 * Represents one entry with a caption, link, target, icon, click handler, identifier, CSS class
 * and optional user data. WriteState writes every stored field behind a header. ReadState accepts
 * several signatures, reads onClick only from build 54 and the last three fields only from build
 * 71, and nulls whatever an older build lacks. SetProperty applies name and value pairs, and
 * WriteXml turns the fields into attributes. GetClickAction joins the user's OnClick with a script
 * set through SetClickScript; that script, the system flag and Name exist only in memory.
 */
using System;
using System.Xml;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Norsarex.PanelBar.Mvc
{
	internal class Item  
	{
		internal bool IsSystemItem() {
			return flagged;
		}
		internal void MarkAsSystem() {
			flagged = true;
		}
		internal void SetClickScript(string script) {
			clickScript = script;
		}
		/// <summary>
		/// Returns/sets the user data of the item object. 
		/// </summary>
		[Description("Returns/sets the user data of the item object.")]
		[Browsable(false)]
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
			
		/// <summary>
		/// For internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public virtual string UserDataString
		{
			set
			{
				// A write-only text form of UserData. When NormalizeString returns null or empty,
				// user data is cleared rather than set to an empty string, the same rule ReadState
				// applies.
				string currStr = Utility.NormalizeString(value);
				if ((currStr == null) || (currStr.Length == 0)) 
					userData = null;
				else 
					userData = currStr;
			}
		}
			

		/// <summary>
		/// Returns/sets the identifier for the item object.
		/// </summary>
		[Category("Misc")]
		[Description("Returns/sets the identifier for the item object.")]
		[DefaultValue("")]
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
			
		/// <summary>
		/// A false return leaves any fields read before the failure already overwritten.
		/// </summary>
		internal bool ReadState(Stream stream) {
			uint signature = 0;
			ushort major = 0;
			ushort minor = 0;
			ushort build = 0;

			bool ok = Utility.ReadHeader(stream, ref signature, ref major, ref minor, ref build);
			if (!ok)
				return false;

			if ((signature == 315264072) ||  // older versions
				(signature == 315526216) ||
				(signature == 316050504) ||
				(signature == 316378184) ||
				(signature == 317164616) ||
				(signature == 315657288)) {   


			} else
				return false;

			// The fields are read in the exact order WriteState writes them. Reordering either
			// method breaks every stored item.
			ok = Utility.ReadString(stream, ref caption);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref url);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref target);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref iconImage);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref iconALT);
			if (!ok)
				return false;

			// Example: build 60 reads onClick and then takes the else branch below, clearing
			// identifier, captionCssClass and userData; build 40 also sets onClick to null.
			if (build >= 54) {
				ok = Utility.ReadString(stream, ref onClick);
				if (!ok)
					return false;
			} else {
				onClick = null;
			}

			if (build >= 71) {
				ok = Utility.ReadString(stream, ref identifier);
				if (!ok)
					return false;

				ok = Utility.ReadString(stream, ref captionCssClass);
				if (!ok)
					return false;

				string szUserData = null;
				ok = Utility.ReadString(stream, ref szUserData);
				if (!ok)
					return false;

				// An empty stored string comes back as null user data, matching how WriteState
				// treats it.
				if ((szUserData == null) || (szUserData.Length == 0)) 
					userData = null;
				else
					userData = szUserData;
			} else {
				identifier = null;
				captionCssClass = null;
				userData = null;
			}
				
			return true;
		}

		/// <summary>
		/// Writes all eight string fields whatever the build. Name, the system flag and the click
		/// script are not stored.
		/// </summary>
		internal bool WriteState(Stream stream) {
			bool ok = Utility.WriteHeader(stream, 315657288, 7, 0);
			if (!ok)
				return false;


			ok = Utility.WriteString(stream, caption);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, url);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, target);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, iconImage);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, iconALT);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, onClick);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, identifier);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, captionCssClass);
			if (!ok)
				return false;


			// Only non-empty string user data is kept; any other object, such as a boxed int, is
			// written as null and reads back as null.
			string szUserData = null;
			if ((userData is string) && (userData.ToString().Length > 0)) 
				szUserData = userData.ToString();
			ok = Utility.WriteString(stream, szUserData);
			if (!ok)
				return false;



			return true;
		}

		/// <summary>
		/// Only the first character is upper-cased for the switch; the full compare is exact except
		/// for ID. Example: "id" and "Id" both set ID, while "caption" reaches case 'C' and is
		/// ignored. A null name or value does nothing.
		/// </summary>
		internal void SetProperty(string name, string value) {
			if ((name == null) || (value == null)) 
				return;

			switch (Char.ToUpper(name[0])) {
			case 'C':
				if (name == "Caption") 
					Caption = value;
				else if (name == "CaptionCssClass") 
					CaptionCssClass = value;
				break;
			case 'I':
				 if (name == "IconALT") 
					IconALT = value;
				else if (name == "IconImage") 
					IconImage = value;
				else if (name.ToUpper() == "ID") 
					ID = value;
				break;
			case 'O':
				if (name == "OnClick") 
					OnClick = value;
				break;
			case 'T':
				if (name == "Target") 
					Target = value;
				break;
			case 'U':
				if (name == "URL") 
					URL = value;
				else if (name == "UserDataString") 
					UserDataString = value;
				break;
			}
		}

		/// <summary>
		/// Writes attributes in alphabetical order, and each call passes an empty default.
		/// UserDataString appears only for non-empty string user data, as in WriteState.
		/// </summary>
		internal bool WriteXml(XmlTextWriter writer, string mode) {
			bool ok = Utility.WriteStringAttribute(writer, caption, "Caption", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, captionCssClass, "CaptionCssClass", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, iconALT, "IconALT", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, iconImage, "IconImage", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, identifier, "ID", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, onClick, "OnClick", "");
			if (!ok)
				return false;

			// The runat attribute is emitted only when IsNullOrEmpty rejects the mode.
			if (!Utility.IsNullOrEmpty(mode)) {
				ok = Utility.WriteStringAttribute(writer, "server", "runat", "");
				if (!ok)
					return false;
			}

			ok = Utility.WriteStringAttribute(writer, target, "Target", "");
			if (!ok)
				return false;

			ok = Utility.WriteStringAttribute(writer, url, "URL", "");
			if (!ok)
				return false;

			if ((userData is string) && (userData.ToString().Length > 0)) {
				ok = Utility.WriteStringAttribute(writer, userData.ToString(), "UserDataString", "");
				if (!ok)
					return false;
			}

			return true;
		}
			

		/// <summary>
		/// Example: onClick "a()" with clickScript "b()" gives "a();b();return false". With no
		/// onClick the result is "b();return false". Without a click script, onClick comes back
		/// unchanged, null included.
		/// </summary>
		internal string GetClickAction() {
			if (clickScript != null) {
				if (onClick != null)
					return (onClick+";"+clickScript+";return false");
				else
					return (clickScript+";return false");
			} else 
				return (onClick);
		}

		/// <summary>
		/// Set only through MarkAsSystem and SetClickScript. The flag can't be cleared, and neither
		/// value is stored or written to XML.
		/// </summary>
		private bool flagged = false;
		private string clickScript = null;

		////////////////////////////////////////////////////
		private object userData = null;

		private string caption = null;
		private string url = null;
		private string target = null;
		private string iconImage = null;
		private string iconALT = null;

		private string onClick = null;
		private string identifier = null;
		private string captionCssClass = null;

		/// <summary>
		/// Returns/sets the caption text of the item object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the caption text of the item object.")]
		[DefaultValue("")]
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

		/// <summary>
		/// Returns/sets the url of the item object.
		/// </summary>
		[Description("Returns/sets the url of the item object.")]
		[Category("Behavior")]
		[DefaultValue("")]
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

		/// <summary>
		/// Returns/sets the target of the item object.
		/// </summary>
		[Category("Behavior")]
		[Description("Returns/sets the target of the item object.")]
		[DefaultValue("")]
		public virtual string  Target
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


		/// <summary>
		/// Returns/sets the image name for the item object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the image name for the item object.")]
		[DefaultValue("")]
		public virtual string  IconImage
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

		/// <summary>
		/// Returns/sets the alternate text for the item object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the alternate text for the item object.")]
		[DefaultValue("")]
		public virtual string  IconALT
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

		/// <summary>
		/// Returns/sets the on-click action for the item object.
		/// </summary>
		[Category("Browser")]
		[Description("Returns/sets the on-click action for the item object.")]
		[DefaultValue("")]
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

	

		/// <summary>
		/// Returns/sets the css class of the item caption.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the css class of the item caption.")]
		[DefaultValue("")]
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

		/// <summary>
		/// Only this property sets Name; SetProperty, the state methods and WriteXml do not touch
		/// it.
		/// </summary>
		private string name = null;
		/// <summary>
		/// For internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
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
			

	}
}
