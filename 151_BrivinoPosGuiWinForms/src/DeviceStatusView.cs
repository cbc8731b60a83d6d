/*
 * Dialog that shows a payment device's status, instructions, amount, patient or guarantor and an
 * optional user-input area, kept in step with a DeviceStatusViewModel through data bindings. Bind
 * builds the controls and wires bindings while holding the view model's SyncRoot, then subscribes
 * to text and visibility changes. Those handlers grow or shrink the form as panels appear or
 * disappear and as instruction text needs more or fewer lines, running their work through
 * ExecuteOrInvoke. The handlers are removed on FormClosing, and Alt+F4 is reported as handled, so
 * the keyboard cannot close the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivino.Core;
using Brivino.Pos.Core.DeviceStatus;

namespace Brivino.Pos.Gui.WinForms
{
    public class DeviceStatusView : PosBaseView<DeviceStatusViewModel>, IDeviceStatusView
    {
        public static IFactory<IDeviceStatusView> Factory { get; set; }

        private void Initialize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Controls are created here rather than in a constructor, so every control field stays
        /// null until Bind runs.
        /// </summary>
        protected override void Bind()
        {
            Initialize();
            lock (ViewModel.SyncRoot) {
                    CreateBinding(this.labelDeviceStatus.DataBindings, "Text", ViewModel, "DeviceStatus");                    
                    CreateBinding(this.textBoxUserInstructions.DataBindings, "Text", ViewModel, "UserInstructions");
                    CreateBinding(this.labelAmount.DataBindings, "Text", ViewModel, "Amount");
                    // These two visibilities are copied once instead of bound, so later changes to
                    // ShowAmount or ShowPatientOrGuarantor do not show or hide the panels.
                    this.panelAmount.Visible = ViewModel.ShowAmount;
                    this.labelAmount.Visible = ViewModel.ShowAmount;
                    CreateBinding(this.labelGuarantor.DataBindings, "Text", ViewModel, "PatientOrGuarantor");
                    this.panelGuarantor.Visible = ViewModel.ShowPatientOrGuarantor;
                    this.labelGuarantor.Visible = ViewModel.ShowPatientOrGuarantor;
                    CreateBinding(this.panelUserInput.DataBindings, "Visible", ViewModel, "ShowUserInput");
                    CreateBinding(this.panelButton.DataBindings, "Visible", ViewModel, "ShowUserInput");
                    CreateBinding(this.textBoxUserInputInstructions.DataBindings, "Text", ViewModel, "UserInputText");
                    CreateBinding(this.buttonUserInput.DataBindings, "Text", ViewModel, "UserInputButtonText");
                    InitializeVisibilityOfIcons();
                    CreateBinding(this.DeviceStatusProgressBar.DataBindings, "Visible", ViewModel, "ShowDeviceStatusProgressBar");
                    CreateBinding(this.pictureBoxCreditCard.DataBindings, "Visible", ViewModel, "ShowDeviceStatusCreditCardIcon");
                    CreateBinding(this.pictureBoxManualCard.DataBindings, "Visible", ViewModel, "ShowDeviceStatusManualCardIcon");
                    // The handlers are attached only after every binding exists, and
                    // DeviceStatusViewEx_FormClosing detaches the same five.
                    textBoxUserInstructions.TextChanged += textBoxUserInstructions_TextChanged;
                    panelAmount.VisibleChanged += panelAmount_VisibleChanged;                                         
                    textBoxUserInputInstructions.TextChanged += (textBoxUserInputInstructions_TextChanged);
                    panelUserInput.VisibleChanged += panelUserInput_VisibleChanged;
                    panelButton.VisibleChanged += panelButton_VisibleChanged;
            }           
        }

        private void panelButton_VisibleChanged(object sender, EventArgs e)
        {
            ExecuteOrInvoke(() => { SetDialogHeightWhenPanelIsShowingOrNot(panelButton);});
        }

        private void panelUserInput_VisibleChanged(object sender, EventArgs e)
        {
            // The form height changes by the panel's height first, and only then is the form
            // fitted to that panel's text; ReSizeDialog returns early if the text box is not
            // visible.
            ExecuteOrInvoke(() => { SetDialogHeightWhenPanelIsShowingOrNot(panelUserInput);});

            ExecuteOrInvoke(() => { ReSizeDialog(textBoxUserInputInstructions); });
        }

        private void panelAmount_VisibleChanged(object sender, EventArgs e)
        {
            ExecuteOrInvoke(() => { SetDialogHeightWhenPanelIsShowingOrNot(panelAmount); });
        }

        private void textBoxUserInstructions_TextChanged(object sender, EventArgs e){
            ExecuteOrInvoke(() => { ReSizeDialog(textBoxUserInstructions);});                      
        }

        private void textBoxUserInputInstructions_TextChanged(object sender, EventArgs e){
            ExecuteOrInvoke(() => { ReSizeDialog(textBoxUserInputInstructions);});           
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.F4 | Keys.Alt))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ReSizeDialog(TextBox textBox)
        {
            if (!textBox.Visible)
                return;

            // The caret is moved to the start first, so character positions are measured from the
            // first line instead of a scrolled view.
            ScrollToBeginningOfTextbox(textBox);

            // diff is the bottom of the last line minus the box height; with the last character at
            // Y 40, a line height of 21 and a box 73 high, diff is -12, and the panel and form
            // each shrink by 12 pixels.
            int diff = GetHeightDifference(textBox);
            SetHeight(textBox.Parent, diff);
            SetHeight(this, diff);
        }

        private void ScrollToBeginningOfTextbox(TextBox textBox) {
            textBox.SelectionStart = 0;
            textBox.ScrollToCaret();
        }

        private int GetHeightDifference(TextBox textBox) {
            return textBox.GetPositionFromCharIndex(textBox.TextLength - 1).Y + GetTextBoxLineHeight(textBox) - textBox.Height;
        }

        private void SetHeight(Control control, int diff) {
            control.Height = control.Height + diff;
        }

        private int GetTextBoxLineHeight(TextBox textBox)
        {
            using (var graphics = textBox.CreateGraphics())
            {
                var sizeOfString = graphics.MeasureString("W", textBox.Font);
                return Convert.ToInt32(sizeOfString.Height);
            }
        }

        private void SetDialogHeightWhenPanelIsShowingOrNot(Panel panel)
        {
            if (!panel.Visible)
            {
                // Hiding subtracts the panel height and showing adds it, so a hide followed by a
                // show returns the form to its earlier height.
                Height -= panel.Height;                
                return;
            }

            Height = Height + panel.Height;
        }

        private void DeviceStatusViewEx_Load(object sender, EventArgs e)
        {

        }

        private void DeviceStatusViewEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            textBoxUserInstructions.TextChanged -= textBoxUserInstructions_TextChanged;
            panelAmount.VisibleChanged -= panelAmount_VisibleChanged;
            textBoxUserInputInstructions.TextChanged -= (textBoxUserInputInstructions_TextChanged);
            panelUserInput.VisibleChanged -= panelUserInput_VisibleChanged;
            panelButton.VisibleChanged -= panelButton_VisibleChanged;
        }

        /// <summary>
        /// The input button closes the dialog by running the view model's CloseCommand with this
        /// view as the parameter.
        /// </summary>
        private void buttonUserInput_Click(Object sender, EventArgs e)
        {
            ViewModel.CloseCommand.Execute(this);
        }

        private void InitializeVisibilityOfIcons()
        {
            this.DeviceStatusProgressBar.Visible = true;
            this.pictureBoxCreditCard.Visible = true;
            this.pictureBoxManualCard.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Seven panels are stacked by a FlowLayoutPanel that fills a fixed dialog without a
        /// control box; both card picture boxes share one location, so their bound visibility
        /// decides which one is seen.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelDeviceStatus = new System.Windows.Forms.Label();
            this.panelAmount = new System.Windows.Forms.Panel();
            this.labelAmount = new System.Windows.Forms.Label();
            this.panelInstruction = new System.Windows.Forms.Panel();
            this.textBoxUserInstructions = new System.Windows.Forms.TextBox();
            this.panelIcons = new System.Windows.Forms.Panel();
            this.pictureBoxCreditCard = new System.Windows.Forms.PictureBox();
            this.pictureBoxManualCard = new System.Windows.Forms.PictureBox();
            this.DeviceStatusProgressBar = new System.Windows.Forms.ProgressBar();
            this.panelUserInput = new System.Windows.Forms.Panel();
            this.textBoxUserInputInstructions = new System.Windows.Forms.TextBox();
            this.panelButton = new System.Windows.Forms.Panel();
            this.buttonUserInput = new System.Windows.Forms.Button();
            this.flowLayoutPanelMain = new System.Windows.Forms.FlowLayoutPanel();
            this.panelGuarantor = new System.Windows.Forms.Panel();
            this.labelGuarantor = new System.Windows.Forms.Label();
            this.panelStatus.SuspendLayout();
            this.panelAmount.SuspendLayout();
            this.panelInstruction.SuspendLayout();
            this.panelIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCreditCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManualCard)).BeginInit();
            this.panelUserInput.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.flowLayoutPanelMain.SuspendLayout();
            this.panelGuarantor.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.labelDeviceStatus);
            this.panelStatus.Location = new System.Drawing.Point(3, 3);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(438, 44);
            this.panelStatus.TabIndex = 11;
            // 
            // labelDeviceStatus
            // 
            this.labelDeviceStatus.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDeviceStatus.Location = new System.Drawing.Point(10, 7);
            this.labelDeviceStatus.Name = "labelDeviceStatus";
            this.labelDeviceStatus.Size = new System.Drawing.Size(408, 30);
            this.labelDeviceStatus.TabIndex = 1;
            this.labelDeviceStatus.Text = "Terminal ready for transaction";
            this.labelDeviceStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelAmount
            // 
            this.panelAmount.Controls.Add(this.labelAmount);
            this.panelAmount.Location = new System.Drawing.Point(3, 53);
            this.panelAmount.Name = "panelAmount";
            this.panelAmount.Size = new System.Drawing.Size(438, 28);
            this.panelAmount.TabIndex = 12;
            // 
            // labelAmount
            // 
            this.labelAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAmount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelAmount.Location = new System.Drawing.Point(15, 3);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelAmount.Size = new System.Drawing.Size(402, 18);
            this.labelAmount.TabIndex = 8;
            this.labelAmount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelAmount.Visible = false;
            // 
            // panelInstruction
            // 
            this.panelInstruction.Controls.Add(this.textBoxUserInstructions);
            this.panelInstruction.Location = new System.Drawing.Point(3, 121);
            this.panelInstruction.Name = "panelInstruction";
            this.panelInstruction.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.panelInstruction.Size = new System.Drawing.Size(438, 73);
            this.panelInstruction.TabIndex = 13;
            // 
            // textBoxUserInstructions
            // 
            this.textBoxUserInstructions.BackColor = System.Drawing.SystemColors.MenuBar;
            this.textBoxUserInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxUserInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUserInstructions.Location = new System.Drawing.Point(15, 0);
            this.textBoxUserInstructions.MinimumSize = new System.Drawing.Size(0, 10);
            this.textBoxUserInstructions.Multiline = true;
            this.textBoxUserInstructions.Name = "textBoxUserInstructions";
            this.textBoxUserInstructions.ReadOnly = true;
            this.textBoxUserInstructions.Size = new System.Drawing.Size(408, 73);
            this.textBoxUserInstructions.TabIndex = 4;
            this.textBoxUserInstructions.TabStop = false;
            this.textBoxUserInstructions.Text = "Please swipe, insert or tap card. Mobile payment systems can also be used.";
            this.textBoxUserInstructions.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelIcons
            // 
            this.panelIcons.Controls.Add(this.pictureBoxCreditCard);
            this.panelIcons.Controls.Add(this.pictureBoxManualCard);
            this.panelIcons.Controls.Add(this.DeviceStatusProgressBar);
            this.panelIcons.Location = new System.Drawing.Point(3, 200);
            this.panelIcons.Name = "panelIcons";
            this.panelIcons.Size = new System.Drawing.Size(438, 66);
            this.panelIcons.TabIndex = 14;
            // 
            // pictureBoxCreditCard
            // 
            this.pictureBoxCreditCard.Image = global::Brivino.Pos.Gui.WinForms.Properties.Resources.InsertCard;
            this.pictureBoxCreditCard.Location = new System.Drawing.Point(190, 9);
            this.pictureBoxCreditCard.Name = "pictureBoxCreditCard";
            this.pictureBoxCreditCard.Size = new System.Drawing.Size(48, 53);
            this.pictureBoxCreditCard.TabIndex = 5;
            this.pictureBoxCreditCard.TabStop = false;
            // 
            // pictureBoxManualCard
            // 
            this.pictureBoxManualCard.Image = global::Brivino.Pos.Gui.WinForms.Properties.Resources.manualCard;
            this.pictureBoxManualCard.Location = new System.Drawing.Point(190, 9);
            this.pictureBoxManualCard.Name = "pictureBoxManualCard";
            this.pictureBoxManualCard.Size = new System.Drawing.Size(48, 48);
            this.pictureBoxManualCard.TabIndex = 6;
            this.pictureBoxManualCard.TabStop = false;
            // 
            // DeviceStatusProgressBar
            // 
            this.DeviceStatusProgressBar.Location = new System.Drawing.Point(15, 16);
            this.DeviceStatusProgressBar.MarqueeAnimationSpeed = 18;
            this.DeviceStatusProgressBar.Name = "DeviceStatusProgressBar";
            this.DeviceStatusProgressBar.Size = new System.Drawing.Size(408, 21);
            this.DeviceStatusProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.DeviceStatusProgressBar.TabIndex = 3;
            // 
            // panelUserInput
            // 
            this.panelUserInput.Controls.Add(this.textBoxUserInputInstructions);
            this.panelUserInput.Location = new System.Drawing.Point(3, 272);
            this.panelUserInput.Name = "panelUserInput";
            this.panelUserInput.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.panelUserInput.Size = new System.Drawing.Size(438, 47);
            this.panelUserInput.TabIndex = 15;
            // 
            // textBoxUserInputInstructions
            // 
            this.textBoxUserInputInstructions.BackColor = System.Drawing.SystemColors.MenuBar;
            this.textBoxUserInputInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxUserInputInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxUserInputInstructions.Location = new System.Drawing.Point(15, 0);
            this.textBoxUserInputInstructions.Multiline = true;
            this.textBoxUserInputInstructions.Name = "textBoxUserInputInstructions";
            this.textBoxUserInputInstructions.ReadOnly = true;
            this.textBoxUserInputInstructions.Size = new System.Drawing.Size(408, 47);
            this.textBoxUserInputInstructions.TabIndex = 5;
            this.textBoxUserInputInstructions.TabStop = false;
            this.textBoxUserInputInstructions.Text = "Please swipe, insert or tap card. Mobile payment systems can also be used.";
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonUserInput);
            this.panelButton.Location = new System.Drawing.Point(3, 325);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(438, 39);
            this.panelButton.TabIndex = 16;
            // 
            // buttonUserInput
            // 
            this.buttonUserInput.Location = new System.Drawing.Point(348, 11);
            this.buttonUserInput.Name = "buttonUserInput";
            this.buttonUserInput.Size = new System.Drawing.Size(75, 23);
            this.buttonUserInput.TabIndex = 0;
            this.buttonUserInput.Text = "button1";
            this.buttonUserInput.UseVisualStyleBackColor = true;
            this.buttonUserInput.Click += buttonUserInput_Click;
            // 
            // flowLayoutPanelMain
            // 
            this.flowLayoutPanelMain.Controls.Add(this.panelStatus);
            this.flowLayoutPanelMain.Controls.Add(this.panelAmount);
            this.flowLayoutPanelMain.Controls.Add(this.panelGuarantor);
            this.flowLayoutPanelMain.Controls.Add(this.panelInstruction);
            this.flowLayoutPanelMain.Controls.Add(this.panelIcons);
            this.flowLayoutPanelMain.Controls.Add(this.panelUserInput);
            this.flowLayoutPanelMain.Controls.Add(this.panelButton);
            this.flowLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanelMain.Name = "flowLayoutPanelMain";
            this.flowLayoutPanelMain.Size = new System.Drawing.Size(441, 367);
            this.flowLayoutPanelMain.TabIndex = 17;
            // 
            // panelGuarantor
            // 
            this.panelGuarantor.Controls.Add(this.labelGuarantor);
            this.panelGuarantor.Location = new System.Drawing.Point(3, 87);
            this.panelGuarantor.Name = "panelGuarantor";
            this.panelGuarantor.Size = new System.Drawing.Size(438, 28);
            this.panelGuarantor.TabIndex = 13;
            // 
            // labelGuarantor
            // 
            this.labelGuarantor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGuarantor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelGuarantor.Location = new System.Drawing.Point(15, 3);
            this.labelGuarantor.Name = "labelGuarantor";
            this.labelGuarantor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelGuarantor.Size = new System.Drawing.Size(402, 18);
            this.labelGuarantor.TabIndex = 8;
            this.labelGuarantor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelGuarantor.Visible = false;
            // 
            // DeviceStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(441, 367);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeviceStatusView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceStatusViewEx_FormClosing);
            this.Load += new System.EventHandler(this.DeviceStatusViewEx_Load);
            this.panelStatus.ResumeLayout(false);
            this.panelAmount.ResumeLayout(false);
            this.panelInstruction.ResumeLayout(false);
            this.panelInstruction.PerformLayout();
            this.panelIcons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCreditCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxManualCard)).EndInit();
            this.panelUserInput.ResumeLayout(false);
            this.panelUserInput.PerformLayout();
            this.panelButton.ResumeLayout(false);
            this.flowLayoutPanelMain.ResumeLayout(false);
            this.panelGuarantor.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label labelDeviceStatus;
        private System.Windows.Forms.Panel panelAmount;
        private System.Windows.Forms.Label labelAmount;
        private System.Windows.Forms.Panel panelInstruction;
        private System.Windows.Forms.TextBox textBoxUserInstructions;
        private System.Windows.Forms.Panel panelIcons;
        private System.Windows.Forms.PictureBox pictureBoxCreditCard;
        private System.Windows.Forms.PictureBox pictureBoxManualCard;
        private System.Windows.Forms.ProgressBar DeviceStatusProgressBar;
        private System.Windows.Forms.Panel panelUserInput;
        private System.Windows.Forms.TextBox textBoxUserInputInstructions;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Button buttonUserInput;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMain;
        private System.Windows.Forms.Panel panelGuarantor;
        private System.Windows.Forms.Label labelGuarantor;
    }
}
