/*
 * Dialog that creates a new patient education topic or edits an existing one. It collects a title,
 * a category, up to three content files and a list of procedure codes, then saves them. The
 * constructor loads an existing topic's record, file names and linked codes into the controls. The
 * browse buttons fill the file boxes, and the add and remove buttons keep listView1 and
 * procCodeArray in step. OkButton_Click validates the input in a fixed order, copies chosen files
 * into the folder from PatientEducationFolder, inserts or updates the topic record and inserts
 * link rows for codes not yet linked; TopicID, -1 for a new topic, steers the validation, the file
 * lookups and the insert-or-update choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ThemeEO;
using Rallato.Common.PatEd;
using Rallato.Shared.Nondb;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.PORep.PatientEd;
using Infragistics.Win.UltraWinEditors;
using Rallato.Persist.Common;
using Rallato.Persist;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for PatEdTopicSetupForm.
	/// </summary>
	public class PatEdTopicSetupForm : System.Windows.Forms.Form
	{
    #region Constructors
    /// <summary>
    /// A topicId of -1 opens an empty form for a new topic, and a value of zero or more loads that
    /// topic. The value is stored in TopicID first because OkButton_Click and RemoveButton_Click
    /// read it later.
    /// </summary>
    public PatEdTopicSetupForm(int topicId)
    {
        this.TopicID = topicId;

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // procCodeArray must exist before any code is added, since AddAdaCodeToListAndPrcCodeArray
      // appends to it for each linked code loaded below.
      procCodeArray = new ArrayList();
      AddItemsToCategoryCombo();

      //set custom procedure code Tree control
      RallatoProcCodeTree procCodeTree = new RallatoProcCodeTree(RallatoProcCodeTreeType.ADA);
      procCodeTree.Size = new Size(275, 225);

      // Only non-negative ids load a record. With the default -1 the inputs stay empty, and the
      // category combo shows its first item.
      if (topicId >= 0)
      {
        // Retrieve the existing topic.
        PETopicRecord topic = new PETopicRecord(topicId);

        // Populate the form with values from the topic.
        this.topicTitleInput.Text = topic.Title;
        // Null or empty file names from the record become String.Empty. The Length checks in
        // OkButton_Click and the browse dialogs' starting-folder lookup then treat the box as
        // empty.
        this.presentationFileInput.Text = ((topic.MultimediaFileName != null) && (topic.MultimediaFileName.Length > 0)) ? topic.MultimediaFileName : String.Empty;
        this.imageFileInput.Text = ((topic.PrintGraphicFileName != null) && (topic.PrintGraphicFileName.Length > 0)) ? topic.PrintGraphicFileName : String.Empty;
        this.textFileInput.Text = ((topic.PrintTextFileName != null) && (topic.PrintTextFileName.Length > 0)) ? topic.PrintTextFileName : String.Empty;

        // The combo is a drop-down list, so setting its Text picks the loaded item whose text
        // equals the topic's category description, when there is one.
        DefPatEdCatRecord category = new DefPatEdCatRecord(topic.CategoryId);
        this.categoryCombo.Text = category.Description;

        // Display procedure codes related to the topicId.
        EntityCollection<PELinkRecord> linkCollection = PELinkRecord.LoadAllByTopic(topicId);
        foreach (PELinkRecord linkRecord in linkCollection)
        {
          // Codes are resolved through the cached procedure code table. A link whose ProcId is not
          // found there is skipped and never shown, and passing displayMessage false keeps the
          // loading silent.
          ProcedureCodeRecord procedureRecord = RallatoSysCache.ProcedureCodes.LookUpById(linkRecord.ProcId);
          if (procedureRecord == null)
          {
            continue;
          }
          AddAdaCodeToListAndPrcCodeArray(procedureRecord.ADACode, false);
        }
        // Standard topics keep their title and presentation file fixed. The printed files,
        // category and procedure codes stay editable.
        if (topic.TopicType == EPatientEducationTopicTypes.StandardTopic)
        {
            this.topicTitleInput.Enabled = false;
            this.presentationFileInput.Enabled = false;
            this.presentationFileBrowse.Enabled = false;
        }
      }
      // This is the first read of PatientEducationFolder, so the folder path is built, created on
      // disk if missing, and cached here. On an access or I/O failure a message is shown and the
      // label gets an empty string.
      this.dataPath.Text = PatientEducationFolder;
      this.topicTitleInput.Focus();
      // The add button stays off until DisableAddButton sees text in the procedure code editor.
      this.addButton.Enabled = false;
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    #endregion Constructors

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer-built layout and event wiring. The drop-down button's key ProcCodeButton must match
    /// the key PatEdTopicSetupForm_Load looks up. listView1 routes ItemActivate,
    /// SelectedIndexChanged and Click to ListViewItemActivate so the remove button tracks the
    /// selection.
    /// </summary>
    private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatEdTopicSetupForm));
            Infragistics.Win.UltraWinEditors.DropDownEditorButton DropDownEditorButton2 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("ProcCodeButton");
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.presentationFileInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.presentationFileBrowse = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.categorySetupButton = new Infragistics.Win.Misc.UltraButton();
            this.topicTitleInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.textFileInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textFileBrowse = new Infragistics.Win.Misc.UltraButton();
            this.imageFileBrowse = new Infragistics.Win.Misc.UltraButton();
            this.imageFileInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraPictureBox2 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.okButton = new Infragistics.Win.Misc.UltraButton();
            this.cancleButton = new Infragistics.Win.Misc.UltraButton();
            this.dataPath = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.removeProcCode = new Rallato.Controls.Core.Buttons.DeleteButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.procCodeColumn = new System.Windows.Forms.ColumnHeader();
            this.descriptionColumn = new System.Windows.Forms.ColumnHeader();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.addButton = new Rallato.Controls.Core.Buttons.AddButton();
            this.ProcCodeTextEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.categoryCombo = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presentationFileInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topicTitleInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textFileInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageFileInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProcCodeTextEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(7, 7);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(60, 21);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "&Topic Title:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(353, 7);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ultraLabel2.Size = new System.Drawing.Size(54, 21);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "&Category:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.ultraPictureBox1);
            this.ultraGroupBox1.Controls.Add(this.presentationFileInput);
            this.ultraGroupBox1.Controls.Add(this.presentationFileBrowse);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 42);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(340, 131);
            this.ultraGroupBox1.TabIndex = 5;
            this.ultraGroupBox1.Text = "Case Presentation Media Content";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(53, 28);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(84, 20);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Select &File:";
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(13, 42);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(34, 34);
            this.ultraPictureBox1.TabIndex = 0;
            // 
            // presentationFileInput
            // 
            this.presentationFileInput.Location = new System.Drawing.Point(53, 49);
            this.presentationFileInput.MaxLength = 140;
            this.presentationFileInput.Name = "presentationFileInput";
            this.presentationFileInput.Size = new System.Drawing.Size(214, 21);
            this.presentationFileInput.TabIndex = 7;
            // 
            // presentationFileBrowse
            // 
            this.presentationFileBrowse.Location = new System.Drawing.Point(273, 49);
            this.presentationFileBrowse.Name = "presentationFileBrowse";
            this.presentationFileBrowse.Size = new System.Drawing.Size(60, 19);
            this.presentationFileBrowse.TabIndex = 8;
            this.presentationFileBrowse.Text = "&Browse";
            this.presentationFileBrowse.Click += new System.EventHandler(this.PresentationFileBrowse_Click);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(53, 76);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(267, 42);
            this.ultraLabel5.TabIndex = 9;
            this.ultraLabel5.Text = "NOTE: Content must be one of these file formats: AVI, MPG, MPEG, MOV, WMA, WMV, " +
    "WAV, MP3, JPG, BMP, PNG or GIF";
            // 
            // categorySetupButton
            // 
            this.categorySetupButton.Location = new System.Drawing.Point(520, 7);
            this.categorySetupButton.Name = "categorySetupButton";
            this.categorySetupButton.Size = new System.Drawing.Size(100, 22);
            this.categorySetupButton.TabIndex = 4;
            this.categorySetupButton.Text = "Category &Setup";
            this.categorySetupButton.Click += new System.EventHandler(this.categorySetupButton_Click);
            // 
            // topicTitleInput
            // 
            this.topicTitleInput.Location = new System.Drawing.Point(67, 7);
            this.topicTitleInput.MaxLength = 80;
            this.topicTitleInput.Name = "topicTitleInput";
            this.topicTitleInput.Size = new System.Drawing.Size(253, 21);
            this.topicTitleInput.TabIndex = 1;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox2.Controls.Add(this.textFileInput);
            this.ultraGroupBox2.Controls.Add(this.textFileBrowse);
            this.ultraGroupBox2.Controls.Add(this.imageFileBrowse);
            this.ultraGroupBox2.Controls.Add(this.imageFileInput);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.ultraPictureBox2);
            this.ultraGroupBox2.Location = new System.Drawing.Point(7, 180);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(340, 146);
            this.ultraGroupBox2.TabIndex = 9;
            this.ultraGroupBox2.Text = "Case Presentation Printed Content";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(53, 76);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(160, 14);
            this.ultraLabel7.TabIndex = 13;
            this.ultraLabel7.Text = "Select Te&xt File:";
            // 
            // textFileInput
            // 
            this.textFileInput.Location = new System.Drawing.Point(53, 97);
            this.textFileInput.MaxLength = 140;
            this.textFileInput.Name = "textFileInput";
            this.textFileInput.Size = new System.Drawing.Size(214, 21);
            this.textFileInput.TabIndex = 14;
            // 
            // textFileBrowse
            // 
            this.textFileBrowse.Location = new System.Drawing.Point(273, 97);
            this.textFileBrowse.Name = "textFileBrowse";
            this.textFileBrowse.Size = new System.Drawing.Size(60, 20);
            this.textFileBrowse.TabIndex = 15;
            this.textFileBrowse.Text = "Br&owse";
            this.textFileBrowse.Click += new System.EventHandler(this.TextFileBrowse_Click);
            // 
            // imageFileBrowse
            // 
            this.imageFileBrowse.Location = new System.Drawing.Point(273, 42);
            this.imageFileBrowse.Name = "imageFileBrowse";
            this.imageFileBrowse.Size = new System.Drawing.Size(60, 20);
            this.imageFileBrowse.TabIndex = 12;
            this.imageFileBrowse.Text = "B&rowse";
            this.imageFileBrowse.Click += new System.EventHandler(this.imageFileBrowse_Click);
            // 
            // imageFileInput
            // 
            this.imageFileInput.Location = new System.Drawing.Point(53, 42);
            this.imageFileInput.MaxLength = 140;
            this.imageFileInput.Name = "imageFileInput";
            this.imageFileInput.Size = new System.Drawing.Size(214, 21);
            this.imageFileInput.TabIndex = 11;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(53, 21);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(160, 14);
            this.ultraLabel6.TabIndex = 10;
            this.ultraLabel6.Text = "Select &Image File:";
            // 
            // ultraPictureBox2
            // 
            this.ultraPictureBox2.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox2.Image = ((object)(resources.GetObject("ultraPictureBox2.Image")));
            this.ultraPictureBox2.Location = new System.Drawing.Point(13, 28);
            this.ultraPictureBox2.Name = "ultraPictureBox2";
            this.ultraPictureBox2.Size = new System.Drawing.Size(34, 34);
            this.ultraPictureBox2.TabIndex = 10;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(7, 333);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(640, 21);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "NOTE:  Content files will be copied into the main content directory:";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(513, 374);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(60, 21);
            this.okButton.TabIndex = 22;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // cancleButton
            // 
            this.cancleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancleButton.Location = new System.Drawing.Point(587, 374);
            this.cancleButton.Name = "cancleButton";
            this.cancleButton.Size = new System.Drawing.Size(60, 21);
            this.cancleButton.TabIndex = 23;
            this.cancleButton.Text = "Cancel";
            this.cancleButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // dataPath
            // 
            this.dataPath.Location = new System.Drawing.Point(7, 354);
            this.dataPath.Name = "dataPath";
            this.dataPath.Size = new System.Drawing.Size(613, 13);
            this.dataPath.TabIndex = 9;
            this.dataPath.Text = "Path_to_pated_directory";
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.removeProcCode);
            this.ultraGroupBox3.Controls.Add(this.listView1);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox3.Controls.Add(this.addButton);
            this.ultraGroupBox3.Controls.Add(this.ProcCodeTextEditor);
            this.ultraGroupBox3.Location = new System.Drawing.Point(353, 42);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(294, 284);
            this.ultraGroupBox3.TabIndex = 16;
            this.ultraGroupBox3.Text = "Associated Procedure Codes";
            // 
            // removeProcCode
            // 
            this.removeProcCode.Enabled = false;
            this.removeProcCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removeProcCode.ForeColor = System.Drawing.SystemColors.Control;
            this.removeProcCode.Location = new System.Drawing.Point(237, 253);
            this.removeProcCode.Margin = new System.Windows.Forms.Padding(0);
            this.removeProcCode.Name = "removeProcCode";
            this.removeProcCode.Size = new System.Drawing.Size(43, 24);
            this.removeProcCode.TabIndex = 21;
            this.removeProcCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.removeProcCode.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.procCodeColumn,
            this.descriptionColumn});
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(7, 55);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(273, 195);
            this.listView1.TabIndex = 20;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.ListViewItemActivate);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListViewItemActivate);
            this.listView1.Click += new System.EventHandler(this.ListViewItemActivate);
            // 
            // procCodeColumn
            // 
            this.procCodeColumn.Text = "Code";
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.Text = "Description";
            this.descriptionColumn.Width = 247;
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(7, 31);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(60, 21);
            this.ultraLabel9.TabIndex = 17;
            this.ultraLabel9.Text = "&Procedure:";
            // 
            // addButton
            // 
            this.addButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 2.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addButton.ForeColor = System.Drawing.SystemColors.Control;
            this.addButton.Location = new System.Drawing.Point(247, 25);
            this.addButton.Margin = new System.Windows.Forms.Padding(0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(33, 24);
            this.addButton.TabIndex = 19;
            this.addButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ProcCodeTextEditor
            // 
            DropDownEditorButton2.Key = "ProcCodeButton";
            this.ProcCodeTextEditor.ButtonsRight.Add(DropDownEditorButton2);
            this.ProcCodeTextEditor.Location = new System.Drawing.Point(67, 28);
            this.ProcCodeTextEditor.Name = "ProcCodeTextEditor";
            this.ProcCodeTextEditor.Size = new System.Drawing.Size(177, 21);
            this.ProcCodeTextEditor.TabIndex = 18;
            this.ProcCodeTextEditor.ValueChanged += new System.EventHandler(this.DisableAddButton);
            // 
            // categoryCombo
            // 
            this.categoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryCombo.Location = new System.Drawing.Point(407, 7);
            this.categoryCombo.Name = "categoryCombo";
            this.categoryCombo.Size = new System.Drawing.Size(106, 21);
            this.categoryCombo.Sorted = true;
            this.categoryCombo.TabIndex = 3;
            // 
            // PatEdTopicSetupForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancleButton;
            this.ClientSize = new System.Drawing.Size(655, 406);
            this.Controls.Add(this.categoryCombo);
            this.Controls.Add(this.ultraGroupBox3);
            this.Controls.Add(this.dataPath);
            this.Controls.Add(this.cancleButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.topicTitleInput);
            this.Controls.Add(this.categorySetupButton);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraGroupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatEdTopicSetupForm";
            this.Text = "Patient Education Topic Setup";
            this.Load += new System.EventHandler(this.PatEdTopicSetupForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.presentationFileInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topicTitleInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textFileInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageFileInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProcCodeTextEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

    #region Private Methods
    /// <summary>
    /// Reloads every category description from the database into the combo, dropping whatever was
    /// there. Because the combo is sorted, index 0 is the alphabetically first description. With no
    /// categories nothing is selected and the combo's Text stays empty, which OkButton_Click maps
    /// to category id 100.
    /// </summary>
    private void AddItemsToCategoryCombo()
    {
        categoryCombo.Items.Clear();
        EntityCollection<DefPatEdCatRecord> defPatEdCatRecordList =
            EntityCollection<DefPatEdCatRecord>.LoadAll();
        if (defPatEdCatRecordList.Count > 0)
        {
            foreach (DefPatEdCatRecord rec in defPatEdCatRecordList)
            {
                categoryCombo.Items.Add(rec.Description);
            }
            categoryCombo.SelectedIndex = 0;
        }
    }

    private void PresentationFileBrowse_Click(object sender, System.EventArgs e)
    {
      // OpenFileDialog can change the process's current directory while browsing. The directory is
      // saved here and restored after the dialog closes, whichever button the user pressed.
      string prevDir = System.IO.Directory.GetCurrentDirectory();

      OpenFileDialog fileDialog = new OpenFileDialog();
      // The dialog opens in the directory of the path already in the box. It opens in the patient
      // education folder when the box is empty or holds a bare file name.
      fileDialog.InitialDirectory = GetWorkingPatientEducationFolder(this.presentationFileInput.Text.ToString());
      fileDialog.Filter = "Media Files|*.AVI;*.MOV;*.MPG;*.MPEG;*.WMV;*.WMA;*.WAV;*.MP3;*.MIDI;*.JPG;*.BMP;*.PNG;*.GIF";

      if (fileDialog.ShowDialog() == DialogResult.OK)
      {
        // The full path is kept in the box. OkButton_Click later strips it to the file name for
        // the record and uses the full path as the copy source.
        this.presentationFileInput.Text = fileDialog.FileName;
      }
      System.IO.Directory.SetCurrentDirectory(prevDir);
    }

    private void categorySetupButton_Click(System.Object sender, System.EventArgs e)
    {
      // Any result other than Cancel leaves the combo untouched. Categories added in the setup
      // form then appear only on a cancel-triggered reload or when this form is next constructed.
      CategorySetupForm catSetupForm = new CategorySetupForm();
      // If the user cancels the category setup, refresh the list back to the current description.
      if (catSetupForm.ShowDialog() == DialogResult.Cancel)
      {
          AddItemsToCategoryCombo();
      }
    }

    /// <summary>
    /// Checks run in a fixed order: title present, title unique, category valid, each file name at
    /// most 140 characters, each named file found, and at least one file given. Each failure shows
    /// a message, focuses the offending control and returns without saving. Only after all checks
    /// pass is the topic inserted or updated, its links added and the form closed.
    /// </summary>
    private void OkButton_Click(System.Object sender, System.EventArgs e)
    {
      //Topic title needs to be entered
      if (this.topicTitleInput.Text.Trim().Length == 0)
      {
        MessageBox.Show(this, "A Topic Title must be entered.",
          "Priletix Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        this.topicTitleInput.Focus();
        return;
      }

      // A new topic is compared with every stored title. An edited one is compared with all titles
      // except its own, so saving it with an unchanged title is allowed.
      if (TopicID == -1)
      {
        if (LookupTopic(this.topicTitleInput.Text.Trim()))
        {
          MessageBox.Show(this, "A Topic by the name of " + this.topicTitleInput.Text + " already exists.  Please enter a unique Topic Title",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.topicTitleInput.Focus();
          return;
        }

      }
      else
      {
        if (LookupTopic(this.topicTitleInput.Text.Trim(), TopicID))
        {
          MessageBox.Show(this, "A Topic by the name of " + this.topicTitleInput.Text + " already exists.  Please enter a unique Topic Title",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.topicTitleInput.Focus();
          return;
        }

      }
      //If category entered is not in the list, message to the user to enter a valid
      if (this.categoryCombo.Text.Length > 0)
      {
        // FindString matches by case-insensitive prefix and returns -1 when no item starts with
        // the text. A match is selected so SelectedItem is set for GetCategoryID below.
        int index = this.categoryCombo.FindString(this.categoryCombo.Text);
        if (index >= 0)
        {
          this.categoryCombo.SelectedIndex = index;
        }
        else
        {
          MessageBox.Show(this, "Please enter a valid category.",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.categoryCombo.Focus();
          return;
        }
      }

      PETopicRecord newPETopicRecord = new PETopicRecord();
      newPETopicRecord.TopicType = EPatientEducationTopicTypes.CaseTopic;
      newPETopicRecord.Title = this.topicTitleInput.Text;
      if (this.categoryCombo.Text.Length > 0)
      {
        newPETopicRecord.CategoryId = GetCategoryID(this.categoryCombo.SelectedItem.ToString());
      }
      else
      {
        // With no category text, the topic gets category id 100.
        newPETopicRecord.CategoryId = 100;
      }

      // Only the file name part is stored: C:\media\clip.avi is saved as clip.avi, and an empty
      // box gives an empty name.
      newPETopicRecord.MultimediaFileName = Path.GetFileName(this.presentationFileInput.Text);

      // 140 equals the MaxLength of the file boxes but is checked on the bare name. A longer full
      // path still passes when its file name is short.
      if (newPETopicRecord.MultimediaFileName.Length > 140)
      {
        MessageBox.Show(this, "File names for images and text files may not exceed 140 characters.  Please select a different file or rename the file.",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.presentationFileInput.Focus();
        return;
      }

      newPETopicRecord.PrintGraphicFileName = Path.GetFileName(this.imageFileInput.Text);

      if (newPETopicRecord.PrintGraphicFileName.Length > 140)
      {
        MessageBox.Show(this, "File names for images and text files may not exceed 140 characters.  Please select a different file or rename the file.",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.imageFileInput.Focus();
        return;
      }

      newPETopicRecord.PrintTextFileName = Path.GetFileName(this.textFileInput.Text);

      if (newPETopicRecord.PrintTextFileName.Length > 140)
      {
        MessageBox.Show(this, "File names for images and text files may not exceed 140 characters.  Please select a different file or rename the file.",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.textFileInput.Focus();
        return;
      }

      // For a new topic the file must exist at the path in the box. For an existing topic the
      // patient education folder is tried first, since a loaded topic's box holds only a bare file
      // name, and the box's path second. For example, editing a topic whose box shows clip.avi
      // finds the folder's clip.avi and copies nothing.
      if (this.presentationFileInput.Text.Length > 0)
      {
        bool fileExists = false;

        // Maybe the file is already in this patient education directory.
        if (TopicID == -1)
        {
          fileExists = File.Exists(this.presentationFileInput.Text);
        }
        else
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.MultimediaFileName);
        }

        // It didn't exist in the directory;  Maybe it exists as specified.
        if ((TopicID != -1) && (!fileExists))
        {
          fileExists = File.Exists(this.presentationFileInput.Text);
        }

        // The file is copied only when the folder holds no file of that name yet. An existing file
        // with the same name is kept, not replaced, even though Copy is told to overwrite.
        if (fileExists)
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.MultimediaFileName);
          if (!fileExists)
          {
            File.Copy(this.presentationFileInput.Text, PatientEducationFolder + newPETopicRecord.MultimediaFileName, true);
          }
        }
        else
        {
          MessageBox.Show("The file " + newPETopicRecord.MultimediaFileName + " does not exist.  Please select a valid content file.",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.presentationFileInput.Focus();
          return;
        }
      }

      // Same lookup and copy steps as for the presentation file, applied to the printed image
      // file.
      if (this.imageFileInput.Text.Length > 0)
      {
        bool fileExists = false;

        // Maybe the file is already in this patient education directory.
        if (TopicID == -1)
        {
          fileExists = File.Exists(this.imageFileInput.Text);
        }
        else
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.PrintGraphicFileName);
        }

        // It didn't exist in the directory;  Maybe it exists as specified.
        if ((TopicID != -1) && (!fileExists))
        {
          fileExists = File.Exists(this.imageFileInput.Text);
        }

        if (fileExists)
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.PrintGraphicFileName);
          if (!fileExists)
          {
            File.Copy(this.imageFileInput.Text, PatientEducationFolder + newPETopicRecord.PrintGraphicFileName, true);
          }
        }
        else
        {
          MessageBox.Show(this, "The file " + newPETopicRecord.PrintGraphicFileName + " does not exist.  Please select a valid content file.",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.imageFileInput.Focus();
          return;
        }

      }

      // Same lookup and copy steps again, for the printed text file.
      if (this.textFileInput.Text.Length > 0)
      {
        bool fileExists = false;

        // Maybe the file is already in this patient education directory.
        if (TopicID == -1)
        {
          fileExists = File.Exists(this.textFileInput.Text);
        }
        else
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.PrintTextFileName);
        }

        // It didn't exist in the directory;  Maybe it exists as specified.
        if ((TopicID != -1) && (!fileExists))
        {
          fileExists = File.Exists(this.textFileInput.Text);
        }

        if (fileExists)
        {
          fileExists = File.Exists(PatientEducationFolder + newPETopicRecord.PrintTextFileName);
          if (!fileExists)
          {
            File.Copy(this.textFileInput.Text, PatientEducationFolder + newPETopicRecord.PrintTextFileName, true);
          }
        }
        else
        {
          MessageBox.Show(this, "The file " + newPETopicRecord.PrintTextFileName + " does not exist.  Please select a valid content file.",
            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.textFileInput.Focus();
          return;
        }

      }
      // This check runs after the file blocks, which copy nothing when all three boxes are empty,
      // so reaching it leaves the folder unchanged.
      if (this.presentationFileInput.Text.Length == 0 &&
        this.imageFileInput.Text.Length == 0 && this.textFileInput.Text.Length == 0)
      {
        MessageBox.Show(this, "No content files have been selected for this Patient Education topic.  Please select at least one content file for this topic.",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        this.presentationFileInput.Focus();
        return;
      }

      // For an existing topic, the record built above is replaced by the stored one. Fields not
      // set here, such as TopicType, keep their stored values, and the title is trimmed on this
      // path only. A new topic is inserted as a case topic.
      if (TopicID >= 0)
      {
        // Existing topic... update it.
        newPETopicRecord = new PETopicRecord(this.TopicID);
        newPETopicRecord.Title = this.topicTitleInput.Text.Trim();
        // Same category rule as for a new topic: the selected description's id, or 100 when there
        // is no category text.
        newPETopicRecord.CategoryId = this.categoryCombo.Text.Length > 0 ? GetCategoryID(this.categoryCombo.SelectedItem.ToString()) : (byte)100;
        newPETopicRecord.MultimediaFileName = Path.GetFileName(this.presentationFileInput.Text);
        newPETopicRecord.PrintGraphicFileName = Path.GetFileName(this.imageFileInput.Text);
        newPETopicRecord.PrintTextFileName = Path.GetFileName(this.textFileInput.Text);
        newPETopicRecord.Update();
      }
      else
      {
        newPETopicRecord.Insert();
      }
      // procCodeArray runs in parallel with listView1.Items: entry i holds the CodeId of row i.
      // One link row is inserted per listed code that is not already linked.
      EntityCollection<PELinkRecord> existingLinks = PELinkRecord.LoadAllByTopic(newPETopicRecord.TopicId);
      int arrayLength = this.listView1.Items.Count;
      for (int i = 0; i < arrayLength; i++)
      {
        bool alreadyLinked = false;
        foreach (PELinkRecord existingLink in existingLinks)
        {
          if (existingLink.ProcId == (int)this.procCodeArray[i])
          {
            alreadyLinked = true;
            break;
          }
        }
        if (alreadyLinked)
        {
          continue;
        }
        PELinkRecord newPELinkRecord = new PELinkRecord();
        newPELinkRecord.TopicId = newPETopicRecord.TopicId;
        newPELinkRecord.ProcId = (int)this.procCodeArray[i];
        newPELinkRecord.Insert();
      }
      // Closing is the last step, so any earlier return keeps the dialog open for correction.
      Close();
    }

    /// <summary>
    /// Returns the directory part of filepath when there is one, else the patient education folder.
    /// For example, C:\media\clip.avi gives C:\media, while clip.avi and an empty string both give
    /// the folder.
    /// </summary>
    private string GetWorkingPatientEducationFolder(string filepath)
    {
      string workingFolder = PatientEducationFolder;
      if (filepath != string.Empty)
      {
        String dir = Path.GetDirectoryName(filepath);
        if (dir != string.Empty)
        {
          workingFolder = dir;
        }
      }
      return workingFolder;
    }

    /// <summary>
    /// Built once, on first read, as the database path plus pated\ and cached in m_PatEdFolder. The
    /// trailing backslash lets callers append a bare file name directly.
    /// </summary>
    private string PatientEducationFolder
    {
      get
      {
        if (m_PatEdFolder == null)
        {
          // The field is set before the directory is created. After a failed creation, the failing
          // read returns an empty string, but later reads return this path without trying again.
          m_PatEdFolder = RegFuncs.GetDatabasePath() + "pated\\";
          if (!Directory.Exists(m_PatEdFolder))
          {
            try
            {
              Directory.CreateDirectory(m_PatEdFolder);
            }
            catch (UnauthorizedAccessException e)
            {
              Console.WriteLine("Error" + e.Message);
              MessageBox.Show("Not authorized to create the directory " + m_PatEdFolder + ".",
                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return (string.Empty);
            }
            catch (IOException e)
            {
              Console.WriteLine("Error" + e.Message);
              MessageBox.Show(e.Message,
                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return (string.Empty);

            }
            catch
            {
              //if this is not handled, we will see a lot of crashes.
              Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
            }
          }
        }
        // Reached on success, when the folder already exists, on any read after the first, or
        // after an unexpected exception that was only written to the console.
        return (m_PatEdFolder);
      }
    }

    private void imageFileBrowse_Click(object sender, EventArgs e)
    {
        // Same save-and-restore of the current directory and the same starting folder rule as the
        // presentation browse; only image types are offered.
        string prevDir = Directory.GetCurrentDirectory();

        OpenFileDialog fileDialog = new OpenFileDialog();

        fileDialog.InitialDirectory = GetWorkingPatientEducationFolder(this.imageFileInput.Text.ToString());
        fileDialog.Filter = "Image Files (*.jpg;*.bmp;*.png;*.gif)|*.JPG;*.BMP;*.PNG;*.GIF";

        if (fileDialog.ShowDialog() == DialogResult.OK)
        {
            this.imageFileInput.Text = fileDialog.FileName;
        }
        Directory.SetCurrentDirectory(prevDir);
    }

    private void TextFileBrowse_Click(object sender, System.EventArgs e)
    {

      // Same save-and-restore and starting folder rule as the other browse handlers; only .txt
      // files are offered.
      string prevDir = System.IO.Directory.GetCurrentDirectory();
      OpenFileDialog fileDialog = new OpenFileDialog();

      fileDialog.InitialDirectory = GetWorkingPatientEducationFolder(this.textFileInput.Text.ToString());
      fileDialog.Filter = "Text Files (*.txt)|*.txt";

      if (fileDialog.ShowDialog() == DialogResult.OK)
      {
        this.textFileInput.Text = fileDialog.FileName;
      }
      System.IO.Directory.SetCurrentDirectory(prevDir);
    }

    /// <summary>
    /// An empty or blank entry is rejected here. A non-empty one is checked by
    /// AddAdaCodeToListAndPrcCodeArray, which shows its own message when the code is unknown.
    /// </summary>
    private void AddButton_Click(System.Object sender, System.EventArgs e)
    {
      string adaCode = this.ProcCodeTextEditor.Text.Trim();
      if (adaCode.Length == 0)
      {
        MessageBox.Show(this, "Please enter a Procedure Code",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      AddAdaCodeToListAndPrcCodeArray(adaCode, true);
    }

    /// <summary>
    /// Shared by the add button and the constructor. Looks the ADA code up in the cached procedure
    /// codes. An unknown code adds nothing and, only when displayMessage is true, warns the user
    /// and resets the editor. A known code becomes a row of code and description with its CodeId in
    /// Tag, and the same CodeId is appended to procCodeArray so row i and entry i stay paired.
    /// </summary>
    public void AddAdaCodeToListAndPrcCodeArray(string adaCode, bool displayMessage)
    {
      ProcedureCodeRecord prcRecord = RallatoSysCache.ProcedureCodes.LookUpByADACode(adaCode);
      if (prcRecord == null)
      {
        if (displayMessage)
        {
          MessageBox.Show(this, "Please enter a Valid Procedure Code",
          "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          this.ProcCodeTextEditor.Clear();
          this.addButton.Enabled = false;
          this.ProcCodeTextEditor.Focus();
        }
        return;
      }

      ListViewItem item = new ListViewItem(new string[] {prcRecord.ADACode, prcRecord.Description});
      item.Tag = prcRecord.CodeId;

      // Do not add the same code twice.
      if (!procCodeArray.Contains(prcRecord.CodeId))
      {
        listView1.Items.Add(item);
        procCodeArray.Add(prcRecord.CodeId);
        // A newly added row is not selected, so the remove button is turned off until the user
        // selects a row.
        this.removeProcCode.Enabled = false;
      }

      // Contains compares the boxed CodeIds by value, so a code already listed is skipped. The
      // editor is still cleared and the add button turned off; typing again re-enables it through
      // DisableAddButton.
      this.ProcCodeTextEditor.Clear();
      this.addButton.Enabled = false;
    }

    /// <summary>
    /// Each selected code's link row for TopicID is deleted from the database at once, before OK is
    /// pressed, so cancelling the dialog does not restore it. Codes added in this session have no
    /// link row yet and are only dropped from the list.
    /// </summary>
    private void RemoveButton_Click(System.Object sender, System.EventArgs e)
    {
      System.Windows.Forms.ListView.SelectedListViewItemCollection selItemCol = listView1.SelectedItems;

      // Delete any links to the deleted codes.
      for (int i = selItemCol.Count - 1; i >= 0; i--)
      {
          // Selected items are walked from the last backwards, so removing one does not shift the
          // positions of those still to be visited.
          int codeId = (int)selItemCol[i].Tag;
          EntityCollection<PELinkRecord> linkCollection = PELinkRecord.LoadAllByTopic(TopicID);
          foreach (PELinkRecord record in linkCollection)
          {
              // If not found, it's probably a new code that was added but not yet committed to the db.
              if (record.ProcId == codeId)
              {
                  record.Delete();
                  break;
              }
          }
          // procCodeArray is trimmed before the list row because the row's Index is read from the
          // item and cannot be read once the item is gone. Both removals use the same index,
          // keeping the pair aligned.
          procCodeArray.RemoveAt(selItemCol[i].Index);
          listView1.Items.RemoveAt(selItemCol[i].Index);
      }
      // After the selected rows are removed nothing is selected, so this turns the remove button
      // off.
      if (listView1.SelectedItems.Count == 0)
      {
        this.removeProcCode.Enabled = false;
      }
    }

    private void CancelButton_Click(System.Object sender, System.EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Builds the procedure code tree, adds it to the form and makes it the drop-down of the editor
    /// button keyed ProcCodeButton. If that key no longer matches the button made in
    /// InitializeComponent, the cast gives null and the next line throws.
    /// </summary>
    private void PatEdTopicSetupForm_Load(object sender, System.EventArgs e)
    {
      RallatoProcCodeTree procCodeTree = new RallatoProcCodeTree(RallatoProcCodeTreeType.ADA);
      procCodeTree.Size = new Size(275, 225);
      this.Controls.Add(procCodeTree);
      DropDownEditorButton dropDownEditorButton = this.ProcCodeTextEditor.ButtonsRight["ProcCodeButton"] as DropDownEditorButton;
      dropDownEditorButton.Control = procCodeTree;
      dropDownEditorButton.RightAlignDropDown = Infragistics.Win.DefaultableBoolean.False;
    }

    /// <summary>
    /// Linear search of all categories, reloaded from the database on each call. The first matching
    /// description wins, and 255 comes back when none matches.
    /// </summary>
    private byte GetCategoryID(string description)
    {
      EntityCollection<DefPatEdCatRecord> defPatEdCatRecordList =
        EntityCollection<DefPatEdCatRecord>.LoadAll();
      if (defPatEdCatRecordList.Count > 0)
      {
        foreach (DefPatEdCatRecord rec in defPatEdCatRecordList)
        {
          if (rec.Description == description)
          {
            return rec.DefId;
          }
        }
      }
      return 255;
    }

    /// <summary>
    /// Compares titles ignoring case and surrounding spaces against every stored topic; for
    /// example, " crowns " matches a stored "Crowns".
    /// </summary>
    private bool LookupTopic(string topicTitle)
    {
      EntityCollection<PETopicRecord> topicList = EntityCollection<PETopicRecord>.LoadAll();
      foreach (PETopicRecord rec in topicList)
      {
        string inputTitle = topicTitle.ToLower();
        string recTitle = rec.Title.ToLower();
        if (inputTitle.Trim() == recTitle.Trim())
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Despite its name this only ever enables the add button, once the editor holds text. Turning
    /// the button off is left to the constructor and AddAdaCodeToListAndPrcCodeArray.
    /// </summary>
    private void DisableAddButton(Object sender, EventArgs e)
    {
      if (this.ProcCodeTextEditor.Text.Length > 0)
      {
        this.addButton.Enabled = true;
      }
    }

    /// <summary>
    /// Wired to three list events, so the remove button follows the selection after keyboard
    /// activation, selection changes and clicks alike.
    /// </summary>
    private void ListViewItemActivate(Object sender, EventArgs e)
    {
      if (this.listView1.SelectedItems.Count > 0)
      {
        this.removeProcCode.Enabled = true;
      }
      else
      {
        this.removeProcCode.Enabled = false;
      }
    }

    /// <summary>
    /// Same comparison as the one-argument overload, but it skips the topic with id topicID so an
    /// edited topic does not clash with its own stored title. For example, editing topic 7 titled
    /// Crowns skips record 7 and finds no clash.
    /// </summary>
    private bool LookupTopic(string topicTitle, int topicID)
    {
      EntityCollection<PETopicRecord> topicList = EntityCollection<PETopicRecord>.LoadAll();
      foreach (PETopicRecord rec in topicList)
      {
        if (rec.TopicId != topicID)
        {
          string inputTitle = topicTitle.ToLower();
          string recTitle = rec.Title.ToLower();
          if (inputTitle.Trim() == recTitle.Trim())
          {
            return true;
          }
        }
      }
      return false;
    }

    #endregion Private Methods

    #region Controls


    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;

    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;

    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.Misc.UltraLabel ultraLabel6;
    private Infragistics.Win.Misc.UltraLabel ultraLabel7;
    private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox2;
    private Infragistics.Win.Misc.UltraButton categorySetupButton;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor topicTitleInput;
    private Infragistics.Win.Misc.UltraButton okButton;
    private Infragistics.Win.Misc.UltraButton cancleButton;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor presentationFileInput;
    private Infragistics.Win.Misc.UltraButton presentationFileBrowse;

    private Infragistics.Win.Misc.UltraButton imageFileBrowse;
    private Infragistics.Win.Misc.UltraButton textFileBrowse;

    private Infragistics.Win.UltraWinEditors.UltraTextEditor imageFileInput;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor textFileInput;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
    private Rallato.Controls.Core.Buttons.AddButton addButton;
    private Infragistics.Win.Misc.UltraLabel ultraLabel9;
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader procCodeColumn;
    private System.Windows.Forms.ColumnHeader descriptionColumn;
    /// <summary>
    /// Boxed CodeId values, one per listView1 row and in the same order. OkButton_Click reads entry
    /// i for row i.
    /// </summary>
    ArrayList procCodeArray;
    /// <summary>
    /// Cache behind PatientEducationFolder; null until the first read.
    /// </summary>
    private string m_PatEdFolder;
    private Infragistics.Win.Misc.UltraLabel dataPath;
    private UltraTextEditor ProcCodeTextEditor;
    private System.Windows.Forms.ComboBox categoryCombo;
    private Rallato.Controls.Core.Buttons.DeleteButton removeProcCode;
    private readonly System.ComponentModel.Container components;

    /// <summary>
    /// -1 marks a new topic; the constructor overwrites it with the id passed in.
    /// </summary>
    public int TopicID { get; set; } = -1;

    #endregion Controls
  }
  }
