// Stand-in for Infragistics' UltraExplorerBar, drawn as an Outlook navigation pane: the active
// group's title on top, its container control filling the middle, one header button per group
// below it, and the overflow area with its quick-customize button at the foot. A header click makes
// that group active and raises GroupClick. The creation filter is asked before the overflow area's
// child elements are used, so it may take the quick-customize button out.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class UltraExplorerBar : Control, ISupportInitialize
	{
		private const int HeaderHeight = 26;
		private readonly Label _title = new Label();
		private readonly Panel _headers = new Panel();
		private readonly Panel _overflow = new Panel();
		private UltraExplorerBarGroup _activeGroup;
		private bool _initializing;

		public UltraExplorerBar()
		{
			Groups = new GroupsCollection(this);
			_title.Dock = DockStyle.Top;
			_title.Height = HeaderHeight;
			_title.Font = new Font(Font, FontStyle.Bold);
			_title.TextAlign = ContentAlignment.MiddleLeft;
			_headers.Dock = DockStyle.Bottom;
			_overflow.Dock = DockStyle.Bottom;
			_overflow.Height = HeaderHeight;
			Controls.Add(_title);
			Controls.Add(_headers);
			Controls.Add(_overflow);
		}

		public event GroupClickEventHandler GroupClick;

		public GroupsCollection Groups { get; }

		public GroupSettings GroupSettings { get; } = new GroupSettings();

		public ItemSettings ItemSettings { get; } = new ItemSettings();

		public Appearance Appearance { get; set; }

		public Appearance NavigationOverflowButtonAreaAppearance { get; set; }

		public Appearance NavigationSplitterAppearance { get; set; }

		public bool NavigationAllowGroupReorder { get; set; } = true;

		public bool ShowDefaultContextMenu { get; set; } = true;

		public DefaultableBoolean UseLargeGroupHeaderImages { get; set; }

		public UltraExplorerBarStyle Style { get; set; }

		public UltraExplorerBarViewStyle ViewStyle { get; set; }

		public IUIElementCreationFilter CreationFilter
		{
			get { return _creationFilter; }
			set { _creationFilter = value; BuildOverflowArea(); }
		}
		private IUIElementCreationFilter _creationFilter;

		public UltraExplorerBarGroup ActiveGroup
		{
			get { return _activeGroup; }
			set
			{
				if (_activeGroup == value)
					return;
				_activeGroup = value;
				ShowActiveGroup();
			}
		}

		public void BeginInit()
		{
			_initializing = true;
		}

		public void EndInit()
		{
			_initializing = false;
			OnGroupsChanged();
		}

		internal void OnGroupsChanged()
		{
			if (_initializing)
				return;
			_headers.Controls.Clear();
			for (int i = Groups.Count - 1; i >= 0; i--)
			{
				UltraExplorerBarGroup group = Groups[i];
				Button header = new Button();
				header.Text = group.Text;
				header.Dock = DockStyle.Top;
				header.Height = HeaderHeight;
				header.TextAlign = ContentAlignment.MiddleLeft;
				header.Tag = group;
				header.Click += Header_Click;
				_headers.Controls.Add(header);
			}
			_headers.Height = HeaderHeight * Groups.Count;
			if (_activeGroup == null && Groups.Count > 0)
				_activeGroup = Groups[0];
			ShowActiveGroup();
			BuildOverflowArea();
		}

		/// <summary>Clicks the header of a group, as the user does.</summary>
		public void PerformGroupClick(UltraExplorerBarGroup group)
		{
			ActiveGroup = group;
			GroupClick?.Invoke(this, new GroupEventArgs(group));
		}

		private void Header_Click(object sender, EventArgs e)
		{
			PerformGroupClick((UltraExplorerBarGroup)((Control)sender).Tag);
		}

		private void ShowActiveGroup()
		{
			if (_initializing)
				return;
			_title.Text = _activeGroup == null ? string.Empty : _activeGroup.Text;
			foreach (UltraExplorerBarGroup group in Groups)
			{
				if (group.Container == null)
					continue;
				bool active = group == _activeGroup;
				if (active)
				{
					group.Container.Dock = DockStyle.Fill;
					group.Container.Visible = true;
					group.Container.BringToFront();
				}
				else
				{
					group.Container.Visible = false;
				}
			}
			ShowItems();
		}

		private void BuildOverflowArea()
		{
			NavigationOverflowButtonAreaUIElement area = new NavigationOverflowButtonAreaUIElement(null);
			NavigationOverflowQuickCustomizeButtonUIElement quickCustomize = new NavigationOverflowQuickCustomizeButtonUIElement(area);
			area.ChildElements.Add(quickCustomize);
			if (_creationFilter != null)
			{
				_creationFilter.BeforeCreateChildElements(area);
				foreach (UIElement child in area.ChildElements.ToArray())
					_creationFilter.BeforeCreateChildElements(child);
				_creationFilter.AfterCreateChildElements(area);
			}
			_overflow.Controls.Clear();
			if (area.ChildElements.Contains(quickCustomize))
			{
				Button button = new Button();
				button.Text = "\u00bb";
				button.Width = HeaderHeight;
				button.Dock = DockStyle.Right;
				_overflow.Controls.Add(button);
			}
		}
	}
}
