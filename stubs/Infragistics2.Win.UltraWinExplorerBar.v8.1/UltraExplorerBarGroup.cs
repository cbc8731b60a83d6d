// Stand-in for Infragistics' explorer bar group: a titled group whose content is a container
// control, and the bar's collection of groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public partial class UltraExplorerBarGroup
	{
		public string Text { get; set; } = string.Empty;

		public UltraExplorerBarContainerControl Container { get; set; }

		public GroupSettings Settings { get; } = new GroupSettings();

		public ItemSettings ItemSettings { get; } = new ItemSettings();

		public UltraExplorerBar ExplorerBar { get; internal set; }

		public int Index
		{
			get { return ExplorerBar == null ? -1 : ExplorerBar.Groups.IndexOf(this); }
		}

		public override string ToString()
		{
			return Text;
		}
	}

	public partial class GroupsCollection : IEnumerable<UltraExplorerBarGroup>
	{
		private readonly List<UltraExplorerBarGroup> _groups = new List<UltraExplorerBarGroup>();
		private readonly UltraExplorerBar _owner;

		internal GroupsCollection(UltraExplorerBar owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _groups.Count; }
		}

		public UltraExplorerBarGroup this[int index]
		{
			get { return _groups[index]; }
		}

		public UltraExplorerBarGroup Add(UltraExplorerBarGroup group)
		{
			group.ExplorerBar = _owner;
			_groups.Add(group);
			_owner.OnGroupsChanged();
			return group;
		}

		public void AddRange(UltraExplorerBarGroup[] groups)
		{
			foreach (UltraExplorerBarGroup group in groups)
			{
				group.ExplorerBar = _owner;
				_groups.Add(group);
			}
			_owner.OnGroupsChanged();
		}

		public int IndexOf(UltraExplorerBarGroup group)
		{
			return _groups.IndexOf(group);
		}

		public IEnumerator<UltraExplorerBarGroup> GetEnumerator()
		{
			return _groups.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _groups.GetEnumerator();
		}
	}

	/// <summary>The panel that holds a control-container group's content.</summary>
	public class UltraExplorerBarContainerControl : Panel
	{
	}

	public class GroupEventArgs : EventArgs
	{
		public GroupEventArgs(UltraExplorerBarGroup group)
		{
			Group = group;
		}

		public UltraExplorerBarGroup Group { get; }
	}

	public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

	/// <summary>
	/// The quick-customize button of the navigation pane's overflow area; a creation filter may
	/// take it out of its parent's child elements.
	/// </summary>
	public class NavigationOverflowQuickCustomizeButtonUIElement : UIElement
	{
		public NavigationOverflowQuickCustomizeButtonUIElement(UIElement parent) : base(parent, null)
		{
		}
	}

	/// <summary>The navigation pane's overflow area (the row of buttons at its foot).</summary>
	public class NavigationOverflowButtonAreaUIElement : UIElement
	{
		public NavigationOverflowButtonAreaUIElement(UIElement parent) : base(parent, null)
		{
		}
	}
}
