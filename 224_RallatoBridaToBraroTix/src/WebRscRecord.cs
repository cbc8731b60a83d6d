/*
 * Maps one row of the WebRsc table, keyed by the string WebRscId, onto a user id and password
 * pair, a merchant id, four int type columns for card and check payments and credits, and a short
 * ApplyPaymentAgreement value. The string constructor loads that row at once through the
 * Persistent base. Each setter raises Dirty only on a real change, and the key setter also raises
 * KeyValueChanged.
 */
using System;
using System.Data.Odbc;

using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.BridaTo.BraroTix
{
	/* *****************************************************************************
	 * 	WebRscRecord :  Record to house a Web Resource
	 * ***************************************************************************** */ 
	[TableMapping("WebRsc")]
	public class WebRscRecord: Persistent
	{
		private string m_id;
		private string m_userId;
		private string m_password;
		private int m_cCPayType;
		private int m_checkPayType;
		/// <summary>
		/// This value is held as a short, not a bool, and mapped to the ApplyPaymentAgreement
		/// column under a shorter property name.
		/// </summary>
		private short m_applyPaymentAgree;
		private int m_cCCreditType;
		private int m_checkCreditType;
		private string m_merchantId;
   
		public WebRscRecord() {}
		/// <summary>
		/// The key is a string, so the id text is handed to Load exactly as passed, with its case
		/// and spacing unchanged.
		/// </summary>
		public WebRscRecord(string id) { Load<WebRscRecord>(id); }

		[ColumnMapping("WebRscId"), KeyColumn]
		public String Id
		{
			get { return m_id; }
			set
			{
				// The key setter raises KeyValueChanged as well as Dirty; strings compare by
				// value, so reassigning the same id changes nothing.
				if (m_id != value) {
					KeyValueChanged = true;
					Dirty = true;
					m_id = value;
				}
			}
		}

		[ColumnMapping("UserId")]
		public String UserId
		{
			get { return m_userId; }
			set
			{
				if (m_userId != value) {
					Dirty = true;
					m_userId = value;
				}
			}
		}

		[ColumnMapping("Password")]
		public String Password
		{
			get { return m_password; }
			set
			{
				if (m_password != value) {
					Dirty = true;
					m_password = value;
				}
			}
		}

		[ColumnMapping("CCPayType")]
		public int CCPayType
		{
			get { return m_cCPayType; }
			set
			{
				if (m_cCPayType != value) {
					Dirty = true;
					m_cCPayType = value;
				}
			}
		}

		[ColumnMapping("CheckPayType")]
		public int CheckPayType
		{
			get { return m_checkPayType; }
			set
			{
				if (m_checkPayType != value) {
					Dirty = true;
					m_checkPayType = value;
				}
			}
		}

		[ColumnMapping("ApplyPaymentAgreement")]
		public short ApplyPaymentAgree
		{
			get { return m_applyPaymentAgree; }
			set
			{
				if (m_applyPaymentAgree != value) {
					Dirty = true;
					m_applyPaymentAgree = value;
				}
			}
		}

		[ColumnMapping("CCCreditType")]
		public int CCCreditType
		{
			get { return m_cCCreditType; }
			set
			{
				if (m_cCCreditType != value) {
					Dirty = true;
					m_cCCreditType = value;
				}
			}
		}

		[ColumnMapping("CheckCreditType")]
		public int CheckCreditType
		{
			get { return m_checkCreditType; }
			set
			{
				if (m_checkCreditType != value) {
					Dirty = true;
					m_checkCreditType = value;
				}
			}
		}

		[ColumnMapping("MerchantId")]
		public String MerchantId
		{
			get { return m_merchantId; }
			set
			{
				if (m_merchantId != value) {
					Dirty = true;
					m_merchantId = value;
				}
			}
		}


	}	/* WebRscRecord */
}
