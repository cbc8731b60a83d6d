/*
 * Maps one row of the ClaimInfo table to an object whose properties are bound to columns through
 * ColumnMapping attributes. Every setter compares the incoming value with the stored one, and only
 * when they differ does it store the value and set the inherited Dirty flag, so assigning an
 * unchanged value leaves the record clean. The four double amounts use a 0.001 tolerance instead
 * of exact equality. A record is filled in one of two ways: the key constructor calls Load with
 * the claiminfid, or LoadForClaimId first reads the claiminfid from the claim table for a claim id
 * and then uses that constructor on the same connection.
 */
namespace Rallato.PORep.Claims
{
   using System;
   using System.Xml.Serialization;

   using Rallato.Common.Referral;
   using Rallato.Persist;
   using Rallato.Persist.Common;
   using Rallato.Persist.Core;

   using Persist.Common;

   /// <summary>
   /// The table name comes from a const in TableNames because attribute arguments must be
   /// compile-time constants; changing that constant changes which table this class maps to.
   /// </summary>
   [TableMapping(TableNames.CLAIMINFO)]
   public class ClmInfoRecord : Persistent
   {
      /// <summary>
      /// On a fresh object the ints are 0, strings null, bools false and DateTime fields
      /// DateTime.MinValue, and that is what a caller sees on an empty record.
      /// </summary>
      private int _claimInfId;
      private int _referralId;
      private EReferralIdNumberType _refIdType;
      private string _refIdNumber;
      private string _attachRefNumber;
      private int _numRadiographs;
      private int _numOralImages;
      private int _numModels;
      private int _othAttachment;
      private byte _placeOfTreat;
      private string _otherPlaceOfService;
      private string _authNum;
      private bool _ortho;
      private DateTime _orthoDate;
      private byte _orthoMRemain;      
      /// <summary>
      /// The four double amounts below are compared in their setters with a 0.001 tolerance rather
      /// than exact equality.
      /// </summary>
      private double _estimatedAmountDue;
      private bool _HSNPlanPartial;
      private DateTime _partialCovStartDate;
      private short _HSNDeductibleFlag;
      private double _patientAmountPaid;
      private byte _occupIll;
      private byte _accidentType;
      private string _accidentDescription;
      private DateTime _accidentDate;
      private byte _studentStatus;
      private byte _specialCase;
      private byte _childHealthAndDisabilityPrev;
      private DateTime _medUnableToWork1;
      private DateTime _medUnableToWork2;
      private DateTime _medHospitalRelatedDate1;
      private DateTime _medHospitalRelatedDate2;
      private DateTime _prosthDate;
      private byte _prosthInit;
      private EReferralIdNumberType _refId2Type;
      private string _refId2Number;
      private bool _prostheticPriorDateIsEstimate;
      private double _remainingPatientLiability;
      private double _cobNonCovered;
      private string facilityId;
      private int refDocId;

      /// <summary>
      /// Leaves every field at its default. LoadForClaimId returns an instance made this way when
      /// the claim has no claim-info id, so ClaimInfId reads 0.
      /// </summary>
      public ClmInfoRecord()
      {
      }

      /// <summary>
      /// Fills the fields from the row whose key equals claimInfId. The connection argument is
      /// passed straight to Load, and it is null when callers omit it.
      /// </summary>
      public ClmInfoRecord(int claimInfId, IConnection connection = null)
      {
         Load<ClmInfoRecord>(claimInfId, connection);
      }

      /// <summary>
      /// Key column, marked AutoNumber; its setter is the only one in this class that also sets
      /// KeyValueChanged.
      /// </summary>
      [ColumnMapping("ClaimInfId")]
      [Rallato.Persist.AutoNumber]
      public int ClaimInfId
      {
         get { return _claimInfId; }
         set
         {
            if (_claimInfId != value)
            {
               KeyValueChanged = true;
               Dirty = true;
               _claimInfId = value;
            }
         }
      }

      /// <summary>
      /// Column names do not always match property names, as with refid here; the attribute string,
      /// not the property name, names the column.
      /// </summary>
      [ColumnMapping("refid")]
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
      /// Type tag for RefIdNumber, held as the EReferralIdNumberType enum.
      /// </summary>
      [ColumnMapping("RefIdType")]
      public EReferralIdNumberType RefIdNumberType
      {
         get { return _refIdType; }
         set
         {
            if (_refIdType != value)
            {
               Dirty = true;
               _refIdType = value;
            }
         }
      }

      [ColumnMapping("refidnum")]
      public string RefIdNumber
      {
         get { return _refIdNumber; }
         set
         {
            // String setters use value equality, so assigning an equal string does nothing, while
            // changing null to an empty string counts as a change and sets Dirty.
            if (_refIdNumber != value)
            {
               Dirty = true;
               _refIdNumber = value;
            }
         }
      }

      [ColumnMapping("FacilityId")]
      public string FacilityId
      {
         get { return facilityId; }
         set
         {
            if (facilityId != value)
            {
               Dirty = true;
               facilityId = value;
            }
         }
      }

      /// <summary>
      /// Second referral type and number pair, mapped to RefIdType2 and refidnum2 and kept
      /// independently of the first pair.
      /// </summary>
      [ColumnMapping("RefIdType2")]
      public EReferralIdNumberType RefId2NumberType
      {
         get { return _refId2Type; }
         set
         {
            if (_refId2Type != value)
            {
               Dirty = true;
               _refId2Type = value;
            }
         }
      }

      [ColumnMapping("refidnum2")]
      public string RefId2Number
      {
         get { return _refId2Number; }
         set
         {
            if (_refId2Number != value)
            {
               Dirty = true;
               _refId2Number = value;
            }
         }
      }

      [ColumnMapping("OtherAttachment")]
      public int OtherAttachment
      {
         get { return _othAttachment; }
         set
         {
            if (_othAttachment != value)
            {
               Dirty = true;
               _othAttachment = value;
            }
         }
      }

      /// <summary>
      /// Stored in the insrefnum column despite the property name. This setter and those after it
      /// assign the field before setting Dirty, which makes no difference to the result.
      /// </summary>
      [ColumnMapping("insrefnum")]
      public string AttachmentReferrenceNumber
      {
         get { return _attachRefNumber; }
         set
         {
            if (_attachRefNumber != value)
            {
               _attachRefNumber = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("numradiographs")]
      public int NumberRadioGraphs
      {
         get { return _numRadiographs; }
         set
         {
            if (_numRadiographs != value)
            {
               _numRadiographs = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("numoralimags")]
      public int NumberOralImages
      {
         get { return _numOralImages; }
         set
         {
            if (_numOralImages != value)
            {
               _numOralImages = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("nummodels")]
      public int NumberModels
      {
         get { return _numModels; }
         set
         {
            if (_numModels != value)
            {
               _numModels = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("placeOfTreat")]
      public byte PlaceOfTreat
      {
         get { return _placeOfTreat; }
         set
         {
            if (_placeOfTreat != value)
            {
               _placeOfTreat = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// AuthNum is persisted in the denticalcntrnum column.
      /// </summary>
      [ColumnMapping("denticalcntrnum")]
      public string AuthNum
      {
         get { return _authNum; }
         set
         {
            if (_authNum != value)
            {
               _authNum = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("otherplaceofservice")]
      public string OtherPlaceOfService
      {
         get { return _otherPlaceOfService; }
         set
         {
            if (_otherPlaceOfService != value)
            {
               _otherPlaceOfService = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// IsOrtho, HSNPlanPartial and ProstheticPriorDateIsEstimate are compared exactly, as are the
      /// enum, byte and date properties.
      /// </summary>
      [ColumnMapping("Ortho")]
      public bool IsOrtho
      {
         get { return _ortho; }
         set
         {
            if (_ortho != value)
            {
               _ortho = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("OrthoDate")]
      public DateTime OrthoDate
      {
         get { return _orthoDate; }
         set
         {
            if (_orthoDate != value)
            {
               _orthoDate = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// Held as a byte, so the stored count ranges from 0 to 255.
      /// </summary>
      [ColumnMapping("orthoMRemain")]
      public byte OrthoMonthsRemaining
      {
         get { return _orthoMRemain; }
         set
         {
            if (_orthoMRemain != value)
            {
               _orthoMRemain = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("estAmtDue")]
      public double EstimatedAmountDue
      {
         get { return _estimatedAmountDue; }
         set
         {
            // A change is recorded only when the difference exceeds 0.001. Going from 10.00 to
            // 10.0005 keeps the old value and leaves Dirty unset, while going from 10.00 to 10.01
            // stores the new value. Because any comparison with NaN is false, assigning NaN is
            // ignored.
            if (Math.Abs(_estimatedAmountDue - value) > .001)
            {
               _estimatedAmountDue = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("HSNPlanPartial")]
      public bool HSNPlanPartial
      {
         get { return _HSNPlanPartial; }
         set
         {
            if (_HSNPlanPartial != value)
            {
               _HSNPlanPartial = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("PartialCovStartDate")]
      public DateTime PartialCovStartDate
      {
         get { return _partialCovStartDate; }
         set
         {
            if (_partialCovStartDate != value)
            {
               _partialCovStartDate = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// A short rather than a bool, so values other than 0 and 1 can be stored.
      /// </summary>
      [ColumnMapping("HSNDeductibleFlag")]
      public short HSNDeductibleFlag
      {
         get { return _HSNDeductibleFlag; }
         set
         {
            if (_HSNDeductibleFlag != value)
            {
               _HSNDeductibleFlag = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("PatAmtPaid")]
      public double PatientAmountPaid
      {
         get { return _patientAmountPaid; }
         set
         {
            // Same 0.001 tolerance as EstimatedAmountDue.
            if (Math.Abs(_patientAmountPaid - value) > .001)
            {
               _patientAmountPaid = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("OccupIll")]
      public byte OccupIll
      {
         get { return _occupIll; }
         set
         {
            if (_occupIll != value)
            {
               _occupIll = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("AccidentType")]
      public byte AccidentType
      {
         get { return _accidentType; }
         set
         {
            if (_accidentType != value)
            {
               _accidentType = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("AccidentDescript")]
      public string AccidentDescription
      {
         get { return _accidentDescription; }
         set
         {
            if (_accidentDescription != value)
            {
               _accidentDescription = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("AccidentDate")]
      public DateTime AccidentDate
      {
         get { return _accidentDate; }
         set
         {
            if (_accidentDate != value)
            {
               _accidentDate = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("StudentStatus")]
      public byte StudentStatus
      {
         get { return _studentStatus; }
         set
         {
            if (_studentStatus != value)
            {
               _studentStatus = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("SpecialCase")]
      public byte SpecialCase
      {
         get { return _specialCase; }
         set
         {
            if (_specialCase != value)
            {
               _specialCase = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("childhealthdisabilityprvflag")]
      public byte ChildHealthAndDisabilityPrev
      {
         get { return _childHealthAndDisabilityPrev; }
         set
         {
            if (_childHealthAndDisabilityPrev != value)
            {
               _childHealthAndDisabilityPrev = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// AdmissionDate reads and writes the MedHospRelatedDate1 column; DischargeDate below uses
      /// MedHospRelatedDate2.
      /// </summary>
      [ColumnMapping("MedHospRelatedDate1")]
      public DateTime AdmissionDate
      {
         get { return _medHospitalRelatedDate1; }
         set
         {
            if (_medHospitalRelatedDate1 != value)
            {
               _medHospitalRelatedDate1 = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("MedHospRelatedDate2")]
      public DateTime DischargeDate
      {
         get { return _medHospitalRelatedDate2; }
         set
         {
            if (_medHospitalRelatedDate2 != value)
            {
               _medHospitalRelatedDate2 = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// LastWorkedDate maps to MedUnableToWork1 and AuthReturnToWorkDate below maps to
      /// MedUnableToWork2, so the property, field and column names differ for these four dates.
      /// </summary>
      [ColumnMapping("MedUnableToWork1")]
      public DateTime LastWorkedDate
      {
         get { return _medUnableToWork1; }
         set
         {
            if (_medUnableToWork1 != value)
            {
               _medUnableToWork1 = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("MedUnableToWork2")]
      public DateTime AuthReturnToWorkDate
      {
         get { return _medUnableToWork2; }
         set
         {
            if (_medUnableToWork2 != value)
            {
               _medUnableToWork2 = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("prosthdate")]
      public DateTime ProsthDate
      {
         get { return _prosthDate; }
         set
         {
            if (_prosthDate != value)
            {
               _prosthDate = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("ProsthInit")]
      public byte ProsthInit
      {
         get { return _prosthInit; }
         set
         {
            if (_prosthInit != value)
            {
               _prosthInit = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("prosthpriorisest")]
      public bool ProstheticPriorDateIsEstimate
      {
         get { return _prostheticPriorDateIsEstimate; }
         set
         {
            if (_prostheticPriorDateIsEstimate != value)
            {
               _prostheticPriorDateIsEstimate = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("remPatLiability")]
      public double RemainingPatientLiability
      {
         get { return _remainingPatientLiability; }
         set
         {
            // Same 0.001 tolerance; a change smaller than that is dropped, not just left
            // unflagged.
            if (Math.Abs(_remainingPatientLiability - value) > .001)
            {
               _remainingPatientLiability = value;
               Dirty = true;
            }
         }
      }

      [ColumnMapping("cobNonCovered")]
      public double COBNonCovered
      {
         get { return _cobNonCovered; }
         set
         {
            // Same tolerance rule as the other amounts.
            if (Math.Abs(_cobNonCovered - value) > .001)
            {
               _cobNonCovered = value;
               Dirty = true;
            }
         }
      }

      /// <summary>
      /// RefDocId is an int column like ReferralId; its setter qualifies members with this, which
      /// behaves the same as the other setters.
      /// </summary>
      [ColumnMapping("RefDocId")]
      public int RefDocId
      {
         get { return refDocId; }
         set
         {
            if (this.refDocId != value)
            {
               this.refDocId = value;
               this.Dirty = true;
            }
         }
      }

      /// <summary>
      /// Looks up the claim-info row for a claim id and returns it loaded, or returns an empty
      /// record when none is linked; it never returns null.
      /// </summary>
      public static ClmInfoRecord LoadForClaimId(IConnection conn, int claimId)
      {
         // Falls back to a new connection when conn is null; that connection is disposed before returning.
         var myConnection = conn ?? Manager.GetNewConnection();
         try
         {
            // Reads the claiminfid stored on the claim row with a parameterised query against
            // admin.claim, a schema-qualified name written out here rather than taken from
            // TableNames. If the query yields null, Convert.ToInt32 turns it into 0.
            int claimInfId = Convert.ToInt32(myConnection.ExecuteSQLScalarQuery("SELECT claiminfid FROM admin.claim WHERE claimid = ?",
               new SPParamTuple("@claimid", claimId)));
            // Zero means no linked claim info. A non-zero id is loaded through the key constructor
            // on the same connection, so a caller-supplied connection serves both queries.
            if (claimInfId != 0)
               return new ClmInfoRecord(claimInfId, myConnection);

            // The caller gets a blank record with ClaimInfId 0 instead of null, so it can be
            // filled in without a null check.
            return new ClmInfoRecord();
         }
         finally
         {
            // Only a connection created here is disposed; one passed in by the caller stays open,
            // and the record was already loaded before this runs.
            if (conn == null)
               myConnection.Dispose();
         }
      }
   }
}
