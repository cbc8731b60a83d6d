/*
 * Holds one set of related-referral fields and reports changes to them through
 * RelatedRefChangedEvent as ERRChangedReason flags. The fields change in three ways: the native
 * dialog, reached through ReferralFuncs.LaunchSetRelatedDlg, the property setters, or Clear. Each
 * path writes the fields first and then raises the event. Handlers run synchronously before the
 * changing call returns.
 */
using System;
using Rallato.Common.Referral;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Reason may hold several flags at once when the dialog changes more than one field.
	/// </summary>
	public class RelatedReferralEventArgs
	{
		public ERRChangedReason Reason;

		public RelatedReferralEventArgs(ERRChangedReason rrcr)
		{
			Reason = rrcr;
		}
	}

	public delegate void RelatedReferralChangedEventHandler(RelatedReferralEventArgs e);

	public class RelatedReferralInfo
	{
		private EProviderReferralType m_referralType;
		private int m_referralId;
		private EReferralIdNumberType m_refIdType = EReferralIdNumberType.Invalid;
		private string m_refIdNumber = string.Empty;
		private string m_refProvText = string.Empty;

		/// <summary>
		/// Starts in the same state that Clear leaves, but raises no event.
		/// </summary>
		public RelatedReferralInfo()
		{
			m_referralType = EProviderReferralType.Undefined;
			m_referralId = 0; 
			m_refIdType = EReferralIdNumberType.Invalid;
			m_refIdNumber = string.Empty;
			m_refProvText = string.Empty;
		}

		/// <summary>
		/// Copies the fields into locals that the dialog fills by ref, then compares each one
		/// against the old value. The fields are compared and updated whatever the dialog returns.
		/// The return value only says what the dialog reported, not whether anything changed.
		/// </summary>
		public bool LaunchSetRelatedDlg(int patientId)
		{
			// Enum values are narrowed to byte for the native call and cast back on write-back.
			byte refType = (byte)m_referralType;
			int refId = m_referralId;
			byte refIdType = (byte)m_refIdType;
			string refIdNum = m_refIdNumber;
			string refProv = m_refProvText;

			bool retVal = ReferralFuncs.LaunchSetRelatedDlg(patientId, ref refType, ref refId, 
																ref refIdType, ref refIdNum, ref refProv);

			// compute changed data and generate Changed event
			ERRChangedReason rrcr = ERRChangedReason.Undefined;
			// A change of referral type is reported with the ReferralTypeChanged bit.
			if( refType != (int)m_referralType )
			{
				m_referralType = (EProviderReferralType) refType;
				rrcr |= ERRChangedReason.ReferralTypeChanged;
			}
			if( refId != m_referralId )
			{
				m_referralId = refId;
				rrcr |= ERRChangedReason.ReferralIdChanged;
			}
			if( refIdType != (byte)m_refIdType )
			{
				m_refIdType = (EReferralIdNumberType) refIdType;
				rrcr |= ERRChangedReason.ReferralIdTypeChanged;
			}
			if( refIdNum != m_refIdNumber )
			{
				m_refIdNumber = refIdNum;
				rrcr |= ERRChangedReason.ReferralIdNumberChanged;
			}
			if( refProv != m_refProvText )
			{
				m_refProvText = refProv;
				rrcr |= ERRChangedReason.ReferralProviderChanged;
			}
			// The flags are gathered into one event. For example, if the id goes from 5 to 7 and
			// the number goes from "" to "A12", then Reason is 4|16 = 20. When nothing differs, no
			// event is raised.
			if( rrcr != ERRChangedReason.Undefined )
				OnRelatedReferralChanged(new RelatedReferralEventArgs(rrcr));

			return retVal;
		}


		// properties
		public EProviderReferralType ProviderReferralType
		{
			get { return m_referralType; }
			// Each setter raises its single flag only when the value really differs, so assigning
			// the current value is silent.
			set
			{ 
				if( m_referralType != value )
				{
					m_referralType = value; 
					OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralTypeChanged));
				}
			}
		}

		public int ReferralId
		{
			get { return m_referralId; }
			set
			{ 
				if( m_referralId != value )
				{
					m_referralId = value; 
					OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralIdChanged));
				}
			}
		}

		public EReferralIdNumberType ReferralNumberType
		{
			get { return m_refIdType; }
			set 
			{ 
				if( m_refIdType != value )
				{
					m_refIdType = value;
					// This setter reports ReferralIdTypeChanged, so listeners can tell it apart
					// from a referral type change.
					OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralIdTypeChanged));
				}
			}
		}

		public string ReferralIdNumber
		{
			get { return m_refIdNumber; }
			set
			{ 
				if( m_refIdNumber != value )
				{
					m_refIdNumber = value; 
					OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralIdNumberChanged));
				}
			}
		}

		public string ProviderId
		{
			get { return m_refProvText; }
			set 
			{ 
				if( m_refProvText != value )
				{
					m_refProvText = value;
					OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralProviderChanged));
				}
			}
		}


		/// <summary>
		/// Writes the fields directly instead of through the setters, so listeners get one
		/// ReferralInfoCleared event instead of per-field flags. It raises that event even when the
		/// fields were already clear.
		/// </summary>
		public void Clear()
		{
			m_referralType = EProviderReferralType.Undefined;
			m_referralId = 0; 
			// Clear sets the id type to Invalid, as a new instance starts, and empties the
			// provider text.
			m_refIdType = EReferralIdNumberType.Invalid;
			m_refIdNumber = string.Empty;
			m_refProvText = string.Empty;

			// generate ui changed event
			OnRelatedReferralChanged(new RelatedReferralEventArgs(ERRChangedReason.ReferralInfoCleared));
		}

		// events
		private event RelatedReferralChangedEventHandler m_onRelatedReferralChange;
		
		/// <summary>
		/// Explicit accessors forward subscriptions to the private event field.
		/// </summary>
		public event RelatedReferralChangedEventHandler RelatedRefChangedEvent
		{
			add { m_onRelatedReferralChange += value; }
			remove { m_onRelatedReferralChange -= value; }
		}

		private void OnRelatedReferralChanged(RelatedReferralEventArgs e)
		{
			if ( m_onRelatedReferralChange != null )
				m_onRelatedReferralChange (e);

		}

		/// <summary>
		/// Returns true only when all five values match, and raises no events. The argument must
		/// not be null. The provider text is compared with String.Compare, which is
		/// culture-sensitive, while the id number uses ordinal equality.
		/// </summary>
		public bool CompareMemberwise(RelatedReferralInfo CompareToReferral)
		{
			bool ret = true;
			if(    m_referralType != CompareToReferral.ProviderReferralType
				|| m_referralId != CompareToReferral.ReferralId
				|| m_refIdType != CompareToReferral.ReferralNumberType
				|| m_refIdNumber != CompareToReferral.ReferralIdNumber
				|| String.Compare(m_refProvText, CompareToReferral.ProviderId) != 0 
				)
				ret = false;
			
			return ret;
		}
	}
}
