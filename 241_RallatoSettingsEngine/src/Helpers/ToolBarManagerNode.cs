using System.Linq;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Rallato.SettingsEngine.Helpers;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// The state of the toolbar manager
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute( "_TBM_State", 
        Namespace = @"", IsNullable = false)]
    public class ToolBarManagerNode : ToolbarManagerLayoutNode
    { 
        /// <summary>
        /// The time in milliseconds to wait after clicking on a menu (that doesn't show all its items) 
        /// before opening a side menu or wait after the mouse hovers over a menu before opening it. 
        /// To disable, set to -1.
        /// </summary>
        public int ShowMenusDelay { get; set; }

        /// <summary>
        /// The time in milliseconds to wait after clicking off of a floating toolbar (or opening another menu) 
        /// before closing a fading toolbar or side menu. 
        /// This value can be changed at runtime and will take affect on any new fading being displayed.
        /// </summary>
        public int FloatingToolbarFadeDelay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if large images(32x32) should be used on menus. 
        /// This value can be changed at runtime. For Ribbon Tabs, this value is automatically adjusted
        /// based on the State property of the tab. 
        /// </summary>
        public bool UseLargeOnMenus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if large images (32x32) should be used on toolbars (not menus). 
        /// This value can be changed at runtime.
        /// </summary>
        public bool UseLargeOnToolbars { get; set; }

        /// <summary>
        /// Gets or sets value indicating if font names should be displayed using the appropriate font for that font.
        /// </summary>
        public bool ShowFontNamesInFont { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if tooltips should be displayed when hovering over controls and tools.
        /// </summary>
        public bool ShowToolTips { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if shortcut keys should be appended to the tooltip if it exists. 
        /// The shortcut will be separated from the tooltip text with a tab character. Any adjacent menus with full menus displayed
        /// </summary>
        public bool ShowShortcutsInToolTips { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if adjacent menus should be expanded to display all items.
        /// </summary>
        public bool AlwaysShowFullMenus { get; set; }

        /// <summary>
        /// Gets or sets the animation style that should be used when displaying or hiding a popup menu.
        /// </summary>
        public MenuAnimationStyle MenuAnimationStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if toolbars should be locked to prevent restoring ability to resize, move the toolbars 
        /// and allow toolbars to be reordered using a drag and drop operation at runtime.
        /// </summary>
        public bool LockToolbars { get; set; }

        /// <summary>
        /// A non type safe bank of <see cref="ToolShortcutChangeNode"/>'s for the toolbar
        /// </summary>
        public SettingsArray ShortcutChanges { get; set; }

        /// <summary>
        /// default constructor
        /// </summary>
        public ToolBarManagerNode()
        {
            ShortcutChanges = new SettingsArray();
        }

        /// <summary>
        /// Gets the state of the ultratoolbar manager
        /// </summary>
        /// <param name="utm">the manager</param>
        public ToolBarManagerNode( UltraToolbarsManager utm ) : base(utm)
        {
            ShowMenusDelay = utm.ShowFullMenusDelay;
            FloatingToolbarFadeDelay = utm.FloatingToolbarFadeDelay;
            UseLargeOnMenus = utm.UseLargeImagesOnMenu;
            UseLargeOnToolbars = utm.UseLargeImagesOnToolbar;
            ShowFontNamesInFont = utm.ShowFontNamesInFont;
            ShowToolTips = utm.ShowToolTips;
            AlwaysShowFullMenus =  !(utm.AlwaysShowMenusExpanded == DefaultableBoolean.False);
            MenuAnimationStyle = utm.MenuAnimationStyle;
            LockToolbars = utm.LockToolbars;
            ShowShortcutsInToolTips = utm.ShowShortcutsInToolTips;
            ShortcutChanges = new SettingsArray();
            foreach (var item in utm.Tools)
            {
                if (RallatoCustomizationHelper.IsShortcutCustomized(item))
                {
                    ShortcutChanges.AddItem( new ToolShortcutChangeNode(item) );
                }                
            }
            this.Value = @"PH";
            this.Key = TOOLBAR_MANAGER_NODE;
        }

        /// <summary>
        /// applies the settings to the <see cref="UltraToolbarsManager"/> instance
        /// </summary>
        /// <param name="si">the setting info based on a saved state</param>
        /// <param name="utm">the manager instance</param>
        public override void Apply(SettingInfo si, UltraToolbarsManager utm)
        {
            try
            {
                utm.ShowFullMenusDelay = ShowMenusDelay;
                utm.FloatingToolbarFadeDelay = FloatingToolbarFadeDelay;
                utm.UseLargeImagesOnMenu = UseLargeOnMenus;
                utm.UseLargeImagesOnToolbar = UseLargeOnToolbars;
                utm.ShowFontNamesInFont = ShowFontNamesInFont;
                utm.ShowToolTips = ShowToolTips;
                if (AlwaysShowFullMenus)
                {
                    utm.AlwaysShowMenusExpanded = DefaultableBoolean.True;
                }
                else
                {
                    utm.AlwaysShowMenusExpanded = DefaultableBoolean.False;
                }
                utm.MenuAnimationStyle = MenuAnimationStyle;
                utm.LockToolbars = LockToolbars;
                utm.ShowShortcutsInToolTips = ShowShortcutsInToolTips; 
                foreach (SettingsNode item in ShortcutChanges.Items_DO_NOT_USE_DIRECTLY)
                {
                    if (utm.Tools.Exists( item.Key ))
                    {
                        (item as ToolShortcutChangeNode).Apply(utm.Tools[item.Key]);
                    }
                    
                }
                base.Apply(si, utm);
            }
            catch (System.Exception ex )
            {
                log.Error( "Error applying toolbar changes : ", ex );
                foreach (UltraToolbar item in utm.Toolbars)
			    {
				
                    if (item.IsMainMenuBar )
                    {
                        item.DockedRow = 0;
                        item.DockedColumn = 0;
                        item.DockedPosition = DockedPosition.Top;
                        break;
                    }
			    }
                 
                
            }
            
        }
        /// <summary>
        /// Converts the tool-bar node to a <see cref="ToolbarManagerLayoutNode"/>, there no guarantees if anything / all or partial content transfers.
        /// </summary>
		internal ToolbarManagerLayoutNode ConvertToLayoutForm()
		{
			return new ToolbarManagerLayoutNode( this );
		}
        
    }
}
