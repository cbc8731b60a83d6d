/*
 * Hosts a step-by-step dialog for editing family relations, with a column of step labels on the
 * left and a display panel on the right. The constructor builds the layout and then creates the
 * presenter, passing in this view. Back, Next and Load are raised as events for other code to
 * handle. SetUnitOfWork passes its argument on to that presenter. SetCurrentFormState applies each
 * step's look from a DTO.
 */
namespace FamilyEdit.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using FamilyEdit.Data;
    using FamilyEdit.Interfaces;
    using FamilyEdit.Presenters;

    public class FamilyEditMainView : Form, IFamilyEditMainView
    {
        public FamilyEditMainView()
        {
            this.InitializeComponent();

            // The presenter is created after InitializeComponent, so every control already exists
            // when the presenter receives this view.
            this.FamilyEditMainViewPresenter = new FamilyEditMainViewPresenter(this);
            // Defaults to true, so any close asks the user to confirm until something sets this to
            // false. That includes Cancel, Escape and the title-bar button.
            this.ValidateOnExit = true;
        }

        public bool ValidateOnExit { get; set; }

        public IFamilyEditMainViewPresenter FamilyEditMainViewPresenter { get; set; }

        #region Events

        public event EventHandler BackBtnClick;

        public event EventHandler NextBtnClick;

        public event EventHandler OnFormLoad;

        #endregion

        #region Main Dialog Handlers

        public void SetUnitOfWork(IFamilyEditUnitOfWork UnitOfWork)
        {
            this.FamilyEditMainViewPresenter.SetUnitOfWork(UnitOfWork);
        }

        public void ShowFamilyEditMainView()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Neither argument is read. The close still goes through FormClosing, so the exit prompt
        /// appears while ValidateOnExit is true.
        /// </summary>
        public void CloseFamilyEditMainView(bool validate, bool showNewFamily)
        {
            this.Close();
        }

        private void BackBtn_Click(object sender, EventArgs e)
        {
            // The null-conditional call means a click does nothing when no handler is attached.
            this.BackBtnClick?.Invoke(this, e);
        }

        private void NextBtn_Click(object sender, EventArgs e)
        {
            this.NextBtnClick?.Invoke(this, e);
        }

        private void FamilyEditMainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.ValidateOnExit)
            {
                if (MessageBox.Show(
                        "Your Progress Will Not Be Saved."
                        + "\nA New Family File Will Not Be " + "\nCreated. Exit?",
                        "Edit Family Relations",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    // Setting Cancel keeps the dialog open. Answering Yes lets the close go ahead.
                    e.Cancel = true;
                }
            }
        }

        private void FamilyEditMainView_Load(object sender, EventArgs e)
        {
            this.OnFormLoad?.Invoke(this, e);
        }

        #endregion

        #region Form State Methods

        /// <summary>
        /// Every shown property is taken from the DTO, so nothing from the previous step's colours
        /// or button states carries over.
        /// </summary>
        public void SetCurrentFormState(IFamilyEditMainFormStateDto dto)
        {
            // Clear detaches the previous step's control without disposing it, so that control can
            // be added again later.
            this.DisplayPanel.Controls.Clear();
            this.DisplayPanel.Controls.Add(dto.Control);

            this.EditFamilyLbl.ForeColor = dto.EditFamilyLbl_ForeColor;
            this.EditFamilyLbl.BackColor = dto.EditFamilyLbl_BackColor;
            // The panel gets the label's background colour, so the highlight fills the whole row
            // rather than only the label text.
            this.EditFamilyPanel.BackColor = dto.EditFamilyLbl_BackColor;

            this.WarningsLbl.ForeColor = dto.WarningsLbl_ForeColor;
            this.WarningsLbl.BackColor = dto.WarningsLbl_BackColor;
            this.WarningsPanel.BackColor = dto.WarningsLbl_BackColor;

            this.CurrentTransactionsLbl.ForeColor = dto.CurrentTransactionsLbl_ForeColor;
            this.CurrentTransactionsLbl.BackColor = dto.CurrentTransactionsLbl_BackColor;
            this.CurrentTransactionsPanel.BackColor = dto.CurrentTransactionsLbl_BackColor;

            this.BalancesLbl.ForeColor = dto.BalancesLbl_ForeColor;
            this.BalancesLbl.BackColor = dto.BalancesLbl_BackColor;
            this.BalancesPanel.BackColor = dto.BalancesLbl_BackColor;

            this.BackBtn.Visible = dto.BackBtn_Visible;
            this.BackBtn.Enabled = dto.BackBtn_Enabled;

            this.NextBtn.Enabled = dto.NextBtn_Enabled;
            this.NextBtn.Text = dto.NextBtn_Text;

            // When the flag is set, the error icon sits 10 pixels left of the Back button.
            // Otherwise Clear removes every error this provider has set.
            if (dto.ShowAdjustmentTypesWarning)
            {
                this.OffsettingAdjustmentErrorProvider.SetIconAlignment(this.BackBtn, ErrorIconAlignment.MiddleLeft);
                this.OffsettingAdjustmentErrorProvider.SetIconPadding(this.BackBtn, 10);
                this.OffsettingAdjustmentErrorProvider.SetError(
                    this.BackBtn,
                    "Family edit cannot be completed because adjustment types have not been selected. Click on Settings to select adjustment types before continuing.");
            }
            else
            {
                this.OffsettingAdjustmentErrorProvider.Clear();
            }

            // Refresh repaints straight away, so the new step appears before control returns.
            this.Refresh();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has three columns: step panels, a 2-pixel separator, and DisplayPanel, which
        /// takes the remaining width. Step panels sit in column 0, rows 3 to 6. DisplayPanel starts
        /// at row 2 and spans six rows. CancelButton makes Escape act like the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(FamilyEditMainView));
            this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeaderSeperatorLbl = new System.Windows.Forms.Button();
            this.BottomButtonPanel = new System.Windows.Forms.Panel();
            this.BackBtn = new System.Windows.Forms.Button();
            this.NextBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.BottomSeperatorLbl = new System.Windows.Forms.Button();
            this.DisplayPanelSeperatorBtn = new System.Windows.Forms.Button();
            this.DisplayPanel = new System.Windows.Forms.Panel();
            this.HeaderLblPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.EditFamilyPanel = new System.Windows.Forms.Panel();
            this.EditFamilyLbl = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.WarningsPanel = new System.Windows.Forms.Panel();
            this.WarningsLbl = new System.Windows.Forms.Label();
            this.CurrentTransactionsPanel = new System.Windows.Forms.Panel();
            this.CurrentTransactionsLbl = new System.Windows.Forms.Label();
            this.BalancesPanel = new System.Windows.Forms.Panel();
            this.BalancesLbl = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.OffsettingAdjustmentErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._MainTableLayoutPanel.SuspendLayout();
            this.BottomButtonPanel.SuspendLayout();
            this.HeaderLblPanel.SuspendLayout();
            this.EditFamilyPanel.SuspendLayout();
            this.WarningsPanel.SuspendLayout();
            this.CurrentTransactionsPanel.SuspendLayout();
            this.BalancesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OffsettingAdjustmentErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _MainTableLayoutPanel
            // 
            this._MainTableLayoutPanel.ColumnCount = 3;
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainTableLayoutPanel.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.Controls.Add(this.HeaderSeperatorLbl, 0, 1);
            this._MainTableLayoutPanel.Controls.Add(this.BottomButtonPanel, 0, 9);
            this._MainTableLayoutPanel.Controls.Add(this.BottomSeperatorLbl, 0, 8);
            this._MainTableLayoutPanel.Controls.Add(this.DisplayPanelSeperatorBtn, 1, 2);
            this._MainTableLayoutPanel.Controls.Add(this.DisplayPanel, 2, 2);
            this._MainTableLayoutPanel.Controls.Add(this.HeaderLblPanel, 0, 0);
            this._MainTableLayoutPanel.Controls.Add(this.EditFamilyPanel, 0, 3);
            this._MainTableLayoutPanel.Controls.Add(this.WarningsPanel, 0, 4);
            this._MainTableLayoutPanel.Controls.Add(this.CurrentTransactionsPanel, 0, 5);
            this._MainTableLayoutPanel.Controls.Add(this.BalancesPanel, 0, 6);
            this._MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainTableLayoutPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
            this._MainTableLayoutPanel.RowCount = 10;
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this._MainTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._MainTableLayoutPanel.Size = new System.Drawing.Size(1188, 561);
            this._MainTableLayoutPanel.TabIndex = 0;
            // 
            // HeaderSeperatorLbl
            // 
            this.HeaderSeperatorLbl.Enabled = false;
            this.HeaderSeperatorLbl.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.HeaderSeperatorLbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._MainTableLayoutPanel.SetColumnSpan(this.HeaderSeperatorLbl, 3);
            this.HeaderSeperatorLbl.Location = new System.Drawing.Point(0, 40);
            this.HeaderSeperatorLbl.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderSeperatorLbl.Name = "HeaderSeperatorLbl";
            this.HeaderSeperatorLbl.Size = new System.Drawing.Size(1188, 2);
            this.HeaderSeperatorLbl.TabIndex = 3;
            this.HeaderSeperatorLbl.TabStop = false;
            this.HeaderSeperatorLbl.UseVisualStyleBackColor = true;
            // 
            // BottomButtonPanel
            // 
            this.BottomButtonPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._MainTableLayoutPanel.SetColumnSpan(this.BottomButtonPanel, 3);
            this.BottomButtonPanel.Controls.Add(this.BackBtn);
            this.BottomButtonPanel.Controls.Add(this.NextBtn);
            this.BottomButtonPanel.Controls.Add(this.CancelBtn);
            this.BottomButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BottomButtonPanel.Location = new System.Drawing.Point(0, 521);
            this.BottomButtonPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BottomButtonPanel.Name = "BottomButtonPanel";
            this.BottomButtonPanel.Size = new System.Drawing.Size(1188, 40);
            this.BottomButtonPanel.TabIndex = 4;
            // 
            // BackBtn
            // 
            this.BackBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackBtn.Location = new System.Drawing.Point(864, 6);
            this.BackBtn.Name = "BackBtn";
            this.BackBtn.Size = new System.Drawing.Size(100, 28);
            this.BackBtn.TabIndex = 2;
            this.BackBtn.Text = "< Back";
            this.BackBtn.UseVisualStyleBackColor = true;
            this.BackBtn.Click += new System.EventHandler(this.BackBtn_Click);
            // 
            // NextBtn
            // 
            this.NextBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextBtn.Location = new System.Drawing.Point(970, 6);
            this.NextBtn.Name = "NextBtn";
            this.NextBtn.Size = new System.Drawing.Size(100, 28);
            this.NextBtn.TabIndex = 1;
            this.NextBtn.Text = "Next >";
            this.NextBtn.UseVisualStyleBackColor = true;
            this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelBtn.Location = new System.Drawing.Point(1076, 6);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(100, 28);
            this.CancelBtn.TabIndex = 0;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // BottomSeperatorLbl
            // 
            this.BottomSeperatorLbl.Enabled = false;
            this.BottomSeperatorLbl.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.BottomSeperatorLbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._MainTableLayoutPanel.SetColumnSpan(this.BottomSeperatorLbl, 3);
            this.BottomSeperatorLbl.Location = new System.Drawing.Point(0, 519);
            this.BottomSeperatorLbl.Margin = new System.Windows.Forms.Padding(0);
            this.BottomSeperatorLbl.Name = "BottomSeperatorLbl";
            this.BottomSeperatorLbl.Size = new System.Drawing.Size(1188, 2);
            this.BottomSeperatorLbl.TabIndex = 5;
            this.BottomSeperatorLbl.TabStop = false;
            this.BottomSeperatorLbl.UseVisualStyleBackColor = true;
            // 
            // DisplayPanelSeperatorBtn
            // 
            this.DisplayPanelSeperatorBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayPanelSeperatorBtn.Enabled = false;
            this.DisplayPanelSeperatorBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.DisplayPanelSeperatorBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DisplayPanelSeperatorBtn.Location = new System.Drawing.Point(202, 52);
            this.DisplayPanelSeperatorBtn.Margin = new System.Windows.Forms.Padding(2, 10, 2, 10);
            this.DisplayPanelSeperatorBtn.Name = "DisplayPanelSeperatorBtn";
            this._MainTableLayoutPanel.SetRowSpan(this.DisplayPanelSeperatorBtn, 6);
            this.DisplayPanelSeperatorBtn.Size = new System.Drawing.Size(2, 457);
            this.DisplayPanelSeperatorBtn.TabIndex = 6;
            this.DisplayPanelSeperatorBtn.UseVisualStyleBackColor = true;
            // 
            // DisplayPanel
            // 
            this.DisplayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayPanel.Location = new System.Drawing.Point(209, 62);
            this.DisplayPanel.Margin = new System.Windows.Forms.Padding(3, 20, 3, 20);
            this.DisplayPanel.Name = "DisplayPanel";
            this._MainTableLayoutPanel.SetRowSpan(this.DisplayPanel, 6);
            this.DisplayPanel.Size = new System.Drawing.Size(976, 437);
            this.DisplayPanel.TabIndex = 8;
            // 
            // HeaderLblPanel
            // 
            this.HeaderLblPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._MainTableLayoutPanel.SetColumnSpan(this.HeaderLblPanel, 3);
            this.HeaderLblPanel.Controls.Add(this.label1);
            this.HeaderLblPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderLblPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderLblPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderLblPanel.Name = "HeaderLblPanel";
            this.HeaderLblPanel.Size = new System.Drawing.Size(1188, 40);
            this.HeaderLblPanel.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.SteelBlue;
            this.label1.Location = new System.Drawing.Point(15, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Edit Family Relations";
            // 
            // EditFamilyPanel
            // 
            this.EditFamilyPanel.Controls.Add(this.EditFamilyLbl);
            this.EditFamilyPanel.Controls.Add(this.panel1);
            this.EditFamilyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditFamilyPanel.Location = new System.Drawing.Point(0, 72);
            this.EditFamilyPanel.Margin = new System.Windows.Forms.Padding(0);
            this.EditFamilyPanel.Name = "EditFamilyPanel";
            this.EditFamilyPanel.Size = new System.Drawing.Size(200, 30);
            this.EditFamilyPanel.TabIndex = 7;
            // 
            // EditFamilyLbl
            // 
            this.EditFamilyLbl.AutoSize = true;
            this.EditFamilyLbl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.EditFamilyLbl.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EditFamilyLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EditFamilyLbl.Location = new System.Drawing.Point(26, 7);
            this.EditFamilyLbl.Name = "EditFamilyLbl";
            this.EditFamilyLbl.Size = new System.Drawing.Size(74, 16);
            this.EditFamilyLbl.TabIndex = 0;
            this.EditFamilyLbl.Text = "Edit Family";
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(3, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(155, 24);
            this.panel1.TabIndex = 10;
            // 
            // WarningsPanel
            // 
            this.WarningsPanel.Controls.Add(this.WarningsLbl);
            this.WarningsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WarningsPanel.Location = new System.Drawing.Point(0, 102);
            this.WarningsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.WarningsPanel.Name = "WarningsPanel";
            this.WarningsPanel.Size = new System.Drawing.Size(200, 30);
            this.WarningsPanel.TabIndex = 10;
            // 
            // WarningsLbl
            // 
            this.WarningsLbl.AutoSize = true;
            this.WarningsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarningsLbl.Location = new System.Drawing.Point(26, 7);
            this.WarningsLbl.Name = "WarningsLbl";
            this.WarningsLbl.Size = new System.Drawing.Size(65, 16);
            this.WarningsLbl.TabIndex = 0;
            this.WarningsLbl.Text = "Warnings";
            // 
            // CurrentTransactionsPanel
            // 
            this.CurrentTransactionsPanel.Controls.Add(this.CurrentTransactionsLbl);
            this.CurrentTransactionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentTransactionsPanel.Location = new System.Drawing.Point(0, 132);
            this.CurrentTransactionsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.CurrentTransactionsPanel.Name = "CurrentTransactionsPanel";
            this.CurrentTransactionsPanel.Size = new System.Drawing.Size(200, 30);
            this.CurrentTransactionsPanel.TabIndex = 11;
            // 
            // CurrentTransactionsLbl
            // 
            this.CurrentTransactionsLbl.AutoSize = true;
            this.CurrentTransactionsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CurrentTransactionsLbl.Location = new System.Drawing.Point(26, 7);
            this.CurrentTransactionsLbl.Name = "CurrentTransactionsLbl";
            this.CurrentTransactionsLbl.Size = new System.Drawing.Size(131, 16);
            this.CurrentTransactionsLbl.TabIndex = 11;
            this.CurrentTransactionsLbl.Text = "Current Transactions";
            // 
            // BalancesPanel
            // 
            this.BalancesPanel.Controls.Add(this.BalancesLbl);
            this.BalancesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BalancesPanel.Location = new System.Drawing.Point(0, 162);
            this.BalancesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BalancesPanel.Name = "BalancesPanel";
            this.BalancesPanel.Size = new System.Drawing.Size(200, 30);
            this.BalancesPanel.TabIndex = 12;
            // 
            // BalancesLbl
            // 
            this.BalancesLbl.AutoSize = true;
            this.BalancesLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BalancesLbl.Location = new System.Drawing.Point(26, 7);
            this.BalancesLbl.Name = "BalancesLbl";
            this.BalancesLbl.Size = new System.Drawing.Size(65, 16);
            this.BalancesLbl.TabIndex = 0;
            this.BalancesLbl.Text = "Balances";
            // 
            // OffsettingAdjustmentErrorProvider
            // 
            this.OffsettingAdjustmentErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.OffsettingAdjustmentErrorProvider.ContainerControl = this;
            this.OffsettingAdjustmentErrorProvider.Icon =
                ((System.Drawing.Icon)(resources.GetObject("OffsettingAdjustmentErrorProvider.Icon")));
            // 
            // FamilyEditMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(1188, 561);
            this.Controls.Add(this._MainTableLayoutPanel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "FamilyEditMainView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FamilyEditMainView_FormClosing);
            this.Load += new System.EventHandler(this.FamilyEditMainView_Load);
            this._MainTableLayoutPanel.ResumeLayout(false);
            this.BottomButtonPanel.ResumeLayout(false);
            this.HeaderLblPanel.ResumeLayout(false);
            this.HeaderLblPanel.PerformLayout();
            this.EditFamilyPanel.ResumeLayout(false);
            this.EditFamilyPanel.PerformLayout();
            this.WarningsPanel.ResumeLayout(false);
            this.WarningsPanel.PerformLayout();
            this.CurrentTransactionsPanel.ResumeLayout(false);
            this.CurrentTransactionsPanel.PerformLayout();
            this.BalancesPanel.ResumeLayout(false);
            this.BalancesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OffsettingAdjustmentErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private TableLayoutPanel _MainTableLayoutPanel;
        private Button HeaderSeperatorLbl;
        private Panel BottomButtonPanel;
        private Button BottomSeperatorLbl;
        private Button BackBtn;
        /// <summary>
        /// Unlike the other controls, this one is public, so code outside the form can reach the
        /// Next button directly.
        /// </summary>
        public Button NextBtn;
        private Button CancelBtn;
        private Button DisplayPanelSeperatorBtn;
        private Panel EditFamilyPanel;
        private Panel DisplayPanel;
        private Panel HeaderLblPanel;
        private Label label1;
        private Label EditFamilyLbl;
        private Panel panel1;
        private Panel WarningsPanel;
        private Label WarningsLbl;
        private Panel CurrentTransactionsPanel;
        private Label CurrentTransactionsLbl;
        private Panel BalancesPanel;
        private Label BalancesLbl;
        private ToolTip toolTip1;
        /// <summary>
        /// Set by SetCurrentFormState to flag the Back button when adjustment types are missing. It
        /// never blinks.
        /// </summary>
        private ErrorProvider OffsettingAdjustmentErrorProvider;
    }
}
