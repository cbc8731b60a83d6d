/*
 * Options dialog for printing progress notes. It combines a metadata-driven column picker with
 * seven status filter checkboxes, all of which start checked. As an IMetaDataCollection,
 * QueryMetaData builds the default column list, and the constructor loads that list into the
 * picker. The status properties read and write the checkboxes directly. On OK, the picker's item
 * order and check states are written back into the metadata elements; Cancel leaves the elements
 * as they were.
 */
using System;
using Microsoft.Win32;
using System.Drawing;

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Summary description for SelectProgNotesOptionsDlg.
	/// </summary>
	public class SelectProgNotesOptionsDlg : System.Windows.Forms.Form, 
		Rallato.PORep.IMetaDataCollection
	{
		private System.Windows.Forms.Label label1;
		private Rallato.Controls.DUG.MetadataCustomerizerControl selectColumns;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxTreatmentPlan;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxCompletedWork;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxExistingWork;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxConditions;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxExams;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxProcedureNotes;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxClinicalNotes;
		private Infragistics.Win.Misc.UltraButton buttonOK;
		private Infragistics.Win.Misc.UltraButton buttonCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectProgNotesOptionsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


			// For UserSelectableRTF, QueryMetaData always returns a DUGMetaData, so this cast
			// cannot fail.
			selectColumns.MetaData=(Rallato.PORep.DUGMetaData)QueryMetaData(Rallato.PORep.EMetaDataType.UserSelectableRTF);
		}
		/// <summary>
		/// Unlike the MetaData setter, which assigns the picker's MetaData property, this passes
		/// the new metadata to the picker's Refresh method.
		/// </summary>
		public void Update(Rallato.PORep.DUGMetaData newMetaData)
		{
			selectColumns.Refresh(newMetaData);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.selectColumns = new Rallato.Controls.DUG.MetadataCustomerizerControl();
			this.label1 = new System.Windows.Forms.Label();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.checkBoxClinicalNotes = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxProcedureNotes = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxExams = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxConditions = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxExistingWork = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxCompletedWork = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.checkBoxTreatmentPlan = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.buttonOK = new Infragistics.Win.Misc.UltraButton();
			this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// selectColumns
			// 
			this.selectColumns.Location = new System.Drawing.Point(16, 24);
			this.selectColumns.MetaData = null;
			this.selectColumns.Name = "selectColumns";
			this.selectColumns.Size = new System.Drawing.Size(264, 224);
			this.selectColumns.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Selected Columns will be included on the printed Patient Chart.";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.checkBoxClinicalNotes);
			this.ultraGroupBox1.Controls.Add(this.checkBoxProcedureNotes);
			this.ultraGroupBox1.Controls.Add(this.checkBoxExams);
			this.ultraGroupBox1.Controls.Add(this.checkBoxConditions);
			this.ultraGroupBox1.Controls.Add(this.checkBoxExistingWork);
			this.ultraGroupBox1.Controls.Add(this.checkBoxCompletedWork);
			this.ultraGroupBox1.Controls.Add(this.checkBoxTreatmentPlan);
			this.ultraGroupBox1.Location = new System.Drawing.Point(288, 24);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(144, 160);
			this.ultraGroupBox1.SupportThemes = false;
			this.ultraGroupBox1.TabIndex = 2;
			this.ultraGroupBox1.Text = "S&tatus Filters:";
			// 
			// checkBoxClinicalNotes
			// 
			this.checkBoxClinicalNotes.Checked = true;
			this.checkBoxClinicalNotes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxClinicalNotes.Location = new System.Drawing.Point(16, 136);
			this.checkBoxClinicalNotes.Name = "checkBoxClinicalNotes";
			
			this.checkBoxClinicalNotes.TabIndex = 6;
			this.checkBoxClinicalNotes.Text = "Clinical Notes";
			// 
			// checkBoxProcedureNotes
			// 
			this.checkBoxProcedureNotes.Checked = true;
			this.checkBoxProcedureNotes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxProcedureNotes.Location = new System.Drawing.Point(16, 116);
			this.checkBoxProcedureNotes.Name = "checkBoxProcedureNotes";
			
			this.checkBoxProcedureNotes.TabIndex = 5;
			this.checkBoxProcedureNotes.Text = "Procedure Notes";
			// 
			// checkBoxExams
			// 
			this.checkBoxExams.Checked = true;
			this.checkBoxExams.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExams.Location = new System.Drawing.Point(16, 96);
			this.checkBoxExams.Name = "checkBoxExams";
			
			this.checkBoxExams.TabIndex = 4;
			this.checkBoxExams.Text = "Exams";
			// 
			// checkBoxConditions
			// 
			this.checkBoxConditions.Checked = true;
			this.checkBoxConditions.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxConditions.Location = new System.Drawing.Point(16, 76);
			this.checkBoxConditions.Name = "checkBoxConditions";
			
			this.checkBoxConditions.TabIndex = 3;
			this.checkBoxConditions.Text = "Conditions";
			// 
			// checkBoxExistingWork
			// 
			this.checkBoxExistingWork.Checked = true;
			this.checkBoxExistingWork.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExistingWork.Location = new System.Drawing.Point(16, 56);
			this.checkBoxExistingWork.Name = "checkBoxExistingWork";
			
			this.checkBoxExistingWork.TabIndex = 2;
			this.checkBoxExistingWork.Text = "Existing Work";
			// 
			// checkBoxCompletedWork
			// 
			this.checkBoxCompletedWork.Checked = true;
			this.checkBoxCompletedWork.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCompletedWork.Location = new System.Drawing.Point(16, 36);
			this.checkBoxCompletedWork.Name = "checkBoxCompletedWork";
			
			this.checkBoxCompletedWork.TabIndex = 1;
			this.checkBoxCompletedWork.Text = "Completed Work";
			// 
			// checkBoxTreatmentPlan
			// 
			this.checkBoxTreatmentPlan.Checked = true;
			this.checkBoxTreatmentPlan.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxTreatmentPlan.Location = new System.Drawing.Point(16, 16);
			this.checkBoxTreatmentPlan.Name = "checkBoxTreatmentPlan";
			
			this.checkBoxTreatmentPlan.TabIndex = 0;
			this.checkBoxTreatmentPlan.Text = "Treatment Plan";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(352, 192);
			this.buttonOK.Name = "buttonOK";
			
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(352, 220);
			this.buttonCancel.Name = "buttonCancel";
			
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SelectProgNotesOptionsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(440, 255);
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.selectColumns);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectProgNotesOptionsDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Options";
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Any type other than UserSelectableRTF returns null. Each call builds a new collection of
		/// eight elements, so every caller gets an unshared default list.
		/// </summary>
		public object QueryMetaData(Rallato.PORep.EMetaDataType type)
		{
			object metadata=null;
			if(type==Rallato.PORep.EMetaDataType.UserSelectableRTF)
			{
				Rallato.PORep.DUGMetaData md=new Rallato.PORep.DUGMetaData();
				// The fourth argument runs 0 to 7 in the order the elements are added.
				md.Add(new Rallato.PORep.DUGMetaDataElement("Date","Date",Rallato.PORep.EDefaultColumnState.Undefined,0,90));
				md.Add(new Rallato.PORep.DUGMetaDataElement("ToothString","Tooth",Rallato.PORep.EDefaultColumnState.Undefined,1,90));
				md.Add(new Rallato.PORep.DUGMetaDataElement("Surface","Surface",Rallato.PORep.EDefaultColumnState.Undefined,2,12));
				md.Add(new Rallato.PORep.DUGMetaDataElement("ProcCode","Procedure Code",Rallato.PORep.EDefaultColumnState.Undefined,3,12));
				md.Add(new Rallato.PORep.DUGMetaDataElement("ProviderId","Provider",Rallato.PORep.EDefaultColumnState.Undefined,4,90));
				md.Add(new Rallato.PORep.DUGMetaDataElement("Description","Description",Rallato.PORep.EDefaultColumnState.Undefined,5,80));
				md.Add(new Rallato.PORep.DUGMetaDataElement("StatusString","Status",Rallato.PORep.EDefaultColumnState.Undefined,6,40));
				md.Add(new Rallato.PORep.DUGMetaDataElement("Amount","Amount",Rallato.PORep.EDefaultColumnState.Undefined,7,80));

				metadata=md;
			}
			return metadata;
		}
		/// <summary>
		/// The status flags have no backing fields. They take effect through the checkbox controls,
		/// which the designer code sets to checked.
		/// </summary>
		public bool TreatmentPlan
		{
			get{return checkBoxTreatmentPlan.Checked;}
			set{checkBoxTreatmentPlan.Checked=value;}
		}
		public bool CompletedWork
		{
			get{return checkBoxCompletedWork.Checked;}
			set{checkBoxCompletedWork.Checked=value;}
		}
		public bool ExistingWork
		{
			get{return checkBoxExistingWork.Checked;}
			set{checkBoxExistingWork.Checked=value;}
		}
		public bool Conditions
		{
			get{return checkBoxConditions.Checked;}
			set{checkBoxConditions.Checked=value;}
		}
		public bool Exams
		{
			get{return checkBoxExams.Checked;}
			set{checkBoxExams.Checked=value;}
		}
		public bool ProcedureNotes
		{
			get{return checkBoxProcedureNotes.Checked;}
			set{checkBoxProcedureNotes.Checked=value;}
		}
		public bool ClinicalNotes
		{
			get{return checkBoxClinicalNotes.Checked;}
			set{checkBoxClinicalNotes.Checked=value;}
		}
		/// <summary>
		/// Returns the picker's current collection. Because OK edits that collection's elements,
		/// its contents change when the user confirms.
		/// </summary>
		public Rallato.PORep.DUGMetaData MetaData
		{
			get{return (Rallato.PORep.DUGMetaData)selectColumns.MetaData;}
			set{selectColumns.MetaData=value;}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// For each element, the loop finds the picker item whose text equals ColumnAlias. It
			// records that item's position in OriginX and marks the column Hide when the item is
			// unchecked. For example, an "Amount" item moved to the top and unchecked gets OriginX
			// 0 and state Hide. Elements with no matching item keep their values.
			foreach(Rallato.PORep.DUGMetaDataElement element in selectColumns.MetaData)
			{
				for(int i=0; i<selectColumns.Count();i++)
				{
					if(element.ColumnAlias == selectColumns.ItemText(i))
					{
						element.OriginX=i;
						if(selectColumns.ItemChecked(i)) element.ColumnState=Rallato.PORep.EDefaultColumnState.Undefined;
						else element.ColumnState=Rallato.PORep.EDefaultColumnState.Hide;
					}
				}
			}

			// The caller reads MetaData and the status flags only after this OK result.
			this.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
	}
}
