/*
 * Fluent editing of a Groups collection. Get and Add return a GroupBuilder bound to the selected
 * or newly created group. Remove and Clear act on the collection and return this builder so
 * chaining continues at collection level.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
namespace Norsarex.PanelBar.Mvc
{
	public class GroupsBuilder
	{
		private Groups groups;
		
		internal GroupsBuilder(Groups groups)
		{
			this.groups = groups;
		}
		
		#region Configuration
		
		public virtual GroupsBuilder UserData(object value)
		{
			groups.UserData = value;
			return this;
		}
		#endregion
		
		#region Collection
		
		/// <summary>
		/// Lookups go through the collection's own indexers, one by position and one by string key.
		/// </summary>
		public virtual GroupBuilder Get(Int32 index)
		{
			return new GroupBuilder(groups[index]);
		}
		
		public virtual GroupBuilder Get(String index)
		{
			return new GroupBuilder(groups[index]);
		}
		
		/// <summary>
		/// Returns a builder for the group that the collection itself creates. Chained calls
		/// therefore configure the new group, not this collection.
		/// </summary>
		public virtual GroupBuilder Add(Int32 index)
		{
			return new GroupBuilder(groups.Add(index));
		}
		
		public virtual GroupBuilder Add()
		{
			return new GroupBuilder(groups.Add());
		}
		
		public virtual GroupsBuilder Remove(Int32 index)
		{
			groups.Remove(index);
			return this;
		}
		
		public virtual GroupsBuilder Remove(String index)
		{
			groups.Remove(index);
			return this;
		}
		
		public virtual GroupsBuilder Clear()
		{
			groups.Clear();
			return this;
		}
		
		#endregion
	}
}
