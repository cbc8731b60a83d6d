/*
 * Shows insurance carriers in a read-only grid built on AllListControl. InitializeComponent adds
 * seven columns, each bound by aspect name (CarrierName, Group, Employer and so on) to the listed
 * objects. The constructor then hides and disables the inherited all check box, sorts by carrier
 * name, and cancels every cell edit that starts.
 */
using System.ComponentModel;
using Rallato.Controls.Welvavel;

namespace Rallato.Controls.Core.List
{
    /// <summary>
    /// Displays a read-only list of insurance carriers.
    /// </summary>
    public class InsuranceCarrierControl : AllListControl
    {
        #region Constructor

        /// <summary>
        /// Construct the control
        /// </summary>
        public InsuranceCarrierControl()
        {
           // This must run first, because the lines below use olvColumnCarrierName, which is null
           // until InitializeComponent creates it.
           InitializeComponent();

            // A read-only carrier list has no use for select all, so the inherited check box is
            // both hidden and disabled.
            _allCheckBox.Visible = false;
            _allCheckBox.Enabled = false;
                       
            _welvavelControl.PrimarySortColumn = olvColumnCarrierName;
            _welvavelControl.CellEditStarting += new CellEditEventHandler(WelvavelControl_CellEditStarting);
        }

        #endregion

        #region Methods

        #region Events

        #region Welvavel Control Events

		/// <summary>
		/// Edit activation is already None in the design code, but cancelling here keeps cells
		/// read-only even if that mode is changed later.
		/// </summary>
		private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
		{
            // Cancel all edit starting events
            e.Cancel = true;
        }

        #endregion Welvavel Control Events
        #endregion Events
        #endregion Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            // The base class disposes its own resources whatever the disposing flag is.
            base.Dispose( disposing );        

        }

		#region Design

        private System.ComponentModel.IContainer components;
        private OLVColumn olvColumnCarrierName;
        private OLVColumn olvColumnGroupPlan;
        private OLVColumn olvColumnEmpName;
        private OLVColumn olvColumnGroupNum;
        private OLVColumn olvColumnLocalNum;
        private OLVColumn olvColumnPayorId;
        private OLVColumn olvColumnAddress;

        /// <summary>
        /// Initialize the user control's design components
        /// </summary>
        private void InitializeComponent()
        {
            this.olvColumnCarrierName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnGroupPlan = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnEmpName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnGroupNum = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnLocalNum = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnPayorId = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnAddress = new Rallato.Controls.Welvavel.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _welvavelControl
            // 
            this._welvavelControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.None;
            this._welvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnCarrierName,
            this.olvColumnGroupPlan,
            this.olvColumnEmpName,
            this.olvColumnGroupNum,
            this.olvColumnLocalNum,
            this.olvColumnPayorId,
            this.olvColumnAddress});
            this._welvavelControl.Location = new System.Drawing.Point(6, 35);
            this._welvavelControl.ShowGroups = false;
            this._welvavelControl.Size = new System.Drawing.Size(769, 198);
            this._welvavelControl.TabIndex = 2;
            // 
            // olvColumnCarrierName
            // 
            this.olvColumnCarrierName.AspectName = "CarrierName";
            this.olvColumnCarrierName.DisplayIndex = 0;
            this.olvColumnCarrierName.MinimumWidth = 3;
            this.olvColumnCarrierName.Text = "Carrier Name";
            this.olvColumnCarrierName.Width = 160;
            // 
            // olvColumnGroupPlan
            // 
            this.olvColumnGroupPlan.AspectName = "Group";
            this.olvColumnGroupPlan.DisplayIndex = 1;
            this.olvColumnGroupPlan.MinimumWidth = 3;
            this.olvColumnGroupPlan.Text = "Group Plan";
            this.olvColumnGroupPlan.Width = 110;
            // 
            // olvColumnEmpName
            // 
            this.olvColumnEmpName.AspectName = "Employer";
            this.olvColumnEmpName.DisplayIndex = 2;
            this.olvColumnEmpName.MinimumWidth = 3;
            this.olvColumnEmpName.Text = "Employer Name";
            this.olvColumnEmpName.Width = 150;
            // 
            // olvColumnGroupNum
            // 
            this.olvColumnGroupNum.AspectName = "GroupNum";
            this.olvColumnGroupNum.DisplayIndex = 3;
            this.olvColumnGroupNum.MinimumWidth = 3;
            this.olvColumnGroupNum.Text = "Group #";
            // 
            // olvColumnLocalNum
            // 
            this.olvColumnLocalNum.AspectName = "LocalNum";
            this.olvColumnLocalNum.DisplayIndex = 4;
            this.olvColumnLocalNum.MinimumWidth = 3;
            this.olvColumnLocalNum.Text = "Local #";
            this.olvColumnLocalNum.Width = 70;
            // 
            // olvColumnPayorId
            // 
            this.olvColumnPayorId.AspectName = "PayerId";
            this.olvColumnPayorId.DisplayIndex = 5;
            this.olvColumnPayorId.MinimumWidth = 3;
            this.olvColumnPayorId.Text = "Payor ID";
            this.olvColumnPayorId.Width = 70;
            // 
            // olvColumnAddress
            // 
            this.olvColumnAddress.AspectName = "Address";
            this.olvColumnAddress.DisplayIndex = 6;
            this.olvColumnAddress.MinimumWidth = 3;
            this.olvColumnAddress.Text = "Address";
            this.olvColumnAddress.Width = 120;
            // 
            // InsuranceCarrierControl
            // 
            this.AllowGroups = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.None;
            this.Name = "InsuranceCarrierControl";
            this.Size = new System.Drawing.Size(781, 236);
            ((System.ComponentModel.ISupportInitialize)(this._welvavelControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Design
	}
}
