using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Persist;
using Rallato.Persist.Core;
using System;
using System.Runtime.Serialization;
using Legacy = Rallato.PORep;

namespace Rallato.PORep.SearchPayment
{
	/// <summary>
	/// Flattened search row built from payment and insurance payment records; Amount holds
	/// formatted text while AmountF holds the raw number.
	/// </summary>
	public class SearchPaymentHybrid : Persistent, IMetaDataCollection, ISerializable
	{
		public SearchPaymentHybrid()
		{ }

		public DateTime Date
		{ get; set; }

		public DateTime CreateDate
		{ get; set; }

		public string ProviderId
		{ get; set; }

		/// <summary>
		/// Formatted Amount
		/// </summary>
		public string Amount
		{ get; set; }

		/// <summary>
		/// value read directly from the database
		/// </summary>
		public float AmountF
		{ get; set; }

		public string CheckNum
		{ get; set; }

		public string BankNumber
		{ get; set; }

		public short InsFlag
		{ get; set; }

		public string PatientName
		{ get; set; }

		public int PatientId
		{ get; set; }

		public string SubscriberName
		{ get; set; }

		public string PaymentDescription
		{ get; set; }

		public string InsuranceCarrier
		{ get; set; }

		public EPaymentType InsPayType
		{ get; set; }

		public bool History
		{ get; set; }

		public int PaymentType
		{ get; set; }

		#region IMetaDataCollection Members

		/// <summary>
		/// Returns grid layout metadata only for the RallatoUtlraGrid type, and null for any other
		/// type.
		/// </summary>
		public object QueryMetaData( PORep.EMetaDataType type )
		{
			object retVal = null;
			if( type == EMetaDataType.RallatoUtlraGrid )
			{
				const string DATE_COL_CAP = "Proc Date";
				const string ENTRY_DATE_COL_CAP = "Entry Date";
				const string PATIENT_COL_CAP = "Name";
				const string SUBSCRIBER_COL_CAP = "Subscriber";
				const string DESCRIPTION_COL_CAP = "Description";
				const string INS_CARRIER_CAP = "Insurance Carrier";
				const string BANK_COL_CAP = "Bank/Branch";
				const string AMT_COL_CAP = "Amount";
				const string PROV_COL_CAP = "Prov";

				// Column order indexes run 0 to 9 with no gaps; keep them unique when adding
				// columns.
				DUGMetaData md = new DUGMetaData( this.GetType().ToString() )
				{
					new DUGMetaDataElement( "Date",							// returned data field
											DATE_COL_CAP,					// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											70,								// default width
											1, 1,							// Allow move, allow resize
											0,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "CreateDate",					// returned data field
											ENTRY_DATE_COL_CAP,				// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											70,								// default width
											1, 1,							// Allow move, allow resize
											1,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "PatientName",					// returnde data field
											PATIENT_COL_CAP,				// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											130,							// default width
											1, 1,							// Allow move, allow resize
											2,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "SubscriberName",				// returned data field
											SUBSCRIBER_COL_CAP,				// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											130,							// default width
											1, 1,							// Allow move, allow resize
											3,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "PaymentDescription",			// returned data field
											DESCRIPTION_COL_CAP,			// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											160,							// default width
											1, 1,							// Allow move, allow resize
											4,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "InsuranceCarrier",				// returned data field
											INS_CARRIER_CAP,				// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											160,							// default width
											1, 1,							// Allow move, allow resize
											5,								// Order from left to right - 0 Based
											0 ),							// Not used currently
					
					new DUGMetaDataElement( "BankNumber",					// returned data field
											BANK_COL_CAP,					// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											90,								// default width
											1, 1,							// Allow move, allow resize
											6,								// Order from left to right - 0 Based
											0 ),							// Not used currently

					new DUGMetaDataElement( "CheckNum",						// returned data field
											RegionSpecificStringGetter.GetCheckString() + " #",		// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											70,								// default width
											1, 1,							// Allow move, allow resize
											7,								// Order from left to right - 0 Based
											0 ) }							// Not used currently
				// Amount is a formatted string, so by default it would sort as text; e.g. "100.00"
				// before "9.00".
				;
				//now have to have a specialized sorter.
				DUGMetaDataElement element = new DUGMetaDataElement( "Amount",								// returned data field
											AMT_COL_CAP,					// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											90,								// default width
											1, 1,							// Allow move, allow resize
											8,								// Order from left to right - 0 Based
											0,								// Not used currently
											Legacy.EColumnHAlign.Right);
				// Makes the grid parse Amount as money when sorting.
				element.ESortComparer = DUGMetaDataElement.ESortCompareColumnOverride.StringAsMoney;
				md.Add(element);
					
					md.Add (new DUGMetaDataElement( "ProviderId",					// returned data field
											PROV_COL_CAP,					// Column Caption
											PORep.EDefaultColumnState.Undefined, // default visibilty
											40,								// default width
											1, 1,							// Allow move, allow resize
											9,								// Order from left to right - 0 Based
											0 ) );							// Not used currently

				retVal = md;
			}
			return retVal;
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// Writes nothing into the serialization info.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion
	}
}
