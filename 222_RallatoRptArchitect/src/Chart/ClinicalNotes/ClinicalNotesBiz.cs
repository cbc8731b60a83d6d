/*
 * Shows the clinical notes options dialog for a patient and, on OK, fills a ClinicalNotesDataset
 * with four tables, then prints the report built on it. The tables are one header row, one options
 * row, a row per listed patient who has notes, and a row per kept note. The dataset must be filled
 * before the report and preview dialog are created. While printing runs, the rebuild handler
 * replaces the report with a fresh one bound to the same dataset. RunReport closes the report
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Rallato.crPrint;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep.Progress;
using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
	public class ClinicalNotesBiz
	{
		private ClinicalNotesDataset _clinicalNotesDataset;
		private DataTable _headerDataTable;
		private DataTable _reportOptionsDataTable;
		private DataTable _notesDataTable;
		private DataTable _patientDataTable;
		private ProgressFilter _progressFilter;
		private PrintPreviewDlg _printDlg;
		private ClinicalNotesReport _report;
		private ClinicalNotesDlg _clinicalNotesDlg;
		private Patient _pat;
		private EPrintStatus _printStatus;

		public ClinicalNotesBiz()
		{
			_printDlg = null;
			_report = null;
			_headerDataTable = null;
			_reportOptionsDataTable = null;
			_notesDataTable = null;
			_patientDataTable = null;
			_clinicalNotesDlg = null;
			_printStatus = EPrintStatus.Undefined;
		}

		/// <summary>
		/// Uses a new instance for each call, so no dialog, dataset or status carries over between
		/// runs, and the returned print status is dropped.
		/// </summary>
		public static void RunClinicalNotesReport(Patient pat)
		{
			var clinicalNoteBizObj = new ClinicalNotesBiz();
			clinicalNoteBizObj.RunReport(pat);
		}

		/// <summary>
		/// Returns Undefined, with Printed added once printing runs; a cancelled dialog
		/// or an empty note table leaves the status unchanged.
		/// </summary>
		public EPrintStatus RunReport(Patient pat)
		{
			// Resets the status so that a second call on the same instance does not return Printed
			// from an earlier run.
			_printStatus = EPrintStatus.Undefined;

			try
			{
				_pat = pat;
				_clinicalNotesDlg = new ClinicalNotesDlg(pat);
				_clinicalNotesDlg.ShowDialog();
				if(_clinicalNotesDlg.DialogResult == DialogResult.OK)
				{
					// Runs only after OK, because it reads every choice from the dialog that was
					// just closed.
					FillReportDataset();
					// Counts notes rather than patients: a patient row is still added when the
					// provider filter drops all of that patient's notes.
					if(_notesDataTable.Rows.Count > 0)
					{
						_report = new ClinicalNotesReport();							
						_printDlg = new PrintPreviewDlg(_clinicalNotesDataset, _report);
						// The handler is attached only for the print call; the removal below
						// matches because delegates to the same method on the same object compare
						// equal.
						_printDlg.OnRebuildReport += new RebuildReport(printDlg_OnRebuildReport);
						// An empty string is the fallback when no CHART printer setting is stored.
						_report.PrintOptions.PrinterName = RegFuncs.GetAppSettingsString("CHART", "Printer", "");
						_printDlg.PrintToPrinter(0,0,0);								
						// Reached only when PrintToPrinter returns normally; an exception jumps to
						// the catch and leaves the status unchanged.
						_printStatus |= EPrintStatus.Printed;
						_printDlg.OnRebuildReport -= new RebuildReport(printDlg_OnRebuildReport);
					}
					else
					{
						MessageBox.Show("No Clinical Notes found to print.", "Pelnero Dental Systems", 
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch(Exception e)
			{
				String Message = e.Message;
			}
			finally
			{
				// Closes whatever report the field holds at that point, including one swapped in
				// by printDlg_OnRebuildReport.
				if(_report != null)
				{
					_report.Close();
					_report = null;
				}
			}
			return _printStatus;
		}

		private void SetProgressFilter(Patient pat)
		{
			pat.Refresh();
			_progressFilter = new ProgressFilter(pat.Progress.Items);
			_progressFilter.SuspendEventFire = true;
			_progressFilter.ViewClinicalNotes = true;

			if(!_clinicalNotesDlg.DateFromAllDates)
			{
				_progressFilter.FromDate = _clinicalNotesDlg.DateFrom;
			}

			if(!_clinicalNotesDlg.DateToAllDates)
			{
				_progressFilter.ToDate = _clinicalNotesDlg.DateTo;
			}
			_progressFilter.SuspendEventFire = false;
		}
		private void FillReportDataset()
		{
			string dateRange;
            // Holds the resource text that the dialog's patient-name bounds are compared with to
            // detect an unbounded end.
            string providerAll = StringManager.GetString("AllString");

			string patientNameTo;

			_clinicalNotesDataset = new ClinicalNotesDataset();
			_headerDataTable = _clinicalNotesDataset.Tables["HeaderData"];
			DataRow headerRow = _headerDataTable.NewRow();

            // For an open start and a set end, the text becomes the "All" resource, then " - ",
            // then the end date's short form; both open gives "All Dates".
            if (_clinicalNotesDlg.DateFromAllDates && _clinicalNotesDlg.DateToAllDates)
            {
                dateRange = "All Dates";
            }
            else
            {
                if (_clinicalNotesDlg.DateFromAllDates)
                {
                    dateRange = StringManager.GetString("All");
                }
                else
                {
                    dateRange = _clinicalNotesDlg.DateFrom.ToShortDateString();
                }
					if(_clinicalNotesDlg.DateToAllDates)
					{
						patientNameTo = StringManager.GetString("All");
					}
					else
					{
						patientNameTo = _clinicalNotesDlg.DateTo.ToShortDateString();
					}
					dateRange = String.Format("{0} - {1}", dateRange, patientNameTo);
            }

			headerRow["DateRange"] = dateRange;

			// dateRange is reused here as scratch text for the provider and patient lines.
			if(_clinicalNotesDlg.AllProvidersSelected)
			{
				dateRange = StringManager.GetString("All Providers");
			}
			else
			{
				dateRange = "Selected Providers";
			}
			headerRow["ProviderRange"] = dateRange;

			headerRow["PatientName"] = _pat.Name_FML;
			headerRow["SSN"] = _pat.SSN;
			headerRow["Birthdate"] = Utilities.GetDateString(_pat.BirthDate);
			headerRow["ChartNum"] = _pat.ChartNumber;
			headerRow["ReportDate"] = Utilities.GetDateString(DateTime.Today);
            
			if(_clinicalNotesDlg.CurrentPatient())
			{
				dateRange = String.Format("Patient: {0}", _pat.Name_FML);
			}
			else if(_clinicalNotesDlg.CurrentFamily())
			{
				dateRange = String.Format("Family of Patient: {0}", _pat.Name_FML);
			}
			else
			{
				dateRange = _clinicalNotesDlg.PatientNameFrom;
				patientNameTo = _clinicalNotesDlg.PatientNameTo;

                // Both ends equal to the all-text give "All Patients"; one open end gives text
                // like "Patients All - <other name>".
                if (string.Compare(dateRange, providerAll) == 0 && string.Compare(patientNameTo, providerAll) == 0)
				{
					dateRange = StringManager.GetString("All Patients");
				}
				else
				{
                    if (string.Compare(dateRange, providerAll) == 0)
					{
						dateRange = StringManager.GetString("All");
					}

                    if (string.Compare(patientNameTo, providerAll) == 0)
					{
						patientNameTo = StringManager.GetString("All");
					}
					dateRange = String.Format("Patients {0} - {1}", dateRange, patientNameTo);
				}
			}
			headerRow["PatientRange"] = dateRange;

			_headerDataTable.Rows.Add(headerRow);

			_reportOptionsDataTable = _clinicalNotesDataset.Tables["ReportOptions"];
			DataRow optionsRow = _reportOptionsDataTable.NewRow();

			// The dialog reports hide flags, so each flag is inverted into a show flag for the
			// report.
			optionsRow["ShowSSN"] = !_clinicalNotesDlg.HidePatientSSN;
			optionsRow["ShowBirthdate"] = !_clinicalNotesDlg.HidePatientBirthday;
			optionsRow["ShowChartNum"] = !_clinicalNotesDlg.HidePatChartNumber;
			// Canada gets "SIN:"; every other region, listed or not, gets "SS #:".
			switch(RallatoSysCache.Practice.BusinessRegion)
			{
				case EBusinessRuleRegion.Canada:
					optionsRow["SSNtext"] = "SIN:";
					break;
				case EBusinessRuleRegion.UnitedKingdom:
					optionsRow["SSNtext"] = "SS #:";
					break;
				case EBusinessRuleRegion.USA:
					optionsRow["SSNtext"] = "SS #:";
					break;
				default:
					optionsRow["SSNtext"] = "SS #:";
					break;
			}
			_reportOptionsDataTable.Rows.Add(optionsRow);
			
			_notesDataTable = _clinicalNotesDataset.Tables["Notes"];
			_patientDataTable = _clinicalNotesDataset.Tables["PatientData"];
			
			// Runs across all patients, so each note row in the dataset gets a distinct,
			// increasing NoteID.
			int noteID = 0;
			List<Patient> patList;

			// A name range or the guarantor's family loads several patients; the current-patient
			// choice and any other choice use just this patient.
			if(_clinicalNotesDlg.RangeOfPatients())
			{
				patList = Patient.LoadPatientsByRange(_clinicalNotesDlg.PatientNameFrom, _clinicalNotesDlg.PatientNameTo);
			}
			else if(_clinicalNotesDlg.CurrentFamily())
			{
				patList = Patient.LoadPatientsByFamily(_pat.GuarantorId);
			}
			else
			{
				patList = new List<Patient>();
				patList.Add(_pat);
			}
			
			List<CLPatient> sortList = new List<CLPatient>();

			foreach(Patient tmpPat in patList)
			{
				sortList.Add(new CLPatient(tmpPat));
			}

			// Orders patients by last, first and middle name through CLPatient.CompareTo.
			if(sortList.Count > 1)
			{
				sortList.Sort();
			}

			Manager mgr = new Manager();
			Connection cn = mgr.CreateConnection();
			
			// An open start becomes DateTime.MinValue and an open end DateTime.MaxValue, so a
			// half-open range still uses the date-range query.
			bool allDates = _clinicalNotesDlg.DateFromAllDates && _clinicalNotesDlg.DateToAllDates;
			DateTime startDate = _clinicalNotesDlg.DateFromAllDates ? DateTime.MinValue : _clinicalNotesDlg.DateFrom;
			DateTime endDate = _clinicalNotesDlg.DateToAllDates ? DateTime.MaxValue : _clinicalNotesDlg.DateTo;

			int patientCount = 0;
			foreach(CLPatient pat in sortList)
			{
				// Increments before use, so PatientID values are the 1-based positions in the
				// sorted list; patients without notes still use up a number, so IDs can skip.
				patientCount++;
				Patient curpat = pat.Patient;

				EntityCollection<ClinicalNoteRecord> recList;
				if(allDates)
				{
					recList = ClinicalNoteRecord.LoadAllForPatient(cn, pat.Patient.PatientId);
				}
				else
				{
					recList = ClinicalNoteRecord.LoadAllForPatientByDateRange(cn, pat.Patient.PatientId, startDate, endDate);
				}

				if(recList.Count > 0)
				{
					DataRow patientRow = _patientDataTable.NewRow();
					// This PatientID links the row to its note rows, which store the same
					// patientCount.
					patientRow["PatientID"] = patientCount;
					patientRow["NameFML"] = curpat.Name_FML;
					patientRow["Birthdate"] = Utilities.GetDateString(curpat.BirthDate);
					patientRow["SSNum"] = curpat.SSN;
					patientRow["ChartNum"] = curpat.ChartNum;
					_patientDataTable.Rows.Add(patientRow);
					
					// Puts each patient's notes in ascending entry-date order before rows are
					// added.
					recList.Sort(ComparisonClinByDate);
					foreach(ClinicalNoteRecord record in recList)
					{
						bool providerMatch = true;
						// A null selection list keeps every note, as does choosing all providers;
						// otherwise a note is kept only when its ProviderId equals that of a
						// selected provider.
						if(!_clinicalNotesDlg.AllProvidersSelected && _clinicalNotesDlg.SelectedProviders != null)
						{
							providerMatch = false;
							foreach(Provider provider in _clinicalNotesDlg.SelectedProviders)
							{
								if(record.ProviderId.Equals(provider.ProviderId))
								{
									providerMatch = true;
									break;
								}
							}
						}

						if(providerMatch)
						{
							DataRow noteRow = _notesDataTable.NewRow();
							DateTime crnoteDate = record.EntryDate;
							// Entry and creation times are both shown as short date, three spaces,
							// then long time.
							dateRange = String.Format("{0}   {1}", crnoteDate.ToShortDateString(), crnoteDate.ToLongTimeString());
							noteRow["Date"] = dateRange ;
							noteRow["Provider"] = record.ProviderId;
							noteRow["Note"] = record.Text;
							noteRow["NoteID"] = noteID++;
							noteRow["PatientID"] = patientCount;
							dateRange = String.Format("{0}   {1}", record.CreateDate.ToShortDateString(), record.CreateDate.ToLongTimeString());
							noteRow["CreatedOn"] = dateRange;
							_notesDataTable.Rows.Add(noteRow);
						}
					}
				}
			}

			cn.Close();
		}

		/// <summary>
		/// Sorts ascending by EntryDate alone, so notes with equal entry times have no further
		/// ordering.
		/// </summary>
		public int ComparisonClinByDate(ClinicalNoteRecord x, ClinicalNoteRecord y)
		{
			return x.EntryDate.CompareTo(y.EntryDate);
		}

		private void printDlg_OnRebuildReport(string printerName)
		{
			// All three fields are set only inside RunReport, so this rebuilds only during a run
			// that has a dataset.
			if(_printDlg != null && _clinicalNotesDlg != null && _pat != null)
			{
				if(_report != null)
				{
					_report.Close();
				}
				_report = new ClinicalNotesReport();
				_report.SetDataSource(_clinicalNotesDataset);
				_printDlg.InternalReport = _report;
				// A rebuild counts as printing, so the status reads Printed even if PrintToPrinter
				// later fails.
				_printStatus |= EPrintStatus.Printed;
			}
		}
	}
}
