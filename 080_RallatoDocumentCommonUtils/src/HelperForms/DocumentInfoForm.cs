/*
 * Runs a modal dialog that lets a user view and edit a document's metadata (reference date,
 * category, description, note and claim attachment type) and then saves or discards the result.
 * The static Launch and LaunchForUnfiled methods check rights, build the form and call Populate to
 * copy the document into the controls before showing it modally. On OK, Apply writes the control
 * values back and SaveDocument persists them. On Cancel, records created for a new or unfiled
 * document are deleted. While the dialog is open, the validation handlers share _errorMask to
 * decide whether OK is enabled. CleanupReferences must run after the dialog closes to release the
 * document and manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.PORep.Claims;
using System.Linq;
using Rallato.Persist.Core;
using System.IO;
using Rallato.Persist.Common;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	///		Summary description for DocumentInfoForm.
	/// </summary>
	public class DocumentInfoForm : Form
	{
		#region Data Members
		/// <summary>
		/// The document being edited. Populate sets it, the button handlers read it, and
		/// CleanupReferences nulls it, so no handler that uses it may run after cleanup.
		/// </summary>
		private DCDocument _document;
		/// <summary>
		/// The manager passed to Populate. It supplies the selectable categories and is handed to
		/// the attachment list and the modify-attachments form.
		/// </summary>
		private DocumentManager _manager;
		/// <summary>
		/// Holds one bit per validated field. OK is enabled only while no bit is set.
		/// </summary>
		[Flags]
		private enum EErrorMask
		{
			None			= 0x00,
			Category	= 0x01,
			Description	=	0x02
		}
		/// <summary>
		/// Each validation handler sets or clears only its own bit. For example, an invalid
		/// category gives 0x01 and an invalid description then gives 0x03; fixing the category
		/// leaves 0x02, so OK stays disabled.
		/// </summary>
		private EErrorMask _errorMask = EErrorMask.None;
		/// <summary>
		/// DoDocInfoLaunch sets this after Populate. The Cancel button handler reads it to decide
		/// whether to ask for confirmation before discarding.
		/// </summary>
		private bool _isNewDocument = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button theOkayButton;
		private System.Windows.Forms.Button theCancelButton;
		private System.Windows.Forms.ComboBox _categoryCombox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox _descriptionTextBox;
		private System.Windows.Forms.Button modAttachmentsButton;
		private RallatoDateTimePicker _rallatoDateTimePicker;
		private Rallato.Document.CommonUtils.Controls.AttachmentListControl attachmentListControl1;
        private Label _numberOfPagesLabel;
        private Button docSignatureButton;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider theErrorProvider;
        private Button ZedFileInfoButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private Panel DocumentInfoForm_Fill_Panel;
        private Rallato.Controls.Core.Text.RichTextEditor _noteEditor;
        private Button unpackButton;
        private Label _attachmentTypeLabel;
        private ComboBox _x12DefComboBox;
        #endregion

        #region Constructor

        /// <summary>
        /// Only the static launch methods create instances. For the USA business-rule region the
        /// attachment-type label and combo are hidden, but Populate still fills the combo and Apply
        /// still reads its selection.
        /// </summary>
        private DocumentInfoForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA) 
            {
                _attachmentTypeLabel.Visible = false;
                _x12DefComboBox.Visible = _x12DefComboBox.Enabled = false;
            }
		}

        #endregion

        #region Additional Methods
        /// <summary>
		/// Launches the Document Inforamtion Form allowing a user to edit the meta data of a given document.
		/// </summary>
		/// <param name="attachment">The attachment whose document meta data is to be modified.</param>
        /// <param name="man">The Document Manager</param>
		/// <returns>A DialogResult based on user action.  DialogResult.Apply and DialogResult.OK indicate
		/// that the form was closed wiht the OK button, or the Apply button, in which case the document was successfully
		/// modified.</returns>
		public static DialogResult Launch(DCDocumentAttachment attachment,	DocumentManager man, bool newDoc)
		{
            // Stays Cancel when the rights check fails or the document file is locked, so callers
            // see no change in those cases.
            DialogResult launchReturn = DialogResult.Cancel;
			// Apply passes this count to SaveDocument, where a count above 1 sends the save
			// through the diverge form instead of a direct update.
			int initalAttachmentCount = attachment.Document.Attachments.Length;
            
            //we should not show the Unfiled attachment to end user, 
            //if there are more than one attachments and one them is Unfiled,
            //we should show another non-Unfiled attachment 
            if (initalAttachmentCount == 2 &&
                (attachment.Document.Attachments[0].Entity.AttachmentKey.Type == EAttachmentEntityType.Unfiled ||
                attachment.Document.Attachments[1].Entity.AttachmentKey.Type == EAttachmentEntityType.Unfiled))
            {
                // For example, two attachments where one is Unfiled count as 1, so the edit is
                // saved directly with DbUpdate rather than diverged.
                initalAttachmentCount = 1;
            }
            // New documents skip the permission check; existing ones need the edit-info right.
            if (newDoc || Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterEditInfo))
            {
                // Editing is refused only when the page file is locked and the document file
                // exists. The user sees an error and the method returns Cancel.
                if (attachment.Document.PageFileIsLocked(true) && attachment.Document.ZedFileExists())
                {
                    MessageBox.Show(
                        "Document Information may not be modified as it currently being edited.",
                        "Northwind Software, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error);                        
                }
                else
                {
                    launchReturn = DoDocInfoLaunch(attachment, man, newDoc, initalAttachmentCount);
                }
            }
            return launchReturn;
		}

        /// <summary>
        /// Creates and fills the form, shows it modally, then either applies the edits on OK or
        /// deletes the new document's records on Cancel.
        /// </summary>
        private static DialogResult DoDocInfoLaunch(DCDocumentAttachment attachment, DocumentManager man, bool newDoc, int initalAttachmentCount)
        {
            DialogResult launchReturn;
            DocumentInfoForm docInfoForm = new DocumentInfoForm();

            docInfoForm.Populate(attachment.Document, man);

			// For existing documents the modify-attachments button is hidden and disabled, so
			// attachments can be changed only while a document is being created.
			if(newDoc == false)
			{
                docInfoForm.modAttachmentsButton.Visible = false;
                docInfoForm.modAttachmentsButton.Enabled = false;
			}

            // Set after Populate and before the dialog opens, so the Cancel handler sees the right
            // value.
            docInfoForm._isNewDocument = newDoc;

			// Resolves to the private parameterless ShowDialog below, which picks an owner window.
			launchReturn = docInfoForm.ShowDialog();
			// OK comes from theOkayButton, whose DialogResult is set to OK in the designer code.
			if(launchReturn == DialogResult.OK)
			{
                docInfoForm.Apply(attachment, initalAttachmentCount);
			}
			else if(launchReturn == DialogResult.Cancel)
			{
				// Cancelling a new document removes it from the database. All attachment rows are
				// deleted first and the document row last, on one connection.
				if(newDoc)
				{
                    using (Connection conn = Rallato.Persist.Core.Manager.GetNewConnection())
                    {
                        foreach (DCDocumentAttachment documentAttachment in attachment.Document.Attachments)
                        {
                            documentAttachment.DbDelete(conn);
                        }
                        if (attachment.Document != null)
                        { 
                             attachment.Document.DbDelete(conn);
                        }
                    }
				}
			}

            // Runs whatever the dialog result was, so the form keeps no reference to the document
            // or manager.
            docInfoForm.CleanupReferences();

			return launchReturn;
            
        }

        // Credit issue and causes crash if active form is null even though there are open forms.
        private DialogResult ShowDialog()
        {
            // With no active form, the first entry of Application.OpenForms becomes the owner, so
            // at least one form must be open when this runs.
            if (ActiveForm == null)
            {
                return base.ShowDialog(Application.OpenForms[0]);
            }
            else
            {
                return base.ShowDialog(ActiveForm);
            }
        }

		/// <summary>
		/// Launches the Document Information Form.
		/// </summary>
		/// <param name="attachment"></param>
		/// <param name="man"></param>
		/// <returns></returns>
		public static DialogResult Launch(DCDocumentAttachment attachment, DocumentManager man)
		{
			// Treats the attachment's document as an existing one.
			return Launch(attachment, man, false);
        }

        /// <summary>
        /// For Unfiled Document (both Unfiled and ExternalDocument) to let user fill the attachment info
        /// </summary>
        /// <param name="document"></param>
        /// <param name="man"></param>
        /// <returns></returns>
        public static DialogResult LaunchForUnfiled(DCDocument document, DocumentManager man)
        {
            // Stays Cancel if the user lacks the edit-info right. Unlike Launch, this path does no
            // file-lock check.
            DialogResult launchReturn = DialogResult.Cancel;
            if (Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterEditInfo))
            {
                try
                {
                    DocumentInfoForm docInfoForm = new DocumentInfoForm();

                    docInfoForm.Populate(document, man);

                    // Manager events are held while the dialog and its database changes run. The
                    // finally block resumes them even if an exception is thrown.
                    man.SuspendEvents();

                    launchReturn = docInfoForm.ShowDialog();

                    if (launchReturn == DialogResult.OK)
                    {
                        //we have an UnfiledDocument, we need to check if anything is modifed
                        docInfoForm.Apply(document.Attachments[0], 1);

                        // If more than one attachment exists after the dialog, every Unfiled
                        // attachment is deleted and the others stay linked.
                        if (document.Attachments.Length > 1)
                        { 
                            //we have other attachments added to this document, we need to rmeove the UnfiledDocumentAttachment
                            foreach (DCDocumentAttachment att in document.Attachments)
                            {
                                if (att.DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled)
                                { 
                                    att.DbDelete();
                                }
                            }
                        }
                    }
                    else if (launchReturn == DialogResult.Cancel)
                    {
                        // On Cancel every non-Unfiled attachment is deleted, leaving only the
                        // Unfiled ones.
                        foreach (DCDocumentAttachment att in document.Attachments)
                        {
                            if (att.DocumentAttachmentKey.Type != EAttachmentEntityType.Unfiled)
                            { 
                                att.DbDelete();
                            }
                        }
                    }

                    docInfoForm.CleanupReferences();
                }
                catch (Exception ex)
                {
                    // Exceptions are written to the console and swallowed. The caller gets the
                    // result ShowDialog returned, or Cancel if the failure came before the dialog
                    // was shown.
                    Console.WriteLine("Failed to launch/apply unfiled result: " + ex.Message);
                }
                finally
                {
                    man.ResumeEvents();
                }
            }
            return launchReturn;
        }

        /// <summary>
        /// Tales the incoming DCDocument and populates the according values 
        /// within the DocumentInfoForm.
        /// </summary>
        /// <param name="document">A DCDocument with which to create the Info Form.</param>
        private void Populate(DCDocument document, DocumentManager man)
        {
            // The lock state is read once here. A locked document gets its editing controls
            // disabled and its signature button enabled.
            bool docIsLocked = document.IsLocked;

			_document = document;
            _manager = man;

            // The list is loaded from records, and the one whose X12Id matches the document is
            // selected, falling back to the first loaded record. First() requires the loaded list
            // to be non-empty.
            _x12DefComboBox.DataSource = ElectronicAttachmentTypeRecord.LoadAll(false);
            _x12DefComboBox.DisplayMember = "Description";
            _x12DefComboBox.ValueMember = "X12Id";
            _x12DefComboBox.SelectedItem = 
                ((List<ElectronicAttachmentTypeRecord>)_x12DefComboBox.DataSource)
                .FirstOrDefault(x => x.X12Id == document.X12DefId) ?? 
                    ((List<ElectronicAttachmentTypeRecord>)_x12DefComboBox.DataSource).First();

            // The handler is detached while the data source and selection are set. Otherwise its
            // X12 suggestion would replace the document's stored attachment type selected just
            // above.
            _categoryCombox.SelectedIndexChanged -= Category_SelectedIndexChanged;

			// The document's current category is added when the manager's selectable list lacks
			// it, so the combo can show it as selected.
			_categoryCombox.DataSource		= AddIfNotInList(man.SelectableCategories.ToList(), document.Category);
			_categoryCombox.SelectedItem	= document.Category;
            _categoryCombox.Enabled = !docIsLocked;
            _categoryCombox.SelectedIndexChanged += Category_SelectedIndexChanged;


			_rallatoDateTimePicker.Value		= document.ReferenceDate;
			_descriptionTextBox.Text		= document.Description;
            _descriptionTextBox.Enabled = !docIsLocked;
			// Same 40-character limit that the designer code sets.
			_descriptionTextBox.MaxLength	= 40;

            // The page count and its caption appear only for image-format documents.
            if (document.DocumentFormat != EDocumentFormat.Image)
            {
                _numberOfPagesLabel.Visible = false;
                label2.Visible = false;
            }
            // This placeholder description is cleared, which through TextChanged disables OK until
            // the user types a real description.
            if (_descriptionTextBox.Text == "Temporary-Document-Description")
            {
                _descriptionTextBox.Text = string.Empty;
            }
            _numberOfPagesLabel.Text		= document.NumberOfPages.ToString();
            _noteEditor.Text = document.Note;
            // Overrides the designer value of 3999, so notes are capped at 1000 characters.
            _noteEditor.MaxLength = 1000;		
            _noteEditor.Enabled = !docIsLocked;

			attachmentListControl1.AttachToDocument(man, document);

            _rallatoDateTimePicker.Enabled = !docIsLocked;

            // Signatures can be viewed only for locked documents.
            docSignatureButton.Enabled = docIsLocked; // allow to view signatures

            // The file-info and unpack buttons appear when the document file is missing or when
            // the DisplayZedFileName setting equals today's date.
            if (!document.ZedFileExists() ||
                DCSettingsManager.DisplayZedFileName == DateTime.Today)
            {
                ZedFileInfoButton.Visible = true;
                ZedFileInfoButton.Enabled = true;
                unpackButton.Visible = true;
                unpackButton.Enabled = true;

                if (!document.ZedFileExists()) ZedFileInfoButton.Text = "Document File Missing";
            }
        }



		/// <summary>
		/// Adds a document category if it is not already in the supplied list.
		/// </summary>
		/// <param name="selectableCategories"></param>
		/// <param name="documentCategory"></param>
		/// <returns></returns>
		private List<DCDocumentCategory> AddIfNotInList(List<DCDocumentCategory> selectableCategories, DCDocumentCategory documentCategory)
		{
			// Uses the category type's Contains/Equals to test membership. The same list is
			// changed in place and returned.
			if(!selectableCategories.Contains(documentCategory))
				selectableCategories.Add(documentCategory);
			return selectableCategories;
		}
        /// <summary>
        /// Sets the UI data to the input object attribute 
        /// </summary>
        private void Apply(DCDocumentAttachment attachment, int initalAttachmentCount)
		{
			DCDocument document = attachment.Document;
			// A locked document is never changed or saved here, even when the user pressed OK.
			if(!document.IsLocked)
			{
				document.Category = _categoryCombox.SelectedItem as DCDocumentCategory;
				document.ReferenceDate = _rallatoDateTimePicker.Value;
				document.Description = _descriptionTextBox.Text.Trim();
                document.Note = _noteEditor.Text;
                // set the X12DefId for the selected value
                document.X12DefId = ((ElectronicAttachmentTypeRecord)_x12DefComboBox.SelectedItem).X12Id;

				// The save runs only when the property setters above marked the document dirty.
				if(document.IsDirty)
				{
                    SaveDocument(attachment, initalAttachmentCount, document);
                }
            }
		}

        /// <summary>
        /// Saves the edited document, either through the diverge form or with a direct database
        /// update.
        /// </summary>
        private static void SaveDocument(DCDocumentAttachment attachment, int initalAttachmentCount, DCDocument document)
        {
            // FB2870 Start
            if (initalAttachmentCount > 1)
            {
                // More than one attachment.  Diverge the document, this will save
                DivergeDocumentForm.LaunchAndSave(attachment);
                // DivergeDocumentForm.LaunchAndSave does the saving, so the direct DbUpdate below
                // is skipped.
                return;
            }
            // FB2870 End

            DBOpResult saveResult = document.DbUpdate();
            // Any result other than Success leads to an error message.
            if (saveResult.Result != EDBResult.Success &&
                saveResult.Result != EDBResult.Success)
            {
                // On a concurrency conflict the user is told the changes were not applied, and the
                // document is reloaded, discarding the edits in memory.
                if (saveResult.AdditionalInformation == EDBAdditionalInformation.ConcurrencyException)
                {
                    MessageBox.Show(
                        "This document has been modified on another workstation. Your changes could not be applied",
                        "Northwind Software",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    document.Reload();
                }
                else
                {
                    MessageBox.Show("Unable to update or create the record!");
                }
            }
        }
		#endregion

		#region Event Handlers
		#region Form Event Handlers

		/// <summary>
		/// Attaches a document to a given patient/vendor/carrier.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AttachDocToButton_Click(object sender, System.EventArgs e)
		{
			// this method is hidden...
            ModifyAttachmentForm.Launch(_document, _manager, true);
            // The attachment list is refreshed after the modify form closes so it shows any added
            // or removed attachments.
            attachmentListControl1.Populate();
		}

        /// <summary>
        ///  Launches the ViewSignatures Form.  There are no operations in that form that can
        /// modify this document.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewSignaturesButton_Click(object sender, System.EventArgs e)
        {
            // Shows the signatures of the current document.
            ViewSignaturesForm.Launch(_document);
        }

		/// <summary>
		/// Begins An Error Validation Sequence.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DescriptionTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs when focus leaves the description box and checks the text with
			// DCDocument.IsValidDescription.
			if(!DCDocument.IsValidDescription(_descriptionTextBox.Text))
			{
				theErrorProvider.SetError(_descriptionTextBox, "A description must be entered.");
				_errorMask |= EErrorMask.Description;
			}
			else
			{
				theErrorProvider.SetError(_descriptionTextBox, "");
				_errorMask &= ~(EErrorMask.Description);
			}
			// OK is enabled only when neither error bit is set.
			theOkayButton.Enabled = (_errorMask == EErrorMask.None) ? true : false;
		}

		/// <summary>
		/// Begins An Error Check On The IndexChanged event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Category_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex -1, meaning nothing is selected, counts as valid. A selected category
			// whose IsValid is false sets the Category bit.
			if(_categoryCombox.SelectedIndex != -1 && !(_categoryCombox.SelectedItem as DCDocumentCategory).IsValid)
			{
				theErrorProvider.SetError(_categoryCombox, "Invalid document type. Please select another.");
				_errorMask |= EErrorMask.Category;
			}
			else
			{
				theErrorProvider.SetError(_categoryCombox, "");
				_errorMask &= ~(EErrorMask.Category);
			}

			theOkayButton.Enabled = (_errorMask == EErrorMask.None) ? true : false;

            // suggest an X12 Def ID value, from the value selected for Category combobox
            // default to 0-None for selection
            byte? suggestedX12DefId =
                (_categoryCombox.SelectedItem as DCDocumentCategory)?.X12DefId;
            // The suggestion comes from the selected category's X12DefId. A missing category or a
            // value of 0 selects index 0, which is the first item in the combo's sorted order.
            if (!suggestedX12DefId.HasValue || (int?)suggestedX12DefId == 0)
            {
                _x12DefComboBox.SelectedIndex = 0; // suggestion was none - select first item
                return;
            }
            // loop over the types looking for suggestion ID 
            foreach (ElectronicAttachmentTypeRecord rec in _x12DefComboBox.Items)
            {
                // Selects the record whose X12Id matches. If none matches, the current selection
                // stays unchanged.
                if (rec.X12Id == (int?)suggestedX12DefId)
                {
                    _x12DefComboBox.SelectedItem = rec;
                    break;
                }
            }
		}

		/// <summary>
		/// Clears out the test of the description error provider.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Trimming makes whitespace-only text count as empty.
			int currentLength = _descriptionTextBox.Text.Trim().Length;

			// Here OK depends on the description and on any category error in the mask; a
			// category error keeps OK disabled.
			bool ok = (currentLength > 0);

			// The Description bit is not consulted here; the trimmed length is used directly. For
			// example, "  " gives length 0, so OK is disabled and the error is shown, while "Scan"
			// enables OK unless the Category bit is set.
			theOkayButton.Enabled = ok && (_errorMask & EErrorMask.Category) == EErrorMask.None;

			theErrorProvider.SetError(_descriptionTextBox, ok ? "" : "A description is required");

			// The modify-attachments button follows the same rule as OK.
			modAttachmentsButton.Enabled = ok;
		}

		private void TheCancelButton_Click(object sender, System.EventArgs e)
		{
			// For a new document the user must confirm. Answering Cancel in the message box leaves
			// the dialog open.
			if(_isNewDocument == true)
			{
				if(MessageBox.Show("The newly acquired document will not be saved.\rContinue?", 
					"Northwind Software", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
                    // Setting DialogResult makes DoDocInfoLaunch see Cancel and delete the new
                    // records.
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return;
				}
			}
			else
			{                
                // Existing documents close without a prompt and keep their stored values.
                DialogResult = DialogResult.Cancel;
                Close();
			}
		}
        #endregion

        #endregion

        /// <summary>
        /// Called when the has been closed.  Cleans up references to the document and manager.
        /// </summary>
        private void CleanupReferences()
        {
            // Releases the attachment list's hold on the document before the fields are cleared.
            attachmentListControl1.CleanupReferences();
            this._document = null;
            this._manager = null;
        }

        private void ZedFileInfoButton_Click(object sender, EventArgs e)
        {
            // Builds a single message that reports either a missing file or the file's attributes,
            // size and access state.
            string zedFileName = this._document.ZFileName;
            string msg = string.Empty;
            if (!this._document.ZedFileExists())
            {
                msg = "Missing File:\r\n" + zedFileName;
            }
            else
            {
                FileInfo file = new FileInfo(zedFileName);
                // The size is whole kilobytes by integer division; for example, 2500 bytes shows
                // as 2Kb.
                msg = string.Format("File :{0}\tAttributes: {1}\tSize :{2}Kb\r\n", file.FullName, file.Attributes, file.Length / 1024);
                // A file locked for editing is reported without testing write access.
                if (this._document.PageFileIsLocked(true))
                {
                    msg += "Document File is currently locked for edit";
                }
                else
                {
                    try
                    {
                        // Opening in Append mode tests write access without changing the file's
                        // contents. Any exception is reported as missing rights.
                        FileStream temp = File.Open(zedFileName, FileMode.Append);
                        temp.Close();
                        temp.Dispose();
                        msg += "User has full rights.";
                    }
                    catch
                    {
                        msg += "User doesn't have all necessary rights.";
                    }
                }
            }
            MessageBox.Show(msg, "Document File Information");
        }

        private void Unpack_ButtonClick(object sender, EventArgs e)
        {
            // Copies the document's files into a folder the user chooses.
            FolderBrowserDialog browserDialog = new FolderBrowserDialog();
            browserDialog.ShowNewFolderButton = true;
            // The folder dialog opens only when the user has the export right, because the rights
            // check runs first.
            if (Password.CheckRights(Rallato.Common.Security.EPermission.DocCenterExport)
                && browserDialog.ShowDialog() == DialogResult.OK)
            {
                string errFile;
                // On failure DumpFile returns the name of the file that failed through errFile,
                // which is shown to the user.
                if (!DCDocDumper.DumpFile(this._document.DocumentId, browserDialog.SelectedPath, out errFile))
                {
                    MessageBox.Show("There was a problem unpacking the " + errFile + " file.");
                }
                else
                {
                    MessageBox.Show("The file has been unpacked.");
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds the error provider and tooltip, which the designer code created
			// with it.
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rallato.Document.CommonUtils.HelperForms.DocumentInfoForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.theOkayButton = new System.Windows.Forms.Button();
			this.theCancelButton = new System.Windows.Forms.Button();
			this._categoryCombox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this._descriptionTextBox = new System.Windows.Forms.TextBox();
			this.modAttachmentsButton = new System.Windows.Forms.Button();
			this._numberOfPagesLabel = new System.Windows.Forms.Label();
			this._rallatoDateTimePicker = new Rallato.Controls.RallatoDateTimePicker();
			this.docSignatureButton = new System.Windows.Forms.Button();
			this.theErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
			this.ZedFileInfoButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.DocumentInfoForm_Fill_Panel = new System.Windows.Forms.Panel();
			this._x12DefComboBox = new System.Windows.Forms.ComboBox();
			this.unpackButton = new System.Windows.Forms.Button();
			this._noteEditor = new Rallato.Controls.Core.Text.RichTextEditor();
			this.attachmentListControl1 = new Rallato.Document.CommonUtils.Controls.AttachmentListControl();
			this._attachmentTypeLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.theErrorProvider)).BeginInit();
			this.DocumentInfoForm_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(11, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "&Reference Date:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(12, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "Total # of Pages:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(12, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "Document &Type:";
			// 
			// theOkayButton
			// 
			this.theOkayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.theOkayButton.Enabled = false;
			this.theOkayButton.Location = new System.Drawing.Point(306, 372);
			this.theOkayButton.Name = "theOkayButton";
			this.theOkayButton.Size = new System.Drawing.Size(75, 23);
			this.theOkayButton.TabIndex = 16;
			this.theOkayButton.Text = "OK";
			this.theOkayButton.UseVisualStyleBackColor = true;
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = new System.Drawing.Point(397, 372);
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.Size = new System.Drawing.Size(75, 23);
			this.theCancelButton.TabIndex = 17;
			this.theCancelButton.Text = "Cancel";
			this.theCancelButton.UseVisualStyleBackColor = true;
			this.theCancelButton.Click += new System.EventHandler(this.TheCancelButton_Click);
			// 
			// _categoryCombox
			// 
			this._categoryCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._categoryCombox.FormattingEnabled = true;
			this._categoryCombox.Location = new System.Drawing.Point(14, 88);
			this._categoryCombox.Name = "_categoryCombox";
			this._categoryCombox.Size = new System.Drawing.Size(180, 21);
			this._categoryCombox.Sorted = true;
			this._categoryCombox.TabIndex = 12;
			this._categoryCombox.SelectedIndexChanged += new System.EventHandler(this.Category_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(12, 121);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "&Description";
			// 
			// _descriptionTextBox
			// 
			this._descriptionTextBox.Location = new System.Drawing.Point(12, 138);
			this._descriptionTextBox.MaxLength = 40;
			this._descriptionTextBox.Name = "_descriptionTextBox";
			this._descriptionTextBox.Size = new System.Drawing.Size(180, 20);
			this._descriptionTextBox.TabIndex = 1;
			this._descriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);
			this._descriptionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.DescriptionTextBox_Validating);
			// 
			// modAttachmentsButton
			// 
			this.modAttachmentsButton.Location = new System.Drawing.Point(212, 12);
			this.modAttachmentsButton.Name = "modAttachmentsButton";
			this.modAttachmentsButton.Size = new System.Drawing.Size(127, 23);
			this.modAttachmentsButton.TabIndex = 13;
			this.modAttachmentsButton.Text = "Modify Attachments...";
			this.modAttachmentsButton.UseVisualStyleBackColor = true;
			this.modAttachmentsButton.Click += new System.EventHandler(this.AttachDocToButton_Click);
			// 
			// _numberOfPagesLabel
			// 
			this._numberOfPagesLabel.AutoSize = true;
			this._numberOfPagesLabel.BackColor = System.Drawing.Color.Transparent;
			this._numberOfPagesLabel.Location = new System.Drawing.Point(104, 46);
			this._numberOfPagesLabel.Name = "_numberOfPagesLabel";
			this._numberOfPagesLabel.Size = new System.Drawing.Size(13, 13);
			this._numberOfPagesLabel.TabIndex = 10;
			this._numberOfPagesLabel.Text = "1";
			// 
			// _rallatoDateTimePicker
			// 
			this._rallatoDateTimePicker.Checked = true;
			this._rallatoDateTimePicker.CustomFormat = "";
			this._rallatoDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._rallatoDateTimePicker.Location = new System.Drawing.Point(107, 14);
			this._rallatoDateTimePicker.Margin = new System.Windows.Forms.Padding(4);
			this._rallatoDateTimePicker.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this._rallatoDateTimePicker.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this._rallatoDateTimePicker.Name = "_rallatoDateTimePicker";
			this._rallatoDateTimePicker.ShowCheckBox = false;
			this._rallatoDateTimePicker.Size = new System.Drawing.Size(85, 20);
			this._rallatoDateTimePicker.TabIndex = 8;
			this._rallatoDateTimePicker.Value = new System.DateTime(2007, 4, 24, 17, 48, 47, 278);
			// 
			// docSignatureButton
			// 
			this.docSignatureButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.docSignatureButton.Location = new System.Drawing.Point(345, 12);
			this.docSignatureButton.Name = "docSignatureButton";
			this.docSignatureButton.Size = new System.Drawing.Size(127, 23);
			this.docSignatureButton.TabIndex = 14;
			this.docSignatureButton.Text = "Document Signatures...";
			this.docSignatureButton.UseVisualStyleBackColor = true;
			this.docSignatureButton.Click += new System.EventHandler(this.ViewSignaturesButton_Click);
			// 
			// theErrorProvider
			// 
			this.theErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.theErrorProvider.ContainerControl = this;
			this.theErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("theErrorProvider.Icon")));
			// 
			// ZedFileInfoButton
			// 
			this.ZedFileInfoButton.Enabled = false;
			this.ZedFileInfoButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(10)))), ((int)(((byte)(13)))));
			this.ZedFileInfoButton.Location = new System.Drawing.Point(125, 372);
			this.ZedFileInfoButton.Name = "ZedFileInfoButton";
			this.ZedFileInfoButton.Size = new System.Drawing.Size(105, 23);
			this.ZedFileInfoButton.TabIndex = 6;
			this.ZedFileInfoButton.TabStop = false;
			this.ZedFileInfoButton.Text = "Document File Info";
			this.ZedFileInfoButton.UseVisualStyleBackColor = true;
			this.ZedFileInfoButton.Visible = false;
			this.ZedFileInfoButton.Click += new System.EventHandler(this.ZedFileInfoButton_Click);
			// 
			// DocumentInfoForm_Fill_Panel
			// 
			this.DocumentInfoForm_Fill_Panel.AutoSize = true;
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._x12DefComboBox);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.unpackButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._noteEditor);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.ZedFileInfoButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.docSignatureButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._numberOfPagesLabel);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.attachmentListControl1);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._rallatoDateTimePicker);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.modAttachmentsButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._descriptionTextBox);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.label5);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._categoryCombox);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.theCancelButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.theOkayButton);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.label3);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.label2);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this.label1);
			this.DocumentInfoForm_Fill_Panel.Controls.Add(this._attachmentTypeLabel);
			this.DocumentInfoForm_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DocumentInfoForm_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DocumentInfoForm_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.DocumentInfoForm_Fill_Panel.Name = "DocumentInfoForm_Fill_Panel";
			this.DocumentInfoForm_Fill_Panel.Size = new System.Drawing.Size(484, 403);
			this.DocumentInfoForm_Fill_Panel.TabIndex = 0;
			// 
			// _x12DefComboBox
			// 
			this._x12DefComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._x12DefComboBox.FormattingEnabled = true;
			this._x12DefComboBox.Location = new System.Drawing.Point(12, 191);
			this._x12DefComboBox.Name = "_x12DefComboBox";
			this._x12DefComboBox.Size = new System.Drawing.Size(180, 21);
			this._x12DefComboBox.Sorted = true;
			this._x12DefComboBox.TabIndex = 3;
			// 
			// unpackButton
			// 
			this.unpackButton.Enabled = false;
			this.unpackButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(10)))), ((int)(((byte)(13)))));
			this.unpackButton.Location = new System.Drawing.Point(14, 372);
			this.unpackButton.Name = "unpackButton";
			this.unpackButton.Size = new System.Drawing.Size(105, 23);
			this.unpackButton.TabIndex = 5;
			this.unpackButton.TabStop = false;
			this.unpackButton.Text = "Unpack ZENI";
			this.unpackButton.UseVisualStyleBackColor = true;
			this.unpackButton.Visible = false;
			this.unpackButton.Click += new System.EventHandler(this.Unpack_ButtonClick);
			// 
			// _noteEditor
			// 
			this._noteEditor.AutoSize = true;
			this._noteEditor.LabelText = "&Note :";
			this._noteEditor.Location = new System.Drawing.Point(14, 224);
			this._noteEditor.MaxLength = 3999;
			this._noteEditor.Name = "_noteEditor";
			this._noteEditor.ShowCopyBtn = true;
			this._noteEditor.ShowCutBtn = true;
			this._noteEditor.ShowDateTimeButton = true;
			this._noteEditor.ShowPasteBtn = true;
			this._noteEditor.ShowSpellCheckButton = true;
			this._noteEditor.Size = new System.Drawing.Size(460, 141);
			this._noteEditor.TabIndex = 4;
			// 
			// attachmentListControl1
			// 
			this.attachmentListControl1.Location = new System.Drawing.Point(212, 41);
			this.attachmentListControl1.Margin = new System.Windows.Forms.Padding(4);
			this.attachmentListControl1.Name = "attachmentListControl1";
			this.attachmentListControl1.Size = new System.Drawing.Size(260, 176);
			this.attachmentListControl1.TabIndex = 15;
			// 
			// _attachmentTypeLabel
			// 
			this._attachmentTypeLabel.AutoSize = true;
			this._attachmentTypeLabel.BackColor = System.Drawing.Color.Transparent;
			this._attachmentTypeLabel.Location = new System.Drawing.Point(12, 174);
			this._attachmentTypeLabel.Name = "_attachmentTypeLabel";
			this._attachmentTypeLabel.Size = new System.Drawing.Size(131, 13);
			this._attachmentTypeLabel.TabIndex = 2;
			this._attachmentTypeLabel.Text = "&Attachment Type for Claim";
			// 
			// DocumentInfoForm
			// 
			this.AcceptButton = this.theOkayButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(484, 403);
			this.ControlBox = false;
			this.Controls.Add(this.DocumentInfoForm_Fill_Panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DocumentInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Document Information";
			((System.ComponentModel.ISupportInitialize)(this.theErrorProvider)).EndInit();
			this.DocumentInfoForm_Fill_Panel.ResumeLayout(false);
			this.DocumentInfoForm_Fill_Panel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
    }
}
