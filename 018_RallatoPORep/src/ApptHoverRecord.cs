/*
 * Maps rows of the Appt table onto an entity with one change-tracked property per column, plus a
 * nested ApptRecNote entity mapped to FullNotes. Records are filled either one at a time through
 * the id constructors or in bulk through SelectByPatId, which runs the SelByPatid filter declared
 * on the class. Each setter compares before assigning, so Dirty is raised only by an actual
 * change. The NoteId and AppointmentId setters also raise KeyValueChanged. Time is not a column of
 * its own but a view over the TimeHr and TimeMin bytes, and Note loads the matching FullNotes row
 * on first read and caches it.
 */
using System;
using Rallato.Common.Progress;
using Rallato.Persist;
namespace Rallato.PORep
{
	[TableMapping("Appt"), DefineFilter("SelByPatid", "PatId = ?", "@PatId")]
	public class ApptHoverRecord : Persistent
	{
		/// <summary>
		/// Must spell the filter name exactly as declared in DefineFilter above, since
		/// SelectByPatId passes only this string to pick the filter.
		/// </summary>
		private const string SELBY_PATID = "SelByPatid";

		/// <summary>
		/// Nested entity for one FullNotes row; the attribute pairs the NoteType column with the
		/// constant Int16 value 2 for every instance of this mapping.
		/// </summary>
		[TableMapping("FullNotes")]
		[ConstantColumnParameter("NoteType", (Int16)2)]
		public class ApptRecNote : Persistent, ICloneable
		{
			int _noteId;
			string _text;

			public ApptRecNote() { }
			/// <summary>
			/// Loads the note whose key equals noteId; the outer record's Note getter calls this
			/// with the appointment id, so the note and the appointment share one key value.
			/// </summary>
			public ApptRecNote(int noteId)
			{
				Load<ApptRecNote>(noteId);
			}

			[ColumnMapping("NoteId"), KeyColumn()]
			public int NoteId
			{
				get { return _noteId; }
				set
				{
					// Only a real change touches the flags: setting the same id again leaves Dirty
					// and KeyValueChanged as they were, while a new id also marks the key as
					// changed.
					if (_noteId != value)
					{
						this.KeyValueChanged = true;
						Dirty = true;
						_noteId = value;
					}
				}
			}
			[ColumnMapping("NoteText")]
			public string Text
			{
				get { return _text; }
				set
				{
					// String != compares contents, so assigning an equal string from another
					// instance leaves Dirty false, while null and an empty string count as
					// different.
					if (_text != value)
					{
						Dirty = true;
						_text = value;
					}
				}
			}
            #region ICloneable Members
            /// <summary>
            /// Copies the backing fields directly instead of going through the setters, so the
            /// clone carries the source's Dirty and KeyValueChanged flags exactly rather than being
            /// marked dirty by its own field assignments.
            /// </summary>
            public object Clone()
			{
				return new ApptRecNote()
				{
					_noteId = this._noteId,
					_text = this._text,
					Dirty = this.Dirty,
					KeyValueChanged = this.KeyValueChanged
				};
			}
            #endregion
        }
		public ApptHoverRecord()
		{ }
		/// <summary>
		/// Fills this instance from the Appt row whose key is appointmentId through the generic
		/// Load of the Persistent base.
		/// </summary>
		public ApptHoverRecord(int appointmentId)
		{
			Load<ApptHoverRecord>(appointmentId);
		}
		/// <summary>
		/// populate entity with the records whose patid match the supplied paramter, 
		/// represents the appointments for a given patient
		/// </summary>
		/// <param name="patientId"></param>
		/// <returns></returns>
		public static EntityCollection<ApptHoverRecord> SelectByPatId(Int32 patientId)
		{
			// Runs the SelByPatid filter with patientId as its only argument, giving one
			// ApptHoverRecord per matching Appt row.
			return EntityCollection<ApptHoverRecord>.LoadByFilter(SELBY_PATID, patientId);
		}

        int _appointmentId;

		/// <summary>
		/// The only column property flagged AutoNumber; like NoteId, its setter also raises
		/// KeyValueChanged, and the Note getter reuses its value as the note key.
		/// </summary>
		[ColumnMapping("ApptId")]
		[AutoNumber]
		public int AppointmentId
		{
			get { return _appointmentId; }
			set
			{
				if (_appointmentId != value)
				{
					this.KeyValueChanged = true;
					Dirty = true;
					_appointmentId = value;
				}
			}
		}
		DateTime _date;

		[ColumnMapping("ApptDate")]
		public DateTime Date
		{
			get { return _date; }
			set
			{
				// DateTime != compares ticks only, so a value that differs just in Kind does not
				// mark the record dirty.
				if (_date != value)
				{
					Dirty = true;
					_date = value;
				}
			}
        }
        string _operatoryId;
		[ColumnMapping("OpId")]
		public string OperatoryId
		{
			get { return _operatoryId; }
			set
			{
				if (_operatoryId != value)
				{
					Dirty = true;
					_operatoryId = value;
				}
			}
        }
        string _providerId;
		[ColumnMapping("ProvId")]
		public string ProviderId
		{
			get { return _providerId; }
			set
			{
				if (_providerId != value)
				{
					Dirty = true;
					_providerId = value;
				}
			}
		}
		Int16 _class;

		[ColumnMapping("ApptClass")]
		public Int16 Class
		{
			get { return _class; }
			set
			{
				if (_class != value)
				{
					Dirty = true;
					_class = value;
				}
			}
		}
		string _patientName;
		[ColumnMapping("PatName")]
		public string PatientName
		{
			get { return _patientName; }
			set
			{
				if (_patientName != value)
				{
					Dirty = true;
					_patientName = value;
				}
			}
		}
		Int32 _patientId;
		[ColumnMapping("PatId")]
		public Int32 PatientId
		{
			get { return _patientId; }
			set
			{
				// This is the column the SelByPatid filter matches against; changing it sets only
				// Dirty, not KeyValueChanged.
				if (_patientId != value)
				{
					Dirty = true;
					_patientId = value;
				}
			}
        }
        Int16 _appointLen;
		[ColumnMapping("ApptLen")]
		public Int16 AppointLen
		{
			get { return _appointLen; }
			set
			{
				if (_appointLen != value)
				{
					Dirty = true;
					_appointLen = value;
				}
			}
        }
        decimal _amount;
		[ColumnMapping("Amt")]
		public decimal Amount
		{
			get { return _amount; }
			set
			{
				// Decimal equality is numeric, so replacing 5.00m with 5.0m counts as no change
				// even though the scale differs.
				if (_amount != value)
				{
					Dirty = true;
					_amount = value;
				}
			}
		}
		string _phone;

		/// <summary>
		/// FormatAsPhone is an extra attribute on this column only; the setter itself stores the
		/// string exactly as given, with no formatting.
		/// </summary>
		[ColumnMapping("Phone"), FormatAsPhone()]
		public string Phone
		{
			get { return _phone; }
			set
			{
				if (_phone != value)
				{
					Dirty = true;
					_phone = value;
				}
			}
        }
        string _appointReason;

		[ColumnMapping("ApptReason")]
		public string AppointReason
		{
			get { return _appointReason; }
			set
			{
				if (_appointReason != value)
				{
					Dirty = true;
					_appointReason = value;
				}
			}
        }
        /// <summary>
        /// Hour part of the time of day, kept in its own byte column; Time below reads and writes
        /// it together with TimeMin_USETIME.
        /// </summary>
        byte _timeHr;
		[ColumnMapping("TimeHr")]
		public byte TimeHr_USETIME
		{
			get { return _timeHr; }
			set
			{
				if (_timeHr != value)
				{
					Dirty = true;
					_timeHr = value;
				}
			}
        }
        byte _timeMin;
		[ColumnMapping("TimeMin")]
		public byte TimeMin_USETIME
		{
			get { return _timeMin; }
			set
			{
				if (_timeMin != value)
				{
					Dirty = true;
					_timeMin = value;
				}
			}
		}
		/// <summary>
		/// Not mapped to a column: a computed view over TimeHr_USETIME and TimeMin_USETIME, with
		/// Dirty raised only by those two setters.
		/// </summary>
		public TimeSpan Time
		{
			// Seconds are always zero, and the bytes are not range-checked here: TimeHr 25 with
			// TimeMin 0 reads back as one day and one hour.
			get { return new TimeSpan(this.TimeHr_USETIME, TimeMin_USETIME, 0); }
			set
			{
				// Only Hours and Minutes are written, so days and seconds are dropped: setting
				// 1.02:30:45 stores 2 and 30 and later reads back 02:30:00. A value that differs
				// only in seconds passes this check but writes the same bytes, which the inner
				// setters ignore, so Dirty stays unchanged.
				if (value != this.Time)
				{
					this.TimeHr_USETIME = (byte)value.Hours;
					this.TimeMin_USETIME = (byte)value.Minutes;
				}
			}
		}
		Int16 _status;
		[ColumnMapping("Status")]
		public Int16 Status
		{
			get { return _status; }
			set
			{
				if (_status != value)
				{
					Dirty = true;
					_status = value;
				}
			}
        }
        Int16 _apptType;
		[ColumnMapping("ApptType")]
		public Int16 ApptType
		{
			get { return _apptType; }
			set
			{
				if (_apptType != value)
				{
					Dirty = true;
					_apptType = value;
				}
			}
        }
        Int16 _timeBlock;
		[ColumnMapping("TimeBlock")]
		public Int16 TimeBlock
		{
			get { return _timeBlock; }
			set
			{
				if (_timeBlock != value)
				{
					Dirty = true;
					_timeBlock = value;
				}
			}
        }
        int _newPatAddressId;
		[ColumnMapping("NewPatAddrId")]
		public int NewPatAddressId
		{
			get { return _newPatAddressId; }
			set
			{
				if (_newPatAddressId != value)
				{
					Dirty = true;
					_newPatAddressId = value;
				}
			}
		}
		Int16 _refByType;
		[ColumnMapping("RefByType")]
		public Int16 RefByType
		{
			get { return _refByType; }
			set
			{
				if (_refByType != value)
				{
					Dirty = true;
					_refByType = value;
				}
			}
        }
        bool _labCaseAppt;
		[ColumnMapping("LabCaseAppt")]
		public bool LabCaseAppt
		{
			get { return _labCaseAppt; }
			set
			{
				if (_labCaseAppt != value)
				{
					Dirty = true;
					_labCaseAppt = value;
				}
			}
		}
		int _referralId;

		[ColumnMapping("RefId")]
		public int ReferralId
		{
			get { return _referralId; }
			set
			{
				if (_referralId != value)
				{
					Dirty = true;
					_referralId = value;
				}
			}
		}
		/// <summary>
		/// CodeId1 through CodeId20 are twenty independent int columns with the same
		/// compare-then-assign setter; Dirty is one flag for the whole record, so it does not say
		/// which slot changed.
		/// </summary>
		int _codeId1;

		[ColumnMapping("CodeId1")]
		public int CodeId1
		{
			get { return _codeId1; }
			set
			{
				if (_codeId1 != value)
				{
					Dirty = true;
					_codeId1 = value;
				}
			}
        }
        int _codeId2;
		[ColumnMapping("CodeId2")]
		public int CodeId2
		{
			get { return _codeId2; }
			set
			{
				if (_codeId2 != value)
				{
					Dirty = true;
					_codeId2 = value;
				}
			}
        }
        int _codeId3;
		[ColumnMapping("CodeId3")]
		public int CodeId3
		{
			get { return _codeId3; }
			set
			{
				if (_codeId3 != value)
				{
					Dirty = true;
					_codeId3 = value;
				}
			}
        }
        int _codeId4;
		[ColumnMapping("CodeId4")]
		public int CodeId4
		{
			get { return _codeId4; }
			set
			{
				if (_codeId4 != value)
				{
					Dirty = true;
					_codeId4 = value;
				}
			}
		}
		int _codeId5;

		[ColumnMapping("CodeId5")]
		public int CodeId5
		{
			get { return _codeId5; }
			set
			{
				if (_codeId5 != value)
				{
					Dirty = true;
					_codeId5 = value;
				}
			}
        }
        int _codeId6;
		[ColumnMapping("CodeId6")]
		public int CodeId6
		{
			get { return _codeId6; }
			set
			{
				if (_codeId6 != value)
				{
					Dirty = true;
					_codeId6 = value;
				}
			}
        }
        int _codeId7;
		[ColumnMapping("CodeId7")]
		public int CodeId7
		{
			get { return _codeId7; }
			set
			{
				if (_codeId7 != value)
				{
					Dirty = true;
					_codeId7 = value;
				}
			}
        }
        int _codeId8;
		[ColumnMapping("CodeId8")]
		public int CodeId8
		{
			get { return _codeId8; }
			set
			{
				if (_codeId8 != value)
				{
					Dirty = true;
					_codeId8 = value;
				}
			}
		}
		int _codeId9;

		[ColumnMapping("CodeId9")]
		public int CodeId9
		{
			get { return _codeId9; }
			set
			{
				if (_codeId9 != value)
				{
					Dirty = true;
					_codeId9 = value;
				}
			}
        }
        int _codeId10;
		[ColumnMapping("CodeId10")]
		public int CodeId10
		{
			get { return _codeId10; }
			set
			{
				if (_codeId10 != value)
				{
					Dirty = true;
					_codeId10 = value;
				}
			}
        }
        int _codeId11;
		[ColumnMapping("CodeId11")]
		public int CodeId11
		{
			get { return _codeId11; }
			set
			{
				if (_codeId11 != value)
				{
					Dirty = true;
					_codeId11 = value;
				}
			}
        }
        int _codeId12;
		[ColumnMapping("CodeId12")]
		public int CodeId12
		{
			get { return _codeId12; }
			set
			{
				if (_codeId12 != value)
				{
					Dirty = true;
					_codeId12 = value;
				}
			}
		}
		int _codeId13;

		[ColumnMapping("CodeId13")]
		public int CodeId13
		{
			get { return _codeId13; }
			set
			{
				if (_codeId13 != value)
				{
					Dirty = true;
					_codeId13 = value;
				}
			}
        }
        int _codeId14;
		[ColumnMapping("CodeId14")]
		public int CodeId14
		{
			get { return _codeId14; }
			set
			{
				if (_codeId14 != value)
				{
					Dirty = true;
					_codeId14 = value;
				}
			}
        }
        int _codeId15;
		[ColumnMapping("CodeId15")]
		public int CodeId15
		{
			get { return _codeId15; }
			set
			{
				if (_codeId15 != value)
				{
					Dirty = true;
					_codeId15 = value;
				}
			}
        }
        int _codeId16;
		[ColumnMapping("CodeId16")]
		public int CodeId16
		{
			get { return _codeId16; }
			set
			{
				if (_codeId16 != value)
				{
					Dirty = true;
					_codeId16 = value;
				}
			}
		}
		int _codeId17;

		[ColumnMapping("CodeId17")]
		public int CodeId17
		{
			get { return _codeId17; }
			set
			{
				if (_codeId17 != value)
				{
					Dirty = true;
					_codeId17 = value;
				}
			}
        }
        int _codeId18;
		[ColumnMapping("CodeId18")]
		public int CodeId18
		{
			get { return _codeId18; }
			set
			{
				if (_codeId18 != value)
				{
					Dirty = true;
					_codeId18 = value;
				}
			}
        }
        int _codeId19;
		[ColumnMapping("CodeId19")]
		public int CodeId19
		{
			get { return _codeId19; }
			set
			{
				if (_codeId19 != value)
				{
					Dirty = true;
					_codeId19 = value;
				}
			}
        }
        int _codeId20;
		[ColumnMapping("CodeId20")]
		public int CodeId20
		{
			get { return _codeId20; }
			set
			{
				if (_codeId20 != value)
				{
					Dirty = true;
					_codeId20 = value;
				}
			}
		}
		string _staffId;
		[ColumnMapping("StaffId")]
		public string StaffId
		{
			get { return _staffId; }
			set
			{
				if (_staffId != value)
				{
					Dirty = true;
					_staffId = value;
				}
			}
        }
        /// <summary>
        /// An ordinary mapped column: no code here sets it when other properties change, so it
        /// moves only when a caller assigns it.
        /// </summary>
        DateTime _modifiedDate;

		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get { return _modifiedDate; }
			set
			{
				if (_modifiedDate != value)
				{
					Dirty = true;
					_modifiedDate = value;
				}
			}
        }
        /// <summary>
        /// CodeType1 through CodeType20 repeat the same pattern with enum values; enum != compares
        /// the underlying numbers, so any value of the enum type, named or not, is stored.
        /// </summary>
        EApptCodeIdType _codeType1;
		[ColumnMapping("CodeType1")]
		public EApptCodeIdType CodeType1
		{
			get { return _codeType1; }
			set
			{
				if (_codeType1 != value)
				{
					Dirty = true;
					_codeType1 = value;
				}
			}
        }
        EApptCodeIdType _codeType2;
		[ColumnMapping("CodeType2")]
		public EApptCodeIdType CodeType2
		{
			get { return _codeType2; }
			set
			{
				if (_codeType2 != value)
				{
					Dirty = true;
					_codeType2 = value;
				}
			}
        }
        EApptCodeIdType _codeType3;
		[ColumnMapping("CodeType3")]
		public EApptCodeIdType CodeType3
		{
			get { return _codeType3; }
			set
			{
				if (_codeType3 != value)
				{
					Dirty = true;
					_codeType3 = value;
				}
			}
        }
        EApptCodeIdType _codeType4;
		[ColumnMapping("CodeType4")]
		public EApptCodeIdType CodeType4
		{
			get { return _codeType4; }
			set
			{
				if (_codeType4 != value)
				{
					Dirty = true;
					_codeType4 = value;
				}
			}
		}
		EApptCodeIdType _codeType5;

		[ColumnMapping("CodeType5")]
		public EApptCodeIdType CodeType5
		{
			get { return _codeType5; }
			set
			{
				if (_codeType5 != value)
				{
					Dirty = true;
					_codeType5 = value;
				}
			}
        }
        EApptCodeIdType _codeType6;
		[ColumnMapping("CodeType6")]
		public EApptCodeIdType CodeType6
		{
			get { return _codeType6; }
			set
			{
				if (_codeType6 != value)
				{
					Dirty = true;
					_codeType6 = value;
				}
			}
        }
        EApptCodeIdType _codeType7;
		[ColumnMapping("CodeType7")]
		public EApptCodeIdType CodeType7
		{
			get { return _codeType7; }
			set
			{
				if (_codeType7 != value)
				{
					Dirty = true;
					_codeType7 = value;
				}
			}
        }
        EApptCodeIdType _codeType8;
		[ColumnMapping("CodeType8")]
		public EApptCodeIdType CodeType8
		{
			get { return _codeType8; }
			set
			{
				if (_codeType8 != value)
				{
					Dirty = true;
					_codeType8 = value;
				}
			}
		}
		EApptCodeIdType _codeType9;

		[ColumnMapping("CodeType9")]
		public EApptCodeIdType CodeType9
		{
			get { return _codeType9; }
			set
			{
				if (_codeType9 != value)
				{
					Dirty = true;
					_codeType9 = value;
				}
			}
        }
        EApptCodeIdType _codeType10;
		[ColumnMapping("CodeType10")]
		public EApptCodeIdType CodeType10
		{
			get { return _codeType10; }
			set
			{
				if (_codeType10 != value)
				{
					Dirty = true;
					_codeType10 = value;
				}
			}
        }
        EApptCodeIdType _codeType11;
		[ColumnMapping("CodeType11")]
		public EApptCodeIdType CodeType11
		{
			get { return _codeType11; }
			set
			{
				if (_codeType11 != value)
				{
					Dirty = true;
					_codeType11 = value;
				}
			}
        }
        EApptCodeIdType _codeType12;
		[ColumnMapping("CodeType12")]
		public EApptCodeIdType CodeType12
		{
			get { return _codeType12; }
			set
			{
				if (_codeType12 != value)
				{
					Dirty = true;
					_codeType12 = value;
				}
			}
		}
		EApptCodeIdType _codeType13;

		[ColumnMapping("CodeType13")]
		public EApptCodeIdType CodeType13
		{
			get { return _codeType13; }
			set
			{
				if (_codeType13 != value)
				{
					Dirty = true;
					_codeType13 = value;
				}
			}
        }
        EApptCodeIdType _codeType14;
		[ColumnMapping("CodeType14")]
		public EApptCodeIdType CodeType14
		{
			get { return _codeType14; }
			set
			{
				if (_codeType14 != value)
				{
					Dirty = true;
					_codeType14 = value;
				}
			}
        }
        EApptCodeIdType _codeType15;
		[ColumnMapping("CodeType15")]
		public EApptCodeIdType CodeType15
		{
			get { return _codeType15; }
			set
			{
				if (_codeType15 != value)
				{
					Dirty = true;
					_codeType15 = value;
				}
			}
        }
        EApptCodeIdType _codeType16;
		[ColumnMapping("CodeType16")]
		public EApptCodeIdType CodeType16
		{
			get { return _codeType16; }
			set
			{
				if (_codeType16 != value)
				{
					Dirty = true;
					_codeType16 = value;
				}
			}
		}
		EApptCodeIdType _codeType17;

		[ColumnMapping("CodeType17")]
		public EApptCodeIdType CodeType17
		{
			get { return _codeType17; }
			set
			{
				if (_codeType17 != value)
				{
					Dirty = true;
					_codeType17 = value;
				}
			}
        }
        EApptCodeIdType _codeType18;
		[ColumnMapping("CodeType18")]
		public EApptCodeIdType CodeType18
		{
			get { return _codeType18; }
			set
			{
				if (_codeType18 != value)
				{
					Dirty = true;
					_codeType18 = value;
				}
			}
        }
        EApptCodeIdType _codeType19;
		[ColumnMapping("CodeType19")]
		public EApptCodeIdType CodeType19
		{
			get { return _codeType19; }
			set
			{
				if (_codeType19 != value)
				{
					Dirty = true;
					_codeType19 = value;
				}
			}
        }
        EApptCodeIdType _codeType20;
		[ColumnMapping("CodeType20")]
		public EApptCodeIdType CodeType20
		{
			get { return _codeType20; }
			set
			{
				if (_codeType20 != value)
				{
					Dirty = true;
					_codeType20 = value;
				}
			}
		}

        /// <summary>
        /// Cache for the note, left null until Note is first read.
        /// </summary>
        ApptRecNote _note;
		public string Note
		{
			get
			{
				// Loads on first read only: the note is fetched once with the current
				// AppointmentId and reused afterwards, so changing AppointmentId later does not
				// refetch it. Note has no setter and the ApptRecNote object is not exposed, so the
				// text is read-only from outside.
				if (this._note == null)
				{
					this._note = new ApptRecNote(this.AppointmentId);
				}
				return this._note.Text;
			}
		}
	}
}
