/*
 * Collects generated text in one StringBuilder. Each string writer shapes its input (colour
 * fallback, url(...) wrapping, HTML and backslash encoding, a prefix) and then goes through Write.
 * That way the escaping switched on by SetScriptEscaping applies to all of them. Write(int)
 * appends directly, and GetOutput returns all the text gathered so far.
 */
using System;
using System.Text;

namespace Norsarex.PanelBar.Core
{
	/// <summary>
	/// Collects the generated style sheet, markup and script text.
	/// </summary>
	internal class CodeWriter
	{
		/// <summary>
		/// While this is true, Write backslash-escapes newlines, returns, tabs, both quote kinds
		/// and backslashes, so the text can sit inside a quoted script string: a'b becomes a\'b.
		/// </summary>
		private bool escape;
		private string prefix;
		private object target;
		private StringBuilder buffer;
		internal CodeWriter(object target, string prefix) {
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

				// Text reaches the buffer only when target is null.
				if (target == null) 
					buffer.Append(escaped.ToString());

			} else {
				if (target == null) 
					buffer.Append(text);
			}
		}

		/// <summary>
		/// A null text writes nothing, not even the prefix.
		/// </summary>
		internal void WritePrefixed(string text) {
			if (text == null) 
				return;


			Write(prefix);
			Write(text);
		}

		internal void WriteColor(string text) {
			if ((text == null) || (text.Length == 0)) 
				Write("transparent");
			else 
				Write(text);
		}

		/// <summary>
		/// A null or empty name gives none. Otherwise path and name are joined with no separator,
		/// so "img/" and "a.gif" give url('img/a.gif').
		/// </summary>
		internal void WriteBackgroundImage(string path, string text) {
			if ((text == null) || (text.Length == 0)) 
				Write("none");
			else {
				Write("url('");
				Write(path);
				Write(text);
				Write("')");
			}
		}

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
						// A quote becomes a backslash before &quot;, which reads as the JSON
						// escape \" once a page script turns &quot; back into a quote.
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
			// The result still passes through Write, so with script escaping on, its backslashes
			// are doubled again.
			Write(encoded.ToString());
		}


		internal void Write(bool value) {
			if (value)
				Write("true");
			else
				Write("false");
		}

		internal void Write(int value) {
			if (target == null) 
				buffer.Append(value);			
			
		}

		internal void SetScriptEscaping(bool enabled) {
			escape = enabled;
		}

		internal string GetOutput() {
			return (buffer.ToString());
		}

	
	}

}
