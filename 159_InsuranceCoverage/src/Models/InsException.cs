/*
 * Holds one editable insurance-coverage exception row: a procedure-code range, a service
 * description and a set of modifiers such as age bounds, waiting period, frequency, downgrade and
 * covers-only tooth types. Every change made through a setter marks the row dirty and recomputes
 * its validity, and listeners learn of the result through PropertyChanged on IsExceptionValid.
 * Tooth-type choices live in two short bit sets that are exposed both as whole ToothType values
 * and as per-member booleans routed through SetFlag. Display strings built from the raw byte codes
 * feed GetCellText, IsCellBad and the empty-modifier rule in IsValid. AreEqual, Clone and
 * IntersectsOrIncludes compare, copy and overlap-test rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Models
{
    /// <summary>
    /// Instances start empty and are filled through the property setters, so the setters'
    /// dirty-marking and revalidation run during loading and during Clone.
    /// </summary>
    public class InsException : INotifyPropertyChanged
    {
        #region Field cache

        /// <summary>
        /// The procedure-range and description fields start null, so a fresh row reads null from
        /// these getters. String.Compare treats two nulls as equal and null as less than any
        /// string, so assigning null to an unset field is not a change.
        /// </summary>
        private string _beginProc;
        private string _endProc;
        private string _serviceDescription;
        private bool _outOfNetwork;
        /// <summary>
        /// The age bounds start as empty strings. Their getters also report a stored "0" as empty,
        /// so "0" and "" look the same to validation, comparison, cloning and display.
        /// </summary>
        private string _ageMax = String.Empty;
        private string _ageMin = String.Empty;
        /// <summary>
        /// These are raw codes. A zero in either the amount or the interval makes WaitingPeriodStr
        /// empty, so a zero in either one means no waiting period has been entered.
        /// </summary>
        private byte _waitingPeriodAmount;
        private byte _WaitingPeriodInterval;
        /// <summary>
        /// _downgradeToFlags and _coveredFlags hold ToothType members as 16-bit sums. The
        /// per-member boolean properties read them with HasFlag and change them through SetFlag.
        /// </summary>
        private short _downgradeToFlags;
        private String _downgradeToProc = String.Empty;
        private short _coveredFlags;
        /// <summary>
        /// FrequencyStr combines these four bytes, casting the type byte to FreqTypeOptions and the
        /// period type to FreqTimeOptions.
        /// </summary>
        private byte _frequencyAmt;
        private byte _frequencyType;
        private byte _frequencyPeriodAmt;
        private byte _frequencyPeriodType;
        /// <summary>
        /// For both _sharesFreq and _sameDay, 1 displays as Yes and 2 as No. Any other value,
        /// including the default 0, displays empty and so counts as not entered.
        /// </summary>
        private byte _sharesFreq;
        private byte _sameDay;
        private string _note;
        /// <summary>
        /// Starts true for a new instance. A setter or SetFlag recomputes it, and
        /// IntersectsOrIncludes may force it to false.
        /// </summary>
        private bool _isValid = true;

        #endregion

        #region Id property

        /// <summary>
        /// No member of this class reads ExceptionId, and both Clone and AreEqual leave it out.
        /// </summary>
        public int ExceptionId { get; set; }

        #endregion

        /// <summary>
        /// Defaults to DateTime.MaxValue until a caller assigns it. Nothing in this class reads it.
        /// </summary>
        public DateTime OriginalReadTime { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// Only callers set these flags. The setters below set IsDirty to true on every real
        /// change, but nothing here ever clears it. AreEqual and Clone ignore all three flags.
        /// </summary>
        public bool Deleted { get; set; }
        public bool PartOfSplit { get; set; }
        public bool IsDirty { get; set; }

        /// <summary>
        /// Raises PropertyChanged only when the value actually flips. It is the only property in
        /// this class that notifies, so listeners learn about other edits only when those edits
        /// change validity.
        /// </summary>
        public bool IsExceptionValid { get { return _isValid; }
            set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    NotifyPropertyChanged("IsExceptionValid");
                }
            }
        }

        /// <summary>
        /// Follows BeginningProc while PartOfSplit is false. Otherwise it keeps whatever a caller
        /// last assigned.
        /// </summary>
        public String SortValue { get; set; }

        public string BeginningProc
        {
            get { return _beginProc; }
            set
            {
                // An ordinal comparison detects a real change, including null to text. Only then
                // is the row marked dirty and revalidated, so reassigning the same code has no
                // side effects.
                if (String.Compare(_beginProc, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;
                
                    _beginProc = value;

                    // PartOfSplit has to be true before BeginningProc is assigned if SortValue is
                    // to be left untouched.
                    if(!PartOfSplit)
                        SortValue = _beginProc;

                    // The recompute runs after the assignment so that IsValid sees the new value.
                    // Every setter below follows the same order.
                    IsExceptionValid = IsValid();
                }
            }
        }

        public string EndingProc
        {
            get { return _endProc; }
            set
            {
                if (String.Compare(_endProc, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;

                    _endProc = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public string ServiceDescription
        {
            get { return _serviceDescription; }
            set
            {
                if (String.Compare(_serviceDescription, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;

                    _serviceDescription = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public bool OutOfNetwork
        {
            get { return _outOfNetwork; }
            set
            {
                if (_outOfNetwork != value)
                {
                    IsDirty = true;

                    _outOfNetwork = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public string AgeMax
        {
            get
            {
                // A stored "0" reads as empty. Clone and AreEqual go through this getter, so a
                // source holding "0" clones to a copy whose _ageMax stays empty, and it compares
                // equal to a row with no bound.
                if (String.Compare(_ageMax, "0", StringComparison.Ordinal) == 0)
                    return String.Empty;

                return _ageMax;
            }
            set
            {
                // The setter compares against the raw field, not the getter. Assigning "" while
                // "0" is stored therefore counts as a change and marks the row dirty.
                if (String.Compare(_ageMax, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;

                    _ageMax = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public string AgeMin
        {
            get
            {
                if (String.Compare(_ageMin, "0", StringComparison.Ordinal) == 0)
                    return String.Empty;

                return _ageMin;
            }
            set
            {
                if (String.Compare(_ageMin, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;

                    _ageMin = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte SharesFreqVal
        {
            get { return _sharesFreq; }
            set
            {
                if (_sharesFreq != value)
                {
                    IsDirty = true;

                    _sharesFreq = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte SameDayVal
        {
            get { return _sameDay; }
            set
            {
                if (_sameDay != value)
                {
                    IsDirty = true;

                    _sameDay = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte WaitingPeriodValue
        {
            get { return _waitingPeriodAmount; }
            set
            {
                if (_waitingPeriodAmount != value)
                {
                    IsDirty = true;

                    _waitingPeriodAmount = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte WaitingPeriodType
        {
            get { return _WaitingPeriodInterval; }
            set
            {
                if (_WaitingPeriodInterval != value)
                {
                    IsDirty = true;

                    _WaitingPeriodInterval = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte FrequencyVal
        {
            get { return _frequencyAmt; }
            set
            {
                if (_frequencyAmt != value)
                {
                    IsDirty = true;

                    _frequencyAmt = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte FrequencyType
        {
            get { return _frequencyType; }
            set
            {
                if (_frequencyType != value)
                {
                    IsDirty = true;

                    _frequencyType = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte FrequencyPerVal
        {
            get { return _frequencyPeriodAmt; }
            set
            {
                if (_frequencyPeriodAmt != value)
                {
                    IsDirty = true;

                    _frequencyPeriodAmt = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public byte FrequencyPerType
        {
            get { return _frequencyPeriodType; }
            set
            {
                if (_frequencyPeriodType != value)
                {
                    IsDirty = true;

                    _frequencyPeriodType = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public string DowngradeProc
        {
            get { return _downgradeToProc; }
            set
            {
                if (String.Compare(_downgradeToProc, value, StringComparison.Ordinal) != 0)
                {
                    IsDirty = true;

                    _downgradeToProc = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        /// <summary>
        /// Reads or replaces the whole downgrade bit set at once. Unlike the per-member booleans,
        /// this setter neither marks the row dirty nor revalidates it.
        /// </summary>
        public ToothType DowngradeFlags
        {
            get { return (ToothType)_downgradeToFlags; }
            set { _downgradeToFlags = (short)value; }
        }

        /// <summary>
        /// Each of these ten properties tests one ToothType member in the downgrade bits and writes
        /// through SetFlag with setDowngrade set to true.
        /// </summary>
        public bool DowngradePrimary { get { return ((ToothType) _downgradeToFlags).HasFlag(ToothType.Primary); } set { SetFlag(true, ToothType.Primary, value); } }
        public bool DowngradePermanent { get { return ((ToothType) _downgradeToFlags).HasFlag(ToothType.Permanent); } set { SetFlag(true, ToothType.Permanent, value); } }
        public bool DowngradeMaxillary { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Maxillary); } set { SetFlag(true, ToothType.Maxillary, value); } }
        public bool DowngradeMandibular { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Mandibular); } set { SetFlag(true, ToothType.Mandibular, value); } }
        public bool DowngradeAnterior { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Anterior); } set { SetFlag(true, ToothType.Anterior, value); } }
        public bool DowngradePosterior { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Posterior); } set { SetFlag(true, ToothType.Posterior, value); } }
        public bool DowngradeIncisors { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Incisors); } set { SetFlag(true, ToothType.Incisors, value); } }
        public bool DowngradeCanines { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Canines); } set { SetFlag(true, ToothType.Canines, value); } }
        public bool DowngradePremolars { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Premolars); } set { SetFlag(true, ToothType.Premolars, value); } }
        public bool DowngradeMolars { get { return ((ToothType)_downgradeToFlags).HasFlag(ToothType.Molars); } set { SetFlag(true, ToothType.Molars, value); } }

        /// <summary>
        /// The whole covers-only bit set, with the same direct setter as DowngradeFlags: it does
        /// not mark the row dirty and does not revalidate.
        /// </summary>
        public ToothType ConversOnlyFlags
        {
            get { return (ToothType)_coveredFlags; }
            set { _coveredFlags = (short)value; }
        }

        /// <summary>
        /// These ten booleans mirror the downgrade ones but pass false to SetFlag, so they edit
        /// _coveredFlags.
        /// </summary>
        public bool CoversOnlyPrimary { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Primary); } set { SetFlag(false, ToothType.Primary, value); } }
        public bool CoversOnlyPermanent { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Permanent); } set { SetFlag(false, ToothType.Permanent, value); } }
        public bool CoversOnlyMaxillary { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Maxillary); } set { SetFlag(false, ToothType.Maxillary, value); } }
        public bool CoversOnlyMandibular { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Mandibular); } set { SetFlag(false, ToothType.Mandibular, value); } }
        public bool CoversOnlyAnterior { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Anterior); } set { SetFlag(false, ToothType.Anterior, value); } }
        public bool CoversOnlyPosterior { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Posterior); } set { SetFlag(false, ToothType.Posterior, value); } }
        public bool CoversOnlyIncisors { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Incisors); } set { SetFlag(false, ToothType.Incisors, value); } }
        public bool CoversOnlyCanines { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Canines); } set { SetFlag(false, ToothType.Canines, value); } }
        public bool CoversOnlyPremolars { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Premolars); } set { SetFlag(false, ToothType.Premolars, value); } }
        public bool CoversOnlyMolars { get { return ((ToothType)_coveredFlags).HasFlag(ToothType.Molars); } set { SetFlag(false, ToothType.Molars, value); } }

        public string Note
        {
            get { return _note; }
            set
            {
                // Plain != on strings is ordinal value equality, which matches the String.Compare
                // checks in the other setters.
                if (_note != value)
                {
                    IsDirty = true;

                    _note = value;

                    IsExceptionValid = IsValid();
                }
            }
        }

        public string WaitingPeriodStr
        {
            get
            {
                // Both codes must be nonzero. For example, amount 6 with the months code gives "6
                // month/s", while amount 6 with interval 0 gives an empty string. An interval code
                // outside the four handled options leaves just "6 ", which still counts as
                // entered.
                if (WaitingPeriodValue == 0 || WaitingPeriodType == 0)
                    return String.Empty;

                StringBuilder sb = new StringBuilder();

                sb.Append(WaitingPeriodValue.ToString() + " ");
                sb.Append(GetWaitingPeriodPeriodStr((WaitingPeriodsOptions)WaitingPeriodType));

                return sb.ToString();
            }
        }

        public string DowngradeStr
        {
            get
            {
                // Lists the selected downgrade members in a fixed order and puts DowngradeProc in
                // front. Procedure "X" with Anterior and Molars gives "X: Anterior, Molars". With
                // no member selected it returns the procedure alone, which may be empty or null.
                List<string> categories = new List<string>();

                if(DowngradePrimary)
                    categories.Add("Primary");

                if(DowngradePermanent)
                    categories.Add("Permanent");

                if(DowngradeMaxillary)
                    categories.Add("Maxillary");

                if(DowngradeMandibular)
                    categories.Add("Mandibular");

                if(DowngradeAnterior)
                    categories.Add("Anterior");

                if(DowngradePosterior)
                    categories.Add("Posterior");

                if(DowngradeIncisors)
                    categories.Add("Incisors");

                if(DowngradeCanines)
                    categories.Add("Canines");

                if(DowngradePremolars)
                    categories.Add("Premolars");

                if(DowngradeMolars)
                    categories.Add("Molars");

                if(categories.Count > 0)
                    return DowngradeProc + ": " + String.Join(", ", categories);

                return DowngradeProc;
            }
        }

        /// <summary>
        /// The same member list as DowngradeStr without the procedure, and empty when no member is
        /// set. IsValid and IsCellBad pair it with DowngradeProc to require both or neither.
        /// </summary>
        public string DowngradeTypes
        {
            get
            {
                List<string> categories = new List<string>();

                if(DowngradePrimary)
                    categories.Add("Primary");

                if(DowngradePermanent)
                    categories.Add("Permanent");

                if(DowngradeMaxillary)
                    categories.Add("Maxillary");

                if(DowngradeMandibular)
                    categories.Add("Mandibular");

                if(DowngradeAnterior)
                    categories.Add("Anterior");

                if(DowngradePosterior)
                    categories.Add("Posterior");

                if(DowngradeIncisors)
                    categories.Add("Incisors");

                if(DowngradeCanines)
                    categories.Add("Canines");

                if(DowngradePremolars)
                    categories.Add("Premolars");

                if(DowngradeMolars)
                    categories.Add("Molars");

                return String.Join(", ", categories);
            }
        }

        /// <summary>
        /// Lists the covers-only members in the same fixed order. An empty result means no
        /// restriction is selected, which AreAllModifiersEmpty treats as not entered.
        /// </summary>
        public string CoversOnlyStr
        {
            get
            {
                List<string> categories = new List<string>();

                if(CoversOnlyPrimary)
                    categories.Add("Primary");

                if(CoversOnlyPermanent)
                    categories.Add("Permanent");

                if(CoversOnlyMaxillary)
                    categories.Add("Maxillary");

                if(CoversOnlyMandibular)
                    categories.Add("Mandibular");

                if(CoversOnlyAnterior)
                    categories.Add("Anterior");

                if(CoversOnlyPosterior)
                    categories.Add("Posterior");

                if(CoversOnlyIncisors)
                    categories.Add("Incisors");

                if(CoversOnlyCanines)
                    categories.Add("Canines");

                if(CoversOnlyPremolars)
                    categories.Add("Premolars");

                if(CoversOnlyMolars)
                    categories.Add("Molars");

                if(categories.Count > 0)
                    return String.Join(", ", categories);

                return String.Empty;
            }
        }

        public string FrequencyStr
        {
            get
            {
                // Returns empty unless the type, the period amount and the period type are all
                // nonzero. The amount must also be nonzero, except for the replaced type, which
                // carries no count.
                if ((FrequencyVal == 0 && FrequencyType != (byte) FreqTypeOptions.replaced) || FrequencyType == 0 || FrequencyPerType == 0 || FrequencyPerVal == 0)
                    return String.Empty;

                StringBuilder sb = new StringBuilder();

                // Assuming nonzero codes for perTooth and years, amount 2, perTooth, period 1 and
                // years build "2 per tooth per 1 year/s". With the replaced type, period 5 and
                // years, it builds "replaced after 5 year/s" and skips the amount.
                if (FrequencyType != (byte) FreqTypeOptions.replaced)
                    sb.Append(FrequencyVal.ToString() + " ");
                
                sb.Append(GetFreqTypeStr((FreqTypeOptions)FrequencyType) + " ");

                if(FrequencyType != (byte) FreqTypeOptions.replaced)
                    sb.Append("per " + FrequencyPerVal.ToString() + " ");
                else
                    sb.Append("after " + FrequencyPerVal.ToString() + " ");

                sb.Append(GetFreqPerTypeStr(((FreqTimeOptions)FrequencyPerType)));

                return sb.ToString();
            }    
        }

        /// <summary>
        /// Maps the waiting-period interval to its unit text. An option not listed leaves the empty
        /// default.
        /// </summary>
        private string GetWaitingPeriodPeriodStr(WaitingPeriodsOptions option)
        {
            string periodStr = String.Empty;

            switch (option)
            {
                case WaitingPeriodsOptions.years:
                        periodStr = "year/s";
                        break;
                case WaitingPeriodsOptions.months:
                        periodStr = "month/s";
                        break;
                case WaitingPeriodsOptions.weeks:
                        periodStr = "week/s";
                        break;
                case WaitingPeriodsOptions.days:
                        periodStr = "day/s";
                        break;
            }

            return periodStr;
        }

        /// <summary>
        /// Unit text for the frequency period. Any option not listed returns an empty string, so
        /// FrequencyStr then ends with no unit.
        /// </summary>
        private string GetFreqPerTypeStr(FreqTimeOptions freqPerType)
        {
            string freqPerStr = string.Empty;

            switch (freqPerType)
            {
                case FreqTimeOptions.days:
                    freqPerStr = "day/s";
                    break;
                case FreqTimeOptions.weeks:
                    freqPerStr = "week/s";
                    break;
                case FreqTimeOptions.months:
                    freqPerStr = "month/s";
                    break;
                case FreqTimeOptions.years:
                    freqPerStr = "year/s";
                    break;
                case FreqTimeOptions.serviceYears:
                    freqPerStr = "service year/s";
                    break;
                case FreqTimeOptions.calendarYears:
                    freqPerStr = "calendar year/s";
                    break;
                case FreqTimeOptions.lifetime:
                    freqPerStr = "lifetime";
                    break;
                case FreqTimeOptions.visits:
                    freqPerStr = "visit/s";
                    break;
                case FreqTimeOptions.other:
                    freqPerStr = "other";
                    break;
            }

            return freqPerStr;
        }

        /// <summary>
        /// Label for the frequency type. An unlisted option yields empty text, so FrequencyStr
        /// keeps only the separating space in that position.
        /// </summary>
        private string GetFreqTypeStr(FreqTypeOptions frequencyType)
        {
            string freqStr = string.Empty;

            switch (frequencyType)
            {
                case FreqTypeOptions.perPatient:
                    freqStr = "per patient";
                    break;
                case FreqTypeOptions.perQuadrant:
                    freqStr = "per quadrant";
                    break;
                case FreqTypeOptions.perTooth:
                    freqStr = "per tooth";
                    break;
                case FreqTypeOptions.perVisit:
                    freqStr = "per visit";
                    break;
                case FreqTypeOptions.quadrant:
                    freqStr = "quadrant";
                    break;
                case FreqTypeOptions.replaced:
                    freqStr = "replaced";
                    break;
                case FreqTypeOptions.visits:
                    freqStr = "visit/s";
                    break;
            }

            return freqStr;
        }

        /// <summary>
        /// SharesFreqStr and SameDayStr treat only 1 and 2 as entered answers, so
        /// AreAllModifiersEmpty ignores any other code.
        /// </summary>
        public string SharesFreqStr
        {
            get
            {
                switch (SharesFreqVal)
                {
                    case 1:
                        return "Yes";
                    case 2:
                        return "No";
                    default:
                        return string.Empty;
                }
            }
        }

        public string SameDayStr
        {
            get
            {
                switch (SameDayVal)
                {
                    case 1:
                        return "Yes";
                    case 2:
                        return "No";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Stores the raw value first and marks the row dirty only if it differs, then assigns each
        /// of the ten booleans. The field already holds the new bits, so each SetFlag call finds no
        /// change. It still reruns IsValid, so validity ends up reflecting the new flags.
        /// </summary>
        public void SetCoversOnlyFields(short flags)
        {
            if (_coveredFlags != flags)
            {
                IsDirty = true;
                _coveredFlags = flags;
            }

            ToothType type = (ToothType)flags;

            CoversOnlyPrimary = type.HasFlag(ToothType.Primary);
            CoversOnlyPermanent = type.HasFlag(ToothType.Permanent);
            CoversOnlyMaxillary = type.HasFlag(ToothType.Maxillary);
            CoversOnlyMandibular = type.HasFlag(ToothType.Mandibular);
            CoversOnlyAnterior = type.HasFlag(ToothType.Anterior);
            CoversOnlyPosterior = type.HasFlag(ToothType.Posterior);
            CoversOnlyIncisors = type.HasFlag(ToothType.Incisors);
            CoversOnlyCanines = type.HasFlag(ToothType.Canines);
            CoversOnlyPremolars = type.HasFlag(ToothType.Premolars);
            CoversOnlyMolars = type.HasFlag(ToothType.Molars);
        }

        /// <summary>
        /// Rebuilds the covered bit set by adding the member value of each true boolean. Only bits
        /// belonging to these ten members survive, and this rebuilt number is what AreEqual
        /// compares.
        /// </summary>
        public Int16 GetCoversOnlyFieldsAsFlags()
        {
            Int16 flags = 0;
            if (CoversOnlyPrimary)
                flags += (Int16)ToothType.Primary;
            if (CoversOnlyPermanent)
                flags += (Int16)ToothType.Permanent;
            if (CoversOnlyMaxillary)
                flags += (Int16)ToothType.Maxillary;
            if (CoversOnlyMandibular)
                flags += (Int16)ToothType.Mandibular;
            if (CoversOnlyAnterior)
                flags += (Int16)ToothType.Anterior;
            if (CoversOnlyPosterior)
                flags += (Int16)ToothType.Posterior;
            if (CoversOnlyIncisors)
                flags += (Int16)ToothType.Incisors;
            if (CoversOnlyCanines)
                flags += (Int16)ToothType.Canines;
            if (CoversOnlyPremolars)
                flags += (Int16)ToothType.Premolars;
            if (CoversOnlyMolars)
                flags += (Int16)ToothType.Molars;

            return flags;
        }

        /// <summary>
        /// Unlike SetCoversOnlyFields, this does not store the raw value first. Each boolean goes
        /// through SetFlag, which adds or removes one member at a time and marks the row dirty on
        /// any change.
        /// </summary>
        public void SetDowngradeFields(short flags)
        {
            ToothType type = (ToothType)flags;

            DowngradePrimary = type.HasFlag(ToothType.Primary);
            DowngradePermanent = type.HasFlag(ToothType.Permanent);
            DowngradeMaxillary = type.HasFlag(ToothType.Maxillary);
            DowngradeMandibular = type.HasFlag(ToothType.Mandibular);
            DowngradeAnterior = type.HasFlag(ToothType.Anterior);
            DowngradePosterior = type.HasFlag(ToothType.Posterior);
            DowngradeIncisors = type.HasFlag(ToothType.Incisors);
            DowngradeCanines = type.HasFlag(ToothType.Canines);
            DowngradePremolars = type.HasFlag(ToothType.Premolars);
            DowngradeMolars = type.HasFlag(ToothType.Molars);
        }

        /// <summary>
        /// The downgrade counterpart of GetCoversOnlyFieldsAsFlags, built from the ten downgrade
        /// booleans and compared by AreEqual.
        /// </summary>
        public Int16 GetDowngradeFieldsAsFlags()
        {
            Int16 flags = 0;
            if (DowngradePrimary)
                flags += (Int16)ToothType.Primary;
            if (DowngradePermanent)
                flags += (Int16)ToothType.Permanent;
            if (DowngradeMaxillary)
                flags += (Int16)ToothType.Maxillary;
            if (DowngradeMandibular)
                flags += (Int16)ToothType.Mandibular;
            if (DowngradeAnterior)
                flags += (Int16)ToothType.Anterior;
            if (DowngradePosterior)
                flags += (Int16)ToothType.Posterior;
            if (DowngradeIncisors)
                flags += (Int16)ToothType.Incisors;
            if (DowngradeCanines)
                flags += (Int16)ToothType.Canines;
            if (DowngradePremolars)
                flags += (Int16)ToothType.Premolars;
            if (DowngradeMolars)
                flags += (Int16)ToothType.Molars;

            return flags;
        }

        /// <summary>
        /// Edits one member of either bit set on a local copy, then writes the copy back to the
        /// field selected by setDowngrade.
        /// </summary>
        private void SetFlag(bool setDowngrade, ToothType type, bool value)
        {
            Int16 flags = _coveredFlags;

            if (setDowngrade)
                flags = _downgradeToFlags;

            // The add runs only when HasFlag reported the member absent, and the subtract only
            // when it was present. The sum therefore gains or loses exactly that member's value,
            // and unchanged requests leave it alone.
            if (((ToothType)flags).HasFlag(type) != value)
            {
                IsDirty = true;

                if (value)
                    flags += (short)type;
                else
                    flags -= (short)type;
            }

            // Writes back and revalidates even when nothing changed. SetCoversOnlyFields and Clone
            // depend on this to refresh IsExceptionValid.
            if (setDowngrade)
                _downgradeToFlags = flags;
            else
                _coveredFlags = flags;

            IsExceptionValid = IsValid();
        }

        /// <summary>
        /// A row is valid when three rules hold. Begin, end and description are non-blank, with
        /// begin not after end under case-insensitive ordinal order. The downgrade procedure and
        /// types are both blank or both filled. At least one modifier is entered. For example,
        /// "A100" to "a200" passes the range rule, and "B1" to "A9" fails it.
        /// </summary>
        public bool IsValid()
        {
            bool beginEndProcValid = !String.IsNullOrWhiteSpace(BeginningProc) && !String.IsNullOrWhiteSpace(EndingProc) && !String.IsNullOrWhiteSpace(ServiceDescription) && String.Compare(BeginningProc, EndingProc, StringComparison.OrdinalIgnoreCase) <= 0;
            // If downgrade proc is entered then downgrade type must be entered or vise-versa
            bool downgradeProcAndTypeValid = String.IsNullOrWhiteSpace(DowngradeProc) && String.IsNullOrWhiteSpace(DowngradeTypes) || !String.IsNullOrWhiteSpace(DowngradeProc) && !String.IsNullOrWhiteSpace(DowngradeTypes);
            // OutOfNetwork is not among the values AreAllModifiersEmpty tests, so setting it alone
            // never satisfies the modifier rule.
            bool modifiersValid = !AreAllModifiersEmpty();

            return beginEndProcValid && downgradeProcAndTypeValid && modifiersValid;
        }

        /// <summary>
        /// Only callers set this. Nothing in this class reads or writes it.
        /// </summary>
        public bool IsOverlapped { get; set; }

        /// <summary>
        /// Tests the ranges only when all four ends are non-blank. If any end is blank it returns
        /// false and leaves both validity flags untouched.
        /// </summary>
        public bool IntersectsOrIncludes(InsException ex)
        {
            bool intersect = false;

            if (!String.IsNullOrWhiteSpace(BeginningProc) && !String.IsNullOrWhiteSpace(EndingProc) && !String.IsNullOrWhiteSpace(ex.BeginningProc) && !String.IsNullOrWhiteSpace(ex.EndingProc))
            {
                // Matches when this row's begin lies within ex's range, when its end lies within
                // that range, or when this range encloses ex's, all case-insensitively. A200-A300
                // against A100-A250 matches on the begin, and A100-A400 against A200-A300 matches
                // by enclosure.
                if (!(String.Compare(BeginningProc, ex.BeginningProc, StringComparison.OrdinalIgnoreCase) < 0 || String.Compare(BeginningProc, ex.EndingProc, StringComparison.OrdinalIgnoreCase) > 0) || 
                    !(String.Compare(EndingProc, ex.BeginningProc, StringComparison.OrdinalIgnoreCase) < 0 || String.Compare(EndingProc, ex.EndingProc, StringComparison.OrdinalIgnoreCase) > 0) ||
                    (String.Compare(BeginningProc, ex.BeginningProc, StringComparison.OrdinalIgnoreCase) <= 0 && String.Compare(EndingProc, ex.EndingProc, StringComparison.OrdinalIgnoreCase) >= 0))
                    intersect = true;
            }

            if (intersect)
            {
                // Marks both rows invalid, raising PropertyChanged on each one whose value flips.
                // A false result never sets either back to true; only a later setter call
                // recomputes it.
                IsExceptionValid = false;
                ex.IsExceptionValid = false;
            }

            return intersect;
        }

        /// <summary>
        /// Compares every user-editable value through the getters, so "0" and empty ages match and
        /// flag sets are compared as rebuilt sums. ExceptionId, IsDirty, Deleted, PartOfSplit,
        /// SortValue, OriginalReadTime and IsOverlapped are ignored. Every check runs even after a
        /// mismatch, and a null target throws on its first access.
        /// </summary>
        public bool AreEqual(InsException target)
        {
            bool equal = true;

            if (BeginningProc != target.BeginningProc)
                equal = false;

            if (EndingProc != target.EndingProc)
                equal = false;

            if (ServiceDescription != target.ServiceDescription)
                equal = false;

            if (OutOfNetwork != target.OutOfNetwork)
                equal = false;

            if (WaitingPeriodValue != target.WaitingPeriodValue)
                equal = false;

            if (WaitingPeriodType != target.WaitingPeriodType)
                equal = false;

            if (AgeMax != target.AgeMax)
                equal = false;

            if (AgeMin != target.AgeMin)
                equal = false;

            if (DowngradeProc != target.DowngradeProc)
                equal = false;

            if (GetDowngradeFieldsAsFlags() != target.GetDowngradeFieldsAsFlags())
                equal = false;

            if (GetCoversOnlyFieldsAsFlags() != target.GetCoversOnlyFieldsAsFlags())
                equal = false;

            if (FrequencyVal != target.FrequencyVal)
                equal = false;

            if (FrequencyType != target.FrequencyType)
                equal = false;

            if (FrequencyPerVal != target.FrequencyPerVal)
                equal = false;

            if (FrequencyPerType != target.FrequencyPerType)
                equal = false;

            if (SharesFreqVal != target.SharesFreqVal)
                equal = false;

            if (SameDayVal != target.SameDayVal)
                equal = false;

            if (Note != target.Note)
                equal = false;
            
            return equal;
        }

        /// <summary>
        /// Returns true with a message for the first broken rule that applies to the given column.
        /// A false result leaves outStr empty. The index is cast to ExceptionColumns, so the order
        /// of that enum decides which checks apply.
        /// </summary>
        public bool IsCellBad(int eColumnIndex, out string outStr)
        {
            outStr = string.Empty;

            ExceptionColumns column = (ExceptionColumns) eColumnIndex;

            if (column == ExceptionColumns.FROM_PROC)
            {
                if (String.IsNullOrWhiteSpace(BeginningProc))
                {
                    outStr = "Beginning Procedure must be entered";
                    return true;
                }
                else if (String.IsNullOrWhiteSpace(EndingProc))
                {
                    // A row with a begin but no end reports the whole range as unacceptable on the
                    // begin cell.
                    outStr = "This row contains an unacceptable range";
                    return true;
                }
                else if (String.Compare(BeginningProc, EndingProc, StringComparison.Ordinal) > 0)
                {
                    outStr = "The Beginning Procedure must be less than or equal to the Ending Procedure";
                    return true;
                }
            }
            if (column == ExceptionColumns.TO_PROC)
            {
                if (String.IsNullOrWhiteSpace(EndingProc))
                {
                    outStr = "Ending Procedure must be entered";
                    return true;
                }
                else if (!String.IsNullOrWhiteSpace(BeginningProc) && String.Compare(BeginningProc, EndingProc, StringComparison.Ordinal) > 0)
                {
                    outStr = "The Ending Procedure must be equal to or greater than the Beginning Procedure";
                    return true;
                }
            }
            if (column == ExceptionColumns.SERVICE_DESC)
            {
                if (String.IsNullOrWhiteSpace(ServiceDescription))
                {
                    outStr = "Service Description must be entered";
                    return true;
                }
            }
            else if (column >= ExceptionColumns.WAITING_PERIOD_VALUE)
            {
                if (AreAllModifiersEmpty())
                {
                    outStr = "At least one exception must be entered";
                    return true;
                }
            }
            // On either downgrade column, this flags a downgrade procedure with no tooth types, or
            // tooth types with no procedure.
            if (column == ExceptionColumns.DOWNGRADE_TO_PROC || column == ExceptionColumns.DOWNGRADE_TO_FLAG)
            {
                if ((String.IsNullOrWhiteSpace(DowngradeProc) && !String.IsNullOrWhiteSpace(DowngradeTypes)) || 
                    (!String.IsNullOrWhiteSpace(DowngradeProc) && String.IsNullOrWhiteSpace(DowngradeTypes)))
                {
                    outStr = "Both Downgrade Procedure and Downgrade Tooth Types must be entered";
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests nine values, each through its formatted string, so partly filled codes count as
        /// empty, such as a frequency whose period type is 0. DowngradeStr includes the procedure,
        /// so either half of a downgrade counts as entered.
        /// </summary>
        private bool AreAllModifiersEmpty()
        {
            return 
                String.IsNullOrWhiteSpace(WaitingPeriodStr) &&
                String.IsNullOrWhiteSpace(DowngradeStr) &&
                String.IsNullOrWhiteSpace(AgeMax) &&
                String.IsNullOrWhiteSpace(AgeMin) &&
                String.IsNullOrWhiteSpace(CoversOnlyStr) &&
                String.IsNullOrWhiteSpace(FrequencyStr) &&
                String.IsNullOrWhiteSpace(SharesFreqStr) &&
                String.IsNullOrWhiteSpace(SameDayStr) &&
                String.IsNullOrWhiteSpace(Note);
        }

        /// <summary>
        /// Copies through the setters, so the copy is marked dirty whenever any copied value
        /// differs from a default, and SortValue follows BeginningProc. Only the ten named
        /// tooth-type members carry over. Each flag boolean revalidates unconditionally, so
        /// IsExceptionValid is recomputed after most fields are in place. Identity and bookkeeping
        /// members are not copied.
        /// </summary>
        public InsException Clone()
        {
            InsException exception = new InsException
            {
                BeginningProc = BeginningProc,
                EndingProc = EndingProc,
                ServiceDescription = ServiceDescription,
                OutOfNetwork = OutOfNetwork,
                AgeMax = AgeMax,
                AgeMin = AgeMin,
                SharesFreqVal = SharesFreqVal,
                SameDayVal = SameDayVal,                
                WaitingPeriodValue = WaitingPeriodValue,
                WaitingPeriodType = WaitingPeriodType,
                FrequencyVal = FrequencyVal,
                FrequencyType = FrequencyType,
                FrequencyPerVal = FrequencyPerVal,
                FrequencyPerType = FrequencyPerType,
                DowngradeProc = DowngradeProc,
                DowngradePrimary = DowngradePrimary,
                DowngradePermanent = DowngradePermanent,
                DowngradeMaxillary = DowngradeMaxillary,
                DowngradeMandibular = DowngradeMandibular,
                DowngradeAnterior = DowngradeAnterior,
                DowngradePosterior = DowngradePosterior,
                DowngradeIncisors = DowngradeIncisors,
                DowngradeCanines = DowngradeCanines,
                DowngradePremolars = DowngradePremolars,
                DowngradeMolars = DowngradeMolars,
                CoversOnlyPrimary = CoversOnlyPrimary,
                CoversOnlyPermanent = CoversOnlyPermanent,
                CoversOnlyMaxillary = CoversOnlyMaxillary,
                CoversOnlyMandibular = CoversOnlyMandibular,
                CoversOnlyAnterior = CoversOnlyAnterior,
                CoversOnlyPosterior = CoversOnlyPosterior,
                CoversOnlyIncisors = CoversOnlyIncisors,
                CoversOnlyCanines = CoversOnlyCanines,
                CoversOnlyPremolars = CoversOnlyPremolars,
                CoversOnlyMolars = CoversOnlyMolars,
                Note = Note
            };

            return exception;
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this row as the sender, but only when a handler is
        /// subscribed.
        /// </summary>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Returns the display text for a column index. An unlisted index returns empty. Procedure,
        /// description and note cells can return null when never assigned, because those backing
        /// fields start null.
        /// </summary>
        public string GetCellText(int eColumnIndex)
        {
            string text = string.Empty;
            switch ((ExceptionColumns)eColumnIndex)
            {
                case ExceptionColumns.FROM_PROC:
                    text = BeginningProc;
                    break;
                case ExceptionColumns.TO_PROC:
                    text = EndingProc;
                    break;
                case ExceptionColumns.SERVICE_DESC:
                    text = ServiceDescription;
                    break;
                case ExceptionColumns.WAITING_PERIOD_VALUE:
                    text = WaitingPeriodStr;
                    break;
                // The downgrade-procedure column shows the procedure joined with its tooth types,
                // while the next column shows the types alone.
                case ExceptionColumns.DOWNGRADE_TO_PROC:
                    text = DowngradeStr;
                    break;
                case ExceptionColumns.DOWNGRADE_TO_FLAG:
                    text = DowngradeTypes;
                    break;
                case ExceptionColumns.AGE_MAX:
                    text = AgeMax;
                    break;
                case ExceptionColumns.AGE_MIN:
                    text = AgeMin;
                    break;
                case ExceptionColumns.COVERS_ONLY:
                    text = CoversOnlyStr;
                    break;
                case ExceptionColumns.FREQUENCY:
                    text = FrequencyStr;
                    break;
                case ExceptionColumns.SHARES_FREQUENCY:
                    text = SharesFreqStr;
                    break;
                case ExceptionColumns.SAME_DAY:
                    text = SameDayStr;
                    break;
                case ExceptionColumns.NOTE:
                    text = Note;
                    break;
            }
            return text;
        }
    }
}
