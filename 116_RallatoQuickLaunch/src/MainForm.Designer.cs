using Infragistics.Win.UltraWinToolbars;

namespace Rallato.QuickLaunch
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppointmentBookBtn");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FamilyFileBtn");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LedgerBtn");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartBtn");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OfficeJournalBtn");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DocumentCenterBtn");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OfficeManagerBtn");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExitBtn");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PelneroToolsMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppointmentBookBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppointmentListBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FamilyFileBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LedgerBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ChartBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuestionnairesBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OfficeJournalBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DocumentCenterBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OfficeManagerBtn");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("UpdatesMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TimeClockMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExitBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClockInOutBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetupTimeClockBtn");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("TimeClockMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClockInOutBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SetupTimeClockBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AppointmentListBtn");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuestionnairesBtn");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("UpdatesMenu");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CheckUpdatesBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InstallUpdatesBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UpdatesInfoBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CheckUpdatesBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("InstallUpdatesBtn");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UpdatesInfoBtn");
            this.MenuNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.MainForm_Fill_Panel = new System.Windows.Forms.Panel();
            this._MainForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.TBMgr = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._MainForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.TBMgr)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuNotifyIcon
            // 
            this.TBMgr.SetContextMenuUltra(this.MenuNotifyIcon, "PelneroToolsMenu");
            this.MenuNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("MenuNotifyIcon.Icon")));
            this.MenuNotifyIcon.Text = "Pelnero Quick Launch";
            this.MenuNotifyIcon.Visible = true;
            this.MenuNotifyIcon.DoubleClick += new System.EventHandler(this.MenuNotifyIcon_DoubleClick);
            // 
            // MainForm_Fill_Panel
            // 
            this.MainForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainForm_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.MainForm_Fill_Panel.Name = "MainForm_Fill_Panel";
            this.MainForm_Fill_Panel.Size = new System.Drawing.Size(292, 266);
            this.MainForm_Fill_Panel.TabIndex = 0;
            // 
            // _MainForm_Toolbars_Dock_Area_Left
            // 
            this._MainForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._MainForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MainForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._MainForm_Toolbars_Dock_Area_Left.Name = "_MainForm_Toolbars_Dock_Area_Left";
            this._MainForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 266);
            this._MainForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.TBMgr;
            // 
            // TBMgr
            // 
            this.TBMgr.DesignerFlags = 0;
            this.TBMgr.DockWithinContainer = this;
            this.TBMgr.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.TBMgr.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this.TBMgr.ShowFullMenusDelay = 500;
            appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonTool1.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonTool1.SharedProps.Caption = "Appointment Book";
            appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
            buttonTool2.SharedProps.AppearancesLarge.Appearance = appearance27;
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            buttonTool2.SharedProps.AppearancesSmall.Appearance = appearance15;
            buttonTool2.SharedProps.Caption = "Family File";
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            buttonTool3.SharedProps.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            buttonTool3.SharedProps.AppearancesSmall.Appearance = appearance17;
            buttonTool3.SharedProps.Caption = "Ledger";
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            buttonTool4.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool4.SharedProps.Caption = "Chart";
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            buttonTool5.SharedProps.AppearancesLarge.Appearance = appearance20;
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            buttonTool5.SharedProps.AppearancesSmall.Appearance = appearance18;
            buttonTool5.SharedProps.Caption = "Office Journal";
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance19;
            buttonTool6.SharedProps.Caption = "Document Center";
            appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            buttonTool7.SharedProps.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            buttonTool7.SharedProps.AppearancesSmall.Appearance = appearance22;
            buttonTool7.SharedProps.Caption = "Office Manager";
            appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
            buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance23;
            buttonTool8.SharedProps.Caption = "Exit";
            popupMenuTool1.SharedProps.Caption = "PelneroTools";
            popupMenuTool2.InstanceProps.IsFirstInGroup = true;
            popupMenuTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool18.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            popupMenuTool2,
            popupMenuTool3,
            buttonTool18});
            buttonTool19.SharedProps.Caption = "Employee Clock In/Out";
            buttonTool20.SharedProps.Caption = "Time Clock Setup";
            popupMenuTool4.SharedProps.Caption = "Time Clock";
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21,
            buttonTool22});
            appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool23.SharedProps.AppearancesSmall.Appearance = appearance25;
            buttonTool23.SharedProps.Caption = "Appointment List";
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool24.SharedProps.AppearancesLarge.Appearance = appearance10;
            appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool24.SharedProps.AppearancesSmall.Appearance = appearance11;
            buttonTool24.SharedProps.Caption = "Questionnaires";
            appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
            popupMenuTool5.SharedProps.AppearancesSmall.Appearance = appearance24;
            popupMenuTool5.SharedProps.Caption = "Updates";
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool25,
            buttonTool26,
            buttonTool27});
            buttonTool28.SharedProps.Caption = "Check for Updates...";
            buttonTool29.SharedProps.Caption = "Automatic Updates Settings...";
            buttonTool30.SharedProps.Caption = "Learn About Available Updates...";
            this.TBMgr.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            popupMenuTool1,
            buttonTool19,
            buttonTool20,
            popupMenuTool4,
            buttonTool23,
            buttonTool24,
            popupMenuTool5,
            buttonTool28,
            buttonTool29,
            buttonTool30});
            this.TBMgr.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _MainForm_Toolbars_Dock_Area_Right
            // 
            this._MainForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._MainForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MainForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(292, 0);
            this._MainForm_Toolbars_Dock_Area_Right.Name = "_MainForm_Toolbars_Dock_Area_Right";
            this._MainForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 266);
            this._MainForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.TBMgr;
            // 
            // _MainForm_Toolbars_Dock_Area_Top
            // 
            this._MainForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._MainForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MainForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MainForm_Toolbars_Dock_Area_Top.Name = "_MainForm_Toolbars_Dock_Area_Top";
            this._MainForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(292, 0);
            this._MainForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.TBMgr;
            // 
            // _MainForm_Toolbars_Dock_Area_Bottom
            // 
            this._MainForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._MainForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MainForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 266);
            this._MainForm_Toolbars_Dock_Area_Bottom.Name = "_MainForm_Toolbars_Dock_Area_Bottom";
            this._MainForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(292, 0);
            this._MainForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.TBMgr;
            // 
            // MainForm
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.Controls.Add(this.MainForm_Fill_Panel);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._MainForm_Toolbars_Dock_Area_Bottom);
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TBMgr)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NotifyIcon MenuNotifyIcon;
        private System.Windows.Forms.Panel MainForm_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Left;
        public Infragistics.Win.UltraWinToolbars.UltraToolbarsManager TBMgr;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainForm_Toolbars_Dock_Area_Bottom;
    }
}
