/*
 * Looks up an item anywhere in the panel bar by identifier and wraps the match in an ItemBuilder
 * for further chained configuration.
 */
using System;
using System.Web.Mvc;
namespace Norsarex.PanelBar.Mvc
{
	public class FindItemBuilder
	{
		private PanelBar panelbar;
		
		internal FindItemBuilder(PanelBar panelbar)
		{
			this.panelbar = panelbar;
		}
		
		#region Functions
		public virtual ItemBuilder Find(String identifier)
		{
			return new ItemBuilder(panelbar.FindItem(identifier));
		}
		#endregion
	}
}
