/*
 * Shows a modeless window that lists one patient's documents from a single named document-center
 * category, newest first. Picking an entry previews it, and its note is shown below when one
 * exists. Launch builds the form, and Go fills the list. The window is shown only when something
 * matched; otherwise a message box is shown instead. Saved layout is applied only once the window
 * will appear. It is stored again on Close, and the form disposes itself when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.SettingsEngine;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Document.Viewer;
using Rallato.Common.Documents;
using Rallato.Document.SelectAttachment.Properties;

namespace Rallato.Document.SelectAttachment
{
    public class ShowDocumentsForCategories : Form, ISettingEngineAware
    {
        private const string PM_GENERIC_PREFIX = "PrevCatDoc";

        /// <summary>
        /// Filters by the patient set in the constructor and, when the name resolves, by the one
        /// category.
        /// </summary>
        DocumentFilter _filter = new DocumentFilter(new DocumentManager(), EAttachmentEntityType.Patient);
        /// <summary>
        /// Kept for the empty-result message, because the category lookup may fail and leave no
        /// category object to name.
        /// </summary>
        string _givenDocumentCategoryName = String.Empty;
        private ShowDocumentsForCategories( int patientId, string documentCategoryName)
        {
            DCDocumentCategory documentCategory = _filter.Manager.FindCategoryByName(documentCategoryName, false);
            _givenDocumentCategoryName = documentCategoryName;
            if (documentCategory != null)
            {
                // Set only when the name matches a category; otherwise the filter keeps its
                // default categories.
                _filter.Categories = new DCDocumentCategory[] { documentCategory };
            }
            _filter.DefaultEntity = new Patient(patientId);

            InitializeComponent();
            documentViewControl1.ShowPagesBar = true;
            // The note pane starts hidden; the selection handler opens it when the chosen document
            // has a note.
            splitContainer2.Panel2Collapsed = true;
            documentViewControl1.ShowPagesBar = false;
        }

        #region

        /// <summary>
        /// List item wrapper whose ToString is the text the list box shows and whose CompareTo
        /// orders by document reference date.
        /// </summary>
        internal class AttachmentDisplayClass : IComparable
        {
            internal AttachmentDisplayClass(DCDocumentAttachment attachment)
            {
                Attachment = attachment;
            }

            internal DCDocumentAttachment Attachment { get; set; }

            public override string ToString()
            {
                string displayText = Attachment.Document.GetNodeDescription;
                if (Attachment.Document.NumberOfPages > 1)
                {
                    // For example, a three-page document shows its node description followed by "
                    // [3 pages]".
                    displayText += @"  [" + Attachment.Document.NumberOfPages.ToString() + @" pages]";
                }
                return displayText;
            }

            public int CompareTo(object obj)
            {
                if (obj is AttachmentDisplayClass)
                {
                    // The other object's date is compared against this one's, so the sort runs in
                    // reverse and newer documents come first; comparing with any other type
                    // reports equal.
                    return (obj as AttachmentDisplayClass).Attachment.Document.ReferenceDate.CompareTo(Attachment.Document.ReferenceDate);
                }
                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Returns OK right away because the form is shown modeless; it does not report whether
        /// anything was found.
        /// </summary>
        public static DialogResult Launch(int patientId, string documentCategoryName )
        {
            ShowDocumentsForCategories form = new ShowDocumentsForCategories(patientId, documentCategoryName);            
            form.Go();
            return DialogResult.OK;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {            
            //save form settings
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, PM_GENERIC_PREFIX, ESettingFileType.Layout, "");            

            //clear the document from the viewer so that it releases file locks.
            documentViewControl1.Document = null;
            // Closing raises FormClosed, whose handler disposes the form.
            Close();
        }

        private void Populate()
        {
            // The list is filled only when the filter yields exactly one entity; with no entity or
            // several, the list stays empty and Go shows the message instead.
            if (_filter.FilteredEntities.Count == 1 )
            {
                var attachements = _filter.GetFilteredAttachments(_filter.FilteredEntities[0]);
                if ( attachements.Count != 0 )
                {
                    var dataSource = new List<AttachmentDisplayClass>();
                    foreach (var item in attachements)
                    {
                        AttachmentDisplayClass attachmentDisplayClass = new AttachmentDisplayClass(item);
                        dataSource.Add(attachmentDisplayClass);
                    }

                    dataSource.Sort();
                    listBox1.DataSource = dataSource;
                    // Selecting index 0 raises SelectedIndexChanged, which loads the newest
                    // document into the viewer.
                    listBox1.SelectedIndex = 0;
                    //can load the prefs now that we know that we will produce a window
                    SettingsEngine.SettingsEngine.ApplySettingFile(this, PM_GENERIC_PREFIX, ESettingFileType.Layout, "");
                    this.Text = "Document Center \"" + _filter.Categories[0].Name + "\" for " + _filter.FilteredEntities[0].Name_AttachmentNode;
                }
            }
        }

        private void Go()
        {
            try
            {
                Populate();
                if (listBox1.Items.Count != 0)
                {
                    // Show is modeless, so Go returns while the window stays open.
                    Show();
                }
                else // No matching attachment
                {
                    MessageBox.Show("This patient has no \"" + _givenDocumentCategoryName + "\" documents in Document Center.", "Pelnero Dental Systems");
                }
            }
            catch (Exception ex)
            {
                // Any failure while filling the list is logged and swallowed, so the caller sees
                // neither a window nor an error.
                Console.WriteLine("Unhandle exception caught in document.ShowDocumentsForCategories. : " + ex.Message);
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DCDocument document = null;

            if (listBox1.SelectedIndex != -1)
            {
                document= (listBox1.SelectedItem as AttachmentDisplayClass).Attachment.Document;
                textBox1.Text = document.Note;
                // A null or empty note keeps the note pane collapsed.
                if (document.Note != null && document.Note.Length > 0)
                {
                    splitContainer2.Panel2Collapsed = false;
                }
                else
                {
                    splitContainer2.Panel2Collapsed = true;
                }
                                
            }
            else
            {
                splitContainer2.Panel2Collapsed = true;
            }

            // Null when nothing is selected, which clears the viewer.
            documentViewControl1.Document = document;
        }

        public SettingsArray GetSaveSettings()
        {
            var ret = new SettingsArray();
            // Records this form's layout so OKBtn_Click can write it under the PrevCatDoc prefix.
            ret.AddFormInfo(this, true, false);
            return ret;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // Only the form layout is restored; the info argument is not used.
            settings.ApplyFormInfo(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.documentViewControl1 = new Rallato.Document.Viewer.DocumentViewControl();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Location = new System.Drawing.Point(4, 1);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(567, 507);
            this.splitContainer1.SplitterDistance = 184;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 10;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Margin = new System.Windows.Forms.Padding(2);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(184, 498);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.documentViewControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.textBox1);
            this.splitContainer2.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer2.Size = new System.Drawing.Size(380, 507);
            this.splitContainer2.SplitterDistance = 444;
            this.splitContainer2.TabIndex = 0;
            // 
            // documentViewControl1
            // 
            this.documentViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewControl1.Document = null;
            this.documentViewControl1.EditModeEnabled = false;
            this.documentViewControl1.Location = new System.Drawing.Point(0, 0);
            this.documentViewControl1.Margin = new System.Windows.Forms.Padding(2);
            this.documentViewControl1.Name = "documentViewControl1";
            this.documentViewControl1.ShowPagesBar = false;
            this.documentViewControl1.Size = new System.Drawing.Size(380, 444);
            this.documentViewControl1.TabIndex = 1;
            this.documentViewControl1.ZoomPercent = 100;
            this.documentViewControl1.ZoomState = Rallato.Common.ReportViewControl.EZoomOptions.ZoomPercent;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(380, 59);
            this.textBox1.TabIndex = 0;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKBtn.Location = new System.Drawing.Point(494, 512);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(2);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(56, 22);
            this.OKBtn.TabIndex = 7;
            this.OKBtn.Text = "&Close";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // ShowDocumentsForCategories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 535);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.OKBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowDocumentsForCategories";
            this.Text = "ShowDocumentsForCategories";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ShowDocumentsForCategories_FormClosed);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Components
        private IContainer components;
        
        private SplitContainer splitContainer1;
        private ListBox listBox1;
        private Button OKBtn;
        private SplitContainer splitContainer2;
        private DocumentViewControl documentViewControl1;
        private TextBox textBox1;
        #endregion

        private void ShowDocumentsForCategories_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form is shown modeless and Launch keeps no reference to it, so it disposes
            // itself here once closed.
            Dispose();
        }
    }
}
