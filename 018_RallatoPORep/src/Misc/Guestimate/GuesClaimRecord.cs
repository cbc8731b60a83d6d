/*
 * Maps rows of the Claim table to in-memory claim records and offers static queries that load sets
 * of them, either from the database through named filters or from a collection the caller already
 * holds. Each query helper opens its own connection when handed null, then passes its arguments to
 * EntityCollection.LoadByFilter in the order of the "?" placeholders of the matching DefineFilter.
 * The in-memory variants need a collection sorted by GuarId, since they binary-search it through
 * the CompareTo defined here. They then widen the hit to the full run of equal GuarIds.
 */
using System;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common.Claims;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc.Guestimate
{
  /// <summary>
  /// Each filter's "?" placeholders are filled by position from the values given to LoadByFilter,
  /// so the argument order in every Select method must follow the placeholder order here.
  /// SelectClaimsByStatus also requires Insflags = 1. Both orphan filters exclude status 2 and 3
  /// and compare DateOfClaim with a strict greater-than, where the other date filters use &gt;=.
  /// </summary>
  [TableMapping("Claim")]
  [DefineFilter( "SelectClaimsByPatIdAndStatus", "PatId = ? AND status = ? AND DateOfClaim >= ?", new string[] { "@PatId", "@status", "@DateOfClaim" })]
  [DefineFilter( "SelectClaimsByStatus", "status = ? AND Insflags = 1", "@status")]
  [DefineFilter( "SelectClaimsByDateOfClaimAndGrarId", "GuarId = ? AND DateOfClaim = ?", new string[] { "@GuarId", "@DateOfClaim" })]
  [DefineFilter( "SelectClaimsByDateOfClaim", "DateOfClaim = ?", new string[] { "@DateOfClaim" })]
  [DefineFilter("SelectClaimsByGTEDateOfClaim", "DateOfClaim >= ?", new string[] { "@DateOfClaim" })]
  [DefineFilter( "SelectByGuarIdAndDate", "GuarId = ? AND DateOfClaim >= ?", new string[] { "@GuarId", "@DateOfClaim" })]
  [DefineFilter("SelectByStatusAndDate", "status = ? AND DateOfClaim >= ?", new string[] { "@status", "@DateOfClaim" })]
  [DefineFilter( "SelectByOrphanedClaims", "PatId = ? AND insuredid <> ? AND InsType = ? AND (status <> 2 AND status <> 3)  AND DateOfClaim > ?", new string[] { "@PatId", "@insuredid", "@InsType", "@DateOfClaim" })]
  [DefineFilter( "SelectByOrphanedClaimsGuar", "GuarId = ? AND insuredid <> ? AND InsType = ? AND (status <> 2 AND status <> 3)  AND DateOfClaim > ?", new string[] { "@GuarId", "@insuredid", "@InsType", "@DateOfClaim" })]
  public class GuesClaimRecord : Persistent, IComparable<GuesClaimRecord>
  {
    // Each constant repeats the name of one DefineFilter above and is the key handed to
    // LoadByFilter to pick that filter.
    internal const string SELECT_CLAIMS_BY_PATID_AND_STATUS = "SelectClaimsByPatIdAndStatus";
    internal const string SELECT_CLAIMS_BY_STATUS = "SelectClaimsByStatus";
    internal const string SELECT_CLAIMS_BY_DateOfClaim_And_GrarId = "SelectClaimsByDateOfClaimAndGrarId";
    internal const string SELECT_CLAIMS_BY_GTEDateOfClaim = "SelectClaimsByGTEDateOfClaim";
    internal const string SELECT_CLAIMS_BY_DateOfClaim = "SelectClaimsByDateOfClaim";
    internal const string SELECT_BY_ORPHANED_CLAIMS = "SelectByOrphanedClaims";
    internal const string SELECT_BY_ORPHANED_CLAIMSGUAR = "SelectByOrphanedClaimsGuar";
    internal const string SELECT_CLAIMS_BY_GuarId_And_Date = "SelectByGuarIdAndDate";
    internal const string SELECT_CLAIMS_BY_STATUS_AND_DATE = "SelectByStatusAndDate";


    public GuesClaimRecord()
      : base()
    {
    }

    public GuesClaimRecord( int claimId )
      : this()
    {
      // Fills this instance from the row whose ClaimId matches, on top of the defaults set by the
      // parameterless constructor.
      Load<GuesClaimRecord>( claimId);
    }

    [ColumnMapping("ClaimId")]
    [AutoNumber]
    public int ClaimId
    { get; set; }

    [ColumnMapping("partialpaidflag")]
    public bool IsPartiallyPaid
    { get; set; }

    [ColumnMapping("status")]
    public EClaimStatus status
    { get; set; }

    [ColumnMapping("PatId")]
    public int PatId
    { get; set; }

    [ColumnMapping("GuarId")]
    public int GuarId
    { get; set; }

    [ColumnMapping("InsPartyId")]
    public int InsPartyId
    { get; set; }

    [ColumnMapping("insuredid")]
    public int InsuredId
    { get; set; }

    [ColumnMapping("secinsuredid")]
    public int SecInsuredId
    { get; set; }

    [ColumnMapping("secinsid")]
    public int SecInsId
    { get; set; }

    [ColumnMapping("Est")]
    public decimal Est
    { get; set; }

    [ColumnMapping("Insflags")]
    public byte Insflags
    { get; set; }

    [ColumnMapping("InsType")]
    public EClaimInsType InsType
    { get; set; }

    // These backing fields sit behind setters that raise Dirty only when the assigned value
    // differs, so re-assigning the current value leaves the record's Dirty flag as it was.
    private EClaimType _claimType;
    [ColumnMapping("ClaimType")]
    public EClaimType ClaimType
    {
      get { return _claimType; }
      set {
        if ( _claimType != value )
        {
          Dirty = true;
          _claimType = value;
        }
      }
    }

    private DateTime _dateOfClaim;
    [ColumnMapping("DateOfClaim")]
    public DateTime DateOfClaim
    {
      get { return _dateOfClaim; }
      set {
        if ( _dateOfClaim != value )
        {
          Dirty = true;
          _dateOfClaim = value;
        }
      }
    }

    private int _PrOtherInsId;
    [ColumnMapping("PrOtherInsId")]
    public int PrOtherInsId
    {
      get { return _PrOtherInsId; }
      set {
        if ( _PrOtherInsId != value )
        {
          Dirty = true;
          _PrOtherInsId = value;
        }
      }
    }

    private int _primClaimId;
    [ColumnMapping("PrimClaimId")]
    public int PrimClaimId
    {
      get { return _primClaimId; }
      set
      {
        if (_primClaimId != value)
        {
          Dirty = true;
          _primClaimId = value;
        }
      }
    }

    private int _insId;
    [ColumnMapping("InsId")]
    public int InsId
    {
      get { return _insId; }
      set
      {
        if (_insId != value)
        {
          Dirty = true;
          _insId = value;
        }
      }
    }

    private decimal _totalReceived;
    [ColumnMapping("TotalReceived")]
    public decimal TotalReceived
    {
      get { return _totalReceived; }
      set
      {
        if ( _totalReceived != value )
        {
          Dirty = true;
          _totalReceived = value;
        }
      }
    }
    // Has no ColumnMapping attribute, unlike the mapped properties around it.
    public decimal PaymentApplied
    { get; set; }

    private EClaimInsCreatedFirst _insCreatedFirst;
    [ColumnMapping("InsCreatedFirst")]
    public EClaimInsCreatedFirst InsCreatedFirst
    {
      get { return _insCreatedFirst; }
      set
      {
        if (_insCreatedFirst != value)
        {
          Dirty = true;
          _insCreatedFirst = value;
        }
      }
    }

    [ColumnMapping("stdded")]
    public decimal StandardDeductible
    { get; set; }

    [ColumnMapping("prvded")]
    public decimal PreventiveDeductible
    { get; set; }

    [ColumnMapping("otherded")]
    public decimal OtherDeductible
    { get; set; }

    // Picks one of the three stored deductible amounts by type. Any EDeductibleType value other
    // than Standard, Preventive or Other falls through the switch and yields zero.
    public decimal GetDeductibleApplied(EDeductibleType type)
    {
      switch (type)
      {
        case EDeductibleType.Standard:
          return StandardDeductible;
        case EDeductibleType.Preventive:
          return PreventiveDeductible;
        case EDeductibleType.Other:
          return OtherDeductible;
      }
      return decimal.Zero;
      
    }

    public static EntityCollection<GuesClaimRecord> SelectByPatIdAndStatus(IConnection con, int patId, EClaimStatus status, DateTime greaterThanDate)
    {
      if ( con == null )
      {
        Manager          manager = new Manager();
        con = manager.CreateConnection();
      }
      // Status is cast to short before binding. The three values follow the filter's PatId,
      // status, DateOfClaim placeholder order.
      return EntityCollection<GuesClaimRecord>.LoadByFilter( con, SELECT_CLAIMS_BY_PATID_AND_STATUS, patId, (short) status, greaterThanDate );
    }

    public static EntityCollection<GuesClaimRecord> SelectByStatus(IConnection con, EClaimSentStatus status)
    {
      if (con == null)
      {
        // Unlike the sibling helpers, this one gets its fallback connection from the static
        // Manager.GetNewConnection rather than from a new Manager instance.
        con = Manager.GetNewConnection();
      }
      return EntityCollection<GuesClaimRecord>.LoadByFilter(con, SELECT_CLAIMS_BY_STATUS, (short)status);
    }

    public static EntityCollection<GuesClaimRecord> SelectByStatusAndGTEDate(IConnection con, short status, DateTime greaterThanDate)
    {
      if ( con == null )
      {
        Manager          manager = new Manager();
        con = manager.CreateConnection();
      }
      return EntityCollection<GuesClaimRecord>.LoadByFilter( con, SELECT_CLAIMS_BY_STATUS_AND_DATE, status, greaterThanDate );
    }

    public static EntityCollection<GuesClaimRecord> SelectClaimsByDateOfClaimAndGrarId( IConnection con, DateTime DateOfClaim, int GuarId )
    {
      if ( con == null )
      {
        Manager          manager = new Manager();
        con = manager.CreateConnection();
      }
      // GuarId is passed before DateOfClaim, the reverse of the parameter list, because the filter
      // text reads "GuarId = ? AND DateOfClaim = ?".
      return EntityCollection<GuesClaimRecord>.LoadByFilter( con, SELECT_CLAIMS_BY_DateOfClaim_And_GrarId, GuarId, DateOfClaim );
    }

    public static EntityCollection<GuesClaimRecord> SelectClaimsByGTEDateOfClaim(IConnection con, DateTime DateOfClaim)
    {
      if (con == null)
      {
        Manager manager = new Manager();
        con = manager.CreateConnection();
      }
      return EntityCollection<GuesClaimRecord>.LoadByFilter(con, SELECT_CLAIMS_BY_GTEDateOfClaim, DateOfClaim);
    }

    public static EntityCollection<GuesClaimRecord> SelectClaimsByGrarIdAndGreaterThanDate(IConnection con, DateTime DateOfClaim, int GuarId, EntityCollection<GuesClaimRecord> allClaims)
    {
      // With allClaims null, this queries the database. Otherwise it only slices allClaims in
      // memory, and the date is not consulted on that path.
      EntityCollection<GuesClaimRecord> claims = null;

      if ( con == null )
      {
        Manager          manager = new Manager();
        con = manager.CreateConnection();
      }

      if (allClaims == null)
      {
        claims = EntityCollection<GuesClaimRecord>.LoadByFilter(con, SELECT_CLAIMS_BY_GuarId_And_Date, GuarId, DateOfClaim);
      }
      else
      {
        //binary search
        GuesClaimRecord rec = new GuesClaimRecord();
        rec.GuarId = GuarId;

        // The probe record carries only GuarId, which is all CompareTo looks at. allClaims must
        // already be sorted by GuarId for the search to be valid. A negative result means no
        // record has this GuarId, and an empty collection is returned.
        int recIndex = allClaims.BinarySearch(rec);
        claims = EntityCollection<GuesClaimRecord>.EmptyCollection();

        if (recIndex >= 0 && recIndex < allClaims.Count)
        {
          // BinarySearch may land on any one of several equal GuarIds, so the run is widened both
          // ways. For GuarIds [3,5,5,5,8] and a hit at index 2: the top scan stops at index 0
          // (GuarId 3) and returns 1. The bottom scan stops at index 4 (GuarId 8) and returns 3.
          // Indexes 1 to 3 are copied.
          int indexGuarIdTop = GetTopIndexGuarId(allClaims, GuarId, recIndex);
          int indexGuarIdBottom = GetBottomIndexGuarId(allClaims, GuarId, recIndex);

          for (int i = indexGuarIdTop; i <= indexGuarIdBottom; i++)
          {
            claims.Add(allClaims[i]);
          }
        }
      }
      return claims;
    }
    // Walks upward from startIndex and returns the index just after the first record whose GuarId
    // differs. It returns 0 when every record down to the start matches.
    private static int GetTopIndexGuarId(EntityCollection<GuesClaimRecord> records, int guarId, int startIndex)
    {
      for (int i = startIndex; i >= 0; i--)
      {
        if (records[i].GuarId != guarId)
        {
          return i + 1;
        }
      }
      return 0;
    }

    // Walks downward from startIndex and returns the index just before the first record whose
    // GuarId differs. It returns Count - 1 when every record to the end matches.
    private static int GetBottomIndexGuarId(EntityCollection<GuesClaimRecord> records, int guarId, int startIndex)
    {
      for (int i = startIndex; i < records.Count; i++)
      {
        if (records[i].GuarId != guarId)
        {
          return i - 1;
        }
      }
      return records.Count - 1;
    }

    public static EntityCollection<GuesClaimRecord> SelectClaimsByDateOfClaim(IConnection con, DateTime DateOfClaim)
    {
      if (con == null)
      {
        Manager manager = new Manager();
        con = manager.CreateConnection();
      }
      return EntityCollection<GuesClaimRecord>.LoadByFilter(con, SELECT_CLAIMS_BY_DateOfClaim, DateOfClaim);
    }

    public static EntityCollection<GuesClaimRecord> SelectByOrphanedClaimsGuar(IConnection con, int patId, int GuarId, int insuredId, EClaimInsType insType, DateTime DateOfClaim, EntityCollection<GuesClaimRecord> allClaims)
    {
      // Passes GuarId, insuredId, insType and DateOfClaim straight to the guarantor orphan filter.
      // con is used as given, and patId and allClaims are not read.
      return EntityCollection<GuesClaimRecord>.LoadByFilter(con, SELECT_BY_ORPHANED_CLAIMSGUAR, GuarId, insuredId, insType, DateOfClaim);
    }

    public static EntityCollection<GuesClaimRecord> SelectByOrphanedClaims( IConnection con, int patId, int GuarId, int insuredId, EClaimInsType insType, DateTime DateOfClaim, EntityCollection<GuesClaimRecord> allClaims )
    {
      EntityCollection<GuesClaimRecord> claims = null;

      // A connection is only opened on the database path; the in-memory path never touches con.
      if (allClaims == null)
      {
        if ( con == null )
        {
          Manager          manager = new Manager();
          con = manager.CreateConnection();
        }
        // The database path matches on PatId. The in-memory branch below first narrows by GuarId
        // through the sorted collection and then checks PatId per record.
        claims = EntityCollection<GuesClaimRecord>.LoadByFilter( con, SELECT_BY_ORPHANED_CLAIMS, patId, insuredId, insType, DateOfClaim );
      }
      else
      {
        GuesClaimRecord rec = new GuesClaimRecord();
        rec.GuarId = GuarId;

        //binary search
        int recIndex = allClaims.BinarySearch(rec);
        claims = EntityCollection<GuesClaimRecord>.EmptyCollection();

        if (recIndex >= 0 && recIndex < allClaims.Count)
        {
          int indexGuarIdTop = GetTopIndexGuarId(allClaims, GuarId, recIndex);
          int indexGuarIdBottom = GetBottomIndexGuarId(allClaims, GuarId, recIndex);

          for (int i = indexGuarIdTop; i <= indexGuarIdBottom; i++)
          {
            // Keeps a claim when it matches patId and insType, has a different insured, and is
            // neither Deleted nor Deposited.
            if (allClaims[i].PatId == patId && allClaims[i].InsuredId != insuredId && (allClaims[i].status != EClaimStatus.Deleted && allClaims[i].status != EClaimStatus.Deposited) && allClaims[i].InsType == insType)
            {
              claims.Add(allClaims[i]);
            }
          }
        }
      }
      return claims;
    }

    // Orders claims only by GuarId and returns 0 for any two claims sharing a GuarId, whatever
    // their other fields. The binary searches above depend on this ordering.
    int IComparable<GuesClaimRecord>.CompareTo(GuesClaimRecord other)
    {
      int compare = 0;
      if (GuarId > other.GuarId)
      {
        compare = 1;
      }
      else if (GuarId < other.GuarId)
      {
        compare = -1;
      }
      return compare;
    }
  }
}
