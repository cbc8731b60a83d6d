// Stand-in for Infragistics' ComboBoxTool editing: a combo whose DropDownStyle is DropDown takes typed
// text (upper- or lower-cased, up to MaxLength characters); ToolKeyPress is raised for each key typed,
// AfterToolExitEditMode when the combo loses the focus or Enter is pressed (the typed text kept as the
// tool's Text), and AfterToolCloseup when its list closes.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class ToolDropdownEventArgs : EventArgs
	{
		public ToolDropdownEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; }
	}

	public class ToolKeyPressEventArgs : KeyPressEventArgs
	{
		public ToolKeyPressEventArgs(ToolBase tool, char keyChar) : base(keyChar)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; }
	}

	public class AfterToolExitEditModeEventArgs : EventArgs
	{
		public AfterToolExitEditModeEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; }
	}

	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
	public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);
	public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);

	public partial class ComboBoxTool
	{
		public event ToolDropdownEventHandler AfterToolCloseup;
		public event ToolKeyPressEventHandler ToolKeyPress;
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode;

		public Infragistics.Win.DropDownStyle DropDownStyle { get; set; } = Infragistics.Win.DropDownStyle.DropDownList;

		public CharacterCasing CharacterCasing { get; set; } = CharacterCasing.Normal;

		/// <summary>The most characters that can be typed; 0 for no limit.</summary>
		public int MaxLength { get; set; }

		/// <summary>The value of the chosen entry of the list; null when none is chosen.</summary>
		public object Value
		{
			get
			{
				int index = SelectedIndex;
				return index < 0 ? null : ValueList.ValueListItems[index].DataValue;
			}
		}

		private static void WatchEditing(ComboBoxTool root, ToolStripComboBox item)
		{
			item.KeyPress += (s, e) =>
			{
				if (root.CharacterCasing == CharacterCasing.Upper)
					e.KeyChar = char.ToUpperInvariant(e.KeyChar);
				else if (root.CharacterCasing == CharacterCasing.Lower)
					e.KeyChar = char.ToLowerInvariant(e.KeyChar);
				if (root.MaxLength > 0 && !char.IsControl(e.KeyChar) && item.Text.Length - item.SelectionLength >= root.MaxLength)
				{
					e.Handled = true;
					return;
				}
				var args = new ToolKeyPressEventArgs(root, e.KeyChar);
				root.ToolKeyPress?.Invoke(root, args);
				e.Handled = args.Handled;
			};
			EventHandler exitEditMode = (s, e) =>
			{
				if (root.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown && item.Text != root.Text)
					root.Text = item.Text;
				root.AfterToolExitEditMode?.Invoke(root, new AfterToolExitEditModeEventArgs(root));
			};
			item.Leave += exitEditMode;
			// Enter ends the editing too (the typed text stays).
			item.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter)
					exitEditMode(s, e);
			};
			item.DropDownClosed += (s, e) => root.AfterToolCloseup?.Invoke(root, new ToolDropdownEventArgs(root));
		}
	}
}
