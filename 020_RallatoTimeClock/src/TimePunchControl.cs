/*
 * Draws one day's time-clock row (the date, an hours total, a note icon and up to sixteen punch
 * times in eight In/Out column pairs) and lets the user add, change or delete punches in place. A
 * TimeClockAttachmentRecord assigned to DataSource is read by Populate, which caches the date and
 * total strings and repaints. OnPaint then maps each punch index to a slot rectangle through
 * GetRectangleByIndex. Clicking a slot shows the single TimeEditControl over it, and its
 * Validating handler parses the text and routes to AddPunch, ModifyPunch or DeletePunch. When they
 * succeed, these update the record's note, re-sort the punches and call Populate. Edits need a
 * ParentHistoryControl with EditEnabled set, and that parent recalculates its total after each
 * edit made through the edit box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Rallato.PORep.TimeClock;

namespace Rallato.TimeClock
{
    public class TimePunchControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shared by every row. It is loaded from the options once, when the first data source is
        /// assigned while it still equals InvalidFormat.
        /// </summary>
        private static TcHelper.EDateStringFormat _useFormat = TcHelper.EDateStringFormat.InvalidFormat;
        /// <summary>
        /// The images, fonts and brushes are static, so every row shares one instance of each, and
        /// a row's Dispose does not release them.
        /// </summary>
        private static Image _UserModNote = global::Rallato.TimeClock.Properties.Resources.UserMod_Note_PNG;
        private static Image _UserNote = global::Rallato.TimeClock.Properties.Resources.G5_TimeClock_UserNote_12;
        private static Image _NoNote = global::Rallato.TimeClock.Properties.Resources.G5_TimeClock_NoNote_12;
        private static Font _DateFont = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private static Font _TimeFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        /// <summary>
        /// Punch time colours chosen by GetTimeBrush: blue for AutoPunch, red for ModifiedPunch and
        /// DeletedPunch, black for everything else.
        /// </summary>
        private static Brush _AUTOPUNCHBRUSH = new SolidBrush(Color.Blue);
        private static Brush _MANUALPUNCHBRUSH = new SolidBrush(Color.Black);
        private static Brush _MODIFIEDBRUSH = new SolidBrush(Color.Red);

        private TimeClockAttachmentRecord _dataSource;
        /// <summary>
        /// Slot index of the punch being edited in the edit box, or -1 before any edit; it may be
        /// at or past Punches.Count when a new punch is being added.
        /// </summary>
        private int _editingIndex = -1;
        /// <summary>
        /// Slot under the mouse when the context menu opened, or -1 when the mouse was over no
        /// slot; the Delete menu item consumes it.
        /// </summary>
        private int _contextMenuIndex = -1;

        /// <summary>
        /// Working copy of the punch being edited: a clone of the stored punch or a blank punch.
        /// The record itself is only changed when the edit is applied.
        /// </summary>
        private PunchTimeTypeTuple _editPunch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deletePunchToolStripMenuItem;
        private TimeEditControl timeEditBox1;
        private Label label1;

        public TimePunchControl()
        {
            InitializeComponent();

        if(this.DesignMode)
        {
            // Gives the designer a sample date to draw, because no DataSource is assigned at
            // design time.
            DateString = "12/12/2011";
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // The whole row is redrawn from scratch on every paint; DoubleBuffered is set in
        // InitializeComponent to avoid flicker.
        e.Graphics.Clear(this.BackColor);
  
        e.Graphics.DrawString(DateString,_DateFont,System.Drawing.SystemBrushes.WindowText,new RectangleF(10.0F,1.0F,86,18));

        // Eight columns, 100 pixels apart, each with a shaded 33x33 box that holds the "In:" label
        // (y=5) and the "Out:" label (y=17). These line up with the even and odd slot rectangles
        // from GetRectangleByIndex.
        for(int i = 0 ; i < 8; i++)
        {
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(this.BackColor.R - 8,this.BackColor.G - 5,this.BackColor.B - 3)) ,new Rectangle(89 + (i * 100),0,33,33));
            e.Graphics.DrawString("In:",SystemFonts.DefaultFont,System.Drawing.SystemBrushes.WindowText,new RectangleF(99 + (i * 100),5,19,13));
            e.Graphics.DrawString("Out:",SystemFonts.DefaultFont,System.Drawing.SystemBrushes.WindowText,new RectangleF(91 + (i * 100),17,27,13));
        }

        StringFormat rTextformat = new StringFormat();
        // Far alignment right-aligns each time inside its 55-pixel slot.
        rTextformat.Alignment = StringAlignment.Far;

        // Every punch in the list is drawn, including ones of type DeletedPunch, which show in
        // red. An index of 16 or more gets an empty rectangle from GetRectangleByIndex.
        for (int x = 0 ; x < _dataSource.Punches.Count ; x++)
        {
            PunchTimeTypeTuple tT = _dataSource.Punches[x];
            string sVal = TcHelper.TimeString(_useFormat,tT.PTime);
            e.Graphics.DrawString(sVal,_TimeFont,GetTimeBrush(tT.PType),GetRectangleByIndex(x),rTextformat);
        }

        e.Graphics.DrawString("Hours : " + TotalTimeString,SystemFonts.DefaultFont,System.Drawing.SystemBrushes.WindowText,new RectangleF(19,18,112,13));
    }

#region Props(4)

    public TimeClockAttachmentRecord DataSource
    {
        get
        {
            return _dataSource;
        }
        set
        {

            // Assigning the same reference again does nothing, so Populate and the repaint run
            // only when the record really changes.
            if(_dataSource != value)
            {
                if (_useFormat == TcHelper.EDateStringFormat.InvalidFormat)
                {
                    // The format is read once for the whole process. Later rows reuse it even if
                    // the option changes, because the field is no longer InvalidFormat.
                    _useFormat = (TcHelper.EDateStringFormat) Rallato.PORep.Misc.OptionsRecord.GetOptionsValue("TimeClock", "TimeFormat", 1);
                }

                _dataSource = value;
                Populate();
            }
        }
    }

    private string DateString { get; set; }

    private string TotalTimeString { get; set; }

#endregion


#region Methods (14)

// Private Methods (14) 

        private void Populate()
        {
            if(_dataSource != null)
            {
                // The "d" pattern gives the current culture's short date.
                DateString = _dataSource.PunchDate.ToString("d");
                SetNoteIcon();
                this.toolTip1.SetToolTip(this.pictureBox1, _dataSource.Note);

            }
            // The total is recomputed from the punch list on every Populate, so each add, modify
            // or delete that ends in Populate refreshes the "Hours :" text.
            TotalTimeString = TcHelper.TotalsTimeString(_useFormat, _dataSource.Punches.CalculatePunchedInTime());
            // Refresh repaints at once rather than waiting for the next paint message.
            Refresh();
        }

        public TimeSpan HoursTotal() {

            // Recomputed from the punches on every call, not taken from the cached
            // TotalTimeString.
            return _dataSource.Punches.CalculatePunchedInTime();
        }

        private void SetNoteIcon()
        {
            // Any exception while choosing the icon is written to the console and the previous
            // image stays.
            lock(this)
            {
                try
                {
                    // UserModified uses the "modified" icon; SystemAdded never shows
                    // a note icon. Any other type picks its icon by whether the note text is
                    // empty.
                    switch (_dataSource.NoteType)
                    {
                        case ETimeClockNoteType.UserModified:
                        {
                            pictureBox1.Image = _UserModNote;
                        } break;
                        case ETimeClockNoteType.UserAdded:
                        {
                            pictureBox1.Image = _UserNote;
                        } break;
                        case ETimeClockNoteType.SystemAdded:
                        {
                            pictureBox1.Image = _NoNote;
                        } break;
                        default:
                        {
                            if (string.IsNullOrEmpty(_dataSource.Note))
                            {
                                pictureBox1.Image = _NoNote;
                            }
                            else
                            {
                                pictureBox1.Image = _UserNote;
                            }
                        } break;
                    }
                }
                catch (Exception exe)
                {
                    Console.WriteLine("There was an error assigning the note icon : " + exe.Message);
                }
            }
        }

        private Brush GetTimeBrush(Rallato.Common.TimeClock.ETCPunchType eType)
        {
            switch (eType)
            {
                case Rallato.Common.TimeClock.ETCPunchType.AutoPunch:
                {
                    return _AUTOPUNCHBRUSH;
                }
                default:
                // The default label shares this block, so ManualPunch and any other type not
                // listed draw in black.
                case Rallato.Common.TimeClock.ETCPunchType.NotPunched:
                {
                    return _MANUALPUNCHBRUSH;
                }
                case Rallato.Common.TimeClock.ETCPunchType.ModifiedPunch:
                case Rallato.Common.TimeClock.ETCPunchType.DeletedPunch:
                {
                    return _MODIFIEDBRUSH;
                }
            }
        }

        private RectangleF GetRectangleByIndex(int index)
        {
            RectangleF tRect = new RectangleF();
            // Only slots 0 to 15 have a position; any other index gives an empty rectangle at the
            // origin, which GetIndexAtPoint never matches.
            if (index >= 0 && index < 16)
            {
                // Even indices go on the In row and odd on the Out row. Two consecutive indices
                // share a column: index 3 gives i=1, j=1 and the rectangle (222, 17, 55, 13), and
                // index 0 gives (122, 5, 55, 13).
                int i = index == 0 ? 0 : (index % 2);
                int j = index / 2;
                tRect = new RectangleF(122 + (j * 100), (i * 12) + 5 , 55, 13);
            }

            return tRect;
        }

        private int GetIndexAtMousePosition()
        {
            Point PPOINT = Control.MousePosition;
            // Control.MousePosition is in screen coordinates, so it is converted to this control's
            // client space before hit testing.
            PPOINT = PointToClient(PPOINT);
            return GetIndexAtPoint(PPOINT);
        }

        private int GetIndexAtPoint(Point p)
        {
            int found = -1;
            // Checks the sixteen slot rectangles in order and returns the first that contains the
            // point, or -1 when the point is between or outside slots.
            for (int i = 0; i < 16 ; i++)
            {
                if (GetRectangleByIndex(i).Contains(p))
                {
                    return i;
                }
            }

            return found;
        }

        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public TimeClockHistoryControl ParentHistoryControl { get; set; }

        private bool AllowEdits
        {
            get 
            {

                // A row with no parent never allows edits.
                if (ParentHistoryControl == null)
                    return false;
                return ParentHistoryControl.EditEnabled;
            }
        }

        private void HandleTimeEditRequest(RectangleF boundingRect, int punchIndex)
        {

            if(!AllowEdits)
            {
                // Without edit rights the click only closes the context menu and no editor
                // appears.
                contextMenuStrip1.Close();
                return;
            }

            if(_dataSource != null && punchIndex >= 0 && punchIndex <= 16)
            {
                if(timeEditBox1.Visible)
                {
                    // An edit still open in another slot is committed or reverted first, because
                    // the one edit box is about to move and _editingIndex will be overwritten.
                    timeEditBox1_Validating(this,new CancelEventArgs());
                }

                _editingIndex = punchIndex;

                // A slot past the last punch starts a new punch; an existing slot is cloned, so
                // typing never changes the stored punch until Validating applies it.
                if (_editingIndex >= _dataSource.Punches.Count)
                {
                    _editPunch = PunchTimeTypeTuple.CreateBlankPunch();
                }
                else
                {
                    _editPunch = _dataSource.Punches[_editingIndex].Clone();
                }

                // Slots on the In row (Y of 5) put the box at the top edge, at -1; Out-row slots
                // sit 3 pixels above their text, for example Y 17 becomes 14.
                if (boundingRect.Location.Y <= 5)
                {
                    timeEditBox1.Location = new Point((int)boundingRect.X,-1);
                }
                else
                {
                    timeEditBox1.Location = new Point((int)boundingRect.X,(int)boundingRect.Y - 3);
                }

                if (_editingIndex >= _dataSource.Punches.Count)
                {
                    timeEditBox1.Text = string.Empty;
                }
                else
                {
                    timeEditBox1.Text = TcHelper.TimeString(_useFormat, DataSource.Punches[_editingIndex].PTime);
                }

                timeEditBox1.Visible = true;
                timeEditBox1.Enabled = true;
                // If the box cannot take focus it is hidden again, so no editor is left open that
                // the user cannot reach.
                if (!timeEditBox1.Focus())
                {
                    // force quit...
                    timeEditBox1.Visible = false;
                    timeEditBox1.Enabled = false;
                }
            }
        }

        private void timeEditBox1_ApplyChangeRequest(object sender, System.EventArgs e)
        {
            timeEditBox1_Validating(sender,new CancelEventArgs());
        }

        private void timeEditBox1_CancelChangeRequest(object sender, System.EventArgs e)
        {
            // Cancelling puts back the stored time, or an empty text for a new slot. The Leave
            // handler then validates that unchanged text and hides the box.
            if(_editingIndex < DataSource.Punches.Count)
            {
               timeEditBox1.Text = TcHelper.TimeString(_useFormat, DataSource.Punches[_editingIndex].PTime);
            }
            else
            {
               timeEditBox1.Text = string.Empty;
            }
            timeEditBox1_Leave(sender,System.EventArgs.Empty);
        }

        private void timeEditBox1_Leave(object sender, System.EventArgs e)
        {
            // force validating to check that we were all ready for this...
            if(timeEditBox1.Visible)
            {
                // Validating runs before the box is hidden, because it returns at once when the
                // box is not visible.
                timeEditBox1_Validating(sender,new CancelEventArgs());
                timeEditBox1.Enabled = false;
                timeEditBox1.Visible = false;
            }
        }

        private void timeEditBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A hidden box means there is no edit in progress, so repeated calls from Leave, Apply
            // and HandleTimeEditRequest are harmless.
            if(!timeEditBox1.Visible)
            {
                return;
            }

            TimeSpan tInput;
            if(Rallato.Common.Helpers.TimeStringHelpers.TryParseOutTimeSpan(timeEditBox1.Text,out tInput))
            {
                // check for dupe pucnhes...
                if (DoesTimeAlreadyExits(tInput))
                {
                    // On a duplicate the box stays open and Cancel is set, so the user can correct
                    // the time.
                    MessageBox.Show(TCStrTable.TimeAlreadyExists , TCStrTable.RallatoTimeClock , MessageBoxButtons.OK , MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

                // The parsed time is shown again in the row's format before the box is hidden and
                // the change applied.
                timeEditBox1.Text = TcHelper.TimeString(_useFormat,tInput);
                timeEditBox1.Enabled = false;
                timeEditBox1.Visible = false;

                ApplyPunchChanges(tInput);
                ParentHistoryControl.ReCalculateTotal();
            }
            else
            {
                // Text that does not parse: for an existing punch, blank text deletes it and any
                // other text reverts to the punch's time. For a new slot the text is simply
                // cleared.
                if(_editPunch.PType != Rallato.Common.TimeClock.ETCPunchType.NotPunched)
                {
                    if(string.IsNullOrWhiteSpace(timeEditBox1.Text))
                    {
                        DeletePunch(_editingIndex);
                        timeEditBox1.Enabled = false;
                        timeEditBox1.Visible = false;
                        ParentHistoryControl.ReCalculateTotal();
                    }
                    else
                    {
                        timeEditBox1.Text = TcHelper.TimeString(_useFormat,_editPunch.PTime);
                    }

                }
                else
                {
                    timeEditBox1.Text = string.Empty;
                }
            }

            // Passing true also repaints child controls, so the icon and the edit box area are
            // redrawn with the row.
            Invalidate(true);
        }

        private bool DoesTimeAlreadyExits(TimeSpan time)
        {
            // For a new punch any use of the time is a duplicate. For an existing punch, leaving
            // the time unchanged is not a duplicate, and only a changed time is checked against
            // the list.
            if(_editPunch.PType == Rallato.Common.TimeClock.ETCPunchType.NotPunched)
            {
                return _dataSource.Punches.TimeInUse(time);
            }
            else if(time.CompareTo(_dataSource.Punches[_editingIndex].PTime) != 0)
            {
                return _dataSource.Punches.TimeInUse(time);
            }
            return false;
        }

        private void ApplyPunchChanges(TimeSpan time)
        {
            _editPunch.PTime = time;
            // A working copy of type NotPunched stands for a new punch; any other type means an
            // existing punch is being modified.
            if(_editPunch.PType == Rallato.Common.TimeClock.ETCPunchType.NotPunched)
            {
                // add
                AddPunch();
            }
            else // modify
            {
                // Nothing is written back when the edited copy compares equal to the stored punch,
                // so the punch is not marked as modified and no note is added.
                if(_editPunch.CompareTo(_dataSource.Punches[_editingIndex]) != 0)
                {
                    if(string.IsNullOrWhiteSpace(timeEditBox1.Text))
                    {
                        DeletePunch(_editingIndex);
                        return;
                    }

                    ModifyPunch();
                }
            }
        }

        private void ModifyPunch()
        {
            // The old time is kept so the note can record both the old and the new value.
            TimeSpan tOrigTime = _dataSource.Punches[_editingIndex].PTime;
            _dataSource.Punches[_editingIndex].PType = Rallato.Common.TimeClock.ETCPunchType.ModifiedPunch;
            _dataSource.Punches[_editingIndex].PTime = _editPunch.PTime;
            ((Rallato.Persist.PersistData)_dataSource).Dirty = true;
            UpdateNote(_dataSource.Punches[_editingIndex],ETimeClockNoteType.UserModified,tOrigTime);
            // Sorting after the change keeps slot indices in time order, so a moved time can end
            // up in a different slot.
            _dataSource.Punches.Sort();
            Populate();
        }

        private void AddPunch()
        {
            // Punches added by hand are typed ManualPunch, which GetTimeBrush draws in black.
            _editPunch.PType = Rallato.Common.TimeClock.ETCPunchType.ManualPunch;
            if(_dataSource.Punches.TryAdd(_editPunch))
            {
                ETimeClockNoteType eNoteType = _dataSource.NoteType;
                // A SystemAdded note becomes UserModified once a user adds a punch; other note
                // types are passed through unchanged.
                if(eNoteType == ETimeClockNoteType.SystemAdded)
                {
                    eNoteType = ETimeClockNoteType.UserModified;
                }
                else if(eNoteType == ETimeClockNoteType.UserModified)
                {
                    eNoteType = ETimeClockNoteType.UserModified;
                }

                UpdateNote(_editPunch,eNoteType);
                _dataSource.Punches.Sort();
                Populate();
            }
            else
            {
                // When TryAdd fails, a list already holding 16 punches, the number of slots, gets
                // the maximum-reached message; any other failure gets the generic add error.
                if(_dataSource.Punches.Count == 16)
                {
                    MessageBox.Show(TCStrTable.MaxPunchExceeded , TCStrTable.RallatoTimeClock , MessageBoxButtons.OK , MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(TCStrTable.AddPunchError , TCStrTable.RallatoTimeClock , MessageBoxButtons.OK , MessageBoxIcon.Error);
            }
        }

        private void DeletePunch(int index)
        {
            // Index -1 comes from a context menu opened away from any slot; it shows the failure
            // message, and so does an empty slot.
            if(index == -1 || index >= _dataSource.Punches.Count)
            {
                MessageBox.Show(TCStrTable.DeletePunchFailed , TCStrTable.RallatoTimeClock , MessageBoxButtons.OK , MessageBoxIcon.Error);
                return;
            }

            // The punch stays in the list and is only retyped, so it still counts toward the 16
            // slots and is drawn in red.
            _dataSource.Punches[index].PType = Rallato.Common.TimeClock.ETCPunchType.DeletedPunch; // marked as deleted
            ETimeClockNoteType eNoteType = _dataSource.NoteType;
            if(eNoteType == ETimeClockNoteType.SystemAdded)
            {
                eNoteType = ETimeClockNoteType.UserModified;
            }

            UpdateNote(_dataSource.Punches[index],eNoteType);
            _dataSource.Punches.Sort();
            Populate();
        }

        private void UpdateNote(PunchTimeTypeTuple puchtuple, Rallato.PORep.TimeClock.ETimeClockNoteType eNoteType)
        {
            // Both overloads read EditingProviderId from ParentHistoryControl, so they need a
            // parent to be set.
            TcHelper.UpdateAppendNote(_dataSource,ParentHistoryControl.EditingProviderId,puchtuple,eNoteType);
        }

        private void UpdateNote(PunchTimeTypeTuple puchtuple, Rallato.PORep.TimeClock.ETimeClockNoteType eNoteType, TimeSpan oldTime)
        {
            TcHelper.UpdateAppendNote(_dataSource,ParentHistoryControl.EditingProviderId,puchtuple,eNoteType,oldTime);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The Delete item is disabled when the sender is a label with empty text. The slot
            // under the mouse is always remembered for deletion.
            _contextMenuIndex = GetIndexAtMousePosition();
            if(sender is Label && (sender as Label).Text == string.Empty)
            {
                // Items[0] is the Delete Punch item, the menu's only entry.
                contextMenuStrip1.Items[0].Enabled = false;
            }
            else
            {
                contextMenuStrip1.Items[0].Enabled = true;
            }
        }

        private void deletePunchToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Uses the slot captured when the menu opened, not the mouse position now. The parent
            // total is not recalculated here.
            DeletePunch(_contextMenuIndex);
        }

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
            base.Select();
            if(sender is PictureBox)
            {
                // The parent is asked to check edit rights first, so AllowEdits, which reads the
                // parent's EditEnabled, is then tested.
                if(ParentHistoryControl != null)
                    ParentHistoryControl.RequestEditCheck();
            if(AllowEdits)
            {
                try
                {
                    // The tooltip is cleared while the note editor is open and then set again from
                    // the updated note.
                    toolTip1.SetToolTip(pictureBox1,"");
                    Point p = this.PointToScreen(this.Location);
                    // The editor's screen Y is 46 pixels above the mouse; X comes from converting
                    // this control's Location to screen coordinates.
                    p.Y = Control.MousePosition.Y-(20+26);
                    HistoryNoteControl.Launch(_dataSource,p);
                    // Populate refreshes the note icon, the tooltip and the total after the note
                    // editor closes.
                    Populate();

                    toolTip1.SetToolTip(pictureBox1,DataSource.Note);
                }
                catch (Exception exe)
                {
                    Console.WriteLine("Error editing note : " + exe.Message);
                }
                }
            }
        }

        private void TimePunchControl_Click(object sender, System.EventArgs e)
        {
            this.Focus();
            // Clicks between or outside slots return -1 and open no editor.
            int nIndex = GetIndexAtMousePosition();
            if(nIndex != -1)
            {
                if(ParentHistoryControl != null)
                    ParentHistoryControl.RequestEditCheck();
                HandleTimeEditRequest(GetRectangleByIndex(nIndex),nIndex);
            }
        }

        protected override void Dispose(bool disposing)
        {
                if (disposing && (components != null))
                {
                        components.Dispose();
                }
                base.Dispose(disposing);
        }

#region Component Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deletePunchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.timeEditBox1 = new Rallato.TimeClock.TimeEditControl();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deletePunchToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // deletePunchToolStripMenuItem
            // 
            this.deletePunchToolStripMenuItem.Name = "deletePunchToolStripMenuItem";
            this.deletePunchToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.deletePunchToolStripMenuItem.Text = "Delete Punch";
            this.deletePunchToolStripMenuItem.Click += new System.EventHandler(this.deletePunchToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(3, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(12, 12);
            this.pictureBox1.TabIndex = 41;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(514, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(371, 34);
            this.label1.TabIndex = 44;
            this.label1.Visible = false;
            // 
            // timeEditBox1
            // 
            this.timeEditBox1.Enabled = false;
            this.timeEditBox1.Location = new System.Drawing.Point(348, 11);
            this.timeEditBox1.Name = "timeEditBox1";
            this.timeEditBox1.Size = new System.Drawing.Size(55, 20);
            this.timeEditBox1.TabIndex = 43;
            this.timeEditBox1.Visible = false;
            this.timeEditBox1.ApplyChangeRequest += new System.EventHandler(this.timeEditBox1_ApplyChangeRequest);
            this.timeEditBox1.CancelChangeRequest += new System.EventHandler(this.timeEditBox1_CancelChangeRequest);
            this.timeEditBox1.Leave += new System.EventHandler(this.timeEditBox1_Leave);
            this.timeEditBox1.Validating += new System.ComponentModel.CancelEventHandler(this.timeEditBox1_Validating);
            // 
            // TimePunchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.timeEditBox1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.Name = "TimePunchControl";
            this.Size = new System.Drawing.Size(888, 34);
            this.Click += new System.EventHandler(this.TimePunchControl_Click);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion
#endregion
    }
}
