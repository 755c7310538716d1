using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Norsarex.PanelBar.Mvc
{
	/// <summary>
	/// Shared helpers: the binary state format (little-endian ints, one-byte bools, strings as a
	/// byte count of -1 for null followed by UTF-8 bytes), the XML attribute writers, string
	/// helpers, and the licence stand-in at the end.
	/// </summary>
	internal static class Utility
	{
		// The build number that every header carries and About and the banners show. The state
		// readers skip or expect fields by build.
		internal const ushort Build = 130;

		internal static bool ReadHeader(Stream stream, ref uint signature, ref ushort majorVersion, ref ushort minorVersion, ref ushort build)
		{
			byte[] bytes = new byte[10];
			if (!ReadBytes(stream, bytes))
				return false;
			signature = BitConverter.ToUInt32(bytes, 0);
			majorVersion = BitConverter.ToUInt16(bytes, 4);
			minorVersion = BitConverter.ToUInt16(bytes, 6);
			build = BitConverter.ToUInt16(bytes, 8);
			return true;
		}

		internal static bool WriteHeader(Stream stream, uint signature, ushort majorVersion, ushort minorVersion)
		{
			byte[] bytes = new byte[10];
			BitConverter.GetBytes(signature).CopyTo(bytes, 0);
			BitConverter.GetBytes(majorVersion).CopyTo(bytes, 4);
			BitConverter.GetBytes(minorVersion).CopyTo(bytes, 6);
			BitConverter.GetBytes(Build).CopyTo(bytes, 8);
			return WriteBytes(stream, bytes);
		}

		internal static bool ReadInt(Stream stream, ref int value)
		{
			byte[] bytes = new byte[4];
			if (!ReadBytes(stream, bytes))
				return false;
			value = BitConverter.ToInt32(bytes, 0);
			return true;
		}

		internal static bool WriteInt(Stream stream, int value)
		{
			return WriteBytes(stream, BitConverter.GetBytes(value));
		}

		internal static bool ReadBool(Stream stream, ref bool value)
		{
			byte[] bytes = new byte[1];
			if (!ReadBytes(stream, bytes))
				return false;
			value = bytes[0] != 0;
			return true;
		}

		internal static bool WriteBool(Stream stream, bool value)
		{
			return WriteBytes(stream, new byte[] { (byte) (value ? 1 : 0) });
		}

		// A null string is stored as the count -1, so it reads back as null and not as "".
		internal static bool ReadString(Stream stream, ref string value)
		{
			int length = 0;
			if (!ReadInt(stream, ref length) || length < -1)
				return false;
			if (length == -1)
			{
				value = null;
				return true;
			}
			byte[] bytes = new byte[length];
			if (!ReadBytes(stream, bytes))
				return false;
			value = Encoding.UTF8.GetString(bytes);
			return true;
		}

		internal static bool WriteString(Stream stream, string value)
		{
			if (value == null)
				return WriteInt(stream, -1);
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			return WriteInt(stream, bytes.Length) && WriteBytes(stream, bytes);
		}

		private static bool ReadBytes(Stream stream, byte[] bytes)
		{
			try
			{
				int offset = 0;
				while (offset < bytes.Length)
				{
					int count = stream.Read(bytes, offset, bytes.Length - offset);
					if (count <= 0)
						return false;
					offset += count;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static bool WriteBytes(Stream stream, byte[] bytes)
		{
			try
			{
				stream.Write(bytes, 0, bytes.Length);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// The attribute writers leave out a value equal to its default, with null taken as "".
		internal static bool WriteStringAttribute(XmlTextWriter writer, string value, string name, string defaultValue)
		{
			if ((value ?? "") == (defaultValue ?? ""))
				return true;
			try
			{
				writer.WriteAttributeString(name, value);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal static bool WriteBoolAttribute(XmlTextWriter writer, bool value, string name, bool defaultValue)
		{
			return WriteStringAttribute(writer, XmlConvert.ToString(value), name, XmlConvert.ToString(defaultValue));
		}

		internal static bool WriteIntAttribute(XmlTextWriter writer, int value, string name, int defaultValue)
		{
			return WriteStringAttribute(writer, XmlConvert.ToString(value), name, XmlConvert.ToString(defaultValue));
		}

		internal static bool IsEndElement(XmlTextReader reader, string name)
		{
			return reader.NodeType == XmlNodeType.EndElement && reader.Name == name;
		}

		internal static bool IsNullOrEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		// Null stays null; any other value loses its leading and trailing white space.
		internal static string NormalizeString(string value)
		{
			return value == null ? null : value.Trim();
		}

		// The hidden strings are handed back as they are: no decoder ships here.
		internal static string DecodeString(string value)
		{
			return value;
		}

		// Licence stand-in: no licence store exists on these machines. OxB13 is never the
		// evaluation status 0, OxEA9 finds no licence for any key, user data or hash, and Ox3FD
		// finds no evaluation record, so it answers the unregistered state 30.
		internal static int OxB13
		{
			get { return 1; }
		}

		internal static bool OxEA9(string key, int version, object userData, StringPairCheck hash)
		{
			return false;
		}

		internal static int Ox3FD(string path, int version)
		{
			return 30;
		}
	}
}
