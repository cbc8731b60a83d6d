/*
 * A fixed-size WinForms dialog shows one page image at a time, with Previous and Next buttons, a
 * page-indicator image and a "Do not show again" checkbox. Bind wires control properties to the
 * view model, which raises change notifications for all of them whenever its page index moves.
 * Clicks and checkbox changes go to the view model's commands. The constructor's
 * InitializeComponent must run before Bind, because Bind uses the controls.
 */
using Brivino.Gui.Mvvm.WinForms;
using Brivino.Pos.Gui.WinForms;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// A window that walks the user through the Notification pages.
    /// </summary>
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

        /// <summary>
        /// Constructor.
        /// </summary>
        public NotificationView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Binds the GUI to the View Model. Keep in mind that this method
        /// runs everytime the view is loaded. 
        /// </summary>
        protected override void Bind()
        {
            pictureBoxPageIndicator.Image = ViewModel.CurrentPageIndicatorImage;
            BindNextButton();
            BindPreviousButton();
            BindCheckBox();
            BindImages();
        }

        // Binds the images for content and paging indicator.
        private void BindImages()
        {
            // Both pictures follow the page index. For example, index 2 shows the third page and
            // the third indicator.
            BindingHelper.CreateBinding(pictureBoxContent.DataBindings, "Image", ViewModel, "CurrentPageImage");
            BindingHelper.CreateBinding(pictureBoxPageIndicator.DataBindings, "Image", ViewModel, "CurrentPageIndicatorImage");
        }

        // Binds the checkbox visibility.
        private void BindCheckBox()
        {
            // The checkbox is visible only on the last page, and only when the model's
            // ShowCheckBoxOverride is set.
            BindingHelper.CreateBinding(checkBoxDoNotShow.DataBindings, "Visible", ViewModel, "ShowCheckBox");
        }

        // Binds the Previous button visibility.
        private void BindPreviousButton()
        {
            // Previous is hidden at index 0.
            BindingHelper.CreateBinding(buttonPrevious.DataBindings, "Visible", ViewModel, "PreviousButtonEnabled");
        }

        // Binds the Next button text.
        private void BindNextButton()
        {
            // The text reads "See what's changed!" on index 0, "Close" on the last page and "Next"
            // on the pages between.
            BindingHelper.CreateBinding(buttonNext.DataBindings, "Text", ViewModel, "NextButtonText");
        }


        // Passes the Do Not Show choice to the View Model.
        private void CheckBoxDoNotShow_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkbox = sender as CheckBox;
            // A checked box sets the model's ShowNotification to false. The setting is stored only
            // when Next closes the dialog from the last page.
            ViewModel.SetDoNotShowCommand.Execute(checkbox?.Checked);
        }

        // Advances the page.
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // The view is passed so that, on the last page, the view model can close it.
            ViewModel.NextCommand.Execute(this);
        }

        // Goes back a page.
        private void ButtonPrevious_Click(object sender, EventArgs e)
        {
            ViewModel.PreviousCommand.Execute(this);
        }

        /// <summary>
        /// Formally disposes of objects in the dialog.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null unless it is set
            // elsewhere.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up form display and behavior.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.panelMainContent = new System.Windows.Forms.Panel();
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
            this.panelMainContent.Controls.Add(this.pictureBoxContent);
            this.panelMainContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainContent.Location = new System.Drawing.Point(3, 3);
            this.panelMainContent.Name = "panelMainContent";
            this.panelMainContent.Size = new System.Drawing.Size(591, 465);
            this.panelMainContent.TabIndex = 0;
            // 
            // pictureBoxContent
            // 
            this.pictureBoxContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxContent.Image = global::Pelnero.BillingStatements.Education.Properties.Resources.Page1;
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
            this.pictureBoxPageIndicator.Location = new System.Drawing.Point(222, 3);
            this.pictureBoxPageIndicator.Name = "pictureBoxPageIndicator";
            this.pictureBoxPageIndicator.Size = new System.Drawing.Size(146, 22);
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
            this.Text = "QuickBill Email Overview";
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
