/*
 * Finds a patient's surface restoration procedures for one tooth and lets the user edit their
 * surface painting. DoesToothHaveSurfaceRestoration and EditSurfaceRestoration apply the same
 * filter to the progress items loaded with the ESP mask: ProcedureContainer items whose PaintType
 * matches and whose RangeStart is the requested tooth. EditSurfaceRestoration shows a message when
 * nothing matches, edits a single match directly, and otherwise opens this dialog. Every edit goes
 * through EditSurfPaintForm.EditSurfacePainting and is saved with DbUpdate only when that call
 * returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;

using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist.Progress.Items;
using Rallato.Chart.Properties;

namespace Rallato.Chart.SelectForms
{
  /// <summary>
  /// Lets the user pick one of a tooth's surface restoration procedures to edit.
  /// </summary>
  public class ESPProcSelect : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ListView ProcedureListView;
    private System.Windows.Forms.ColumnHeader DateHeader;
    private System.Windows.Forms.ColumnHeader SurfaceHeader;
    private System.Windows.Forms.ColumnHeader ProcHeader;
    private System.Windows.Forms.ColumnHeader DescHeader;
    private System.Windows.Forms.ColumnHeader StatusHeader;
    private UltraButton EditBtn;
    private UltraButton CloseBtn;
    private Label label1;
    private Label ToothNumberLabel;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// The patient is passed to DbUpdate whenever an edited procedure is saved; m_Procs holds the
    /// filtered procedures that the Load handler lists.
    /// </summary>
    private Rallato.POAssist.Patient m_Patient;
    private ProcedureContainer[] m_Procs;

    #region Constructor
    /// <summary>
    /// The constructor is private, so the only instance comes from EditSurfaceRestoration, which
    /// always passes two or more matching procedures.
    /// </summary>
    private ESPProcSelect(Rallato.POAssist.Patient Patient, ProcedureContainer[] procs)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      this.m_Patient = Patient;
      this.m_Procs = procs;
    }
    #endregion

    /// <summary>
    /// determines if selected tooth has surface restoration procedures 
    /// that can be edited
    /// </summary>
    /// <param name="patient"></param>
    /// <param name="toothNum"></param>
    /// <returns></returns>
    public static bool DoesToothHaveSurfaceRestoration(Rallato.POAssist.Patient patient, ERallatoToothNumber toothNum)
    {
      //Fix for Issue 46070 toothno is zero(teethsize issue). Hence return false. 
      if( toothNum == ERallatoToothNumber.Mouth )
      {
        // The whole-mouth value is not a single tooth, so it never counts as having a surface
        // restoration.
        return false;
      }
      // get tooth surface restore procs for the given tooth
      System.Collections.Generic.List<IProgressItemContainer> items = patient.Progress.Items.LoadByFilter(EProgressFilterMask.ESP);
      // Returns true at the first match without examining the remaining items; an empty item list
      // gives false.
      foreach( IProgressItemContainer item in items )
      {
        if( item is ProcedureContainer )
        {
          ProcedureContainer pc = item as ProcedureContainer;
					if ( pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox )
          {
            if( pc.RangeStart == toothNum )
            {
              return true;
            }
          }
        }
      }
      return false;
    }
    /// <summary>
    /// edits the selected tooth's surface restoration procedures
    /// </summary>
    /// <param name="patient"></param>
    /// <param name="toothNum"></param>
    public static void EditSurfaceRestoration(Rallato.POAssist.Patient patient, ERallatoToothNumber toothNum)
    {
      // get tooth surface restore procs for the given tooth
      // put them into an array list for later
      ArrayList procList = new ArrayList();
      //Fix for Issue 46070 toothno is zero(teethsize issue). Hence return. 
      if( toothNum == ERallatoToothNumber.Mouth )
      {
        return;
      }

      // Unlike the check above, this collects every match, and the count then decides between a
      // message, a direct edit or the list dialog.
      System.Collections.Generic.List<IProgressItemContainer> items = patient.Progress.Items.LoadByFilter(EProgressFilterMask.ESP);
      foreach( IProgressItemContainer item in items )
      {
        if( item is ProcedureContainer )
        {
          ProcedureContainer pc = item as ProcedureContainer;
          if ( pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox
            || pc.PaintType == EPaintType.PaintBox )
          {
            if( pc.RangeStart == toothNum )
            {
              procList.Add( pc );
            }
          }
        }
      }
      // are there any?
      if( procList.Count == 0 )//no procs to edit, return
      {
        // With no matches the user is told so, and nothing is edited or saved.
        MessageBox.Show( Resources.NoToothSurfaceProcs, Resources.PelneroDentalSystems );
        return;
      }
      if( procList.Count == 1 )//only 1, so edit it, no need to ask
      {
        // A single match is edited without showing the list; it is saved only on OK, since both a
        // denied permission and Cancel come back as Cancel.
        if( EditSurfPaintForm.EditSurfacePainting( (ProcedureContainer)procList[0] ) == DialogResult.OK )
        {
          ((ProcedureContainer)procList[0]).DbUpdate(patient);
        }
      }
      else //more than one, ask, select one, so popup a form
      {
        //Display the unsent procedures
        ESPProcSelect selectForm = new ESPProcSelect( patient, (ProcedureContainer[])procList.ToArray( typeof( ProcedureContainer ) ) );

        // The label is set before ShowDialog so it is already in place when the Load handler fills
        // the list. The dialog's own result is not used, because the Edit button saves each edit
        // as it is made.
        selectForm.ToothNumberLabel.Text=MouthFilter.GetToothString( toothNum );
        selectForm.ShowDialog();
      }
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
      System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
                  "05/03/2006",
                  "MO",
                  "D2150",
                  "Amalgam-2 surf. prim/perm",
                  "C"}, -1);
      this.ProcedureListView = new System.Windows.Forms.ListView();
      this.DateHeader = new System.Windows.Forms.ColumnHeader();
      this.SurfaceHeader = new System.Windows.Forms.ColumnHeader();
      this.ProcHeader = new System.Windows.Forms.ColumnHeader();
      this.DescHeader = new System.Windows.Forms.ColumnHeader();
      this.StatusHeader = new System.Windows.Forms.ColumnHeader();
      this.EditBtn = new Infragistics.Win.Misc.UltraButton();
      this.CloseBtn = new Infragistics.Win.Misc.UltraButton();
      this.label1 = new System.Windows.Forms.Label();
      this.ToothNumberLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // ProcedureListView
      // 
      this.ProcedureListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
      this.DateHeader,
      this.SurfaceHeader,
      this.ProcHeader,
      this.DescHeader,
      this.StatusHeader});
      this.ProcedureListView.FullRowSelect = true;
      this.ProcedureListView.HideSelection = false;
      this.ProcedureListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
      listViewItem1});
      this.ProcedureListView.Location = new System.Drawing.Point(8, 32);
      this.ProcedureListView.MultiSelect = false;
      this.ProcedureListView.Name = "ProcedureListView";
      this.ProcedureListView.Size = new System.Drawing.Size(429, 104);
      this.ProcedureListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.ProcedureListView.TabIndex = 0;
      this.ProcedureListView.View = System.Windows.Forms.View.Details;
      // 
      // DateHeader
      // 
      this.DateHeader.Text = "Date";
      this.DateHeader.Width = 70;
      // 
      // SurfaceHeader
      // 
      this.SurfaceHeader.Text = "Surface";
      // 
      // ProcHeader
      // 
      this.ProcHeader.Text = "Proc";
      // 
      // DescHeader
      // 
      this.DescHeader.Text = "Description";
      this.DescHeader.Width = 190;
      // 
      // StatusHeader
      // 
      this.StatusHeader.Text = "Status";
      this.StatusHeader.Width = 45;
      // 
      // EditBtn
      // 
      this.EditBtn.Location = new System.Drawing.Point(440, 72);
      this.EditBtn.Name = "EditBtn";
      this.EditBtn.TabIndex = 1;
      this.EditBtn.Text = "&Edit";
      this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
      // 
      // CloseBtn
      // 
      this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CloseBtn.Location = new System.Drawing.Point(440, 104);
      this.CloseBtn.Name = "CloseBtn";
      this.CloseBtn.TabIndex = 1;
      this.CloseBtn.Text = "&Close";
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(48, 16);
      this.label1.TabIndex = 2;
      this.label1.Text = "Tooth:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ToothNumberLabel
      // 
      this.ToothNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ToothNumberLabel.Location = new System.Drawing.Point(56, 8);
      this.ToothNumberLabel.Name = "ToothNumberLabel";
      this.ToothNumberLabel.Size = new System.Drawing.Size(70, 16);
      this.ToothNumberLabel.TabIndex = 3;
      this.ToothNumberLabel.Text = "14";
      this.ToothNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ESPProcSelect
      // 
      this.AcceptButton = this.CloseBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CloseBtn;
      this.ClientSize = new System.Drawing.Size(520, 144);
      this.ControlBox = false;
      this.Controls.Add(this.ToothNumberLabel);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.EditBtn);
      this.Controls.Add(this.ProcedureListView);
      this.Controls.Add(this.CloseBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ESPProcSelect";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edit Surface Restoration";
      this.Load += new System.EventHandler(this.ESPProcSelect_Load);
      this.ResumeLayout(false);

    }
    #endregion

    #region EditBtn_Click
    /// <summary>
    /// perform edit if one procedure is selected
    /// </summary>
    private void EditBtn_Click(object sender, System.EventArgs e)
    {
      //Edit if one procedure is selected
      if( this.ProcedureListView.SelectedItems.Count == 1 )
      {
        ProcedureContainer pc = (ProcedureContainer)this.ProcedureListView.SelectedItems[0].Tag;

        // A row with no Tag gives null and is skipped instead of being edited.
        if( pc != null )
        {
          if( EditSurfPaintForm.EditSurfacePainting( pc ) == DialogResult.OK )
          {
            // The save happens on each click, so several procedures can be edited and saved before
            // Close is pressed.
            pc.DbUpdate(m_Patient);
          }
        }
      }
    }
    #endregion

    #region ESPProcSelect_Load
    /// <summary>
    /// populate listview
    /// </summary>
    private void ESPProcSelect_Load(object sender, System.EventArgs e)
    {
      // Removes the sample row added in InitializeComponent before the real procedures are listed.
      this.ProcedureListView.Items.Clear();

      foreach( ProcedureContainer pc in m_Procs )
      {
        // Sub-items follow the column order Date, Surface, Proc, Description and Status, and the
        // Tag keeps the procedure for EditBtn_Click.
        ListViewItem item = new ListViewItem(pc.Date.ToShortDateString());
        item.Tag = pc;
        item.SubItems.Add(pc.Surface);
        item.SubItems.Add(pc.AdaCode);
        item.SubItems.Add(pc.Description);
        item.SubItems.Add(pc.StatusString);
        this.ProcedureListView.Items.Add(item);
      }

      // The list has at least two rows here, because the form is only created for two or more
      // procedures. With ascending sorting on, the row selected is the one whose date text sorts
      // first.
      this.ProcedureListView.Items[0].Selected = true;
    }
    #endregion

  }
}
