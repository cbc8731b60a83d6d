/*
 * Stores patient chart print settings as an XML theme and keeps one process-wide holder for the
 * current theme. XMLPatientChartOptions mirrors the fields of PatientChartOptions, and its
 * properties carry XML node names. The column layout has no node of its own, so it is kept as a
 * flat string through MetaDataToString and StringToMetaData. PatientPrintOptionsManager is a
 * lazily created singleton that holds one XMLPatientChartOptions as the current theme and hands
 * out fresh default themes.
 */
#region Using directives

using System;
using Rallato.Common.Interfaces.Settings;
using Rallato.PORep;
using Rallato.XMLEngine;

#endregion

namespace Rallato.RptArchitect.Chart
{
	#region PatientChartOptions theme
	/// <summary>
	/// Theme object read and written as a PatientChartOptionsTheme XML document. The parameterless
	/// constructor gives the stock defaults, with most print flags on. The other constructor takes
	/// a snapshot of a PatientChartOptions so it can be saved.
	/// </summary>
	[XMLDocument("PatientChartOptionsTheme")]
	public class XMLPatientChartOptions : CurrentOptionsBase,ITheme
	{
		#region Fields
		/// <summary>
		/// Starts as Modified. Only the parameterless constructor changes it to StandardTheme, so
		/// themes copied from a PatientChartOptions count as modified.
		/// </summary>
		private EThemeType _eType = EThemeType.Modified;
		private double _TopMargin;
		private bool _ProgressNotes = true;
		private bool _AllDisplayedNotes = true;
		private bool _BothTodaysAndTxPlan;
		private bool _OnlyTxPlan;
		private bool _OnlyTodaysWork;
		private bool _IncludeGraphicChart = true;
		private bool _IncludeLegend = true;
		private bool _ExcludeEstimate;
		private bool _PrintPreview;
		private DUGMetaData _MetaData;
		/// <summary>
		/// Text form of _MetaData. Neither conversion method reads or writes it. For the column
		/// layout to reach the XML, a caller has to copy the result of MetaDataToString here before
		/// saving, and pass this value to StringToMetaData after loading.
		/// </summary>
		private string _MetaDataString;
		private bool _ProgNotesTreatmentPlan = true;
		private bool _ProgNotesCompletedWork = true;
		private bool _ProgNotesExistingWork = true;
		private bool _ProgNotesConditions = true;
		private bool _ProgNotesExams = true;
		private bool _ProgNotesProcedureNotes = true;
		private bool _ProgNotesClinicalNotes = true;
		private bool _ChartTooth = true;
		private bool _ChartSurface = true;
		private bool _ChartProcCode = true;
		private bool _ChartProvider = true;
		private bool _ChartDescription = true;
		private bool _ChartAmount = true;
		private bool _ChartPortion = true;
		private bool _ChartPrimaryIns = true;
		private bool _ChartSecondaryIns = true;
		/// <summary>
		/// Default only for themes made by the parameterless constructor; the copy constructor
		/// replaces it with the source's value, null included.
		/// </summary>
		private string _TeethStyle = "Same as Displayed";
		private bool _HidePatSSN;
		private bool _HidePatChartNum;
		private bool _HidePatBirthdate;
		#endregion Fields

		/// <summary>
		/// Constructor
		/// </summary>
		public XMLPatientChartOptions()
		{
			this.ThemeName = "Default";
			this._eType = EThemeType.StandardTheme;
			// The copy constructor leaves this field null, so only default themes start with an
			// empty layout string.
			this._MetaDataString = string.Empty;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public XMLPatientChartOptions(PatientChartOptions pco)
		{
			// Title goes through the base property and TitleChanged through its setter method, so
			// the snapshot keeps the source's changed flag.
			this.Title					 = pco.Title;
			this.SetTitleChanged(pco.TitleChanged);
			this._TopMargin				 = pco.TopMargin;
			this._ProgressNotes			 = pco.ProgressNotes;
			this._AllDisplayedNotes		 = pco.AllDisplayedNotes;
			this._BothTodaysAndTxPlan	 = pco.BothTodaysAndTxPlan;
			this._OnlyTxPlan			 = pco.OnlyTxPlan;
			this._OnlyTodaysWork		 = pco.OnlyTodaysWork;
			this._IncludeGraphicChart	 = pco.IncludeGraphicChart;
			this._IncludeLegend			 = pco.IncludeLegend;
			this._ExcludeEstimate		 = pco.ExcludeEstimate;
			this._PrintPreview		 = pco.PrintPreview;
			this._ProgNotesTreatmentPlan = pco.ProgNotesTreatmentPlan;
			this._ProgNotesCompletedWork = pco.ProgNotesCompletedWork;
			this._ProgNotesExistingWork  = pco.ProgNotesExistingWork;
			this._ProgNotesConditions    = pco.ProgNotesConditions;
			this._ProgNotesExams		 = pco.ProgNotesExams;
			this._ProgNotesProcedureNotes = pco.ProgNotesProcedureNotes;
			this._ProgNotesClinicalNotes = pco.ProgNotesClinicalNotes;
			this._ChartTooth			 = pco.ChartTooth;
			this._ChartSurface			 = pco.ChartSurface;
			this._ChartProcCode			 = pco.ChartProcCode;
			this._ChartProvider			 = pco.ChartProvider;
			this._ChartDescription		 = pco.ChartDescription;
			this._ChartAmount			 = pco.ChartAmount;
			this._ChartPortion			 = pco.ChartPortion;
			this._ChartPrimaryIns		 = pco.ChartPrimaryIns;
			this._ChartSecondaryIns	     = pco.ChartSecondaryIns;
			this._HidePatSSN			 = pco.HidePatSSN;
			this._HidePatChartNum		 = pco.HidePatChartNum;
			this._HidePatBirthdate		 = pco.HidePatBirthdate;
			this._TeethStyle			 = pco.TeethStyle;
			// The layout is shared by reference here, not cloned as in DeepClone, so edits to the
			// source's layout show through in this theme. _MetaDataString is not filled in and
			// stays null until it is set.
			this._MetaData				 = pco.MetaData;
		}

		#region MetadataString

		/// <summary>
		/// Flattens the column layout to text: elements are joined with '=', and each element is
		/// its column name, OriginX and state joined with ','. For example, Tooth at 0 read-only
		/// followed by Amount at 120 hidden gives "Tooth,0,ReadOnly=Amount,120,Hide". A null or
		/// empty layout gives an empty string. Column names must not contain '=' or ',', or
		/// StringToMetaData will split them apart.
		/// </summary>
		public string MetaDataToString()
		{
			string metaString = "";
			bool firstElem = true;
			if (_MetaData != null)
			{
				foreach (DUGMetaDataElement elem in _MetaData)
				{
					if (firstElem)
					{
						firstElem = false;
					}
					else
					{
						metaString += "=";
					}
					metaString += elem.DataColumnName;
					metaString += ",";
					metaString += elem.OriginX.ToString();
					// Only ReadOnly is written by name. Any other column state is written as Hide,
					// so a round trip turns every non-ReadOnly state into Hide.
					if (elem.ColumnState == EDefaultColumnState.ReadOnly)
					{
						metaString += ",ReadOnly";
					}
					else
					{
						metaString += ",Hide";
					}
					
				}
			}
			return metaString;
		}

		/// <summary>
		/// Rebuilds _MetaData from text in the MetaDataToString format and always replaces the old
		/// layout, even when nothing parses. An empty string splits into one empty piece with a
		/// single field, so the result is an empty layout. dataString must not be null, because
		/// Split is called on it directly. Each piece needs at least three comma fields: shorter
		/// pieces are skipped and extra fields are ignored.
		/// </summary>
		public void StringToMetaData(string dataString)
		{
			int i = 0;
			string[] cols;
			char[] charbuf0 = {'='};
			char[] charbuf1 = {','};
			cols = dataString.Split(charbuf0);
			string name = string.Empty;
			int origin = 0;
			EDefaultColumnState state = EDefaultColumnState.ReadOnly;
			_MetaData = new DUGMetaData();
			for (i = 0; i < cols.Length; i++)
			{
				string[] metaStrings;
				metaStrings = cols[i].Split(charbuf1);
				if (metaStrings.Length >= 3)
				{
					try
					{
						name = metaStrings[0];
						// If this parse throws, the error goes to the console and the element is
						// still added below. It keeps this piece's name, but its origin and state
						// are left over from the previous piece, or 0 and ReadOnly for the first
						// piece.
						origin = Int32.Parse(metaStrings[1]);
						if (metaStrings[2] == "ReadOnly")
						{
							state = EDefaultColumnState.ReadOnly;
						}
						else
						{
							state = EDefaultColumnState.Hide;	
						}
					}
					catch(System.Exception e)
					{
						Console.WriteLine("Pat chart options element not correct. " + e.Message);
					}
					this._MetaData.Add(new DUGMetaDataElement(name,name,state,origin,90));
				}

			}
		}

		#endregion

		public override string ToString()
		{
			return Title;
		}

		#region PatientChartOptions

		/// <summary>
		/// Maps the base class title to the XML node Title, so ThemeName and ToString return the
		/// same text.
		/// </summary>
		[XMLSingleNodeAttribute("Title")]
		public string ThemeName
		{
			get{return _Title;}
			set{_Title = value;}
		}

		[XMLSingleNodeAttribute("ThemeType")]
		public EThemeType ThemeType
		{
			get{return _eType;}
			set{_eType = value;}
		}

		[XMLSingleNodeAttribute("TopMargin")]
		public double TopMargin
		{
			get{return _TopMargin;}
			set{_TopMargin = value;}
		}

		[XMLSingleNodeAttribute("ProgressNotes")]
		public bool ProgressNotes
		{
			get{return _ProgressNotes;}
			set{_ProgressNotes = value;}
		}

		[XMLSingleNodeAttribute("AllDisplayedNotes")]
		public bool AllDisplayedNotes
		{
			get{return _AllDisplayedNotes;}
			set{_AllDisplayedNotes = value;}
		}

		[XMLSingleNodeAttribute("BothTodaysAndTxPlan")]
		public bool BothTodaysAndTxPlan
		{
			get{return _BothTodaysAndTxPlan;}
			set{_BothTodaysAndTxPlan = value;}
		}

		[XMLSingleNodeAttribute("OnlyTxPlan")]
		public bool OnlyTxPlan
		{
			get{return _OnlyTxPlan;}
			set{_OnlyTxPlan = value;}
		}

		[XMLSingleNodeAttribute("OnlyTodaysWork")]
		public bool OnlyTodaysWork
		{
			get{return _OnlyTodaysWork;}
			set{_OnlyTodaysWork = value;}
		}

		[XMLSingleNodeAttribute("IncludeGraphicChart")]
		public bool IncludeGraphicChart
		{
			get{return _IncludeGraphicChart;}
			set{_IncludeGraphicChart = value;}
		}

		[XMLSingleNodeAttribute("IncludeLegend")]
		public bool IncludeLegend
		{
			get{return _IncludeLegend;}
			set{_IncludeLegend = value;}
		}

		[XMLSingleNodeAttribute("ExcludeEstimate")]
		public bool ExcludeEstimate
		{
			get{return _ExcludeEstimate;}
			set{_ExcludeEstimate = value;}
		}

		[XMLSingleNodeAttribute("PrintPreview")]
		public bool PrintPreview
		{
			get{return _PrintPreview;}
			set{_PrintPreview = value;}
		}

		/// <summary>
		/// Has no XML attribute, so the layout object itself is not written; only MetadataString
		/// is.
		/// </summary>
		public DUGMetaData MetaData
		{
			get{return _MetaData;}
			set{_MetaData = value;}
		}

		[XMLSingleNodeAttribute("MetaDataString")]
		public string MetadataString
		{
			get{return _MetaDataString;}
			set{_MetaDataString = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesTreatmentPlan")]
		public bool ProgNotesTreatmentPlan
		{
			get{return _ProgNotesTreatmentPlan;}
			set{_ProgNotesTreatmentPlan = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesCompletedWork")]
		public bool ProgNotesCompletedWork
		{
			get{return _ProgNotesCompletedWork;}
			set{_ProgNotesCompletedWork = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesExistingWork")]
		public bool ProgNotesExistingWork
		{
			get{return _ProgNotesExistingWork;}
			set{_ProgNotesExistingWork = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesConditions")]
		public bool ProgNotesConditions
		{
			get{return _ProgNotesConditions;}
			set{_ProgNotesConditions = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesExams")]
		public bool ProgNotesExams
		{
			get{return _ProgNotesExams;}
			set{_ProgNotesExams = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesProcedureNotes")]
		public bool ProgNotesProcedureNotes
		{
			get{return _ProgNotesProcedureNotes;}
			set{_ProgNotesProcedureNotes = value;}
		}

		[XMLSingleNodeAttribute("ProgNotesClinicalNotes")]
		public bool ProgNotesClinicalNotes
		{
			get{return _ProgNotesClinicalNotes;}
			set{_ProgNotesClinicalNotes = value;}
		}

		[XMLSingleNodeAttribute("ChartTooth")]
		public bool ChartTooth
		{
			get{return _ChartTooth;}
			set{_ChartTooth = value;}
		}

		[XMLSingleNodeAttribute("ChartSurface")]
		public bool ChartSurface
		{
			get{return _ChartSurface;}
			set{_ChartSurface = value;}
		}

		[XMLSingleNodeAttribute("ChartProcCode")]
		public bool ChartProcCode
		{
			get{return _ChartProcCode;}
			set{_ChartProcCode = value;}
		}

		[XMLSingleNodeAttribute("ChartProvider")]
		public bool ChartProvider
		{
			get{return _ChartProvider;}
			set{_ChartProvider = value;}
		}

		[XMLSingleNodeAttribute("ChartDescription")]
		public bool ChartDescription
		{
			get{return _ChartDescription;}
			set{_ChartDescription = value;}
		}

		[XMLSingleNodeAttribute("ChartAmount")]
		public bool ChartAmount
		{
			get{return _ChartAmount;}
			set{_ChartAmount = value;}
		}

		[XMLSingleNodeAttribute("ChartPortion")]
		public bool ChartPortion
		{
			get{return _ChartPortion;}
			set{_ChartPortion = value;}
		}

		[XMLSingleNodeAttribute("ChartPrimaryIns")]
		public bool ChartPrimaryIns
		{
			get{return _ChartPrimaryIns;}
			set{_ChartPrimaryIns = value;}
		}

		[XMLSingleNodeAttribute("ChartSecondaryIns")]
		public bool ChartSecondaryIns
		{
			get{return _ChartSecondaryIns;}
			set{_ChartSecondaryIns = value;}
		}

		[XMLSingleNodeAttribute("TeethStyle")]
		public string TeethStyle
		{
			get{return _TeethStyle;}
			set{_TeethStyle = value;}
		}

		[XMLSingleNodeAttribute("HidePatSSN")]
		public bool HidePatSSN
		{
			get{return _HidePatSSN;}
			set{_HidePatSSN = value;}
		}

		[XMLSingleNodeAttribute("HidePatChartNum")]
		public bool HidePatChartNum
		{
			get{return _HidePatChartNum;}
			set{_HidePatChartNum = value;}
		}

		[XMLSingleNodeAttribute("HidePatBirthdate")]
		public bool HidePatBirthdate
		{
			get{return _HidePatBirthdate;}
			set{_HidePatBirthdate = value;}
		}

		#endregion

	}
	#endregion


	/// <summary>
	/// Singleton that holds the theme currently used for patient chart printing. It serves
	/// ISettingsManager through CurrentTheme and the two default accessors.
	/// </summary>
	public class PatientPrintOptionsManager : ISettingsManager
	{
		#region Fields

		static PatientPrintOptionsManager	_instance;
		private XMLPatientChartOptions		_currentTheme;

		#endregion

		#region PatientPrintOptionsManager

		/// <summary>
		/// Get the Instance
		/// </summary>
		public static PatientPrintOptionsManager TheInstance
		{
			get
			{
				// Created on first access. Every new PatientChartOptions reads TheInstance in its
				// field initializer, so making any options object also creates the manager.
				if (PatientPrintOptionsManager._instance == null)
				{
					PatientPrintOptionsManager._instance = new PatientPrintOptionsManager();
				}
				return PatientPrintOptionsManager._instance;
			}
		}

		/// <summary>
		/// Private constructor so clients cannot instantiate.
		/// </summary>
		private PatientPrintOptionsManager()
		{
			// InitializeTheme has an empty body, so a new manager has no current theme and
			// CurrentTheme returns null until a theme is assigned.
			InitializeTheme(true);
		}

		private void InitializeTheme (bool reload)
		{
		}

		/// <summary>
		/// Get or set current ITheme.
		/// </summary>
		public ITheme CurrentTheme 
		{
			get 
			{ 
				return this._currentTheme; 
			}
			set 
			{ 
				// The cast accepts only XMLPatientChartOptions or null; any other ITheme throws
				// InvalidCastException here.
				this._currentTheme = (XMLPatientChartOptions)value;
			}
		}

		/// <summary>
		/// Get default ITheme.
		/// </summary>
		/// <returns>default ITheme</returns>
		public ITheme GetDefaultTheme()
		{
			// Each call returns a new theme with the parameterless constructor's defaults, named
			// Default. It is not stored as the current theme.
			return new XMLPatientChartOptions() { ThemeType = EThemeType.StandardTheme, };
		}

		/// <summary>
		/// Get default ITheme's name.
		/// </summary>
		/// <returns>default ITheme's name</returns>
		public string GetDefaultThemeName() 
		{
			// Matches the ThemeName that the parameterless XMLPatientChartOptions constructor
			// sets.
			return "Default";
		}

		#endregion
}
}
