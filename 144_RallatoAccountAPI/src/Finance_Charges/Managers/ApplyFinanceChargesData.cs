#region Using references

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace Rallato.AccountAPI.Finance_Charges.Managers {
	/// <summary> This class contains data for applying the Finance Charge recurring task. </summary>
	public class ApplyFinanceChargesData {

		/// <summary> This enum contains the different charge actions for a guarantor with a previous charge on the current date. </summary>
		public enum PrevFinChargeAction {
			/// <summary> Replace the previous charge. </summary>
			REPLACE,
			/// <summary> Skip the guarantor entirely. </summary>
			SKIP,
			/// <summary> Keep the previous charge and add the new charge also. </summary>
			ADD
		}

		/// <summary> Create a default object for serialization. </summary>
		public ApplyFinanceChargesData() {
			// Default values on the user interface.
			this.MinBalance = ( decimal )10.00;
			// MinFinance is the floor for a computed charge. A positive charge below it is raised
			// to this amount.
			this.MinFinance = ( decimal )1;
			// This is an index from 1 to 3, not a day count. The description shows 1 as 30 days, 2
			// as 60 and 3 as 90.
			this.MinDaysPastDue = 1;
			// Kept as text and parsed with Convert.ToDecimal when charges are computed, so it must
			// hold a number. "2" becomes a rate of 0.02.
			this.FinChgPercent = "2";
			// Zero means FinChgPercent is a yearly rate that is divided by 12 per run. Any other
			// value uses it as a monthly rate.
			this.PercentChgTimeLength = 0;
			this.SelAllProviders = true;
			this.ProvidersString = string.Empty;
			this.SelAllBillTypes = true;
			// Starts empty rather than null so the description and the billing type parameter can
			// loop over it directly.
			this.BillTypesList = new List<byte>();
			this.PatPortionLessthanAmt = 20; // default fixed for the moment.
			this.SkipAccWithoutStandingClaim = false;
			this.PreviousChargeAction = PrevFinChargeAction.SKIP;
		}

		/// <summary> Satisfies properties for the Min Balance value. Species the threshold of total balance due
		/// for the guarantor to be eligible for finance charge.</summary> 
		public decimal MinBalance { get; set; }

		/// <summary> Satisfies properties for the Min Finance value.</summary>
		public decimal MinFinance { get; set; }

		/// <summary> Satisfies properties for the Min Days Past Due value.</summary>
		public int MinDaysPastDue { get; set; }

		/// <summary> Satisfies properties for the FinChgPercent value.</summary>
		public string FinChgPercent { get; set; }

		/// <summary> Satisfies properties for the PercentChgTimeLength value.</summary>
		public int PercentChgTimeLength { get; set; }

		/// <summary> Satisfies properties for the SelAllProviders value.</summary>
		public bool SelAllProviders { get; set; }

		/// <summary> Satisfies properties for the ProvidersString value.</summary>
		public string ProvidersString { get; set; }

		/// <summary> Satisfies properties for the SelAllBillTypes value.</summary>
		public bool SelAllBillTypes { get; set; }

		/// <summary> Satisfies properties for the BillTypesList value.</summary>
		public List<byte> BillTypesList { get; set; }

		/// <summary> Should accounts with no qualifying pending claims be skipped.</summary>
		public bool SkipAccWithoutStandingClaim { get; set; }

		/// <summary> Satisfies properties for the PatPortionLessthanAmt value.</summary>
		/// <remarks> If SkipAccWithoutStandingClaim is set the account will be skipped if the patient portion of a pending claim is less than this amount.</remarks>
		public decimal PatPortionLessthanAmt { get; set; }

		/// <summary> Satisfies properties for the PreviousChargeAction value.</summary>
		public PrevFinChargeAction PreviousChargeAction { get; set; }

		/// <summary> Returns the settings as a string. </summary>
		public string BuildDescriptionString() {
			string returnValue;

			if ( this.SelAllProviders ) {
				returnValue = "Prov:All, ";
			} else {
				// Provider text longer than 40 characters is cut to its first 40, followed by
				// "...", to keep the task line short.
				returnValue = this.ProvidersString.Length > 40 ? "Prov:[" + this.ProvidersString.Substring( 0, 40 ) + "...], " : "Prov:[" + this.ProvidersString + "], ";
			}

			// Each helper appends to the running string, so this call order fixes the order of
			// segments in the description.
			returnValue = this.GetBillTypeString( returnValue );

			returnValue = string.Format( "{0}Min Bal:{1}, Min Charge:{2}, ", returnValue, this.MinBalance, this.MinFinance );

			returnValue = this.GetDaysPastDueString( returnValue );

			returnValue = this.GetFinanceChargeString( returnValue );

			if ( SkipAccWithoutStandingClaim ) {
				returnValue = string.Format( "{0}Skip<{1}, ", returnValue, this.PatPortionLessthanAmt );
			}

			if ( this.PreviousChargeAction == PrevFinChargeAction.REPLACE ) {
				returnValue += "Replace previous charge, ";
			}

			if ( this.PreviousChargeAction == PrevFinChargeAction.SKIP ) {
				returnValue += "Skip if previous charge, ";
			}

			if ( this.PreviousChargeAction == PrevFinChargeAction.ADD ) {
				returnValue += "Add additional charge, ";
			}

			// Every segment ends in ", ", so trimming the spaces and then the commas removes only
			// the final separator.
			return returnValue.TrimEnd( new[] { ' ' } ).TrimEnd( new[] { ',' } );
		}

		private string GetBillTypeString( string returnValue ) {
			string tempReturnValue;

			if ( this.SelAllBillTypes ) {
                tempReturnValue = "BT:All, ";
			} else {
				// A single type skips the loop. An empty list falls to the loop and gives "BT:[],
				// ".
				if ( this.BillTypesList.Count == 1 ) {
					tempReturnValue = string.Format( "BT:[{0}], ", this.BillTypesList[ 0 ] );
				} else {
					tempReturnValue = "BT:[";

					// Values are joined with "," and no space, e.g. "BT:[1,4,7], ".
					for ( int listCounter = 0; listCounter < this.BillTypesList.Count; listCounter++ ) {
						tempReturnValue = string.Format( "{0}{1}", tempReturnValue, this.BillTypesList[ listCounter ] );

						if ( listCounter < ( this.BillTypesList.Count - 1 ) ) {
							tempReturnValue += ",";
                        }
					}

					tempReturnValue += "], ";
				}
			}
			return returnValue + tempReturnValue;
		}

		private string GetDaysPastDueString( string returnValue ) {
			int minDaysPastDue = 0;

			// Any value outside 1 to 3 is shown as 0 days.
			if ( this.MinDaysPastDue == 1 ) {
				minDaysPastDue = 30;
			} else if ( this.MinDaysPastDue == 2 ) {
				minDaysPastDue = 60;
			} else if ( this.MinDaysPastDue == 3 ) {
				minDaysPastDue = 90;
			}
			return string.Format( "{0}Min Overdue:{1} days, ", returnValue, minDaysPastDue );
		}

		private string GetFinanceChargeString( string returnValue ) {
			// Same rule as the charge calculation: zero is yearly, anything else is monthly.
			if ( this.PercentChgTimeLength != 0 ) {
				return returnValue + this.FinChgPercent + "% Monthly, ";
			} else {
				return returnValue + this.FinChgPercent + "% Yearly, ";
			}
		}

		#region Serializing code

		/// <summary> Creates an instance of this object from the serialized data. </summary>
		public static ApplyFinanceChargesData Reconstitute( byte[] serializeData ) {
			ApplyFinanceChargesData theData = null;

			try {
				// create serializer creator
				using ( MemoryStream theStream = new MemoryStream( serializeData ) ) {
					XmlSerializer reader = new XmlSerializer( typeof( ApplyFinanceChargesData ) );
					// Any failure is caught below and null is returned, so callers must handle a
					// null result.
					theData = ( ApplyFinanceChargesData )reader.Deserialize( theStream );
				}
			} catch ( Exception ex ) {
				System.Console.WriteLine( "Error Reconstituting Apply Finance Charge data: " + ex.Message );
			}

			return theData;
		}

		/// <summary> Returns a byte array representing the object. </summary>
		public byte[] Serialize() {
			byte[] theBytes = null;

			try {
				// create serializer creator
				XmlSerializer xSer = new XmlSerializer( this.GetType() );
				using ( MemoryStream ms = new MemoryStream() ) {
					using ( XmlTextWriter xtw = new XmlTextWriter( ms, System.Text.Encoding.UTF8 ) ) {
						if ( xtw.Settings != null ) {
							xtw.Settings.OmitXmlDeclaration = true;
							xtw.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
						}

						// The single empty namespace keeps the serializer from writing the xsi and
						// xsd namespace attributes on the root.
						xSer.Serialize( xtw, this, new XmlSerializerNamespaces( new XmlQualifiedName[] { XmlQualifiedName.Empty } ) );

						//save it into the stream, will close the writer afterwards
						xtw.Flush();
						theBytes = ms.ToArray();
                        xtw.Close();
                    }
				}
			} catch ( Exception ex ) {
				System.Console.WriteLine( "There was an error generating the settings XML string : " + ex.Message );
			}

			return theBytes;
		}
		#endregion

	} // Class
} // Namespace
