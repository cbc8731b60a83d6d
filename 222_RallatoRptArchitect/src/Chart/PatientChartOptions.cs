/*
 * Holds the patient chart print settings as a serializable object: the page top margin, which note
 * and work categories print, which chart columns appear, the teeth style and which patient
 * identifiers are hidden. DeepClone makes an independent copy of these values, and
 * XMLPatientChartOptions has a constructor that reads the same fields to build a theme for XML
 * storage. Creating an instance also reads PatientPrintOptionsManager.TheInstance, so the manager
 * singleton exists once any options object has been made.
 */
#region Using directives

using System;
using Rallato.Common.Interfaces.Settings;
using Rallato.PORep;

#endregion

namespace Rallato.RptArchitect.Chart
{
	/// <summary>
	/// Summary description for PatientChartOptions.
	/// </summary>
	[Serializable]
	public class PatientChartOptions : CurrentOptionsBase 
	{
		public double		TopMargin;
		public bool			ProgressNotes;
		public bool			AllDisplayedNotes;
		public bool			BothTodaysAndTxPlan;
		public bool			OnlyTxPlan;
		public bool			OnlyTodaysWork;
		public bool			IncludeGraphicChart;
		public bool			IncludeLegend;
		public bool			ExcludeEstimate;
		public bool			PrintPreview;
		/// <summary>
		/// Column layout for the printed chart. Apart from the TeethStyle string, it is the only
		/// reference-type field, so it is the only one DeepClone copies with its own clone call.
		/// </summary>
		public DUGMetaData  MetaData;
		public bool			ProgNotesTreatmentPlan;
		public bool			ProgNotesCompletedWork;
		public bool			ProgNotesExistingWork;
		public bool			ProgNotesConditions;
		public bool			ProgNotesExams;
		public bool			ProgNotesProcedureNotes;
		public bool			ProgNotesClinicalNotes;
		public bool			ChartTooth;
		public bool			ChartSurface;
		public bool			ChartProcCode;
		public bool			ChartProvider;
		public bool			ChartDescription;
		public bool			ChartAmount;
		public bool			ChartPortion;
		public bool			ChartPrimaryIns;
		public bool			ChartSecondaryIns;
		public string		TeethStyle;
		public bool			HidePatSSN;
		public bool			HidePatChartNum;
		public bool			HidePatBirthdate;
		

		// Manager
		private PatientPrintOptionsManager _PPOManager = PatientPrintOptionsManager.TheInstance;

		#region patientChartOption
		/// <summary>
		/// Constructor
		/// </summary>
		public PatientChartOptions()
		{
		}

		/// <summary>
		/// Get Title string
		/// </summary>
		/// <returns></returns>	
		public override string ToString() 
		{
			return Title;
		}


		/// <summary>
		/// Builds a new instance and copies each public field, plus the title and its changed flag
		/// from the base class. Value fields and the TeethStyle string are copied by plain
		/// assignment. The clone gets its manager reference from its own field initializer, which
		/// returns the same singleton.
		/// </summary>
		public override CurrentOptionsBase DeepClone() 
		{
			PatientChartOptions clone = new PatientChartOptions();
			clone._Title                 = _Title;
			// The flag is copied through its setter method, so the clone reports the same
			// TitleChanged state as the source.
			clone.SetTitleChanged(TitleChanged);
			clone.TopMargin              = TopMargin;
			clone.ProgressNotes          = ProgressNotes;
			clone.AllDisplayedNotes      = AllDisplayedNotes;
			clone.BothTodaysAndTxPlan    = BothTodaysAndTxPlan;
			clone.OnlyTxPlan             = OnlyTxPlan;
			clone.OnlyTodaysWork         = OnlyTodaysWork;
			clone.IncludeGraphicChart    = IncludeGraphicChart;
			clone.IncludeLegend			 = IncludeLegend;
			clone.ExcludeEstimate		 = ExcludeEstimate;
			clone.PrintPreview			 = PrintPreview;
			// MetaData is cloned rather than shared, so edits to the column layout on the clone
			// never reach the original. A null MetaData stays null on the clone.
			clone.MetaData				 = MetaData == null ? null : MetaData.DeepClone();
			
			clone.ProgNotesTreatmentPlan = ProgNotesTreatmentPlan;
			clone.ProgNotesCompletedWork = ProgNotesCompletedWork;
			clone.ProgNotesExistingWork  = ProgNotesExistingWork;
			clone.ProgNotesConditions    = ProgNotesConditions;
			clone.ProgNotesExams		 = ProgNotesExams;
			clone.ProgNotesProcedureNotes = ProgNotesProcedureNotes;
			clone.ProgNotesClinicalNotes = ProgNotesClinicalNotes;
			
			clone.ChartTooth			 = ChartTooth;
			clone.ChartSurface			 = ChartSurface;
			clone.ChartProcCode			 = ChartProcCode;
			clone.ChartProvider			 = ChartProvider;
			clone.ChartDescription		 = ChartDescription;
			clone.ChartAmount			 = ChartAmount;
			clone.ChartPortion			 = ChartPortion;
			clone.ChartPrimaryIns		 = ChartPrimaryIns;
			clone.ChartSecondaryIns	     = ChartSecondaryIns;
			clone.TeethStyle			 = TeethStyle;
			clone.HidePatSSN			 = HidePatSSN;
			clone.HidePatChartNum		 = HidePatChartNum;
			clone.HidePatBirthdate		 = HidePatBirthdate;

			return clone;
		}

		#endregion
	}

}
