/*
 * Fluent wrapper over an ItemHoverFont, offering the same ten settings as ItemFontBuilder in a
 * different order. Each setter writes straight to the wrapped hover font and returns this builder.
 * The target is fixed at construction, so no final commit call is needed.
 */
namespace Norsarex.PanelBar.Mvc
{
	public class ItemHoverFontBuilder
	{
		/// <summary>
		/// Set only by the internal constructor; all chained calls here mutate this one hover font.
		/// </summary>
		private ItemHoverFont font;
		
		internal ItemHoverFontBuilder(ItemHoverFont font)
		{
			this.font = font;
		}
		
		#region Configuration
		
		/// <summary>
		/// Padding values pass through unchecked. Text settings such as Color or Family are stored
		/// verbatim as strings.
		/// </summary>
		public virtual ItemHoverFontBuilder PaddingLeft(int value)
		{
			font.PaddingLeft = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder PaddingRight(int value)
		{
			font.PaddingRight = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Alignment(string value)
		{
			font.Alignment = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Color(string value)
		{
			font.Color = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Size(string value)
		{
			font.Size = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder TextDecoration(string value)
		{
			font.TextDecoration = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder UserData(object value)
		{
			font.UserData = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Family(string value)
		{
			font.Family = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Weight(string value)
		{
			font.Weight = value;
			return this;
		}
		
		public virtual ItemHoverFontBuilder Style(string value)
		{
			font.Style = value;
			return this;
		}
		#endregion
	}
}
