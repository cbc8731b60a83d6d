/*
 * A modal dialog lists the user's saved layouts and lets them delete or edit one. Launch builds
 * the form, attaches the layout manager, fills the list from it and then shows the dialog, so the
 * manager must be set before Populate runs. Edit and Delete are enabled only while a layout is
 * selected. Deleting asks for confirmation and removes the entry only if the manager reports
 * success. Editing opens a second dialog and reloads the list when it returns true. The Close
 * button serves as both the accept and the cancel button.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Rallato.SettingsEngine.Layouts
{
	/// <summary>
	/// Summary description for ManageLayoutsForm.
	/// </summary>
	class ManageLayoutsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Caption used as the title of every message box in this dialog.
		/// </summary>
		private const string PELNERO_DENTAL_SYSTEMS = "Pelnero Dental Systems";
		private Infragistics.Win.Misc.UltraButton editButton;
		private Infragistics.Win.Misc.UltraButton deleteButton;
		private Infragistics.Win.Misc.UltraButton closeButton;
		private System.Windows.Forms.ListBox layoutListBox;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Source of the layout names and the target of deletes; assigned by Launch, since the
		/// private constructor leaves it null.
		/// </summary>
		private LayoutManager m_manager;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//////////////////////////////////////////////////////////////////////////

		private ManageLayoutsForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		//////////////////////////////////////////////////////////////////////////

		public static void Launch(LayoutManager manager)
		{
			ManageLayoutsForm form = new ManageLayoutsForm();
			form.m_manager = manager;
			// Populate reads from m_manager, so it has to come after the assignment above.
			form.Populate();
			form.ShowDialog();
		}

		//////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//////////////////////////////////////////////////////////////////////////
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.editButton = new Infragistics.Win.Misc.UltraButton();
			this.deleteButton = new Infragistics.Win.Misc.UltraButton();
			this.closeButton = new Infragistics.Win.Misc.UltraButton();
			this.layoutListBox = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// editButton
			// 
			this.editButton.Location = new System.Drawing.Point(208, 24);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(75, 23);
			this.editButton.TabIndex = 2;
			this.editButton.Text = "&Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(208, 56);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.deleteButton.TabIndex = 3;
			this.deleteButton.Text = "&Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.closeButton.Location = new System.Drawing.Point(208, 224);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "Close";
			// 
			// layoutListBox
			// 
			this.layoutListBox.Location = new System.Drawing.Point(8, 24);
			this.layoutListBox.Name = "layoutListBox";
			this.layoutListBox.Size = new System.Drawing.Size(192, 225);
			this.layoutListBox.TabIndex = 1;
			this.layoutListBox.SelectedValueChanged += new System.EventHandler(this.layoutListBox_SelectedValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Layouts";
			// 
			// ManageLayoutsForm
			// 
			this.AcceptButton = this.closeButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.layoutListBox);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.editButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageLayoutsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manage Saved Layouts";
			this.ResumeLayout(false);

		}
		#endregion

		//////////////////////////////////////////////////////////////////////////

		private void Populate()
		{
			layoutListBox.Items.Clear();

			foreach (string name in m_manager.GetUserLayouts())
			{
				layoutListBox.Items.Add(name);
			}

			if (layoutListBox.Items.Count > 0)
			{
				// Starting with the first layout selected lets Edit and Delete act at once without
				// a click.
				layoutListBox.SelectedIndex = 0;

				deleteButton.Enabled = true;
				editButton.Enabled	 = true;
			}
			else
			{
				deleteButton.Enabled = false;
				editButton.Enabled	 = false;
			}
		}

		//////////////////////////////////////////////////////////////////////////

		private void layoutListBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, which disables both buttons.
			bool enable = (layoutListBox.SelectedIndex != -1);

			deleteButton.Enabled = enable;
			editButton.Enabled   = enable;
		}

		//////////////////////////////////////////////////////////////////////////

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			int index = layoutListBox.SelectedIndex;

			if (index == -1)
			{
				MessageBox.Show("You must select an item before pressing delete", PELNERO_DENTAL_SYSTEMS);
				return;
			}

			DialogResult result = MessageBox.Show("Are you sure you wish to delete the selected layout?", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (result == DialogResult.Yes)
			{
				// try to delete the data
				if (m_manager.DeleteLayout((string) layoutListBox.SelectedItem))
				{
					// remove it from the box
					layoutListBox.Items.RemoveAt(index);

					// Keeps the selection at the same position after removal. For example, with 3
					// items and index 2 deleted, the count becomes 2, so index 1 is selected. If
					// the list becomes empty, Count - 1 gives -1 and the selection clears.
					if (index >= layoutListBox.Items.Count)
					{
						layoutListBox.SelectedIndex = (layoutListBox.Items.Count - 1);
					}
					else
					{
						layoutListBox.SelectedIndex = index;
					}
				}

				// Also runs when DeleteLayout fails, but the buttons are disabled only once no
				// layouts remain.
				if (layoutListBox.Items.Count == 0)
				{
					deleteButton.Enabled	= false;
					editButton.Enabled		= false;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////

		private void editButton_Click(object sender, System.EventArgs e)
		{
			int index = layoutListBox.SelectedIndex;

			if (index == -1)
			{
				MessageBox.Show("You must select an item before pressing edit", PELNERO_DENTAL_SYSTEMS);
				return;
			}

			string layout = (string) layoutListBox.Items[index];

			// The list is reloaded only when the edit dialog returns true.
			if (ManageLayoutInstanceForm.Launch(layout, m_manager))
			{
				Populate();

				// Populate reselects the first item, so the edited layout is selected again by its
				// name.
				layoutListBox.SelectedItem = layout;
			}
		}
	}
}
