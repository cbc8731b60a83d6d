/*
 * Maps rows of the RefActs table to objects and loads them through three named filters: by patient
 * and type, by patient, type and referrer type, and by referral id. Each setter changes its
 * backing field and sets Dirty only when the new value differs, and the primary key setter also
 * sets KeyValueChanged. The static loaders pass their arguments to EntityCollection.LoadByFilter
 * in the same order as the placeholders in the matching filter text.
 */
using Rallato.Common.Referral;
using Rallato.Persist;
using Rallato.Persist.Core;
using System;

namespace Rallato.PORep.Referral
{
    [TableMapping( "RefActs" )]
	[DefineFilter( LOAD_ALL_FOR_PATIENT_BY_TYPE, "PatId = ? AND RefActsType = ?", new string[] { "@PatId", "@RefActsType" } )]
	[DefineFilter( LOAD_ALL_FOR_PATIENT_BY_REFTYPE, "PatId = ? AND RefActsType = ? AND RefByType = ?", new string[] { "@PatId", "@RefActsType", "@RefByType" } )]
	[DefineFilter( LOAD_BY_REFERRALID, "RefId = ?", new string[] { "@RefId" } )]
	public class ReferralActsRec : Persistent
	{
		#region Selects
			// The DefineFilter attributes and the static loaders both refer to these constants, so
			// a filter's name and the call that uses it stay in step.
			private const string LOAD_ALL_FOR_PATIENT_BY_TYPE    = "Load4PatByType";
			private const string LOAD_ALL_FOR_PATIENT_BY_REFTYPE    = "Load4PatByRefType";
			private const string LOAD_BY_REFERRALID              = "LoadByRefId";
		#endregion

			public ReferralActsRec()
			{
			}

			/// <summary>
			/// refActsId is the database primary key
			/// </summary>
			/// <param name="refActsId"></param>
			public ReferralActsRec( int refActsId )
			{
				// Loads the row whose RefActsId equals refActsId into this instance.
				base.Load<ReferralActsRec>( refActsId );
			}

			#region Properties
			[AutoNumber]
			[ColumnMapping("RefActsId")]
			public int RefActsId
			{
				get
				{
					return _refActsId;
				}
				set
				{
					// Assigning the current value again leaves both Dirty and KeyValueChanged
					// unchanged.
					if( _refActsId != value )
					{
						KeyValueChanged = true; Dirty = true; _refActsId = value;
					}
				}
			}
			private int _refActsId;

			[ColumnMapping("RefId")]
			public int ReferralId
			{
				get
				{
					return _referralId;
				}
				set
				{
					if (_referralId != value)
					{
						Dirty = true; _referralId = value;
					}
				}
			}
			private int _referralId;

			[ColumnMapping("PatId")]
			public int PatId
			{
				get
				{
					return _patId;
				}
				set
				{
					if (_patId != value)
					{
						Dirty = true; _patId = value;
					}
				}
			}
			private int _patId;

			[ColumnMapping( "RefActsType" )]
			public EProviderReferralType Type
			{
				get
				{
					return _type;
				}
				set
				{
					if( _type != value )
					{
						Dirty = true; _type = value;
					}
				}
			}
			private EProviderReferralType _type;

			[ColumnMapping("RefActDate")]
			public DateTime RefActDate
			{
				get
				{
					return _refActDate;
				}
				set
				{
					if( _refActDate != value )
					{
						Dirty = true; _refActDate = value;
					}
				}
			}
			private DateTime _refActDate;

			[ColumnMapping( "RefByType" )]
			public EReferralType ByType
			{
				get
				{
					return _byType;
				}
				set
				{
					if( _byType != value )
					{
						Dirty = true; _byType = value;
					}
				}
			}
			private EReferralType _byType;

			#endregion

			#region Public Methods
		// The arguments fill the PatId and RefActsType placeholders, in that order.
		public static EntityCollection<ReferralActsRec> LoadAllForPatientByType( int patientId, EProviderReferralType refType )
			{
				return EntityCollection<ReferralActsRec>.LoadByFilter( LOAD_ALL_FOR_PATIENT_BY_TYPE, patientId,refType );
			}

		public static EntityCollection<ReferralActsRec> LoadAllForPatientByRefType( int patientId, EProviderReferralType refType, EReferralType refByType )
			{
			return EntityCollection<ReferralActsRec>.LoadByFilter( LOAD_ALL_FOR_PATIENT_BY_REFTYPE, patientId, refType, refByType );
			}

			// Returns the first matching row, or null when there is none. If several rows match,
			// the rest are dropped, and nothing here sets which row comes first.
			public static ReferralActsRec LoadByReferralId(int referralId)
			{
					EntityCollection<ReferralActsRec> raCol = EntityCollection<ReferralActsRec>.LoadByFilter (LOAD_BY_REFERRALID, referralId);
					if (raCol.Count > 0)
						return raCol[0];
					else
						return null;
			}
			#endregion
	}
}
