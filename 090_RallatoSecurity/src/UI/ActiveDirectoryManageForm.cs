/*
 * Hosts the Active Directory setup control in a dialog bound to IActiveDirectoryManageViewModel.
 * Bind resets the model's DialogResult to Cancel, hands the model to the inner control, and binds
 * the title and the Save button's enablement. Save & Close sets OK before closing so the closing
 * check lets it through. Cancel, or any other close with unsaved changes, asks for confirmation
 * first, and answering No keeps the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;

namespace Rallato.Security.UI
{
	public class ActiveDirectoryManageForm : BaseView<IActiveDirectoryManageViewModel>
	{
		private System.ComponentModel.IContainer components;
		private Button buttonClose;
		private Button buttonCancel;
		private ActiveDirectoryManageControl activeDirectoryManageControl;

		public ActiveDirectoryManageForm()
		{
			InitializeComponent();

			buttonClose.Click += ButtonClose_Click;
			FormClosing += ActiveDirectoryManageForm_FormClosing;
		}

		private void ActiveDirectoryManageForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (ViewModel.IsChanged && ViewModel.DialogResult != DialogResult.OK)
			{
				var result = MessageBox.Show("You have unsaved changes.  Exit without saving?", "Unsaved Changes", MessageBoxButtons.YesNo);
				if (result == DialogResult.No)
				{
					e.Cancel = true;
				}
			}
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			ViewModel.DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Bind()
		{
			base.Bind();

			ViewModel.DialogResult = DialogResult.Cancel;
            activeDirectoryManageControl.Bind(ViewModel);

			// Clearing first stops a repeated Bind from adding a second binding to the same
			// property, which WinForms rejects with an exception.
			DataBindings.Clear();
			buttonClose.DataBindings.Clear();

			DataBindings.Add(new Binding("Text", ViewModel, "DialogTitle"));
			buttonClose.DataBindings.Add(new Binding("Enabled", ViewModel, "OkEnabled"));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			buttonClose = new Button();
			buttonCancel = new Button();
			activeDirectoryManageControl = new ActiveDirectoryManageControl();
			SuspendLayout();
			// 
			// buttonClose
			// 
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonClose.Location = new Point(434, 430);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new Size(102, 23);
			buttonClose.TabIndex = 20;
			buttonClose.Text = "&Save && Close";
			buttonClose.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(542, 430);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 19;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// activeDirectoryManageControl
			// 
			activeDirectoryManageControl.Dock = DockStyle.Fill;
			activeDirectoryManageControl.Location = new Point(10, 10);
			activeDirectoryManageControl.MinimumSize = new Size(620, 460);
			activeDirectoryManageControl.Name = "activeDirectoryManageControl";
			activeDirectoryManageControl.Padding = new Padding(10);
			activeDirectoryManageControl.Size = new Size(621, 460);
			activeDirectoryManageControl.TabIndex = 21;
			// 
			// ActiveDirectoryManageForm
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(641, 477);
			ControlBox = false;
			Controls.Add(buttonClose);
			Controls.Add(buttonCancel);
			Controls.Add(activeDirectoryManageControl);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(657, 516);
			Name = "ActiveDirectoryManageForm";
			Padding = new Padding(10);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Active Directory Setup";
			ResumeLayout(false);
		}
	}
}
