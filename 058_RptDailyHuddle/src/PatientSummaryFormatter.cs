/*
 * Builds a PatientSummaryDataSet for the daily huddle report from a DatabaseData instance,
 * entirely inside the constructor: a title row, one header row of section names and numbers, and
 * one row per included patient appointment. Each row walks the filter options' check-state and
 * saved-order lists with the shared cursor currentSectionOrderIndex, so header column k and data
 * column k refer to the same checked section. A patient's first qualifying appointment is written
 * in the patient's sorted position. Later appointments are held as PatientSummaryTuple index pairs
 * and written when a later patient with appointments is found to come after them, or else appended
 * at the end. The shared field m_appointmentIndex tells AddPatientToRow which appointment to read.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Rallato.Shared.Nondb;

namespace RptDailyHuddle
{
  public class PatientSummaryFormatter
  {
    /// <summary>
    /// FormatAllData takes the three tables from m_patientSummaryDataSet, and each is written by
    /// one step: the title, the header and the patient rows.
    /// </summary>
    private DataTable m_mainDataTable;
    private DataTable m_columnsDataTable;
    private DataTable m_PatientsDataTable;
    /// <summary>
    /// Cursor into the parallel SectionsAndOrderCheckState and SectionsAndOrderSavedOrder lists.
    /// Every row builder resets it to 0, and each Get call moves it past the next checked entry.
    /// </summary>
    private int currentSectionOrderIndex;
    /// <summary>
    /// 1-based number of the header column being filled; only the header builders read it.
    /// </summary>
    private int m_currentColumnNumber;
    /// <summary>
    /// Index into the current patient's ApptDataList that GetPatientColumnValue reads.
    /// FormatPatient uses it as its loop variable, and the deferred-appointment handlers swap it
    /// temporarily.
    /// </summary>
    private int m_appointmentIndex;
    /// <summary>
    /// Output of the formatter; the constructor fills it completely.
    /// </summary>
    public PatientSummaryDataSet m_patientSummaryDataSet;
    private DatabaseData m_databaseData;

    //Don't change these. They must always be in this order.
    public string[] m_reportSectionsAndOrderText = 
    {
        "Appointment Note",
        "Lab Case",
        "Selected Appt Status",
        "Selected Appt Type",
        "Missed Appt",
        "Health History",
        "Patient/Family Alerts",
        "Patient Note",
        "Birthday",
        "New Patients",
        "Referred To",
        "Treatment Plan",
        "Unscheduled Appt",
        "Past due CC",
        "Family w/o Appt",
        "Consent Date old",
        "Quest. Form Old",
        "No Email",
        "No Phone",
        "Insurance not Eligible",
        "No Insurance",
        "Balance",
        "Past Due Payment",
        "Guarantor Note",
        "Billing Type",
    };

    /// <summary>
    /// All formatting happens here, so once the object is constructed m_patientSummaryDataSet
    /// already holds the finished tables.
    /// </summary>
    public PatientSummaryFormatter( DatabaseData databaseData )
    {
      m_databaseData = databaseData;
      m_patientSummaryDataSet = new PatientSummaryDataSet();

      currentSectionOrderIndex = 0;
      m_currentColumnNumber = 0;
      m_appointmentIndex = 0;

      FormatAllData();
    }

    /// <summary>
    /// Order matters: SetupPatientSort must give each patient its sort option before FormatAllRows
    /// sorts and walks the collection. The title and header rows do not depend on patients.
    /// </summary>
    private void FormatAllData()
    {
      // These names must match the tables PatientSummaryDataSet defines; an unknown name returns
      // null here and fails on first use.
      m_mainDataTable = m_patientSummaryDataSet.Tables["MainData"];
      m_columnsDataTable = m_patientSummaryDataSet.Tables["Columns"];
      m_PatientsDataTable = m_patientSummaryDataSet.Tables["Patients"];

      FormatMainData();
      FormatColumns();
      SetupPatientSort();
      FormatAllRows();
    }

    private void FormatMainData()
    {
      DataRow newRow = m_mainDataTable.NewRow();

      string reportDateTitle = "Appointments for ";
      // UseAppointmentsFor selects the date range: 0 is the huddle date, 1 is tomorrow's date and
      // 2 is both. Any other value leaves the title as just the prefix.
      if( m_databaseData.m_filterOptions.UseAppointmentsFor == 0 )
      {
        reportDateTitle += DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
      }
      else if( m_databaseData.m_filterOptions.UseAppointmentsFor == 1 )
      {
        reportDateTitle += DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
      }
      else if( m_databaseData.m_filterOptions.UseAppointmentsFor == 2 )
      {
        reportDateTitle += DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
        reportDateTitle +=" and ";
        reportDateTitle += DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
      }
      newRow["ReportDate"] = reportDateTitle;

      m_mainDataTable.Rows.Add(newRow);
    }

    /// <summary>
    /// Builds the single header row. ColumnN holds the Nth checked section's display text and TypeN
    /// its 1-based position, and both are blank once the checked sections run out. Example: with
    /// three checked sections, Type1 to Type3 are "1", "2" and "3", and Type4 to Type25 are empty.
    /// </summary>
    private void FormatColumns()
    {
      DataRow newRow = m_columnsDataTable.NewRow();

      //Set the values of the columns data table.
      currentSectionOrderIndex = 0;
      m_currentColumnNumber = 0;
      newRow["Column1"] = GetNextSectionString();
      newRow["Column2"] = GetNextSectionString();
      newRow["Column3"] = GetNextSectionString();
      newRow["Column4"] = GetNextSectionString();
      newRow["Column5"] = GetNextSectionString();
      newRow["Column6"] = GetNextSectionString();
      newRow["Column7"] = GetNextSectionString();
      newRow["Column8"] = GetNextSectionString();
      newRow["Column9"] = GetNextSectionString();
      newRow["Column10"] = GetNextSectionString();
      newRow["Column11"] = GetNextSectionString();
      newRow["Column12"] = GetNextSectionString();
      newRow["Column13"] = GetNextSectionString();
      newRow["Column14"] = GetNextSectionString();
      newRow["Column15"] = GetNextSectionString();
      newRow["Column16"] = GetNextSectionString();
      newRow["Column17"] = GetNextSectionString();
      newRow["Column18"] = GetNextSectionString();
      newRow["Column19"] = GetNextSectionString();
      newRow["Column20"] = GetNextSectionString();
      newRow["Column21"] = GetNextSectionString();
      newRow["Column22"] = GetNextSectionString();
      newRow["Column23"] = GetNextSectionString();
      newRow["Column24"] = GetNextSectionString();
      newRow["Column25"] = GetNextSectionString();

      // Reset again so the numbering pass walks the same checked sections as the text pass;
      // without the reset the cursor would start past the end and every Type would be blank.
      currentSectionOrderIndex = 0;
      m_currentColumnNumber = 0;
      newRow["Type1"] = GetNextSectionNumber();
      newRow["Type2"] = GetNextSectionNumber();
      newRow["Type3"] = GetNextSectionNumber();
      newRow["Type4"] = GetNextSectionNumber();
      newRow["Type5"] = GetNextSectionNumber();
      newRow["Type6"] = GetNextSectionNumber();
      newRow["Type7"] = GetNextSectionNumber();
      newRow["Type8"] = GetNextSectionNumber();
      newRow["Type9"] = GetNextSectionNumber();
      newRow["Type10"] = GetNextSectionNumber();
      newRow["Type11"] = GetNextSectionNumber();
      newRow["Type12"] = GetNextSectionNumber();
      newRow["Type13"] = GetNextSectionNumber();
      newRow["Type14"] = GetNextSectionNumber();
      newRow["Type15"] = GetNextSectionNumber();
      newRow["Type16"] = GetNextSectionNumber();
      newRow["Type17"] = GetNextSectionNumber();
      newRow["Type18"] = GetNextSectionNumber();
      newRow["Type19"] = GetNextSectionNumber();
      newRow["Type20"] = GetNextSectionNumber();
      newRow["Type21"] = GetNextSectionNumber();
      newRow["Type22"] = GetNextSectionNumber();
      newRow["Type23"] = GetNextSectionNumber();
      newRow["Type24"] = GetNextSectionNumber();
      newRow["Type25"] = GetNextSectionNumber();

      m_columnsDataTable.Rows.Add(newRow);
    }

    /// <summary>
    /// Skips unchecked entries, then casts the saved-order value at the cursor to int and uses it
    /// as an index into m_reportSectionsAndOrderText, so the array's order must match the enum's
    /// integer values. An out-of-range value gives an empty header but still consumes the section,
    /// which keeps later columns aligned with the data columns.
    /// </summary>
    private string GetNextSectionString()
    {
      m_currentColumnNumber++;

      //Assume that the string is blank at first.
      string textString = string.Empty;
      
      //Move currentSectionOrderIndex until it corresponds to an indix for a ture checked option.
      while( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderCheckState.Count &&
          m_databaseData.m_filterOptions.SectionsAndOrderCheckState[currentSectionOrderIndex] == false )
      {
        currentSectionOrderIndex++;
      }

      // Check state and saved order are read at the same position, so the two lists are treated as
      // parallel. Once the cursor passes the end, every remaining column is empty.
      if( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderSavedOrder.Count )
      {
        int sectionOrderIndex = (int)m_databaseData.m_filterOptions.SectionsAndOrderSavedOrder[currentSectionOrderIndex];
        if( sectionOrderIndex < m_reportSectionsAndOrderText.Length )
        {
          textString = m_reportSectionsAndOrderText[sectionOrderIndex];
        }
        currentSectionOrderIndex++;
      }

      return textString;
    }

    /// <summary>
    /// Same walk as GetNextSectionString, but returns the column number instead of text.
    /// m_currentColumnNumber counts every call, including blank ones, so a non-empty number always
    /// equals the column's position.
    /// </summary>
    private string GetNextSectionNumber()
    {
      m_currentColumnNumber++;

      //Assume that the string is blank at first.
      string textString = string.Empty;
      
      //Move currentSectionOrderIndex until it corresponds to an indix for a ture checked option.
      while( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderCheckState.Count &&
          m_databaseData.m_filterOptions.SectionsAndOrderCheckState[currentSectionOrderIndex] == false )
      {
        currentSectionOrderIndex++;
      }

      if( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderSavedOrder.Count )
      {
        textString = m_currentColumnNumber.ToString();
        currentSectionOrderIndex++;
      }

      return textString;
    }

    /// <summary>
    /// A SortOptions value other than the two handled leaves each patient's m_sortOption unchanged.
    /// </summary>
    private void SetupPatientSort()
    {
      //Setup the sort options for the patients. This sort options
      // have nothing to do with the report sort options. Those options
      // are for sorting on the patient after everything is done.
      foreach( PatientData patient in m_databaseData.m_allPatients.m_patientDataCollection )
      {
        if( m_databaseData.m_filterOptions.SortOptions == (int)EPatientAppointmentSort.ByTimeAndAlpha )
        {
          patient.m_sortOption = (int)EPatientSortArrangment.ByApptTimeAndAlpha;
        }
        else if( m_databaseData.m_filterOptions.SortOptions == (int)EPatientAppointmentSort.ByTimeAndProv )
        {
          patient.m_sortOption = (int)EPatientSortArrangment.ByApptTimeAndProvider;
        }
      }
    }

    /// <summary>
    /// Called once after all patients are formatted. It appends every still-deferred appointment in
    /// list order, pointing m_appointmentIndex at that appointment for AddPatientToRow and
    /// restoring it afterwards. The list is not cleared.
    /// </summary>
    public void HandleRemainingAppointments( List<PatientData> patientDataCollection, List<PatientSummaryTuple> patientSummaryTupleList )
    {
      int i = 0;
      //Add every previously unadded appointment.
      for( i = 0; i<patientSummaryTupleList.Count; i++ )
      {
        PatientSummaryTuple patientSummaryTuple = patientSummaryTupleList[i];
        int appointmentIndexTemp = m_appointmentIndex;
        m_appointmentIndex = patientSummaryTuple.AppointmentIndex;

        //Add the patient.
        AddPatientToRow( patientDataCollection[patientSummaryTuple.PatientIndex] );
        m_appointmentIndex = appointmentIndexTemp;
      }
    }

    /// <summary>
    /// Runs before the current patient's own row is written and emits each deferred appointment
    /// that ShouldPatientBeAdded places ahead of it. Example: the patient's time is 10:00 and a
    /// deferred appointment is at 9:30; 10:00 &gt; 9:30, so the 9:30 row is written first and
    /// removed from the list.
    /// </summary>
    public void HandleSecondAppointments( PatientData patient
                                        , List<PatientData> patientDataCollection
                                        , List<PatientSummaryTuple> patientSummaryTupleList )
    {
      TimeSpan patientApptTime; 
      TimeSpan timeCompare;

      patientApptTime = patient.GetPatientApptTime();
      //Loop throuth the list of unused appointments
      for( int j=0; j<patientSummaryTupleList.Count; j++ )
      {
        PatientSummaryTuple patientSummaryTuple = patientSummaryTupleList[j];
        PatientData comparePatient = patientDataCollection[patientSummaryTuple.PatientIndex];

        // The deferred entry's time comes from its own stored appointment, not from the other
        // patient's first appointment.
        timeCompare = comparePatient.ApptDataList[patientSummaryTuple.AppointmentIndex].m_appointmentRecord.Time;
        
        //Add the previously not added appointment if it should be added 
        // before the current patient's appointment.
        if( ShouldPatientBeAdded( patient, comparePatient, patientApptTime, timeCompare ) )
        {
          int appointmentIndexTemp = m_appointmentIndex;
          m_appointmentIndex = patientSummaryTuple.AppointmentIndex;

          //Add the patient.
          AddPatientToRow( patientDataCollection[patientSummaryTuple.PatientIndex] );
          // Removing an entry shifts the later entries down, so j is decremented to re-examine the
          // same position; without it the next entry would be skipped.
          patientSummaryTupleList.RemoveAt( j );
          j--;
          m_appointmentIndex = appointmentIndexTemp;
        }
      }
    }

    /// <summary>
    /// Returns true when comparePatient's appointment belongs before patient's. With provider
    /// sorting, a greater provId for patient decides true on its own. Otherwise the later time for
    /// patient gives true, and equal times fall back to PatientData.CompareNames. A provId that
    /// does not favour patient does not block the time check.
    /// </summary>
    public bool ShouldPatientBeAdded( PatientData patient, PatientData comparePatient, TimeSpan patientTime, TimeSpan timeCompare )
    {
      bool returnValue = false;

      //If sorting by time and provider, check the provider id strings.
      if( patient.m_sortOption == (int)EPatientSortArrangment.ByApptTimeAndProvider &&
          string.Compare(patient.provId, comparePatient.provId) > 0 )
      {
        returnValue = true;
      }

      //If it didn't happen because of provider sorting, make it happen now.
      if( returnValue == false )
      {
        //Add the patient if they come later sorted by time.
        if( patientTime > timeCompare )
        {
          returnValue = true;
        }

        //If the two patients have the same sort check their names.
        else if( patientTime == timeCompare )
        {
          if( PatientData.CompareNames( patient, comparePatient ) > 0 )
          {
            returnValue = true;
          }
        }
      }

      return returnValue;
    }

    /// <summary>
    /// Sorts the shared patient list in place, then visits patients in that order. patIndex is each
    /// patient's position in the sorted list, which the deferred tuples store, so the list must not
    /// be reordered before HandleRemainingAppointments finishes.
    /// </summary>
    public void FormatAllRows()
    {
      // Sorting happens after SetupPatientSort, so each patient already carries its m_sortOption
      // when the sort runs.
      m_databaseData.m_allPatients.m_patientDataCollection.Sort();

      List<PatientData> patientDataCollection = m_databaseData.m_allPatients.m_patientDataCollection;
      List<PatientSummaryTuple> patientSummaryTupleList = new List<PatientSummaryTuple>();

      //Go through each patient.
      int patIndex = 0;
      foreach( PatientData patient in patientDataCollection )
      {
        FormatPatient(patientSummaryTupleList, patient, patientDataCollection, patIndex);
        patIndex++;
      }

      HandleRemainingAppointments( patientDataCollection, patientSummaryTupleList );
    }

    /// <summary>
    /// Writes a row for the patient's first qualifying appointment and defers the rest, after first
    /// flushing any deferred appointments that belong ahead of this patient.
    /// </summary>
    private void FormatPatient(List<PatientSummaryTuple> patientSummaryTupleList, PatientData patient, List<PatientData> patientDataCollection, int patIndex)
    {
      //If the summary tuple isn't empty. Check the stored appointments to see if one
      // should be inseerted before the current patient.
      if( patientSummaryTupleList.Count > 0 &&
          patient.ApptDataList.Count > 0 )
      {
        // This runs before m_sortOption is reset below, so ShouldPatientBeAdded still sees the
        // option SetupPatientSort gave the current patient.
        HandleSecondAppointments( patient, patientDataCollection, patientSummaryTupleList );
      }

      //Treat every appointment that patient has that is for filter
      // options for today or tomorrow.
      bool patientAdded = false;
      // From here on this patient carries ByAppointmentTime. ShouldPatientBeAdded reads only the
      // current patient's option, so the value matters only if this patient is compared as the
      // current one again.
      patient.m_sortOption = (int)EPatientSortArrangment.ByAppointmentTime;
      // The patient-level day flags act as a coarse filter. HandleAddingPatient applies the same
      // UseAppointmentsFor rule again to each appointment's date.
      if( (patient.m_hasApptForToday &&
          (m_databaseData.m_filterOptions.UseAppointmentsFor == 0 ||
          m_databaseData.m_filterOptions.UseAppointmentsFor == 2) )
          ||
          (patient.m_hasApptForTomorrow &&
          (m_databaseData.m_filterOptions.UseAppointmentsFor == 1 ||
          m_databaseData.m_filterOptions.UseAppointmentsFor == 2) ) )
      {
        if( m_databaseData.IsPatientIncluded( patient ) )
        {
          //Check every appointment
          for( m_appointmentIndex = 0; m_appointmentIndex < patient.ApptDataList.Count; m_appointmentIndex++ )
          {
            // The field m_appointmentIndex is the loop counter, so AddPatientToRow inside
            // HandleAddingPatient reads the appointment being visited. patientAdded is passed
            // through so that only the first included appointment gets a row here.
            patientAdded = HandleAddingPatient(patientSummaryTupleList, patient, patIndex, patientAdded);
          }
        }
      }
    }

    /// <summary>
    /// Returns the updated patientAdded flag. For a matching date, the first included appointment
    /// writes a row at once, and each later included one is stored as (patIndex,
    /// m_appointmentIndex). Appointments on other dates, or ones not included, change nothing.
    /// Example: included huddle-date appointments at indices 0 and 2 give a row for 0 and a tuple
    /// (patIndex, 2).
    /// </summary>
    private bool HandleAddingPatient(List<PatientSummaryTuple> patientSummaryTupleList
                                    , PatientData patient
                                    , int patIndex
                                    , bool patientAdded )
    {
      if( (patient.ApptDataList[m_appointmentIndex].m_appointmentRecord.Date == m_databaseData.m_huddleDate &&
          (m_databaseData.m_filterOptions.UseAppointmentsFor == 0 ||
          m_databaseData.m_filterOptions.UseAppointmentsFor == 2)  )
          ||
          (patient.ApptDataList[m_appointmentIndex].m_appointmentRecord.Date == m_databaseData.m_tomorrowDate 
          && (m_databaseData.m_filterOptions.UseAppointmentsFor == 1 ||
          m_databaseData.m_filterOptions.UseAppointmentsFor == 2) ))
      {
        //If the patient hasn't been added already, add it.
        if( patientAdded == false )
        {
          if( m_databaseData.IsAppointmentIncluded( patient, patient.ApptDataList[m_appointmentIndex] ) )
          {
            patientAdded = true;
            AddPatientToRow( patient );
          }
        }

        //Otherwise, stor the appointment index. We need to fill in the extras.
        else if( m_databaseData.IsAppointmentIncluded( patient, patient.ApptDataList[m_appointmentIndex] ) )
        {
          PatientSummaryTuple patientSummaryTuple = new PatientSummaryTuple( patIndex, m_appointmentIndex );
          patientSummaryTupleList.Add( patientSummaryTuple );
        }
      }

      return patientAdded;
    }

    /// <summary>
    /// Resetting the cursor makes DataColumnN line up with header ColumnN, because both skip the
    /// same unchecked entries from the start of the lists.
    /// </summary>
    private void AddPatientToRow(PatientData patient)
    {
      DataRow newRow = m_PatientsDataTable.NewRow();

      //Reset the current section order to the first section in the order saved
      // when generating cells. Then get the next column values.
      currentSectionOrderIndex = 0;
      newRow["PatName"] = patient.m_patientName;
      newRow["DataColumn1"] = GetPatientColumnValue(patient);
      newRow["DataColumn2"] = GetPatientColumnValue(patient);
      newRow["DataColumn3"] = GetPatientColumnValue(patient);
      newRow["DataColumn4"] = GetPatientColumnValue(patient);
      newRow["DataColumn5"] = GetPatientColumnValue(patient);
      newRow["DataColumn6"] = GetPatientColumnValue(patient);
      newRow["DataColumn7"] = GetPatientColumnValue(patient);
      newRow["DataColumn8"] = GetPatientColumnValue(patient);
      newRow["DataColumn9"] = GetPatientColumnValue(patient);
      newRow["DataColumn10"] = GetPatientColumnValue(patient);
      newRow["DataColumn11"] = GetPatientColumnValue(patient);
      newRow["DataColumn12"] = GetPatientColumnValue(patient);
      newRow["DataColumn13"] = GetPatientColumnValue(patient);
      newRow["DataColumn14"] = GetPatientColumnValue(patient);
      newRow["DataColumn15"] = GetPatientColumnValue(patient);
      newRow["DataColumn16"] = GetPatientColumnValue(patient);
      newRow["DataColumn17"] = GetPatientColumnValue(patient);
      newRow["DataColumn18"] = GetPatientColumnValue(patient);
      newRow["DataColumn19"] = GetPatientColumnValue(patient);
      newRow["DataColumn20"] = GetPatientColumnValue(patient);
      newRow["DataColumn21"] = GetPatientColumnValue(patient);
      newRow["DataColumn22"] = GetPatientColumnValue(patient);
      newRow["DataColumn23"] = GetPatientColumnValue(patient);
      newRow["DataColumn24"] = GetPatientColumnValue(patient);
      newRow["DataColumn25"] = GetPatientColumnValue(patient);

      m_PatientsDataTable.Rows.Add(newRow);
    }

    /// <summary>
    /// Reads the appointment at m_appointmentIndex before checking whether a section remains.
    /// m_appointmentIndex must therefore be a valid index into patient.ApptDataList even for the
    /// trailing blank columns.
    /// </summary>
    private string GetPatientColumnValue(PatientData patient)
    {
      //Assume that the string is blank at first.
      string textString = string.Empty;
      
      //Move currentSectionOrderIndex until it corresponds to an indix for a ture checked option.
      while( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderCheckState.Count &&
          m_databaseData.m_filterOptions.SectionsAndOrderCheckState[currentSectionOrderIndex] == false )
      {
        currentSectionOrderIndex++;
      }

      AppointmentData apptData = patient.ApptDataList[m_appointmentIndex];

      if( currentSectionOrderIndex < m_databaseData.m_filterOptions.SectionsAndOrderSavedOrder.Count )
      {
        // The first four cases depend on the chosen appointment. The rest read patient-wide flags,
        // so every row for the same patient shows the same marks in those columns.
        EHuddleSectionAndOrder sectionOrder = m_databaseData.m_filterOptions.SectionsAndOrderSavedOrder[currentSectionOrderIndex];
        currentSectionOrderIndex++;

        switch( sectionOrder )
        {
          case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
          textString = XorBlank(apptData.m_hasApptNote);
          break;
          case EHuddleSectionAndOrder.AppointmentsWithLabCase:
          textString = XorBlank(apptData.m_hasLabCase);
          break;
          case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
          textString = XorBlank(m_databaseData.IsAppointmentStatusSelected(apptData.m_appointmentRecord.Status));
          break;
          case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
          textString = XorBlank(m_databaseData.IsAppointmentTypeSelected(apptData.m_appointmentRecord.ApptType));
          break;
          case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
          textString = XorBlank(patient.m_TaHasMissedAppointments);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
          textString = XorBlank(patient.m_TaHasMedicalAlerts);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
          textString = XorBlank(patient.m_TaHasPatientAlerts);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
          textString = XorBlank(patient.m_TaHasPatientNote);
          break;
          case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
          textString = XorBlank(patient.m_TaHasBirthdayInTimePeriod);
          break;
          case EHuddleSectionAndOrder.NewPatients:
          textString = XorBlank(patient.m_TaIsNewPatient);
          break;
          case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
          textString = XorBlank(patient.m_TaReferredTo);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
          textString = XorBlank(patient.m_TaHasTreatmentPlan);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
          textString = XorBlank(patient.m_TaHasUnscheduledOrBrokenAppointment);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
          textString = XorBlank(patient.m_TaHasOverdueCCWithNoFutureAppointment);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
          textString = XorBlank(patient.m_TaHasFamilyMemberWithNoFutureAppointment);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
          textString = XorBlank(patient.m_TaHasConsentDateOld);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
          textString = XorBlank(patient.m_TaHasQuestionnaireResponseOld);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
          textString = XorBlank(patient.m_TaHasNoEmailAddress);
          break;
          case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
          textString = XorBlank(patient.m_TaHasNoPhoneNum);
          break;
          case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
          textString = XorBlank(patient.m_TaInsuranceNotEligible);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
          textString = XorBlank(patient.m_TaHasNoInsurance);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
          textString = XorBlank(patient.m_TaHasBalance);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
          textString = XorBlank(patient.m_TaHasPaymentPastDue);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
          textString = XorBlank(patient.m_TaHasGuarantorNote);
          break;
          case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
          textString = XorBlank(patient.m_TaHasBillingType);
          break;
          // A section with no matching case leaves the column blank but still consumes its
          // position.
          default: break;
        }
      }

      return textString;
    }

    /// <summary>
    /// Turns a flag into the report's mark: "X" for true, empty for false.
    /// </summary>
    private string XorBlank(bool value)
    {
      string text = string.Empty;
      if( value == true )
      {
        text = "X";
      }

      return text;
    }
  }

  /// <summary>
  /// Deferred appointment reference: PatientIndex is the position in the sorted patient list and
  /// AppointmentIndex is the position in that patient's ApptDataList. Both are set only by the
  /// constructor.
  /// </summary>
  public class PatientSummaryTuple
  {
    public int PatientIndex { get; private set; }
    public int AppointmentIndex { get; private set; }

    public PatientSummaryTuple(int patientIndex, int appointmentIndex)
    {
      PatientIndex = patientIndex;
      AppointmentIndex = appointmentIndex;
    }
  }
}
