/*
 * Fluent wrapper over a ButtonFont. Each setter writes one property straight onto the wrapped font
 * and returns the same builder, so calls can be chained. There is no build step: every change
 * takes effect on that font as soon as the call runs.
 */
namespace Norsarex.PanelBar.Mvc
{
	public class ButtonFontBuilder
	{
		/// <summary>
		/// Assigned once by the internal constructor, so only code in this assembly can bind a
		/// builder to a font. Every setter writes through this field.
		/// </summary>
		private ButtonFont font;
		
		internal ButtonFontBuilder(ButtonFont font)
		{
			this.font = font;
		}
		
		#region Configuration
		
		public virtual ButtonFontBuilder Color(string value)
		{
			font.Color = value;
			return this;
		}
		
		public virtual ButtonFontBuilder Size(string value)
		{
			font.Size = value;
			return this;
		}
		
		public virtual ButtonFontBuilder TextDecoration(string value)
		{
			font.TextDecoration = value;
			return this;
		}
		
		public virtual ButtonFontBuilder UserData(object value)
		{
			font.UserData = value;
			return this;
		}
		
		/// <summary>
		/// Padding values are ints and the other settings are strings. All of them are stored as
		/// given, without range or format checks.
		/// </summary>
		public virtual ButtonFontBuilder PaddingLeft(int value)
		{
			font.PaddingLeft = value;
			return this;
		}
		
		public virtual ButtonFontBuilder PaddingRight(int value)
		{
			font.PaddingRight = value;
			return this;
		}
		
		public virtual ButtonFontBuilder Alignment(string value)
		{
			font.Alignment = value;
			return this;
		}
		
		public virtual ButtonFontBuilder Family(string value)
		{
			font.Family = value;
			return this;
		}
		
		public virtual ButtonFontBuilder Weight(string value)
		{
			font.Weight = value;
			return this;
		}
		
		public virtual ButtonFontBuilder Style(string value)
		{
			font.Style = value;
			return this;
		}
		#endregion
	}
}
