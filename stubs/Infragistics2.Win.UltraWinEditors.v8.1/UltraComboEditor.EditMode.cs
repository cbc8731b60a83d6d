// Stand-in for the editor settings that the presenter's setup dialogs (187) set: the combo's edit mode,
// auto-complete, limit-to-list and its drop-down style in Infragistics' terms; the picture box's border
// style; keyed editor buttons, and the drop-down button that shows a control under the editor.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public partial class UltraComboEditor
	{
		public bool AlwaysInEditMode { get; set; }

		public bool AutoComplete
		{
			get { return AutoCompleteMode != AutoCompleteMode.None; }
			set
			{
				AutoCompleteMode = value ? AutoCompleteMode.Append : AutoCompleteMode.None;
				AutoCompleteSource = value ? AutoCompleteSource.ListItems : AutoCompleteSource.None;
			}
		}

		/// <summary>Only the list's entries may be chosen (as a drop-down list).</summary>
		public bool LimitToList { get; set; }

		public bool IsInEditMode
		{
			get { return Focused; }
		}

		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
		}
	}

	public partial class UltraPictureBox
	{
		private UIElementBorderStyle borderStyle;

		/// <summary>None draws no border, Etched and the raised and inset styles draw a 3D one, the others a line.</summary>
		public new UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; Invalidate(); }
		}

		/// <summary>
		/// Draws the border on the picture's edge: the window's own border style would give the box a new window
		/// (under Mono), which loses a double click whose first click changed the border.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (borderStyle == UIElementBorderStyle.Solid || borderStyle == UIElementBorderStyle.Dotted)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.WindowFrame, borderStyle == UIElementBorderStyle.Solid ? ButtonBorderStyle.Solid : ButtonBorderStyle.Dotted);
			else if (borderStyle != UIElementBorderStyle.None && borderStyle != UIElementBorderStyle.Default)
				ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, borderStyle == UIElementBorderStyle.Etched ? Border3DStyle.Etched : borderStyle == UIElementBorderStyle.Inset ? Border3DStyle.Sunken : Border3DStyle.Raised);
		}
	}

	public partial class EditorButton
	{
		public EditorButton() { }

		public EditorButton(string key)
		{
			Key = key;
		}

		public string Key { get; set; }
	}

	public partial class EditorButtonsCollection
	{
		/// <summary>The button with this key; null when there is none.</summary>
		public EditorButton this[string key]
		{
			get
			{
				foreach (EditorButton button in this)
					if (button.Key == key)
						return button;
				return null;
			}
		}
	}

	/// <summary>An editor button whose click drops its control down under the editor; the drop-down's Tag is that editor.</summary>
	public class DropDownEditorButton : EditorButton
	{
		public DropDownEditorButton(string key) : base(key)
		{
			Button.Text = "\u25bc";
			Button.Click += delegate { DropDown(); };
		}

		public Control Control { get; set; }

		public DefaultableBoolean RightAlignDropDown { get; set; }

		public void DropDown()
		{
			if (Control == null)
				return;
			Control.Parent?.Controls.Remove(Control);
			Control.Visible = true;
			ToolStripDropDown drop = new ToolStripDropDown { AutoClose = true };
			drop.Items.Add(new ToolStripControlHost(Control) { AutoSize = false, Size = Control.Size });
			Control editor = Button.Parent ?? Button;
			drop.Tag = editor;
			Point at = RightAlignDropDown == DefaultableBoolean.True ? new Point(editor.Width - Control.Width, editor.Height) : new Point(0, editor.Height);
			drop.Show(editor, at);
		}
	}
}
