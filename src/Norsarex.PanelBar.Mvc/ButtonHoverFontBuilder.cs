/*
 * Fluent wrapper over a ButtonHoverFont, with the same ten settings as ButtonFontBuilder listed in
 * a different order. Each setter writes straight onto the wrapped hover font and returns this
 * builder for chaining. The font reference is fixed at construction, so there is nothing to finish
 * or commit afterwards.
 */
namespace Norsarex.PanelBar.Mvc
{
	public class ButtonHoverFontBuilder
	{
		/// <summary>
		/// Set only by the internal constructor. Every chained call in this builder mutates this
		/// same hover font object.
		/// </summary>
		private ButtonHoverFont font;
		
		internal ButtonHoverFontBuilder(ButtonHoverFont font)
		{
			this.font = font;
		}
		
		#region Configuration
		
		/// <summary>
		/// Values pass straight through without checks. A negative or zero padding is stored
		/// exactly as given.
		/// </summary>
		public virtual ButtonHoverFontBuilder PaddingLeft(int value)
		{
			font.PaddingLeft = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder PaddingRight(int value)
		{
			font.PaddingRight = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Alignment(string value)
		{
			font.Alignment = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Color(string value)
		{
			font.Color = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Size(string value)
		{
			font.Size = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder TextDecoration(string value)
		{
			font.TextDecoration = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder UserData(object value)
		{
			font.UserData = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Family(string value)
		{
			font.Family = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Weight(string value)
		{
			font.Weight = value;
			return this;
		}
		
		public virtual ButtonHoverFontBuilder Style(string value)
		{
			font.Style = value;
			return this;
		}
		#endregion
	}
}
