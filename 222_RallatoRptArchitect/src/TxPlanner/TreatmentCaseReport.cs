/*
 * Prints a treatment-case proposal for one patient and, when the print goes through, can mark the
 * case as Printed. TreatmentCaseBiz.RunReport checks the patient, reads the practice title and
 * packs the patient, case, snapshots and education topics into a TxCaseReport holder.
 * RunCaseReport gives that holder to a new TreatmentCase report, which runs the dialog, gathers,
 * formats, builds a destination and sends. TxCaseReport exposes the packed data through the report
 * and dialog interfaces, including the two flags that control the snapshot checkbox.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using RptTreatmentCase;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Common.Reports.TxPlanner;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.ReportBase;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep.Practice;
using Rallato.Common.Security;
using Rallato.Common.TxPresenter;

namespace Rallato.RptArchitect.TxPlanner
{
    public class TreatmentCaseBiz {
        Patient _pat;
        TreatmentCase _report;
        TxCase _currentCaseRecord;
        /// <summary>
        /// Holds the outcome of the latest run; each RunReport call resets it to Error first.
        /// </summary>
        EPrintStatus _printStatus;
        /// <summary>
        /// Fixed at construction; it is the only input that decides whether the snapshot checkbox
        /// is shown.
        /// </summary>
        EPelneroModule _parentModule;
        ArrayList _snapshotList;
        ArrayList _patEdTopicArray;
        bool _useGrayScale;
        bool _showSnapshotCheckbox;
        ArrayList _patEdAddedTopics;

        /// <summary>
        /// Starts with Error status and no patient or case; only RunReport fills these in.
        /// </summary>
        public TreatmentCaseBiz(EPelneroModule parentModule) {
            this._pat = null;
            this._currentCaseRecord = null;
            this._printStatus = EPrintStatus.Error;
            this._parentModule = parentModule;
            this._patEdAddedTopics = new ArrayList();
            this._patEdTopicArray = null;
            this._snapshotList = null;
            this._useGrayScale = true;
            this._showSnapshotCheckbox = false;
        }

        public EPrintStatus RunReport(Patient patient, TxCase currentCaseRecord) {
            // Passes null snapshots and topics, so the dialog's snapshot checkbox is never enabled
            // for this overload.
            return RunReport(patient, currentCaseRecord, null, null);
        }

        public EPrintStatus RunReport(Patient patient, TxCase currentCaseRecord, ArrayList snapshotList, ArrayList patEdTopicArray) {
            this._printStatus = EPrintStatus.Error;
            try {
                // Returns before any field is assigned, so fields still hold values from the
                // previous run.
                if (patient == null || patient.PatientId == 0) {
                    return EPrintStatus.Error;
                }

                _pat = patient;
                this._patEdTopicArray = patEdTopicArray;
                this._snapshotList = snapshotList;
                _currentCaseRecord = currentCaseRecord;

                // Reset on every run so the checkbox only shows when the owning module is
                // Presenter.
                this._showSnapshotCheckbox = false;
                if (_parentModule == EPelneroModule.Presenter) {
                    this._showSnapshotCheckbox = true;
                }

                // The practice title travels in the holder as PracticeName.
                PracticeRecord pRecord = new PracticeRecord();
                string practiceName = string.Empty;
                if (pRecord != null) {
                    practiceName = pRecord.Title;
                }

                // The holder is the exeData that TreatmentCase.VerifyExeData receives in
                // RunCaseReport.
                TxCaseReport repInfoHolder = new TxCaseReport(patEdTopicArray,
                    patient, snapshotList, currentCaseRecord, this._showSnapshotCheckbox, practiceName);

                this._printStatus = RunCaseReport(repInfoHolder);
            }
            catch (Exception ex) {
                // Shows the full exception text, including the stack trace, rather than a short
                // message.
                string errMsg = ex.ToString();
                string caption = "error";
                MessageBox.Show(errMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs even after an exception was caught above, but the status only reaches Printed
            // when RunCaseReport finished, so a failed or cancelled print never marks the case.
            if (_printStatus == EPrintStatus.Printed) {
                CreatePrintedStatus(currentCaseRecord);
            }

            return this._printStatus;
        }

        private static void CreatePrintedStatus(TxCase txcase) {
            // Marking is on only when the setting reads exactly "1"; the default "0" keeps it off
            // when the setting is absent.
            if (RegFuncs.GetInfString("TxPlanner", "Printed", "0") == "1") {
                // A case that is already Printed gets no second status change.
                if (txcase.Status != ECaseStatus.Printed) {
                    // A user without the TxPlanSetCaseStatus right still gets the printout; only the
                    // status change is skipped, silently.
                    if (Password.CheckRights(EPermission.TxPlanSetCaseStatus) == false) {
                        return;
                    }

                    // The change is stamped with the local time of the print.
                    txcase.ChangeCaseStatus(ECaseStatus.Printed, "Case Proposal printed.", DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Drives the report through a fixed order: verify data, dialog, gather, format, set up
        /// destination, send. Each step must report its own completed status or the run stops with
        /// Error, so later steps never see partial data.
        /// </summary>
        public EPrintStatus RunCaseReport(object exeData) {
            // Stays Error unless the send step sets it, so every early return reports Error.
            EPrintStatus retStatus = EPrintStatus.Error;
            EReportStatus reportStatus = EReportStatus.Default;

            try {
                // A new TreatmentCase is created for each run, so no dialog choices or gathered
                // data carry over.
                this._report = new TreatmentCase();
                if (this._report == null) {
                    return retStatus;
                }

                this._report.VerifyExeData(exeData);

                DialogResult dialogStatus = this._report.RunDialog(this._report.GetDataForTheDialog());
                // Cancel at the dialog returns Error, not UnPrinted; only a cancel at the
                // destination step yields UnPrinted.
                if (dialogStatus == DialogResult.Cancel) {
                    return retStatus;
                }
                else if (dialogStatus != DialogResult.OK) {
                    return retStatus;
                }

                reportStatus = this._report.GatherReportData(this._report.GetDataForGathering());
                if (reportStatus != EReportStatus.DataGathered) {
                    return retStatus;
                }

                reportStatus = this._report.FormatData(this._report.GetDataForFormatting());
                if (reportStatus != EReportStatus.DataFormated) {
                    return retStatus;
                }

                // The same formatted object is used to build the destination and is then sent to
                // it.
                object reportFormatted = this._report.GetFormattedData();
                reportStatus = this._report.SetupDataDestinationObject(reportFormatted);
                if (reportStatus != EReportStatus.DestinationObjectCreated) {
                    return retStatus;
                }

                object dataDestinationObject = this._report.GetDataDestinationObject();
                reportStatus = this._report.SendReportToDestination(reportFormatted, dataDestinationObject);
                // Any other send status leaves retStatus at Error.
                if (reportStatus == EReportStatus.ReportPrinted) {
                    retStatus = EPrintStatus.Printed;
                }
                else if (reportStatus == EReportStatus.UserCanceled) {
                    retStatus = EPrintStatus.UnPrinted;
                }
            }
            catch (Exception ex) {
                // retStatus is still Error here; only ex.Message goes to the console, unlike
                // RunReport, which shows the full text.
                string errMsg = "Unable To Run Case Report";
                string caption = "Error";

                MessageBox.Show(errMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Console.WriteLine(ex.Message);
            }

            return retStatus;
        }

        private void ChangeToGrayScale(ref int red, ref int green, ref int blue) {
            //if true change to gray
            if (this._useGrayScale) {
                // Each channel is weighted by .3 and the sum is truncated by the cast, e.g. 100,
                // 200, 50 gives 30 + 60 + 15 = 105 for all three channels.
                int gray = (int)((red * .3f) + (green * .3f) + (blue * .3f));
                red = gray;
                green = gray;
                blue = gray;
            }
        }

        //find installed printer by name, else the default printer
        private string ChangePrinter(string printerName) {
            //set return value to empty string
            string retStr = string.Empty;

            // A new PrintDocument reports the default printer, which is the fallback when no
            // installed name matches.
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            retStr = pd.PrinterSettings.PrinterName;

            for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; i++) {
                // Exact, case-sensitive comparison; a null or unknown name leaves the default
                // printer name in place.
                if (printerName == System.Drawing.Printing.PrinterSettings.InstalledPrinters[i]) {
                    retStr = System.Drawing.Printing.PrinterSettings.InstalledPrinters[i];
                }
            } //for

            return retStr;
        }
    } //treatmentcasebiz

    /// <summary>
    /// Read-only carrier of one run's inputs, handed to the report as exeData; the report reads it
    /// through IRptTreatmentCase and the case dialog through IForTxCaseDlg.
    /// </summary>
    public class TxCaseReport : IRptTreatmentCase, IForTxCaseDlg {
        public ArrayList _patEdTopicArray;
        public Patient _currentPatient;
        public ArrayList _snapshotArray;
        public TxCase _currentCaseRecord;
        public bool _showSnapshotCheckbox;
        public string _practiceName;

        public TxCaseReport(ArrayList patEdTopicArray, Patient currentPatient, ArrayList snapshotArray,
            TxCase currentCaseRecord, bool showSnapshotCheckbox, string practiceName) {
            this._patEdTopicArray = patEdTopicArray;
            this._currentPatient = currentPatient;
            this._snapshotArray = snapshotArray;
            this._currentCaseRecord = currentCaseRecord;
            this._showSnapshotCheckbox = showSnapshotCheckbox;
            this._practiceName = practiceName;
        }

        /// <summary>
        /// Returns the distinct visit numbers of the case's filtered procedures in order of first
        /// appearance; the inner loop makes this quadratic in the procedure count.
        /// </summary>
        public List<int> GetCaseVisitNumArray() {
            IProgressItemContainer[] proArray = _currentCaseRecord.FilteredProcedures;
            List<int> visitArray = new List<int>();
            bool visitInArray = false;
            // Every element is cast to ProcedureContainer, so any other IProgressItemContainer
            // type throws InvalidCastException.
            foreach (ProcedureContainer proc in proArray) {
                visitInArray = false;
                foreach (int visitNum in visitArray) {
                    if (visitNum == proc.TxCaseVistNumber) {
                        visitInArray = true;
                        break;
                    }
                }
                if (visitInArray == false) {
                    // Procedures on visits 1, 2, 1, 3 give the list [1, 2, 3].
                    visitArray.Add((int)proc.TxCaseVistNumber);
                }
            }
            return visitArray;
        }

        #region IRptTreatmentCase Members

        public ArrayList PatEdTopicArray {
            get {
                return _patEdTopicArray;
            }
        }

        /// <summary>
        /// Exposed as object, so the report must cast it back to Patient.
        /// </summary>
        public object CurrentPatient {
            get {
                return _currentPatient;
            }
        }

        public ArrayList SnapshotArray {
            get {
                return _snapshotArray;
            }
        }

        /// <summary>
        /// Exposed as object, so readers must cast it back to TxCase.
        /// </summary>
        public object CurrentCaseRecord {
            get {
                return _currentCaseRecord;
            }
        }

        public string PracticeName {
            get {
                return _practiceName;
            }
        }

        #endregion

        #region IForTxCaseDlg Members

        /// <summary>
        /// True only when the owning module was Presenter at run time.
        /// </summary>
        public bool ShowSnapshotCheckbox {
            get {
                return _showSnapshotCheckbox;
            }
        }

        /// <summary>
        /// True only when a snapshot list was passed and it holds at least one item; a null list or
        /// an empty list both give false.
        /// </summary>
        public bool EnableSnapshotCheckbox {
            get {
                bool enable = false;
                if (_snapshotArray != null && _snapshotArray.Count > 0) {
                    enable = true;
                }
                return enable;
            }
        }

        #endregion

    } //treatmentcase report
} //namespace Rallato.RptArchitect.TxPlanner
