/*
 * Maps Ins_PatientPlanDetails rows holding the benefit begin and end dates for one patient under
 * one insured party. The key is the pair of insured id and patient id. Two named filters let
 * callers load by both ids or by the insured id alone.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Insurance {

	[TableMapping("Ins_PatientPlanDetails")]
	[DefineFilter(LoadByPatientAndInsured, "patientid = ? AND insuredid = ?", "@patientid", "@insuredid")]
	[DefineFilter(LoadByInsured, "insuredid = ?", "@insuredid")]
	public class InsPatientInsuranceCoverageRecord : Persistent {
		/// <summary>
		/// The parameters of this filter are given patient first, then insured, which is the
		/// reverse of the constructor's key order.
		/// </summary>
		public const string LoadByPatientAndInsured = "LoadByPatientAndInsured";
		public const string LoadByInsured = "LoadByInsured";
		private int _insuredId;
		private int _patientid;
		private DateTime _benefitbegindate;
		private DateTime _benefitenddate;

		public InsPatientInsuranceCoverageRecord() {
		}

		public InsPatientInsuranceCoverageRecord(int insuredid, int patientid)
			: this(insuredid, patientid, null) {
		}

		public InsPatientInsuranceCoverageRecord(int insuredid, int patientid, IConnection con) {
			// The key values are passed insured first, then patient, the same order in which the
			// two KeyColumn properties are declared.
			Load<InsPatientInsuranceCoverageRecord>(new object[] {insuredid, patientid}, con);
		}

		#region Public Properties

		[ColumnMapping("InsuredId")]
		[KeyColumn]
		public int InsuredId {
			get { return _insuredId; }
			set {
				if (_insuredId != value) {
					KeyValueChanged = true;
					Dirty = true;
					_insuredId = value;
				}
			}
		}

		[ColumnMapping("Patientid")]
		[KeyColumn]
		public int Patientid {
			get { return _patientid; }
			set {
				if (_patientid != value) {
					KeyValueChanged = true;
					Dirty = true;
					_patientid = value;
				}
			}
		}

		[ColumnMapping("Benefitbegindate")]
		public DateTime Benefitbegindate {
			get { return _benefitbegindate; }
			set {
				if (_benefitbegindate != value) {
					Dirty = true;
					_benefitbegindate = value;
				}
			}
		}

		[ColumnMapping("Benefitenddate")]
		public DateTime BenefitEndDateTime {
			get { return _benefitenddate; }
			set {
				if (_benefitenddate != value) {
					Dirty = true;
					_benefitenddate = value;
				}
			}
		}

		#endregion Public Properties
	}
}
