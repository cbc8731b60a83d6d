/*
 * A dialog for creating or editing a quick label: the user names it, composes formatted RTF text
 * in LabelTextRichTextBox, inserts merge fields from the tree, and sees a parsed preview in
 * richTextBox2 sized from the height and width spinners. Load passes Patient, QuickLabelRecord and
 * AppointmentId to the TokenParser, fills the combos and tree, and loads an existing record in
 * Edit mode. Each text change goes through UpdatePreview. Each selection change goes through
 * UpdateToolbar, which clears _doVisualEvents so the font controls can be set without restyling
 * the text. OK validates, then inserts or updates the record and adds its key to the SortOrder app
 * setting.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.PORep.QuickLabel;


namespace QuickLabelsDll
{
    public partial class NewEditQuickLabelForm : Form
    {
        /// <summary>
        /// Given to the parser on Load, so it must be set before the form is shown.
        /// </summary>
        public Patient Patient { get; set; } = new Patient();

        /// <summary>
        /// Chooses between the insert and update branches in OKButton_Click, and whether Load
        /// copies QuickLabelRecord into the controls.
        /// </summary>
        public NewEditQuickLabelForm.ENewEditMode NewEditMode { get; set; }

        /// <summary>
        /// Set only after a successful OK, as the display name built by GetLabelName.
        /// </summary>
        public string LabelName { get; set; } = String.Empty;

        public int AppointmentId { get; set; }

        /// <summary>
        /// In Edit mode this is the record that is changed in place and updated. UniqueLabelName
        /// also uses its Key to skip the label's own name. Cancel sets it to null.
        /// </summary>
        public QuickLabelRecord QuickLabelRecord { get; set; } 

        private string GetLabelName(QuickLabelRecord qlRec)
        {
            string retVal;

            // Default labels get a "* " prefix and others two spaces, so both kinds of name start
            // in the same column.
            if (qlRec.IsDefault)
                retVal = "* " + qlRec.LabelName;
            else
                retVal = "  " + qlRec.LabelName;

            return retVal;
        }

        /// <summary>
        /// Cleared by UpdateToolbar while it sets the style buttons and combos to match the
        /// selection, so their change handlers do not write those values back onto the text.
        /// </summary>
        private bool _doVisualEvents = true;

        public enum ENewEditMode : short
        {
            New,
            Edit
        }

        private TokenParser parser = new TokenParser();

        public NewEditQuickLabelForm()
        {
            InitializeComponent();

            // Starts with a blank record, so QuickLabelRecord is not null in New mode unless
            // Cancel clears it.
            QuickLabelRecord = new QuickLabelRecord();
        }

        public void EditQuickLabel(QuickLabelRecord qlRecord)
        {
            QuickLabelRecord = qlRecord;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            QuickLabelRecord = null;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
        
        private void OKButton_Click(object sender, EventArgs e)
        {
            // The trimmed name is written back so the checks and the saved record all use it. A
            // name of only spaces becomes empty and is rejected.
            string labelName = LabelNameTextBox.Text.Trim();
            LabelNameTextBox.Text = labelName;
            if (LabelNameTextBox.Text.Length == 0)
            {
                MessageBox.Show("Invalid Label Name", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
                LabelNameTextBox.Focus();
                return;
            }

            // Checks run in order: empty name, duplicate name, empty label text. Each failure
            // focuses the bad field and keeps the dialog open.
            if (!this.UniqueLabelName(LabelNameTextBox.Text))
            {
                MessageBox.Show("A Quick Label with the same label name already exists. Please enter a unique Label Name.", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                LabelNameTextBox.SelectAll();
                LabelNameTextBox.Focus();
                return;
            }

            if (LabelTextRichTextBox.Text.Length == 0)
            {
                MessageBox.Show("Label Text must be entered","Quick Labels",MessageBoxButtons.OK,MessageBoxIcon.Exclamation); 
                LabelTextRichTextBox.Focus();
                return;
            }

            if (NewEditMode == NewEditQuickLabelForm.ENewEditMode.New)
            {
                QuickLabelRecord newQuickLabelRecord = new QuickLabelRecord();
                newQuickLabelRecord.LabelName = LabelNameTextBox.Text;
                newQuickLabelRecord.IsDefault = false;
                newQuickLabelRecord.ShowInList = true;
                // The spinners hold decimals with two places and are stored as hundredths, so a
                // height of 1.13 is saved as 113. Load divides by 100 to reverse this.
                newQuickLabelRecord.PreviewHeight = (short)( this.LabelHeight.Value * 100);
                newQuickLabelRecord.PreviewWidth = (short)(this.LabelWidth.Value * 100);
                newQuickLabelRecord.NumberCopies = (short)1;
                newQuickLabelRecord.LabelText = LabelTextRichTextBox.Rtf;
                newQuickLabelRecord.Insert();
                LabelName = GetLabelName(newQuickLabelRecord);
                // The new key is appended with a trailing comma to the comma-separated SortOrder
                // list, so the new label takes a place in that order.
                string presets = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Report", "SortOrder", "");
                presets = presets + newQuickLabelRecord.Key + ",";
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("Report", "SortOrder", presets);
            }
            else
            {
                QuickLabelRecord updtQuickLabelRecord = QuickLabelRecord;
                updtQuickLabelRecord.LabelName = LabelNameTextBox.Text;
                updtQuickLabelRecord.PreviewHeight = (short)(this.LabelHeight.Value * 100);
                updtQuickLabelRecord.PreviewWidth = (short)(this.LabelWidth.Value * 100);
                updtQuickLabelRecord.LabelText = LabelTextRichTextBox.Rtf;
                updtQuickLabelRecord.Update();
                LabelName = GetLabelName(updtQuickLabelRecord);
                string presets = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("Report", "SortOrder", "");

                // When editing, the key is added only if a SortOrder list already exists and its
                // text does not already contain the key.
                if (presets.Length > 0)
                {
                    if (!presets.Contains(updtQuickLabelRecord.Key.ToString()))
                    {
                        presets = presets + updtQuickLabelRecord.Key.ToString() + ",";
                        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("Report", "SortOrder", presets);
                    }
                }
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        public bool UniqueLabelName(string newLabelName)
        {
            bool retVal = true;
            // Compares against every stored record, using an ordinal case-insensitive match, so
            // "Recall" and "RECALL" clash.
            EntityCollection<QuickLabelRecord> qlRecords = EntityCollection<QuickLabelRecord>.LoadAll();
            foreach (QuickLabelRecord qlr in qlRecords)
            {
                if (String.Compare(newLabelName, qlr.LabelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // With no current record, any match is a duplicate. Otherwise a match counts
                    // only if it is a different record, so keeping an edited label's own name is
                    // allowed.
                    if (QuickLabelRecord == null)
                    {
                        retVal = false;
                        break;
                    }
                    else if (qlr.Key != QuickLabelRecord.Key)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The returned font starts Regular. The checked style buttons are applied to the
        /// returned font.
        /// </summary>
        public Font GetFontFromSettings()
        {
            // Builds the font from the combo text, so the size item's ToString text must parse as
            // an integer. Each checked button then adds one style on top of Regular.
            Font f = new Font(FontStyleComboBox.SelectedItem.ToString(), (float)Convert.ToInt32(FontSizeComboBox.SelectedItem.ToString()), FontStyle.Regular);
            
            if (BoldCheckButton.Checked)
            {
                f = new Font(f, f.Style | FontStyle.Bold);
            } 
            if (ItalicsCheckButton.Checked)
            {
                f = new Font(f, f.Style | FontStyle.Italic);
            } 
            if (UnderlineCheckButton.Checked)
            {
                f = new Font(f, f.Style | FontStyle.Underline);
            } 
            return f;
        }

        public void ChangeFont(string fontFamily)
        {
            // SelectionFont is null when the selection mixes fonts. In that case the whole
            // selection gets the font built from the toolbar settings instead of just a new
            // family.
            if (LabelTextRichTextBox.SelectionFont != null)
            {
                LabelTextRichTextBox.SelectionFont = new Font(fontFamily, LabelTextRichTextBox.SelectionFont.Size, LabelTextRichTextBox.SelectionFont.Style);
            }
            else
            {
                LabelTextRichTextBox.SelectionFont = GetFontFromSettings();
            }
        }

        public void ChangeFontStyle(FontStyle style, bool add)
        {
            // Only a single style flag is accepted. A combined value such as Bold|Italic throws.
            if (style != FontStyle.Bold 
                && style != FontStyle.Italic 
                && style != FontStyle.Strikeout 
                && style != FontStyle.Underline)
            {
                throw new System.InvalidProgramException("Invalid style parameter to ChangeFontStyle"); 
            }

            // For a mixed-font selection, a Regular font from the combos is used as the base
            // before the flag is added or removed.
            if (LabelTextRichTextBox.SelectionFont == null)
            {
                LabelTextRichTextBox.SelectionFont = new Font(FontStyleComboBox.SelectedItem.ToString(), (float)Convert.ToInt32(FontSizeComboBox.SelectedItem.ToString()), FontStyle.Regular);
            }

            // Adds the flag with OR or removes it with AND-NOT, keeping the other style flags.
            if (add)
            {
                LabelTextRichTextBox.SelectionFont = new Font(LabelTextRichTextBox.SelectionFont,
                                                                LabelTextRichTextBox.SelectionFont.Style | style);
            }
            else
            {
                LabelTextRichTextBox.SelectionFont = new Font(LabelTextRichTextBox.SelectionFont,
                                                                LabelTextRichTextBox.SelectionFont.Style & ~style);
            }
        }

        public void ChangeFontSize(float fontSize)
        {
            // Zero or negative sizes throw, since a Font cannot be built with them.
            if (fontSize <= 0)
            {
                throw new System.InvalidProgramException("Invalid font size parameter to ChangeFontSize");
            }
            if (LabelTextRichTextBox.SelectionFont != null)
            {
                LabelTextRichTextBox.SelectionFont = new Font(LabelTextRichTextBox.SelectionFont.FontFamily,
                                                                fontSize,
                                                                LabelTextRichTextBox.SelectionFont.Style);
            }
            else
            {
                LabelTextRichTextBox.SelectionFont = GetFontFromSettings();
            }
        }

        private void BoldCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            if(_doVisualEvents == true)
                this.ChangeFontStyle(FontStyle.Bold, BoldCheckButton.Checked);
        }

        private void ItalicsCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_doVisualEvents == true)
                this.ChangeFontStyle(FontStyle.Italic, ItalicsCheckButton.Checked);
        }

        private void UnderlineCheckButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_doVisualEvents == true)
                this.ChangeFontStyle(FontStyle.Underline, UnderlineCheckButton.Checked);
        }

        private void NewEditQuickLabelForm_Load(object sender, EventArgs e)
        {
            // The parser needs the patient, record and appointment before UpdatePreview runs at
            // the end of Load.
            this.parser.Patient = this.Patient;
            this.parser.QlRecord = this.QuickLabelRecord;
            this.parser.ApptId = this.AppointmentId;

            // These replace the designer's combo items. The size combo now holds ComboItem
            // objects, which FontSizeComboBox_SelectedIndexChanged casts to.
            LoadFontStyleComboBox();
            LoadFontSizeCombobox();

            MergeFieldTree.PopulateTreeView(this.treeView1);


            if (NewEditMode == NewEditQuickLabelForm.ENewEditMode.Edit)
            {
                LabelNameTextBox.Text = QuickLabelRecord.LabelName;
                LabelHeight.Value = ((decimal)(QuickLabelRecord.PreviewHeight)) / 100;
                LabelWidth.Value = ((decimal)(QuickLabelRecord.PreviewWidth)) / 100;


                // The handler is detached while the stored RTF is loaded, so the preview is not
                // rebuilt halfway through Load. UpdatePreview runs once at the end instead.
                LabelTextRichTextBox.TextChanged -= LabelTextRichTextBox_TextChanged;

                LabelTextRichTextBox.Rtf = QuickLabelRecord.LabelText;

                LabelTextRichTextBox.TextChanged += LabelTextRichTextBox_TextChanged;

            }

            

            // Index 0 is Arial and index 1 is "9". Setting the index already raises the change
            // handler. The explicit calls then apply the defaults to the current selection.
            FontStyleComboBox.SelectedIndex = 0;
            ChangeFont(FontStyleComboBox.SelectedItem.ToString());
            FontSizeComboBox.SelectedIndex = 1;
            this.ChangeFontSize(9);
            this.ResizePreviewLabel();
            this.UpdatePreview();
        }

        private void LoadFontSizeCombobox()
        {
            FontSizeComboBox.Items.Clear();
            FontSizeComboBox.Items.Add(new ComboItem("8",8));
            FontSizeComboBox.Items.Add(new ComboItem("9",9));
            FontSizeComboBox.Items.Add(new ComboItem("10",10));
            FontSizeComboBox.Items.Add(new ComboItem("11",11));
            FontSizeComboBox.Items.Add(new ComboItem("12",12));
            FontSizeComboBox.Items.Add(new ComboItem("14",14));
            FontSizeComboBox.Items.Add(new ComboItem("16",16));
            FontSizeComboBox.Items.Add(new ComboItem("18",18));
            FontSizeComboBox.Items.Add(new ComboItem("20",20));
            FontSizeComboBox.Items.Add(new ComboItem("22",22));
            FontSizeComboBox.Items.Add(new ComboItem("24",24));
            FontSizeComboBox.Items.Add(new ComboItem("26",26));
            FontSizeComboBox.Items.Add(new ComboItem("28",28));
            FontSizeComboBox.Items.Add(new ComboItem("36",36));
            FontSizeComboBox.Items.Add(new ComboItem("48",48));
            FontSizeComboBox.Items.Add(new ComboItem("72",72));
        }

        private void LoadFontStyleComboBox()
        {
            FontStyleComboBox.Items.Clear();
            FontStyleComboBox.Items.Add("Arial");
            FontStyleComboBox.Items.Add("Courier New");
            FontStyleComboBox.Items.Add("Tahoma");
            FontStyleComboBox.Items.Add("Times New Roman");
            FontStyleComboBox.Items.Add("Verdana");
        }

        /// <summary>
        /// Its ToString returns the text, which the combo displays and UpdateToolbar matches with
        /// FindStringExact. FontSizeFloat is the value applied to the text.
        /// </summary>
        public class ComboItem
        {
            public ComboItem(string name, float inValue)
            {
                this.FontSizeText = name;
                this.FontSizeFloat = inValue;
            }

            public float FontSizeFloat { get; set; }

            public string FontSizeText { get; set; }

            public override string ToString()
            {
                return this.FontSizeText;
            }
        }

        private void FontSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_doVisualEvents == true)
                this.ChangeFontSize(((ComboItem)FontSizeComboBox.SelectedItem).FontSizeFloat);
        }

        private void FontStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_doVisualEvents == true)
                this.ChangeFont(FontStyleComboBox.SelectedItem.ToString());
        }

        private void IncludeButton_Click(object sender, EventArgs e)
        {
            this.IncludeMeregField();
        }

        private void IncludeMeregField()
        {
            TreeNode node = treeView1.SelectedNode;
            // Only nodes with a Tag insert anything. Nodes without one do nothing, apart from
            // focus going back to the editor.
            if (node != null && node.Tag != null)
            {
                // The strict limit means that, with 990 characters, a 12-character field (1002) is
                // refused. The field is drawn in red, which the KeyPress handler uses to spot
                // merge fields.
                if (LabelTextRichTextBox.Text.Length + ((string)node.Tag).Length < MAX_CHAR)
                    LabelTextRichTextBox.InsertText((string)node.Tag, LabelTextRichTextBox.Font, Color.Red, LabelTextRichTextBox.BackColor);
            }
            LabelTextRichTextBox.Focus();
        }

        // Limit characters in RTB to MAX_CHAR
        public const int MAX_CHAR = 1000;

        /// <summary>
        /// Stops the user typing inside a red merge field. Typing is allowed at the end of the
        /// text, right after a "&gt;&gt;", or at the last red character before black text. Allowed
        /// keystrokes are forced to black.
        /// </summary>
        private void LabelTextRichTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            int cursorPos = LabelTextRichTextBox.SelectionStart;

            bool isEpiloguePos = false;

            if (cursorPos == LabelTextRichTextBox.Text.Length)
            {
                isEpiloguePos = true;
            }
            else if ((cursorPos - 2 > 0) 
                && (LabelTextRichTextBox.Text.Substring(cursorPos - 2, 2) == ">>"))
            {
                isEpiloguePos = true;
            }
            else if (LabelTextRichTextBox.SelectionColor == Color.Red)
            {
                // Steps the caret one character forward to read the next color, then moves it
                // back. A black character after it means the caret is at the field's end.
                LabelTextRichTextBox.SelectionStart++;
                if (LabelTextRichTextBox.SelectionColor == Color.Black)
                {
                    isEpiloguePos = true;
                }
                LabelTextRichTextBox.SelectionStart--;
            }

            // The key is swallowed only inside red text that is not at a field's end. Position 0
            // is never blocked.
            if (cursorPos > 0
                && LabelTextRichTextBox.SelectionColor == Color.Red
                && isEpiloguePos == false)
            {
                e.Handled = true;
            }
            else
            {
                LabelTextRichTextBox.SelectionColor = Color.Black;
            }
        }

        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            this.IncludeMeregField();
        }


        private void UpdatePreview()
        {
            try
            {
                // The record is cleared before parsing, so the preview is built from the editor
                // RTF and the parser's patient and appointment, not from the saved record.
                parser.QlRecord = null;
                parser.InputString = LabelTextRichTextBox.Rtf;
                // Parse errors are written to the console, and the preview keeps its previous
                // content.
                richTextBox2.Rtf = parser.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error in UpdatePreview : " + ex.Message);
            }
        }

        private void LabelTextRichTextBox_TextChanged(object sender, EventArgs e)
        {
            // Once the text reaches MAX_CHAR, the preview stops refreshing.
            if (LabelTextRichTextBox.Text.Length < MAX_CHAR)
            {
                this.UpdatePreview();
            }
        }

        private void LabelHeight_ValueChanged(object sender, EventArgs e)
        {
            this.ResizePreviewLabel();
        }

        private void LabelWidth_ValueChanged(object sender, EventArgs e)
        {
            this.ResizePreviewLabel();
        }

        private void ResizePreviewLabel()
        {
            // Each spinner unit is 128 pixels: the default 1.13 × 128 gives a height of 144, and
            // 3.4 × 128 gives a width of 435, with fractions cut off.
            decimal height = LabelHeight.Value * 12.8m * 10;
            decimal width = LabelWidth.Value * 12.8m * 10;
            richTextBox2.Size = new Size((int)width, (int)height); 
        }

        private void LabelTextRichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            // The toolbar is updated before subscribers to SelChanged are told, with the editor
            // control passed as the sender.
            UpdateToolbar();

            if (this.SelChanged != null)
                this.SelChanged(LabelTextRichTextBox, e);
        }

        /// <summary>
        /// Hidden scratch box: the selected RTF is copied here so each character can be examined
        /// without moving the editor's own selection.
        /// </summary>
        private RichTextBox _rtbTemp = new RichTextBox();

        public Font GetFontDetails()
        {
            int length = LabelTextRichTextBox.SelectionLength;
            int count = 0;
            // For zero or one selected character, the selection font is returned directly, or the
            // control font when the selection font is null.
            if (length <= 1)
                return LabelTextRichTextBox.SelectionFont != null ?
                    LabelTextRichTextBox.SelectionFont :
                    LabelTextRichTextBox.Font;
            _rtbTemp.Rtf = LabelTextRichTextBox.SelectedRtf;
            // Starts with all three flags and ANDs in each character's style, so a flag survives
            // only if every character has it. Strikeout is always dropped.
            FontStyle commonStyle = FontStyle.Bold
            | FontStyle.Italic
            | FontStyle.Underline;
            _rtbTemp.Select(count, 1);
            string commonFont = _rtbTemp.SelectionFont.Name;
            float commonSize = _rtbTemp.SelectionFont.Size;
            commonStyle &= _rtbTemp.SelectionFont.Style;
            for (int i = 1; i < length; ++i)
            {
                _rtbTemp.Select(count + i, 1);
                commonStyle &= _rtbTemp.SelectionFont.Style;
                // A differing family clears the common name, and a size more than 0.1pt off clears
                // the common size. Both then fall back to the scratch box's default font.
                if (commonFont != _rtbTemp.SelectionFont.FontFamily.Name)
                    commonFont = string.Empty;
                const double THRESHOLD = .1;
                if (Math.Abs(commonSize - _rtbTemp.SelectionFont.Size)
                    > THRESHOLD)
                    commonSize = 0;
            }
            if (commonFont == "")
                commonFont = _rtbTemp.Font.FontFamily.Name;
            if (commonSize == 0)
                commonSize = _rtbTemp.Font.Size;
            return new Font(commonFont, commonSize, commonStyle);
        }

        public void UpdateToolbar()
        {
            this._doVisualEvents = false;

            Font curFont = this.GetFontDetails();
            this.BoldCheckButton.Checked = curFont.Bold;
            this.ItalicsCheckButton.Checked = curFont.Italic;
            this.UnderlineCheckButton.Checked = curFont.Underline;

            // Font names not found in the combo leave the current selection unchanged.
            int fontNameIdx = this.FontStyleComboBox.Items.IndexOf(curFont.Name);
            if (fontNameIdx >= 0)
            {
                this.FontStyleComboBox.SelectedIndex = fontNameIdx;
            }

            // Sizes are cut to whole points, so 9.5 selects "9". A size of 8 or more that is not
            // listed gives -1, which clears the combo. Sizes below 8 leave it as it is.
            int fontSize = (int)(curFont.SizeInPoints);
            if (fontSize >= 8)
            {
                this.FontSizeComboBox.SelectedIndex = this.FontSizeComboBox.FindStringExact(fontSize.ToString());
            }
            this._doVisualEvents = true;
        }

        public event System.EventHandler SelChanged;

        private void ExpandCollapseButton_Click(object sender, EventArgs e)
        {
            // The button's own text is the toggle state, so changing the caption in the designer
            // would break the Expand/Collapse switch.
            if (this.ExpandCollapseButton.Text == "Expand &All")
            {
                this.treeView1.ExpandAll();
                this.ExpandCollapseButton.Text = "Collapse &All";
            }
            else
            {
                this.treeView1.CollapseAll();
                this.ExpandCollapseButton.Text = "Expand &All";
            }
        }
    }
}
