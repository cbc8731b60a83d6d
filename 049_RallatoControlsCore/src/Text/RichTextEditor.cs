/*
 * A user control that wraps a RichTextBox with a toolbar and context menu for clipboard actions,
 * date insertion, clearing, font size and spell checking. Most editing and spell-check actions are
 * gated by ReadOnly and SpellCheckingEnabled. Spell checking runs through SpellCheckerFuncs
 * against the inner box's handle on text change, focus entry, read-only change, Shift+right-click,
 * Alt+1 and the toolbar button. The font size is read from app settings on Load and written back
 * when the user picks a size. Resizes are debounced by a 500 ms timer, after which the font is
 * reset to the default when fewer than three lines fit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Rallato.Controls.Core.Properties;
using Rallato.Common;
using Rallato.Common.WinInvoke;
using Rallato.Shared.Nondb;
using System.ComponentModel;


namespace Rallato.Controls.Core.Text
{
    public partial class RichTextEditor : UserControl
    {
        /// <summary>
        /// Backing flags for the Show* properties; each setter also sets the matching button's
        /// Visible and re-runs the separator logic.
        /// </summary>
        private bool _showCutBtn = true;
        private bool _showCopyBtn = true;
        private bool _showPasteBtn = true;
        private bool _showSpellCheckButton = true;
        private bool _showInsertDateButton = true;

        /// <summary>
        /// Set through AllowTextOnly; when true, Ctrl+V first rewrites the clipboard to its plain
        /// string content in ProcessCmdKey.
        /// </summary>
        private bool _allowTextOnly;
        /// <summary>
        /// Defaults to false, matching the designer, which creates the erase button hidden and
        /// disabled.
        /// </summary>
        private bool _showClearButton;
        private bool _spellCheckingEnabled = true;

        /// <summary>
        /// Settings section and key passed to RegFuncs for the stored font size; DEFAULTFONTSIZE
        /// matches the designer's 10-point font and the Small menu entry.
        /// </summary>
        private const string GENERAL = "GENERAL";
        private const string FONTSIZE = "RichTextFontSize";
        private const int DEFAULTFONTSIZE = 10;
        /// <summary>
        /// Filled by GetLineSize; _linesPerPage decides in UpdateFontSize whether the font size
        /// dropdown stays enabled.
        /// </summary>
        private int _lineHeight;
        private double _linesPerPage;

        /// <summary>
        /// Raised only from RichTextBox_TextChanged, and only after a background spell check has
        /// run; the sender is a fresh Object, not this control.
        /// </summary>
        public event EventHandler NoteTextChanged;

        /// <summary>
        /// Both spelling events start with an empty delegate so they can be raised without a null
        /// check; they bracket the background check in RichTextBox_TextChanged.
        /// </summary>
        public event EventHandler BeforeSpellingCheck = delegate { };

        public event EventHandler AfterSpellingCheck = delegate { };

        /// <summary>
        /// Debounce timer: every Resize restarts it, so the Tick fires once, 500 ms after the last
        /// resize, and then disables itself.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _resizeTimer = new System.Windows.Threading.DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 500), IsEnabled = false };

        public RichTextEditor()
        {
            InitializeComponent();
            _richTextBox.ShortcutsEnabled = true; // enable ctrl + c, ctrl + v in context menu

            // Subscribed once here; Tick only runs after RichTextBox_Resize has started the timer.
            _resizeTimer.Tick += new EventHandler(ResizeTimerTick);
        }

        /// <summary>
        /// Protected accessors let derived controls reach the inner controls directly.
        /// </summary>
        protected RichTextBox MainRichTextBox
        {
            get { return _richTextBox; }
        }

        protected ToolStrip MainToolStrip
        {
            get { return _toolStrip; }
        }

        protected Label MainLabel
        {
            get { return _label; }
        }

        /// <summary>
        /// Intercepts keys before the inner box sees them, but only when the editor is editable and
        /// spell checking is on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!ReadOnly && SpellCheckingEnabled)
            {
                // Alt and the key code are tested separately, so Ctrl+Alt+1 also opens the
                // spelling dialog.
                if (((keyData & Keys.Alt) == Keys.Alt) && ((keyData & Keys.KeyCode) == Keys.D1))
                {
                    SpellCheckerBtn_Click(null, null);
                }

                // Exact equality means Ctrl+Shift+V does not match this branch.
                if (keyData == (Keys.V | Keys.Control) && _allowTextOnly)
                {
                    // Replaces the clipboard with only its string form, so the paste that follows
                    // inserts plain text; with no string data the clipboard is cleared and the
                    // paste inserts nothing.
                    object o = Clipboard.GetDataObject().GetData(typeof(string));
                    if (o != null)
                    {
                        Clipboard.SetDataObject(o);
                    }
                    else
                    {
                        Clipboard.Clear();
                    }
                }
            }

            // The base call always runs, so Ctrl+V still reaches the rich text box after the
            // clipboard rewrite above.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Event Handlers
        /// <summary>
        /// Runs at Load rather than in the constructor: registers drag-drop, copies this control's
        /// BackColor to the toolbar and applies the stored font size.
        /// </summary>
        void RichTextEditor_Load(object sender, EventArgs e)
        {
            RegisterForToolEvents();
            _toolStrip.BackColor = BackColor;
            InitFontSize();
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when called from another thread.
        /// </summary>
        private void RegisterForToolEvents()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                                          {
                                              RegisterForToolEvents();
                                          });
                return;
            }

            try
            {
                // AllowDrop is only turned on for an STA thread; any exception is written to the
                // console and the editor then works without dropping.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    _richTextBox.AllowDrop = true;
                    _richTextBox.DragDrop += new DragEventHandler(RichEditor_DragDrop);
                    _richTextBox.DragEnter += new DragEventHandler(RichEditor_DragEnter);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Rich text control allow drop registration failed : " + ex.Message);
            }
        }

        /// <summary>
        /// Dropped text goes through InsertString, so it replaces the selection and is silently
        /// discarded when it would exceed MaxLength.
        /// </summary>
        void RichEditor_DragDrop(object sender, DragEventArgs e)
        {
            InsertString(e.Data.GetData(DataFormats.Text).ToString());
        }

        /// <summary>
        /// Offers a Copy effect only for text data, only when editable, and only if no effect has
        /// been set yet.
        /// </summary>
        void RichEditor_DragEnter(object sender, DragEventArgs e)
        {
            if (!_richTextBox.ReadOnly)
            {
                if (e.Effect == DragDropEffects.None)
                {
                    if (e.Data.GetDataPresent(DataFormats.Text))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// Declares a new event that hides the inherited Control.TextChanged; it is raised for
        /// every inner text change with the inner box as sender, while code holding a base-class
        /// reference subscribes to the inherited event instead.
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// The spell check runs only when the box is editable, non-empty and spell checking is on;
        /// the scroll position is saved first and restored afterwards, while the relayed
        /// TextChanged event fires in every case.
        /// </summary>
        private void RichTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!ReadOnly && !String.IsNullOrEmpty(_richTextBox.Text) && SpellCheckingEnabled)
            {
                int iVertPos = Win32.GetScrollPos(_richTextBox.Handle, (int)ScrollBarComponents.SBVert);
                try
                {
                    BeforeSpellingCheck(this, EventArgs.Empty);
                    SpellCheckerFuncs.CheckCtrlBackgroundNotify(_richTextBox.Handle, SpellCheckerProtectorEnabled);
                }
                finally
                {
                    // Raised in finally, so AfterSpellingCheck fires even when the check throws.
                    AfterSpellingCheck(this, EventArgs.Empty);
                }
                // WM_VSCROLL packs the command in the low word and the position in the high word;
                // for example, position 12 gives SB_THUMBPOSITION + (12 << 16).
                Win32.SendMessage(_richTextBox.Handle, (uint) WindowMessages.WM_VSCROLL, (int) ScrollBarCommands.SB_THUMBPOSITION + (iVertPos << 16), 0);

                if (NoteTextChanged != null)
                {
                    NoteTextChanged(new Object(), new EventArgs());

                }
            }
            if (TextChanged != null)
                TextChanged(sender, e);
        }

        /// <summary>
        /// Opens the spelling dialog owned by this control, then rechecks the whole text;
        /// ProcessCmdKey calls it with null arguments for Alt+1.
        /// </summary>
        private void SpellCheckerBtn_Click(object sender, EventArgs e)
        {
            if (!ReadOnly && SpellCheckingEnabled)
            {
                SpellCheckerFuncs.CheckTextWithDlg(Handle, _richTextBox.Handle, SpellCheckerProtectorEnabled);
                RefreshRichTextBox();
            }
        }

        private void InsertDateButton_Click(object sender, EventArgs e)
        {
            if (!ReadOnly)
            {
                DateTime dt = DateTime.Now;
                // Formats the current date with RegionSpecificStringGetter's short date format and
                // inserts it at the selection, subject to the MaxLength check.
                string d = dt.ToString(RegionSpecificStringGetter.GetSmallDateFormat());
                InsertString(d);
            }
        }

        private void PasteButton_Click(object sender, EventArgs e)
        {
            if (!ReadOnly)
            {
                _richTextBox.Paste();
            }
        }

        /// <summary>
        /// Copy is allowed even when read-only; paste and cut are not.
        /// </summary>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            _richTextBox.Copy();
        }

        private void CutButton_Click(object sender, EventArgs e)
        {
            if (!ReadOnly)
            {
                _richTextBox.Cut();
            }
        }

        /// <summary>
        /// Cut and copy buttons track whether any text is selected; the context menu copies their
        /// Enabled state when it opens.
        /// </summary>
        private void RichTextBox_SelectionChanged(object sender, EventArgs e)
        {
            bool isSelected = _richTextBox.SelectionLength > 0;
            _cutButton.Enabled = isSelected;
            _copyButton.Enabled = isSelected;
        }

        /// <summary>
        /// Shift+right-click on an editable box with spell checking on shows the spell checker's
        /// background menu at the click point.
        /// </summary>
        private void RichTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (!ReadOnly && (e.Button == MouseButtons.Right) && (Control.ModifierKeys == Keys.Shift) && SpellCheckingEnabled)
            {
                SpellCheckerFuncs.CheckCtrlBackgroundMenu(_richTextBox.Handle, e.X, e.Y, SpellCheckerProtectorEnabled);
                SendKeys.Send("{ESC}"); // close the native background context menu for spell checker utility
            }
        }

        private void RichTextBox_Enter(object sender, EventArgs e)
        {
            if (!ReadOnly && SpellCheckingEnabled)
            {
                SpellCheckerFuncs.CheckCtrlBackgroundNotify(_richTextBox.Handle, SpellCheckerProtectorEnabled);
            }
        }

        /// <summary>
        /// This recheck runs on the change to read-only, not on the change back to editable.
        /// </summary>
        private void RichTextBox_ReadOnlyChanged(object sender, EventArgs e)
        {
            if (ReadOnly && SpellCheckingEnabled)
            {
                SpellCheckerFuncs.CheckCtrlBackgroundNotify(_richTextBox.Handle, SpellCheckerProtectorEnabled);
            }
        }

        /// <summary>
        /// Clearing sets Text to empty, which raises TextChanged; that handler skips the spell
        /// check because the text is empty.
        /// </summary>
        private void EraseButton_Click(object sender, EventArgs e)
        {
            if (!ReadOnly && SpellCheckingEnabled)
            {
                _richTextBox.Text = "";
            }
        }
        #endregion

        #region Public Properties / Methods
        [Category("Appearance")]
        [DefaultValue("&Note : ")]
        public virtual String LabelText
        {
            get
            {
                return _label.Text;
            }
            set
            {
                if (value != _label.Text)
                {
                    _label.Text = value;
                }
            }
        }

        /// <summary>
        /// Hides the inherited Text property, so only references typed as RichTextEditor reach this
        /// accessor.
        /// </summary>
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public String Text
        {
            get
            {
                return _richTextBox.Text;
            }
            set
            {
                // Clear the Rtf before setting Text because if Rtf isn't compatible will throw exception
                // (Clear rather than Rtf = null, which Mono's RichTextBox refuses)
                _richTextBox.Clear();
                // Because the box was just cleared, this test only skips the assignment when value
                // is empty; setting the same non-empty text twice clears and reassigns it each
                // time.
                if (_richTextBox.Text != value)
                {
                    _richTextBox.Text = value;
                    // The full recheck runs only when editable.
                    if (!ReadOnly)
                    {
                        RefreshRichTextBox();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the TextChanged handler so any change raised during the full recheck is not
        /// handled as an edit, and hides the box while the recheck runs; it does nothing when spell
        /// checking is off.
        /// </summary>
        protected void RefreshRichTextBox()
        {
            if (SpellCheckingEnabled)
            {
                _richTextBox.TextChanged -= RichTextBox_TextChanged;
                _richTextBox.Visible = false;
                SpellCheckerFuncs.CheckCtrlBackgroundRecheckAll(_richTextBox.Handle, SpellCheckerProtectorEnabled);
                _richTextBox.Visible = true;
                _richTextBox.TextChanged += RichTextBox_TextChanged;
            }
        }

        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Rtf
        {
            get
            {
                return _richTextBox.Rtf;
            }
            // Tries the value as RTF; if parsing throws, the raw string is put in as plain text
            // instead.
            set
            {
                try
                {
                    _richTextBox.Rtf = value;
                }
                catch(Exception ex)
                {
                    System.Console.WriteLine("Unable to apply RTF format trying Text. " + ex.Message);
                    _richTextBox.Text = value;
                }
                // Unlike the Text setter, this recheck also runs when the box is read-only.
                if (SpellCheckingEnabled)
                {
                    SpellCheckerFuncs.CheckCtrlBackgroundRecheckAll(_richTextBox.Handle, SpellCheckerProtectorEnabled);
                }
            }
        }

        /// <summary>
        /// marked with ~ text protection for spell checker
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Marked with ~ text protection for spell checker")]
        public bool SpellCheckerProtectorEnabled { get; set; }

        public void SelectAll()
        {
            _richTextBox.SelectAll();
        }

        public void ScrollToCaret()
        {
            _richTextBox.ScrollToCaret();
        }

        /// <summary>
        /// Callers changing the returned box directly bypass this control's ReadOnly styling and
        /// MaxLength check.
        /// </summary>
        public RichTextBox GetRtbControl()
        {
            return _richTextBox;
        }

        /// <summary>
        /// Only the Ctrl+V path in ProcessCmdKey reads this flag; the toolbar and menu Paste use
        /// the box's own Paste.
        /// </summary>
        public void AllowTextOnly(bool textOnly)
        {
            _allowTextOnly = textOnly;
        }

        public String[] Lines
        {
            get
            {
                return _richTextBox.Lines;
            }
        }

        public void Select(int position, int length)
        {
            _richTextBox.Select(position, length);
        }

        /// <summary>
        /// Colors and toolbar state change only when the value actually differs; the inner ReadOnly
        /// is assigned every time, and its change raises RichTextBox_ReadOnlyChanged.
        /// </summary>
        [Category("Behavior")]
        [Description("Read Only")]
        [DefaultValue(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ReadOnly
        {
            get
            {
                return _richTextBox.ReadOnly;
            }
            set
            {
                if (value != _richTextBox.ReadOnly)
                {
                    if (value)
                    {
                        // Read-only disables the whole toolbar, which greys out copy and font size
                        // as well.
                        _richTextBox.BackColor = SystemColors.ControlLight;
                        _toolStrip.Enabled = false;
                        _spellCheckButton.Enabled = false;
                    }
                    else
                    {
                        _richTextBox.BackColor = SystemColors.ControlLightLight;
                        _toolStrip.Enabled = true;
                        _spellCheckButton.Enabled = true;
                    }
                }
                _richTextBox.ReadOnly = value;
            }
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Selection Start")]
        public int SelectionStart
        {
            get
            {
                return _richTextBox.SelectionStart;
            }
            
            set
            {
                _richTextBox.SelectionStart = value;
            }
        }
        
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("Selection Length")]
        public int SelectionLength
        {
            get
            {
                return _richTextBox.SelectionLength;
            }
            
            set
            {
                _richTextBox.SelectionLength = value;
            }
        }        

        /// <summary>
        /// Defaults to 4000 from the designer; InsertString checks against this value as well.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(4000)]
        public int MaxLength
        {
            get
            {
                return _richTextBox.MaxLength;
            }
            set
            {
                _richTextBox.MaxLength = value;
            }
        }

        /// <summary>
        /// Turning spell checking off also hides the spell button, which in turn clears
        /// SpellCheckerProtectorEnabled; turning it back on does not show the button again.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Disable/Enable SpellCheck functionality")]
        public bool SpellCheckingEnabled
        {
            get 
            { 
                return _spellCheckingEnabled; 
            }
            set
            {
                if (value != _spellCheckingEnabled)
                {
                    _spellCheckingEnabled = value;
                    if (!_spellCheckingEnabled)
                    {
                        ShowSpellCheckButton = false;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current selection, but the length check counts the whole text plus the new
        /// string without subtracting the selection; with 3990 chars and MaxLength 4000, a 10-char
        /// string fits and an 11-char one is dropped. Null is ignored.
        /// </summary>
        public void InsertString(String insertMe)
        {
            // Insert only if there is enough space
            if (insertMe != null && _richTextBox.Text.Length +
                insertMe.Length <= MaxLength)
            {
                _richTextBox.SelectedText = insertMe;
            }
        }
     
        /// <summary>
        /// Appends directly to the box, with no length check here.
        /// </summary>
        public void AppendText(String appendMe)
        {
            _richTextBox.AppendText(appendMe);
        }
        #endregion

        /// <summary>
        /// Builds a string such as "-{long date} at {long time}-" from the current time and inserts
        /// it through InsertString.
        /// </summary>
        public void InsertTimeStamp()
        {
            DateTime dt = DateTime.Now;
            string ts = String.Format("-{0} at {1}-", dt.ToLongDateString(), dt.ToLongTimeString());
            InsertString(ts);
        }

        /// <summary>
        /// Each Show* setter updates visibility immediately, then recomputes which separators to
        /// show.
        /// </summary>
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowCutBtn
        {
            get
            {
                return _showCutBtn;
            }
            set
            {
                _showCutBtn = value;
                _cutButton.Visible = _showCutBtn;
                HandleHideAndShowingOfSeperators();
            }
        }

        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowCopyBtn
        {
            get
            {
                return _showCopyBtn;
            }
            set
            {
                _showCopyBtn = value;
                _copyButton.Visible = _showCopyBtn;
                HandleHideAndShowingOfSeperators();
            }
        }

        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowPasteBtn
        {
            get
            {
                return _showPasteBtn;
            }
            set
            {
                _showPasteBtn = value;
                _pasteButton.Visible = _showPasteBtn;
                HandleHideAndShowingOfSeperators();
            }
        }

        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowDateTimeButton
        {
            get
            {
                return _showInsertDateButton;
            }
            set
            {
                _showInsertDateButton = value;
                _insertDateButton.Visible = _showInsertDateButton;
                HandleHideAndShowingOfSeperators();
            }
        }

        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowSpellCheckButton
        {
            get
            {
                return _showSpellCheckButton;
            }
            set
            {
                // Acts only on a real change; hiding the button also turns the protector off.
                if (_showSpellCheckButton != value)
                {
                    _showSpellCheckButton = value;
                    _spellCheckButton.Visible = value;
                    HandleHideAndShowingOfSeperators();
                    if (!_showSpellCheckButton)
                    {
                        SpellCheckerProtectorEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Enables and shows the erase button together, since the designer creates it both hidden
        /// and disabled.
        /// </summary>
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Tool Buttons")]
        public bool ShowClearButton
        {
            get
            {
                return _showClearButton;
            }
            set
            {
                if (_showClearButton != value)
                {
                    _showClearButton = value;
                    _eraseButton.Enabled = value;
                    _eraseButton.Visible = value;
                    HandleHideAndShowingOfSeperators();
                }
            }
        }

        /// <summary>
        /// Walks the toolbar items in their list order: a separator is shown only if some visible
        /// non-separator item came after the previous separator or the start. In the order font
        /// size, spell, separator, date, separator, paste and so on, hiding the date button hides
        /// the second separator.
        /// </summary>
        private void HandleHideAndShowingOfSeperators()
        {
            bool showSeparator = false;
            foreach (ToolStripItem  tsi in _toolStrip.Items)
            {
                if (tsi is ToolStripSeparator)
                {
                    tsi.Visible = showSeparator;
                    showSeparator = false;
                }
                else
                {
                    if (tsi.Visible)
                    {
                        showSeparator = true;
                    }
                }
            }
        }


        #region Context Menu
        private void UndoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _richTextBox.Undo();
        }

        private void RedoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _richTextBox.Redo();
        }

        /// <summary>
        /// Inserting an empty string replaces the selection, which deletes the selected text.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertString("");
        }

        private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _richTextBox.Select(0, _richTextBox.Rtf.Length);
        }

        /// <summary>
        /// Cancels the menu when read-only; otherwise the items mirror the toolbar buttons' Enabled
        /// state, while Delete needs a selection.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool isTextSelected = (_richTextBox.SelectionLength > 0);
            if (ReadOnly)
            {
                e.Cancel = true;
            }
            undoToolStripMenuItem.Enabled = _richTextBox.CanUndo;
            redoToolStripMenuItem.Enabled = _richTextBox.CanRedo;
            cutToolStripMenuItem.Enabled = _cutButton.Enabled;
            copyToolStripMenuItem.Enabled = _copyButton.Enabled;
            pasteToolStripMenuItem.Enabled = _pasteButton.Enabled;
            insertDateToolStripMenuItem.Enabled = _insertDateButton.Enabled;
            deleteToolStripMenuItem.Enabled = isTextSelected;
        }
        #endregion Context Menu

        #region Font Size
        /// <summary>
        /// The four menu entries map to 22, 16, 13 and the default 10 points.
        /// </summary>
        private void xLargeFontSize_Click(object sender, EventArgs e)
        {
            SetAndSaveFontSize(22);
        }

        private void largeFontSize_Click(object sender, EventArgs e)
        {
            SetAndSaveFontSize(16);
        }

        private void mediumFontSize_Click(object sender, EventArgs e)
        {
            SetAndSaveFontSize(13);
        }

        private void smallFontSize_Click(object sender, EventArgs e)
        {
            SetAndSaveFontSize(RichTextEditor.DEFAULTFONTSIZE);
        }


        /// <summary>
        /// Applies the stored size to the existing text through a select-all SelectionFont and to
        /// Font for new text, then recomputes line metrics; nothing is saved here.
        /// </summary>
        private void InitFontSize()
        {
            uint richTextFontSize = GetRichTextFontSize();
            _richTextBox.SelectAll();
            _richTextBox.SelectionFont = new Font(_richTextBox.Font.Name, richTextFontSize, _richTextBox.Font.Style, _richTextBox.Font.Unit);
            _richTextBox.Font = new Font(_richTextBox.Font.Name, richTextFontSize, _richTextBox.Font.Style, _richTextBox.Font.Unit);
            _richTextBox.DeselectAll();
            GetLineSize();
        }

        /// <summary>
        /// Measures one line as the height of "X" in the current font; for example, a client height
        /// of 50 with a line height of 20 gives 2.5 lines per page.
        /// </summary>
        private void GetLineSize()
        {
            // from http://stackoverflow.com/questions/728594/fast-way-to-calculate-line-size-of-a-text-for-rendering/730185#730185
            _lineHeight = TextRenderer.MeasureText("X", _richTextBox.Font).Height;
            _linesPerPage = (1.0 * (_richTextBox.ClientSize.Height) / _lineHeight);
        }

        /// <summary>
        /// Same font change as InitFontSize, but it also stores the size and rechecks spelling,
        /// because the text formatting was replaced.
        /// </summary>
        private void SetAndSaveFontSize(int fontSize)
        {
            _richTextBox.SelectAll();
            _richTextBox.SelectionFont = new Font(_richTextBox.Font.Name, fontSize, _richTextBox.Font.Style, _richTextBox.Font.Unit);
            _richTextBox.Font = new Font(_richTextBox.Font.Name, fontSize, _richTextBox.Font.Style, _richTextBox.Font.Unit);
            _richTextBox.DeselectAll();
            SaveRichTextFontSize(fontSize);
            RefreshRichTextBox();
        }

        /// <summary>
        /// Returns the size stored under GENERAL/RichTextFontSize, or 10 when none is stored.
        /// </summary>
        private uint GetRichTextFontSize()
        {
            return RegFuncs.GetAppSettingsInt(GENERAL, FONTSIZE, RichTextEditor.DEFAULTFONTSIZE);
        }

        private void SaveRichTextFontSize(int fontSize)
        {
            RegFuncs.WriteAppSettings(GENERAL, FONTSIZE, fontSize);
        }

        /// <summary>
        /// Stop followed by Start restarts the 500 ms interval, so rapid resizes produce a single
        /// tick.
        /// </summary>
        private void RichTextBox_Resize(object sender, EventArgs e)
        {
            _resizeTimer.IsEnabled = true;
            _resizeTimer.Stop();
            _resizeTimer.Start();
        }

        /// <summary>
        /// When fewer than three lines fit, the size is reset to 10 and saved, overwriting the
        /// user's choice, and the dropdown is disabled until a later resize fits three or more
        /// lines.
        /// </summary>
        private void UpdateFontSize()
        {
            GetLineSize();

            if (_linesPerPage < 3)
            {
                SetAndSaveFontSize(RichTextEditor.DEFAULTFONTSIZE);
                _fontSizeDropDownButton.Enabled = false;
            }
            else
            {
                _fontSizeDropDownButton.Enabled = true;
            }
        }

        /// <summary>
        /// Disabling the timer makes each resize burst produce exactly one font size update.
        /// </summary>
        private void ResizeTimerTick(object sender, EventArgs e)
        {
            _resizeTimer.IsEnabled = false;
            UpdateFontSize();
        }
        #endregion
    }
}
