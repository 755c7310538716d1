/*
 * Fluent wrapper over an ItemFont. Each setter assigns one property directly on the wrapped font
 * and returns the builder, so several settings can be chained. Nothing is buffered, so every call
 * changes the font immediately.
 */
namespace Norsarex.PanelBar.Mvc
{
	public class ItemFontBuilder
	{
		/// <summary>
		/// Bound once by the internal constructor; every setter below writes through this
		/// reference.
		/// </summary>
		private ItemFont font;
		
		internal ItemFontBuilder(ItemFont font)
		{
			this.font = font;
		}
		
		#region Configuration
		
		public virtual ItemFontBuilder Color(string value)
		{
			font.Color = value;
			return this;
		}
		
		public virtual ItemFontBuilder Size(string value)
		{
			font.Size = value;
			return this;
		}
		
		public virtual ItemFontBuilder TextDecoration(string value)
		{
			font.TextDecoration = value;
			return this;
		}
		
		public virtual ItemFontBuilder UserData(object value)
		{
			font.UserData = value;
			return this;
		}
		
		/// <summary>
		/// Padding is an int and the other settings are strings. Values are stored unchecked, so
		/// zero or negative padding is kept as given.
		/// </summary>
		public virtual ItemFontBuilder PaddingLeft(int value)
		{
			font.PaddingLeft = value;
			return this;
		}
		
		public virtual ItemFontBuilder PaddingRight(int value)
		{
			font.PaddingRight = value;
			return this;
		}
		
		public virtual ItemFontBuilder Alignment(string value)
		{
			font.Alignment = value;
			return this;
		}
		
		public virtual ItemFontBuilder Family(string value)
		{
			font.Family = value;
			return this;
		}
		
		public virtual ItemFontBuilder Weight(string value)
		{
			font.Weight = value;
			return this;
		}
		
		public virtual ItemFontBuilder Style(string value)
		{
			font.Style = value;
			return this;
		}
		#endregion
	}
}
