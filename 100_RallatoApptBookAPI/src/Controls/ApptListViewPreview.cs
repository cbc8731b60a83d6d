/*
 * Shows a preview panel for one appointment record: a coloured patient-name header, a portrait
 * area, a flowing grid of labelled detail rows and an optional note. SetData stores the record and
 * calls PopulateControl, which copies its fields into the child controls and then runs
 * AdjustPositions to lay them out. Row visibility comes from a HoverWindowSettings object, and
 * Refresh, a resize or the static reload flag re-applies it. OnPaint draws the divider lines and
 * the outer border in colours derived from the appointment colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.WelvavelControl;
using Rallato.Common.Security;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace Rallato.ApptBook.API.Controls
{
    /// <summary>
    /// Preview control used through IWelvavelPreview. The shown layout depends on the order in
    /// AdjustPositions: portrait first, then the detail panel, then the note below whichever of
    /// those two ends lower.
    /// </summary>
    public class ApptListViewPreview : System.Windows.Forms.UserControl, IWelvavelPreview
    {
        #region member variables
        private Label label1;
        private FlowLayoutPanel _flowLayoutPanel;
        private HoverWindowPortrait _hoverWindowPortrait;
        /// <summary>
        /// Static, so it is shared by every instance. The first instance to paint after it is set
        /// clears it and reloads its own Settings, and the other instances keep their current
        /// settings.
        /// </summary>
        internal static Boolean ReloadSettingsOnNextLoad = true;
        /// <summary>
        /// Null when no data was given or when the data was not an IApptListViewRecord.
        /// PopulateControl then leaves all displayed values unchanged and only redoes the layout.
        /// </summary>
        private IApptListViewRecord _loadedAppointment;
        private HoverDetailElement _timeHoverDetail;
        private HoverDetailElement _dateHoverDetail;
        private HoverDetailElement _reasonHoverDetail;
        private HoverDetailElement _providerHoverDetail;
        private HoverDetailElement _addlProvHoverDetail;
        private HoverDetailElement _staffHoverDetail;
        private HoverDetailElement _operatoryHoverDetail;
        private HoverDetailElement _amountHoverDetail;
        private HoverDetailElement _apptTypeHoverDetail;
        private HoverDetailElement _scheduleTypeHoverDetail;
        private HoverDetailElement _statusHoverDetail;
        private HoverDetailElement _homePhoneHoverDetail;
        private HoverDetailElement _workPhoneHoverDetail;
        private HoverDetailElement _mobilePhoneHoverDetail;
        private HoverDetailElement _emailHoverDetail;
        private HoverDetailElement _chartNumHoverDetail;
        private HoverDetailElement _eligibilityStatusHD;
        private HoverDetailElement _eligibilityExpHD;
        private HoverDetailElement _insPlanHoverDetail;
        private HoverDetailElement _refByHoverDetail;
        private HoverDetailElement _SSNHoverDetail;
        private HoverDetailElement _accountBalanceHD;
        private Label _patientNameLabel;
        private Label _apptNoteLabel;
        private HoverDetailElement _createdDate;
        private HoverDetailElement _createdByUser;
        #endregion

        /// <summary>
        /// Read by every layout step and by SetApptNote. It is null until the constructor assigns
        /// it, and Refresh checks for that.
        /// </summary>
        internal HoverWindowSettings Settings { get; set; }

        #region constructor/destructor
        public ApptListViewPreview()
        {
            InitializeComponent();

            // Settings are loaded from the registry unless the hosting process is named devenv,
            // the Visual Studio process that runs the designer.
            Boolean loadFromRegistry = System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv";
            Settings = new HoverWindowSettings(loadFromRegistry);

            // The row height is taken from the SSN element because it is always created. The
            // height includes its top and bottom margins, so with the designer's 15-pixel height
            // and 1-pixel margins it is 17. It is read before ApplyDetailSettings, which collapses
            // the element to height 0 when ShowSSN is off.
            DetailHeight = _SSNHoverDetail.Height + _SSNHoverDetail.Margin.Top + _SSNHoverDetail.Margin.Bottom;

            // Applies the visibility flags so that hidden rows are collapsed before the first
            // layout.
            ApplyDetailSettings(Settings);

            // In the USA business region the SSN row's caption is replaced with the string
            // returned by GetTINString.
            if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA)
            {
                _SSNHoverDetail.ElementName = RegionSpecificStringGetter.GetTINString(false);
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // Reloading here and calling Refresh re-applies visibility and layout before this
            // paint continues.
            if (ReloadSettingsOnNextLoad) {
                ReloadSettingsOnNextLoad = false;

                Settings = new HoverWindowSettings(true);
                Refresh();
            }

            base.OnPaint(e);
            try
            {
                // One third of the width. The two outer thirds of each divider fade from the note
                // background at the edge to the border colour, and the middle third is solid.
                Int32 byFour = this.Width/3;
                Int32 borderWidth = 1;
                // The first divider sits at the bottom edge of the patient-name label, and the
                // second sits one pixel above the note label.
                Int32 lineHeight = _patientNameLabel.Location.Y + _patientNameLabel.Height;
                Int32 noteLineHeight = _apptNoteLabel.Location.Y - 1;
                // Each channel is halved with a floor of 15 by GetNearBlack, so an appointment
                // colour of (200, 100, 20) gives a border of (100, 50, 15). With no appointment
                // the system text colour is used.
                Color borderColor = _loadedAppointment != null ?
                    Color.FromArgb(255, GetNearBlack(_loadedAppointment.ApptColor.R), GetNearBlack(_loadedAppointment.ApptColor.G), GetNearBlack(_loadedAppointment.ApptColor.B)) :
                    System.Drawing.SystemColors.WindowText;
                // The gradient runs from x=0 to x=byFour, so the left segment starts in the note
                // background colour and ends in the border colour.
                using (Brush b = new LinearGradientBrush(new Point(0, 0), new Point(byFour, 0), _apptNoteLabel.BackColor, borderColor))
                {
                    using (Pen p = new Pen(b, borderWidth))
                    {
                        e.Graphics.DrawLine(p, new Point(0, lineHeight), new Point(byFour, lineHeight));
                        // The note divider is drawn only while the note label is shown.
                        if (_apptNoteLabel.Visible)
                        {
                            e.Graphics.DrawLine(p, new Point(0, noteLineHeight), new Point(byFour, noteLineHeight));
                        }
                    }
                }
                // Mirror of the left segment: the gradient starts at the right edge and runs
                // inward.
                using (Brush b = new LinearGradientBrush(new Point(this.Width, 0), new Point(this.Width - byFour, 0), _apptNoteLabel.BackColor, borderColor))
                {
                    using (Pen p = new Pen(b, borderWidth))
                    {
                        e.Graphics.DrawLine(p, new Point(this.Width - byFour, lineHeight), new Point(this.Width, lineHeight));
                        if (_apptNoteLabel.Visible)
                        {
                            e.Graphics.DrawLine(p, new Point(this.Width - byFour, noteLineHeight), new Point(this.Width, noteLineHeight));
                        }
                    }
                }
                using (Pen p = new Pen(borderColor, borderWidth))
                {
                    e.Graphics.DrawLine(p, new Point(byFour, lineHeight), new Point(this.Width - byFour, lineHeight));
                    if (_apptNoteLabel.Visible)
                    {
                        e.Graphics.DrawLine(p, new Point(byFour, noteLineHeight), new Point(this.Width - byFour + 1, noteLineHeight));
                    }
                }
                // The pen is three pixels wide and centred on the control edges. The right and
                // bottom lines lie at Width and Height, so only the inner part of them falls
                // inside the client area.
                using (Pen p = new Pen(borderColor, borderWidth + 2))
                {
                    e.Graphics.DrawLine(p, new Point(0, 0), new Point(this.Width, 0));
                    e.Graphics.DrawLine(p, new Point(0, 0), new Point(0, this.Height));
                    e.Graphics.DrawLine(p, new Point(this.Width, 0), new Point(this.Width, this.Height));
                    e.Graphics.DrawLine(p, new Point(0, this.Height), new Point(this.Width, this.Height));
                }

            }
            catch (Exception ex)
            {
                // Any exception during drawing is written to the console and not rethrown, so one
                // bad paint does not escape OnPaint.
                Console.WriteLine("Error painting hover window : " + ex.Message);
            }
        }

        private void AdjustPositions()
        {
            // Leaves a 2-pixel inset on each side, matching the label's x of 2.
            _patientNameLabel.Width = Width - 4;

            // Must run before AdjustForDetailsLines, because that method sizes the panel from the
            // x position this step chooses.
            AddjustForPortaitControl();

            AdjustForDetailsLines();

            // Runs last because it places the note below the final bottoms of the portrait and the
            // detail panel.
            AdjustForNote();
        }

        private void AdjustForNote()
        {
            // Visible is assigned only when it differs from the setting.
            if(Settings.ShowApptNote != _apptNoteLabel.Visible)
            {
                _apptNoteLabel.Visible = Settings.ShowApptNote;
            }
            if (Settings.ShowApptNote)
            {
                // With the designer layout the portrait bottom is 37+186=223 and the panel bottom
                // is 38+216=254. The note then goes at y=256, and with a height of 315 it gets
                // 315-5-256=54 pixels.
                Int32 lowestItem = Math.Max(_hoverWindowPortrait.Location.Y + _hoverWindowPortrait.Height, _flowLayoutPanel.Location.Y + _flowLayoutPanel.Height)+2;
                _apptNoteLabel.Location = new Point(5, lowestItem);
                _apptNoteLabel.Height = Height - 5 - lowestItem;
                _apptNoteLabel.Width = Width - 10;
            }
        }

        /// <summary>
        /// Returns the bottom of the lowest visible detail row, relative to the panel. If the
        /// portrait ends lower, its bottom plus 2 is used instead. The panel's y and 20 more pixels
        /// are then added to the result.
        /// </summary>
        private Int32 FindFarthestDownHoverDetail()
        {
            Int32 max = 0;
            foreach(Control control in _flowLayoutPanel.Controls)
            {
                if(control.Visible)
                {
                    Int32 controlBottom = control.Location.Y + control.Height;
                    if(controlBottom > max)
                    {
                        max = controlBottom;
                    }
                }
            }
            if(max < (_hoverWindowPortrait.Location.Y + _hoverWindowPortrait.Height))
            {
                max = (_hoverWindowPortrait.Location.Y + _hoverWindowPortrait.Height)+2;
            }
            return max + _flowLayoutPanel.Location.Y + 20;
        }

        /// <summary>
        /// Counts hidden rows too, so hiding a wide row does not narrow the columns. With the
        /// designer widths the result is 255.
        /// </summary>
        private Int32 FindLongestHoverDetail()
        {
            Int32 max = 0;
            foreach(System.Windows.Forms.Control control in _flowLayoutPanel.Controls)
            {
                if(control.Width > max)
                {
                    max = control.Width;
                }
            }
            return max;
        }

        /// <summary>
        /// Loops through the Controls collection of the FlowLayoutPanel that contains
        /// the HoverDetails controls and picks out the Visible ones and adds them up.
        /// This is used to determine the height of the FlowLayoutPanel.
        /// </summary>
        /// <returns></returns>
        private Int32 GetVisibleCount()
        {
            // Hidden rows have height 0 but still sit in the panel, which is why the count checks
            // Visible and not Height.
            Int32 visibleCount = 0;
            foreach(Control control in _flowLayoutPanel.Controls)
            {
                if(control.Visible)
                {
                    visibleCount++;
                }
            }
            return visibleCount;
        }

        /// <summary>
        /// Row pitch set once in the constructor from the SSN row, including its margins.
        /// </summary>
        private Int32 DetailHeight { get; set; }

        private void AdjustForDetailsLines()
        {

            // Get the visible label width based on the width of the FlowLayoutPanel
            _flowLayoutPanel.Width = Width -_flowLayoutPanel.Location.X-2;
            // Column pitch is the widest row plus 1 pixel.
            Int32 oneThirdColWidth = FindLongestHoverDetail() + 1;
            Int32 columns = _flowLayoutPanel.Width / oneThirdColWidth;
            // Example: width 579 and panel x 113 give a panel width of 464. With a pitch of 256
            // this is 1 column with 208 pixels left over. Since 208*5/4=260 is at least 256, a
            // second column is added.
            Int32 partial = _flowLayoutPanel.Width % oneThirdColWidth;
            Int32 visibleCount = GetVisibleCount();

            // use 1-1/4 size to cut down on column wrap breaking the line.
            if ((partial * 5 / 4) >= oneThirdColWidth)
            {
                columns += 1;
            }

            // ensure we don't divide by zero.
            if(columns == 0)
            {
                columns = 1;
            }
            // Example: 22 visible rows at 17+2 pixels each in 2 columns give 22*19/2=209. Integer
            // division drops any remainder.
            Int32 height = (visibleCount * (DetailHeight+2))/columns;

            // Only while the portrait shows is the height raised to the portrait height and capped
            // to keep RESERVEFORNOTE pixels for the note. Without the portrait neither bound
            // applies.
            if (_hoverWindowPortrait.Visible)
            {
                // make sure we're taller than the picture
                if(height < _hoverWindowPortrait.Height)
                {
                    height = _hoverWindowPortrait.Height;
                }
                // make sure the note label has at least RESERVEFORNOTE height after the FLP.
                if (_flowLayoutPanel.Location.Y + height > Height - RESERVEFORNOTE)
                {
                    // Example: with height 315 and panel y 38 the cap is 315-38-40=237.
                    height = Height - _flowLayoutPanel.Location.Y - RESERVEFORNOTE;
                }
            }
            // Adds 4 pixels of slack below the computed rows. In the example this gives 209+4=213.
            _flowLayoutPanel.Height = height +4;
        }

        /// <summary>
        /// Minimum space, in pixels, kept below the detail panel for the note, applied only while
        /// the portrait is shown.
        /// </summary>
        private const Int32 RESERVEFORNOTE = 40;
        /// <summary>
        /// Height given back to a row when it is shown again.
        /// </summary>
        private const Int32 DETAIL_HEIGHT = 17;

        private void ApplyDetailSettings(HoverWindowSettings settings)
        {
            // Both eligibility rows follow the single ShowEligibility flag. The created-date and
            // created-by rows are not listed, so their visibility is never changed here.
            AdjustDetailElement(_reasonHoverDetail, settings.ShowApptReason);
            AdjustDetailElement(_dateHoverDetail, settings.ShowApptDate);
            AdjustDetailElement(_timeHoverDetail, settings.ShowApptTime);
            AdjustDetailElement(_providerHoverDetail, settings.ShowProvider);
            AdjustDetailElement(_addlProvHoverDetail, settings.ShowAddlProv);
            AdjustDetailElement(_staffHoverDetail, settings.ShowStaff);
            AdjustDetailElement(_operatoryHoverDetail, settings.ShowOperatory);
            AdjustDetailElement(_amountHoverDetail, settings.ShowAmount);
            AdjustDetailElement(_apptTypeHoverDetail, settings.ShowApptType);
            AdjustDetailElement(_statusHoverDetail, settings.ShowApptStatus);
            AdjustDetailElement(_homePhoneHoverDetail, settings.ShowHomePhone);
            AdjustDetailElement(_workPhoneHoverDetail, settings.ShowWorkPhone);
            AdjustDetailElement(_mobilePhoneHoverDetail, settings.ShowMobilePhone);
            AdjustDetailElement(_emailHoverDetail, settings.ShowEmail);
            AdjustDetailElement(_chartNumHoverDetail, settings.ShowChartNum);
            AdjustDetailElement(_eligibilityStatusHD, settings.ShowEligibility);
            AdjustDetailElement(_eligibilityExpHD, settings.ShowEligibility);
            AdjustDetailElement(_insPlanHoverDetail, settings.ShowIns);
            AdjustDetailElement(_refByHoverDetail, settings.ShowRefBy);
            AdjustDetailElement(_accountBalanceHD, settings.ShowAcctBalance);
            AdjustDetailElement(_scheduleTypeHoverDetail, settings.ShowSchedule);
            AdjustDetailElement(_SSNHoverDetail, settings.ShowSSN);
		}

        /// <summary>
        /// Hides a row by collapsing it to height 0 and restores DETAIL_HEIGHT when it is shown
        /// again. Nothing changes when the visibility already matches, so the height of a row that
        /// stays visible is never reset.
        /// </summary>
        private void AdjustDetailElement(HoverDetailElement adjustMe, Boolean visible)
        {
            if(adjustMe.Visible != visible)
            {
                adjustMe.Height = visible ? DETAIL_HEIGHT : 0;
                adjustMe.Visible = visible;
            }
        }

        /// <summary>
        /// Shows and hides the portrait control and expands the hover detail flow layout panel
        /// based on the settings.ShowPatientPicture, ShowAgeGender, ShowBirthdate booleans.
        /// </summary>
        private void AddjustForPortaitControl()
        {
            if (!Settings.ShowPatientPicture && !Settings.ShowAgeGender && !Settings.ShowBirthdate)
            {
                // Acts only on a change of state: the panel is widened and moved to x=2.
                // AdjustForDetailsLines later resets its width from that new x.
                if(_hoverWindowPortrait.Visible)
                {
                    _hoverWindowPortrait.Visible = false;
                    _flowLayoutPanel.Width += this.Width - 4;
                    _flowLayoutPanel.Location = new Point(2, _flowLayoutPanel.Location.Y);
                }
            }
            else
            {
                if(!_hoverWindowPortrait.Visible)
                {
                    // Places the panel to the right of the portrait. With width 579 and a
                    // 105-pixel portrait the panel gets 579-105-6=468 pixels and sits at x=111.
                    _hoverWindowPortrait.Visible = true;
                    Int32 portraitWidth = _hoverWindowPortrait.Width;
                    _flowLayoutPanel.Width = this.Width - portraitWidth - 6;
                    _flowLayoutPanel.Location = new Point(this.Width - _flowLayoutPanel.Width, _flowLayoutPanel.Location.Y);
                }
            }
            // Pushed on every call, so the portrait's internal parts follow the settings even when
            // its own visibility did not change.
            _hoverWindowPortrait.ShowPhoto = Settings.ShowPatientPicture;
            _hoverWindowPortrait.ShowAge = Settings.ShowAgeGender;
            _hoverWindowPortrait.ShowBirthdate = Settings.ShowBirthdate;
        }

        #region population
        private void PopulateControl()
        {
            // With no record the old values stay in place, but the layout below still runs.
            if(_loadedAppointment != null)
            {
                SuspendLayout();
                // The background moves each channel three quarters of the way toward 255 using
                // GetMidway, so the panel is a pale tint of the appointment colour and the name
                // label keeps the full colour.
                Color backColor = Color.FromArgb(255, GetMidway(_loadedAppointment.ApptColor.R), GetMidway(_loadedAppointment.ApptColor.G), GetMidway(_loadedAppointment.ApptColor.B));
                BackColor = backColor;
                _apptNoteLabel.BackColor = backColor;
                _patientNameLabel.BackColor = _loadedAppointment.ApptColor;
                // New-patient appointments get an "NP - " prefix, and a non-empty preferred name
                // is appended in parentheses.
                _patientNameLabel.Text = _loadedAppointment.IsNewPatientAppointment ? "NP - " + _loadedAppointment.GetPatName : _loadedAppointment.GetPatName;
                if (_loadedAppointment.GetPrefName != string.Empty)
                    _patientNameLabel.Text += " (" + _loadedAppointment.GetPrefName + ")";

                _hoverWindowPortrait._pboxPatPic.Image = _loadedAppointment.GetPatPic;
                _hoverWindowPortrait.Birthdate = _loadedAppointment.GetDisplayBirthdate;
                // The separator " - " is used only when both age and gender are non-empty, so a
                // missing part leaves no stray dash.
                if (_loadedAppointment.GetDisplayAge == String.Empty || _loadedAppointment.GetDisplayGender == String.Empty)
                {
                    _hoverWindowPortrait.AgeGender = _loadedAppointment.GetDisplayAge + _loadedAppointment.GetDisplayGender;
                }
                else
                {
                    _hoverWindowPortrait.AgeGender = _loadedAppointment.GetDisplayAge + " - " + _loadedAppointment.GetDisplayGender;
                }
                _reasonHoverDetail.ElementValue = _loadedAppointment.GetApptDescription;
                _dateHoverDetail.ElementValue = _loadedAppointment.GetApptDate.ToShortDateString();
                _timeHoverDetail.ElementValue = _loadedAppointment.GetApptTimeRange;
                _providerHoverDetail.ElementValue = _loadedAppointment.GetFullProvider;
                _addlProvHoverDetail.ElementValue = _loadedAppointment.GetFullAddlProvider;
                _staffHoverDetail.ElementValue = _loadedAppointment.GetFullStaff;
                _operatoryHoverDetail.ElementValue = _loadedAppointment.GetOperatory;
                // "c" formats the amount with the current culture's currency format.
                _amountHoverDetail.ElementValue = _loadedAppointment.GetAmount.ToString("c");
                _apptTypeHoverDetail.ElementValue = _loadedAppointment.GetApptType;
                _scheduleTypeHoverDetail.ElementValue = _loadedAppointment.GetApptSchedule;
                _statusHoverDetail.ElementValue = _loadedAppointment.GetApptStatusAbbreviation;
                _homePhoneHoverDetail.ElementValue = _loadedAppointment.GetHomePhone;
                _workPhoneHoverDetail.ElementValue = _loadedAppointment.GetWorkPhone;
                _mobilePhoneHoverDetail.ElementValue = _loadedAppointment.GetMobilePhone;
                _emailHoverDetail.ElementValue = _loadedAppointment.GetEmail;
                _chartNumHoverDetail.ElementValue = _loadedAppointment.GetChartNum;
                _eligibilityStatusHD.ElementValue = _loadedAppointment.GetEligibilityStatus;
                // DateTime.MinValue stands for no date here and is shown as an empty string. The
                // created date below follows the same rule.
                _eligibilityExpHD.ElementValue = _loadedAppointment.GetEligibilityDate==DateTime.MinValue?"":_loadedAppointment.GetEligibilityDate.ToShortDateString();
                _insPlanHoverDetail.ElementValue = _loadedAppointment.GetInsurance;
                _refByHoverDetail.ElementValue = _loadedAppointment.GetReferredBy;
                _accountBalanceHD.ElementValue = _loadedAppointment.GetAccountBalance.ToString("c");
                _SSNHoverDetail.ElementValue = _loadedAppointment.GetSSN;
                _createdDate.ElementValue = _loadedAppointment.GetCreateDate == DateTime.MinValue ? "" : _loadedAppointment.GetCreateDate.ToShortDateString();
                _createdByUser.ElementValue = _loadedAppointment.GetCreateUser;
                SetApptNote(_loadedAppointment.ApptNote);
            }
            AdjustPositions();
            ResumeLayout();
        }

        public override void Refresh()
        {
            // Re-applies row visibility and layout before the base repaint. The null check covers
            // calls made before the constructor assigns Settings.
            if (Settings != null) {
                ApplyDetailSettings(Settings);
                AdjustPositions();
            }
            base.Refresh();
        }
        #endregion

        #region utility functions
        /// <summary>
        /// Moves a colour channel three quarters of the way toward 255. For example, 0 gives
        /// 0+765/4=191 and 200 gives 200+41=241. For inputs from 0 to 255 the result lies between
        /// 191 and 255.
        /// </summary>
        public Int32 GetMidway(Int32 color)
        {
            Int32 newColor = color + (((255 - color)*3)/4);
            if(newColor > 255)
            {
                newColor = 255;
            }
            else if(newColor < 55)
            {
                newColor = 55;
            }
            return newColor;
        }
        /// <summary>
        /// Halves a colour channel with a floor of 15. For example, 200 gives 100, and 20 gives 10,
        /// which is raised to 15.
        /// </summary>
        public Int32 GetNearBlack(Int32 color)
        {
            Int32 newColor = color/ 2;
            if (newColor < 15)
            {
                newColor = 15;
            }
            return newColor;
        }
        #endregion

        #region set notes
        private void SetApptNote(String note)
        {
            // While the note is hidden the label keeps its previous text.
            if(Settings.ShowApptNote)
            {
                // A null or empty note is shown as "No Note".
                String apptNote = String.IsNullOrEmpty(note) ? "No Note" : note;
                _apptNoteLabel.Text = apptNote;
            }
        }
        #endregion

        #region IWelvavelPreview Members

        /// <summary>
        /// Null input takes the early branch. Any object that is not an IApptListViewRecord also
        /// ends as null through the "as" cast and takes the same path through PopulateControl.
        /// </summary>
        public void SetData(object theData)
        {
            if (theData == null)
            {
                _loadedAppointment = null;
                PopulateControl();
                return;
            }

            _loadedAppointment = theData as IApptListViewRecord;

            PopulateControl();
        }

        public object DirectRequest(string key, object inputInfo)
        {
            // Returns null for every key and input.
            return null;
        }

        public DockStyle InitialDockStyle
        {
            // Asks the host to fill its whole area with this preview.
            get { return DockStyle.Fill; }
        }

        public event DataModifed DataModifiedEvent;

        #endregion

        private void ApptListViewPreview_SizeChanged(object sender, EventArgs e)
        {
            // Invalidating makes the dividers and border repaint at the new size, and
            // AdjustPositions re-flows the children to the new width and height.
            Invalidate();
            AdjustPositions();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this._flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._reasonHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._dateHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._timeHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._providerHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._addlProvHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._staffHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._operatoryHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._amountHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._apptTypeHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._scheduleTypeHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._statusHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._homePhoneHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._workPhoneHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._mobilePhoneHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._emailHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._chartNumHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._eligibilityStatusHD = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._eligibilityExpHD = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._insPlanHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._refByHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._SSNHoverDetail = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._accountBalanceHD = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._createdDate = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._createdByUser = new Rallato.ApptBook.API.Controls.HoverDetailElement();
            this._patientNameLabel = new System.Windows.Forms.Label();
            this._apptNoteLabel = new System.Windows.Forms.Label();
            this._hoverWindowPortrait = new Rallato.ApptBook.API.Controls.HoverWindowPortrait();
            this._flowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 384);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(665, 120);
            this.label1.TabIndex = 1;
            this.label1.Text = "Note:";
            // 
            // _flowLayoutPanel
            // 
            this._flowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowLayoutPanel.Controls.Add(this._reasonHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._dateHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._timeHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._providerHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._addlProvHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._staffHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._operatoryHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._amountHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._apptTypeHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._scheduleTypeHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._statusHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._homePhoneHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._workPhoneHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._mobilePhoneHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._emailHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._chartNumHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._eligibilityStatusHD);
            this._flowLayoutPanel.Controls.Add(this._eligibilityExpHD);
            this._flowLayoutPanel.Controls.Add(this._insPlanHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._refByHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._SSNHoverDetail);
            this._flowLayoutPanel.Controls.Add(this._accountBalanceHD);
            this._flowLayoutPanel.Controls.Add(this._createdDate);
            this._flowLayoutPanel.Controls.Add(this._createdByUser);
            this._flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this._flowLayoutPanel.Location = new System.Drawing.Point(113, 38);
            this._flowLayoutPanel.Name = "_flowLayoutPanel";
            this._flowLayoutPanel.Size = new System.Drawing.Size(462, 216);
            this._flowLayoutPanel.TabIndex = 1;
            // 
            // _reasonHoverDetail
            // 
            this._reasonHoverDetail.AutoSize = true;
            this._reasonHoverDetail.ElementName = "Appt Reason";
            this._reasonHoverDetail.ElementValue = "";
            this._reasonHoverDetail.Location = new System.Drawing.Point(1, 1);
            this._reasonHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._reasonHoverDetail.Name = "_reasonHoverDetail";
            this._reasonHoverDetail.Size = new System.Drawing.Size(202, 15);
            this._reasonHoverDetail.TabIndex = 1;
            // 
            // _dateHoverDetail
            // 
            this._dateHoverDetail.AutoSize = true;
            this._dateHoverDetail.ElementName = "Date";
            this._dateHoverDetail.ElementValue = "";
            this._dateHoverDetail.Location = new System.Drawing.Point(1, 18);
            this._dateHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._dateHoverDetail.Name = "_dateHoverDetail";
            this._dateHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._dateHoverDetail.TabIndex = 3;
            // 
            // _timeHoverDetail
            // 
            this._timeHoverDetail.AutoSize = true;
            this._timeHoverDetail.ElementName = "ApptTime";
            this._timeHoverDetail.ElementValue = "";
            this._timeHoverDetail.Location = new System.Drawing.Point(1, 35);
            this._timeHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._timeHoverDetail.Name = "_timeHoverDetail";
            this._timeHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._timeHoverDetail.TabIndex = 4;
            // 
            // _providerHoverDetail
            // 
            this._providerHoverDetail.AutoSize = true;
            this._providerHoverDetail.ElementName = "Provider:";
            this._providerHoverDetail.ElementValue = "";
            this._providerHoverDetail.Location = new System.Drawing.Point(1, 52);
            this._providerHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._providerHoverDetail.Name = "_providerHoverDetail";
            this._providerHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._providerHoverDetail.TabIndex = 5;
            // 
            // _addlProvHoverDetail
            // 
            this._addlProvHoverDetail.AutoSize = true;
            this._addlProvHoverDetail.ElementName = "Addl Provider";
            this._addlProvHoverDetail.ElementValue = "";
            this._addlProvHoverDetail.Location = new System.Drawing.Point(1, 69);
            this._addlProvHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._addlProvHoverDetail.Name = "_addlProvHoverDetail";
            this._addlProvHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._addlProvHoverDetail.TabIndex = 6;
            // 
            // _staffHoverDetail
            // 
            this._staffHoverDetail.AutoSize = true;
            this._staffHoverDetail.ElementName = "Staff";
            this._staffHoverDetail.ElementValue = "";
            this._staffHoverDetail.Location = new System.Drawing.Point(1, 86);
            this._staffHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._staffHoverDetail.Name = "_staffHoverDetail";
            this._staffHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._staffHoverDetail.TabIndex = 7;
            // 
            // _operatoryHoverDetail
            // 
            this._operatoryHoverDetail.AutoSize = true;
            this._operatoryHoverDetail.ElementName = "Operatory";
            this._operatoryHoverDetail.ElementValue = "";
            this._operatoryHoverDetail.Location = new System.Drawing.Point(1, 103);
            this._operatoryHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._operatoryHoverDetail.Name = "_operatoryHoverDetail";
            this._operatoryHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._operatoryHoverDetail.TabIndex = 8;
            // 
            // _amountHoverDetail
            // 
            this._amountHoverDetail.AutoSize = true;
            this._amountHoverDetail.ElementName = "Amount";
            this._amountHoverDetail.ElementValue = "";
            this._amountHoverDetail.Location = new System.Drawing.Point(1, 120);
            this._amountHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._amountHoverDetail.Name = "_amountHoverDetail";
            this._amountHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._amountHoverDetail.TabIndex = 9;
            // 
            // _apptTypeHoverDetail
            // 
            this._apptTypeHoverDetail.AutoSize = true;
            this._apptTypeHoverDetail.ElementName = "Appt Type";
            this._apptTypeHoverDetail.ElementValue = "";
            this._apptTypeHoverDetail.Location = new System.Drawing.Point(1, 137);
            this._apptTypeHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._apptTypeHoverDetail.Name = "_apptTypeHoverDetail";
            this._apptTypeHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._apptTypeHoverDetail.TabIndex = 10;
            // 
            // _scheduleTypeHoverDetail
            // 
            this._scheduleTypeHoverDetail.AutoSize = true;
            this._scheduleTypeHoverDetail.ElementName = "Schedule";
            this._scheduleTypeHoverDetail.ElementValue = "";
            this._scheduleTypeHoverDetail.Location = new System.Drawing.Point(1, 154);
            this._scheduleTypeHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._scheduleTypeHoverDetail.Name = "_scheduleTypeHoverDetail";
            this._scheduleTypeHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._scheduleTypeHoverDetail.TabIndex = 11;
            // 
            // _statusHoverDetail
            // 
            this._statusHoverDetail.AutoSize = true;
            this._statusHoverDetail.ElementName = "Status";
            this._statusHoverDetail.ElementValue = "";
            this._statusHoverDetail.Location = new System.Drawing.Point(1, 171);
            this._statusHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._statusHoverDetail.Name = "_statusHoverDetail";
            this._statusHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._statusHoverDetail.TabIndex = 12;
            // 
            // _homePhoneHoverDetail
            // 
            this._homePhoneHoverDetail.AutoSize = true;
            this._homePhoneHoverDetail.ElementName = "Home Phone";
            this._homePhoneHoverDetail.ElementValue = "";
            this._homePhoneHoverDetail.Location = new System.Drawing.Point(1, 188);
            this._homePhoneHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._homePhoneHoverDetail.Name = "_homePhoneHoverDetail";
            this._homePhoneHoverDetail.Size = new System.Drawing.Size(200, 15);
            this._homePhoneHoverDetail.TabIndex = 13;
            // 
            // _workPhoneHoverDetail
            // 
            this._workPhoneHoverDetail.AutoSize = true;
            this._workPhoneHoverDetail.ElementName = "Work Phone";
            this._workPhoneHoverDetail.ElementValue = "";
            this._workPhoneHoverDetail.Location = new System.Drawing.Point(205, 1);
            this._workPhoneHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._workPhoneHoverDetail.Name = "_workPhoneHoverDetail";
            this._workPhoneHoverDetail.Size = new System.Drawing.Size(240, 15);
            this._workPhoneHoverDetail.TabIndex = 14;
            // 
            // _mobilePhoneHoverDetail
            // 
            this._mobilePhoneHoverDetail.AutoSize = true;
            this._mobilePhoneHoverDetail.ElementName = "Mobile Phone";
            this._mobilePhoneHoverDetail.ElementValue = "";
            this._mobilePhoneHoverDetail.Location = new System.Drawing.Point(205, 18);
            this._mobilePhoneHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._mobilePhoneHoverDetail.Name = "_mobilePhoneHoverDetail";
            this._mobilePhoneHoverDetail.Size = new System.Drawing.Size(240, 15);
            this._mobilePhoneHoverDetail.TabIndex = 15;
            // 
            // _emailHoverDetail
            // 
            this._emailHoverDetail.AutoSize = true;
            this._emailHoverDetail.ElementName = "Email";
            this._emailHoverDetail.ElementValue = "";
            this._emailHoverDetail.Location = new System.Drawing.Point(205, 35);
            this._emailHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._emailHoverDetail.Name = "_emailHoverDetail";
            this._emailHoverDetail.Size = new System.Drawing.Size(255, 15);
            this._emailHoverDetail.TabIndex = 16;
            // 
            // _chartNumHoverDetail
            // 
            this._chartNumHoverDetail.AutoSize = true;
            this._chartNumHoverDetail.ElementName = "Chart #";
            this._chartNumHoverDetail.ElementValue = "";
            this._chartNumHoverDetail.Location = new System.Drawing.Point(205, 52);
            this._chartNumHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._chartNumHoverDetail.Name = "_chartNumHoverDetail";
            this._chartNumHoverDetail.Size = new System.Drawing.Size(240, 15);
            this._chartNumHoverDetail.TabIndex = 17;
            // 
            // _eligibilityStatusHD
            // 
            this._eligibilityStatusHD.AutoSize = true;
            this._eligibilityStatusHD.ElementName = "Eligibility Status";
            this._eligibilityStatusHD.ElementValue = "";
            this._eligibilityStatusHD.Location = new System.Drawing.Point(205, 69);
            this._eligibilityStatusHD.Margin = new System.Windows.Forms.Padding(1);
            this._eligibilityStatusHD.Name = "_eligibilityStatusHD";
            this._eligibilityStatusHD.Size = new System.Drawing.Size(240, 15);
            this._eligibilityStatusHD.TabIndex = 18;
            // 
            // _eligibilityExpHD
            // 
            this._eligibilityExpHD.AutoSize = true;
            this._eligibilityExpHD.ElementName = "Eligibility Exp";
            this._eligibilityExpHD.ElementValue = "";
            this._eligibilityExpHD.Location = new System.Drawing.Point(205, 86);
            this._eligibilityExpHD.Margin = new System.Windows.Forms.Padding(1);
            this._eligibilityExpHD.Name = "_eligibilityExpHD";
            this._eligibilityExpHD.Size = new System.Drawing.Size(240, 15);
            this._eligibilityExpHD.TabIndex = 19;
            // 
            // _insPlanHoverDetail
            // 
            this._insPlanHoverDetail.AutoSize = true;
            this._insPlanHoverDetail.ElementName = "Insurance Plan";
            this._insPlanHoverDetail.ElementValue = "";
            this._insPlanHoverDetail.Location = new System.Drawing.Point(205, 103);
            this._insPlanHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._insPlanHoverDetail.Name = "_insPlanHoverDetail";
            this._insPlanHoverDetail.Size = new System.Drawing.Size(255, 15);
            this._insPlanHoverDetail.TabIndex = 20;
            // 
            // _refByHoverDetail
            // 
            this._refByHoverDetail.AutoSize = true;
            this._refByHoverDetail.ElementName = "Referred By";
            this._refByHoverDetail.ElementValue = "";
            this._refByHoverDetail.Location = new System.Drawing.Point(205, 120);
            this._refByHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._refByHoverDetail.Name = "_refByHoverDetail";
            this._refByHoverDetail.Size = new System.Drawing.Size(250, 15);
            this._refByHoverDetail.TabIndex = 21;
            // 
            // _SSNHoverDetail
            // 
            this._SSNHoverDetail.AutoSize = true;
            this._SSNHoverDetail.ElementName = "SSN";
            this._SSNHoverDetail.ElementValue = "";
            this._SSNHoverDetail.Location = new System.Drawing.Point(205, 137);
            this._SSNHoverDetail.Margin = new System.Windows.Forms.Padding(1);
            this._SSNHoverDetail.Name = "_SSNHoverDetail";
            this._SSNHoverDetail.Size = new System.Drawing.Size(240, 15);
            this._SSNHoverDetail.TabIndex = 0;
            // 
            // _accountBalanceHD
            // 
            this._accountBalanceHD.AutoSize = true;
            this._accountBalanceHD.ElementName = "Account Balance";
            this._accountBalanceHD.ElementValue = "";
            this._accountBalanceHD.Location = new System.Drawing.Point(205, 154);
            this._accountBalanceHD.Margin = new System.Windows.Forms.Padding(1);
            this._accountBalanceHD.Name = "_accountBalanceHD";
            this._accountBalanceHD.Size = new System.Drawing.Size(240, 15);
            this._accountBalanceHD.TabIndex = 22;
            // 
            // _createdDate
            // 
            this._createdDate.AutoSize = true;
            this._createdDate.ElementName = "Created";
            this._createdDate.ElementValue = "";
            this._createdDate.Location = new System.Drawing.Point(205, 171);
            this._createdDate.Margin = new System.Windows.Forms.Padding(1);
            this._createdDate.Name = "_createdDate";
            this._createdDate.Size = new System.Drawing.Size(240, 15);
            this._createdDate.TabIndex = 23;
            // 
            // _createdByUser
            // 
            this._createdByUser.AutoSize = true;
            this._createdByUser.ElementName = "Created by";
            this._createdByUser.ElementValue = "";
            this._createdByUser.Location = new System.Drawing.Point(205, 188);
            this._createdByUser.Margin = new System.Windows.Forms.Padding(1);
            this._createdByUser.Name = "_createdByUser";
            this._createdByUser.Size = new System.Drawing.Size(240, 15);
            this._createdByUser.TabIndex = 24;
            // 
            // _patientNameLabel
            // 
            this._patientNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._patientNameLabel.Font = new System.Drawing.Font("Arial Unicode MS", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._patientNameLabel.Location = new System.Drawing.Point(2, 2);
            this._patientNameLabel.Margin = new System.Windows.Forms.Padding(3);
            this._patientNameLabel.Name = "_patientNameLabel";
            this._patientNameLabel.Size = new System.Drawing.Size(573, 29);
            this._patientNameLabel.TabIndex = 2;
            this._patientNameLabel.Text = "Patient Name";
            this._patientNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _apptNoteLabel
            // 
            this._apptNoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._apptNoteLabel.AutoEllipsis = true;
            this._apptNoteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._apptNoteLabel.ImeMode = System.Windows.Forms.ImeMode.Off;
            this._apptNoteLabel.Location = new System.Drawing.Point(10, 256);
            this._apptNoteLabel.Name = "_apptNoteLabel";
            this._apptNoteLabel.Size = new System.Drawing.Size(556, 50);
            this._apptNoteLabel.TabIndex = 3;
            this._apptNoteLabel.Text = "No Note";
            // 
            // _hoverWindowPortrait
            // 
            this._hoverWindowPortrait.Birthdate = "birthdate";
            this._hoverWindowPortrait.Location = new System.Drawing.Point(5, 37);
            this._hoverWindowPortrait.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this._hoverWindowPortrait.Name = "_hoverWindowPortrait";
            this._hoverWindowPortrait.ShowAge = true;
            this._hoverWindowPortrait.ShowBirthdate = true;
            this._hoverWindowPortrait.ShowPhoto = true;
            this._hoverWindowPortrait.Size = new System.Drawing.Size(105, 186);
            this._hoverWindowPortrait.TabIndex = 0;
            // 
            // ApptListViewPreview
            // 
            this.AutoScroll = true;
            this.Controls.Add(this._hoverWindowPortrait);
            this.Controls.Add(this._apptNoteLabel);
            this.Controls.Add(this._flowLayoutPanel);
            this.Controls.Add(this._patientNameLabel);
            this.DoubleBuffered = true;
            this.Name = "ApptListViewPreview";
            this.Size = new System.Drawing.Size(579, 315);
            this.SizeChanged += new System.EventHandler(this.ApptListViewPreview_SizeChanged);
            this._flowLayoutPanel.ResumeLayout(false);
            this._flowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
