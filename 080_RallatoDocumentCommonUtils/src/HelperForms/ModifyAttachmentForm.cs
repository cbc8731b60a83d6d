/*
 * Shows a modal dialog for adding and removing the entities a document is attached to, and for
 * viewing its signatures. Launch suspends the document manager's events, checks the edit
 * permission and the page-file lock, then builds the form, binds the attachment list to the
 * document and shows it. Each chevron button picks an entity of one type and attaches it unless it
 * is already attached. Removing every attachment makes the user either unfile or delete the whole
 * document, and the form then closes. List selection changes decide whether Remove is enabled:
 * signed attachments, and the last attachment of a new document, cannot be removed.
 */
#region Usings

using System;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Controls;
using Rallato.POAssist.Documents;
using Rallato.Shared.Legacy;
using Rallato.Common;
using System.Drawing;

#endregion Usings

namespace Rallato.Document.CommonUtils.HelperForms
{
    /// <summary>
    /// This form allows you to add attachments for a document. 
    /// </summary>
    public class ModifyAttachmentForm : Rallato.Controls.RallatoForm
    {
       
        #region Members

        /// <summary>
        /// The document being edited. Populate sets it, and the chevron and signatures handlers use
        /// it.
        /// </summary>
        private POAssist.Documents.DCDocument m_document;
        /// <summary>
        /// True when launched for a new document. ListSelectionChanged then keeps the last
        /// remaining attachment from being removed.
        /// </summary>
        private bool m_FromNewDoc = false;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Private, so instances come only from Launch, which sets m_FromNewDoc and calls Populate
        /// before showing the form.
        /// </summary>
        private ModifyAttachmentForm()
        {
            InitializeComponent();
            // Every selection change in the list re-evaluates whether the Remove button is
            // enabled.
            this.attachmentListControl1.SelectionChangedEvent += new AttachmentListControl.SelectionChanged(ListSelectionChanged);

            // Outside the USA region, the medical plan row is hidden and the dental label becomes
            // a generic insurance label. The referral rows move up to fill the gap, for example
            // label6 from y 180 to 150 and label7 from 212 to 180.
            if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.USA)
            {
                this.label4.Text = "&Insurance Plan";
                this.label5.Visible = false;
                medicalCheveronButton.Visible = false;
                this.label6.Location = new Point(13, 150);
                this.label7.Location = new Point(13, 180);
                referredByCheveronButton.Location = new Point(157, 144);
                ReferredToCheveronButton.Location = new Point(157, 177);
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Events stay suspended from here until ResumeEvents runs, which happens only after the
        /// modal dialog has closed. Without the attachment-edit permission nothing is shown. An
        /// exception is written to the console and reported in a message box, and execution then
        /// still reaches ResumeEvents.
        /// </summary>
        public static void Launch( POAssist.Documents.DCDocument document ,
            POAssist.Documents.DocumentManager man, bool newDoc)
        {
            man.SuspendEvents();
            try
            {
                if(Password.CheckRights(Common.Security.EPermission.DocCenterAttachmentsEdit))
                {

                    // A locked page file blocks the dialog entirely. The user gets only the
                    // message, and no form is created.
                    if(document.PageFileIsLocked(true))
                    {
                        MessageBox.Show("Document Attachments may not be modified as it currently being edited.", "Pelnero Dental Systems, Inc.",
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                    ModifyAttachmentForm frm = new ModifyAttachmentForm();
                        // Set before ShowDialog, so ListSelectionChanged applies the new-document
                        // rule from the very first selection.
                        frm.m_FromNewDoc = newDoc;
                    frm.Populate(document, man);
                    // ShowDialog blocks until the form closes, so every attach and remove happens
                    // while the manager's events are suspended.
                    frm.ShowDialog();
                    }
                }
            }
            catch (Exception log)
            {
                Console.WriteLine( "Generic error occurred in modify attachments :" + log.Message);
                MessageBox.Show("Unexpected error launching modify attachments.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            man.ResumeEvents();
        }



        /// <summary>
        /// Certain launch paths, particular those from other forms, will not be able to launch this form if
        /// the other form has done a LockDcDocument.  This launch allows the othar form to manage the events, so
        /// the LockDcDocument is not keeping the root form from launching.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="man"></param>
        public static void Launch(POAssist.Documents.DCDocument document, POAssist.Documents.DocumentManager man)
        {
            // Treats the document as an existing one, so the last-attachment rule in
            // ListSelectionChanged does not apply.
            Launch(document, man, false);
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// override dispose, to clean up
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization.
            if( disposing )
            {
                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Populate the lists
        /// </summary>
        /// <param name="document"></param>
        private void Populate(POAssist.Documents.DCDocument document, POAssist.Documents.DocumentManager man)
        {
            // Stored before the list is bound, because the chevron and signatures handlers read
            // m_document.
            m_document = document;                                        
            this.attachmentListControl1.AttachToDocument(man,document);
            // Signatures can be viewed only while the document reports itself locked.
            this.signaturesButton.Enabled = m_document.IsLocked;
        }

        /// <summary>
        /// View the signatures for the document.
        /// </summary>
        private void signaturesButton_Click(object sender, EventArgs e)
        {
            ViewSignaturesForm.Launch(this.m_document);
        }

        /// <summary>
        /// All cheveron buttons are hooked up to this event handler.  The sender is used to determine the specific
        /// object being hit so the correct entity type can be supplied to the select entity form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheveronButton_Clicked(object sender, EventArgs e)
        {
            // Stays Invalid if the sender matches none of the seven buttons, and SelectEntityForm
            // is then launched with Invalid.
            Common.Documents.EAttachmentEntityType type = Rallato.Common.Documents.EAttachmentEntityType.Invalid;
            
            if(sender == patientCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.Patient;
            }
            else if(sender == providerCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.Provider;
            }
            else if(sender == employerCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.Employer;
            }
            else if(sender == dentalCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.DentalCarrier;
            }
            else if(sender == medicalCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.MedicalCarrier;
            }
            else if(sender == ReferredToCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.ToReferral;
            }
            else if(sender == referredByCheveronButton)
            {
                type = Rallato.Common.Documents.EAttachmentEntityType.ByReferral;
            }

            // A null or invalid entity leaves the document and the list unchanged.
            Common.Documents.IDocumentAttachmentEntity entity = SelectEntityForm.Launch(type); //33521
            if(entity != null && entity.IsValid)
            {
                // The duplicate check uses the entity's attachment key. Attaching the same entity
                // a second time only shows a warning that names the entity type.
                if(!m_document.EntityIsAttachedToDocument(entity.AttachmentKey, null))
                {
                	POAssist.Documents.DCDocumentAttachment newAttachment = m_document.CreateNewAttachment(entity.AttachmentKey);
                    // A valid new attachment is added to the list as a single node, without
                    // refetching the whole list.
                    if(newAttachment != null && newAttachment.IsValid)
                    {
                        this.attachmentListControl1.AddAttachmentNode(newAttachment);
                    }
                }
                else
                {
                    MessageBox.Show("The selected " + type.ToString() + " is already attached to this document", "Pelnero Document Center", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);    //33521
                }
            }
        }

        /// <summary>
        /// Remove the attachment, update the list.
        /// </summary>
        private void RemoveAttachmentButton_Click(object sender, EventArgs e)
        {
            // Set when every attachment is selected. The document is then unfiled or deleted, so
            // the form closes instead of refreshing the list.
            bool closeAfterDelete = false;

            POAssist.DBOpResult res;
            POAssist.Documents.DCDocumentAttachment[] attachments = this.attachmentListControl1.SelectedAttachments;

            //make sure something is actually selected
            if(attachments.Length > 0)
            {
                //make sure there all attachments selected
                if (attachments.Length == attachments[0].Document.Attachments.Length)
                {
                    closeAfterDelete = true;

                    //set up the radio box
                    RadioMessageBox messageBox = new RadioMessageBox();
                    messageBox.TextboxString = "All attachments for this document have been removed.";
                    messageBox.RadioOneString = "Move Document to Unfiled Documents";
                    messageBox.RadioTwoString = "Delete Document";
                    messageBox.MessageBoxIcon = MessageBoxIcon.Warning;

                    //get the response
                    DialogResult dr = messageBox.ShowDialog();

                    //if the cancel button is clicked return
                    if (dr == DialogResult.Cancel)
                    {
                        // Cancel returns before anything is deleted, so all attachments stay in
                        // place.
                        return;
                    }
                                
                    // Zero is handled as the unfile choice, and any other value deletes the whole
                    // document.
                    if (messageBox.ButtonSelected == 0)
                        {
                            res = attachments[0].Document.Unfile();

                            //check the return code
                            if (res.Result != POAssist.EDBResult.Success &&
                                res.Result != POAssist.EDBResult.SuccessWithMessage)
                            {
                                MessageBox.Show("Unable to move the attachment to Unfiled", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }

                            //refresh the list control
                            this.attachmentListControl1.Populate();
                        }
                        else
                        {
                            // Deletes the document itself rather than its attachments one at a
                            // time.
                            res = attachments[0].Document.DbDelete(null);
                            //check the return code
                            if (res.Result != POAssist.EDBResult.Success &&
                                res.Result != POAssist.EDBResult.SuccessWithMessage)
                            {
                                MessageBox.Show("Unable to delete the attachment", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                }
                else
                {
                    // Partial removal deletes each selected attachment. The list is then refetched
                    // from the database below.
                    foreach (POAssist.Documents.DCDocumentAttachment attachment in attachments)
                    {
                        attachment.DbDelete();
                    }
                }

                // After the whole document is unfiled or deleted, the form closes instead of
                // showing a stale list.
                if (closeAfterDelete)
                {                                   
                    //close the form
                    this.Close();
                }
                else    
                {
                    //Refetch off the DB
                    this.attachmentListControl1.Populate();
                }
            }
        }

        /// <summary>
        /// Setting buttons enabled based on listcontrol's selection
        /// </summary>
        /// <param name="attachmentSelected"></param>
        private void ListSelectionChanged(bool attachmentSelected)
        {
            // Remove is disabled when nothing is selected. It is also disabled when a new-document
            // launch has exactly one attachment left, so a new document always keeps at least one.
            // For example, a new document with 1 attachment is disabled, while one with 2 goes on
            // to the signed check.
            if ((m_FromNewDoc == true && attachmentListControl1.AttachmentCount == 1) ||    //33521
                attachmentSelected == false)
            {
                removeAttachmentButton.Enabled = false;
                return;
            }

            // A single signed attachment in the selection disables removal for the whole
            // selection, for example when two are selected and one is signed.
            foreach (POAssist.Documents.DCDocumentAttachment attachment in attachmentListControl1.SelectedAttachments)  //33521
            {
                if (attachment.IsSigned == true)  
                {
                    removeAttachmentButton.Enabled = false; //33521
                    return;
                }
            }

            // Reached only when the selection is non-empty and contains no signed attachment.
            removeAttachmentButton.Enabled = true;
        }

        /// <summary>
        /// Cleanup references to listview so it can be garbage collected.
        /// </summary>
        private void ModifyAttachmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether from the Close button or from the form closing itself
            // after a full removal.
            this.attachmentListControl1.CleanupReferences();
        }
        #endregion Private Methods       

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-created controls. All seven chevron buttons share CheveronButton_Clicked, which
        /// tells them apart by reference.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
        private Rallato.Document.CommonUtils.Controls.AttachmentListControl attachmentListControl1;
        private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
        private System.Windows.Forms.Button removeAttachmentButton;
        private System.Windows.Forms.Button theCloseButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button signaturesButton;
        private Rallato.Controls.Core.Buttons.CheveronButton ReferredToCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton referredByCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton medicalCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton dentalCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton employerCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton providerCheveronButton;
        private Rallato.Controls.Core.Buttons.CheveronButton patientCheveronButton;

        /// <summary>
        /// The Close button carries DialogResult OK and is the AcceptButton, so clicking it or
        /// pressing Enter ends ShowDialog. Remove starts disabled until a selection enables it. The
        /// region-specific relayout in the constructor runs after this method and overrides the
        /// positions set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.theCloseButton = new System.Windows.Forms.Button();
            this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
            this.signaturesButton = new System.Windows.Forms.Button();
            this.removeAttachmentButton = new System.Windows.Forms.Button();
            this.attachmentListControl1 = new Rallato.Document.CommonUtils.Controls.AttachmentListControl();
            this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
            this.ReferredToCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.referredByCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.medicalCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.dentalCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.employerCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.providerCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.patientCheveronButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.rallatoGroupBox2.SuspendLayout();
            this.rallatoGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // theCloseButton
            // 
            this.theCloseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.theCloseButton.Location = new System.Drawing.Point(428, 256);
            this.theCloseButton.Name = "theCloseButton";
            this.theCloseButton.Size = new System.Drawing.Size(68, 23);
            this.theCloseButton.TabIndex = 2;
            this.theCloseButton.Text = "Close";
            this.theCloseButton.UseVisualStyleBackColor = true;
            // 
            // rallatoGroupBox2
            // 
            this.rallatoGroupBox2.Controls.Add(this.signaturesButton);
            this.rallatoGroupBox2.Controls.Add(this.removeAttachmentButton);
            this.rallatoGroupBox2.Controls.Add(this.attachmentListControl1);
            this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
            this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox2.Location = new System.Drawing.Point(215, 12);
            this.rallatoGroupBox2.Name = "rallatoGroupBox2";
            this.rallatoGroupBox2.Size = new System.Drawing.Size(281, 238);
            this.rallatoGroupBox2.TabIndex = 1;
            this.rallatoGroupBox2.TabStop = false;
            this.rallatoGroupBox2.Text = "Document Attachments";
            this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox2.TitleBarColor = System.Drawing.Color.Silver;
            this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
            // 
            // signaturesButton
            // 
            this.signaturesButton.Location = new System.Drawing.Point(138, 207);
            this.signaturesButton.Name = "signaturesButton";
            this.signaturesButton.Size = new System.Drawing.Size(137, 23);
            this.signaturesButton.TabIndex = 2;
            this.signaturesButton.Text = "Document Signatures...";
            this.signaturesButton.UseVisualStyleBackColor = true;
            this.signaturesButton.Click += new System.EventHandler(this.signaturesButton_Click);
            // 
            // removeAttachmentButton
            // 
            this.removeAttachmentButton.Enabled = false;
            this.removeAttachmentButton.Location = new System.Drawing.Point(7, 207);
            this.removeAttachmentButton.Name = "removeAttachmentButton";
            this.removeAttachmentButton.Size = new System.Drawing.Size(125, 23);
            this.removeAttachmentButton.TabIndex = 1;
            this.removeAttachmentButton.Text = "&Remove Attachment";
            this.removeAttachmentButton.UseVisualStyleBackColor = true;
            this.removeAttachmentButton.Click += new System.EventHandler(this.RemoveAttachmentButton_Click);
            // 
            // attachmentListControl1
            // 
            this.attachmentListControl1.BackColor = System.Drawing.SystemColors.Window;
            this.attachmentListControl1.Location = new System.Drawing.Point(6, 28);
            this.attachmentListControl1.Margin = new System.Windows.Forms.Padding(4);
            this.attachmentListControl1.Name = "attachmentListControl1";
            this.attachmentListControl1.Size = new System.Drawing.Size(269, 173);
            this.attachmentListControl1.TabIndex = 0;
            // 
            // rallatoGroupBox1
            // 
            this.rallatoGroupBox1.Controls.Add(this.ReferredToCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.referredByCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.medicalCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.dentalCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.employerCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.providerCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.patientCheveronButton);
            this.rallatoGroupBox1.Controls.Add(this.label7);
            this.rallatoGroupBox1.Controls.Add(this.label6);
            this.rallatoGroupBox1.Controls.Add(this.label5);
            this.rallatoGroupBox1.Controls.Add(this.label4);
            this.rallatoGroupBox1.Controls.Add(this.label3);
            this.rallatoGroupBox1.Controls.Add(this.label2);
            this.rallatoGroupBox1.Controls.Add(this.label1);
            this.rallatoGroupBox1.Controls.Add(this.label8);
            this.rallatoGroupBox1.Controls.Add(this.label13);
            this.rallatoGroupBox1.Controls.Add(this.label12);
            this.rallatoGroupBox1.Controls.Add(this.label11);
            this.rallatoGroupBox1.Controls.Add(this.label10);
            this.rallatoGroupBox1.Controls.Add(this.label9);
            this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(209, 209, 209);
            this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
            this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.rallatoGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.rallatoGroupBox1.Name = "rallatoGroupBox1";
            this.rallatoGroupBox1.Size = new System.Drawing.Size(188, 238);
            this.rallatoGroupBox1.TabIndex = 0;
            this.rallatoGroupBox1.TabStop = false;
            this.rallatoGroupBox1.Text = "Attach Documents By";
            this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Horizontal;
            this.rallatoGroupBox1.TitleBarColor = System.Drawing.Color.Silver;
            this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
            // 
            // ReferredToCheveronButton
            // 
            this.ReferredToCheveronButton.Location = new System.Drawing.Point(155, 207);
            this.ReferredToCheveronButton.Name = "ReferredToCheveronButton";
            this.ReferredToCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.ReferredToCheveronButton.TabIndex = 13;
            this.ReferredToCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // referredByCheveronButton
            // 
            this.referredByCheveronButton.Location = new System.Drawing.Point(155, 177);
            this.referredByCheveronButton.Name = "referredByCheveronButton";
            this.referredByCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.referredByCheveronButton.TabIndex = 11;
            this.referredByCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // medicalCheveronButton
            // 
            this.medicalCheveronButton.Location = new System.Drawing.Point(155, 144);
            this.medicalCheveronButton.Name = "medicalCheveronButton";
            this.medicalCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.medicalCheveronButton.TabIndex = 9;
            this.medicalCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // dentalCheveronButton
            // 
            this.dentalCheveronButton.Location = new System.Drawing.Point(155, 114);
            this.dentalCheveronButton.Name = "dentalCheveronButton";
            this.dentalCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.dentalCheveronButton.TabIndex = 7;
            this.dentalCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // employerCheveronButton
            // 
            this.employerCheveronButton.Location = new System.Drawing.Point(155, 85);
            this.employerCheveronButton.Name = "employerCheveronButton";
            this.employerCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.employerCheveronButton.TabIndex = 5;
            this.employerCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // providerCheveronButton
            // 
            this.providerCheveronButton.Location = new System.Drawing.Point(155, 56);
            this.providerCheveronButton.Name = "providerCheveronButton";
            this.providerCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.providerCheveronButton.TabIndex = 3;
            this.providerCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // patientCheveronButton
            // 
            this.patientCheveronButton.Location = new System.Drawing.Point(155, 27);
            this.patientCheveronButton.Name = "patientCheveronButton";
            this.patientCheveronButton.Size = new System.Drawing.Size(28, 24);
            this.patientCheveronButton.TabIndex = 1;
            this.patientCheveronButton.Click += new System.EventHandler(this.CheveronButton_Clicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(13, 212);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Referred &TO";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(13, 180);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Referred &BY";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(13, 150);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "&Medical Insurance Plan";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(13, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "&Dental Insurance Plan";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(13, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "&Employer";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(13, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Pr&ovider/Staff";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(13, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Patient";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.DarkGray;
            this.label8.Location = new System.Drawing.Point(6, 125);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(145, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "_______________________";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.DarkGray;
            this.label13.Location = new System.Drawing.Point(6, 188);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(145, 13);
            this.label13.TabIndex = 26;
            this.label13.Text = "_______________________";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.DarkGray;
            this.label12.Location = new System.Drawing.Point(6, 155);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(145, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "_______________________";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.DarkGray;
            this.label11.Location = new System.Drawing.Point(6, 38);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(145, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "_______________________";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.DarkGray;
            this.label10.Location = new System.Drawing.Point(6, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(145, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "_______________________";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.DarkGray;
            this.label9.Location = new System.Drawing.Point(6, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(145, 13);
            this.label9.TabIndex = 22;
            this.label9.Text = "_______________________";
            // 
            // ModifyAttachmentForm
            // 
            this.AcceptButton = this.theCloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundStyle = Rallato.Controls.ERallatoBackgroundStyle.Color;
            this.ClientSize = new System.Drawing.Size(506, 286);
            this.ControlBox = false;
            this.Controls.Add(this.theCloseButton);
            this.Controls.Add(this.rallatoGroupBox2);
            this.Controls.Add(this.rallatoGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyAttachmentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify Document Attachments";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ModifyAttachmentForm_FormClosed);
            this.rallatoGroupBox2.ResumeLayout(false);
            this.rallatoGroupBox1.ResumeLayout(false);
            this.rallatoGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
