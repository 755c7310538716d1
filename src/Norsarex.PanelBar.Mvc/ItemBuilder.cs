/*
 * Fluent setters for a single Item. Each call writes one property onto the wrapped item and
 * returns this builder. Because FindItemBuilder, ItemsBuilder.Get and ItemsBuilder.Add all hand
 * out this type, the same setters work on both found items and newly added ones.
 */
namespace Norsarex.PanelBar.Mvc
{
	public class ItemBuilder
	{
		private Item item;
		
		internal ItemBuilder(Item item)
		{
			this.item = item;
		}
		
		#region Configuration
		
		public virtual ItemBuilder UserData(object value)
		{
			item.UserData = value;
			return this;
		}
		
		public virtual ItemBuilder Caption(string value)
		{
			item.Caption = value;
			return this;
		}
		
		/// <summary>
		/// URL and Target are stored as plain strings with no validation or encoding done here.
		/// </summary>
		public virtual ItemBuilder URL(string value)
		{
			item.URL = value;
			return this;
		}
		
		public virtual ItemBuilder Target(string value)
		{
			item.Target = value;
			return this;
		}
		
		public virtual ItemBuilder IconImage(string value)
		{
			item.IconImage = value;
			return this;
		}
		
		public virtual ItemBuilder IconALT(string value)
		{
			item.IconALT = value;
			return this;
		}
		
		/// <summary>
		/// The handler is kept as text, not as a delegate, and is stored exactly as supplied.
		/// </summary>
		public virtual ItemBuilder OnClick(string value)
		{
			item.OnClick = value;
			return this;
		}
		
		public virtual ItemBuilder ID(string value)
		{
			item.ID = value;
			return this;
		}
		
		public virtual ItemBuilder CaptionCssClass(string value)
		{
			item.CaptionCssClass = value;
			return this;
		}
		#endregion
	}
}
