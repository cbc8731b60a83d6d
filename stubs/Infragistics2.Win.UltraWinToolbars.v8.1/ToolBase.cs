// Stand-in for Infragistics' ToolBase: a tool (button, menu) defined once in the manager's Tools
// and placed on toolbars and menus as instances that share its SharedProps. The user's
// customisations (caption, image, display style, visibility, group start) are kept per instance
// and win over the defaults when the tool is drawn as a ToolStrip item.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase : KeyedSubObjectBase
	{
		private DefaultableBoolean customizedIsFirstInGroup = DefaultableBoolean.Default;
		private Image customizedImage;
		private string customizedCaption;
		private ToolDisplayStyle customizedDisplayStyle = ToolDisplayStyle.Default;
		private DefaultableBoolean customizedVisible = DefaultableBoolean.Default;

		protected ToolBase(string key) : base(key)
		{
			SharedProps = new SharedProps(this);
			InstanceProps = new InstanceProps(this);
		}

		public SharedProps SharedProps { get; private set; }

		public InstanceProps InstanceProps { get; private set; }

		/// <summary>The collection that holds this instance (the manager's, a toolbar's or a menu's).</summary>
		internal ToolsCollectionBase OwnerCollection { get; set; }

		public virtual UltraToolbarsManager ToolbarsManager
		{
			get { return OwnerCollection?.ToolbarsManager; }
		}

		#region Customized values (internal, set through the customisation helper)

		internal DefaultableBoolean CustomizedIsFirstInGroup
		{
			get { return customizedIsFirstInGroup; }
			set { customizedIsFirstInGroup = value; Changed(); }
		}

		internal Image CustomizedImage
		{
			get { return customizedImage; }
			set { customizedImage = value; Changed(); }
		}

		internal string CustomizedCaption
		{
			get { return customizedCaption; }
			set { customizedCaption = value; Changed(); }
		}

		internal ToolDisplayStyle CustomizedDisplayStyle
		{
			get { return customizedDisplayStyle; }
			set { customizedDisplayStyle = value; Changed(); }
		}

		internal DefaultableBoolean CustomizedVisible
		{
			get { return customizedVisible; }
			set { customizedVisible = value; Changed(); }
		}

		internal DefaultableBoolean CustomizedRecentlyUsed { get; set; } = DefaultableBoolean.Default;

		/// <summary>Drops every customisation of this instance.</summary>
		internal void ResetCustomizations()
		{
			customizedIsFirstInGroup = DefaultableBoolean.Default;
			customizedImage = null;
			customizedCaption = null;
			customizedDisplayStyle = ToolDisplayStyle.Default;
			customizedVisible = DefaultableBoolean.Default;
			CustomizedRecentlyUsed = DefaultableBoolean.Default;
			Changed();
		}

		#endregion

		#region Resolved values

		public string CaptionResolved
		{
			get { return string.IsNullOrEmpty(customizedCaption) ? SharedProps.Caption : customizedCaption; }
		}

		public bool VisibleResolved
		{
			get { return customizedVisible == DefaultableBoolean.Default ? SharedProps.Visible : customizedVisible == DefaultableBoolean.True; }
		}

		public bool IsFirstInGroupResolved
		{
			get { return customizedIsFirstInGroup == DefaultableBoolean.Default ? InstanceProps.IsFirstInGroup : customizedIsFirstInGroup == DefaultableBoolean.True; }
		}

		public ToolDisplayStyle DisplayStyleResolved
		{
			get { return customizedDisplayStyle == ToolDisplayStyle.Default ? ToolDisplayStyle.DefaultForToolType : customizedDisplayStyle; }
		}

		#endregion

		/// <summary>Asks the toolbar or menu that shows this instance to draw it again.</summary>
		internal void Changed()
		{
			OwnerCollection?.OnToolsChanged();
		}

		/// <summary>A new instance of this tool for a toolbar or menu: same key and shared props.</summary>
		internal virtual ToolBase CreateInstance()
		{
			ToolBase copy = (ToolBase)MemberwiseClone();
			copy.InstanceProps = new InstanceProps(copy);
			copy.OwnerCollection = null;
			copy.customizedIsFirstInGroup = DefaultableBoolean.Default;
			copy.customizedImage = null;
			copy.customizedCaption = null;
			copy.customizedDisplayStyle = ToolDisplayStyle.Default;
			copy.customizedVisible = DefaultableBoolean.Default;
			copy.CustomizedRecentlyUsed = DefaultableBoolean.Default;
			return copy;
		}

		/// <summary>The ToolStrip item that shows this instance on a toolbar or in a menu.</summary>
		internal virtual ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			ApplyLook(item, inMenu);
			item.Click += (s, e) => ToolbarsManager?.OnToolClick(this);
			return item;
		}

		internal void ApplyLook(ToolStripItem item, bool inMenu)
		{
			LinkToManagerTool();
			item.Name = Key;
			item.Text = CaptionResolved;
			item.Image = customizedImage;
			item.Tag = this;
			switch (DisplayStyleResolved)
			{
				case ToolDisplayStyle.TextOnlyAlways:
					item.DisplayStyle = ToolStripItemDisplayStyle.Text;
					break;
				case ToolDisplayStyle.TextOnlyInMenus:
					item.DisplayStyle = inMenu ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
					break;
				case ToolDisplayStyle.ImageOnlyOnToolbars:
					item.DisplayStyle = inMenu || item.Image == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
					break;
				case ToolDisplayStyle.ImageAndText:
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					break;
				default:
					item.DisplayStyle = inMenu || item.Image == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
					break;
			}
			UltraToolbarsManager manager = ToolbarsManager;
			string tip = SharedProps.ToolTipText;
			if (manager != null && manager.ShowShortcutsInToolTips && SharedProps.ShortcutResolved != Shortcut.None)
				tip = (string.IsNullOrEmpty(tip) ? CaptionResolved : tip) + "\t" + SharedProps.ShortcutResolved;
			item.ToolTipText = tip;
			if (item is ToolStripMenuItem menuItem && SharedProps.ShortcutResolved != Shortcut.None)
				menuItem.ShortcutKeys = (Keys)(int)SharedProps.ShortcutResolved;
			ApplyAppearance(item);
		}
	}

	/// <summary>What every instance of a tool shares.</summary>
	public partial class SharedProps
	{
		private readonly ToolBase owner;
		private string caption = string.Empty;
		private Shortcut customizedShortcut = Shortcut.None;

		internal SharedProps(ToolBase owner)
		{
			this.owner = owner;
		}

		public override string Caption
		{
			get { return caption; }
			set { caption = value ?? string.Empty; owner.Changed(); }
		}

		public string ToolTipText { get; set; } = string.Empty;

		public bool Visible { get; set; } = true;

		public Shortcut Shortcut { get; set; } = Shortcut.None;

		/// <summary>The user's shortcut; setting it marks the shortcut as customised.</summary>
		public Shortcut CustomizedShortcut
		{
			get { return customizedShortcut; }
			set { customizedShortcut = value; IsShortcutCustomized = true; owner.Changed(); }
		}

		internal bool IsShortcutCustomized { get; private set; }

		public Shortcut ShortcutResolved
		{
			get { return IsShortcutCustomized ? customizedShortcut : Shortcut; }
		}
	}

	/// <summary>What belongs to one placement of a tool.</summary>
	public partial class InstanceProps
	{
		private readonly ToolBase owner;
		private bool isFirstInGroup;

		internal InstanceProps(ToolBase owner)
		{
			this.owner = owner;
		}

		public bool IsFirstInGroup
		{
			get { return isFirstInGroup; }
			set { isFirstInGroup = value; owner.Changed(); }
		}
	}

	/// <summary>A push button.</summary>
	public partial class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	/// <summary>A tool that opens a menu of other tools; every instance shows the same entries.</summary>
	public partial class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key)
		{
			Tools = new ToolsCollection(this);
		}

		public ToolsCollection Tools { get; private set; }

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripDropDownItem item = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			ApplyLook(item, true);
			item.DropDownOpening += (sender, e) => OnBeforeToolDropdown();
			ToolsCollection.FillItems(item.DropDownItems, Tools, true);
			return item;
		}
	}
}
