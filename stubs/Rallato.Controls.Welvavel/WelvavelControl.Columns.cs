// Stand-in for Welvavel's list control (continued): the column members that the list's layout keeps.
namespace Rallato.Controls.Welvavel
{
	public partial class OLVColumn
	{
		/// <summary>Whether the cells' text wraps onto more lines; the stand-in's rows keep one line.</summary>
		public bool WordWrap { get; set; }

		/// <summary>The column's place among the list's columns when it was last shown.</summary>
		public int LastDisplayIndex { get; set; } = -1;
	}

	public partial class WelvavelControl
	{
		/// <summary>The list itself (the control is its own ObjectListView).</summary>
		public ObjectListView ObjListView => this;

		/// <summary>Notes each column's present place in AllColumns as the place it is shown at.</summary>
		public void InitializeLastDisplayIndex()
		{
			for (int i = 0; i < AllColumns.Count; i++)
				AllColumns[i].LastDisplayIndex = i;
		}
	}
}
