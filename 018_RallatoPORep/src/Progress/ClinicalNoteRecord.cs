/*
 * Maps one row of the ClinicalNote table to an object whose setters set Dirty only when a value
 * really changes, so the Persistent base knows what to write back. Notes are loaded one at a time
 * by key through the constructor, or as collections for a patient through the named filters
 * declared on the class. The date-range loader picks one of four filters depending on which bounds
 * are open. A note counts as locked once it has a signature or a lock date.
 */
#region Using Directive(s)

using System;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

#endregion 

namespace Rallato.PORep.Progress
{	
	/// <summary>
	/// Each DefineFilter ties a name passed to LoadByFilter to a WHERE clause. The ? markers are
	/// filled in order from the extra arguments, so the argument order in the loaders must match
	/// the parameter list here.
	/// </summary>
	[TableMapping("ClinicalNote"), 
	DefineFilter(SELBY_PATID, "PatId = ?", "@PatId"), 
	DefineFilter(SELBY_PATIDANDDATE_RANGE, "PatId = ? AND EntryDateTime >= ? AND EntryDateTime <= ?", 
		new string[] {"@PatId","@EntryDateTimeFrom", "@EntryDateTimeTo"}), 
	DefineFilter(SELBY_PATIDANDDATE_ENDRANGE, "PatId = ? AND EntryDateTime <= ?", 
		new string[] {"@PatId","@EntryDateTimeFrom"}), 
	DefineFilter(SELBY_PATIDANDDATE_FROMRANGE, "PatId = ? AND EntryDateTime >= ?", 
		new string[] {"@PatId","@EntryDateTimeFrom"})]
	public class ClinicalNoteRecord : Persistent
	{
		private const string SELBY_PATID = "LoadByPatient";
		private const string SELBY_PATIDANDDATE_RANGE = "LoadByPatientAndDateRange";
		private const string SELBY_PATIDANDDATE_ENDRANGE = "LoadByPatientAndDateEndRange";
		private const string SELBY_PATIDANDDATE_FROMRANGE = "LoadByPatientAndDateFromRange";

		int _key;
		int _patientId;
		string _providerId;
		DateTime _createDate;
		DateTime _lockedDate;
		DateTime _entryDate;
		int _signatureId;
		string _text;

		#region Constructor(s) & Destructor

		public ClinicalNoteRecord()
		{
		}

		public ClinicalNoteRecord(int key)
		{
			// Fills the fields from the row whose CNotesId equals key.
			Load<ClinicalNoteRecord>(key);
		}
		#endregion 

		#region Methods : Public

		// AutoNumber marks CNotesId as generated by the database. Changing Key also sets
		// KeyValueChanged, unlike the other columns, because it identifies the row.
		[ColumnMapping("CNotesId"),  AutoNumber]
		public int Key
		{
			get	{return _key;}
			set 
			{
				if (_key != value)
				{	
					KeyValueChanged = true;
					Dirty = true;

					_key = value;
				}
			}
		}

		[ColumnMapping("PatId")]
		public int PatientId
		{
			get	{return _patientId;}
			set 
			{
				if (_patientId != value)
				{	Dirty = true;

					_patientId = value;
				}
			}
		}

		[ColumnMapping("ProvId")]
		public string ProviderId
		{
			get	{return _providerId;}
			set 
			{
				if (_providerId != value)
				{	Dirty = true;

					 _providerId = value;
				}
			}
		}

		[ColumnMapping("CreateDateTime")]
		public DateTime CreateDate
		{
			get	{return _createDate;}
			set 
			{
				if (_createDate != value)
				{	Dirty = true;

					_createDate = value;
				}
			}
		}

		[ColumnMapping("LockedDate")]
		public DateTime LockedDate
		{
			get	{return _lockedDate;}
			set 
			{
				if (_lockedDate != value)
				{	Dirty = true;

					_lockedDate = value;
				}
			}
		}

		// This property has no column mapping; it only reads the base class's AutoModifiedTime.
		public DateTime ModifiedDate
		{
			get	{return  AutoModifiedTime;}
		}
		
		[ColumnMapping("SignatureId")]
        public int SignatureId
		{
			get	{return _signatureId;}
			set 
			{
				if (_signatureId != value)
				{	
					Dirty = true;
					_signatureId = value;
				}
			}
		}

		[ColumnMapping("EntryDateTime")]
		public DateTime EntryDate
		{
			get	{return _entryDate;}
			set 
			{
				if (_entryDate != value)
				{	Dirty = true;

					_entryDate = value;
				}
			}
		}

		[ColumnMapping("NoteText")]
		public string Text
		{
			get	{return _text;}
			set 
			{
				if (_text != value)
				{	Dirty = true;

					_text = value;
				}
			}
		}
		// DateTime.MinValue stands for an unset lock date. A note with SignatureId 0 and
		// LockedDate MinValue is unlocked; a nonzero signature or any other lock date locks it.
		public bool NoteIsLocked
		{
			get 
			{
				return (SignatureId != 0 || LockedDate != DateTime.MinValue);
			}
		}

		#endregion

		#region Methods : Public Static


		public static EntityCollection<ClinicalNoteRecord> LoadAllForPatient(int patientId)
		{
			return LoadAllForPatient(null, patientId);
		}
		public static EntityCollection<ClinicalNoteRecord> LoadAllForPatient(Connection con, int patientId)
		{
			return EntityCollection<ClinicalNoteRecord>.LoadByFilter(con, SELBY_PATID, patientId);
		}
		// MinValue for FromRange and MaxValue for ToRange mean that bound is open. Each branch
		// shifts only the bounds that are set, because AddHours on MinValue or MaxValue would go
		// outside DateTime's range and throw. From is moved back 0.01 hours (36 seconds) and To
		// forward 23.99 hours, so a To of midnight reaches 23:59:24 that day.
		public static EntityCollection<ClinicalNoteRecord> LoadAllForPatientByDateRange(Connection con, int patientId, DateTime  FromRange, DateTime ToRange)
		{
			if (FromRange == DateTime.MinValue && ToRange == DateTime.MaxValue)
				// no range
				return LoadAllForPatient(con, patientId);
			else if (FromRange != DateTime.MinValue && ToRange != DateTime.MaxValue)
			{
				return EntityCollection<ClinicalNoteRecord>.LoadByFilter(con, SELBY_PATIDANDDATE_RANGE, 
					patientId,	 
					(FromRange == DateTime.MinValue ? FromRange : FromRange.AddHours(-0.01)),	// fudge range to get around sql bugs
					(ToRange == DateTime.MaxValue ? ToRange : ToRange.AddHours(23.99))); 
			}
			else if  (FromRange != DateTime.MinValue)
			{	
				// Only a lower bound is set here, so EntryDateTime must be at least FromRange
				// minus 36 seconds.
				return EntityCollection<ClinicalNoteRecord>.LoadByFilter(con, SELBY_PATIDANDDATE_FROMRANGE, 
					patientId,	 
					(FromRange.AddHours(-0.01))); 
			}
			else
			{	return EntityCollection<ClinicalNoteRecord>.LoadByFilter(con, SELBY_PATIDANDDATE_ENDRANGE, 
					patientId,	(ToRange.AddHours(23.99))); 
			}

		}
		
		#endregion
	}
}
