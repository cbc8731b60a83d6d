/*
 * Shows and edits one additional note as rich text, and keeps it in step with its stored record.
 * SetSource creates the AdditionalNoteRecord, and PopulateUI loads that record's RTF into the
 * editor and remembers it in _originalText as the baseline. Save compares the editor against that
 * baseline and writes changes through ApplyToDatabase. Save runs when the editor raises Validating
 * and when Clear is called. Clear then drops the record and disables the control until the next
 * PopulateUI, so SetSource must come before any save can reach a record.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;
using eDex.DataRecords;
using eDex.HelperForms;
using TXTextControl;

namespace eDex.Controls
{
    public partial class CustomNoteControl : UserControl
    {
        /// <summary>
        /// Record the note belongs to. It is null before SetSource and after Clear; while it is
        /// null, Save's non-blank path returns false.
        /// </summary>
        private AdditionalNoteRecord _noteRec;
        /// <summary>
        /// Content as last loaded or saved. Save compares against it to decide whether anything
        /// needs writing.
        /// </summary>
        private string _originalText = String.Empty;
        private ContextMenu rightClickMenu = new ContextMenu();
     
        /// <summary>
        /// Exposes the note as RTF rather than a plain caption: the getter serializes the editor,
        /// and the setter parses value as RTF.
        /// </summary>
        public string Text
        {

            get
            {
                string output = string.Empty;
                textBox2.Save(out output, StringStreamType.RichTextFormat);
                return output;
            }
            set { textBox2.Load(value,StringStreamType.RichTextFormat); }

        }
        public CustomNoteControl()
        {
            InitializeComponent();

            buttonBar1.ButtonStyle = ButtonStyle.XP;
            // Insert mode makes typed characters push existing text along instead of overwriting
            // it.
            textBox2.InsertionMode = InsertionMode.Insert;

            // Each menu item forwards to the matching editor command and shows its keyboard
            // shortcut.
            rightClickMenu.MenuItems.Add(new MenuItem("Select All", SelectAll_OnClick, Shortcut.CtrlA));
            rightClickMenu.MenuItems.Add(new MenuItem("Copy", Copy_OnClick, Shortcut.CtrlC));
            rightClickMenu.MenuItems.Add(new MenuItem("Cut", Cut_OnClick, Shortcut.CtrlX));
            rightClickMenu.MenuItems.Add(new MenuItem("Paste", Paste_OnClick, Shortcut.CtrlV));
            textBox2.ContextMenu = rightClickMenu;
        }

        public void Copy_OnClick(object o, EventArgs e)
        {
            textBox2.Copy();
        }

        public void Cut_OnClick(object o, EventArgs e)
        {

            textBox2.Cut();

        }


        public void Paste_OnClick(object o, EventArgs e)
        {
            textBox2.Paste();
           
        }

        public void SelectAll_OnClick(object o, EventArgs e)
        {
            textBox2.SelectAll();
        }

        public void EditTemplate()
        {
            insertNTButton.Visible = false;
            label6.Text = "Template Text:";
        }

        /// <summary>
        /// Returns true only when the data is already in line or ApplyToDatabase succeeds. If the
        /// editor's Text equals the baseline, nothing is written and the result is false. When
        /// disposing is true, blank text is not treated as a clear; it is serialized and stored
        /// like any other content.
        /// </summary>
        public bool Save(bool disposing=false)
        {
            bool ret = false;

            if (textBox2.Text != _originalText)
            {
                // Both sides are blank, so there is nothing to persist.
                if (string.IsNullOrWhiteSpace(_originalText) && string.IsNullOrWhiteSpace(textBox2.Text))
                {
                    return true;
                }
                // Blank text empties both the record's RTF and the baseline, which deletes the
                // note's content on apply.
                if (string.IsNullOrWhiteSpace(textBox2.Text) && !disposing)
                {
                    // Clear database record
                    _originalText = _noteRec.RTFText = string.Empty;
                }
                else
                {
                    if (_noteRec == null)
                    {
                        return false;
                    }
                    String result = String.Empty;
                    textBox2.Save(out result, StringStreamType.RichTextFormat);
                    // The plain text differed from the baseline, but the serialized RTF matches
                    // it, so no write is needed.
                    if (_originalText == result)
                    {
                        return true;
                    }

                    _originalText = _noteRec.RTFText = result;
                }
                // The database call's result becomes the method's result.
                ret = _noteRec.ApplyToDatabase();
            }

            return ret; ;
        }

        private void clearNoteButton_Click(object sender, EventArgs e)
        {
            // Only the editor is emptied here; the record changes on the next Save, for example on
            // Validating or Clear.
            if (MessageBox.Show("Are you sure you want to clear the text", "Clear Note Text", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                textBox2.Text = String.Empty;
            }
        }

        private void InsertDateButton_Click(object sender, EventArgs e)
        {
            // The date is formatted with the current culture's long date pattern and inserted as
            // plain text at the caret.
            InsertText(DateTime.Today.ToLongDateString(), StringStreamType.PlainText);
            textBox2.Focus();
        }

        private void InsertText(string insertMe, StringStreamType type)
        {
            // Loads the string into the current selection in the given format, so plain text and
            // RTF templates share one path.
            textBox2.Selection.Load(insertMe, type);
            textBox2.Focus();
        }

        private void insertNTButton_Click(object sender, EventArgs e)
        {
            // A blank result from the template picker inserts nothing.
            string insertThis = SelectCustomNoteTemplateForm.Launch();
            if (!String.IsNullOrWhiteSpace(insertThis))
            {
                InsertText(insertThis, StringStreamType.RichTextFormat);
                textBox2.Focus();
            }
        }

        /// <summary>
        /// The id is narrowed to int for the record. Passing populate = false lets the caller load
        /// the editor later with PopulateUI.
        /// </summary>
        public void SetSource(ENoteSource eSource, long entityId, bool populate = true)
        {
            _noteRec = new AdditionalNoteRecord(eSource, (int)entityId);
            if (populate)
            {
                PopulateUI();
            }

        }

        /// <summary>
        /// Must update the editor on its UI thread. A NoteId of 0 means no note is stored yet, so
        /// the editor and the baseline both start empty. Setting Enabled re-enables the control
        /// after Clear.
        /// </summary>
        public void PopulateUI()
        {
            if (IsDisposed)
            {
                return;
            }
            if (textBox2.InvokeRequired)
            {
                // Invoke blocks until the UI-thread call finishes; the return keeps the body from
                // running a second time on this thread.
                Invoke(new MethodInvoker(delegate { PopulateUI(); }));
                return;
            }
            if (_noteRec == null)
                return;
            if (_noteRec.NoteId != 0)
            {
                textBox2.Load(_noteRec.RTFText, StringStreamType.RichTextFormat);
                _originalText = _noteRec.RTFText;
            }
            else
            {
                textBox2.Text = _originalText = string.Empty;
            }

            Enabled = true;

        }

        /// <summary>
        /// Saving before detaching sends pending edits to the current record. Without this they
        /// would be lost when _noteRec is nulled.
        /// </summary>
        public void Clear()
        {
            Save();
            _noteRec = null;
            _originalText = string.Empty;
            Enabled = false;
        }

        /// <summary>
        /// Saves each time the editor is validated. e.Cancel is never set, so the focus change
        /// always goes ahead even when the save fails.
        /// </summary>
        private void textBox2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Save();
        }
        
      

    }
}
