/*
 * Builds a modal dialog that lists system requirement checks for a server or workstation install
 * and sets its DialogResult from them. The constructor picks a requirements provider by install
 * type, records the mode in StaticFuncs.InstallMode, and fills the list through DoRequirements,
 * which also sets AllPassed, MandatoryPassed and MandatoryFailure. When the form is first shown,
 * those flags decide whether it closes itself with Yes, shows an error and closes with No, or
 * waits for the user. An install registry "ForceReqs" value of "1" makes it wait for the user in
 * every case.
 */
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.UI
{
    public class SystemRequirements : Form
    {
        private readonly int InstallType;
        private readonly string ProgramDrive;
        private readonly string DataDrive;
        private readonly string Title;
        private readonly string Product;
        private string MandatoryFailure;
        private bool AllPassed;
        private bool MandatoryPassed;
        private ListViewItem lvi;
        private readonly SystemRequiremetsProvider provider;
        private readonly MessageService messageService;
        /// <summary>
        /// True when the install registry string "ForceReqs" is "1"; the Shown handler then returns
        /// at once, so the user must answer even when every check passed.
        /// </summary>
        private readonly bool forceToShowForm;

        public SystemRequirements(int insType, string ProgDr, string DataDr, string title, string prod)
        {
            InitializeComponent();

            // Setup the system requirements to be verified by user
            forceToShowForm = (StaticFuncs.GetHklmInstallString("ForceReqs") == "1");
            messageService = new MessageService(StaticFuncs.IsSilentMode);

            MandatoryFailure = String.Empty;
            AllPassed = true;
            MandatoryPassed = true;

            InstallType = insType;
            ProgramDrive = ProgDr;
            DataDrive = DataDr;
            Title = title;
            Product = prod;

            // Only types 1 and 2 assign provider, and DoRequirements below calls it, so any other
            // install type reaches DoRequirements with no provider.
            switch (insType)
            {
                case 1:     //Network/Server Install
                    StaticFuncs.InstallMode = SystemRequirementsModes.ServerMode;
                    provider = SystemRequiremetsProvider.CreateServerSystemRequiremetsProvider(ProgramDrive, DataDrive, true);
                    installTypeLabel.Text = "Server Install";
                    break;
                case 2:     //Workstation Install      
                    StaticFuncs.InstallMode = SystemRequirementsModes.WkstnMode;
                    provider = SystemRequiremetsProvider.CreateWorkstationSystemRequiremetsProvider(ProgramDrive, DataDrive, true);
                    installTypeLabel.Text = "Workstation Only Install";
                    break;
                default:
                    break;
            }

            noticeLabel.Text = "NOTICE: One or more of the Pelnero System Requirements are not met by this computer.";
            Text = title;

            // Removes the three placeholder rows that InitializeComponent adds, so only real
            // results are listed.
            SystemReqsListView.Items.Clear();
            DoRequirements();

            SystemReqsListView.Select();
            SystemReqsListView.Focus();
        }

        private void SystemRequirements_Shown(object sender, EventArgs e)
        {
            if (forceToShowForm)
            {
                return;
            }

            // All checks passed, so the dialog answers Yes by itself without showing a choice.
            if (AllPassed)
            {
                DialogResult = DialogResult.Yes;
                Close();
            }
            else if (!MandatoryPassed)
            {
                // Reached only when a mandatory item failed; if only optional items failed,
                // neither branch runs and the form stays open for Yes or No.
                messageService.ShowError("One or more of the components of this computer do not meet the mandatory system requirements for the " +
                Product + " installation process to continue.  The following component(s) of this computer need to be upgraded to the mandatory minimum requirement(s) before completing the installation process:\n" +
                MandatoryFailure + "\n\nAfter ensuring that the above component(s) meet the mandatory minimum requirements, the " + Product +
                " installation process can be continued on this computer.", Title);
                DialogResult = DialogResult.No;
                Close();
            }
        }

        private void YesButton_Click(object sender, EventArgs e)
        {
            // Both buttons have DialogResult set in InitializeComponent, so closing here returns
            // Yes or No to the ShowDialog caller.
            Close();
        }

        private void NoButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DoRequirements()
        {
            IList<ISystemRequirementItem> requirementList = provider.GetSystemRequirementsList();

            foreach (ISystemRequirementItem sri in requirementList)
            {
                if (!sri.MeetsRequirement)
                {
                    if (sri.IsMandatory)
                    {
                        MandatoryPassed = false;
                        // Each failure is appended after a newline, so failures "A" then "B" give
                        // "\nA\nB", and the list starts on its own line in the error text.
                        MandatoryFailure = string.Format("{0}\n{1}", MandatoryFailure, sri.MandatoryFailReason);
                    }
                    AllPassed = false;
                    // The empty first cell sits under the icon column; image 1 is SysReq_x and
                    // image 0 is SysReq_check, and failed rows are drawn in dark red.
                    lvi = new ListViewItem(new string[] { "", sri.DisplayName, sri.CurrentValue, sri.RequiredValue }, 1, Color.DarkRed, Color.Empty, null);
                }
                else
                {
                    lvi = new ListViewItem(new string[] { "", sri.DisplayName, sri.CurrentValue, sri.RequiredValue }, 0);
                }
                SystemReqsListView.Items.Add(lvi);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private Button yesButton;
        private Button noButton;
        private Label questionLabel;
        private ListView SystemReqsListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Label installTypeLabel;
        private Label noticeLabel;
        private ImageList imageList1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            "item1",
            "Drive Free Program Space (C:)"}, 0, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            "item2",
            "Operating System",
            "Windows Vista Professional SP1",
            "Windows XP Professional Tablet edition"}, 1, System.Drawing.Color.Empty, System.Drawing.Color.Empty, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("item3");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemRequirements));
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.questionLabel = new System.Windows.Forms.Label();
            this.SystemReqsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.installTypeLabel = new System.Windows.Forms.Label();
            this.noticeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // yesButton
            // 
            this.yesButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Location = new System.Drawing.Point(343, 392);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(75, 23);
            this.yesButton.TabIndex = 1;
            this.yesButton.Text = "&Yes";
            this.yesButton.UseVisualStyleBackColor = true;
            this.yesButton.Click += new System.EventHandler(this.YesButton_Click);
            // 
            // noButton
            // 
            this.noButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Location = new System.Drawing.Point(232, 392);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(75, 23);
            this.noButton.TabIndex = 0;
            this.noButton.Text = "&No";
            this.noButton.UseVisualStyleBackColor = true;
            this.noButton.Click += new System.EventHandler(this.NoButton_Click);
            // 
            // questionLabel
            // 
            this.questionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.questionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.questionLabel.Location = new System.Drawing.Point(12, 355);
            this.questionLabel.Name = "questionLabel";
            this.questionLabel.Size = new System.Drawing.Size(626, 34);
            this.questionLabel.TabIndex = 3;
            this.questionLabel.Text = "Do you wish to continue with the Pelnero installation using non-recommended components?";
            this.questionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SystemReqsListView
            // 
            this.SystemReqsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SystemReqsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader3});
            this.SystemReqsListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SystemReqsListView.FullRowSelect = true;
            this.SystemReqsListView.GridLines = true;
            this.SystemReqsListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.SystemReqsListView.Location = new System.Drawing.Point(12, 79);
            this.SystemReqsListView.Name = "SystemReqsListView";
            this.SystemReqsListView.Size = new System.Drawing.Size(626, 261);
            this.SystemReqsListView.SmallImageList = this.imageList1;
            this.SystemReqsListView.TabIndex = 4;
            this.SystemReqsListView.UseCompatibleStateImageBehavior = false;
            this.SystemReqsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 20;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Component Description";
            this.columnHeader2.Width = 180;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "This Computer";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Required";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SysReq_check.bmp");
            this.imageList1.Images.SetKeyName(1, "SysReq_x.bmp");
            // 
            // installTypeLabel
            // 
            this.installTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.installTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.installTypeLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.installTypeLabel.Location = new System.Drawing.Point(12, 11);
            this.installTypeLabel.Name = "installTypeLabel";
            this.installTypeLabel.Size = new System.Drawing.Size(626, 34);
            this.installTypeLabel.TabIndex = 5;
            this.installTypeLabel.Text = "Install Type Here";
            this.installTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // noticeLabel
            // 
            this.noticeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.noticeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noticeLabel.Location = new System.Drawing.Point(12, 53);
            this.noticeLabel.Name = "noticeLabel";
            this.noticeLabel.Size = new System.Drawing.Size(626, 23);
            this.noticeLabel.TabIndex = 6;
            this.noticeLabel.Text = "NOTICE: One or more reqs...";
            this.noticeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SystemRequirements
            // 
            this.AcceptButton = this.noButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.noButton;
            this.ClientSize = new System.Drawing.Size(650, 427);
            this.ControlBox = false;
            this.Controls.Add(this.noticeLabel);
            this.Controls.Add(this.installTypeLabel);
            this.Controls.Add(this.SystemReqsListView);
            this.Controls.Add(this.questionLabel);
            this.Controls.Add(this.noButton);
            this.Controls.Add(this.yesButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemRequirements";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pelnero System Requierments Notice";
            this.Shown += new System.EventHandler(this.SystemRequirements_Shown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
