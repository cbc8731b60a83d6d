/*
 * Shows a modal dialog that lists the valid document categories other than the one being replaced,
 * so the user can pick a substitute. Launch builds the form, which fills the header text and the
 * list, and returns the chosen category on OK or null otherwise. OK is enabled only while a list
 * item is selected, and double-clicking an item confirms it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist.Documents;
using Rallato.POAssist.EntityTypes;
using Rallato.Controls;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
	/// <summary>
	/// Lets the user pick another document type for the documents that use a document type being deleted.
	/// </summary>
	public class ReassignDocTypeCategory : RallatoForm
	{
		private System.ComponentModel.IContainer components;				// Required designer variable.
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label headerLabel;
		private System.Windows.Forms.Button theOkayButton;
		private System.Windows.Forms.Button theCancelButton;

		private ReassignDocTypeCategory(DCDocumentCategory categoryToReplace, DocumentManager man) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The \n breaks wrap the message over the auto-sized label.
            this.headerLabel.Text = string.Format("The \"{0}\" document type has been" + "\n" +
                                                  "assigned to one or more documents." +
                                                  " Select another" + "\n" + 
                                                  "document type that should be used for these" +
                                                  " documents.", categoryToReplace.Name);
            PopulateListBox(categoryToReplace, man);
		}

		#region dispose it
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		private void PopulateListBox(DCDocumentCategory categoryToReplace, DocumentManager man) {
			// The list shows each category's Name property, while the items themselves remain the
			// category objects that Launch casts back.
			this.listBox1.DisplayMember = "Name";
			foreach(DCDocumentCategory cat in man.Categories) {
				// Skips categories that are not valid, and also the one being replaced, so it
				// cannot be chosen as its own substitute.
				if(cat.IsValid == true && cat != categoryToReplace)
					this.listBox1.Items.Add(cat);
			}
		}

		public static DCDocumentCategory Launch(DCDocumentCategory categoryToReplace, DocumentManager man) {
			DCDocumentCategory retVal = null;
			ReassignDocTypeCategory dlg = new ReassignDocTypeCategory(categoryToReplace, man);
			// Returns null on Cancel.
			if(dlg.ShowDialog() == DialogResult.OK)
				retVal = (DCDocumentCategory)dlg.listBox1.SelectedItem;
			return retVal;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.headerLabel = new System.Windows.Forms.Label();
            this.theOkayButton = new System.Windows.Forms.Button();
            this.theCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(22, 50);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(251, 173);
            this.listBox1.Sorted = true;
            this.listBox1.TabIndex = 2;
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerLabel.Location = new System.Drawing.Point(9, 6);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(113, 13);
            this.headerLabel.TabIndex = 0;
            this.headerLabel.Text = "What is happing Label";
            // 
            // theOkayButton
            // 
            this.theOkayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theOkayButton.Enabled = false;
            this.theOkayButton.Location = new System.Drawing.Point(65, 231);
            this.theOkayButton.Name = "theOkayButton";
            this.theOkayButton.Size = new System.Drawing.Size(75, 23);
            this.theOkayButton.TabIndex = 2;
            this.theOkayButton.Text = "OK";
            this.theOkayButton.UseVisualStyleBackColor = true;
            // 
            // theCancelButton
            // 
            this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.theCancelButton.Location = new System.Drawing.Point(156, 231);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(75, 23);
            this.theCancelButton.TabIndex = 3;
            this.theCancelButton.Text = "Cancel";
            this.theCancelButton.UseVisualStyleBackColor = true;
            // 
            // ReassignDocTypeCategory
            // 
            this.AcceptButton = this.theOkayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.theCancelButton;
            this.ClientSize = new System.Drawing.Size(295, 266);
            this.ControlBox = false;
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.theOkayButton);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReassignDocTypeCategory";
            this.ShowInTaskbar = false;
            this.Text = "Delete Document Type";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Prevents confirming the dialog with nothing selected.
			this.theOkayButton.Enabled = (this.listBox1.SelectedIndex != -1);
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e) {
			// select the item under the cursor
			Point screenPoint = Cursor.Position;
			// Converts the screen cursor position to list coordinates; a double-click on empty
			// space below the items gives NoMatches and does nothing.
			Point point = listBox1.PointToClient(screenPoint);
			int index = listBox1.IndexFromPoint(point);
			if(index != ListBox.NoMatches) {
				// The item is selected before the form closes so that Launch reads the item that
				// was double-clicked.
				this.DialogResult = DialogResult.OK;
				listBox1.SelectedIndex = index;
				this.Close();
			}
		}
	}
}
