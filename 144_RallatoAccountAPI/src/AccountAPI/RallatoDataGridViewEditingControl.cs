/*
 * Lets a DataGridView cell edit its value in the inherited textBox, by implementing
 * IDataGridViewEditingControl over it. Text, formatted value, style and length limit all pass
 * straight through to that text box. Any text change marks the grid's current cell dirty. The base
 * class's done and cancel events are turned into Enter and Escape keystrokes so the grid commits
 * or cancels the edit. The grid must set EditingControlDataGridView before the text changes, or
 * OnTextChanged dereferences null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;

namespace AccountAPI
{
	public class RallatoDataGridViewEditingControl : RallatoEditingControl, IDataGridViewEditingControl
	{
		private DataGridView m_DataGridView;
		private bool m_bValueChanged;
		private int m_iRowIndex;

		public RallatoDataGridViewEditingControl()
		{
		}

		#region IDataGridViewEditingControl Members

		public override string Text
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}

		public object EditingControlFormattedValue
		{
			get { return Text; }
			set
			{
				// Non-string values are ignored and leave the text unchanged.
				if(value is string)
				{	Text = (string) value;}
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			textBox.Font = dataGridViewCellStyle.Font;
			textBox.ForeColor = dataGridViewCellStyle.ForeColor;
			textBox.BackColor = dataGridViewCellStyle.BackColor;
			// Folds the nine cell alignments into three; for example MiddleRight becomes Right,
			// and the Left variants and NotSet fall through to Left.
			switch (dataGridViewCellStyle.Alignment)
			{
				case DataGridViewContentAlignment.TopCenter:
				case DataGridViewContentAlignment.MiddleCenter:
				case DataGridViewContentAlignment.BottomCenter:
					textBox.TextAlign = HorizontalAlignment.Center;
					break;
				case DataGridViewContentAlignment.TopRight:
				case DataGridViewContentAlignment.MiddleRight:
				case DataGridViewContentAlignment.BottomRight:
					textBox.TextAlign = HorizontalAlignment.Right;
					break;
				default:
					textBox.TextAlign = HorizontalAlignment.Left;
					break;
			}
		}

		public int EditingControlRowIndex
		{
			get { return m_iRowIndex; }
			set { m_iRowIndex = value; }
		}

		public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
		{
			// Masking off the modifiers makes Shift+Left count as Left. Navigation keys stay with
			// the editor for caret movement; other keys reach it only when the grid does not claim
			// them.
			Keys keyCode = key & Keys.KeyCode;
			switch (keyCode)
			{
				case (Keys.Down):
				case (Keys.Up):
				case (Keys.Left):
				case (Keys.Right):
				case (Keys.PageUp):
				case (Keys.PageDown):
				case (Keys.Home):
				case (Keys.End):
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// A key press reaching this control replaces the whole text with that single character
			// and puts the caret after it.
			textBox.Text = e.KeyChar.ToString();
			textBox.SelectionStart = 1;
			textBox.SelectionLength = 0;
			base.OnKeyPress (e);
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			if(selectAll)
			{	textBox.SelectAll(); }
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		public DataGridView EditingControlDataGridView
		{
			get { return m_DataGridView; }
			set { m_DataGridView = value; }
		}

		public bool EditingControlValueChanged
		{
			set { m_bValueChanged = value; }
			get { return m_bValueChanged; }
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}
		#region Text Changed

		protected override void OnTextChanged(EventArgs e)
		{
			// Setting the flag and notifying the grid records a pending value, so the grid commits
			// it when editing ends.
			m_bValueChanged = true;
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnTextChanged(e);
		}
		#endregion

		#endregion

		protected override void OnDoneEditing(EventArgs e)
		{
			// The keystroke goes to the focused window: Enter commits the cell edit and Escape
			// cancels it.
			SendKeys.Send("{ENTER}");
		}

		protected override void OnCancelEditing(EventArgs e)
		{
			SendKeys.Send("{ESC}");
		}

		public int MaxInputLength
		{
			get { return textBox.MaxLength; }
			set { textBox.MaxLength = value; }
		}

	}
}
