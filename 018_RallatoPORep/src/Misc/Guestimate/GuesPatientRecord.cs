/*
 * Holds one row of GuestimatePatientX_view: a patient's identifiers plus two parallel sets of
 * benefit and deduction figures, Prim and Sec, each drawn from three sources: the patient, the
 * matching insured record and that insured's carrier. A record is either filled by the persistence
 * layer, one at a time through Load or in bulk through LoadAllForPayorIdAndAdaCode, or assembled
 * in memory by the constructor that takes a PatRecord with insured and carrier lists. That
 * constructor resolves each side in a fixed order: patient values first, then the insured by id,
 * then the carrier by the insured's CarrierId. When a lookup finds nothing, it substitutes a newly
 * constructed record. Every property setter raises the inherited Dirty flag only on a real change,
 * and records order by Patid through IComparable.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common;
using Rallato.Common.Insurance;


namespace Rallato.PORep.Misc.Guestimate

{
    // The DefaultFilter condition keeps rows whose PrimInsuredId differs from the value bound to
    // @PrimInsuredId. LoadAllForPayorIdAndAdaCode binds 0, so that load returns only rows with a
    // nonzero PrimInsuredId. The filter is looked up by the string DefaultFilter, so renaming it
    // here must be matched at that call.
    [DefineFilterAttribute("DefaultFilter", "PrimInsuredId != ?", "@PrimInsuredId")]
    [TableMapping("GuestimatePatientX_view")]
    [IgnoreAutoTimestamp]

    #region Class GuesPatRecord

    public class GuesPatientRecord : Persistent, IComparable<GuesPatientRecord>

    {
        #region Constructors
        /// <summary>
        /// Leaves every backing field at its type default, which is 0 for the numeric fields and
        /// the zero value of CoPayCalcOptions, until properties are assigned.
        /// </summary>
        public GuesPatientRecord()
        { }

        /// <summary>
        /// Chains to the connection overload with null for the connection. Which connection Load
        /// then uses is decided inside Load.
        /// </summary>
        public GuesPatientRecord(int patId)
            : this(patId, null)
        { }

        public GuesPatientRecord(int patId, IConnection con)
        {
            // Passes patId to the inherited Load, typed to this class so its column mappings
            // apply. No field is set here directly, so the outcome for an unknown id is whatever
            // Load does.
            Load<GuesPatientRecord>(patId, con);
        }


        /// <summary>
        /// Builds a row in memory instead of reading it. patient must be non-null, because it is
        /// dereferenced at once. insuredList may be null. carrierRecords is searched without a null
        /// check whenever an insured record is in hand, and GetInsuredAtPosition never returns
        /// null, so carrierRecords must be non-null. Each assignment goes through a setter, so any
        /// copied value that differs from the field's default sets Dirty, e.g. Patid 42 over the
        /// initial 0.
        /// </summary>
        public GuesPatientRecord(PatRecord patient, List<InsuredRecord> insuredList, List<InsCarrierRecord> carrierRecords)
        {
            // Patient-level values are copied one-to-one first. They need no lookup, so they are
            // set even when the insured or carrier searches below find nothing.
            Patid = patient.PatId;
            Famid = patient.FamilyId;
            Guarid = patient.GuarId;
            Primbenefits = patient.PrBenefits;
            Primbenefitslastyr = patient.PrBenefitsLastYr;
            PrimInsuredId = patient.PrInsuredId;
            Primstdded = patient.PrStdDed;
            Primprvded = patient.PrPrvDed;
            Primotherded = patient.PrOthDed;
            Primstddedlt = patient.PrStdDedLT;
            Primprvdedlt = patient.PrPrvDedLT;
            Primotherdedlt = patient.PrOthDedLT;
            Primstddedlastyr = patient.PrStdDedLastYr;
            Primprvdedlastyr = patient.PrPrvDedLastYr;
            Primotherdedlastyr = patient.PrOthDedLastYr;
            Secbenefits = patient.ScBenefits;
            Secbenefitslastyr = patient.ScBenefitsLastYr;
            SecInsuredId = patient.ScInsuredId;
            Secstdded = patient.ScStdDed;
            Secprvded = patient.ScPrvDed;
            Secotherded = patient.ScOthDed;
            // The three Sec LT deductions come from the patient's SecStdDedLT, SecPrvDedLT and
            // SecOthDedLT, not from Sc-prefixed members like the other Sec values.
            Secstddedlt = patient.SecStdDedLT;
            Secprvdedlt = patient.SecPrvDedLT;
            Secotherdedlt = patient.SecOthDedLT;
            Secstddedlastyr = patient.ScStdDedLastYr;
            Secprvdedlastyr = patient.ScPrvDedLastYr;
            Secotherdedlastyr = patient.ScOthDedLastYr;

            // Resolves the Prim insured by matching InsuredId against patient.PrInsuredId. If the
            // list is null or holds no such id, for example PrInsuredId 0 with no insured numbered
            // 0, a new InsuredRecord stands in. The nine family fields below then take that new
            // record's defaults instead of throwing.
            InsuredRecord pat = GetInsuredAtPosition(insuredList, patient.PrInsuredId);
            PrimInsuredFamBenefits = pat.FamilyBenefits;
            PrimInsuredFamBenefitsLastYr = pat.FamBenefitsLastYr;
            // The insured's CarrierId is stored as PrimInsuredInsPlanId. It is the same key
            // GetCarrierFromInsured uses below to pick the carrier, so the stored id and the
            // PrimIC values refer to one carrier.
            PrimInsuredInsPlanId = pat.CarrierId;
            PrimInsuredFamStdDedMet = pat.FamStdDeductMet;
            PrimInsuredFamPrvDedMet = pat.FamPrvDeductMet;
            PrimInsuredFamOtherDedMet = pat.FamOthDeductMet;
            PrimInsuredFamStdDedLastYr = pat.FamStdDeductLastYr;
            PrimInsuredFamPrvDedLastYr = pat.FamPrvDeductLastYr;
            PrimInsuredFamOtherDedLastYr = pat.FamOthDeductLastYr;

            // Same lookup for the Sec side, keyed by patient.ScInsuredId. If both ids are equal,
            // both sides resolve to the same list entry. If the list holds duplicates of an
            // InsuredId, the earlier entry is taken.
            InsuredRecord sec = GetInsuredAtPosition(insuredList, patient.ScInsuredId);
            SecInsuredFamBenefits = sec.FamilyBenefits;
            SecInsuredFamBenefitsLastYr = sec.FamBenefitsLastYr;
            SecInsuredInsPlanId = sec.CarrierId;
            SecInsuredFamStdDedMet = sec.FamStdDeductMet;
            SecInsuredFamPrvDedMet = sec.FamPrvDeductMet;
            SecInsuredFamOtherDedMet = sec.FamOthDeductMet;
            SecInsuredFamStdDedLastYr = sec.FamStdDeductLastYr;
            SecInsuredFamPrvDedLastYr = sec.FamPrvDeductLastYr;
            SecInsuredFamOtherDedLastYr = sec.FamOthDeductLastYr;

            // This lookup must follow the insured lookup, because it keys on pat.CarrierId. A
            // carrier list with no matching CarrierId yields a new InsCarrierRecord, so every
            // PrimIC field falls back to that record's defaults.
            InsCarrierRecord primcarrier = GetCarrierFromInsured(pat, carrierRecords);
            // RenewMonth needs an explicit cast to fit the byte type of PrimICRenewMon; the Sec
            // side below does the same.
            PrimICRenewMon = (byte)primcarrier.RenewMonth;
            PrimICMaxCovPerson = primcarrier.MaxCovPerson;
            PrimICMaxCovFam = primcarrier.MaxCovFamily;
            PrimICInsTableId = primcarrier.InsTableId;
            PrimICInsCov = primcarrier.CoPayOption;
            PrimICStdDedPerson = primcarrier.StdDedPerson;
            PrimICPrvDedPerson = primcarrier.PrvDedPerson;
            PrimICOtherDedPerson = primcarrier.OthDedPerson;
            PrimICStdDedPersonLT = primcarrier.StdDedPersonLT;
            PrimICPrvDedPersonLT = primcarrier.PrvDedPersonLT;
            // The Other per-person LT value comes from the carrier's OthDedLT. The Std and Prv LT
            // values come from the members named StdDedPersonLT and PrvDedPersonLT.
            PrimICOtherDedPersonLT = primcarrier.OthDedLT;
            PrimICStdDedFamily = primcarrier.StdDedFamily;
            PrimICPrvDedFamily = primcarrier.PrvDedFamily;
            PrimICOtherDedFamily = primcarrier.OthDedFamily;

            // The Sec carrier resolves the same way from sec.CarrierId. When Prim and Sec share a
            // CarrierId, both sides copy from the same carrier record.
            InsCarrierRecord seccarrier = GetCarrierFromInsured(sec, carrierRecords);
            SecICRenewMon =(byte)seccarrier.RenewMonth;
            SecICMaxCovPerson = seccarrier.MaxCovPerson;
            SecICMaxCovFam = seccarrier.MaxCovFamily;
            SecICInsTableId = seccarrier.InsTableId;
            SecICInsCov = seccarrier.CoPayOption;
            SecICStdDedPerson = seccarrier.StdDedPerson;
            SecICPrvDedPerson = seccarrier.PrvDedPerson;
            SecICOtherDedPerson = seccarrier.OthDedPerson;
            SecICStdDedPersonLT = seccarrier.StdDedPersonLT;
            SecICPrvDedPersonLT = seccarrier.PrvDedPersonLT;
            SecICOtherDedPersonLT = seccarrier.OthDedLT;
            SecICStdDedFamily = seccarrier.StdDedFamily;
            SecICPrvDedFamily = seccarrier.PrvDedFamily;
            SecICOtherDedFamily = seccarrier.OthDedFamily;
        }

        /// <summary>
        /// Returns the first carrier whose CarrierId equals the insured's CarrierId. When insured
        /// is null or nothing matches, it returns a new InsCarrierRecord, so the caller never
        /// receives null and can read fields without checks. With duplicate CarrierIds, the earlier
        /// list entry wins.
        /// </summary>
        private InsCarrierRecord GetCarrierFromInsured(InsuredRecord insured, List<InsCarrierRecord> carrierRecords)
        {
            // The fallback is created before the search, so every path returns an object. The
            // instance found in the list is returned itself, and the constructor only reads from
            // it.
            InsCarrierRecord inscarrier = new InsCarrierRecord();
            if (insured != null)
            {
                InsCarrierRecord thisCarrier = carrierRecords.FirstOrDefault(c => c.CarrierId == insured.CarrierId);
                if (thisCarrier != null)
                {
                    inscarrier = thisCarrier;
                }
            }
            return inscarrier;
        }
        /// <summary>
        /// Looks up an insured by InsuredId and tolerates a null list. The result is never null,
        /// because a miss returns a new InsuredRecord. That record is not added to insuredList, so
        /// two misses yield two distinct objects. Example: a list holding ids 3 and 7 searched for
        /// 5 returns a fresh record.
        /// </summary>
        private InsuredRecord GetInsuredAtPosition(List<InsuredRecord> insuredList, int insuredId)
        {
            InsuredRecord insured = insuredList != null ? insuredList.FirstOrDefault(i => i.InsuredId == insuredId) : null;
            if (insured == null)
            {
                insured = new InsuredRecord();
            }
            return insured;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Patid is the AutoNumber column and the only value CompareTo looks at, so sorting a
        /// collection of these records orders them by this id.
        /// </summary>
        int _patid;
        [ColumnMapping("Patid")]
        [AutoNumber()]
        public int Patid
        {
            get { return _patid; }
            set
            {
                // Each setter raises Dirty only when the value actually changes and never clears
                // it. Assigning 5 over 5 leaves Dirty as it was, which keeps a row whose values
                // were merely re-assigned from looking modified.
                if (_patid != value)
                {
                    Dirty = true;
                    _patid = value;
                }
            }
        }

        /// <summary>
        /// Famid and Guarid are filled from the patient's FamilyId and GuarId in the in-memory
        /// constructor.
        /// </summary>
        int _famid;
        [ColumnMapping("Famid")]
        public int Famid
        {
            get { return _famid; }
            set
            {
                if (_famid != value)
                {
                    Dirty = true;
                    _famid = value;
                }
            }
        }

        int _guarid;
        [ColumnMapping("Guarid")]
        public int Guarid
        {
            get { return _guarid; }
            set
            {
                if (_guarid != value)
                {
                    Dirty = true;
                    _guarid = value;
                }
            }
        }

        /// <summary>
        /// Primbenefits and Secbenefits hold the patient-level figures copied from PrBenefits and
        /// ScBenefits. The family-level counterparts come from the insured records further down.
        /// </summary>
        decimal _primbenefits;
        [ColumnMapping("Primbenefits")]
        public decimal Primbenefits
        {
            get { return _primbenefits; }
            set
            {
                if (_primbenefits != value)
                {
                    Dirty = true;
                    _primbenefits = value;
                }
            }
        }

        decimal _secbenefits;
        [ColumnMapping("Secbenefits")]
        public decimal Secbenefits
        {
            get { return _secbenefits; }
            set
            {
                if (_secbenefits != value)
                {
                    Dirty = true;
                    _secbenefits = value;
                }
            }
        }

        /// <summary>
        /// PrimInsuredId is the column the DefaultFilter tests. In the in-memory constructor it is
        /// also the id that selects the Prim insured record, so it decides where the PrimInsuredFam
        /// properties come from.
        /// </summary>
        int _primInsuredId;
        [ColumnMapping("PrimInsuredId")]
        public int PrimInsuredId
        {
            get { return _primInsuredId; }
            set
            {
                if (_primInsuredId != value)
                {
                    Dirty = true;
                    _primInsuredId = value;
                }
            }
        }

        /// <summary>
        /// SecInsuredId selects the Sec insured record in the same way, but no filter declared on
        /// this class refers to it.
        /// </summary>
        int _secInsuredId;
        [ColumnMapping("SecInsuredId")]
        public int SecInsuredId
        {
            get { return _secInsuredId; }
            set
            {
                if (_secInsuredId != value)
                {
                    Dirty = true;
                    _secInsuredId = value;
                }
            }
        }

        /// <summary>
        /// The three deduction kinds, Std, Prv and Other, recur for each side in plain, LT and
        /// lastyr forms. The patient supplies those forms, while the carrier supplies per-person
        /// and family amounts of the same three kinds.
        /// </summary>
        decimal _primstdded;
        [ColumnMapping("Primstdded")]
        public decimal Primstdded
        {
            get { return _primstdded; }
            set
            {
                if (_primstdded != value)
                {
                    Dirty = true;
                    _primstdded = value;
                }
            }
        }

        decimal _primprvded;
        [ColumnMapping("Primprvded")]
        public decimal Primprvded
        {
            get { return _primprvded; }
            set
            {
                if (_primprvded != value)
                {
                    Dirty = true;
                    _primprvded = value;
                }
            }
        }

        decimal _primotherded;
        [ColumnMapping("Primotherded")]
        public decimal Primotherded
        {
            get { return _primotherded; }
            set
            {
                if (_primotherded != value)
                {
                    Dirty = true;
                    _primotherded = value;
                }
            }
        }

        decimal _secstdded;
        [ColumnMapping("Secstdded")]
        public decimal Secstdded
        {
            get { return _secstdded; }
            set
            {
                if (_secstdded != value)
                {
                    Dirty = true;
                    _secstdded = value;
                }
            }
        }

        decimal _secprvded;
        [ColumnMapping("Secprvded")]
        public decimal Secprvded
        {
            get { return _secprvded; }
            set
            {
                if (_secprvded != value)
                {
                    Dirty = true;
                    _secprvded = value;
                }
            }
        }

        decimal _secotherded;
        [ColumnMapping("Secotherded")]
        public decimal Secotherded
        {
            get { return _secotherded; }
            set
            {
                if (_secotherded != value)
                {
                    Dirty = true;
                    _secotherded = value;
                }
            }
        }

        decimal _primstddedlt;
        [ColumnMapping("Primstddedlt")]
        public decimal Primstddedlt
        {
            get { return _primstddedlt; }
            set
            {
                if (_primstddedlt != value)
                {
                    Dirty = true;
                    _primstddedlt = value;
                }
            }
        }

        decimal _primprvdedlt;
        [ColumnMapping("Primprvdedlt")]
        public decimal Primprvdedlt
        {
            get { return _primprvdedlt; }
            set
            {
                if (_primprvdedlt != value)
                {
                    Dirty = true;
                    _primprvdedlt = value;
                }
            }
        }

        decimal _primotherdedlt;
        [ColumnMapping("Primotherdedlt")]
        public decimal Primotherdedlt
        {
            get { return _primotherdedlt; }
            set
            {
                if (_primotherdedlt != value)
                {
                    Dirty = true;
                    _primotherdedlt = value;
                }
            }
        }

        decimal _secstddedlt;
        [ColumnMapping("Secstddedlt")]
        public decimal Secstddedlt
        {
            get { return _secstddedlt; }
            set
            {
                if (_secstddedlt != value)
                {
                    Dirty = true;
                    _secstddedlt = value;
                }
            }
        }

        decimal _secprvdedlt;
        [ColumnMapping("Secprvdedlt")]
        public decimal Secprvdedlt
        {
            get { return _secprvdedlt; }
            set
            {
                if (_secprvdedlt != value)
                {
                    Dirty = true;
                    _secprvdedlt = value;
                }
            }
        }

        decimal _secotherdedlt;
        [ColumnMapping("Secotherdedlt")]
        public decimal Secotherdedlt
        {
            get { return _secotherdedlt; }
            set
            {
                if (_secotherdedlt != value)
                {
                    Dirty = true;
                    _secotherdedlt = value;
                }
            }
        }

        /// <summary>
        /// Each lastyr column is copied from the patient member with the LastYr suffix and is kept
        /// apart from the plain value of the same kind; the Sec set follows the same pairing with
        /// Sc members.
        /// </summary>
        decimal _primstddedlastyr;
        [ColumnMapping("Primstddedlastyr")]
        public decimal Primstddedlastyr
        {
            get { return _primstddedlastyr; }
            set
            {
                if (_primstddedlastyr != value)
                {
                    Dirty = true;
                    _primstddedlastyr = value;
                }
            }
        }

        decimal _primprvdedlastyr;
        [ColumnMapping("Primprvdedlastyr")]
        public decimal Primprvdedlastyr
        {
            get { return _primprvdedlastyr; }
            set
            {
                if (_primprvdedlastyr != value)
                {
                    Dirty = true;
                    _primprvdedlastyr = value;
                }
            }
        }

        decimal _primotherdedlastyr;
        [ColumnMapping("Primotherdedlastyr")]
        public decimal Primotherdedlastyr
        {
            get { return _primotherdedlastyr; }
            set
            {
                if (_primotherdedlastyr != value)
                {
                    Dirty = true;
                    _primotherdedlastyr = value;
                }
            }
        }

        decimal _secstddedlastyr;
        [ColumnMapping("Secstddedlastyr")]
        public decimal Secstddedlastyr
        {
            get { return _secstddedlastyr; }
            set
            {
                if (_secstddedlastyr != value)
                {
                    Dirty = true;
                    _secstddedlastyr = value;
                }
            }
        }

        decimal _secprvdedlastyr;
        [ColumnMapping("Secprvdedlastyr")]
        public decimal Secprvdedlastyr
        {
            get { return _secprvdedlastyr; }
            set
            {
                if (_secprvdedlastyr != value)
                {
                    Dirty = true;
                    _secprvdedlastyr = value;
                }
            }
        }

        decimal _secotherdedlastyr;
        [ColumnMapping("Secotherdedlastyr")]
        public decimal Secotherdedlastyr
        {
            get { return _secotherdedlastyr; }
            set
            {
                if (_secotherdedlastyr != value)
                {
                    Dirty = true;
                    _secotherdedlastyr = value;
                }
            }
        }

        /// <summary>
        /// Filled from PrBenefitsLastYr, next to the current Primbenefits, so both benefit figures
        /// of one side come from the same PatRecord.
        /// </summary>
        decimal _primbenefitslastyr;
        [ColumnMapping("Primbenefitslastyr")]
        public decimal Primbenefitslastyr
        {
            get { return _primbenefitslastyr; }
            set
            {
                if (_primbenefitslastyr != value)
                {
                    Dirty = true;
                    _primbenefitslastyr = value;
                }
            }
        }

        decimal _secbenefitslastyr;
        [ColumnMapping("Secbenefitslastyr")]
        public decimal Secbenefitslastyr
        {
            get { return _secbenefitslastyr; }
            set
            {
                if (_secbenefitslastyr != value)
                {
                    Dirty = true;
                    _secbenefitslastyr = value;
                }
            }
        }

        /// <summary>
        /// The PrimInsuredFam properties come from the Prim InsuredRecord, not from the patient.
        /// They therefore hold the new record's defaults whenever PrInsuredId has no match in
        /// insuredList.
        /// </summary>
        decimal _primInsuredFamBenefits;
        [ColumnMapping("PrimInsuredFamBenefits")]
        public decimal PrimInsuredFamBenefits
        {
            get { return _primInsuredFamBenefits; }
            set
            {
                if (_primInsuredFamBenefits != value)
                {
                    Dirty = true;
                    _primInsuredFamBenefits = value;
                }
            }
        }

        /// <summary>
        /// The in-memory constructor fills this from the insured's CarrierId, the same value that
        /// selects the carrier for the PrimIC fields.
        /// </summary>
        int _primInsuredInsPlanId;
        [ColumnMapping("PrimInsuredInsPlanId")]
        public int PrimInsuredInsPlanId
        {
            get { return _primInsuredInsPlanId; }
            set
            {
                if (_primInsuredInsPlanId != value)
                {
                    Dirty = true;
                    _primInsuredInsPlanId = value;
                }
            }
        }

        decimal _primInsuredFamStdDedMet;
        [ColumnMapping("PrimInsuredFamStdDedMet")]
        public decimal PrimInsuredFamStdDedMet
        {
            get { return _primInsuredFamStdDedMet; }
            set
            {
                if (_primInsuredFamStdDedMet != value)
                {
                    Dirty = true;
                    _primInsuredFamStdDedMet = value;
                }
            }
        }

        decimal _primInsuredFamPrvDedMet;
        [ColumnMapping("PrimInsuredFamPrvDedMet")]
        public decimal PrimInsuredFamPrvDedMet
        {
            get { return _primInsuredFamPrvDedMet; }
            set
            {
                if (_primInsuredFamPrvDedMet != value)
                {
                    Dirty = true;
                    _primInsuredFamPrvDedMet = value;
                }
            }
        }

        decimal _primInsuredFamOtherDedMet;
        [ColumnMapping("PrimInsuredFamOtherDedMet")]
        public decimal PrimInsuredFamOtherDedMet
        {
            get { return _primInsuredFamOtherDedMet; }
            set
            {
                if (_primInsuredFamOtherDedMet != value)
                {
                    Dirty = true;
                    _primInsuredFamOtherDedMet = value;
                }
            }
        }

        decimal _primInsuredFamBenefitsLastYr;
        [ColumnMapping("PrimInsuredFamBenefitsLastYr")]
        public decimal PrimInsuredFamBenefitsLastYr
        {
            get { return _primInsuredFamBenefitsLastYr; }
            set
            {
                if (_primInsuredFamBenefitsLastYr != value)
                {
                    Dirty = true;
                    _primInsuredFamBenefitsLastYr = value;
                }
            }
        }

        decimal _primInsuredFamStdDedLastYr;
        [ColumnMapping("PrimInsuredFamStdDedLastYr")]
        public decimal PrimInsuredFamStdDedLastYr
        {
            get { return _primInsuredFamStdDedLastYr; }
            set
            {
                if (_primInsuredFamStdDedLastYr != value)
                {
                    Dirty = true;
                    _primInsuredFamStdDedLastYr = value;
                }
            }
        }

        decimal _primInsuredFamPrvDedLastYr;
        [ColumnMapping("PrimInsuredFamPrvDedLastYr")]
        public decimal PrimInsuredFamPrvDedLastYr
        {
            get { return _primInsuredFamPrvDedLastYr; }
            set
            {
                if (_primInsuredFamPrvDedLastYr != value)
                {
                    Dirty = true;
                    _primInsuredFamPrvDedLastYr = value;
                }
            }
        }

        decimal _primInsuredFamOtherDedLastYr;
        [ColumnMapping("PrimInsuredFamOtherDedLastYr")]
        public decimal PrimInsuredFamOtherDedLastYr
        {
            get { return _primInsuredFamOtherDedLastYr; }
            set
            {
                if (_primInsuredFamOtherDedLastYr != value)
                {
                    Dirty = true;
                    _primInsuredFamOtherDedLastYr = value;
                }
            }
        }

        /// <summary>
        /// The SecInsuredFam properties come from the Sec InsuredRecord, with the same fallback to
        /// a new record's defaults when ScInsuredId finds no match.
        /// </summary>
        decimal _secInsuredFamBenefits;
        [ColumnMapping("SecInsuredFamBenefits")]
        public decimal SecInsuredFamBenefits
        {
            get { return _secInsuredFamBenefits; }
            set
            {
                if (_secInsuredFamBenefits != value)
                {
                    Dirty = true;
                    _secInsuredFamBenefits = value;
                }
            }
        }

        /// <summary>
        /// Filled from sec.CarrierId, which is also the key for the SecIC fields.
        /// </summary>
        int _secInsuredInsPlanId;
        [ColumnMapping("SecInsuredInsPlanId")]
        public int SecInsuredInsPlanId
        {
            get { return _secInsuredInsPlanId; }
            set
            {
                if (_secInsuredInsPlanId != value)
                {
                    Dirty = true;
                    _secInsuredInsPlanId = value;
                }
            }
        }

        decimal _secInsuredFamStdDedMet;
        [ColumnMapping("SecInsuredFamStdDedMet")]
        public decimal SecInsuredFamStdDedMet
        {
            get { return _secInsuredFamStdDedMet; }
            set
            {
                if (_secInsuredFamStdDedMet != value)
                {
                    Dirty = true;
                    _secInsuredFamStdDedMet = value;
                }
            }
        }

        decimal _secInsuredFamPrvDedMet;
        [ColumnMapping("SecInsuredFamPrvDedMet")]
        public decimal SecInsuredFamPrvDedMet
        {
            get { return _secInsuredFamPrvDedMet; }
            set
            {
                if (_secInsuredFamPrvDedMet != value)
                {
                    Dirty = true;
                    _secInsuredFamPrvDedMet = value;
                }
            }
        }

        decimal _secInsuredFamOtherDedMet;
        [ColumnMapping("SecInsuredFamOtherDedMet")]
        public decimal SecInsuredFamOtherDedMet
        {
            get { return _secInsuredFamOtherDedMet; }
            set
            {
                if (_secInsuredFamOtherDedMet != value)
                {
                    Dirty = true;
                    _secInsuredFamOtherDedMet = value;
                }
            }
        }

        decimal _secInsuredFamBenefitsLastYr;
        [ColumnMapping("SecInsuredFamBenefitsLastYr")]
        public decimal SecInsuredFamBenefitsLastYr
        {
            get { return _secInsuredFamBenefitsLastYr; }
            set
            {
                if (_secInsuredFamBenefitsLastYr != value)
                {
                    Dirty = true;
                    _secInsuredFamBenefitsLastYr = value;
                }
            }
        }

        decimal _secInsuredFamStdDedLastYr;
        [ColumnMapping("SecInsuredFamStdDedLastYr")]
        public decimal SecInsuredFamStdDedLastYr
        {
            get { return _secInsuredFamStdDedLastYr; }
            set
            {
                if (_secInsuredFamStdDedLastYr != value)
                {
                    Dirty = true;
                    _secInsuredFamStdDedLastYr = value;
                }
            }
        }

        decimal _secInsuredFamPrvDedLastYr;
        [ColumnMapping("SecInsuredFamPrvDedLastYr")]
        public decimal SecInsuredFamPrvDedLastYr
        {
            get { return _secInsuredFamPrvDedLastYr; }
            set
            {
                if (_secInsuredFamPrvDedLastYr != value)
                {
                    Dirty = true;
                    _secInsuredFamPrvDedLastYr = value;
                }
            }
        }

        decimal _secInsuredFamOtherDedLastYr;
        [ColumnMapping("SecInsuredFamOtherDedLastYr")]
        public decimal SecInsuredFamOtherDedLastYr
        {
            get { return _secInsuredFamOtherDedLastYr; }
            set
            {
                if (_secInsuredFamOtherDedLastYr != value)
                {
                    Dirty = true;
                    _secInsuredFamOtherDedLastYr = value;
                }
            }
        }

        /// <summary>
        /// The PrimIC properties copy the Prim carrier's limits and deductibles. RenewMon is a
        /// byte, so it holds only 0 to 255 after the constructor's cast.
        /// </summary>
        byte _primICRenewMon;
        [ColumnMapping("PrimICRenewMon")]
        public byte PrimICRenewMon
        {
            get { return _primICRenewMon; }
            set
            {
                if (_primICRenewMon != value)
                {
                    Dirty = true;
                    _primICRenewMon = value;
                }
            }
        }

        decimal _primICMaxCovPerson;
        [ColumnMapping("PrimICMaxCovPerson")]
        public decimal PrimICMaxCovPerson
        {
            get { return _primICMaxCovPerson; }
            set
            {
                if (_primICMaxCovPerson != value)
                {
                    Dirty = true;
                    _primICMaxCovPerson = value;
                }
            }
        }

        decimal _primICMaxCovFam;
        [ColumnMapping("PrimICMaxCovFam")]
        public decimal PrimICMaxCovFam
        {
            get { return _primICMaxCovFam; }
            set
            {
                if (_primICMaxCovFam != value)
                {
                    Dirty = true;
                    _primICMaxCovFam = value;
                }
            }
        }

        int _primICInsTableId;
        [ColumnMapping("PrimICInsTableId")]
        public int PrimICInsTableId
        {
            get { return _primICInsTableId; }
            set
            {
                if (_primICInsTableId != value)
                {
                    Dirty = true;
                    _primICInsTableId = value;
                }
            }
        }

        /// <summary>
        /// Filled from the carrier's CoPayOption. The setter compares enum values with != just like
        /// the numeric setters, so re-assigning the same option does not set Dirty.
        /// </summary>
        CoPayCalcOptions _primICInsCov;
        [ColumnMapping("PrimICInsCov")]
        public CoPayCalcOptions PrimICInsCov
        {
            get { return _primICInsCov; }
            set
            {
                if (_primICInsCov != value)
                {
                    Dirty = true;
                    _primICInsCov = value;
                }
            }
        }

        decimal _primICStdDedPerson;
        [ColumnMapping("PrimICStdDedPerson")]
        public decimal PrimICStdDedPerson
        {
            get { return _primICStdDedPerson; }
            set
            {
                if (_primICStdDedPerson != value)
                {
                    Dirty = true;
                    _primICStdDedPerson = value;
                }
            }
        }

        decimal _primICPrvDedPerson;
        [ColumnMapping("PrimICPrvDedPerson")]
        public decimal PrimICPrvDedPerson
        {
            get { return _primICPrvDedPerson; }
            set
            {
                if (_primICPrvDedPerson != value)
                {
                    Dirty = true;
                    _primICPrvDedPerson = value;
                }
            }
        }

        decimal _primICOtherDedPerson;
        [ColumnMapping("PrimICOtherDedPerson")]
        public decimal PrimICOtherDedPerson
        {
            get { return _primICOtherDedPerson; }
            set
            {
                if (_primICOtherDedPerson != value)
                {
                    Dirty = true;
                    _primICOtherDedPerson = value;
                }
            }
        }

        decimal _primICStdDedPersonLT;
        [ColumnMapping("PrimICStdDedPersonLT")]
        public decimal PrimICStdDedPersonLT
        {
            get { return _primICStdDedPersonLT; }
            set
            {
                if (_primICStdDedPersonLT != value)
                {
                    Dirty = true;
                    _primICStdDedPersonLT = value;
                }
            }
        }

        decimal _primICPrvDedPersonLT;
        [ColumnMapping("PrimICPrvDedPersonLT")]
        public decimal PrimICPrvDedPersonLT
        {
            get { return _primICPrvDedPersonLT; }
            set
            {
                if (_primICPrvDedPersonLT != value)
                {
                    Dirty = true;
                    _primICPrvDedPersonLT = value;
                }
            }
        }

        decimal _primICOtherDedPersonLT;
        [ColumnMapping("PrimICOtherDedPersonLT")]
        public decimal PrimICOtherDedPersonLT
        {
            get { return _primICOtherDedPersonLT; }
            set
            {
                if (_primICOtherDedPersonLT != value)
                {
                    Dirty = true;
                    _primICOtherDedPersonLT = value;
                }
            }
        }

        /// <summary>
        /// The family deductibles sit beside the per-person ones. The constructor fills both from
        /// one InsCarrierRecord, so they describe the same carrier.
        /// </summary>
        decimal _primICStdDedFamily;
        [ColumnMapping("PrimICStdDedFamily")]
        public decimal PrimICStdDedFamily
        {
            get { return _primICStdDedFamily; }
            set
            {
                if (_primICStdDedFamily != value)
                {
                    Dirty = true;
                    _primICStdDedFamily = value;
                }
            }
        }

        decimal _primICPrvDedFamily;
        [ColumnMapping("PrimICPrvDedFamily")]
        public decimal PrimICPrvDedFamily
        {
            get { return _primICPrvDedFamily; }
            set
            {
                if (_primICPrvDedFamily != value)
                {
                    Dirty = true;
                    _primICPrvDedFamily = value;
                }
            }
        }

        decimal _primICOtherDedFamily;
        [ColumnMapping("PrimICOtherDedFamily")]
        public decimal PrimICOtherDedFamily
        {
            get { return _primICOtherDedFamily; }
            set
            {
                if (_primICOtherDedFamily != value)
                {
                    Dirty = true;
                    _primICOtherDedFamily = value;
                }
            }
        }

        /// <summary>
        /// The SecIC properties mirror the PrimIC set field for field and are filled from the
        /// carrier matched to the Sec insured.
        /// </summary>
        byte _secICRenewMon;
        [ColumnMapping("SecICRenewMon")]
        public byte SecICRenewMon
        {
            get { return _secICRenewMon; }
            set
            {
                if (_secICRenewMon != value)
                {
                    Dirty = true;
                    _secICRenewMon = value;
                }
            }
        }

        decimal _secICMaxCovPerson;
        [ColumnMapping("SecICMaxCovPerson")]
        public decimal SecICMaxCovPerson
        {
            get { return _secICMaxCovPerson; }
            set
            {
                if (_secICMaxCovPerson != value)
                {
                    Dirty = true;
                    _secICMaxCovPerson = value;
                }
            }
        }

        decimal _secICMaxCovFam;
        [ColumnMapping("SecICMaxCovFam")]
        public decimal SecICMaxCovFam
        {
            get { return _secICMaxCovFam; }
            set
            {
                if (_secICMaxCovFam != value)
                {
                    Dirty = true;
                    _secICMaxCovFam = value;
                }
            }
        }

        int _secICInsTableId;
        [ColumnMapping("SecICInsTableId")]
        public int SecICInsTableId
        {
            get { return _secICInsTableId; }
            set
            {
                if (_secICInsTableId != value)
                {
                    Dirty = true;
                    _secICInsTableId = value;
                }
            }
        }

        /// <summary>
        /// Holds the Sec carrier's CoPayOption, so Prim and Sec can carry different options when
        /// their carriers differ.
        /// </summary>
        CoPayCalcOptions _secICInsCov;
        [ColumnMapping("SecICInsCov")]
        public CoPayCalcOptions SecICInsCov
        {
            get { return _secICInsCov; }
            set
            {
                if (_secICInsCov != value)
                {
                    Dirty = true;
                    _secICInsCov = value;
                }
            }
        }

        decimal _secICStdDedPerson;
        [ColumnMapping("SecICStdDedPerson")]
        public decimal SecICStdDedPerson
        {
            get { return _secICStdDedPerson; }
            set
            {
                if (_secICStdDedPerson != value)
                {
                    Dirty = true;
                    _secICStdDedPerson = value;
                }
            }
        }

        decimal _secICPrvDedPerson;
        [ColumnMapping("SecICPrvDedPerson")]
        public decimal SecICPrvDedPerson
        {
            get { return _secICPrvDedPerson; }
            set
            {
                if (_secICPrvDedPerson != value)
                {
                    Dirty = true;
                    _secICPrvDedPerson = value;
                }
            }
        }

        decimal _secICOtherDedPerson;
        [ColumnMapping("SecICOtherDedPerson")]
        public decimal SecICOtherDedPerson
        {
            get { return _secICOtherDedPerson; }
            set
            {
                if (_secICOtherDedPerson != value)
                {
                    Dirty = true;
                    _secICOtherDedPerson = value;
                }
            }
        }

        decimal _secICStdDedPersonLT;
        [ColumnMapping("SecICStdDedPersonLT")]
        public decimal SecICStdDedPersonLT
        {
            get { return _secICStdDedPersonLT; }
            set
            {
                if (_secICStdDedPersonLT != value)
                {
                    Dirty = true;
                    _secICStdDedPersonLT = value;
                }
            }
        }

        decimal _secICPrvDedPersonLT;
        [ColumnMapping("SecICPrvDedPersonLT")]
        public decimal SecICPrvDedPersonLT
        {
            get { return _secICPrvDedPersonLT; }
            set
            {
                if (_secICPrvDedPersonLT != value)
                {
                    Dirty = true;
                    _secICPrvDedPersonLT = value;
                }
            }
        }

        decimal _secICOtherDedPersonLT;
        [ColumnMapping("SecICOtherDedPersonLT")]
        public decimal SecICOtherDedPersonLT
        {
            get { return _secICOtherDedPersonLT; }
            set
            {
                if (_secICOtherDedPersonLT != value)
                {
                    Dirty = true;
                    _secICOtherDedPersonLT = value;
                }
            }
        }

        decimal _secICStdDedFamily;
        [ColumnMapping("SecICStdDedFamily")]
        public decimal SecICStdDedFamily
        {
            get { return _secICStdDedFamily; }
            set
            {
                if (_secICStdDedFamily != value)
                {
                    Dirty = true;
                    _secICStdDedFamily = value;
                }
            }
        }

        decimal _secICPrvDedFamily;
        [ColumnMapping("SecICPrvDedFamily")]
        public decimal SecICPrvDedFamily
        {
            get { return _secICPrvDedFamily; }
            set
            {
                if (_secICPrvDedFamily != value)
                {
                    Dirty = true;
                    _secICPrvDedFamily = value;
                }
            }
        }

        /// <summary>
        /// Like every property here, it pairs a ColumnMapping name with a setter that raises Dirty
        /// on change. A further column would follow the same pattern to take part in change
        /// tracking.
        /// </summary>
        decimal _secICOtherDedFamily;
        [ColumnMapping("SecICOtherDedFamily")]
        public decimal SecICOtherDedFamily
        {
            get { return _secICOtherDedFamily; }
            set
            {
                if (_secICOtherDedFamily != value)
                {
                    Dirty = true;
                    _secICOtherDedFamily = value;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Takes only a connection, and the single filter value is the constant 0. It therefore
        /// returns every view row with a nonzero PrimInsuredId, wrapped in an EntityCollection of
        /// this type.
        /// </summary>
        public static EntityCollection<GuesPatientRecord> LoadAllForPayorIdAndAdaCode(IConnection con)
        {
            return EntityCollection<GuesPatientRecord>.LoadByFilter(con, "DefaultFilter", 0);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through an
        /// IComparable&lt;GuesPatientRecord&gt; reference, such as the default comparer used by
        /// List.Sort. Comparing instead of subtracting avoids int overflow, e.g. Patid int.MinValue
        /// against 1. other must be non-null, because its Patid is read directly.
        /// </summary>
        int IComparable<GuesPatientRecord>.CompareTo(GuesPatientRecord other)
        {
            int result = 0;
            // Example: Patid 9 against 4 gives 1, 4 against 9 gives -1, and equal ids fall through
            // to 0. Two records with the same Patid therefore sort as equal, whatever their other
            // values.
            if (Patid > other.Patid)
            {
                result = 1;
            }
            else if (Patid < other.Patid)
            {
                result = -1;
            }
            return result;
        }
    }

    #endregion
}
