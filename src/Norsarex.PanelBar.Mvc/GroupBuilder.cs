/*
 * Fluent configuration of a single Group. Setters write directly to the wrapped group and return
 * this builder. Items hands the group's own Items collection to a callback you supply, so nested
 * item setup happens in place in the middle of a chain.
 */
using System;
using System.Web.Mvc;
namespace Norsarex.PanelBar.Mvc
{
	public class GroupBuilder
	{
		private Group group;
		
		internal GroupBuilder(Group group)
		{
			this.group = group;
		}
		
		#region Configuration
		
		public virtual GroupBuilder UserData(object value)
		{
			group.UserData = value;
			return this;
		}
		
		public virtual GroupBuilder Caption(string value)
		{
			group.Caption = value;
			return this;
		}
		
		public virtual GroupBuilder ButtonImage(string value)
		{
			group.ButtonImage = value;
			return this;
		}
		
		public virtual GroupBuilder OnClick(string value)
		{
			group.OnClick = value;
			return this;
		}
		
		/// <summary>
		/// Expanded is the only boolean setting here. The caption, image, click handler and HTML
		/// fragments are all strings stored verbatim.
		/// </summary>
		public virtual GroupBuilder Expanded(bool value)
		{
			group.Expanded = value;
			return this;
		}
		
		public virtual GroupBuilder ID(string value)
		{
			group.ID = value;
			return this;
		}
		
		public virtual GroupBuilder CaptionCssClass(string value)
		{
			group.CaptionCssClass = value;
			return this;
		}
		
		public virtual GroupBuilder HtmlAboveItems(string value)
		{
			group.HtmlAboveItems = value;
			return this;
		}
		
		public virtual GroupBuilder HtmlBelowItems(string value)
		{
			group.HtmlBelowItems = value;
			return this;
		}
		
		#endregion
		
		#region Functions
		
		/// <summary>
		/// The callback runs once, synchronously, before this method returns. Its ItemsBuilder
		/// wraps group.Items itself, so items added or removed inside it change this group
		/// directly.
		/// </summary>
		public virtual GroupBuilder Items(Action<ItemsBuilder> items)
		{
			items(new ItemsBuilder(group.Items));
            return this;
        }
        #endregion
    }
}
