#region Using directives

using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Class that aggregates all the ui elements associated with a single instance of 
	/// a PopupMenuItem class
	/// </summary>
	public class AddRemoveButtonsUIElement : PopupMenuItemUIElement
	{
        /// <summary>
        /// Set and cleared only by the mouse enter and leave overrides; BorderStyle reads it to
        /// draw the hover border.
        /// </summary>
        private bool mouseOverElement;

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="menuItem">The related menu item</param>
		internal AddRemoveButtonsUIElement (UIElement parent, AddRemoveButtonsMenuItem menuItem) : base ( parent, menuItem ) 
		{
		}
		#endregion // Constructor

		#region BorderSides

		/// <summary>
		/// Indicates the Border3DSide(s) managed by the element.
		/// </summary>
		/// <remarks>
		/// <para class="body">If null, the <see cref="UIElement.Parent"/>'s BorderSides 
		/// are used. If that is null then <see cref="UIElement.BorderStyle"/> is ignored.</para>
		/// </remarks>
		public override System.Windows.Forms.Border3DSide BorderSides 
		{
			get 
			{
				// When MSColors is set, no sides are reported, whatever the menu state or style.
				if (this.ToolbarsManager.MSColors != null)
					return 0;
				
				QuickCustomizeTool quickCustomizeTool = this.Toolbar.QuickCustomizeTool as QuickCustomizeTool;
				// Open edges are only computed for OfficeXP while the add/remove menu is open, so
				// the entry can look joined to the dropdown.
				if ( quickCustomizeTool != null && quickCustomizeTool.IsAddRemoveButtonsMenuOpen &&
					quickCustomizeTool.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP  )
				{
					
					// The side facing the dropdown is left out; for example, Below omits Top...
					// no, Below omits Bottom, because the menu opens under the entry.
					switch ( quickCustomizeTool.DropDownLocation )
					{
						case DropDownLocation.Below:
							return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
							

						case DropDownLocation.Above:
							return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom ;
							

						case DropDownLocation.Left:
							return Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom ;
							

						case DropDownLocation.Right:
							return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom ;
							

						// Any other location falls back to the base class sides.
						default:
							return base.BorderSides;
					}

				}

				// Outside the open OfficeXP case every side is bordered.
				return Border3DSide.All;
			}
		}
		#endregion //BorderSides

		#region BorderStyle

		/// <summary>
		/// Indicates the UIElementBorderStyle for the element.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( manager == null )
					return UIElementBorderStyle.Default;

				// The null-conditional keeps a missing Toolbar from throwing; quickCustomizeTool
				// is then null and only the hover rules below apply.
				QuickCustomizeTool quickCustomizeTool = this.Toolbar?.QuickCustomizeTool as QuickCustomizeTool;

				// These style checks come before the hover test, so an open menu decides the style
				// even when the mouse is not over the entry.
				if ( manager.StyleResolved == ToolbarStyle.Office2000 )
				{
					if ( quickCustomizeTool != null && quickCustomizeTool.IsAddRemoveButtonsMenuOpen )
						return UIElementBorderStyle.Raised;
				}
				else if ( manager.StyleResolved == ToolbarStyle.OfficeXP &&
							quickCustomizeTool != null && quickCustomizeTool.IsToolbarPickerMenuOpen )
				{
					// While the toolbar picker menu is open under OfficeXP, the entry is drawn
					// without a border.
					return UIElementBorderStyle.None;
				}
				else if ( manager.MSColors != null && 
							quickCustomizeTool != null && quickCustomizeTool.IsToolbarPickerMenuOpen )
				{
					return UIElementBorderStyle.Solid;
				}

                // Hover or the active state gives Raised under Office2000 and Solid under every
                // other style.
                if (this.mouseOverElement || this.MenuItem.DrawAsActive)
                {
                    if ( manager.StyleResolved == ToolbarStyle.Office2000 )
                        return UIElementBorderStyle.Raised;

                    return UIElementBorderStyle.Solid;
                }

				return UIElementBorderStyle.None;
				
			}
		}
		#endregion //BorderStyle	

		#region OnDoubleClick
		/// <summary>
		/// Invoked when the element is double clicked.
		/// </summary>
		/// <param name="adjustableArea">Flag indicating whether the click occurred in a region that allows other elements
		/// to process the messages.</param>
		protected override void OnDoubleClick(bool adjustableArea)
		{
		}
		#endregion // OnDoubleClick

        #region OnMouseEnter
        /// <summary>
        /// Invoked when the mouse enters the element.
        /// </summary>
        protected override void OnMouseEnter()
        {
            base.OnMouseEnter();
            // Called after the base handler; the new border shows only once the element is drawn
            // again.
            this.mouseOverElement = true;
        }
        #endregion // OnMouseEnter

        #region OnMouseLeave
        /// <summary>
        /// Invoked when the mouse leaves the element.
        /// </summary>
        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            this.mouseOverElement = false;
        }
        #endregion // OnMouseLeave

        #region Toolbar
        /// <summary>
        /// Returns the <see cref="UltraToolbar"/> for the item's associated <see cref="ToolBase"/>.
        /// </summary>
        public UltraToolbarBase Toolbar
        {
            get
            {
                // Null whenever the primary context is not an AddRemoveButtonsMenuItem, so callers
                // must handle a missing toolbar.
                if (this.PrimaryContext  is AddRemoveButtonsMenuItem)
                    return ((AddRemoveButtonsMenuItem)this.PrimaryContext).Toolbar;

                return null;
            }
        }
        #endregion //Toolbar		
    }
}
