/*
 * Lets the user add, rename and delete patient education topic categories stored as
 * DefPatEdCatRecord entities, which are shown sorted by Description in a list box. Launch opens
 * the form modally. On load, and after each successful insert, update or delete, the list is
 * rebound to a fresh LoadAll so it matches the store. Selecting a list item copies its description
 * into the text box, which the New and Modify handlers then read. Both handlers refuse the
 * reserved name "Uncategorized" in any letter case and call CategoryLookup to refuse an exact
 * duplicate, and deleting a category first moves its topics to category id 100.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for CategorySetupForm.
	/// </summary>
	public class CategorySetupForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Edit box for the category name: selection changes overwrite it, and the New and Modify
        /// handlers read it.
        /// </summary>
        private System.Windows.Forms.TextBox StatusTextBox;
        private System.Windows.Forms.ListBox StatusListBox;
        private Label label1;
        private Rallato.Controls.Core.Buttons.AddButton NewButton;
        private Rallato.Controls.Core.Buttons.DeleteButton DeleteButton;
        private System.Windows.Forms.Button OKButton;
        private Rallato.Controls.Core.Buttons.EditButton ModifyButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CategorySetupForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Blocks until the user closes the dialog with the Close button, Enter or Esc.
		/// </summary>
		public static void Launch()
		{
            CategorySetupForm newForm = new CategorySetupForm();
            newForm.ShowDialog();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(CategorySetupForm));
			this.StatusTextBox = new System.Windows.Forms.TextBox();
			this.StatusListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NewButton = new Rallato.Controls.Core.Buttons.AddButton();
            this.DeleteButton = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.OKButton = new System.Windows.Forms.Button();
            this.ModifyButton = new Rallato.Controls.Core.Buttons.EditButton();
            this.SuspendLayout();
            // 
            // StatusTextBox
            // 
            this.StatusTextBox.AcceptsReturn = true;
            this.StatusTextBox.Location = new System.Drawing.Point(7, 30);
            this.StatusTextBox.MaxLength = 50;
            this.StatusTextBox.Name = "StatusTextBox";
            this.StatusTextBox.Size = new System.Drawing.Size(192, 20);
            this.StatusTextBox.TabIndex = 0;
            // 
            // StatusListBox
            // 
            this.StatusListBox.Location = new System.Drawing.Point(7, 54);
            this.StatusListBox.Name = "StatusListBox";
            this.StatusListBox.Size = new System.Drawing.Size(192, 134);
            this.StatusListBox.Sorted = true;
            this.StatusListBox.TabIndex = 1;
            this.StatusListBox.SelectedIndexChanged += new System.EventHandler(this.StatusListBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Patient Education Topic Category";
            // 
            // NewButton
            // 
            this.NewButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.NewButton.ForeColor = System.Drawing.SystemColors.Control;
            this.NewButton.Location = new System.Drawing.Point(203, 27);
            this.NewButton.Margin = new System.Windows.Forms.Padding(0);
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(40, 24);
            this.NewButton.TabIndex = 7;
            this.NewButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.DeleteButton.ForeColor = System.Drawing.SystemColors.Control;
            this.DeleteButton.Location = new System.Drawing.Point(203, 98);
            this.DeleteButton.Margin = new System.Windows.Forms.Padding(0);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(40, 24);
            this.DeleteButton.TabIndex = 8;
            this.DeleteButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKButton.Location = new System.Drawing.Point(172, 197);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 9;
            this.OKButton.Text = "Close";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ModifyButton
            // 
            this.ModifyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ModifyButton.ForeColor = System.Drawing.SystemColors.Control;
            this.ModifyButton.Location = new System.Drawing.Point(203, 63);
            this.ModifyButton.Margin = new System.Windows.Forms.Padding(0);
            this.ModifyButton.Name = "ModifyButton";
            this.ModifyButton.Size = new System.Drawing.Size(40, 24);
            this.ModifyButton.TabIndex = 10;
            this.ModifyButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ModifyButton.Click += new System.EventHandler(this.ModifyButton_Click);
            // 
            // CategorySetupForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(255, 226);
            this.ControlBox = false;
            this.Controls.Add(this.ModifyButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.NewButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.StatusListBox);
            this.Controls.Add(this.StatusTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategorySetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Category Setup";
            this.Load += new System.EventHandler(this.CategorySetupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void NewButton_Click(object sender, System.EventArgs e)
		{
            try
            {
                Rallato.PORep.PatientEd.DefPatEdCatRecord newStatus = new Rallato.PORep.PatientEd.DefPatEdCatRecord();
                string description = StatusTextBox.Text;
                // The lookup runs before the reserved-name check, so it can disable NewButton once
                // 50 categories are stored, even when the entered name is then refused.
                bool newDesc = CategoryLookup(description);

                // This reserved-name test ignores case, so "UNCATEGORIZED" is refused, whereas the
                // duplicate test in CategoryLookup is an exact match.
                if (description.ToLower().CompareTo("uncategorized") == 0)
                {
                    MessageBox.Show(this, "The Topic Category \"Uncategorized\" is reserved for topics without a category and cannot be added to this list.  Please enter a different Topic Category name.", "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    StatusTextBox.Focus();
                    return;
                }

                if (!newDesc)
                {
                    newStatus.Description = description;

                    newStatus.Insert();

                    // Rebinding makes the new record appear in its sorted position, and setting
                    // DataSource can change the selection and overwrite the text box, so the next
                    // statements restore the new name.
                    this.StatusListBox.DataSource = Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord>.LoadAll();
                    this.StatusListBox.DisplayMember = "Description";

                    this.StatusTextBox.Text = newStatus.Description;
                }
                else
                {
                    MessageBox.Show(this, "A Topic Category by the name of " + description + " already exists.  Please enter a unique Topic Category", "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    StatusTextBox.Focus();
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // This check runs whether the add succeeded, was refused or threw, so the button state
            // follows whatever list is currently bound.
            if (this.StatusListBox.Items.Count == 50)  //50 is the maximum number that is supported by the TopicCatId column in PatEdTopic
            {
                this.NewButton.Enabled = false;
            }
            // Delete is re-enabled unconditionally, even when the insert failed.
            this.DeleteButton.Enabled = true;
		}

		private void DeleteButton_Click(object sender, System.EventArgs e)
		{
            try
			{
                Rallato.PORep.PatientEd.DefPatEdCatRecord delStatus = new Rallato.PORep.PatientEd.DefPatEdCatRecord();

				// The freshly constructed record is replaced by the selected item; with nothing
				// selected the cast yields null, reading Description throws, and the catch below
				// shows the message.
				delStatus = (Rallato.PORep.PatientEd.DefPatEdCatRecord) StatusListBox.SelectedItem;

				string desc = delStatus.Description;

				DialogResult eraseRec;

				eraseRec = MessageBox.Show("All topics currently in the " + delStatus.Description + " category will no longer be associated with the topic Category.  Proceed with deleting the " + delStatus.Description + " category?", "Contoso Practice Suite", MessageBoxButtons.YesNo);

				if (eraseRec == DialogResult.Yes)
				{
                    // Topics that point at this category are reassigned before the record is
                    // deleted, so none keep the removed DefId.
                    Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.PETopicRecord> catList = Rallato.PORep.PatientEd.PETopicRecord.LoadByCategory(delStatus.DefId);

					if (catList.Count > 0)
					{
						foreach (Rallato.PORep.PatientEd.PETopicRecord topic in catList)
						{
							// Each topic is saved on its own, so an exception partway leaves the
							// earlier topics reassigned and the category still present.
							topic.CategoryId = 100;
							topic.Update();
						}
					}

					delStatus.Delete(null);
					StatusTextBox.Text = string.Empty;

                    this.StatusListBox.DataSource = Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord>.LoadAll();
                    this.StatusListBox.DisplayMember = "Description";

					// After rebinding, whatever item the list now selects is shown; when the last
					// category was removed SelectedItem is null and the text box stays empty.
					delStatus = (Rallato.PORep.PatientEd.DefPatEdCatRecord) StatusListBox.SelectedItem;

					if (delStatus != null)
					{
						StatusTextBox.Text = delStatus.Description;
					}
				}
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message, "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Delete is turned off only when the list is empty, while New is re-enabled
			// unconditionally, because a delete can only lower the count below the limit.
			if (StatusListBox.Items.Count == 0)
			{
				DeleteButton.Enabled = false;
			}

			NewButton.Enabled = true;
		}

		/// <summary>
		/// Reloads every category and returns true on an exact, case-sensitive Description match,
		/// so "Diet" and "diet" count as different names. As a side effect it disables NewButton
		/// when 50 categories are stored, and this also happens when it is called from Modify.
		/// </summary>
		private bool CategoryLookup(string description)
		{
            Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord> list = Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord>.LoadAll();

			if (list.Count == 50)  //50 is the maximum number that is supported by the TopicCatId column in PatEdTopic
			{
				NewButton.Enabled = false;
			}

			if (list.Count > 0)
			{
				foreach (Rallato.PORep.PatientEd.DefPatEdCatRecord n in list)
				{
					if (n.Description == description)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The button also has DialogResult Cancel and serves as both AcceptButton and
		/// CancelButton, so Enter and Esc close the form as well.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void StatusListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The guard skips the copy when nothing is selected, for example while the list is
				// empty.
				if (StatusListBox.SelectedItem != null)
				{
                    Rallato.PORep.PatientEd.DefPatEdCatRecord selStatus = (Rallato.PORep.PatientEd.DefPatEdCatRecord) StatusListBox.SelectedItem;

					StatusTextBox.Text = selStatus.Description;
				}
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message, "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void CategorySetupForm_Load(object sender, System.EventArgs e)
		{
			try
			{
                this.StatusListBox.DataSource = Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord>.LoadAll();
                this.StatusListBox.DisplayMember = "Description";

				// On load only the limit is checked; Delete keeps its designer default and stays
				// enabled even when the list is empty.
				if (StatusListBox.Items.Count == 50)
				{
					NewButton.Enabled = false;
				}
			}
			catch (Exception ex)
			{
                MessageBox.Show(ex.Message, "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void ModifyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (StatusListBox.SelectedItem != null)
				{
                    string updDescription = StatusTextBox.Text;
                    if (updDescription.ToLower().CompareTo("uncategorized") == 0)
                    {
                        MessageBox.Show(this, "The Topic Category \"Uncategorized\" is reserved for topics without a category and cannot be added to this list.  Please enter a different Topic Category name.", "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        StatusTextBox.Focus();
                        return;
                    }

                    Rallato.PORep.PatientEd.DefPatEdCatRecord updateStatus = (Rallato.PORep.PatientEd.DefPatEdCatRecord)this.StatusListBox.SelectedItem;
                    
					// The index is saved before rebinding so the same position is reselected, but
					// because the list is sorted, a rename that moves the item reselects whatever
					// now sits there. For example, renaming "Alpha" at index 0 to "Zeta" reselects
					// the new first item.
					int indexitem = StatusListBox.SelectedIndex;
                    

					// If the text is left unchanged, the lookup finds the record itself and the
					// rename is refused as a duplicate.
					if (CategoryLookup(updDescription)== false)
					{
						updateStatus.Description = StatusTextBox.Text;

						updateStatus.Update();

                        this.StatusListBox.DataSource = Rallato.Persist.EntityCollection<Rallato.PORep.PatientEd.DefPatEdCatRecord>.LoadAll();
                        this.StatusListBox.DisplayMember = "Description";

						StatusListBox.SelectedIndex = indexitem;
					}
					else
					{
						MessageBox.Show(this, "A Topic Category by the name of " + updDescription + " already exists.  Please enter a unique Topic Category", "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Information);
						StatusTextBox.Focus();
					}
				}
				else
				{
					MessageBox.Show(this, "Please select an item from the list to Modify", "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Contoso Practice Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
