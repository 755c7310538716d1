/*
 * Holds the nine CSS settings of one bar font, with defaults chosen by the type code given to the
 * constructor. Its fields travel three ways. ReadState and WriteState store them in a binary
 * stream in one fixed order. SetProperty sets one of them by name from a string. WriteXml writes
 * each one as an attribute named with a type prefix, unless it equals that type's default. The
 * string setters trim their input, but ReadState and CopyFrom store values exactly as they receive
 * them.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Norsarex.PanelBar.Core
{
	public class Font  
	{
		/// <summary>
		/// Copies the nine style fields directly, bypassing the setters' trimming. fontType and
		/// UserData stay as they were, so a button font copied from an item font keeps its button
		/// prefix and defaults.
		/// </summary>
		internal void CopyFrom(Font source) {
			paddingLeft = source.paddingLeft;
			paddingRight = source.paddingRight;
			alignment = source.alignment;
			color = source.color;
			size = source.size;
			family = source.family;
			weight = source.weight;
			style = source.style;
			textDecoration = source.textDecoration;
		}
			
		/// <summary>
		/// Type code fixed at construction: ButtonFont passes 1, ItemFont 2, ItemHoverFont 3 and
		/// ButtonHoverFont 4. It selects the defaults in the constructor and both the attribute
		/// prefix and the compared defaults in WriteXml.
		/// </summary>
		private int fontType = 0;
		/// <summary>
		/// Reads a 10-byte header and accepts it only for one of the six listed signatures; major,
		/// minor and build are read but not checked. The fields then follow in WriteState's order.
		/// A short read returns false at once, and any fields read before it stay overwritten.
		/// </summary>
		internal bool ReadState(Stream stream) {
			uint signature = 0;
			ushort major = 0;
			ushort minor = 0;
			ushort build = 0;

			bool ok = Utility.ReadHeader(stream, ref signature, ref major, ref minor, ref build);
			if (!ok)
				return false;

			// The last signature listed is the one WriteState writes, so state saved by WriteState
			// passes this check.
			if ((signature == 315264071) ||  // older versions
				(signature == 315526215) ||
				(signature == 316050503) ||
				(signature == 316378183) ||
				(signature == 317164615) ||
				(signature == 315657287)) {   // version 70


			} else
				return false;

			// The two paddings are integers and come first, ahead of the seven string fields. The
			// order must match WriteState.
			ok = Utility.ReadInt(stream, ref paddingLeft);
			if (!ok)
				return false;

			ok = Utility.ReadInt(stream, ref paddingRight);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref alignment);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref color);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref size);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref family);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref weight);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref style);
			if (!ok)
				return false;

			ok = Utility.ReadString(stream, ref textDecoration);
			if (!ok)
				return false;
				
			return true;
		}

		internal bool WriteState(Stream stream) {
			// The header carries this signature with major 7 and minor 0, and WriteHeader adds
			// Utility.Build as the build field. Each later field is written only if the one before
			// succeeded, so a false result can leave a partial record on the stream.
			bool ok = Utility.WriteHeader(stream, 315657287, 7, 0);
			if (!ok)
				return false;


			ok = Utility.WriteInt(stream, paddingLeft);
			if (!ok)
				return false;

			ok = Utility.WriteInt(stream, paddingRight);
			if (!ok)
				return false;


			ok = Utility.WriteString(stream, alignment);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, color);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, size);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, family);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, weight);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, style);
			if (!ok)
				return false;

			ok = Utility.WriteString(stream, textDecoration);
			if (!ok)
				return false;

			return true;
		}


        /// <summary>
        /// Matches on the first letter and then on the full name, so Size and Style share the S
        /// branch and the two paddings share the P branch. Names are case-sensitive and unknown
        /// ones are ignored. A null name or value does nothing, but an empty name throws at
        /// name[0].
        /// </summary>
        internal void SetProperty(string name, string value) {
            if ((name == null) || (value == null))
                return;

            switch (name[0]) {
                case 'P':
                    if (name == "PaddingLeft") {
                        // Convert.ToInt32 throws on a value such as "4px", while "4" sets 4. The
                        // string branches go through the setters, so " red " is stored as "red".
                        PaddingLeft = Convert.ToInt32(value);
                        break;
                    }

                    if (name == "PaddingRight") {
                        PaddingRight = Convert.ToInt32(value);
                        break;
                    }

                    break;
                case 'A':
                    if (name == "Alignment")
                        Alignment = value;

                    break;
                case 'C':
                    if (name == "Color")
                        Color = value;

                    break;
                case 'S':
                    if (name == "Size") {
                        Size = value;
                        break;
                    }

                    if (name == "Style")
                        Style = value;

                    break;
                case 'F':
                    if (name == "Family")
                        Family = value;

                    break;
                case 'W':
                    if (name == "Weight")
                        Weight = value;

                    break;
                case 'T':
                    if (name == "TextDecoration")
                        TextDecoration = value;

                    break;
            }
        }

        internal bool WriteXml(XmlTextWriter writer) {
            string prefix = "";

            // Type 0, or any code outside 1 to 4, gets no prefix, so its attributes are plain
            // names such as Color.
            if (fontType == 1)
                prefix = "ButtonFont-";
            else if (fontType == 2)
                prefix = "ItemFont-";
            else if (fontType == 3)
                prefix = "ItemHoverFont-";
            else if (fontType == 4)
                prefix = "ButtonHoverFont-";


            // Each attribute is left out when it equals the default the constructor gives this
            // type, so only changed values appear. An ItemFont with Color "#ffff00" writes
            // ItemFont-Color="#ffff00", while one left at "#ffffff" writes nothing. Writing stops
            // at the first failure.
            bool ok = Utility.WriteStringAttribute(writer, alignment, prefix + "Alignment", "center");
            if (!ok)
                return false;

            // Types 1 and 4 compare against black and 13px and the other types against white and
            // 11px, the same split the constructor uses.
            if ((fontType == 1) || (fontType == 4))
                ok = Utility.WriteStringAttribute(writer, color, prefix + "Color", "#000000");
            else
                ok = Utility.WriteStringAttribute(writer, color, prefix + "Color", "#ffffff");
            if (!ok)
                return false;

            ok = Utility.WriteStringAttribute(writer, family, prefix + "Family", "arial,helvetica,sans-serif");
            if (!ok)
                return false;

            ok = Utility.WriteIntAttribute(writer, paddingLeft, prefix + "PaddingLeft", 0);
            if (!ok)
                return false;

            ok = Utility.WriteIntAttribute(writer, paddingRight, prefix + "PaddingRight", 0);
            if (!ok)
                return false;

            if ((fontType == 1) || (fontType == 4))
                ok = Utility.WriteStringAttribute(writer, size, prefix + "Size", "13px");
            else
                ok = Utility.WriteStringAttribute(writer, size, prefix + "Size", "11px");
            if (!ok)
                return false;

            ok = Utility.WriteStringAttribute(writer, style, prefix + "Style", "normal");
            if (!ok)
                return false;

            // Only type 3 defaults to underline, so an ItemHoverFont set to "none" writes the
            // attribute and one left underlined does not.
            if (fontType == 3)
                ok = Utility.WriteStringAttribute(writer, textDecoration, prefix + "TextDecoration", "underline");
            else
                ok = Utility.WriteStringAttribute(writer, textDecoration, prefix + "TextDecoration", "none");
            if (!ok)
                return false;

            ok = Utility.WriteStringAttribute(writer, weight, prefix + "Weight", "normal");
            if (!ok)
                return false;

            return true;
        }

			


		////////////////////////////////////////////////////
		private object userData;
		/// <summary>
		/// Padding values are plain ints with no range; the strings may be null, which WriteState
		/// stores and ReadState restores as null.
		/// </summary>
		private int paddingLeft;
		private int paddingRight;
		private string alignment;
		private string color;
		private string size;
		private string family;
		private string weight;
		private string style;
		private string textDecoration;


		/// <summary>
		/// Constructor
		/// </summary>
		public Font(int type) {
			// Types 1 and 4 start black at 13px, and every other code starts white at 11px; only
			// type 3 starts underlined. All types start centred, with zero padding, normal weight
			// and style, and the arial,helvetica,sans-serif family.
			fontType = type;

			paddingLeft = 0;
			paddingRight = 0;
			alignment = "center";
			if ((fontType == 1) || (fontType == 4))
				color = "#000000";
			else
				color = "#ffffff";
			if ((fontType == 1) || (fontType == 4))
				size = "13px";
			else
				size = "11px";
			family = "arial,helvetica,sans-serif";
			weight = "normal";
			style = "normal";
			if (fontType == 3)
				textDecoration = "underline";
			else
				textDecoration = "none";

		}

		/// <summary>
		/// Returns/sets the user data of the font object. 
		/// </summary>
		[Description("Returns/sets the user data of the font object.")]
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
		/// Returns/sets the left padding of the font object.
		/// </summary>
		[Category("Layout")]
		[Description("Returns/sets the left padding of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		public virtual int PaddingLeft
		{
			get
			{
				return paddingLeft;
			}
			set
			{
				// No range check is made, so a negative padding is stored and later written into
				// the CSS padding unchanged.
				paddingLeft = value;
			}
		}

		/// <summary>
		/// Returns/sets the right padding of the font object.
		/// </summary>
		[Category("Layout")]
		[Description("Returns/sets the right padding of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue(0)]
		public virtual int PaddingRight
		{
			get
			{
				return paddingRight;
			}
			set
			{
				paddingRight = value;
			}
		}


		/// <summary>
		/// Returns/sets the alignment of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the alignment of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue("center")]
		public virtual string Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				// Only trimming is applied; the value is not checked against any list, and
				// BuildFile writes it straight into text-align.
				alignment = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the color of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the color of the font object.")]
		[NotifyParentProperty(true)]
		public virtual string Color
		{
			// Color, Size and TextDecoration carry no DefaultValue here because their defaults
			// depend on fontType. Each subclass override declares the one for its own type.
			get
			{
				return color;
			}
			set
			{
				color = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the size of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the size of the font object.")]
		[NotifyParentProperty(true)]
		public virtual string Size
		{
			get
			{
				return size;
			}
			set
			{
				size = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the family of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the family of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue("arial,helvetica,sans-serif")]
		public virtual string Family
		{
			get
			{
				return family;
			}
			set
			{
				family = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the weight of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the weight of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue("normal")]
		public virtual string Weight
		{
			get
			{
				return weight;
			}
			set
			{
				weight = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the style of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the style of the font object.")]
		[NotifyParentProperty(true)]
		[DefaultValue("normal")]
		public virtual string Style
		{
			get
			{
				return style;
			}
			set
			{
				style = Utility.NormalizeString(value);
			}
		}

		/// <summary>
		/// Returns/sets the text decoration of the font object.
		/// </summary>
		[Category("Appearance")]
		[Description("Returns/sets the text decoration of the font object.")]
		[NotifyParentProperty(true)]
		public virtual string TextDecoration
		{
			get
			{
				return textDecoration;
			}
			set
			{
				textDecoration = Utility.NormalizeString(value);
			}
		}


	}
}
