// Stand-in for Welvavel's list control (continued): the column state saved and restored as bytes (each column's
// position, width and visibility, and the sort), the width of the preview panel beside the list, and whether
// grouped rows follow the primary sort column.
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel
{
	public partial class WelvavelControl
	{
		private int _splitDistance;

		/// <summary>Where the list ends and the preview panel begins, in pixels from the left.</summary>
		public int SplitDistance
		{
			get { return _splitDistance; }
			set
			{
				if (_splitDistance == value)
					return;
				_splitDistance = value;
				PanelWidthChanged?.Invoke(this, new SplitterEventArgs(value, 0, value, 0));
			}
		}

		public event SplitterEventHandler PanelWidthChanged;

		public bool SortGroupItemsByPrimaryColumn { get; set; } = true;

		public byte[] SaveState()
		{
			using (var stream = new MemoryStream())
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write(AllColumns.Count);
				foreach (OLVColumn column in AllColumns)
				{
					writer.Write(column.Text ?? string.Empty);
					writer.Write(Columns.Contains(column));
					writer.Write(Columns.Contains(column) ? column.DisplayIndex : -1);
					writer.Write(column.Width);
				}
				writer.Write(PrimarySortColumn == null ? -1 : AllColumns.IndexOf(PrimarySortColumn));
				writer.Write((int)PrimarySortOrder);
				return stream.ToArray();
			}
		}

		/// <summary>Puts the columns back as SaveState wrote them; false when the bytes do not fit this list's columns.</summary>
		public bool RestoreState(byte[] state)
		{
			ColumnState[] columns;
			int sortColumn;
			SortOrder sortOrder;
			if (!ReadState(state, out columns, out sortColumn, out sortOrder) || columns.Length != AllColumns.Count)
				return false;
			BeginUpdate();
			try
			{
				Columns.Clear();
				foreach (var entry in columns.Select((c, i) => new { c, column = AllColumns[i] }).Where(x => x.c.Visible).OrderBy(x => x.c.DisplayIndex))
				{
					entry.column.Width = entry.c.Width;
					Columns.Add(entry.column);
				}
				for (int i = 0; i < columns.Length; i++)
				{
					if (!columns[i].Visible)
						AllColumns[i].Width = columns[i].Width;
				}
				PrimarySortColumn = sortColumn >= 0 && sortColumn < AllColumns.Count ? AllColumns[sortColumn] : null;
				PrimarySortOrder = sortOrder;
			}
			finally
			{
				EndUpdate();
			}
			return true;
		}

		/// <summary>True when the two states differ in more than column widths: the columns shown, their order or the sort.</summary>
		public bool AreThereSignificantDiffernecesInRestoreStates(byte[] first, byte[] second)
		{
			ColumnState[] a, b;
			int sortA, sortB;
			SortOrder orderA, orderB;
			bool readA = ReadState(first, out a, out sortA, out orderA);
			bool readB = ReadState(second, out b, out sortB, out orderB);
			if (!readA || !readB)
				return readA != readB;
			if (a.Length != b.Length || sortA != sortB || orderA != orderB)
				return true;
			return a.Where((c, i) => c.Text != b[i].Text || c.Visible != b[i].Visible || c.DisplayIndex != b[i].DisplayIndex).Any();
		}

		private struct ColumnState
		{
			public string Text;
			public bool Visible;
			public int DisplayIndex;
			public int Width;
		}

		private static bool ReadState(byte[] state, out ColumnState[] columns, out int sortColumn, out SortOrder sortOrder)
		{
			columns = null;
			sortColumn = -1;
			sortOrder = SortOrder.None;
			if (state == null || state.Length == 0)
				return false;
			try
			{
				using (var reader = new BinaryReader(new MemoryStream(state)))
				{
					columns = new ColumnState[reader.ReadInt32()];
					for (int i = 0; i < columns.Length; i++)
					{
						columns[i] = new ColumnState { Text = reader.ReadString(), Visible = reader.ReadBoolean(), DisplayIndex = reader.ReadInt32(), Width = reader.ReadInt32() };
					}
					sortColumn = reader.ReadInt32();
					sortOrder = (SortOrder)reader.ReadInt32();
				}
				return true;
			}
			catch (EndOfStreamException)
			{
				return false;
			}
		}
	}
}
