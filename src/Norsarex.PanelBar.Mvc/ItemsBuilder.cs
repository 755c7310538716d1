/*
 * Fluent editing of an Items collection, as handed out by GroupBuilder.Items. Get and Add return
 * an ItemBuilder for the chosen or newly created item. Remove and Clear change the collection and
 * return this builder for further chaining.
 */
using System;
using System.Collections.Generic;
namespace Norsarex.PanelBar.Mvc
{
	public class ItemsBuilder
	{
		private Items items;
		
		internal ItemsBuilder(Items items)
		{
			this.items = items;
		}
		
		#region Configuration
		
		public virtual ItemsBuilder UserData(object value)
		{
			items.UserData = value;
			return this;
		}
		#endregion
		
		#region Collection
		
		/// <summary>
		/// Position and string-key lookups both delegate to the collection's own indexers.
		/// </summary>
		public virtual ItemBuilder Get(Int32 index)
		{
			return new ItemBuilder(items[index]);
		}
		
		public virtual ItemBuilder Get(String index)
		{
			return new ItemBuilder(items[index]);
		}
		
		/// <summary>
		/// The returned builder targets the item the collection creates, so chained setters
		/// configure that new item.
		/// </summary>
		public virtual ItemBuilder Add(Int32 index)
		{
			return new ItemBuilder(items.Add(index));
		}
		
		public virtual ItemBuilder Add()
		{
			return new ItemBuilder(items.Add());
		}
		
		public virtual ItemsBuilder Remove(Int32 index)
		{
			items.Remove(index);
			return this;
		}
		
		public virtual ItemsBuilder Remove(String index)
		{
			items.Remove(index);
			return this;
		}
		
		public virtual ItemsBuilder Clear()
		{
			items.Clear();
			return this;
		}
		#endregion
	}
}
