/*
 * Dialog for choosing which toolbar items are shown and in what order, with available items in the
 * left list box and toolbar items in the right one. The constructor copies the default and current
 * item lists and fills both boxes, showing every item with empty Text as a "-----Separator-----"
 * string. Add, Remove, Up, Down and Default only change the list boxes. OK rebuilds
 * _currentToolStripItems from the right-hand box, while Cancel empties both boxes and leaves the
 * copied lists as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.ApptList
{
	public partial class CustomizeToolbar : Form
	{
		/// <summary>
		/// Copies of the constructor's lists, so clearing _currentToolStripItems on OK leaves the
		/// caller's list untouched; after OK it holds the chosen order.
		/// </summary>
		public List<ToolStripItem> _defaultToolStripItems;
		public List<ToolStripItem> _currentToolStripItems;
		#region Constructors

		public CustomizeToolbar(List<ToolStripItem> _defaultToolbarList, List<ToolStripItem> _currentToolbarList)
		{
			InitializeComponent();
			VisibleButtons.DisplayMember = "Text";
			HiddenButtons.DisplayMember = "Text";
			SetDefaultToolbarList(_defaultToolbarList);
			SetCurrentToolbarList(_currentToolbarList);
			SetupCustomizeToolbarDialog();
		}
		#endregion

		#region Setup Methods
		private void SetupCustomizeToolbarDialog()
		{
			//Populate the hidden list with the remaining buttons if any!
			HiddenButtons.Items.Add("-----Separator-----");
			for (int i = 0; i < _defaultToolStripItems.Count; i++)
			{
				ToolStripItem item = _defaultToolStripItems[i];
				// A default item is offered only if IndexOf cannot find it on the current toolbar
				// and it is not a separator; the one separator entry above stands for all
				// separators.
				if ((_currentToolStripItems.IndexOf(item) == -1) &&
				    (item.Text != ""))
				{
					HiddenButtons.Items.Add(item);
				}
			}
			//Populate the toolbar with the buttons
			for (int i = 0; i < _currentToolStripItems.Count; i++)
			{
				// Empty Text marks a separator, shown as the placeholder string that
				// SaveCurrentToolbarButtonList later recognises.
				if (_currentToolStripItems[i].Text == "")
				{
					VisibleButtons.Items.Add("-----Separator-----");
				}
				else
				{
					ToolStripItem item = _currentToolStripItems[i];
					VisibleButtons.Items.Add(item);
				}
			}
			UpButton.Enabled = false;
			Downbutton.Enabled = true;
			// Setting index 0 throws if the list is empty; the hidden list always holds the
			// separator, but the visible list is only selected when it has a current item.
			HiddenButtons.SelectedIndex = 0;
			if (VisibleButtons.Items.Count > 0)
			{
				VisibleButtons.SelectedIndex = 0;
			}
			VisibleButtons.Focus();
		}

		private void SetDefaultToolbarList(List<ToolStripItem> _defaultToolbarList)
		{
			_defaultToolStripItems = new List<ToolStripItem>();
			for (int i = 0; i < _defaultToolbarList.Count; i++)
			{
				_defaultToolStripItems.Add(_defaultToolbarList[i]);
			}
		}

		private void SetCurrentToolbarList(List<ToolStripItem> _currentToolbarList)
		{
			_currentToolStripItems = new List<ToolStripItem>();
			for (int i = 0; i < _currentToolbarList.Count; i++)
			{
				_currentToolStripItems.Add(_currentToolbarList[i]);
			}
		}
		#endregion

		#region Column Manipulation Methods

		private void SaveCurrentToolbarButtonList()
		{
			// Separators become new ToolStripSeparator objects, while other entries are the same
			// ToolStripItem objects that were passed in.
			_currentToolStripItems.Clear();
			for (int i = 0; i < VisibleButtons.Items.Count; i++)
			{
				if (VisibleButtons.Items[i].ToString() == "-----Separator-----")
				{
					var tss = new ToolStripSeparator();
					_currentToolStripItems.Add(tss);
				}
				else
				{
					ToolStripItem _item = (ToolStripItem)VisibleButtons.Items[i];
					_currentToolStripItems.Add(_item);
				}
			}
		}
		#endregion

		#region Events

		private void OKButton_Click(object sender, EventArgs e)
		{
			SaveCurrentToolbarButtonList();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			CancelButtonListChanges();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void DefaultButton_Click(object sender, EventArgs e)
		{
			ResetButtonListDefaults();
		}

		private void UpButton_Click(object sender, EventArgs e)
		{
			MoveButtonItemUp();
		}

		private void Downbutton_Click(object sender, EventArgs e)
		{
			MoveButtonItemDown();
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			MoveButtonIntoList();
		}

		private void RemoveButton_Click(object sender, EventArgs e)
		{
			HideButtonItem();
		}
		#endregion

		#region Actions
		private void CancelButtonListChanges()
		{
			// Only the boxes are cleared; _currentToolStripItems keeps the constructor's copy.
			VisibleButtons.Items.Clear();
			HiddenButtons.Items.Clear();
		}

		private void ResetButtonListDefaults()
		{
			VisibleButtons.Items.Clear();
			HiddenButtons.Items.Clear();
			// Every default item goes back on the toolbar, so the available list holds only the
			// separator entry.
			HiddenButtons.Items.Add("-----Separator-----");
			for (int i = 0; i < _defaultToolStripItems.Count; i++)
			{
				ToolStripItem item = _defaultToolStripItems[i];
				if (_defaultToolStripItems[i].Text == "")
				{
					VisibleButtons.Items.Add("-----Separator-----");
				}
				else
				{
					VisibleButtons.Items.Add(item);
				}
			}
			UpButton.Enabled = false;
			Downbutton.Enabled = true;
			HiddenButtons.SelectedIndex = 0;
			VisibleButtons.SelectedIndex = 0;
			VisibleButtons.Focus();
		}

		private void MoveButtonItemUp()
		{
			int index = VisibleButtons.SelectedIndex;
			if (index > 0)
			{
				// Inserting a copy above and then removing the original, now at index + 1, swaps
				// it with its upper neighbour: [A, B, C] with B selected gives [B, A, B, C], then
				// [B, A, C].
				VisibleButtons.Items.Insert(index - 1, VisibleButtons.Items[index]);
				VisibleButtons.Items.RemoveAt(index + 1);
				VisibleButtons.SelectedIndex = index - 1;
			}
			if (VisibleButtons.SelectedIndex < (VisibleButtons.Items.Count - 1))
			{
				UpButton.Enabled = true;
				Downbutton.Enabled = true;
			}
			if (VisibleButtons.SelectedIndex <= 0)
			{
				UpButton.Enabled = false;
			}
		}

		private void MoveButtonItemDown()
		{
			int index = VisibleButtons.SelectedIndex;
			// index < Count - 1 keeps index + 2 no larger than Count, so the Insert is valid: [A,
			// B, C] with A selected gives [A, B, A, C], then [B, A, C].
			if ((index != -1) && (index < (VisibleButtons.Items.Count - 1)))
			{
				VisibleButtons.Items.Insert(index + 2, VisibleButtons.Items[index]);
				VisibleButtons.SelectedIndex = index + 2;
				VisibleButtons.Items.RemoveAt(index);
			}

			//Updating UP Down Panel...
			if (VisibleButtons.SelectedIndex > 0)
			{
				UpButton.Enabled = true;
				Downbutton.Enabled = true;
			}
			if (VisibleButtons.SelectedIndex >= (VisibleButtons.Items.Count - 1))
			{
				Downbutton.Enabled = false;
			}
		}

		private void HideButtonItem()
		{
			int index = VisibleButtons.SelectedIndex;
			if (index != -1)
			{
				// Separators are dropped, not moved, because the available list already holds a
				// reusable separator entry.
				if (VisibleButtons.Items[index].ToString() != "-----Separator-----")
				{
					HiddenButtons.Items.Add(VisibleButtons.Items[index]);
				}
				VisibleButtons.Items.RemoveAt(index);
				if (VisibleButtons.Items.Count != 0)
				{
					// Removing the last item moves the selection back one: in [A, B, C], removing
					// C turns index 2 into 1.
					if (index >= VisibleButtons.Items.Count)
					{
						index--;
					}
					VisibleButtons.SelectedIndex = index;
				}
				// Selects the last available entry, which is the hidden item unless a separator
				// was removed.
				HiddenButtons.SelectedIndex = HiddenButtons.Items.Count - 1;
			}
		}

		private void MoveButtonIntoList()
		{
			int index = HiddenButtons.SelectedIndex;
			if (index != -1)
			{
				VisibleButtons.Items.Insert(0, HiddenButtons.Items[index]);
				VisibleButtons.SelectedIndex = 0;
				// Index 0 is the separator entry; keeping it lets any number of separators be
				// added.
				if (index != 0)
				{
					//Do not remove separator	
					HiddenButtons.Items.RemoveAt(index);
					HiddenButtons.SelectedIndex = HiddenButtons.Items.Count - 1;
				}
			}
		}
		#endregion

		private void VisibleButtons_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With an empty list, SelectedIndex and Count - 1 are both -1, so Up and Down both end
			// up disabled.
			if (VisibleButtons.SelectedIndex == (VisibleButtons.Items.Count - 1))
			{
				Downbutton.Enabled = false;
			}
			else
			{
				Downbutton.Enabled = true;
			}
			if (VisibleButtons.SelectedIndex <= 0)
			{
				UpButton.Enabled = false;
			}
			else
			{
				UpButton.Enabled = true;
			}
		}
	}
}
