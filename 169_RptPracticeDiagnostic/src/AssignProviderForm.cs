/*
 * Lets the user split the loaded providers between a dentist list and a hygienist list, and stores
 * that split. The constructor loads the providers, attaches a column sorter to each list view, and
 * fills both lists from the saved ID lists, falling back to each provider's type. The arrow
 * buttons move selected rows between the lists, and Restore Defaults refills them from provider
 * type alone. OK writes each list's IDs back under the REPORT section and then closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.PORep.Practice;
using Rallato.Shared.Nondb;
using RptPracticeDiagnostic.Properties;

namespace RptPracticeDiagnostic
{
   public class AssignProviderForm : Form
   {
      private EntityCollection<ProviderRecord> m_providers;
      private string[] m_dentists;
      private string[] m_hygienists;
      private ListViewColumnSorter lvwDentistColumnSorter;
      private ListViewColumnSorter lvwHygienistColumnSorter;
      private IContainer components;
      private System.Windows.Forms.Label label1;
      private ListView listViewDentists;
      private ColumnHeader columnHeaderID;
      private ColumnHeader columnHeaderName;
      private ColumnHeader columnHeaderStatus;
      private Button btnMoveRight;
      private Button btnMoveLeft;
      private ListView listViewHygienists;
      private ColumnHeader columnID;
      private ColumnHeader columnName;
      private ColumnHeader columnStatus;
      private Button btnOK;
      private Button btnCancel;
      private System.Windows.Forms.Label label2;
      private Button btnDefaults;
      private Button btnHelp;
      private System.Windows.Forms.Label label3;

      /// <summary>
      /// InitializeComponent must run first so the list views exist before the sorters are
      /// attached. FillListViews then clears the sample rows the designer code added, and
      /// DisableButtons sets the arrows for the real row counts.
      /// </summary>
      public AssignProviderForm()
      {
         this.InitializeComponent();
         this.m_providers = ProviderRecord.LoadByType(EResourceType.Provider);
         this.lvwDentistColumnSorter = new ListViewColumnSorter();
         this.lvwHygienistColumnSorter = new ListViewColumnSorter();
         this.listViewDentists.ListViewItemSorter = (IComparer)this.lvwDentistColumnSorter;
         this.listViewHygienists.ListViewItemSorter = (IComparer)this.lvwHygienistColumnSorter;
         this.FillListViews(true);
         this.DisableButtons();
      }

      /// <summary>
      /// An arrow is enabled only while its source list has rows: left moves rows out of the
      /// hygienist list, right moves rows out of the dentist list.
      /// </summary>
      private void DisableButtons()
      {
         if (this.listViewHygienists.Items.Count < 1)
            this.btnMoveLeft.Enabled = false;
         else
            this.btnMoveLeft.Enabled = true;
         if (this.listViewDentists.Items.Count < 1)
            this.btnMoveRight.Enabled = false;
         else
            this.btnMoveRight.Enabled = true;
      }

      /// <summary>
      /// Each provider is placed by the first rule that matches: saved dentist IDs, then saved
      /// hygienist IDs, then ProviderType Dentist, else hygienists. With loadSavedProviders false,
      /// both strings stay empty and Split gives one empty entry, so placement falls to provider
      /// type. For example, saved dentists "DDS2,HYG1," puts HYG1 with the dentists whatever its
      /// type, and the trailing comma adds an empty entry that matches no nonempty ID.
      /// </summary>
      private void FillListViews(bool loadSavedProviders)
      {
         string savedDentists = string.Empty;
         string savedHygienists = string.Empty;
         if (loadSavedProviders)
         {
            savedDentists = RegFuncs.GetInfString("REPORT", "AssignDentist", "", 1250U);
            savedHygienists = RegFuncs.GetInfString("REPORT", "AssignHygienest", "", 1250U);
         }
         this.listViewDentists.Items.Clear();
         this.listViewHygienists.Items.Clear();
         this.m_dentists = savedDentists.Split(',');
         this.m_hygienists = savedHygienists.Split(',');
         ListViewItem listViewItem;
         foreach (ProviderRecord provider in (List<ProviderRecord>)this.m_providers)
         {
            listViewItem = new ListViewItem(new string[3]{ provider.ProviderId, provider.Name_LFM, provider.StatusString });
            if (this.ProviderIsDentists(provider.ProviderId))
               this.listViewDentists.Items.Add(listViewItem);
            else if (this.ProviderIsHygienists(provider.ProviderId))
               this.listViewHygienists.Items.Add(listViewItem);
            else if (provider.ProviderType == EProviderType.Dentist)
               this.listViewDentists.Items.Add(listViewItem);
            else
               this.listViewHygienists.Items.Add(listViewItem);
         }
      }

      /// <summary>
      /// Does a case-sensitive match of provID against every saved dentist entry; the loop keeps
      /// going after the first hit.
      /// </summary>
      private bool ProviderIsDentists(string provID)
      {
         bool isDentist = false;
         foreach (string dentist in this.m_dentists)
         {
            if (string.Compare(dentist, provID) == 0)
               isDentist = true;
         }
         return isDentist;
      }

      /// <summary>
      /// Runs the same test as ProviderIsDentists against the saved hygienist entries. Because
      /// FillListViews checks dentists first, an ID saved in both lists lands with the dentists.
      /// </summary>
      private bool ProviderIsHygienists(string provID)
      {
         bool isHygienist = false;
         foreach (string hygienist in this.m_hygienists)
         {
            if (string.Compare(hygienist, provID) == 0)
               isHygienist = true;
         }
         return isHygienist;
      }

      private void btnMoveRight_Click(object sender, EventArgs e)
      {
         foreach (ListViewItem selectedItem in this.listViewDentists.SelectedItems)
         {
            this.listViewDentists.Items.Remove(selectedItem);
            this.listViewHygienists.Items.Add(selectedItem);
         }
         this.DisableButtons();
      }

      private void btnMoveLeft_Click(object sender, EventArgs e)
      {
         foreach (ListViewItem selectedItem in this.listViewHygienists.SelectedItems)
         {
            this.listViewHygienists.Items.Remove(selectedItem);
            this.listViewDentists.Items.Add(selectedItem);
         }
         this.DisableButtons();
      }

      /// <summary>
      /// Each list's first-column IDs are joined with a comma after every one, so two dentists give
      /// "DDS2,DDS3,", which FillListViews later splits back apart. Cancel is the dialog's cancel
      /// button and writes nothing.
      /// </summary>
      private void btnOK_Click(object sender, EventArgs e)
      {
         string dentistIds = string.Empty;
         foreach (ListViewItem listViewItem in this.listViewDentists.Items)
         {
            dentistIds += listViewItem.Text;
            dentistIds += ",";
         }
         RegFuncs.WriteInfString("REPORT", "AssignDentist", dentistIds);
         string hygienistIds = string.Empty;
         foreach (ListViewItem listViewItem in this.listViewHygienists.Items)
         {
            hygienistIds += listViewItem.Text;
            hygienistIds += ",";
         }
         RegFuncs.WriteInfString("REPORT", "AssignHygienest", hygienistIds);
         this.Close();
      }

      /// <summary>
      /// Ignores the saved settings and regroups by provider type only; nothing is stored until OK
      /// is clicked.
      /// </summary>
      private void btnDefaults_Click(object sender, EventArgs e)
      {
         this.FillListViews(false);
         this.DisableButtons();
      }

      /// <summary>
      /// Clicking the current sort column flips its order, and clicking another column sorts by it
      /// ascending. Sort then reorders the rows through lvwDentistColumnSorter.
      /// </summary>
      private void listViewDentists_ColumnClick(object sender, ColumnClickEventArgs e)
      {
         if (e.Column == this.lvwDentistColumnSorter.SortColumn)
         {
            if (this.lvwDentistColumnSorter.Order == SortOrder.Ascending)
               this.lvwDentistColumnSorter.Order = SortOrder.Descending;
            else
               this.lvwDentistColumnSorter.Order = SortOrder.Ascending;
         }
         else
         {
            this.lvwDentistColumnSorter.SortColumn = e.Column;
            this.lvwDentistColumnSorter.Order = SortOrder.Ascending;
         }
         this.listViewDentists.Sort();
      }

      /// <summary>
      /// Uses the same toggle as the dentist list, but with this list's own sorter, so each list
      /// keeps its own column and order.
      /// </summary>
      private void listViewHygienists_ColumnClick(object sender, ColumnClickEventArgs e)
      {
         if (e.Column == this.lvwHygienistColumnSorter.SortColumn)
         {
            if (this.lvwHygienistColumnSorter.Order == SortOrder.Ascending)
               this.lvwHygienistColumnSorter.Order = SortOrder.Descending;
            else
               this.lvwHygienistColumnSorter.Order = SortOrder.Ascending;
         }
         else
         {
            this.lvwHygienistColumnSorter.SortColumn = e.Column;
            this.lvwHygienistColumnSorter.Order = SortOrder.Ascending;
         }
         this.listViewHygienists.Sort();
      }

      private void btnHelp_Click(object sender, EventArgs e)
      {
         ContextSensitiveHelpController.OpenHelp(HelpTopic.PracticeDiagnosticReport);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
            this.components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// The four sample rows added here are cleared by FillListViews when the constructor runs.
      /// </summary>
      private void InitializeComponent()
      {
         ListViewItem listViewItem1 = new ListViewItem(new string[3]{"DDS2", "Smith Junior, Dennis", "Primary"}, -1);
         ListViewItem listViewItem2 = new ListViewItem(new string[3]{"DDS3", "Cook, Maria", "Primary"}, -1);
         ListViewItem listViewItem3 = new ListViewItem(new string[3]{ "HYG1", "Hayes, Sally", "Secondary" }, -1);
         ListViewItem listViewItem4 = new ListViewItem(new string[3]{ "HYG2", "Taylor, Judy", "Secondary" }, -1);
         this.label1 = new System.Windows.Forms.Label();
         this.listViewDentists = new ListView();
         this.columnHeaderID = new ColumnHeader();
         this.columnHeaderName = new ColumnHeader();
         this.columnHeaderStatus = new ColumnHeader();
         this.btnMoveRight = new Button();
         this.btnMoveLeft = new Button();
         this.listViewHygienists = new ListView();
         this.columnID = new ColumnHeader();
         this.columnName = new ColumnHeader();
         this.columnStatus = new ColumnHeader();
         this.btnOK = new Button();
         this.btnCancel = new Button();
         this.label2 = new System.Windows.Forms.Label();
         this.btnDefaults = new Button();
         this.btnHelp = new Button();
         this.label3 = new System.Windows.Forms.Label();
         this.SuspendLayout();
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(13, 13);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(45, 13);
         this.label1.TabIndex = 0;
         this.label1.Text = "&Dentists";
         this.listViewDentists.Columns.AddRange(new ColumnHeader[3]{ this.columnHeaderID, this.columnHeaderName, this.columnHeaderStatus });
         this.listViewDentists.FullRowSelect = true;
         this.listViewDentists.GridLines = true;
         this.listViewDentists.Items.AddRange(new ListViewItem[2]{ listViewItem1, listViewItem2 });
         this.listViewDentists.Location = new System.Drawing.Point(16, 31);
         this.listViewDentists.Name = "listViewDentists";
         this.listViewDentists.Size = new System.Drawing.Size(252, 357);
         this.listViewDentists.Sorting = SortOrder.Ascending;
         this.listViewDentists.TabIndex = 1;
         this.listViewDentists.UseCompatibleStateImageBehavior = false;
         this.listViewDentists.View = View.Details;
         this.listViewDentists.ColumnClick += new ColumnClickEventHandler(this.listViewDentists_ColumnClick);
         this.columnHeaderID.Text = "ID";
         this.columnHeaderID.Width = 47;
         this.columnHeaderName.Text = "Name";
         this.columnHeaderName.Width = 138;
         this.columnHeaderStatus.Text = "Status";
         this.columnHeaderStatus.Width = 63;
         this.btnMoveRight.Location = new System.Drawing.Point(274, 85);
         this.btnMoveRight.Name = "btnMoveRight";
         this.btnMoveRight.Size = new System.Drawing.Size(32, 23);
         this.btnMoveRight.TabIndex = 2;
         this.btnMoveRight.Text = ">";
         this.btnMoveRight.UseVisualStyleBackColor = true;
         this.btnMoveRight.Click += new System.EventHandler(this.btnMoveRight_Click);
         this.btnMoveLeft.Location = new System.Drawing.Point(274, 115);
         this.btnMoveLeft.Name = "btnMoveLeft";
         this.btnMoveLeft.Size = new System.Drawing.Size(32, 23);
         this.btnMoveLeft.TabIndex = 3;
         this.btnMoveLeft.Text = "<";
         this.btnMoveLeft.UseVisualStyleBackColor = true;
         this.btnMoveLeft.Click += new System.EventHandler(this.btnMoveLeft_Click);
         this.listViewHygienists.Columns.AddRange(new ColumnHeader[3]{ this.columnID, this.columnName, this.columnStatus });
         this.listViewHygienists.FullRowSelect = true;
         this.listViewHygienists.GridLines = true;
         this.listViewHygienists.Items.AddRange(new ListViewItem[2]{ listViewItem3, listViewItem4 });
         this.listViewHygienists.Location = new System.Drawing.Point(312, 31);
         this.listViewHygienists.Name = "listViewHygienists";
         this.listViewHygienists.Size = new System.Drawing.Size(252, 357);
         this.listViewHygienists.Sorting = SortOrder.Ascending;
         this.listViewHygienists.TabIndex = 5;
         this.listViewHygienists.UseCompatibleStateImageBehavior = false;
         this.listViewHygienists.View = View.Details;
         this.listViewHygienists.ColumnClick += new ColumnClickEventHandler(this.listViewHygienists_ColumnClick);
         this.columnID.Text = "ID";
         this.columnID.Width = 49;
         this.columnName.Text = "Name";
         this.columnName.Width = 129;
         this.columnStatus.Text = "Status";
         this.columnStatus.Width = 69;
         this.btnOK.Location = new System.Drawing.Point(407, 435);
         this.btnOK.Name = "btnOK";
         this.btnOK.Size = new System.Drawing.Size(75, 23);
         this.btnOK.TabIndex = 6;
         this.btnOK.Text = "OK";
         this.btnOK.UseVisualStyleBackColor = true;
         this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
         this.btnCancel.DialogResult = DialogResult.Cancel;
         this.btnCancel.Location = new System.Drawing.Point(489, 435);
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new System.Drawing.Size(75, 23);
         this.btnCancel.TabIndex = 7;
         this.btnCancel.Text = "Cancel";
         this.btnCancel.UseVisualStyleBackColor = true;
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(309, 13);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(55, 13);
         this.label2.TabIndex = 4;
         this.label2.Text = "&Hygienists";
         this.btnDefaults.Location = new System.Drawing.Point(57, 435);
         this.btnDefaults.Name = "btnDefaults";
         this.btnDefaults.Size = new System.Drawing.Size(108, 23);
         this.btnDefaults.TabIndex = 8;
         this.btnDefaults.Text = "&Restore Defaults";
         this.btnDefaults.UseVisualStyleBackColor = true;
         this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
         this.btnHelp.BackgroundImage = (Image) Resources.icon_help_with_circle;
         this.btnHelp.BackgroundImageLayout = ImageLayout.Zoom;
         this.btnHelp.FlatAppearance.BorderSize = 0;
         this.btnHelp.FlatAppearance.MouseOverBackColor = SystemColors.GradientActiveCaption;
         this.btnHelp.FlatStyle = FlatStyle.Flat;
         this.btnHelp.Location = new System.Drawing.Point(16, 426);
         this.btnHelp.Name = "btnHelp";
         this.btnHelp.Size = new System.Drawing.Size(30, 32);
         this.btnHelp.TabIndex = 9;
         this.btnHelp.UseVisualStyleBackColor = true;
         this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
         this.label3.Location = new System.Drawing.Point(13, 393);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(551, 32);
         this.label3.TabIndex = 10;
         this.label3.Text = "Inactive providers are always included in this setup area. When running the report, you may choose to include or exclude providers from the report options.";
         this.AcceptButton = (IButtonControl)this.btnOK;
         this.AutoScaleDimensions = new SizeF(6f, 13f);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.CancelButton = (IButtonControl)this.btnCancel;
         this.ClientSize = new Size(582, 470);
         this.ControlBox = false;
         this.Controls.Add((Control)this.label3);
         this.Controls.Add((Control)this.btnHelp);
         this.Controls.Add((Control)this.btnDefaults);
         this.Controls.Add((Control)this.label2);
         this.Controls.Add((Control)this.btnCancel);
         this.Controls.Add((Control)this.btnOK);
         this.Controls.Add((Control)this.listViewHygienists);
         this.Controls.Add((Control)this.btnMoveLeft);
         this.Controls.Add((Control)this.btnMoveRight);
         this.Controls.Add((Control)this.listViewDentists);
         this.Controls.Add((Control)this.label1);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AssignProviderForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterScreen;
         this.Text = "Assign Providers as Dentist/Hygienist";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
