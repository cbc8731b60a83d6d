/*
 * Shows one patient record in a preview pane and fills it in two stages. SetDataObject loads the
 * record, ClearData resets every field to placeholder text, and FillData fills the fields that
 * come straight from the record, then drops a marker into waitingCalls. A scheduler worker wakes
 * about every 100 ms; when it finds a marker and the loader worker is idle, it starts the loader,
 * and when the loader is still busy, it asks it to cancel. The loader gathers family, employer,
 * insurance, next appointment and notes off the UI thread, and its completion handler passes each
 * result to a Populate method that marshals itself onto the UI thread. The family combo and the
 * link labels raise OnRequestNewPreview so the host can show another record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Rallato.POAssist.eDexEntities;
using eDex.Common;
using eDex.DataRecords;
using eDex.HelperForms;
using eDex.Controls;
using Rallato.Common.eDexEntities;
using Rallato.Common;
using Rallato.POAssist;
using Rallato.Shared.UIPOAssist;

using ContactCategory = Rallato.POAssist.eDexEntities.ContactCategory;
using Patient = Rallato.Common.Patient;

namespace eDex
{
    public partial class PatientInfoControl : UserControl, IPreviewControl
    {
       #region Private vars
        /// <summary>
        /// Filter passed to SetDataObject, used to turn a patient status or a well-known category
        /// ID into a category when asking the host for a new preview. It is null until the first
        /// SetDataObject, and then FindCatByPatientStatus returns null.
        /// </summary>
        private Filter _filter;
        /// <summary>
        /// Record currently shown. It is null until SetDataObject runs, so GetDBID returns null and
        /// HasSelection returns false before then.
        /// </summary>
        private IRoloListDisplayable _data;
        /// <summary>
        /// Loader for the slow data. Only the scheduler starts it, and it stops early at its
        /// checkpoints when cancelled.
        /// </summary>
        private BackgroundWorker _bw_LoadMoreData = new BackgroundWorker();
        /// <summary>
        /// Scheduler that never stops: its completion handler starts it again each time it
        /// finishes.
        /// </summary>
        private BackgroundWorker _bw_ScheduleAsync = new BackgroundWorker();
        /// <summary>
        /// Pending-load markers. Only the count matters, not the contents. FillData adds a marker
        /// on the UI thread, and the scheduler clears the list from a pool thread.
        /// </summary>
        private List<Object> waitingCalls = new List<Object>();

        /// <summary>
        /// String form of the patient's DBID, passed to the module launchers. It is empty between
        /// ClearData and FillData.
        /// </summary>
        private  string PatientGUID = String.Empty;
        /// <summary>
        /// Map from appointment status code to its description, filled by PopulateApptInfo. The
        /// confirm combo's handler reads it, and that handler is attached only after the map has
        /// been set.
        /// </summary>
        private Dictionary<int, string>  apptStatusCodes;

        /// <summary>
        /// Images of 128x128, indexed by a contact category's ImageIndex, used for the faded
        /// fallback picture when the patient has none.
        /// </summary>
        private ImageList imgList = HelperFunction.GenerateList(new Size(128, 128));

        #endregion
	
        /// <summary>
        /// Primary selects the primary labels. Any other value, Tertiary included, selects the
        /// secondary labels in PopulateInsuranceLabel.
        /// </summary>
        private enum InsurancePosition
        {
            Primary = 1,
            Secondary = 2,
            Tertiary = 3
        }
	

        /// <summary>
        /// Builds the designer controls, replaces the designer's SSN caption and sets up tooltips.
        /// It then starts the scheduler loop at once, so polling runs for the whole life of the
        /// control, even before any patient is set.
        /// </summary>
        public PatientInfoControl()
        {
            InitializeComponent();

            // The caption for the tax ID is region specific, so it overrides the designer's "SSN:"
            // text.
            _ssnLabel.Text = RegionSpecificStringGetter.GetTINString(true);
            this.DoubleBuffered = true;
            // Double buffering reduces flicker when ClearData and FillData change many labels in
            // one pass.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            ToolTip ToolTip = new ToolTip();
            // Setting AutomaticDelay also sets InitialDelay, ReshowDelay and AutoPopDelay (ten
            // times, so 50000 ms). The next two lines then lower only the show and reshow delays
            // to 500 ms.
            ToolTip.AutomaticDelay = 5000;
            ToolTip.InitialDelay = 500;
            ToolTip.ReshowDelay = 500;
            ToolTip.SetToolTip(this.confirmBtn, "Select appointment status that should be applied");
            ToolTip.SetToolTip(this.openApptBookbyIDbtn, "Open Appointment Book to appointment");
            ToolTip.SetToolTip(this.EmployerLinkLabel, "Click to open Employer information");
            ToolTip.SetToolTip(this.PrimInsLabel, "Click to open Insurance information");
            ToolTip.SetToolTip(this.SecInsLinkLabel, "Click to open Insurance information");
            ToolTip.SetToolTip(this.PatientsNameCombo, "Show information for other family members");


            _bw_ScheduleAsync.DoWork += _bw_ScheduleAsync_DoWork;
            _bw_ScheduleAsync.RunWorkerCompleted += _bw_ScheduleAsync_RunWorkerCompleted;

            // This first run starts the polling loop, and each completion restarts it.
            _bw_ScheduleAsync.RunWorkerAsync();   // schedule a long wait; 

            // Cancellation support is required because the scheduler calls CancelAsync when a new
            // patient arrives while a load is still running.
            _bw_LoadMoreData.WorkerSupportsCancellation = true;
            _bw_LoadMoreData.DoWork += _bw_DoWork;
            _bw_LoadMoreData.RunWorkerCompleted += _bw_RunWorkerCompleted;
        }

        /// <summary>
        /// Starts the next wait as soon as the last one ends. Nothing here checks for errors or
        /// cancellation, so the loop keeps going.
        /// </summary>
        private void _bw_ScheduleAsync_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // schedule a wait

            _bw_ScheduleAsync.RunWorkerAsync();
            
        }

        /// <summary>
        /// Runs on a pool thread. Each pass sleeps 100 ms, then decides whether a queued load can
        /// start.
        /// </summary>
        private void _bw_ScheduleAsync_DoWork(object sender, DoWorkEventArgs e)
        {
            // wait and every so often check to see if there are actions

            Thread.Sleep(100);


            // if there is a waiting call, let it run.
            if (waitingCalls.Count > 0)
            {
                // Example: the user switches from patient A to B while A's load is running. B's
                // marker sees the loader busy and calls CancelAsync. A's load stops at its next
                // checkpoint and its result is discarded. On a later tick the loader is idle, so
                // the load starts for B, which is now _pat.
                if ( _bw_LoadMoreData.IsBusy == false )
                {
                    // clear the waiting list and start the background
                    _bw_LoadMoreData.RunWorkerAsync();
                    // Cleared only after the start, so a marker is used once. On the cancel path
                    // it stays in the list so that a later tick can retry.
                    waitingCalls.Clear();
                }
                else
                {
                    // This only requests a stop. The loader checks CancellationPending between its
                    // fetches and sets e.Cancel.
                    _bw_LoadMoreData.CancelAsync();
                }
            }
        }
        #region Properties

        /// <summary>
        /// Set to 0 by ClearData and to the patient's ID by SetDataObject.
        /// </summary>
        public int PatId { get; set; }
        /// <summary>
        /// When PatId is 0, returns Undefined without reading _pat, which may still hold the
        /// previous patient or be null.
        /// </summary>
        public Patient.EPatientStatus Status { get { return PatId == 0 ? Patient.EPatientStatus.Undefined : _pat.Status; } }

        /// <summary>
        /// The same object as _data, kept typed as the patient class for the loader and the
        /// handlers.
        /// </summary>
        private PelneroPatient _pat { get; set; }

        #endregion

        /// <summary>
        /// Returns null before any record is set; otherwise returns the GUID string, which is empty
        /// while ClearData has run and FillData has not.
        /// </summary>
        public Object GetDBID()
        {
           if (_data == null)
                return null;

            object dbid = PatientGUID;
            return dbid;
        }

        /// <summary>
        /// Reads the appointment ID directly from the current record.
        /// </summary>
        public string GetNextApptID()
        {
            return (_data as PelneroPatient).ApptID();
        }
       
        /// <summary>
        /// The button handlers launch an outside module for the current patient's GUID and swallow
        /// any exception, so a failed launch leaves the control unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.LaunchApp(EPelneroModule.FamilyFile, PatientGUID); }
            catch { }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.LaunchApp(EPelneroModule.Ledger, PatientGUID); }
            catch { }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.LaunchApp(EPelneroModule.OfficeJournal, PatientGUID); }
            catch { }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.LaunchApp(EPelneroModule.OfficeJournal, PatientGUID); }
            catch { }
        }

        private void button5_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.LaunchApp(EPelneroModule.Perio, PatientGUID); }
            catch { }
        }

        /// <summary>
        /// FillData disables this button for Inactive and Undefined patients.
        /// </summary>
        private void moreInfoButton_Click(object sender, EventArgs e)
        {
            try { RallatoApiWrapper.ShowMoreInformation(PatientGUID); }
            catch { }
        }

        /// <summary>
        /// Fills the fields that come straight from the record, then queues the slow load. The
        /// phone and address lists only add items, so ClearData must have emptied them first.
        /// Returns true on every path.
        /// </summary>
        private bool FillData(PelneroPatient pat)
        {            
            HelperFunction.Trace("Start Fill");
            
            SuspendLayout();
            
            // Contact Methods
            foreach (IPhoneDisplayable phone in pat.PhoneNumbers)
            {
                // Each phone is cast to PhoneData to read its type. Only Home, Mobile, Work and
                // Other are listed.
                PhoneData pd = (PhoneData)phone;
                if (pd.PhoneType == PhoneType.Home)
                    listBox1.Items.Add("Home: " + pd.Number);
                
                if (pd.PhoneType == PhoneType.Mobile)
                    listBox1.Items.Add("Mobile: " + pd.Number);
                
                if (pd.PhoneType == PhoneType.Work)
                    listBox1.Items.Add(String.Format("{0}: {1}",
                                                     "Work", pd.Number));
                if (pd.PhoneType == PhoneType.Other)
                    listBox1.Items.Add("Other: " + pd.Number);
            }
            // Placeholder shown when none of the numbers has one of those four types.
            if (listBox1.Items.Count == 0)
                listBox1.Items.Add("PHONE:");
            // end contact methods

            bDayLabel.Text = pat.BirthDate;
            dLNumLabel.Text = pat.DriversLicense;
            ssnLabel.Text = pat.SSN;

            rPartyNotes.Text = string.Empty;

            // Stored here so the launchers and GetDBID use the new patient's ID.
            PatientGUID = pat.DBID.ToString();

            // The link area starts at 0 with a length taken from the label's pixel width, so the
            // whole address text is clickable.
            emailLbl.Text = pat.Email;
            // add hyperlink
            emailLbl.LinkArea = new LinkArea(0, emailLbl.Size.Width);

            // Blank or null street lines are skipped. Example: City "Springfield", State "IL", Zip
            // "62701" gives "Springfield, IL 62701". If any of the three parts is null, the line
            // stays empty and is skipped.
            IAddressDisplayable address = pat.Address;
            if (address.Street1 != null && address.Street1.Trim() != "")
                AddressBox.Items.Add(address.Street1.Trim());
            if (address.Street2 != null && address.Street2.Trim() != "")
                AddressBox.Items.Add(address.Street2.Trim());
            string citystatezip = string.Empty;
            if (address.City != null && address.State != null && address.Zip != null)
                citystatezip = address.City.Trim() + ", " + address.State.Trim() +
                               " " + address.Zip.Trim();
            // Three empty parts give ",  " (comma, two spaces), which is filtered out here just
            // like the empty string.
            if (citystatezip != ",  " && citystatezip != "")
                AddressBox.Items.Add(citystatezip);
            PatStatusLbl.Text = pat.Status.ToString();

            appendPatNoteBtn.Enabled = true;
            moreInfoButton.Enabled = true;

            // Inactive and Undefined patients get a read-only view: no note appending and no
            // more-info launch.
            if ( pat.Status == Patient.EPatientStatus.Inactive ||  pat.Status == Patient.EPatientStatus.Undefined)
            {
                appendPatNoteBtn.Enabled = false;
                moreInfoButton.Enabled = false;
            }


            HelperFunction.Trace("Get Pat Picture");
            // The picture is requested at the picture box's size. When it is null, the image for
            // the record's contact category is shown at 50% opacity instead.
            Image img = pat.GetPatientPicture(PatientPictureBox.Width, PatientPictureBox.Height);
            if (img != null)
            {
                PatientPictureBox.Image = img;
            }
            else
            {
                ContactCategory imagecc = _data.CType as ContactCategory;
                img = imgList.Images[imagecc.ImageIndex];
                PatientPictureBox.Image = img.SetOpacity(0.50f);
                img.Dispose();
            }
            
            HelperFunction.Trace("Get Pat Picture Done");

            // set the background function to get information that may take long 
            ScheduleNextAsync();

            // Restores the layout that was suspended at the start of this method.
            ResumeLayout(true);
    
            return true;
        }

        /// <summary>
        /// Keeps at most one marker in the list. The string's content is never read; any object
        /// would do.
        /// </summary>
        private void ScheduleNextAsync()
        { 
            if ( waitingCalls.Count > 0)
                waitingCalls.Clear();

            waitingCalls.Add("Get to da choppa!"); // anything will do really
        
        }

        /// <summary>
        /// Binds the family list to the combo. The selection handler is detached during the rebind
        /// so that setting DataSource and SelectedItem does not trigger a preview request.
        /// </summary>
        private void PopulateFamilyMemberCombo(Object list)
        {
            if (this.IsDisposed == true)
                return;

            if (PatientsNameCombo.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { PopulateFamilyMemberCombo(list); }));
                return;
            }

            PatientsNameCombo.SelectedIndexChanged -= PatientsNameCombo_SelectedIndexChanged;
            PatientsNameCombo.DataSource = null;

            PatientsNameCombo.DataSource = list;

            // Name is a property name of the objects being displayed
            PatientsNameCombo.DisplayMember = "Name";
            // Shows the current patient as the selected family member.
            PatientsNameCombo.SelectedItem = _pat;
            PatientsNameCombo.SelectedIndexChanged += PatientsNameCombo_SelectedIndexChanged;

        }

        /// <summary>
        /// Shows the employer's name as an enabled link only when the patient has a valid employer
        /// and the fetched object is not null. Otherwise the link is blanked and disabled.
        /// </summary>
        private void PopulateEmployer(IRoloListDisplayable empObj)
        {
            if (this.IsDisposed == true)
                return;

            if (this.empLabel.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { PopulateEmployer(empObj); }));
                return;
            }

            if (_pat.HasValidEmployer && empObj != null)
            {
                EmployerLinkLabel.Enabled = true;
                EmployerLinkLabel.Text = empObj.Name;
            }
            else
            {
                EmployerLinkLabel.Text = string.Empty;
                EmployerLinkLabel.Enabled = false;            
            }
        }

        /// <summary>
        /// Fills the primary or secondary insurance link. A null insurance object blanks the link
        /// and disables it.
        /// </summary>
        private void PopulateInsuranceLabel(InsurancePosition pos, IRoloListDisplayable insObj)
        {
            if (this.IsDisposed == true)
                return;

            if (this.ins2Label.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { PopulateInsuranceLabel(pos, insObj); }));
                return;
            }

            // logic to figure out which label we are adjusting
            Label thelabel = (pos == InsurancePosition.Primary ? insLabel : ins2Label);
            LinkLabel linklabel = (pos == InsurancePosition.Primary ? PrimInsLabel : SecInsLinkLabel);

            if (insObj != null)
            {
                //Set Insurance Text.
                linklabel.Enabled = true;
                linklabel.Text = insObj.Name;
            }
            else
            {
                linklabel.Enabled = false;
                linklabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// A null tuple means no future appointment, and the confirm combo and book button stay
        /// disabled, as ClearData left them. Otherwise the status descriptions are fetched and
        /// listed, and the appointment's current status is selected. Example: Item2 = 2 maps to its
        /// description, and the combo selects that description's index.
        /// </summary>
        private void PopulateApptInfo(Tuple<string, int> apptdata)
        {
            if (this.IsDisposed == true)
                return;

            if (this.nextAppt.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { PopulateApptInfo(apptdata); }));
                return;
            }

            try
            {
                if(apptdata == null)
                {
                    nextAppt.Text = "No Future Appointment";

                    return;
                }

                nextAppt.Text = apptdata.Item1;
                confirmBtn.Enabled = true;
                openApptBookbyIDbtn.Enabled = true;


                apptStatusCodes = PelneroConnection.GetApptStatusCodeDescriptions();
                PopulatePelneroApptStatusCodes(apptStatusCodes);

                confirmBtn.SelectedIndexChanged -= this.confirmBtn_SelectedIndexChanged;
                try
                {
                    // A missing code throws KeyNotFoundException, and the catch below then leaves
                    // nothing selected. The handler is detached so this selection made by code
                    // does not call ConfirmAppt.
                    confirmBtn.SelectedIndex = confirmBtn.Items.IndexOf(apptStatusCodes[apptdata.Item2]);
                }
                catch
                {
                    confirmBtn.SelectedIndex = -1;
                }
                confirmBtn.SelectedIndexChanged += this.confirmBtn_SelectedIndexChanged;

            }
            catch (Exception e)
            {
                Console.WriteLine("Unable to selected current appt status index : " + e.Message);
            }
        }

        /// <summary>
        /// Keys of the loader's result dictionary. Family is always present; each other key is
        /// added only when its matching flag on the patient holds.
        /// </summary>
        enum LoadDataType
        {
            Family = 1, Employer, NextAppt,  PrimaryIns, SecondayIns
        }
    
        /// <summary>
        /// Runs on a pool thread and fetches each slow item in turn, checking for cancellation
        /// between fetches so that a patient switch stops it early.
        /// </summary>
        private void _bw_DoWork(object sender, DoWorkEventArgs e)
        {   
            // after patient was loaded, move on to getting the rest of the info. Try as fast as you can. 
            Dictionary<LoadDataType, object> data = new Dictionary<LoadDataType, object>();

            // get related information
            data[LoadDataType.Family] = _pat.FamilyMembers();

            if (_bw_LoadMoreData.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            if (_pat.HasValidEmployer == true)
                data[LoadDataType.Employer] = _pat.Employer();

            if (_bw_LoadMoreData.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            if (_pat.HasPrimaryDentalIns == true)
                data[LoadDataType.PrimaryIns] = _pat.PrimInsurance();

            if (_bw_LoadMoreData.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }

            if (_pat.HasSecondaryDentalIns == true)
                data[LoadDataType.SecondayIns] = _pat.SecInsurance();

            if (_bw_LoadMoreData.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            string nextApptID = _pat.ApptID();  
            // A NextAppointmentID of 0 means no appointment, and the key is left out, so the
            // completion handler passes null.
            if (_pat.NextAppointmentID != 0)
                    data[LoadDataType.NextAppt] =_pat.GetApptDate();

            // Called here, before the completion handler's UpdatePatientNote reads PatNote and
            // GuarNote.
            _pat.GetNotes();

            // Points the note control at this patient. Its UI is filled later in the completion
            // handler.
            customNoteControl1.SetSource(ENoteSource.Patient, (int)_pat.PatID, false);

            e.Result = data;
        }

        /// <summary>
        /// Acts only when the load finished without error or cancellation, the control is still
        /// alive and the result has the expected type. A cancelled load leaves the "Loading..."
        /// placeholders until the next load completes.
        /// </summary>
        private void _bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // if our form is disposed get out of this method
            if (e.Error == null && e.Cancelled == false && this.IsDisposed == false &&
                e.Result is Dictionary<LoadDataType, object>)
            {
                Dictionary<LoadDataType, object> data = (Dictionary<LoadDataType, object>)e.Result;


                // Family is always in the dictionary, so no key check is needed.
                PopulateFamilyMemberCombo(data[LoadDataType.Family]);


                if (data.ContainsKey(LoadDataType.Employer) == true)
                    PopulateEmployer((IRoloListDisplayable)data[LoadDataType.Employer]);
                else
                    PopulateEmployer(null);


                if (data.ContainsKey(LoadDataType.PrimaryIns) == true)
                    PopulateInsuranceLabel(InsurancePosition.Primary, 
                                           (IRoloListDisplayable)data[LoadDataType.PrimaryIns]);
                else
                    PopulateInsuranceLabel(InsurancePosition.Primary,null);


                if (data.ContainsKey(LoadDataType.SecondayIns) == true)
                    PopulateInsuranceLabel(InsurancePosition.Secondary, 
                                           (IRoloListDisplayable)data[LoadDataType.SecondayIns]);
                else
                    PopulateInsuranceLabel(InsurancePosition.Secondary, null);

                // Stays null when no appointment was fetched, and PopulateApptInfo then shows "No
                // Future Appointment".
                Tuple<string, int> nextAppt = null;

                //Do I have an Appt?
               if (data.ContainsKey(LoadDataType.NextAppt) == true)
                 {
                    nextAppt = (Tuple<string, int>)data[LoadDataType.NextAppt];
                    // An appointment with empty date text calls nothing, so nextAppt keeps
                    // ClearData's "Loading..." text.
                    if(nextAppt.Item1 != "")
                        PopulateApptInfo(nextAppt);
                 }
                 else
                    PopulateApptInfo(nextAppt);

                
                // Notes are filled last, after the loader's GetNotes call.
                UpdatePatientNote();
                customNoteControl1.PopulateUI();

            }
            
        }

        /// <summary>
        /// Copies the patient and account notes into their boxes. It is also called after a note is
        /// appended, to show the new text.
        /// </summary>
        private void UpdatePatientNote()
        { 
           // notes
            if (this.IsDisposed == true)
                return;

            if (this.pNotesTextBox.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdatePatientNote(); }));
                return;
            }

            pNotesTextBox.Text = _pat.PatNote;
            rPartyNotes.Text = _pat.GuarNote;

        }

        /// <summary>
        /// Adds the descriptions in the order the dictionary's keys come. The confirm handler maps
        /// the selected text back to its code, so with duplicate descriptions the first matching
        /// code wins.
        /// </summary>
        private void PopulatePelneroApptStatusCodes(Dictionary<int,string> apptStatusCodes)
        {
            HelperFunction.Trace("");

            confirmBtn.Items.Clear();
            foreach (int id in apptStatusCodes.Keys)
            { 
                confirmBtn.Items.Add(apptStatusCodes[id]);
            }
        }

        /// <summary>
        /// Resets every field to a placeholder or empty value before FillData runs. It first saves
        /// the note control's content, so the previous patient's edits are written before the
        /// control is cleared.
        /// </summary>
        public void ClearData()
        {
            HelperFunction.Trace("");

            // SuspendLayout is matched by ResumeLayout at the end of this method. FillData calls
            // SuspendLayout and ResumeLayout(true) on its own when it runs afterwards.
            SuspendLayout();

            // save the note before clearing out
            customNoteControl1.Save(false);
            
            // With PatId at 0, Status reports Undefined until SetDataObject sets the new ID.
            PatId = 0;

            // Contact Methods
            listBox1.Items.Clear();

            // The handler is detached so that the placeholder selection does not ask the host for
            // a preview.
            PatientsNameCombo.SelectedIndexChanged -= PatientsNameCombo_SelectedIndexChanged;
            PatientsNameCombo.DataSource = null;
            PatientsNameCombo.Items.Add("Loading Family Members...");
            PatientsNameCombo.SelectedIndex = 0;
            PatientsNameCombo.SelectedIndexChanged += PatientsNameCombo_SelectedIndexChanged;

            bDayLabel.Text = string.Empty;
            dLNumLabel.Text = string.Empty;
            ssnLabel.Text = string.Empty;

            rPartyNotes.Text = string.Empty;
            pNotesTextBox.Text = string.Empty;

            PatientGUID = string.Empty;

            AddressBox.Items.Clear();
            EmployerLinkLabel.Text = "Loading...";
            PrimInsLabel.Text = "Loading...";
            SecInsLinkLabel.Text = "Loading...";

            nextAppt.Text = "Loading...";
            PatStatusLbl.Text = string.Empty;
            emailLbl.Text = string.Empty;
            customNoteControl1.Clear();

            // The confirm combo is left disabled with its handler detached. PopulateApptInfo
            // enables it and reattaches the handler only when there is an appointment.
            confirmBtn.Enabled = false;
            confirmBtn.SelectedIndexChanged -= this.confirmBtn_SelectedIndexChanged;
            confirmBtn.Items.Clear();
            confirmBtn.Items.Add("N/A");
            confirmBtn.SelectedIndex = 0;

            appendPatNoteBtn.Enabled = false;
            openApptBookbyIDbtn.Enabled = false;

            ResumeLayout(false);
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        
        /// <summary>
        /// Returns the filter category whose ID matches the category mapped from the patient
        /// status. Returns null when no filter is set or no category matches.
        /// </summary>
        private ContactCategory FindCatByPatientStatus(Patient.EPatientStatus status)
        {
            if (_filter != null)
            {
                foreach (IRallatoContactCategory cat in _filter.GetCategories(false))
                {
                    ContactCategory temp = (ContactCategory)cat;
                    if (temp.ContactCategoryId == (long)ContactCategory.PatientStatusToCategory(status))
                        return temp;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Picking a family member asks the host to preview that record, then resets the combo to
        /// the current patient. The host's SetDataObject call then replaces the display.
        /// </summary>
        private void PatientsNameCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            HelperFunction.Trace("");

            //If the selected value has changed, we want to display the family member data.
            PelneroPatient pat = (PelneroPatient)PatientsNameCombo.SelectedItem;
            if (pat != null && OnRequestNewPreview != null)
            {
                ContactCategory cat = FindCatByPatientStatus(pat.Status);

                OnRequestNewPreview(pat.DBID, cat);

                // Make the displayed value reflect the current patient
                PatientsNameCombo.SelectedIndexChanged -= PatientsNameCombo_SelectedIndexChanged;
                PatientsNameCombo.SelectedItem = _pat;
                PatientsNameCombo.SelectedIndexChanged += PatientsNameCombo_SelectedIndexChanged;
            }

        }

        /// <summary>
        /// Forces the note control to create its window ahead of use.
        /// </summary>
        public void initPreview()
        {
            customNoteControl1.CreateControl();
        }

        /// <summary>
        /// Two records are treated as the same when their DBID strings are equal and the item is a
        /// PelneroPatient.
        /// </summary>
        public bool HasSelection(IRoloListDisplayable item)
        {
            // Returns false when either side is null, which includes the state before any record
            // has been set.
            if (item != null && _data != null)
            {
                if ( item is eDex.DataRecords.PelneroPatient  && item.DBID.ToString() == _data.DBID.ToString())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only for the patient record type, the one type this control can show.
        /// </summary>
        public bool isType(IRoloListDisplayable item)
        {
            bool retVal = false;
            if ( item is PelneroPatient)
                retVal = true;

            return retVal;
        }

        public event RequestNewPreview OnRequestNewPreview;

        /// <summary>
        /// Loads the record even when it is already shown. When the same record is shown and
        /// forceupdate is false, it returns early. Otherwise it clears the old display (saving its
        /// notes), stores the new record and fills it, which queues the slow load.
        /// </summary>
        public bool SetDataObject(IRoloListDisplayable dataItem, Filter filter, bool forceupdate)
        {

            HelperFunction.Trace("Start Set");

            (dataItem as PelneroPatient).Load(dataItem.DBID.ToString());
            // if we are already displayed don't refresh
            if (HasSelection(dataItem) == true && forceupdate == false)
                return true;

            _data = dataItem;
            _filter = filter;
            
            PelneroPatient pat = (PelneroPatient)dataItem;

            ClearData();
            
            PatId = pat.PatID;
            _pat =(PelneroPatient)_data;

            // send the fill as a delegate as the show method used to be async
            bool retval = FillData((PelneroPatient)_data);
            
            HelperFunction.Trace("Set Complete");
            
            return retval;
        }

        /// <summary>
        /// Asks the host to preview the employer under the well-known Employer category taken from
        /// the current filter.
        /// </summary>
        private void EmployerLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelperFunction.Trace("");
            if (_pat != null && _pat.HasValidEmployer && OnRequestNewPreview != null)
                OnRequestNewPreview(_pat.EmpID, _filter.CategoryById((int)ContactCategory.WellknownCategories.Employer));
        }

        private void SecInsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelperFunction.Trace("");
            // Fetches the secondary insurance again on the UI thread to get its DBID for the
            // preview request.
            if (_pat != null && _pat.HasSecondaryDentalIns && OnRequestNewPreview != null)
                OnRequestNewPreview((int)_pat.SecInsurance().DBID, _filter.CategoryById((int)ContactCategory.WellknownCategories.Insurance));
        }

        private void PrimInsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelperFunction.Trace("");
            if (_pat != null && _pat.HasPrimaryDentalIns && OnRequestNewPreview != null)
                OnRequestNewPreview((int)_pat.PrimInsurance().DBID, _filter.CategoryById((int)ContactCategory.WellknownCategories.Insurance));
        }

        /// <summary>
        /// Opens the journal entry form for the current patient's DBID cast to a string.
        /// </summary>
        private void ojContactButton_Click(object sender, EventArgs e)
        {
            HelperFunction.Trace("");
            AddOfficeJournalForm.Launch((string)_pat.DBID);
        }

        /// <summary>
        /// Maps the selected description back to its status code, taking the first match. Example:
        /// selecting the text stored under code 3 sends 3. If no description matches, 2 is sent. A
        /// false result from ConfirmAppt shows an error box.
        /// </summary>
        private void confirmBtn_SelectedIndexChanged(object sender, EventArgs e)
        {
            HelperFunction.Trace("");

            int new_status = 2;
            foreach (int codeID in apptStatusCodes.Keys)
            {
                if (apptStatusCodes[codeID] == (string)confirmBtn.SelectedItem)
                {
                    new_status = codeID;
                    break;
                }
            }


            if ((_data as PelneroPatient).ConfirmAppt(new_status) != true)
                MessageBox.Show("Error encountered confirming appointment","eDex",MessageBoxButtons.OK);
        }


        /// <summary>
        /// Converts the appointment ID to an int and opens the appointment book there. Conversion
        /// or launch failures are swallowed.
        /// </summary>
        private void openApptBookbyIDbtn_Click(object sender, EventArgs e)
        {
            HelperFunction.Trace("");

            try
            {
                RallatoApiWrapper.LaunchAppointBookForAppt(
                    Convert.ToInt32((_data as PelneroPatient).ApptID()));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the append dialog titled with the patient's name. Only non-blank text confirmed
        /// with OK is appended, after a line break so that it starts on its own line. A successful
        /// append refreshes the note boxes.
        /// </summary>
        private void appendPatNoteBtn_Click(object sender, EventArgs e)
        {
            HelperFunction.Trace("");

            AppendPatientNote apn = new AppendPatientNote();
            apn.Text = "Append Patient Note - " + this._data.Name;
            DialogResult dr = apn.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if (!string.IsNullOrWhiteSpace(apn.textBox1.Text))
                {
                    //append note to end of existing
                    if ((_data as PelneroPatient).AppendPatientNote("\r\n" + apn.textBox1.Text))
                    {
                        this.UpdatePatientNote();
                    }
                    else
                    {
                        MessageBox.Show("An error was encountered while appending patient note. Try again later.", "eDex", MessageBoxButtons.OK);        
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while the email label is blank. Otherwise it starts an email for the
        /// patient built from PatId. An exception whose message says no application is associated
        /// gets a hint to set a default email client; any other exception is shown with its
        /// message.
        /// </summary>
        private void emailLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            HelperFunction.Trace("");

            if (emailLbl.Text.Trim() != "")
            {
                try
                {
                    PatientSendEMail.SendPatientEMail(new Rallato.POAssist.Patient(this.PatId), EPelneroModule.InvalidModule, false, 0);
                }
                catch (Exception ex)
                {
                    if (ex.Message == "No application is associated with the specified file for this operation")
                    {
                        MessageBox.Show("It appears that Outlook (or a compatible email software) is not currently installed.  Please ensure you have a default Windows email client specified and try again.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        MessageBox.Show("An unknown error has occured while trying to send email.  Please ensure you can send email in your default email client and try again.\n" + ex.Message, "eDex", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }
    }
}
