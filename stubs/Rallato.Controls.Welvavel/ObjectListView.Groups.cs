// Stand-in for Welvavel's ObjectListView (see ObjectListView.cs): rows grouped by the sort column's value
// (ShowGroups), with the grouping events that let a form order the groups and set their headers, and the
// few list and column members that the ledger windows (144) set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	/// <summary>A group of rows: its key, header, task link text and rows.</summary>
	public partial class OLVGroup
	{
		public OLVGroup(object key, string header)
		{
			Key = key;
			Header = header;
		}

		public object Key { get; }
		public string Header { get; set; }
		public string Task { get; set; } = string.Empty;
		public List<OLVListItem> Items { get; } = new List<OLVListItem>();
		public object Tag { get; set; }

		/// <summary>Whether the group's rows are folded away; kept as set (the stand-in draws every row).</summary>
		public bool Collapsed { get; set; }
	}

	/// <summary>How a list is grouped: the column grouped by, the sort orders and the comparers a handler may hand in.</summary>
	public class GroupingParameters
	{
		public GroupingParameters(OLVColumn groupByColumn, SortOrder primarySortOrder, SortOrder secondarySortOrder)
		{
			GroupByColumn = groupByColumn;
			PrimarySort = groupByColumn;
			PrimarySortOrder = primarySortOrder;
			GroupByOrder = primarySortOrder;
			SecondarySortOrder = secondarySortOrder;
		}

		public OLVColumn GroupByColumn { get; }
		public OLVColumn PrimarySort { get; }
		public SortOrder PrimarySortOrder { get; }
		/// <summary>The order of the groups.</summary>
		public SortOrder GroupByOrder { get; }
		public SortOrder SecondarySortOrder { get; }
		public IComparer<OLVGroup> GroupComparer { get; set; }
		public IComparer<OLVListItem> ItemComparer { get; set; }
	}

	public class CreateGroupsEventArgs : EventArgs
	{
		public CreateGroupsEventArgs(GroupingParameters parameters)
		{
			Parameters = parameters;
		}

		public GroupingParameters Parameters { get; }
		public IList<OLVGroup> Groups { get; set; } = new List<OLVGroup>();
		public bool Canceled { get; set; }
	}

	public class GroupTaskClickedEventArgs : EventArgs
	{
		public GroupTaskClickedEventArgs(OLVGroup group)
		{
			Group = group;
		}

		public OLVGroup Group { get; }
	}

	public partial class OLVColumn
	{
		private Dictionary<string, int> _groupieIndex;
		private string[] _groupieDescriptions;
		private string[] _groupieTasks;

		public bool ShowTextInHeader { get; set; } = true;

		/// <summary>
		/// Names the groups of this column: a row whose value's text equals values[i] goes under
		/// descriptions[i], with tasks[i] as its task link.
		/// </summary>
		public void MakeGroupies(object[] values, string[] descriptions, string[] subtitles, string[] imageKeys, string[] tasks)
		{
			_groupieIndex = new Dictionary<string, int>();
			for (int i = 0; i < values.Length; i++)
			{
				_groupieIndex[Convert.ToString(values[i])] = i + (descriptions.Length > values.Length ? descriptions.Length - values.Length : 0);
			}
			_groupieDescriptions = descriptions;
			_groupieTasks = tasks;
		}

		/// <summary>
		/// Groups the rows by ranges of this column's value: a value below values[0] goes under
		/// descriptions[0], one from values[i] up to values[i + 1] under descriptions[i + 1].
		/// </summary>
		public void MakeGroupies<T>(T[] values, string[] descriptions) where T : IComparable
		{
			GroupKeyGetter = rowObject =>
			{
				object value = GetValue(rowObject);
				int index = 0;
				while (index < values.Length && value != null && values[index].CompareTo(Convert.ChangeType(value, typeof(T))) <= 0)
					index++;
				return index;
			};
			_groupieIndex = Enumerable.Range(0, descriptions.Length).ToDictionary(i => i.ToString(), i => i);
			_groupieDescriptions = descriptions;
			_groupieTasks = null;
		}

		/// <summary>The group's header and task: from the groupies, then from GroupKeyToTitleConverter, given the first row's key.</summary>
		internal void NameGroup(OLVGroup group)
		{
			int index;
			if (_groupieIndex != null && _groupieIndex.TryGetValue(Convert.ToString(group.Key), out index))
			{
				if (index < _groupieDescriptions.Length && !string.IsNullOrEmpty(_groupieDescriptions[index]))
					group.Header = _groupieDescriptions[index];
				if (_groupieTasks != null && index < _groupieTasks.Length)
					group.Task = _groupieTasks[index] ?? string.Empty;
			}
			if (GroupKeyToTitleConverter != null && group.Items.Count > 0)
			{
				object row = group.Items[0].RowObject;
				group.Header = GroupKeyToTitleConverter(GroupKeyGetter != null ? GroupKeyGetter(row) : GetValue(row));
			}
		}
	}

	public partial class ObjectListView
	{
		private bool _raisingGroupEvents;

		public event EventHandler<CreateGroupsEventArgs> BeforeCreatingGroups;
		public event EventHandler<CreateGroupsEventArgs> AboutToCreateGroups;
		public event EventHandler<CreateGroupsEventArgs> AfterCreatingGroups;
		public event EventHandler<GroupTaskClickedEventArgs> GroupTaskClicked;

		/// <summary>The groups of the last grouping, in their order.</summary>
		public IList<OLVGroup> OLVGroups { get; private set; } = new List<OLVGroup>();

		public bool PrintGrandTotals { get; set; }
		public bool CellEditTabChangesRows { get; set; }
		public bool HighlightSelectedItemWhenDisabled { get; set; }

		/// <summary>Opens the editor of the item's cell in that column, as a click on an editable cell does.</summary>
		public void EditSubItem(ListViewItem item, int subItemIndex)
		{
			if (item == null || subItemIndex < 0 || subItemIndex >= item.SubItems.Count)
				return;
			System.Drawing.Rectangle bounds = item.SubItems[subItemIndex].Bounds;
			StartCellEdit(new System.Drawing.Point(bounds.Left + 2, bounds.Top + 2));
		}

		/// <summary>
		/// Puts the rows into groups by the primary sort column's text when ShowGroups is set: the
		/// grouping events may cancel, order the groups and rows, and rename the groups.
		/// </summary>
		private void BuildGroups()
		{
			Groups.Clear();
			OLVGroups = new List<OLVGroup>();
			OLVColumn column = AlwaysGroupByColumn ?? PrimarySortColumn ?? Columns.OfType<OLVColumn>().FirstOrDefault();
			if (!ShowGroups || column == null)
				return;
			var args = new CreateGroupsEventArgs(new GroupingParameters(column, PrimarySortOrder, SortOrder.Ascending));
			bool raise = !_raisingGroupEvents;
			_raisingGroupEvents = true;
			try
			{
				if (raise)
					BeforeCreatingGroups?.Invoke(this, args);
				if (args.Canceled)
					return;
				List<OLVGroup> groups = Items.OfType<OLVListItem>()
					.GroupBy(i => column.GetGroupKey(i.RowObject))
					.Select(g =>
					{
						// The key is what the column's GroupKeyGetter gives (rows are grouped by its text).
						object key = column.GroupKeyGetter != null ? column.GroupKeyGetter(g.First().RowObject) : g.Key;
						var group = new OLVGroup(key, g.Key);
						group.Items.AddRange(g);
						column.NameGroup(group);
						return group;
					}).ToList();
				if (args.Parameters.GroupComparer != null)
					groups.Sort(args.Parameters.GroupComparer);
				else if (PrimarySortOrder == SortOrder.Descending)
					groups.Reverse();
				if (args.Parameters.ItemComparer != null)
					groups.ForEach(g => g.Items.Sort(args.Parameters.ItemComparer));
				args.Groups = groups;
				if (raise)
					AboutToCreateGroups?.Invoke(this, args);
				if (args.Canceled)
					return;
				foreach (OLVGroup group in groups)
				{
					var listGroup = new ListViewGroup(ShowItemCountOnGroups ? group.Header + " (" + group.Items.Count + ")" : group.Header);
					Groups.Add(listGroup);
					group.Items.ForEach(i => i.Group = listGroup);
				}
				OLVGroups = groups;
				if (raise)
					AfterCreatingGroups?.Invoke(this, args);
			}
			finally
			{
				if (raise)
					_raisingGroupEvents = false;
			}
		}
	}
}

namespace Rallato.Controls.Welvavel
{
	/// <summary>The key handling of money cells (the stand-in's cell editors take the keys as they come).</summary>
	public class MoneyCellEditKeyEngine : CellEditKeyEngine
	{
	}
}
