/*
 * Modal dialog in which the user types a new name for an existing user layout; on OK it checks the
 * name and renames the layout through LayoutManager. Launch builds the form, Setup stores the
 * manager and the original name and fills in the editor, and okButton_Click does all validation
 * and the rename before closing with OK. Launch reports a rename only when the dialog closed with
 * OK and the trimmed name differs from the one passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Rallato.SettingsEngine.Layouts
{
	/// <summary>
	/// Dialog for renaming a layout.
	/// </summary>
	internal class ManageLayoutInstanceForm : System.Windows.Forms.Form
	{
		#region Member Variables
        private const string PELNERO_DENTAL_SYSTEMS = "Pelnero Dental Systems";

        /// <summary>
        /// Both fields are set by Setup, and okButton_Click relies on them.
        /// </summary>
        LayoutManager m_manager;
		string m_originalLayout;

        private Infragistics.Win.Misc.UltraButton cancelButton;
        private Infragistics.Win.Misc.UltraButton okButton;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor layoutNameEditor;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.ComponentModel.Container components;
		
		#endregion

		#region constructors/destructor
		/// <summary>
		/// Private, so instances come only from Launch, which always calls Setup before showing the
		/// form.
		/// </summary>
		private ManageLayoutInstanceForm()
		{
			InitializeComponent();
		}
		#endregion

		#region public methods
		internal static bool Launch(string layout, LayoutManager manager)
		{
			ManageLayoutInstanceForm instanceForm = new ManageLayoutInstanceForm();
			
			bool renamed = false;

			instanceForm.Setup(layout, manager);

			// Cancel, or OK with the name unchanged, returns false.
			if(instanceForm.ShowDialog() == DialogResult.OK && layout != instanceForm.LayoutName)
			{
				renamed = true;
			}

			return renamed;
		}
		#endregion

		#region private methods
		private void Setup(string layout, LayoutManager manager)
		{
			m_manager = manager;
			m_originalLayout = layout;
			Text = string.Format("Edit: \"{0}\"", layout);
			layoutNameEditor.Text = layout;
		}
		#endregion

		#region Designer code
		protected override void Dispose( bool disposing )
		{
			if(disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.cancelButton = new Infragistics.Win.Misc.UltraButton();
            this.okButton = new Infragistics.Win.Misc.UltraButton();
            this.layoutNameEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNameEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(128, 53);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(48, 53);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // layoutNameEditor
            // 
            this.layoutNameEditor.Location = new System.Drawing.Point(8, 24);
            this.layoutNameEditor.MaxLength = 30;
            this.layoutNameEditor.Name = "layoutNameEditor";
            this.layoutNameEditor.Size = new System.Drawing.Size(192, 21);
            this.layoutNameEditor.TabIndex = 6;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 8);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel1.TabIndex = 5;
            this.ultraLabel1.Text = "Layout &Name:";
            // 
            // ManageLayoutInstanceForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(210, 87);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.layoutNameEditor);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageLayoutInstanceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit";
            ((System.ComponentModel.ISupportInitialize)(this.layoutNameEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Trimmed, so " Evening " and "Evening" compare as equal.
		/// </summary>
		private string LayoutName
		{
			get
			{
				return layoutNameEditor.Text.Trim();
			}
		}

		/// <summary>
		/// Checks run in order: empty, invalid characters, reserved name, then an existing user
		/// layout. Each failure shows a message and refocuses the editor without closing the
		/// dialog.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			string layout = layoutNameEditor.Text.Trim();
			if(layout.Length == 0)
			{
                MessageBox.Show("A name must be entered", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				layoutNameEditor.Focus();
				return;
			}
			if(!LayoutManager.IsValidLayoutName(layout))
			{
				MessageBox.Show("A layout name may only contain alphanumeric characters: A-Z, a-z, 0-9 and SPACE.", PELNERO_DENTAL_SYSTEMS);
				layoutNameEditor.Focus();
				return;
			}

			// The reserved check ignores case.
			if(m_manager.IsReservedLayout(layout))
			{
				MessageBox.Show(layout + " is a reserved layout and may not be modified.\n\rPlease enter a different name for the layout", PELNERO_DENTAL_SYSTEMS);
				layoutNameEditor.Focus();
				return;
			}
			else
			{
				string newLayout = LayoutName;

				// An unchanged name skips all file work but still closes with OK.
				if(newLayout != m_originalLayout)
				{
					if(m_manager.IsUserLayoutNameInUse(layout))
					{
                        MessageBox.Show("The layout name already belongs to another layout.\r\nYou must first rename or delete the other layout\r\nif you want to use the name for this layout.", PELNERO_DENTAL_SYSTEMS);
						layoutNameEditor.Focus();
						return;
					}
					else if(newLayout != m_originalLayout && m_manager.IsLayoutNameInUse(newLayout))
					{
                        // This is reached only when no user file has the name, so being in use
                        // here means a reserved-layout file exists with it; No returns to the
                        // editor.
                        if (MessageBox.Show("This layout name has already been used.\n\rDo you wish to replace the existing layout?", PELNERO_DENTAL_SYSTEMS, MessageBoxButtons.YesNo) == DialogResult.No)
						{
							layoutNameEditor.Focus();
							return;
						}
					}

					// RenameLayout deletes any existing user file with the new name before moving
					// the old one.
					m_manager.RenameLayout(m_originalLayout, newLayout);
				}
			}
			// Setting OK here is what Launch tests after ShowDialog returns.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
