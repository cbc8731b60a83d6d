/*
 * Represents one row of the ProcCode table as a persistent entity. Each mapped column gets a
 * private backing field and a public property, and the ColumnMapping attribute pairs the property
 * with its column. The setters update the inherited Dirty flag so the persistence layer can tell
 * whether the record has pending changes. The constructors that take a codeId call Load to fill
 * the fields from the row with that key. The static helpers return collections through the named
 * filters declared on the class, and the IsDeprecated overloads load a record and test whether its
 * ReplacementCode is set.
 */
using System;
using System.Linq;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep
{
	[TableMapping("ProcCode")]
	[DefineFilter("SearchProcCodesByCategory", "Category =  ?", "@CatId")]
	[DefineFilter("SearchProcCodesByADACode", "ADACode =  ?", "@ADACodeString")]
	public partial class ProcedureCodeRecord : Persistent
	{
		/// <summary>
		/// Backing fields for the mapped properties below. In this class they are assigned inside
		/// the property setters, which is where the change tracking on Dirty happens.
		/// </summary>
		private string _aDACode;
		private string _abbrevDesc;
		private string _altCode1;
		private string _altCode2;
		private string _altCode3;
		private int _codeId;
		private short _category;
		private bool _multiCodeEnabled;
		private byte _permanent;
		private byte _multiCodeType;
		private byte _nestedMultiCode;
		private byte _curCode;
		private string _bicuspidCode;
		private decimal _labExpense;
		private decimal _matExpense;
		private int _noteId;
		private EPaintType _paintId;
		private string _description;
		private short _followUp;
		private short _condition;
		private EProcedureTreatmentArea _treatmentArea;
		private short _removeTooth;
		private ECopyProcedureCodeNoteTo _copyNoteTo;
		private short _rangeStart;
		private short _rangeEnd;
		private bool _chartShow;
		private EAdditionalCodesFlag _addtlCodesFlag;
		private string _mapCode1Surface;
		private string _mapCode2Surface;
		private string _mapCode3Surface;
		private string _mapCode4Surface;
		private string _mapCode5Surface;
		private short _notInsRelated;
		private short _minLen;
		private short _timePattern1;
		private short _timePattern2;
		private short _timePattern3;
		private short _timePattern4;
		private short _timePattern5;
		private short _timePattern6;
		private short _appointType;
		private short _printNote;
		private short _autoRecall;
		private short _rValueUnits;
		private short _validTooth1;
		private short _validTooth2;
		private short _validTooth3;
		private short _validTooth4;
		private short _validTooth5;
		private short _validTooth6;
		private short _validTooth7;
		private short _validTooth8;
		private short _medCrossCode;
		private bool _doNotBill;
		private short _diagnosticFlag;
		private short _diagnosisCode;
		private short _treatmentFlag;
		private short _diagNoteToClinic;
		private string _anteriorCode;
		private string _posteriorCode;
		private string _primaryCode;
		private string _permanentCode;
		private string _laymanDescription;
		private byte _startDateRequired;
		private bool _doNotSetLastVisit;
		private string _replacementCode;
		private string _defaultDescription;

		/// <summary>
		/// Creates an empty record with default field values. Nothing is read from the database, so
		/// CodeId stays 0 until it is assigned or the record is saved.
		/// </summary>
		public ProcedureCodeRecord() { }
		/// <summary>
		/// Chains to the Connection overload with a null connection. The cast on null decides which
		/// of the two connection overloads the compiler binds to.
		/// </summary>
		public ProcedureCodeRecord(int codeId) : this(codeId, (Rallato.Persist.Core.Connection) null) {}
		/// <summary>
		/// Boxes codeId as the key object and hands it, with the connection viewed as IConnection,
		/// to the inherited Load, which fills this instance.
		/// </summary>
		public ProcedureCodeRecord(int codeId, Rallato.Persist.Core.Connection con) { Load<ProcedureCodeRecord>((object) codeId, (IConnection) con);}
		/// <summary>
		/// Same as the Connection overload, but the connection is already an IConnection and is
		/// passed through unchanged.
		/// </summary>
		public ProcedureCodeRecord(int codeId, IConnection con) { Load<ProcedureCodeRecord>((object) codeId, con);}

		#region Public Data Members

		[ColumnMapping("adacode")]
		public string ADACode
		{
			get { return _aDACode; }
			set
			{
				// String != compares contents, not references. Assigning an equal string from
				// another source therefore leaves Dirty as it was, and only a real change marks
				// the record. Most setters below follow this same compare-then-mark pattern.
				if (_aDACode != value)
				{
					Dirty = true;
					_aDACode = value;
				}
			}
		}

		[ColumnMapping("abbrevdescript")]
		public string AbbrevDesc
		{
			get { return _abbrevDesc; }
			set
			{
				if (_abbrevDesc != value)
				{
					Dirty = true;
					_abbrevDesc = value;
				}
			}
		}

		[ColumnMapping("alt1")]
		public string AltCode1
		{
			get { return _altCode1; }
			set
			{
				if (_altCode1 != value)
				{
					Dirty = true;
					_altCode1 = value;
				}
			}
		}

		[ColumnMapping("alt2")]
		public string AltCode2
		{
			get { return _altCode2; }
			set
			{
				if (_altCode2 != value)
				{
					Dirty = true;
					_altCode2 = value;
				}
			}
		}

		[ColumnMapping("alt3")]
		public string AltCode3
		{
			get { return _altCode3; }
			set
			{
				if (_altCode3 != value)
				{
					Dirty = true;
					_altCode3 = value;
				}
			}
		}

		/// <summary>
		/// CodeId is the key column and is marked AutoNumber. The loading constructors pass this
		/// key value to Load.
		/// </summary>
		[AutoNumber]
		[ColumnMapping("ProcCodeId")]
		public int CodeId
		{
			get { return _codeId; }
			set
			{
				if (_codeId != value)
				{
					// Only this property raises KeyValueChanged, and it does so in addition to
					// Dirty, because the value being changed is the record's key rather than an
					// ordinary column.
					KeyValueChanged = true;
					Dirty = true;
					_codeId = value;
				}
			}
		}

		[ColumnMapping("category")]
		public short Category
		{
			get { return _category; }
			set
			{
				// Category is a short here. LoadByCategory, however, binds an int for the same
				// column through the SearchProcCodesByCategory filter.
				if (_category != value)
				{
					Dirty = true;
					_category = value;
				}
			}
		}

		/// <summary>
		/// Stored as a bool, while the related multi-code settings that follow (type, nesting,
		/// current) are bytes.
		/// </summary>
		[ColumnMapping("multicode")]
		public bool MultiCodeEnabled
		{
			get { return _multiCodeEnabled; }
			set
			{
				if (_multiCodeEnabled != value)
				{
					Dirty = true;
					_multiCodeEnabled = value;
				}
			}
		}

		[ColumnMapping("permanent")]
		public byte Permanent
		{
			get { return _permanent; }
			set
			{
				if (_permanent != value)
				{
					Dirty = true;
					_permanent = value;
				}
			}
		}

		[ColumnMapping("multicodetype")]
		public byte MultiCodeType
		{
			get { return _multiCodeType; }
			set
			{
				if (_multiCodeType != value)
				{
					Dirty = true;
					_multiCodeType = value;
				}
			}
		}

		[ColumnMapping("nestmulticode")]
		public byte NestedMultiCode
		{
			get { return _nestedMultiCode; }
			set
			{
				if (_nestedMultiCode != value)
				{
					Dirty = true;
					_nestedMultiCode = value;
				}
			}
		}

		/// <summary>
		/// The ColumnMapping string must name the table column exactly as written. The property
		/// name and the column name need not match.
		/// </summary>
		[ColumnMapping("currentmulitcode")]
		public byte CurCode
		{
			get { return _curCode; }
			set
			{
				if (_curCode != value)
				{
					Dirty = true;
					_curCode = value;
				}
			}
		}

		[ColumnMapping("BicuspidCode")]
		public string BicuspidCode
		{
			get { return _bicuspidCode; }
			set
			{
				if (_bicuspidCode != value)
				{
					Dirty = true;
					_bicuspidCode = value;
				}
			}
		}

		[ColumnMapping("labexpense")]
		public decimal LabExpense
		{
			get { return _labExpense; }
			set
			{
				// Decimal equality compares numeric value, not scale. Setting 1.00m over a stored
				// 1.0m therefore counts as no change and does not mark the record dirty.
				if (_labExpense != value)
				{
					Dirty = true;
					_labExpense = value;
				}
			}
		}

		[ColumnMapping("matexpense")]
		public decimal MatExpense
		{
			get { return _matExpense; }
			set
			{
				if (_matExpense != value)
				{
					Dirty = true;
					_matExpense = value;
				}
			}
		}

		[ColumnMapping("noteid")]
		public int NoteId
		{
			get { return _noteId; }
			set
			{
				if (_noteId != value)
				{
					Dirty = true;
					_noteId = value;
				}
			}
		}

		/// <summary>
		/// The enum value is compared with != like the numeric fields. Moving between two enum
		/// members with the same underlying number is not a change.
		/// </summary>
		[ColumnMapping("PaintId")]
		public EPaintType PaintId
		{
			get { return _paintId; }
			set
			{
				if (_paintId != value)
				{
					Dirty = true;
					_paintId = value;
				}
			}
		}

		[ColumnMapping("Descript")]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					Dirty = true;
					_description = value;
				}
			}
		}

		[ColumnMapping("followup")]
		public short FollowUp
		{
			get { return _followUp; }
			set
			{
				if (_followUp != value)
				{
					Dirty = true;
					_followUp = value;
				}
			}
		}

		[ColumnMapping("condition")]
		public short Condition
		{
			get { return _condition; }
			set
			{
				if (_condition != value)
				{
					Dirty = true;
					_condition = value;
				}
			}
		}

		[ColumnMapping("treatmentarea")]
		public EProcedureTreatmentArea TreatmentArea
		{
			get { return _treatmentArea; }
			set
			{
				if (_treatmentArea != value)
				{
					Dirty = true;
					_treatmentArea = value;
				}
			}
		}

		[ColumnMapping("removetooth")]
		public short RemoveTooth
		{
			get { return _removeTooth; }
			set
			{
				if (_removeTooth != value)
				{
					Dirty = true;
					_removeTooth = value;
				}
			}
		}

		/// <summary>
		/// The property type is an enum, while the column is named notetoclin. How the value
		/// converts between the two is left to the persistence layer.
		/// </summary>
		[ColumnMapping("notetoclin")]
		public ECopyProcedureCodeNoteTo CopyNoteTo
		{
			get { return _copyNoteTo; }
			set
			{
				if (_copyNoteTo != value)
				{
					Dirty = true;
					_copyNoteTo = value;
				}
			}
		}

		/// <summary>
		/// RangeStart and RangeEnd are independent shorts. Neither setter compares them with the
		/// other, so any pair of values, including a start above the end, is accepted.
		/// </summary>
		[ColumnMapping("rangestart")]
		public short RangeStart
		{
			get { return _rangeStart; }
			set
			{
				if (_rangeStart != value)
				{
					Dirty = true;
					_rangeStart = value;
				}
			}
		}

		[ColumnMapping("rangeend")]
		public short RangeEnd
		{
			get { return _rangeEnd; }
			set
			{
				if (_rangeEnd != value)
				{
					Dirty = true;
					_rangeEnd = value;
				}
			}
		}

		[ColumnMapping("chartshow")]
		public bool ChartShow
		{
			get { return _chartShow; }
			set
			{
				if (_chartShow != value)
				{
					Dirty = true;
					_chartShow = value;
				}
			}
		}

		[ColumnMapping("addtlcodesflag")]
		public EAdditionalCodesFlag AdditionalCodesFlag
		{
			get { return _addtlCodesFlag; }
			set
			{
				if (_addtlCodesFlag != value)
				{
					Dirty = true;
					_addtlCodesFlag = value;
				}
			}
		}

		/// <summary>
		/// The five MapCode surface strings are separate columns. Each one tracks its own changes
		/// with the same content comparison as ADACode.
		/// </summary>
		[ColumnMapping("mapcode1")]
		public string MapCode1Surface
		{
			get { return _mapCode1Surface; }
			set
			{
				if (_mapCode1Surface != value)
				{
					Dirty = true;
					_mapCode1Surface = value;
				}
			}
		}

		[ColumnMapping("mapcode2")]
		public string MapCode2Surface
		{
			get { return _mapCode2Surface; }
			set
			{
				if (_mapCode2Surface != value)
				{
					Dirty = true;
					_mapCode2Surface = value;
				}
			}
		}

		[ColumnMapping("mapcode3")]
		public string MapCode3Surface
		{
			get { return _mapCode3Surface; }
			set
			{
				if (_mapCode3Surface != value)
				{
					Dirty = true;
					_mapCode3Surface = value;
				}
			}
		}

		[ColumnMapping("mapcode4")]
		public string MapCode4Surface
		{
			get { return _mapCode4Surface; }
			set
			{
				if (_mapCode4Surface != value)
				{
					Dirty = true;
					_mapCode4Surface = value;
				}
			}
		}

		[ColumnMapping("mapcode5")]
		public string MapCode5Surface
		{
			get { return _mapCode5Surface; }
			set
			{
				if (_mapCode5Surface != value)
				{
					Dirty = true;
					_mapCode5Surface = value;
				}
			}
		}

		[ColumnMapping("notinsrelated")]
		public short NotInsRelated
		{
			get { return _notInsRelated; }
			set
			{
				if (_notInsRelated != value)
				{
					Dirty = true;
					_notInsRelated = value;
				}
			}
		}

		[ColumnMapping("minlen")]
		public short MinLen
		{
			get { return _minLen; }
			set
			{
				if (_minLen != value)
				{
					Dirty = true;
					_minLen = value;
				}
			}
		}

		/// <summary>
		/// Six time-pattern slots are stored as separate short columns. Nothing here relates them
		/// to MinLen or to each other.
		/// </summary>
		[ColumnMapping("pattern1")]
		public short TimePattern1
		{
			get { return _timePattern1; }
			set
			{
				if (_timePattern1 != value)
				{
					Dirty = true;
					_timePattern1 = value;
				}
			}
		}

		[ColumnMapping("pattern2")]
		public short TimePattern2
		{
			get { return _timePattern2; }
			set
			{
				if (_timePattern2 != value)
				{
					Dirty = true;
					_timePattern2 = value;
				}
			}
		}

		[ColumnMapping("pattern3")]
		public short TimePattern3
		{
			get { return _timePattern3; }
			set
			{
				if (_timePattern3 != value)
				{
					Dirty = true;
					_timePattern3 = value;
				}
			}
		}

		[ColumnMapping("pattern4")]
		public short TimePattern4
		{
			get { return _timePattern4; }
			set
			{
				if (_timePattern4 != value)
				{
					Dirty = true;
					_timePattern4 = value;
				}
			}
		}

		[ColumnMapping("pattern5")]
		public short TimePattern5
		{
			get { return _timePattern5; }
			set
			{
				if (_timePattern5 != value)
				{
					Dirty = true;
					_timePattern5 = value;
				}
			}
		}

		[ColumnMapping("pattern6")]
		public short TimePattern6
		{
			get { return _timePattern6; }
			set
			{
				if (_timePattern6 != value)
				{
					Dirty = true;
					_timePattern6 = value;
				}
			}
		}

		[ColumnMapping("appttype")]
		public short AppointType
		{
			get { return _appointType; }
			set
			{
				if (_appointType != value)
				{
					Dirty = true;
					_appointType = value;
				}
			}
		}

		[ColumnMapping("printnote")]
		public short PrintNote
		{
			get { return _printNote; }
			set
			{
				if (_printNote != value)
				{
					Dirty = true;
					_printNote = value;
				}
			}
		}

		[ColumnMapping("autorecall")]
		public short AutoRecall
		{
			get { return _autoRecall; }
			set
			{
				if (_autoRecall != value)
				{
					Dirty = true;
					_autoRecall = value;
				}
			}
		}

		[ColumnMapping("rvu")]
		public short RValueUnits
		{
			get { return _rValueUnits; }
			set
			{
				if (_rValueUnits != value)
				{
					Dirty = true;
					_rValueUnits = value;
				}
			}
		}

		/// <summary>
		/// Eight valid-tooth slots are stored as separate short columns with no ordering or
		/// uniqueness check between them.
		/// </summary>
		[ColumnMapping("tooth1")]
		public short ValidTooth1
		{
			get { return _validTooth1; }
			set
			{
				if (_validTooth1 != value)
				{
					Dirty = true;
					_validTooth1 = value;
				}
			}
		}

		[ColumnMapping("tooth2")]
		public short ValidTooth2
		{
			get { return _validTooth2; }
			set
			{
				if (_validTooth2 != value)
				{
					Dirty = true;
					_validTooth2 = value;
				}
			}
		}

		[ColumnMapping("tooth3")]
		public short ValidTooth3
		{
			get { return _validTooth3; }
			set
			{
				if (_validTooth3 != value)
				{
					Dirty = true;
					_validTooth3 = value;
				}
			}
		}

		[ColumnMapping("tooth4")]
		public short ValidTooth4
		{
			get { return _validTooth4; }
			set
			{
				if (_validTooth4 != value)
				{
					Dirty = true;
					_validTooth4 = value;
				}
			}
		}

		[ColumnMapping("tooth5")]
		public short ValidTooth5
		{
			get { return _validTooth5; }
			set
			{
				if (_validTooth5 != value)
				{
					Dirty = true;
					_validTooth5 = value;
				}
			}
		}

		[ColumnMapping("tooth6")]
		public short ValidTooth6
		{
			get { return _validTooth6; }
			set
			{
				if (_validTooth6 != value)
				{
					Dirty = true;
					_validTooth6 = value;
				}
			}
		}

		[ColumnMapping("tooth7")]
		public short ValidTooth7
		{
			get { return _validTooth7; }
			set
			{
				if (_validTooth7 != value)
				{
					Dirty = true;
					_validTooth7 = value;
				}
			}
		}

		[ColumnMapping("tooth8")]
		public short ValidTooth8
		{
			get { return _validTooth8; }
			set
			{
				if (_validTooth8 != value)
				{
					Dirty = true;
					_validTooth8 = value;
				}
			}
		}

		[ColumnMapping("medcrosscode")]
		public short MedCrossCode
		{
			get { return _medCrossCode; }
			set
			{
				if (_medCrossCode != value)
				{
					Dirty = true;
					_medCrossCode = value;
				}
			}
		}

		[ColumnMapping("donotbillinsflag")]
		public bool DoNotBill
		{
			get { return _doNotBill; }
			set
			{
				if (_doNotBill != value)
				{
					Dirty = true;
					_doNotBill = value;
				}
			}
		}

		/// <summary>
		/// Uses the same compare-then-mark pattern as the other setters, mapped to the
		/// DoNotSetLastVisit column.
		/// </summary>
		[ColumnMapping("DoNotSetLastVisit")]
		public bool DoNotSetLastVisit {
			get { return _doNotSetLastVisit; }
			set {
				if (_doNotSetLastVisit != value) {
					Dirty = true;
					_doNotSetLastVisit = value;
				}
			}
		}

		[ColumnMapping("diagflag")]
		public short DiagnosticFlag
		{
			get { return _diagnosticFlag; }
			set
			{
				if (_diagnosticFlag != value)
				{
					Dirty = true;
					_diagnosticFlag = value;
				}
			}
		}

		/// <summary>
		/// This setter has no equality check. Any assignment, even of the current value, sets Dirty
		/// to true.
		/// </summary>
		[ColumnMapping("diagcode")]
		public short DiagnosisCode
		{
			get { return _diagnosisCode; }
			set
			{
				// Because the comparison is absent, writing back an unchanged DiagnosisCode still
				// flags the whole record as needing a save.
				Dirty = true;
				_diagnosisCode = value;
			}
		}

		[ColumnMapping("treatflag")]
		public short TreatmentFlag
		{
			get { return _treatmentFlag; }
			set
			{
				if (_treatmentFlag != value)
				{
					Dirty = true;
					_treatmentFlag = value;
				}
			}
		}

		[ColumnMapping("diagnotetoclin")]
		public short DiagNoteToClinic
		{
			get { return _diagNoteToClinic; }
			set
			{
				if (_diagNoteToClinic != value)
				{
					Dirty = true;
					_diagNoteToClinic = value;
				}
			}
		}

		[ColumnMapping("antcode")]
		public string AnteriorCode
		{
			get { return _anteriorCode; }
			set
			{
				if (_anteriorCode != value)
				{
					Dirty = true;
					_anteriorCode = value;
				}
			}
		}

		[ColumnMapping("postcode")]
		public string PosteriorCode
		{
			get { return _posteriorCode; }
			set
			{
				if (_posteriorCode != value)
				{
					Dirty = true;
					_posteriorCode = value;
				}
			}
		}

		[ColumnMapping("primcode")]
		public string PrimaryCode
		{
			get { return _primaryCode; }
			set
			{
				if (_primaryCode != value)
				{
					Dirty = true;
					_primaryCode = value;
				}
			}
		}

		[ColumnMapping("permcode")]
		public string PermanentCode
		{
			get { return _permanentCode; }
			set
			{
				if (_permanentCode != value)
				{
					Dirty = true;
					_permanentCode = value;
				}
			}
		}

		[ColumnMapping("laymandescript")]
		public string LaymanDescription
		{
			get { return _laymanDescription; }
			set
			{
				if (_laymanDescription != value)
				{
					Dirty = true;
					_laymanDescription = value;
				}
			}
		}

		[ColumnMapping("startcompdatereq")]
		public byte StartDateRequired
		{
			get { return _startDateRequired; }
			set
			{
				if (_startDateRequired != value)
				{
					Dirty = true;
					_startDateRequired = value;
				}
			}
		}

		/// <summary>
		/// A non-blank ReplacementCode is what both IsDeprecated overloads treat as the mark of a
		/// deprecated code. Null, empty, or whitespace-only values count as not deprecated.
		/// </summary>
		[ColumnMapping("ReplacementCode")]
		public string ReplacementCode
		{
			get { return _replacementCode; }
			set
			{
				if (_replacementCode != value)
				{
					Dirty = true;
					_replacementCode = value;
				}
			}
		}

		[ColumnMapping("DefaultDescription")]
		public string DefaultDescription
		{
			get { return _defaultDescription; }
			set
			{
				if (_defaultDescription != value)
				{
					Dirty = true;
					_defaultDescription = value;
				}
			}
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Read-only text form of Category, with no setter and no column mapping, so it never
		/// affects Dirty.
		/// </summary>
		public string CategoryStr
		{
			get
			{
				// Category is a short, so ToString gives its decimal text; for example, a Category
				// of 12 yields "12".
				return Category.ToString() ?? "";
			}
		}

		/// <summary>
		/// This is the string value that should be displayed on forms since the ADACode needs to be 
		/// included. By changing this we can control the format for the whole program
		/// </summary>
		public string DisplayDescription
		{
			get
			{
				// String concatenation treats null as empty. An ADACode of "D1201.1" with
				// Description "Example" gives "D1201.1: Example", and a null Description gives
				// "D1201.1: ".
				return ADACode + ": " + Description;
			}
		}


		/// <summary>
		/// Truncates the adacode at the first encounter of a period and returns it. This allows 
		/// searches to find adacodes such as D1201.1 even if all that was displayed for the user 
		/// was D1201. If there is an error in the conversion simply returns ADACode.
		/// </summary>
		public string TruncatedAdaCode
		{
			get
			{
				// Starts from the full code so that the unchanged value is returned when there is
				// no period or when the search throws.
				string truncatedAdaCode = ADACode;

				try
				{
					// Ordinal search makes the result independent of the current culture. Only the
					// first period counts, so "A.B.C" truncates to "A".
					int periodLocation = truncatedAdaCode.IndexOf(".", StringComparison.Ordinal);

					// IndexOf returns -1 when there is no period; "D1201" stays "D1201". A code
					// that starts with a period, such as ".5", gives index 0 and truncates to an
					// empty string.
					if (periodLocation != -1)
					{
						// For "D1201.1" the period is at index 5, and Substring(0, 5) yields
						// "D1201".
						truncatedAdaCode = truncatedAdaCode.Substring(0, periodLocation);
					}
				}
				catch(Exception ex)
				{
					//punt punt punt something must have gone wrong with the conversion... in this case
					//just return ADACode
					Console.WriteLine("[D] There was an error truncating an ADA code. [" + ADACode + "] : " + ex.Message);
				}

				// If ADACode is null, the IndexOf call throws and the catch writes a console line.
				// The null then falls through to this return unchanged.
				return truncatedAdaCode;
			}
		}

		/// <summary>
		/// Polymorphic version of LoadAll that takes in a category id to filter by 
		/// </summary>
		/// <returns>List of ProcedureCodes</returns>
		public static EntityCollection<ProcedureCodeRecord> LoadByCategory(int CatId)
		{
			// Runs the SearchProcCodesByCategory filter, binding CatId to @CatId in "Category =
			// ?". Only records whose category equals the given number are returned.
			return EntityCollection<ProcedureCodeRecord>.LoadByFilter("SearchProcCodesByCategory", CatId);
		}

		/// <summary>
		/// Shouldn't be used since there can be many proccodes that have the same ADA code. 
		/// </summary>
		public static EntityCollection<ProcedureCodeRecord> LoadByADACode(string ADACodeString)
		{
			// Runs the SearchProcCodesByADACode equality filter. The stored code must match the
			// whole argument, so "D1201" does not return a row stored as "D1201.1".
			return EntityCollection<ProcedureCodeRecord>.LoadByFilter("SearchProcCodesByADACode", ADACodeString);
		}

		public static EntityCollection<ProcedureCodeRecord> LoadByADACode(string ADACodeString, IConnection connection)
		{
			// Same filter as the single-argument overload, but runs over the supplied connection
			// instead of the one LoadByFilter picks by default.
			return EntityCollection<ProcedureCodeRecord>.LoadByFilter(connection,"SearchProcCodesByADACode", ADACodeString);
		}


		/// <summary>
		/// This method makes me pine for extension methods. Gets all the codes from the database.
		/// ex: 
		/// var procCodes =  ProcedureCodeRecord.Load();
		/// </summary>
		public static EntityCollection<ProcedureCodeRecord> Load()
		{
			// Returns every row of the ProcCode table through LoadAll, with no filter applied.
			return EntityCollection<ProcedureCodeRecord>.LoadAll();
		}

		/// <summary>
		///		Meant to help prevent other classes from haviing to know about ProcedureCode and the value for a deprecated code.
		/// </summary>
		/// <param name="adaCode">The code to ask about functionality for.</param>
		/// <returns>True if the code is deprecated, false otherwise.</returns>
		public static bool IsDeprecated(string adaCode)
		{
			// Queries by code and inspects only the first record returned. If nothing matches,
			// FirstOrDefault gives null, ?. carries that null into IsNullOrWhiteSpace, and the
			// result is false. When several records share the code, only the first in the
			// collection's order decides the result.
			return !string.IsNullOrWhiteSpace(LoadByADACode(adaCode).FirstOrDefault()?.ReplacementCode);
		}

		/// <summary>
		/// Meant to help prevent other classes from having to know about ProcedureCode and the value for a deprecated code.
		/// </summary>
		/// <param name="codeId">Used instead of passing the whole procedurecode for performance.</param>
		/// <returns>True if the code is deprecated, false otherwise.</returns>
		public static bool IsDeprecated(int codeId)
		{
			// Loads the full record through the codeId constructor, which passes a null
			// connection, so each call performs its own database load before reading
			// ReplacementCode.
			return !string.IsNullOrWhiteSpace(new ProcedureCodeRecord(codeId).ReplacementCode);
		}

		#endregion
	}
}
