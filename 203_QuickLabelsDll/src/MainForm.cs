/*
 * Shows the quick label records in a list, lets the user preview, set up and print them for one
 * patient, and prints a referral label with no interaction in silent mode. On load the form
 * selects the patient, sets the default-label visibility flags from that patient's data, and fills
 * the list in the order saved in the registry. Printing sends each chosen record's text through a
 * TokenParser, loads the result into a hidden rich text control and prints it through
 * printDocument1 on a printer taken from the registry settings. When a second instance starts, its
 * command line can switch this form to another patient or appointment, and the same select,
 * set-flags and fill steps run again. Several choices are stored as application settings under
 * "Report", such as sort order, printers, offsets and the do-not-close choice.
 */
using Pelnero.SingleInstance;
using Rallato.Common.Security;
using Rallato.PORep;
using Rallato.PORep.QuickLabel;
using Rallato.PORep.Referral;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuickLabelsDll
{
    /// <summary>
    /// The hosting code sets the public properties before the form loads. Load reads PatientId,
    /// AppointmentId, ReferralActsId and RunSilentMode, and later code reads them again.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        public ELabelType LabelType { get; set; }

        /// <summary>
        /// The patient whose data fills the label tokens. Load and a second instance's "/ID" or
        /// "/AID" argument set it.
        /// </summary>
        public int PatientId { get; set; }
        /// <summary>
        /// Zero means no appointment. Non-zero shows the appointment reminder default label and is
        /// passed to the parser, preview and setup dialogs.
        /// </summary>
        public int AppointmentId { get; set; }
        /// <summary>
        /// Used only in silent mode, where Load passes it to PrintButtonClick to choose and fill a
        /// referral label.
        /// </summary>
        public int ReferralActsId { get; set; }

        /// <summary>
        /// When true, Load hides the form, prints one referral label and closes. It skips the list
        /// and the patient selection.
        /// </summary>
        public bool RunSilentMode { get; set; }

        /// <summary>
        /// One Patient instance that is re-selected in place. The parser, preview and setup dialogs
        /// all get this same object, so after Select they see the new patient.
        /// </summary>
        private readonly Patient _selectedPatient = new Patient();

        /// <summary>
        /// The first column's designer width, captured in Load before the list is first filled.
        /// PopulateListView narrows the column from this width when a scroll bar appears.
        /// </summary>
        private int _columnWidth;
        /// <summary>
        /// Character position reached in HiddenRTF while printing. BeginPrint resets it, and each
        /// PrintPage continues from it.
        /// </summary>
        private int _checkPrint;

        /// <summary>
        /// Flags that decide which default labels PopulateListView shows for the current patient
        /// and appointment. SetShowDefaultLabels fills them.
        /// </summary>
        private readonly ShowDefaultLabels _showDefaults = new ShowDefaultLabels();
        private System.ComponentModel.IContainer components;
        private ListViewEditCtl listView1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button PrinterSetupButton;
        private System.Windows.Forms.Button PrintButton;
        private System.Windows.Forms.Button SetupButton;
        private System.Windows.Forms.Button PreviewButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox DoNotCloseCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Drawing.Printing.PrintDocument printDocument1;
        /// <summary>
        /// A hidden control that holds the parsed label as RTF. Its contents are what
        /// printDocument1 draws on the page.
        /// </summary>
        private RichTextBoxPrintCtrl HiddenRTF;

        /// <summary>
        /// Win32 call returning the last active popup owned by a window. It returns the window
        /// itself when there is no such popup.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetLastActivePopup(IntPtr hWnd);

        /// <summary>
        /// The subscription lets a second launch of the program re-target this form, not open a new
        /// one.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            Pelnero.SingleInstance.InstanceEnforcer.Enforcer.NextInstanceStarted += Enforcer_NextInstanceStarted;
        }

        private void Enforcer_NextInstanceStarted(NextInstanceStartedEventArgs e)
        {
            // Someone just tried to start a second instance of the application --
            // it doesn't let itself, but it broadcasts this notification.

            // The GetLastActivePopup() call here gives the window handle of the last
            // active popup window of our main window.  If that window is modal,
            // the command line of the new instance is not applied.
            IntPtr h = GetLastActivePopup(this.Handle);
            // A zero handle means the call failed, so the form neither changes nor comes to the
            // front.
            if (IntPtr.Zero != h)
            {
                // FromHandle returns null for a window that is not a WinForms control in this
                // process. In that case the command line is ignored, but the form still comes to
                // the front.
                Control c = Control.FromHandle(h);
                if (null != c)
                {
                    bool dialogOpen = false;

                    // Has a modal dialog opened from top-level window in current thread..?
                    for (; c != null; c = c.Parent)
                    {
                        if (c is Form && (c as Form).Modal)
                        {
                            // The walk goes up the Parent chain from the popup. Any modal Form
                            // found there blocks the switch, so a dialog such as Setup or Preview
                            // is never left showing data for a patient who has just been replaced.
                            dialogOpen = true;
                            break;
                        }
                    }

                    if (dialogOpen == false)
                    {
                        // A true result means PatientId or AppointmentId changed. The patient is
                        // then reloaded, and the flags are recomputed before the list is rebuilt,
                        // because PopulateListView reads them.
                        if (ProcessCommandLine(e.args))
                        {
                            _selectedPatient.Select(PatientId);
                            Text = "Quick Labels - " + _selectedPatient.Name_LFMP_PRIVACY;

                            SetShowDefaultLabels();
                            PopulateListView();
                        }
                    }
                }
                // Runs whenever the handle was non-zero, even if the command line was ignored or a
                // modal dialog was open.
                this.BringToFront();
            }
        }


        #region Command line processing

        /// <summary>
        /// Scans the arguments from last to first, and the first one that begins with "/AID" or
        /// "/ID" (any case) decides the result. The break after either branch means no earlier
        /// argument is looked at. It returns true only when the id really changed. For example,
        /// with PatientId 7, the arguments { "/ID42" } give PatientId 42, AppointmentId 0 and true,
        /// while "/ID7" gives false. A bare "/AID" or a non-numeric suffix fails Convert.ToInt32
        /// and is treated as no change.
        /// </summary>
        private bool ProcessCommandLine(string[] args)
        {
            int i = args.Length;
            while (i-- > 0)
            {
                string argString = args[i].Trim();

                // "/AID" is tested before "/ID". An appointment argument can never match the "/ID"
                // prefix, because its second character is 'A'.
                if (string.Compare("/AID", 0, argString, 0, 4, true, CultureInfo.InvariantCulture) == 0)
                {
                    try
                    {
                        int pAID = Convert.ToInt32(argString.Substring(4));
                        if (pAID != 0)
                        {
                            // The ApptRecord is loaded before the equality test. Only its
                            // PatientId is used, and only when the appointment differs from the
                            // current one.
                            ApptRecord ar = new ApptRecord(pAID);
                            if (AppointmentId != pAID)
                            {
                                AppointmentId = pAID;
                                PatientId = ar.PatientId;
                                return true;
                            }
                        }
                        else
                        {
                            // An id of zero shows this message and then leaves through the break
                            // with false.
                            MessageBox.Show("Invalid Appointment record", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch
                    {
                        //If there is an error, just continue on and ignore
                        Console.WriteLine("Unable to parse command line");
                        return false;
                    }
                    break;
                }

                if (string.Compare("/ID", 0, argString, 0, 3, true, CultureInfo.InvariantCulture) == 0)
                {
                    try
                    {
                        int pId = Convert.ToInt32(argString.Substring(3));
                        // A different patient clears AppointmentId. The old appointment's reminder
                        // label would otherwise stay listed for the new patient.
                        if (pId != 0 && pId != PatientId)
                        {
                            AppointmentId = 0;
                            PatientId = pId;
                            return true;
                        }
                    }
                    catch
                    {
                        //If there is an error, just continue on and ignore
                        Console.WriteLine("Unable to parse command line");
                    }
                    break;
                }
            }
            return false;
        }

        #endregion



        private void RefreshListView()
        {
            PopulateListView();
        }

        /// <summary>
        /// Opens setup only for users with the QuickLabels right. The selected item's Text carries
        /// the "* " or two-space prefix added in PopulateListView. The list is rebuilt after the
        /// dialog closes, because setup may change records.
        /// </summary>
        private void SetupButton_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.QuickLabels))
            {
                SetupQuickLabelsForm form = new SetupQuickLabelsForm();

                form.Patient = _selectedPatient;
                form.AppointmentId = AppointmentId;
                if (listView1.SelectedItems.Count > 0)
                    form.SelectedLabelName = listView1.SelectedItems[0].Text;
                form.ShowDialog();

                RefreshListView();

                listView1.Focus();
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Silent mode prints without selecting the patient or filling the list.
            // PrintButtonClick closes the form itself on that path.
            if (RunSilentMode)
            {
                Hide();
                PrintButtonClick(ReferralActsId);
            }
            else
            {
                // Must run before the first PopulateListView, which may narrow the column.
                _columnWidth = listView1.Columns[0].Width;

                _selectedPatient.Select(PatientId);
                Text = "Quick Labels - " + _selectedPatient.Name_LFMP_PRIVACY;

                // The order matters here. The patient must be selected before the flags are set,
                // and the flags must be set before the list is filled.
                SetShowDefaultLabels();
                PopulateListView();

                // Setting Checked here also raises CheckedChanged, which writes the same value
                // back to the settings.
                if (RegFuncs.GetAppSettingsInt("Report", "DoNotClose", (uint)0) == 1)
                {
                    DoNotCloseCheckBox.Checked = true;
                }
                else
                {
                    DoNotCloseCheckBox.Checked = false;
                }

                // Check to see if default labels have been updated & set updated flag
                CheckUpdateDefaultLabels();
            }
        }

        /// <summary>
        /// The flag defaults to "needed" when it is absent, so the default templates are rewritten
        /// once. Writing "not_needed" afterwards stops that from happening again on later loads.
        /// </summary>
        private void CheckUpdateDefaultLabels()
        {
            if (RegFuncs.GetInfString("QUICKLABELS", "QL_Def_Update", "needed") == "needed")
            {
                UpdateDefaultLabels();
                RegFuncs.WriteInfString("QUICKLABELS", "QL_Def_Update", "not_needed");
            }
        }

        /// <summary>
        /// Overwrites the RTF text of default records whose name matches one of the cases below,
        /// and saves each one with Update. Non-default records and default records with other names
        /// are left as they are. The templates use &lt;&lt;Name&gt;&gt; placeholders that
        /// TokenParser fills at print or preview time. The list is rebuilt afterwards because Load
        /// has already filled it from the old records.
        /// </summary>
        private void UpdateDefaultLabels()
        {
            EntityCollection<QuickLabelRecord> defaultLabels = EntityCollection<QuickLabelRecord>.LoadAll();
            if (defaultLabels.Count > 0)
            {
                foreach (QuickLabelRecord qlRecord in defaultLabels)
                {
                    if (qlRecord.IsDefault)
                    {
                        switch (qlRecord.LabelName)
                        {
                            case "Patient Mailing Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<FName>> <<MI>> <<LName>>\cf3\par
\cf1 <<Street>>\cf3\par
\cf1 <<Street2>>\cf3\par
\cf1 <<City>>\cf3 , \cf1 <<State>>\cf3  \cf1 <<Zip>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Guarantor Mailing Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<Guar_FName>>\cf3  \cf1 <<Guar_MI>>\cf3  \cf1 <<Guar_LName>>\cf3\par
\cf1 <<Guar_Street>>\cf3\par
\cf1 <<Guar_Street2>>\cf3\par
\cf1 <<Guar_City>>\cf3 , \cf1 <<Guar_State>>\cf3  \cf1 <<Guar_Zip>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Patient Chart Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<LName>>, <<FName>> <<MI>>\cf3\par
\cf1 <<Chart>>\cf3\par
(H) \cf1 <<HPhone>>\cf3   (W) \cf1 <<WPhone>>\cf3  \par
\cf1 <<Street>>\cf3\par
\cf1 <<Street2>>\cf3\par
\cf1 <<City>>\cf3 , \cf1 <<State>>\cf3  \cf1 <<Zip>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Primary Dental Insurance Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<PIns_Name>>\cf3\par
\cf1 <<PIns_Address>>\cf3\par
\cf1 <<PIns_Address2>>\par
<<PIns_CitySTZip>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Secondary Dental Insurance Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<SIns_Name>>\cf3\par
\cf1 <<SIns_Address>>\cf3\par
\cf1 <<SIns_Address2>>\cf3\par
\cf1 <<SIns_CitySTZip>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Referred By Patient Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<RefByPatient_FName>>\cf3  \cf1 <<RefByPatient_Name>>\cf3\par
\cf1 <<RefByPatient_Add1>>\cf3\par
\cf1 <<RefByPatient_Street2>>\cf3\par
\cf1 <<RefByPatient_Add2>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Referred By Dr/Other Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<RefByDrOther_Title>>\cf3  \cf1 <<RefByDrOther_FName>>\cf3  \cf1 <<RefByDrOther_MI>><<RefByDrOther_Name>>\cf3\par
\cf1 <<RefByDrOther_Add1>>\cf3\par
\cf1 <<RefByDrOther_Street2>>\cf3\par
\cf1 <<RefByDrOther_Add2>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Referred To Doctor Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs16 <<RefTo_Title>>\cf3  \cf1 <<RefTo_FName>>\cf3  \cf1 <<RefTo_MI>>\cf3  \cf1 <<RefTo_Name>>\cf3\par
\cf1 <<RefTo_Add1>>\cf3\par
\cf1 <<RefTo_Street2>>\cf3\par
\cf1 <<RefTo_Add2>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            case "Abbreviated Chart Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs20 <<LName>>\cf3 , \cf1 <<FName>>\cf3  \cf1 <<MI>>\cf3  ( \cf1 <<PrefName>>\cf3  )\par
\cf1\fs16 <<SS>>\cf3  DOB: \cf1 <<Birthdate>>\cf3  First Visit: \cf1 <<FirstVisit>>\cf3  \par
\cf1 <<Chart>>\cf3  H: \cf1 <<HPhone>>\cf3  W: \cf1 <<WPhone>>\cf3  Ext: \cf1 <<WExt>>\ulnone\i0\fs20\par
}
";
                                qlRecord.Update();
                                break;

                            case "Detailed Chart Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs20 <<LName>>\cf3 , \cf1 <<FName>>\cf3  \cf1 <<MI>>\cf3  ( \cf1 <<PrefName>>\cf3  )\par
\cf1\fs16 <<SS>>\cf3  DOB: \cf1 <<Birthdate>>\cf3  \cf1 <<Prov_ID>>\cf3  \cf1\par
<<Chart>>\cf3  First Visit: \cf1 <<FirstVisit>>\cf3  \par
\cf1 <<Status>>\cf3  \cf1 <<Gender>>\cf3\par
\cf1 <<Street>>\cf3\par
\cf1 <<Street2>>\cf3\par
\cf1 <<City>>\cf3 , \cf1 <<State>>\cf3  \cf1 <<Zip>>\cf3\par
H: \cf1 <<HPhone>>\cf3  O: \cf1 <<OtherPhone>>\cf3  W: \cf1 <<WPhone>>\cf3  Ext: \cf1 <<WExt>>\cf3  \cf1\par
\cf3 Employer: \cf1 <<Emp_Name>>\cf3  \par
\cf1 <<PIns_Name>>\cf3 /\cf1 <<PIns_GroupName>>\cf3  \cf1 <<PIns_GroupNumber>>\par
<<SIns_Name>>\cf3 /\cf1 <<SIns_GroupName>>\cf3  \cf1 <<SIns_GroupNumber>>\ulnone\i0\fs20\par
}
";
                                qlRecord.Update();
                                break;

                            case "Patient Name Chart Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\cf1\highlight2\ul\b\i\fs20 <<LName>>\cf3 , \cf1 <<FName>>\cf3  \cf1 <<MI>>\cf3  ( \cf1 <<PrefName>>\cf3  ) \par
\cf1 <<Chart>>\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                            // Both names get the same reminder template.
                            case "Appointment Reminder Label": // replacement version of "Selected Appt Reminder Label"
                            case "Selected Appt Reminder Label":
                                qlRecord.LabelText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}
{\colortbl ;\red255\green0\blue0;\red255\green255\blue255;\red0\green0\blue0;}
\viewkind4\uc1\pard\ul\b\i\fs24 Patient: \cf1\highlight2 <<FName>> <<MI>> <<LName>>\cf3  \par
\par
Your next appointment with us is:\par
\par
\cf1 <<Appt_DateTime>>\cf0\highlight0\ulnone\i0\par
}
";
                                qlRecord.Update();
                                break;

                        }
                    }
                }

                this.RefreshListView();
            }
        }

        /// <summary>
        /// Sets each flag from the current patient and appointment. Referral flags are true when
        /// the matching referral list is non-empty, and the reminder flag is true when
        /// AppointmentId is non-zero. ShowDefaultLabel reads these flags while the list is filled.
        /// </summary>
        private void SetShowDefaultLabels()
        {
            _showDefaults.PrimaryDentalInsurance = _selectedPatient.HasPrimaryDentalIns;
            _showDefaults.SecondaryDentalInsurance = _selectedPatient.HasSecondaryDentalIns;

            if (_selectedPatient.ByPatientReferrals.Count > 0)
                _showDefaults.ReferredBy = true;
            else
                _showDefaults.ReferredBy = false;

            if (_selectedPatient.ByOtherReferrals.Count > 0)
                _showDefaults.ReferredByDrOther = true;
            else
                _showDefaults.ReferredByDrOther = false;

            if (_selectedPatient.ToDoctorReferrals.Count > 0)
                _showDefaults.ReferredTo = true;
            else
                _showDefaults.ReferredTo = false;

            if (AppointmentId != 0)
                _showDefaults.SelectedApptReminder = true;
            else
                _showDefaults.SelectedApptReminder = false;
        }

        /// <summary>
        /// Rebuilds the list from every stored record. Only records with ShowInList appear. Default
        /// ones also need ShowDefaultLabel and get a "* " prefix that the footnote label explains,
        /// while others get two spaces. A saved sort order of record keys is applied when one
        /// exists, and any failure while applying it clears the saved order and falls back to load
        /// order. Buttons are disabled when nothing can be listed, and otherwise the first item is
        /// selected.
        /// </summary>
        private void PopulateListView()
        {
            Cursor.Current = Cursors.WaitCursor;
            listView1.BeginUpdate();
            listView1.Items.Clear();

            // Sort the Quick Labels
            // Get array from registry
            EntityCollection<QuickLabelRecord> ec = EntityCollection<QuickLabelRecord>.LoadAll();
            if (ec.Count > 0)
            {
                //sort order not set, so just add according to loaded order
                string sortOrder = RegFuncs.GetAppSettingsString("Report", "SortOrder", "");
                if (sortOrder.Length > 0)
                {
                    // The loop below stops one short of the split length, so the last element is
                    // never read. For "3,1,2," the split gives four elements, and keys 3, 1 and 2
                    // are read in that order.
                    string[] ordArray = sortOrder.Split(',');
                    Dictionary<int, QuickLabelRecord> labelDictionary = new Dictionary<int, QuickLabelRecord>();
                    foreach (QuickLabelRecord q in ec)
                    {
                        labelDictionary.Add(q.Key, q);
                    }

                    QuickLabelRecord qlRecord;
                    //add sorted items out of dictionary
                    try
                    {
                        for (int i = 0; i < ordArray.Length - 1; i++)
                        {
                            // A key missing from the dictionary, or text that is not a number,
                            // throws. The catch below handles it.
                            qlRecord = labelDictionary[Convert.ToInt32(ordArray[i])];
                            if (qlRecord.ShowInList)
                            {
                                if (qlRecord.IsDefault)
                                {
                                    if (_showDefaults.ShowDefaultLabel(qlRecord.LabelName))
                                    {
                                        ListViewItem item1 = new ListViewItem("* " + qlRecord.LabelName, 0);
                                        item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                                        listView1.Items.AddRange(new ListViewItem[] { item1 });
                                        item1.Tag = qlRecord;
                                        item1.Name = item1.Text;
                                        // Removing a listed record leaves only unlisted ones in
                                        // the dictionary for the leftover pass. Records skipped by
                                        // the filters stay in it, but the leftover pass applies
                                        // the same filters to them.
                                        labelDictionary.Remove(Convert.ToInt32(ordArray[i]));
                                    }
                                }
                                else
                                {
                                    ListViewItem item1 = new ListViewItem("  " + qlRecord.LabelName, 0);
                                    item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                                    listView1.Items.AddRange(new ListViewItem[] { item1 });
                                    item1.Tag = qlRecord;
                                    item1.Name = item1.Text;
                                    labelDictionary.Remove(Convert.ToInt32(ordArray[i]));
                                }
                            }
                        }
                        //see if any additional quick labels are left in dictionary
                        //this is required when import from other database happens, import from other database for quick labels is not available as of 06/18/14
                        if ((ordArray.Length - 1) != ec.Count)
                        {
                            // Runs only when the number of ordered keys differs from the number of
                            // records. For example, five keys ("1,2,3,4,5,") and six records adds
                            // the sixth at the end. The remaining records are added in dictionary
                            // enumeration order.
                            foreach (KeyValuePair<int, QuickLabelRecord> kvp in labelDictionary)
                            {
                                qlRecord = kvp.Value;
                                if (qlRecord.ShowInList)
                                {
                                    if (qlRecord.IsDefault)
                                    {
                                        if (_showDefaults.ShowDefaultLabel(qlRecord.LabelName))
                                        {
                                            ListViewItem item1 = new ListViewItem("* " + qlRecord.LabelName, 0);
                                            item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                                            listView1.Items.AddRange(new ListViewItem[] { item1 });
                                            item1.Tag = qlRecord;
                                            item1.Name = item1.Text;
                                        }
                                    }
                                    else
                                    {
                                        ListViewItem item1 = new ListViewItem("  " + qlRecord.LabelName, 0);
                                        item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                                        listView1.Items.AddRange(new ListViewItem[] { item1 });
                                        item1.Tag = qlRecord;
                                        item1.Name = item1.Text;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Problem reading sortorder from registry and applying to list view : " + e.Message);
                        // Clearing the saved order means later loads go straight to the unsorted
                        // path.
                        RegFuncs.WriteAppSettings("Report", "SortOrder", "");
                        AddListItemsUnSorted(ec);
                    }
                }
                else
                {
                    AddListItemsUnSorted(ec);
                }

                //if list is more than 20, the scroll bar appears, so we have to narrow down
                //else scroll bar gets in the way
                if (listView1.Items.Count > 20)
                    listView1.Columns[0].Width = _columnWidth - SystemInformation.VerticalScrollBarWidth + 2;
                else
                    listView1.Columns[0].Width = _columnWidth;

                // Selecting the item raises SelectedIndexChanged, and that handler enables Preview
                // and Print. This method never enables them itself.
                if (listView1.Items.Count > 0)
                    listView1.Items[0].Selected = true;
                else
                {
                    PreviewButton.Enabled = false;
                    PrintButton.Enabled = false;
                }
            }
            else
            {
                PreviewButton.Enabled = false;
                PrintButton.Enabled = false;
            }
            listView1.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds records in the order the collection loaded them, with the same ShowInList,
        /// ShowDefaultLabel and prefix rules as the sorted path.
        /// </summary>
        private void AddListItemsUnSorted(EntityCollection<QuickLabelRecord> ec1)
        {
            foreach (QuickLabelRecord qlRecord in ec1)
            {
                if (qlRecord.ShowInList)
                {
                    if (qlRecord.IsDefault)
                    {
                        if (_showDefaults.ShowDefaultLabel(qlRecord.LabelName))
                        {
                            ListViewItem item1 = new ListViewItem("* " + qlRecord.LabelName, 0);
                            item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                            listView1.Items.AddRange(new ListViewItem[] { item1 });
                            item1.Tag = qlRecord;
                            item1.Name = item1.Text;
                        }
                    }
                    else
                    {
                        ListViewItem item1 = new ListViewItem("  " + qlRecord.LabelName, 0);
                        item1.SubItems.Add(qlRecord.NumberCopies.ToString());
                        listView1.Items.AddRange(new ListViewItem[] { item1 });
                        item1.Tag = qlRecord;
                        item1.Name = item1.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Preview works on exactly one label, so it is enabled only for a single selection. Print
        /// handles any number of labels, so it stays enabled for several.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                PreviewButton.Enabled = false;
                PrintButton.Enabled = false;
            }
            else if (listView1.SelectedItems.Count == 1)
            {
                PreviewButton.Enabled = true;
                PrintButton.Enabled = true;
            }
            else
            {
                PreviewButton.Enabled = false;
                PrintButton.Enabled = true;
            }
        }

        // Preview QuickLabel Button - clicked
        //  //show selected QL Record, apply patient data by filling tokens
        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // Uses the first selected item. The handler above enables this button only when
            // exactly one item is selected.
            QuickLabelRecord qlRecord = (QuickLabelRecord)listView1.SelectedItems[0].Tag;
            PreviewQuickLabelForm dlg = new PreviewQuickLabelForm();
            dlg.Patient = _selectedPatient;
            dlg.QlRecord = qlRecord;
            dlg.AppointmentId = AppointmentId;
            dlg.ShowDialog();
        }

        private void PrinterSetupButton_Click(object sender, EventArgs e)
        {
            PrinterSetupForm dlg = new PrinterSetupForm();
            dlg.ShowDialog();
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            PrintButtonClick(0);
        }

        /// <summary>
        /// Finds the printer, fills each label's tokens, loads the result into HiddenRTF and prints
        /// it. A positive refActsId in silent mode prints one referral label. Otherwise every
        /// selected list item is printed. Any exception is written to the console and the form
        /// stays open.
        /// </summary>
        private void PrintButtonClick(int refActsId)
        {
            try
            {
                string printer;
                TokenParser parser = new TokenParser();
                parser.Patient = _selectedPatient;
                string labelPrinter = RegFuncs.GetAppSettingsString("Report", "FirstPrinter", "");
                // An empty "FirstPrinter" setting means first use. The printer comes from
                // "LabelPrinter" or the system default, and "FirstPrinter" is then set to "1", so
                // later calls read "QuickLabelPrinter" instead.
                if (labelPrinter.Length == 0)
                {
                    printer = RegFuncs.GetAppSettingsString("Report", "LabelPrinter", "");
                    if (printer.Length == 0)
                    {
                        PrinterSettings ps = new PrinterSettings();
                        printer = ps.PrinterName;
                    }
                    else
                        printer = printer.Split(',')[0];

                    Console.WriteLine("Setting default printer to " + printer);
                    RegFuncs.WriteAppSettings("Report", "FirstPrinter", "1");
                }
                else
                {
                    printer = RegFuncs.GetAppSettingsString("Report", "QuickLabelPrinter", "");
                    //if WDA and blank it doesn't get set, but there is an empty value returned so the below is true and it fails
                    if (string.Compare(printer.Split(',')[0], "<Default Printer>", StringComparison.Ordinal) == 0 || printer == "")
                    {
                        PrinterSettings ps = new PrinterSettings();
                        printer = ps.PrinterName;
                    }
                    else
                    {
                        if (printer.Length == 0)
                            printer = RegFuncs.GetAppSettingsString("Report", "LabelPrinter", "");

                        if (printer.Length == 0)
                        {
                            MessageBox.Show("There is no active printer.", "Quick Labels Printer Setup", MessageBoxButtons.OK, MessageBoxIcon.Question);
                            if (!DoNotCloseCheckBox.Checked)
                                Close();

                            return;
                        }
                        else
                            printer = printer.Split(',')[0];
                    }
                }

                // The silent path picks the first default record whose name matches the referral's
                // direction and type. These are "By" plus "ByPatient", "By" plus "ByOther", or
                // "To". If none matches, qlRec stays a new, empty QuickLabelRecord. It prints one
                // copy and then closes, whatever the checkbox says.
                if (RunSilentMode && refActsId > 0)
                {
                    ReferralActsRecord refActsRec = new ReferralActsRecord(refActsId);
                    QuickLabelRecord qlRec = new QuickLabelRecord();
                    QuickLabelRecord qlRecord;
                    EntityCollection<QuickLabelRecord> qlCollec = EntityCollection<QuickLabelRecord>.LoadAll();
                    if (qlCollec.Count > 0)
                    {
                        bool found = false;
                        foreach (QuickLabelRecord ql in qlCollec)
                        {
                            // Stops the scan once a record has been chosen.
                            if (found)
                            {
                                break;
                            }

                            qlRecord = ql;
                            if (qlRecord.IsDefault)
                            {
                                switch (qlRecord.LabelName)
                                {
                                    case "Referred By Patient Label":
                                        if (refActsRec.Type == Rallato.Common.Referral.EProviderReferralType.By && refActsRec.ByType == Rallato.Common.Referral.EReferralType.ByPatient)
                                        {
                                            qlRec = qlRecord;
                                            found = true;
                                        }
                                        break;
                                    case "Referred By Dr/Other Label":
                                        if (refActsRec.Type == Rallato.Common.Referral.EProviderReferralType.By && refActsRec.ByType == Rallato.Common.Referral.EReferralType.ByOther)
                                        {
                                            qlRec = qlRecord;
                                            found = true;
                                        }
                                        break;
                                    case "Referred To Doctor Label":
                                        if (refActsRec.Type == Rallato.Common.Referral.EProviderReferralType.To)
                                        {
                                            qlRec = qlRecord;
                                            found = true;
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    parser.RunSilentMode = RunSilentMode;
                    parser.RefActsRecord = refActsRec;
                    parser.QlRecord = qlRec;
                    parser.InputString = qlRec.LabelText;
                    HiddenRTF.Rtf = parser.ToString();
                    printDocument1.DocumentName = qlRec.LabelName;
                    printDocument1.PrinterSettings.Copies = 1;
                    printDocument1.PrinterSettings.PrinterName = printer;
                    int topMargin = (int)RegFuncs.GetAppSettingsInt("Report", "QuickLabelTopOffset", 0);
                    int leftMargin = (int)RegFuncs.GetAppSettingsInt("Report", "QuickLabelLeftOffset", 0);
                    // Only two offset settings exist. The top offset is used for the bottom margin
                    // and the left offset for the right, so the margins are symmetric.
                    printDocument1.DefaultPageSettings.Margins.Top = topMargin;
                    printDocument1.DefaultPageSettings.Margins.Left = leftMargin;
                    printDocument1.DefaultPageSettings.Margins.Bottom = topMargin;
                    printDocument1.DefaultPageSettings.Margins.Right = leftMargin;
                    printDocument1.Print();
                    Close();
                }
                else
                {
                    // Selected items print in their list order. Each one uses its own NumberCopies
                    // and its own document name.
                    foreach (ListViewItem item in listView1.SelectedItems)
                    {
                        QuickLabelRecord qlRecord = (QuickLabelRecord)item.Tag;

                        parser.QlRecord = qlRecord;
                        parser.ApptId = AppointmentId;
                        parser.InputString = qlRecord.LabelText;
                        // The parser fills the record's tokens before the print, and the RTF
                        // result replaces whatever the hidden control held from the previous
                        // label.
                        HiddenRTF.Rtf = parser.ToString();
                        printDocument1.DocumentName = qlRecord.LabelName;
                        printDocument1.PrinterSettings.Copies = qlRecord.NumberCopies;
                        printDocument1.PrinterSettings.PrinterName = printer;
                        int topMargin = (int)RegFuncs.GetAppSettingsInt("Report", "QuickLabelTopOffset", 0);
                        int leftMargin = (int)RegFuncs.GetAppSettingsInt("Report", "QuickLabelLeftOffset", 0);
                        printDocument1.DefaultPageSettings.Margins.Top = topMargin;
                        printDocument1.DefaultPageSettings.Margins.Left = leftMargin;
                        printDocument1.DefaultPageSettings.Margins.Bottom = topMargin;
                        printDocument1.DefaultPageSettings.Margins.Right = leftMargin;

                        // Only the record named exactly "Appointment Reminder Label" gets the
                        // no-future-appointment prompt. NoFutureAppt is read after
                        // parser.ToString() has run for this record.
                        if (String.CompareOrdinal(qlRecord.LabelName, "Appointment Reminder Label") == 0)
                        {
                            if (parser.NoFutureAppt)
                            {
                                // Cancel skips only this label. Any other selected labels still
                                // print.
                                if (MessageBox.Show("There are no future appointments scheduled for this patient." + '\n' + "Print a blank Appointment Reminder Label?",
                                    "Appointment Reminder Label",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                {
                                    printDocument1.Print();
                                }
                            }
                            else
                            {
                                printDocument1.Print();
                            }
                        }
                        else
                        {
                            printDocument1.Print();
                        }
                    }
                    // The form closes after printing unless the user checked "Do not close".
                    if (!DoNotCloseCheckBox.Checked)
                        Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred printing the label : " + ex.Message);
            }
        }

        private void printDocument1_BeginPrint(System.Object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Resets the position so each new document starts at the first character of HiddenRTF.
            _checkPrint = 0;
        }

        private void printDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Print the content of RichTextBox. Store the last character printed.
            _checkPrint =  HiddenRTF.Print(_checkPrint, HiddenRTF.TextLength, e);

            // Check for more pages
            if (_checkPrint < HiddenRTF.TextLength)       // Fix for issue 40021
                e.HasMorePages = false;
            else
                e.HasMorePages = false;
        }

        /// <summary>
        /// Saves the choice as 1 or 0 under "Report", DoNotClose. Load reads it back to set the
        /// checkbox.
        /// </summary>
        private void DoNotCloseCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (DoNotCloseCheckBox.Checked)
                RegFuncs.WriteAppSettings("Report", "DoNotClose", 1);
            else
                RegFuncs.WriteAppSettings("Report", "DoNotClose", 0);
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.label1 = new System.Windows.Forms.Label();
            this.PrinterSetupButton = new System.Windows.Forms.Button();
            this.PrintButton = new System.Windows.Forms.Button();
            this.SetupButton = new System.Windows.Forms.Button();
            this.PreviewButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.DoNotCloseCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.listView1 = new ListViewEditCtl();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.HiddenRTF = new RichTextBoxPrintCtrl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 399);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(249, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "* Indicates that the Quick Label cannot be modified";
            // 
            // PrinterSetupButton
            // 
            this.PrinterSetupButton.Location = new System.Drawing.Point(483, 83);
            this.PrinterSetupButton.Name = "PrinterSetupButton";
            this.PrinterSetupButton.Size = new System.Drawing.Size(87, 23);
            this.PrinterSetupButton.TabIndex = 4;
            this.PrinterSetupButton.Text = "Pr&inter Setup";
            this.PrinterSetupButton.UseVisualStyleBackColor = true;
            this.PrinterSetupButton.Click += new System.EventHandler(this.PrinterSetupButton_Click);
            // 
            // PrintButton
            // 
            this.PrintButton.Location = new System.Drawing.Point(483, 398);
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(87, 23);
            this.PrintButton.TabIndex = 8;
            this.PrintButton.Text = "&Print";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // SetupButton
            // 
            this.SetupButton.Location = new System.Drawing.Point(483, 54);
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.Size = new System.Drawing.Size(87, 23);
            this.SetupButton.TabIndex = 3;
            this.SetupButton.Text = "&Setup";
            this.SetupButton.UseVisualStyleBackColor = true;
            this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
            // 
            // PreviewButton
            // 
            this.PreviewButton.Location = new System.Drawing.Point(483, 25);
            this.PreviewButton.Name = "PreviewButton";
            this.PreviewButton.Size = new System.Drawing.Size(87, 23);
            this.PreviewButton.TabIndex = 2;
            this.PreviewButton.Text = "P&review";
            this.PreviewButton.UseVisualStyleBackColor = true;
            this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
        
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(483, 427);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(87, 23);
            this.CloseButton.TabIndex = 9;
            this.CloseButton.Text = "&Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // DoNotCloseCheckBox
            // 
            this.DoNotCloseCheckBox.AutoSize = true;
            this.DoNotCloseCheckBox.Location = new System.Drawing.Point(12, 427);
            this.DoNotCloseCheckBox.Name = "DoNotCloseCheckBox";
            this.DoNotCloseCheckBox.Size = new System.Drawing.Size(186, 17);
            this.DoNotCloseCheckBox.TabIndex = 7;
            this.DoNotCloseCheckBox.Text = "&Do not close when Print is clicked";
            this.DoNotCloseCheckBox.UseVisualStyleBackColor = true;
            this.DoNotCloseCheckBox.CheckedChanged += new System.EventHandler(this.DoNotCloseCheckBox_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Select Quick Label(s) to Print:";
            // 
            // printDocument1
            // 
            this.printDocument1.DocumentName = "hiddenRTFextBox";
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 25);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(457, 368);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Label Name";
            this.columnHeader2.Width = 375;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "# of Copies";
            this.columnHeader3.Width = 76;
            // 
            // HiddenRTF
            // 
            this.HiddenRTF.Location = new System.Drawing.Point(490, 112);
            this.HiddenRTF.Name = "HiddenRTF";
            this.HiddenRTF.Size = new System.Drawing.Size(75, 281);
            this.HiddenRTF.TabIndex = 5;
            this.HiddenRTF.Text = "";
            this.HiddenRTF.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(577, 463);
            this.ControlBox = false;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.HiddenRTF);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DoNotCloseCheckBox);
            this.Controls.Add(this.PrinterSetupButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.PrintButton);
           
            this.Controls.Add(this.SetupButton);
            this.Controls.Add(this.PreviewButton);
          
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Quick Labels - ";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
