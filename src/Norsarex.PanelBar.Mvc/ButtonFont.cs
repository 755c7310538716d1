using System.ComponentModel;

namespace Norsarex.PanelBar.Mvc
{
    /// <summary>
    /// Set the default properties of the container's button font.
    /// </summary>
    internal class ButtonFont : Font
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ButtonFont(): base(1)
        {
        }

        /// <summary>
        /// Returns/sets the color of the font object.
        /// </summary>
        [Category("Appearance")]
        [Description("Returns/sets the color of the font object.")]
        [NotifyParentProperty(true)]
        [DefaultValue("#000000")]
        public override string Color
        {
            get
            {
                return base.Color;
            }
            set
            {
                base.Color = value;
            }
        }


        /// <summary>
        /// Returns/sets the size of the font object.
        /// </summary>
        [Category("Appearance")]
        [Description("Returns/sets the size of the font object.")]
        [NotifyParentProperty(true)]
        [DefaultValue("13px")]
        public override string Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        /// <summary>
        /// Returns/sets the text decoration of the font object.
        /// </summary>
        [Category("Appearance")]
        [Description("Returns/sets the text decoration of the font object.")]
        [NotifyParentProperty(true)]
        [DefaultValue("none")]
        public override string TextDecoration
        {
            get
            {
                return base.TextDecoration;
            }
            set
            {
                base.TextDecoration = value;
            }
        }

    
    }
}
