/*
 * A WinForms dialog for the notification pages. It has a picture area holding a do-not-show
 * checkbox and a settings button, above a bottom row with Previous, a page indicator picture and
 * Next. Bind ties control properties to view model properties, so a page change refreshes the
 * images, the button text and visibility. Clicks and checkbox changes call the view model's
 * commands.
 */
using Brivino.Gui.Mvvm;
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Pos.Gui.WinForms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pelnero.DorroRix.Education
{
	public interface INotificationView : IInvoker
	{
	}

	public class NotificationView : PosBaseView<NotificationViewModel>, INotificationView
	{
		private IContainer components;
		private CheckBox checkBoxDoNotShow;
		private TableLayoutPanel tableLayoutMain;
		private Panel panelMainContent;
		private Panel panelButtons;
		private Button buttonNext;
		private Button buttonPrevious;
		private PictureBox pictureBoxPageIndicator;
		private PictureBox pictureBoxContent;
		private Button buttonOpenSettingsNow;

		public NotificationView()
		{
			InitializeComponent();
		}

		protected override void Bind()
		{
			// Sets the first indicator image directly; BindImages then binds this same property.
			pictureBoxPageIndicator.Image = ViewModel.CurrentPageIndicatorImage;

			BindNextButton();
			BindPreviousButton();
			BindSettingsButton();
			BindCheckBox();
			BindImages();
		}

		private void BindImages()
		{
			BindingHelper.CreateBinding(pictureBoxContent.DataBindings, "Image", ViewModel, "CurrentPageImage");
			BindingHelper.CreateBinding(pictureBoxPageIndicator.DataBindings, "Image", ViewModel, "CurrentPageIndicatorImage");
		}

		private void BindCheckBox()
		{
			// The checkbox is visible only on the last page, and only when the dialog was not
			// forced.
			BindingHelper.CreateBinding(checkBoxDoNotShow.DataBindings, "Visible", ViewModel, "ShowCheckBox");
		}

		private void BindSettingsButton()
		{
			BindingHelper.CreateBinding(buttonOpenSettingsNow.DataBindings, "Visible", ViewModel, "ShowSettingsButton");
		}

		private void BindPreviousButton()
		{
			// Previous is hidden rather than disabled on the first page, since Visible follows
			// PreviousButtonEnabled.
			BindingHelper.CreateBinding(buttonPrevious.DataBindings, "Visible", ViewModel, "PreviousButtonEnabled");
		}

		private void BindNextButton()
		{
			BindingHelper.CreateBinding(buttonNext.DataBindings, "Text", ViewModel, "NextButtonText");
		}

		private void CheckBoxDoNotShow_CheckedChanged(object sender, EventArgs e)
		{
			var cb = sender as CheckBox;
			// Checked true means do not show again; the view model inverts it into the model's
			// show flag.
			ViewModel.SetDoNotShowCommand.Execute(cb?.Checked);
		}

		private void ButtonOpenSettingsNow_Click(object sender, EventArgs e)
		{
			// The dialog is hidden first, so it is out of sight while settings open; the command
			// then closes this view.
			Hide();
			ViewModel.LaunchSettingsCommand.Execute(this);
		}

		private void ButtonNext_Click(object sender, EventArgs e)
		{
			ViewModel.NextCommand.Execute(this);
		}

		private void ButtonPrevious_Click(object sender, EventArgs e)
		{
			ViewModel.PreviousCommand.Execute(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
			this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
			this.panelMainContent = new System.Windows.Forms.Panel();
			this.buttonOpenSettingsNow = new System.Windows.Forms.Button();
			this.pictureBoxContent = new System.Windows.Forms.PictureBox();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonNext = new System.Windows.Forms.Button();
			this.pictureBoxPageIndicator = new System.Windows.Forms.PictureBox();
			this.buttonPrevious = new System.Windows.Forms.Button();
			this.tableLayoutMain.SuspendLayout();
			this.panelMainContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxContent)).BeginInit();
			this.panelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPageIndicator)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxDoNotShow
			// 
			this.checkBoxDoNotShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxDoNotShow.AutoSize = true;
			this.checkBoxDoNotShow.Location = new System.Drawing.Point(468, 443);
			this.checkBoxDoNotShow.Name = "checkBoxDoNotShow";
			this.checkBoxDoNotShow.Size = new System.Drawing.Size(115, 17);
			this.checkBoxDoNotShow.TabIndex = 0;
			this.checkBoxDoNotShow.Text = "Do not show again";
			this.checkBoxDoNotShow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxDoNotShow.UseVisualStyleBackColor = true;
			this.checkBoxDoNotShow.CheckedChanged += new System.EventHandler(this.CheckBoxDoNotShow_CheckedChanged);
			// 
			// tableLayoutMain
			// 
			this.tableLayoutMain.ColumnCount = 1;
			this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutMain.Controls.Add(this.panelMainContent, 0, 0);
			this.tableLayoutMain.Controls.Add(this.panelButtons, 0, 1);
			this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutMain.Name = "tableLayoutMain";
			this.tableLayoutMain.RowCount = 2;
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutMain.Size = new System.Drawing.Size(597, 506);
			this.tableLayoutMain.TabIndex = 1;
			// 
			// panelMainContent
			// 
			this.panelMainContent.Controls.Add(this.checkBoxDoNotShow);
			this.panelMainContent.Controls.Add(this.buttonOpenSettingsNow);
			this.panelMainContent.Controls.Add(this.pictureBoxContent);
			this.panelMainContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMainContent.Location = new System.Drawing.Point(3, 3);
			this.panelMainContent.Name = "panelMainContent";
			this.panelMainContent.Size = new System.Drawing.Size(591, 465);
			this.panelMainContent.TabIndex = 0;
			// 
			// buttonOpenSettingsNow
			// 
			this.buttonOpenSettingsNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOpenSettingsNow.Location = new System.Drawing.Point(307, 353);
			this.buttonOpenSettingsNow.Name = "buttonOpenSettingsNow";
			this.buttonOpenSettingsNow.Size = new System.Drawing.Size(179, 23);
			this.buttonOpenSettingsNow.TabIndex = 1;
			this.buttonOpenSettingsNow.Text = "View DorroRix Settings Now...";
			this.buttonOpenSettingsNow.UseVisualStyleBackColor = true;
			this.buttonOpenSettingsNow.Click += new System.EventHandler(this.ButtonOpenSettingsNow_Click);
			// 
			// pictureBoxContent
			// 
			this.pictureBoxContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxContent.Image = global::Pelnero.DorroRix.Education.Properties.Resources.Page1;
			this.pictureBoxContent.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxContent.Name = "pictureBoxContent";
			this.pictureBoxContent.Size = new System.Drawing.Size(591, 465);
			this.pictureBoxContent.TabIndex = 0;
			this.pictureBoxContent.TabStop = false;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonNext);
			this.panelButtons.Controls.Add(this.pictureBoxPageIndicator);
			this.panelButtons.Controls.Add(this.buttonPrevious);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelButtons.Location = new System.Drawing.Point(3, 474);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(591, 29);
			this.panelButtons.TabIndex = 1;
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.Location = new System.Drawing.Point(468, 3);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(120, 23);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.Text = "See what\'s changed!";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.ButtonNext_Click);
			// 
			// pictureBoxPageIndicator
			// 
			this.pictureBoxPageIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxPageIndicator.Location = new System.Drawing.Point(270, 3);
			this.pictureBoxPageIndicator.Name = "pictureBoxPageIndicator";
			this.pictureBoxPageIndicator.Size = new System.Drawing.Size(53, 22);
			this.pictureBoxPageIndicator.TabIndex = 3;
			this.pictureBoxPageIndicator.TabStop = false;
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonPrevious.Location = new System.Drawing.Point(3, 3);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(101, 23);
			this.buttonPrevious.TabIndex = 1;
			this.buttonPrevious.Text = "Previous";
			this.buttonPrevious.UseVisualStyleBackColor = true;
			this.buttonPrevious.Click += new System.EventHandler(this.ButtonPrevious_Click);
			// 
			// NotificationView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(597, 506);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NotificationView";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DorroRix Overview";
			this.tableLayoutMain.ResumeLayout(false);
			this.panelMainContent.ResumeLayout(false);
			this.panelMainContent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxContent)).EndInit();
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPageIndicator)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
