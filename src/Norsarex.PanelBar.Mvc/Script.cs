/*
 * Builds script text in a StringBuilder. Every writer funnels into Write or WriteInt, which append
 * only while target is null, so a Script built with a target buffers nothing. While the escape
 * flag is on, Write backslash-escapes newlines, returns, tabs, quotes and backslashes. GetText
 * returns what has accumulated so far.
 */
using System;
using System.Web;
using System.Text;

namespace Norsarex.PanelBar.Mvc
{
	/// <summary>
	/// Summary description for Script.
	/// </summary>
	internal class Script
	{
		private bool escape;
		private string prefix;
		private object target;
		private StringBuilder buffer;
		internal Script(object target, string prefix) {
			escape = false;
			this.prefix = prefix;
			this.target = target;
			buffer = new StringBuilder("");
		}
		internal void Write(string text) {
			if (text == null) 
				return;

			if (escape) {
				StringBuilder escaped = new StringBuilder("");
				int length = text.Length;;
				for (int i = 0; i < length; i++) {
					char ch = text[i];
    
					switch (ch) {
            
						case '\n':
							escaped.Append("\\n");
							break;
						case '\r':
							escaped.Append("\\r");
							break;
						case '\t':
							escaped.Append("\\t");
							break;
						case '\"':
							escaped.Append("\\\"");
							break;
						case '\'':
							escaped.Append("\\\'");
							break;
						case '\\':
							escaped.Append("\\\\");
							break;
						default:
							escaped.Append(ch);
							break;
					}
				}

				if (target == null) 
					buffer.Append(escaped.ToString());

			} else {
				if (target == null) 
					buffer.Append(text);
			}
		}

		internal void WritePrefixed(string text) {
			if (text == null) 
				return;


			// A null prefix adds nothing, since Write ignores null.
			Write(prefix);
			Write(text);
		}

		/// <summary>
		/// Adds a semicolon only when the text lacks one: "x=1" becomes "x=1;".
		/// </summary>
		internal void WriteStatement(string text) {
			if (text == null) 
				return;

			Write(text);
			if (!text.EndsWith(";"))
				Write(";");
		}

		internal void WriteColor(string text) {
			if ((text == null) || (text.Length == 0)) 
				Write("transparent");
			else 
				Write(text);
		}

		internal void WriteImageUrl(string path, string text) {
			if ((text == null) || (text.Length == 0)) 
				Write("none");
			else {
				Write("url('");
				Write(path);
				Write(text);
				Write("')");
			}
		}

		/// <summary>
		/// If escaping is already on, an inner Script escapes the text and Write then escapes it
		/// again, so a double quote comes out as three backslashes and a quote. Otherwise the flag
		/// is on for this one call only.
		/// </summary>
		internal void WriteEscaped(string text) {
			if (escape) {
				Script inner = new Script(null, prefix);
				inner.SetEscape(true);
				inner.Write(text);
				string result = inner.GetText();
				Write(result);
			} else {
				SetEscape(true);
				Write(text);
				SetEscape(false);
			}
		}

		/// <summary>
		/// Applies HTML entities and backslash escapes before Write, which escapes the result again
		/// if the flag is on. Example: a double quote becomes a backslash followed by &amp;quot;.
		/// </summary>
		internal void WriteEncoded(string text) {
			if (text == null) 
				return;

		
			StringBuilder encoded = new StringBuilder("");
			int length = text.Length;;
			for (int i = 0; i < length; i++) {
				char ch = text[i];
    
				switch (ch) {
					case '&':
						encoded.Append("&amp;");
						break;
					case '<':
						encoded.Append("&lt;");
						break;
					case '>':
						encoded.Append("&gt;");
						break;
					case '\"':
						encoded.Append("\\&quot;");
						break;
					case '\\':
						encoded.Append("\\\\");
						break;
					case '\b':
						encoded.Append("\\b");
						break;
					case '\f':
						encoded.Append("\\f");
						break;
					case '\n':
						encoded.Append("\\n");
						break;
					case '\r':
						encoded.Append("\\r");
						break;
					case '\t':
						encoded.Append("\\t");
						break;
					case '/':
						encoded.Append("\\/");
						break;
					default:
						encoded.Append(ch);
						break;
				}
			}
			Write(encoded.ToString());
		}


		internal void WriteBool(bool value) {
			if (value)
				Write("true");
			else
				Write("false");
		}

		/// <summary>
		/// Skips the escape flag and appends the digits as they are.
		/// </summary>
		internal void WriteInt(int value) {
			if (target == null) 
				buffer.Append(value);			
			
		}

		/// <summary>
		/// Example: 701 gives 7, 0 and 1 and writes "7.01". Minor and build are written with no
		/// separator, and 1234 writes "12.34".
		/// </summary>
		internal void WriteVersion(int value) {
			int major = value / 100;
			int minor = (value / 10) % 10;
			int build = value % 10;

			WriteInt(major);
			Write(".");
			WriteInt(minor);
			WriteInt(build);
		}

		internal void SetEscape(bool enabled) {
			escape = enabled;
		}

		internal string GetText() {
			return (buffer.ToString());
		}

	
	}

}
