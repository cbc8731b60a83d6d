using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.ElectronicConsent.Controls
{
   partial class SignedConsentControl
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignedConsentControl));
         Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.OptionSet fontSizeOptionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FontMenu");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("XLargeFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LargeFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MediumFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NormalFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("XLargeFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LargeFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MediumFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("NormalFontButton", "FontSizeOptionSet");
         Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
         this.FontSizeDropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
         this.DialogImageList = new System.Windows.Forms.ImageList(this.components);
         this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
         this.FormName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.rtFormText = new System.Windows.Forms.RichTextBox();
         this.patientSignaturePanel = new System.Windows.Forms.Panel();
         this.tbRelationship = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.tbPatName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.eSignControlPat = new Rallato.ESignControl.ESignControl();
         this.label5 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.tbPatDate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.providerSignaturePanel = new System.Windows.Forms.Panel();
         this.label7 = new System.Windows.Forms.Label();
         this.tbPracDate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.tbPracName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
         this.eSignControlPrac = new Rallato.ESignControl.ESignControl();
         this.label6 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.AddNotesButton = new Infragistics.Win.Misc.UltraButton();
         this._SignedConsentForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this.SignedConsentControl_Fill_Panel = new System.Windows.Forms.Panel();
         this._SignedConsentControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.FormName)).BeginInit();
         this.patientSignaturePanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tbRelationship)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPatName)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPatDate)).BeginInit();
         this.providerSignaturePanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tbPracDate)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPracName)).BeginInit();
         this.SignedConsentControl_Fill_Panel.SuspendLayout();
         this.SuspendLayout();
         // 
         // FontSizeDropDownButton
         // 
         this.FontSizeDropDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         appearance1.Image = "fontSize.png";
         this.FontSizeDropDownButton.Appearance = appearance1;
         this.FontSizeDropDownButton.ImageList = this.DialogImageList;
         this.FontSizeDropDownButton.ImageSize = new System.Drawing.Size(22, 22);
         this.FontSizeDropDownButton.Location = new System.Drawing.Point(653, 6);
         this.FontSizeDropDownButton.Name = "FontSizeDropDownButton";
         this.FontSizeDropDownButton.PopupItemKey = "FontMenu";
         this.FontSizeDropDownButton.PopupItemProvider = this.ultraToolbarsManager1;
         this.FontSizeDropDownButton.RightAlignPopup = Infragistics.Win.DefaultableBoolean.True;
         this.FontSizeDropDownButton.Size = new System.Drawing.Size(41, 33);
         this.FontSizeDropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
         this.FontSizeDropDownButton.TabIndex = 42;
         // 
         // DialogImageList
         // 
         this.DialogImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DialogImageList.ImageStream")));
         this.DialogImageList.TransparentColor = System.Drawing.Color.Transparent;
         this.DialogImageList.Images.SetKeyName(0, "fontSize.png");
         // 
         // ultraToolbarsManager1
         // 
         appearance7.BackColor = System.Drawing.SystemColors.ButtonFace;
         appearance7.BackColor2 = System.Drawing.SystemColors.ControlLight;
         appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
         this.ultraToolbarsManager1.Appearance = appearance7;
         this.ultraToolbarsManager1.DesignerFlags = 1;
         this.ultraToolbarsManager1.DockWithinContainer = this;
         fontSizeOptionSet1.AllowAllUp = false;
         this.ultraToolbarsManager1.OptionSets.AddRange(new Infragistics.Win.UltraWinToolbars.OptionSet[] {
            fontSizeOptionSet1});
         this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
         popupMenuTool1.SharedProps.Caption = "FontMenu";
         stateButtonTool1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool3.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool4.Checked = true;
         stateButtonTool4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4});
         stateButtonTool5.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool5.OptionSetKey = "FontSizeOptionSet";
         stateButtonTool5.SharedProps.Caption = "X-&Large";
         stateButtonTool6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool6.OptionSetKey = "FontSizeOptionSet";
         stateButtonTool6.SharedProps.Caption = "L&arge";
         stateButtonTool7.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool7.OptionSetKey = "FontSizeOptionSet";
         stateButtonTool7.SharedProps.Caption = "&Medium";
         stateButtonTool8.Checked = true;
         stateButtonTool8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
         stateButtonTool8.OptionSetKey = "FontSizeOptionSet";
         stateButtonTool8.SharedProps.Caption = "&Small";
         this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool7,
            stateButtonTool8});
         this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
         // 
         // FormName
         // 
         this.FormName.Location = new System.Drawing.Point(6, 15);
         this.FormName.Name = "FormName";
         this.FormName.ReadOnly = true;
         this.FormName.Size = new System.Drawing.Size(248, 21);
         this.FormName.TabIndex = 24;
         this.FormName.TabStop = false;
         // 
         // rtFormText
         // 
         this.rtFormText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.rtFormText.Location = new System.Drawing.Point(6, 42);
         this.rtFormText.MaxLength = 5050;
         this.rtFormText.MinimumSize = new System.Drawing.Size(100, 20);
         this.rtFormText.Name = "rtFormText";
         this.rtFormText.ReadOnly = true;
         this.rtFormText.Size = new System.Drawing.Size(688, 298);
         this.rtFormText.TabIndex = 25;
         this.rtFormText.Text = "";
         // 
         // patientSignaturePanel
         // 
         this.patientSignaturePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.patientSignaturePanel.Controls.Add(this.tbRelationship);
         this.patientSignaturePanel.Controls.Add(this.tbPatName);
         this.patientSignaturePanel.Controls.Add(this.eSignControlPat);
         this.patientSignaturePanel.Controls.Add(this.label5);
         this.patientSignaturePanel.Controls.Add(this.label4);
         this.patientSignaturePanel.Controls.Add(this.label2);
         this.patientSignaturePanel.Controls.Add(this.label1);
         this.patientSignaturePanel.Controls.Add(this.tbPatDate);
         this.patientSignaturePanel.Location = new System.Drawing.Point(7, 375);
         this.patientSignaturePanel.MinimumSize = new System.Drawing.Size(270, 140);
         this.patientSignaturePanel.Name = "patientSignaturePanel";
         this.patientSignaturePanel.Size = new System.Drawing.Size(342, 163);
         this.patientSignaturePanel.TabIndex = 0;
         // 
         // tbRelationship
         // 
         this.tbRelationship.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.tbRelationship.Location = new System.Drawing.Point(113, 135);
         this.tbRelationship.MaxLength = 29;
         this.tbRelationship.Name = "tbRelationship";
         this.tbRelationship.Size = new System.Drawing.Size(157, 21);
         this.tbRelationship.TabIndex = 51;
         this.tbRelationship.TextChanged += new System.EventHandler(this.tbPatName_TextChanged);
         // 
         // tbPatName
         // 
         this.tbPatName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.tbPatName.Location = new System.Drawing.Point(49, 87);
         this.tbPatName.MaxLength = 60;
         this.tbPatName.Name = "tbPatName";
         this.tbPatName.Size = new System.Drawing.Size(221, 21);
         this.tbPatName.TabIndex = 47;
         this.tbPatName.TextChanged += new System.EventHandler(this.tbPatName_TextChanged);
         // 
         // eSignControlPat
         // 
         this.eSignControlPat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.eSignControlPat.HasSignature = false;
         this.eSignControlPat.Location = new System.Drawing.Point(1, 21);
         this.eSignControlPat.Name = "eSignControlPat";
         this.eSignControlPat.SignatureDevice = null;
         this.eSignControlPat.Size = new System.Drawing.Size(338, 63);
         this.eSignControlPat.TabIndex = 45;
         this.eSignControlPat.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.eSignControlPat_SignatureChanged);
         // 
         // label5
         // 
         this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label5.Location = new System.Drawing.Point(1, 135);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(120, 23);
         this.label5.TabIndex = 50;
         this.label5.Text = "Relationship to patient:";
         this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label4
         // 
         this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label4.Location = new System.Drawing.Point(1, 87);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(40, 23);
         this.label4.TabIndex = 46;
         this.label4.Text = "Name:";
         this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(3, 2);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(176, 23);
         this.label2.TabIndex = 44;
         this.label2.Text = "Patient/Representative signature";
         // 
         // label1
         // 
         this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label1.Location = new System.Drawing.Point(1, 111);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(32, 23);
         this.label1.TabIndex = 48;
         this.label1.Text = "Date:";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // tbPatDate
         // 
         this.tbPatDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.tbPatDate.Location = new System.Drawing.Point(49, 111);
         this.tbPatDate.Name = "tbPatDate";
         this.tbPatDate.ReadOnly = true;
         this.tbPatDate.Size = new System.Drawing.Size(221, 21);
         this.tbPatDate.TabIndex = 49;
         this.tbPatDate.TabStop = false;
         // 
         // providerSignaturePanel
         // 
         this.providerSignaturePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.providerSignaturePanel.Controls.Add(this.label7);
         this.providerSignaturePanel.Controls.Add(this.tbPracDate);
         this.providerSignaturePanel.Controls.Add(this.tbPracName);
         this.providerSignaturePanel.Controls.Add(this.eSignControlPrac);
         this.providerSignaturePanel.Controls.Add(this.label6);
         this.providerSignaturePanel.Controls.Add(this.label3);
         this.providerSignaturePanel.Location = new System.Drawing.Point(350, 375);
         this.providerSignaturePanel.MinimumSize = new System.Drawing.Size(270, 138);
         this.providerSignaturePanel.Name = "providerSignaturePanel";
         this.providerSignaturePanel.Size = new System.Drawing.Size(342, 138);
         this.providerSignaturePanel.TabIndex = 1;
         // 
         // label7
         // 
         this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label7.Location = new System.Drawing.Point(-1, 86);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(40, 23);
         this.label7.TabIndex = 47;
         this.label7.Text = "Name:";
         this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // tbPracDate
         // 
         this.tbPracDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.tbPracDate.Location = new System.Drawing.Point(52, 110);
         this.tbPracDate.Name = "tbPracDate";
         this.tbPracDate.ReadOnly = true;
         this.tbPracDate.Size = new System.Drawing.Size(216, 21);
         this.tbPracDate.TabIndex = 43;
         this.tbPracDate.TabStop = false;
         // 
         // tbPracName
         // 
         this.tbPracName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                     | System.Windows.Forms.AnchorStyles.Right)));
         editorButton1.Text = ">...";
         this.tbPracName.ButtonsRight.Add(editorButton1);
         this.tbPracName.Location = new System.Drawing.Point(52, 87);
         this.tbPracName.MaxLength = 60;
         this.tbPracName.Name = "tbPracName";
         this.tbPracName.Size = new System.Drawing.Size(216, 21);
         this.tbPracName.TabIndex = 41;
         this.tbPracName.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.PracName_EditorButtonClick);
         this.tbPracName.TextChanged += new System.EventHandler(this.tbPatName_TextChanged);
         // 
         // eSignControlPrac
         // 
         this.eSignControlPrac.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.eSignControlPrac.HasSignature = false;
         this.eSignControlPrac.Location = new System.Drawing.Point(2, 21);
         this.eSignControlPrac.Name = "eSignControlPrac";
         this.eSignControlPrac.SignatureDevice = null;
         this.eSignControlPrac.Size = new System.Drawing.Size(339, 61);
         this.eSignControlPrac.TabIndex = 40;
         this.eSignControlPrac.SignatureChanged += new Rallato.ESignControl.SignatureChangedHandler(this.eSignControlPrac_SignatureChanged);
         // 
         // label6
         // 
         this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label6.Location = new System.Drawing.Point(1, 108);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(40, 23);
         this.label6.TabIndex = 42;
         this.label6.Text = "Date:";
         this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(2, 2);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(102, 23);
         this.label3.TabIndex = 39;
         this.label3.Text = "Practice signature";
         // 
         // AddNotesButton
         // 
         this.AddNotesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.AddNotesButton.Location = new System.Drawing.Point(6, 346);
         this.AddNotesButton.Name = "AddNotesButton";
         this.AddNotesButton.Size = new System.Drawing.Size(125, 23);
         this.AddNotesButton.TabIndex = 52;
         this.AddNotesButton.Text = "&Additional Notes...";
         this.AddNotesButton.Click += new System.EventHandler(this.AddNotesButton_Click);
         // 
         // _SignedConsentForm_Toolbars_Dock_Area_Top
         // 
         this._SignedConsentForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._SignedConsentForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
         this._SignedConsentForm_Toolbars_Dock_Area_Top.Name = "_SignedConsentForm_Toolbars_Dock_Area_Top";
         this._SignedConsentForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(699, 0);
         this._SignedConsentForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentForm_Toolbars_Dock_Area_Bottom
         // 
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 543);
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.Name = "_SignedConsentForm_Toolbars_Dock_Area_Bottom";
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(699, 0);
         this._SignedConsentForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentForm_Toolbars_Dock_Area_Left
         // 
         this._SignedConsentForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._SignedConsentForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
         this._SignedConsentForm_Toolbars_Dock_Area_Left.Name = "_SignedConsentForm_Toolbars_Dock_Area_Left";
         this._SignedConsentForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 543);
         this._SignedConsentForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentForm_Toolbars_Dock_Area_Right
         // 
         this._SignedConsentForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._SignedConsentForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(699, 0);
         this._SignedConsentForm_Toolbars_Dock_Area_Right.Name = "_SignedConsentForm_Toolbars_Dock_Area_Right";
         this._SignedConsentForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 543);
         this._SignedConsentForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // SignedConsentControl_Fill_Panel
         // 
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.providerSignaturePanel);
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.patientSignaturePanel);
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.AddNotesButton);
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.FontSizeDropDownButton);
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.FormName);
         this.SignedConsentControl_Fill_Panel.Controls.Add(this.rtFormText);
         this.SignedConsentControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
         this.SignedConsentControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.SignedConsentControl_Fill_Panel.Location = new System.Drawing.Point(0, 0);
         this.SignedConsentControl_Fill_Panel.MinimumSize = new System.Drawing.Size(100, 100);
         this.SignedConsentControl_Fill_Panel.Name = "SignedConsentControl_Fill_Panel";
         this.SignedConsentControl_Fill_Panel.Size = new System.Drawing.Size(699, 543);
         this.SignedConsentControl_Fill_Panel.TabIndex = 61;
         // 
         // _SignedConsentControl_Toolbars_Dock_Area_Left
         // 
         this._SignedConsentControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._SignedConsentControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
         this._SignedConsentControl_Toolbars_Dock_Area_Left.Name = "_SignedConsentControl_Toolbars_Dock_Area_Left";
         this._SignedConsentControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 543);
         this._SignedConsentControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentControl_Toolbars_Dock_Area_Right
         // 
         this._SignedConsentControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._SignedConsentControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(699, 0);
         this._SignedConsentControl_Toolbars_Dock_Area_Right.Name = "_SignedConsentControl_Toolbars_Dock_Area_Right";
         this._SignedConsentControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 543);
         this._SignedConsentControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentControl_Toolbars_Dock_Area_Top
         // 
         this._SignedConsentControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._SignedConsentControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
         this._SignedConsentControl_Toolbars_Dock_Area_Top.Name = "_SignedConsentControl_Toolbars_Dock_Area_Top";
         this._SignedConsentControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(699, 0);
         this._SignedConsentControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _SignedConsentControl_Toolbars_Dock_Area_Bottom
         // 
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 543);
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.Name = "_SignedConsentControl_Toolbars_Dock_Area_Bottom";
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(699, 0);
         this._SignedConsentControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // SignedConsentControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.SignedConsentControl_Fill_Panel);
         this.Controls.Add(this._SignedConsentForm_Toolbars_Dock_Area_Left);
         this.Controls.Add(this._SignedConsentForm_Toolbars_Dock_Area_Right);
         this.Controls.Add(this._SignedConsentControl_Toolbars_Dock_Area_Left);
         this.Controls.Add(this._SignedConsentControl_Toolbars_Dock_Area_Right);
         this.Controls.Add(this._SignedConsentForm_Toolbars_Dock_Area_Top);
         this.Controls.Add(this._SignedConsentForm_Toolbars_Dock_Area_Bottom);
         this.Controls.Add(this._SignedConsentControl_Toolbars_Dock_Area_Top);
         this.Controls.Add(this._SignedConsentControl_Toolbars_Dock_Area_Bottom);
         this.MinimumSize = new System.Drawing.Size(170, 200);
         this.Name = "SignedConsentControl";
         this.Size = new System.Drawing.Size(699, 543);
         this.Load += new System.EventHandler(this.SignedConsentControl_Load);
         ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.FormName)).EndInit();
         this.patientSignaturePanel.ResumeLayout(false);
         this.patientSignaturePanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tbRelationship)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPatName)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPatDate)).EndInit();
         this.providerSignaturePanel.ResumeLayout(false);
         this.providerSignaturePanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.tbPracDate)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.tbPracName)).EndInit();
         this.SignedConsentControl_Fill_Panel.ResumeLayout(false);
         this.SignedConsentControl_Fill_Panel.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion
      private Infragistics.Win.Misc.UltraDropDownButton FontSizeDropDownButton;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor FormName;
      private System.Windows.Forms.RichTextBox rtFormText;
      private Panel patientSignaturePanel;
      private Infragistics.Win.Misc.UltraButton AddNotesButton;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor tbRelationship;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor tbPatName;
      private Rallato.ESignControl.ESignControl eSignControlPat;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label1;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor tbPatDate;
      private Panel providerSignaturePanel;
      private System.Windows.Forms.Label label7;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor tbPracDate;
      private Infragistics.Win.UltraWinEditors.UltraTextEditor tbPracName;
      private Rallato.ESignControl.ESignControl eSignControlPrac;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Label label3;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
      private System.Windows.Forms.Panel SignedConsentControl_Fill_Panel;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentForm_Toolbars_Dock_Area_Left;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentForm_Toolbars_Dock_Area_Right;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentControl_Toolbars_Dock_Area_Left;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentControl_Toolbars_Dock_Area_Right;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentForm_Toolbars_Dock_Area_Top;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentForm_Toolbars_Dock_Area_Bottom;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentControl_Toolbars_Dock_Area_Top;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _SignedConsentControl_Toolbars_Dock_Area_Bottom;
      private ImageList DialogImageList;

   }
}
