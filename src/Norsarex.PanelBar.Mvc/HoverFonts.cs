/*
 * Defines two hover-state subclasses of Font that differ only in the number passed to the base
 * constructor and in the design-time defaults they declare. Every override just forwards to the
 * matching Font property, so storage and behaviour stay in Font and only the attributes change.
 * Padding and alignment are hidden from editor completion and property grids, while color, size
 * and decoration each get their own declared default.
 */
using System.ComponentModel;

namespace Norsarex.PanelBar.Mvc
{
	internal class ItemHoverFont : Font {
		/// <summary>
		/// The argument goes unchanged to the Font constructor; ButtonHoverFont passes 4 here
		/// instead.
		/// </summary>
		public ItemHoverFont() : base(3)
		{
		}
		
		/// <summary>
		/// Hidden from the property grid and editor completion only; code can still get and set it
		/// through Font.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int PaddingLeft {
			get { return (base.PaddingLeft); }
			set { base.PaddingLeft = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int PaddingRight {
			get { return (base.PaddingRight); }
			set { base.PaddingRight = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override string Alignment {
			get { return (base.Alignment); }
			set { base.Alignment = value; }
		}
		
		/// <summary>
		/// DefaultValue only tells designers which value counts as the default for reset and
		/// serialization; it does not assign #ffffff, so the real starting value comes from Font.
		/// </summary>
		[Category("Appearance"), Description("Returns/sets the color of the font object."), NotifyParentProperty(true), DefaultValue("#ffffff")]
		public override string Color {
			get { return (base.Color); }
			set { base.Color = value; }
		}
		
		[Category("Appearance"), Description("Returns/sets the size of the font object."), NotifyParentProperty(true), DefaultValue("11px")]
		public override string Size {
			get { return (base.Size); }
			set { base.Size = value; }
		}
		
		[Category("Appearance"), Description("Returns/sets the text decoration of the font object."), NotifyParentProperty(true), DefaultValue("underline")]
		public override string TextDecoration {
			get { return (base.TextDecoration); }
			set { base.TextDecoration = value; }
		}
	}

	internal class ButtonHoverFont : Font {
		/// <summary>
		/// Same pattern as ItemHoverFont, with defaults #000000, 13px and none.
		/// </summary>
		public ButtonHoverFont() : base(4)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int PaddingLeft {
			get { return (base.PaddingLeft); }
			set { base.PaddingLeft = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int PaddingRight {
			get { return (base.PaddingRight); }
			set { base.PaddingRight = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override string Alignment {
			get { return (base.Alignment); }
			set { base.Alignment = value; }
		}
		
		[Category("Appearance"), Description("Returns/sets the color of the font object."), NotifyParentProperty(true), DefaultValue("#000000")]
		public override string Color {
			get { return (base.Color); }
			set { base.Color = value; }
		}
		
		[Category("Appearance"), Description("Returns/sets the size of the font object."), NotifyParentProperty(true), DefaultValue("13px")]
		public override string Size {
			get { return (base.Size); }
			set { base.Size = value; }
		}
		
		[Category("Appearance"), Description("Returns/sets the text decoration of the font object."), NotifyParentProperty(true), DefaultValue("none")]
		public override string TextDecoration {
			get { return (base.TextDecoration); }
			set { base.TextDecoration = value; }
		}
	}

}
