/*
 * Maps ins_dedmaxamts rows: deductible and maximum amounts for a plan and a definition, with
 * entity, year and network flags, owned by an insured party or a patient. Update replaces the base
 * save with an explicit UPDATE keyed on DedMaxId. The two purge methods load one party's rows for
 * a plan and pass them to MigrateToPreviousYear. That method pairs each PreviousYear-flagged row
 * with a CurrentYear-flagged partner, creating the partner when none exists, and moves one annual
 * amount across. It then inserts or updates every row it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.Insurance {

	[TableMapping("ins_dedmaxamts")]
	[IgnoreAutoTimestamp()]
	[DefineFilter(DedMaxAmountsByPlanId, "Planid = ?", "@PlanId")]
	[DefineFilter(DedMaxAmountsByPlanIdAndEntityFlag, "Planid = ? AND Entityflag = ?", "@PlanId", "@EntityFlag")]
	[DefineFilter(DedMaxAmountsByInsuredId, "InsPartyId = ?", "@insuredId")]
	public class InsPlanCustomDedMaxAmountsRecord : Persistent {
		
		/// <summary>
		/// Names of the filters declared on the class, used with LoadByFilter.
		/// </summary>
		public const string DedMaxAmountsByPlanId = "DedMaxAmountsByPlanId";
		public const string DedMaxAmountsByPlanIdAndEntityFlag = "DedMaxAmountsByPlanIdAndEntityFlag";
		public const string DedMaxAmountsByInsuredId = "DedMaxAmountsByInsuredId";

		private int _planid;
		private int _descriptionid;
		private EEntityFlag _entityFlag;
		private EInsOutOfNetworkFlag _isoutofnetwork;
		private decimal _indvAnnualAmount;
		private int _dedMaxId;
		private EInsYearFlag _yearFlag;
		private int _insuredId;
		private int _patientId;
		private decimal _indvLifetimeAmount;
		private decimal _familyAnnualAmount;

		public InsPlanCustomDedMaxAmountsRecord() {
		}

		public InsPlanCustomDedMaxAmountsRecord(int planid, int descriptionid)
			: this(planid, descriptionid, null) {
		}

		public InsPlanCustomDedMaxAmountsRecord(int planid, int descriptionid, IConnection con) {
			// Loads by the two KeyColumn properties, Planid and DescriptionId, in that order, not
			// by the AutoNumber DedMaxId.
			Load<InsPlanCustomDedMaxAmountsRecord>(new object[] { planid, descriptionid }, con);
		}

		#region Public Properties

		
		[ColumnMapping("Dedmaxid")]
		[AutoNumber]
		public int DedMaxId {
			get { return _dedMaxId; }
			set {
				if (_dedMaxId != value) {
					KeyValueChanged = true;
					Dirty = true;
					_dedMaxId = value;
				}
			}
		}

		[ColumnMapping("Planid")]
		[KeyColumn]
		public int Planid {
			get { return _planid; }
			set {
				if (_planid != value) {
					KeyValueChanged = true;
					Dirty = true;
					_planid = value;
				}
			}
		}

		[ColumnMapping("Dedmaxdefid")]
		[KeyColumn]
		public int DescriptionId {
			get { return _descriptionid; }
			set {
				if (_descriptionid != value) {
					KeyValueChanged = true;
					Dirty = true;
					_descriptionid = value;
				}
			}
		}

		[ColumnMapping("Entityflag")]
		public EEntityFlag EntityFlag {
			get { return _entityFlag; }
			set {
				if (_entityFlag != value) {
					Dirty = true;
					_entityFlag = value;
				}
			}
		}

		[ColumnMapping("InsPartyId")]
		public int InsuredId {
			get { return _insuredId; }
			set {
				if (_insuredId != value) {
					Dirty = true;
					_insuredId = value;
				}
			}
		}

		[ColumnMapping("Patientid")]
		public int PatientId {
			get { return _patientId; }
			set {
				if (_patientId != value) {
					Dirty = true;
					_patientId = value;
				}
			}
		}

		[ColumnMapping("Yearflag")]
		public EInsYearFlag YearFlag {
			get { return _yearFlag; }
			set {
				if (_yearFlag != value) {
					Dirty = true;
					_yearFlag = value;
				}
			}
		}

		[ColumnMapping("Outofnetworkflag")]
		public EInsOutOfNetworkFlag OutOfNetworkFlag {
			get { return _isoutofnetwork; }
			set {
				if (_isoutofnetwork != value) {
					Dirty = true;
					_isoutofnetwork = value;
				}
			}
		}

		[ColumnMapping("Indvannualamount")]
		public decimal IndvAnnualAmount {
			get { return _indvAnnualAmount; }
			set {
				if (_indvAnnualAmount != value) {
					Dirty = true;
					_indvAnnualAmount = value;
				}
			}
		}

		[ColumnMapping("Indvlifetimeamount")]
		public decimal IndvLifetimeAmount {
			get { return _indvLifetimeAmount; }
			set {
				if (_indvLifetimeAmount != value) {
					Dirty = true;
					_indvLifetimeAmount = value;
				}
			}
		}

		[ColumnMapping("Familyannualamount")]
		public decimal FamilyAnnualAmount {
			get { return _familyAnnualAmount; }
			set {
				if (_familyAnnualAmount != value) {
					Dirty = true;
					_familyAnnualAmount = value;
				}
			}
		}

		#endregion Public Properties

		#region Public Methods

		public override bool Update(IConnection con) {
			// The "?" markers are matched by the args array below in the same order, with dedmaxid
			// last for the WHERE clause; any added column has to go into both at the same spot.
			const string SQL = @"UPDATE admin.ins_dedmaxamts SET planid = ? , dedmaxdefid = ? , entityflag = ? , inspartyid = ? , patientid = ? , yearflag = ? , indvannualamount = ? , indvlifetimeamount = ? , familyannualamount = ? , outofnetworkflag = ? WHERE dedmaxid = ?";
			var isUpdated = true;
			// With no connection given, a new one is taken from Manager.
			if(con == null) {
				con = Manager.GetNewConnection();
			}
			var args =
				new[] {
					new SPParamTuple("@planid", Planid), new SPParamTuple("@dedmaxdefid", DescriptionId), new SPParamTuple("@entityflag", EntityFlag),
					new SPParamTuple("@inspartyid", InsuredId), new SPParamTuple("@patientid", PatientId), new SPParamTuple("@yearflag", YearFlag),
					new SPParamTuple("@indvannualamount", IndvAnnualAmount), new SPParamTuple("@indvlifetimeamount", IndvLifetimeAmount),
					new SPParamTuple("@familyannualamount", FamilyAnnualAmount), new SPParamTuple("@outofnetworkflag", OutOfNetworkFlag),
					new SPParamTuple("@dedmaxid", DedMaxId)
				};
			// Only an exception makes the result false. It is written to the console, so an UPDATE
			// whose DedMaxId matches no row still returns true.
			try {
				con.ExecuteSQLNonQuery(SQL, args);
			}
			catch(Exception ex) {
				Console.WriteLine("An error occurred updating the DedMax record: " + ex.Message);
				isUpdated = false;
			}
			return isUpdated;
		}

		#endregion

		#region Static Methods

		public static List<InsPlanCustomDedMaxAmountsRecord> LoadDedMaxAmountsMetByPatAndCarrier(int carrierId, int patid, IConnection con) {
			// dedmaxdefid <> 0 skips rows with no definition. For carrierId 7 and patid 31 the
			// clause reads "patientid = 31 AND entityflag = <Patient> AND planid = 7".
			var sql = $@"SELECT * FROM admin.ins_dedmaxamts WHERE dedmaxdefid <> 0 AND patientid = {
					patid
				} AND entityflag = {
					(int)EEntityFlag.Patient
				} AND planid = {carrierId}";

			return EntityCollection<InsPlanCustomDedMaxAmountsRecord>.LoadBySqlStatement(con, sql).ToList();
		}

		public static List<InsPlanCustomDedMaxAmountsRecord> LoadDedMaxAmountsMetByInsuredAndCarrier(int carrierId, int insuredId, IConnection con) {
			// Same query shape as above, but matched on inspartyid with the Insurance entity flag,
			// so it returns the family-level rows rather than the patient rows.
			var sql = $@"SELECT * FROM admin.ins_dedmaxamts WHERE dedmaxdefid <> 0 AND inspartyid = {
					insuredId
				} AND entityflag = {
					(int)EEntityFlag.Insurance
				} AND planid = {carrierId}";

			return EntityCollection<InsPlanCustomDedMaxAmountsRecord>.LoadBySqlStatement(con, sql).ToList();
		}


		/// <summary>
		/// Note the parameter order (carrierId, insuredId, con), which differs from
		/// PurgePatientBenefits. Passing false makes the migration move FamilyAnnualAmount. Any
		/// exception from loading or migrating gives false.
		/// </summary>
		public static bool PurgeFamilyBenefits(int carrierId, int insuredId, IConnection con) {
			try {
				var currentYearMettedDedMaxAmounts = LoadDedMaxAmountsMetByInsuredAndCarrier(carrierId, insuredId, con);
				return MigrateToPreviousYear(con, currentYearMettedDedMaxAmounts, false);
			}
			catch(Exception ex) {
				Console.WriteLine($"Failed to purge family benefits for insured[{insuredId}, {carrierId}]: {ex.Message}");
				return false;
			}
		}

		//Doesn't purge the Family dedmax amounts.  Use PurgeFamilyBenefits to take care of that if necessary.
		public static bool PurgePatientBenefits(IConnection con, int carrierId, int patId) {
		 	// Works on the patient-flagged rows and passes true, so only IndvAnnualAmount is
		 	// moved.
		 	try {
				var currentYearMettedDedMaxAmounts = LoadDedMaxAmountsMetByPatAndCarrier(carrierId, patId, con);
				return MigrateToPreviousYear(con, currentYearMettedDedMaxAmounts, true);
			}
			catch(Exception ex) {
				Console.WriteLine($"Failed to purge patient[{patId}, {carrierId}] benefits: {ex.Message}");
				return false;
			}
		}

		private static bool MigrateToPreviousYear(IConnection con, List<InsPlanCustomDedMaxAmountsRecord> patientDedMaxAmounts, bool isForPatient) {
			var success = true;

			//Pull out the cur/prev records
			var prevYearDedMaxAmounts = patientDedMaxAmounts.Where(val => val.YearFlag == EInsYearFlag.CurrentYear).ToList();
			var currYearDedMaxAmounts = patientDedMaxAmounts.Where(val => val.YearFlag == EInsYearFlag.PreviousYear).ToList();

			//For each Cur'Year Benefit, make sure a matching Pre'Year Benefit exists.  If not, make one.  Then sweep Cur'Year amt into Pre'Year amt.
			var touched = new List<InsPlanCustomDedMaxAmountsRecord>();
			foreach(var currentYearDedMaxAmount in currYearDedMaxAmounts) {
				// A target must match on insured, definition, plan and patient, and must have
				// OutOfNetworkFlag False. The source's own network flag is not compared.
				var previousYear =
					prevYearDedMaxAmounts.FirstOrDefault(val => val.InsuredId == currentYearDedMaxAmount.InsuredId &&
					                                            val.DescriptionId == currentYearDedMaxAmount.DescriptionId &&
					                                            val.Planid == currentYearDedMaxAmount.Planid &&
					                                            val.PatientId == currentYearDedMaxAmount.PatientId &&
					                                            val.OutOfNetworkFlag ==
					                                            EInsOutOfNetworkFlag.False);

				//Make a prev'year record if needed
				if(previousYear == null) {
					// The new record has DedMaxId 0, which is what makes the save loop below
					// insert it rather than update it.
					var prevRecord = MakePreviousYearRecord(currentYearDedMaxAmount);
					MoveToPrevious(isForPatient, touched, currentYearDedMaxAmount, prevRecord);
				}
				else {
					MoveToPrevious(isForPatient, touched, currentYearDedMaxAmount, previousYear);
				}
			}

			//Save any changes
			try {
				// Rows were added target first, then source, so a newly made target is inserted
				// before its source is updated.
				foreach(var rec in touched) {
					if(rec.DedMaxId == 0) {
						con.InsertEntity(rec);
					}
					else if(con.UpdateEntity(rec) != 1) {
						success = false;
						break;
					}
				}
			}
			catch(Exception ex) {
				Console.WriteLine("Failure to Insert/Update DedMaxAmount: " + ex.Message);
				success = false;
			}
			return success;
		}

		private static InsPlanCustomDedMaxAmountsRecord MakePreviousYearRecord(InsPlanCustomDedMaxAmountsRecord currentYearDedMaxAmount) {
			// Only the identity fields are copied. The amounts start at decimal zero until
			// MoveToPrevious sets one, and DedMaxId stays 0 so that the save loop inserts the
			// record.
			return new InsPlanCustomDedMaxAmountsRecord {
				DescriptionId = currentYearDedMaxAmount.DescriptionId,
				EntityFlag = currentYearDedMaxAmount.EntityFlag,
				PatientId = currentYearDedMaxAmount.PatientId,
				InsuredId = currentYearDedMaxAmount.InsuredId,
				Planid = currentYearDedMaxAmount.Planid,
				OutOfNetworkFlag = EInsOutOfNetworkFlag.False,
				YearFlag = EInsYearFlag.CurrentYear
			};
		}

		private static void MoveToPrevious(bool isForPatient, List<InsPlanCustomDedMaxAmountsRecord> touched, InsPlanCustomDedMaxAmountsRecord currentYearDedMaxAmount, InsPlanCustomDedMaxAmountsRecord previous) {
			// The amount is assigned, not added. A source holding 150 and a target holding 40 end
			// with the target at 150 and the source at 0. Only the family amount or only the
			// individual amount moves, never both.
			if(!isForPatient) {
				previous.FamilyAnnualAmount = currentYearDedMaxAmount.FamilyAnnualAmount;
				currentYearDedMaxAmount.FamilyAnnualAmount = 0;
			}
			else {
				previous.IndvAnnualAmount = currentYearDedMaxAmount.IndvAnnualAmount;
				currentYearDedMaxAmount.IndvAnnualAmount = 0;
			}
			// Both records go into touched, so each pairing yields one save for the target and one
			// for the source.
			touched.Add(previous);
			touched.Add(currentYearDedMaxAmount);
		}

		#endregion

	}
}
