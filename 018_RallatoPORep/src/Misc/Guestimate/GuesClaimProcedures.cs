/*
 * Maps rows of the ClaimProceduresX_view view to change-tracked entities and converts them to and
 * from GuesProcedureRecord objects. Most column-mapped setters set Dirty only when the new value
 * differs, while the two Fill methods write backing fields directly. SelectByClaimId and
 * SelectByGTE_Date load rows through named filters. SelectByGuarIdAndInsPlanID instead builds
 * entities in memory from unpaid procedure records that carry the requested plan in either
 * insurance position, then sorts them. GetGuesClaimProceduresByFamIdAndInsPlanID relies on that
 * GuarId order: it binary-searches for a guarantor, widens the hit to that guarantor's block and
 * keeps the records whose Insid matches the plan.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Insurance;
using Rallato.Common.Progress;

namespace Rallato.PORep.Misc.Guestimate{
  [TableMapping("ClaimProceduresX_view"), DefineFilter("SelectByGuarId", "GuarId = ? AND InsId = ? AND ChartStatus = 102 and Procdate >= ?", new string[] {"@GuarId","@InsId","@DateEnd" }),
   DefineFilter("SelectByClaimId","theClaimsClaimId = ?","@Claimid"), DefineFilter("SelectByGTEDate", "Procdate >= ?", "@Procdate"), IgnoreAutoTimestamp]
  public class GuesClaimProcedures : Persistent, IGuesProcedure, IComparable<GuesClaimProcedures>{
    // These strings must match the DefineFilter names above, because LoadByFilter is given only
    // the name and not the filter text.
    internal const string SELECT_BY_GUARID = "SelectByGuarId";
    internal const string SELECT_BY_CLAIMID = "SelectByClaimId";
    internal const string SELECT_BY_GTEDATE = "SelectByGTEDate";
    // Kept apart from _claimid: this field maps theClaimsClaimId and _claimid maps Claimid.
    // FillGuesClaimProcedure sets only _claimid.
    int _theClaimsClaimId;
    int _insid;
    byte _status;
    byte _instype;
    DateTime _dateofclaim;
    int _patid;
    int _guarid;
    EChartStatus _chartstatus;
    EPreAuthStatus _authstatus;
    DateTime _procdate;
    string _provid;
    int _proccodeid;
    int _claimid;
    int _preauthid;
    decimal _amt;
    decimal _amtpreauth;
    // The secondary pre-auth amount is split over this field and the next. ScPreAuthAmt joins them
    // as dollars plus cents / 100.
    short _amtsecpreauthdollar;
    byte _amtsecpreauthcents;
    EPreAuthStatus _authstatus2;
    // Stored as a byte but exposed through a short property, as are _amtsecpreauthcents and
    // _proclogorder. Their setters cast with (byte), so only values from 0 to 255 are kept as
    // given.
    byte _toothrangestart;
    bool _donotbillinsflag;
    int _txcaseid;
    byte _proclogorder;
    int _procid;
    string _adacode;
    decimal _totalReceived;

    //procRec values
    public bool PrimaryInsCreated {
      get;
      set;}
    // These flags and the two claim dates below are not column-mapped and never set Dirty. The
    // Fill methods carry them between this entity and a GuesProcedureRecord.
    public bool PrimaryInsPaid 
    {
      get;
      set;
    }
    public bool SecondaryInsCreated {
      get;
      set;
    }
    public bool SecondaryInsPaid 
    {
      get;
      set;
    }
    // Starts at DateTime.MinValue, so a record that was never filled reports MinValue rather than
    // a claim date.
    public DateTime DateofclaimPrim 
    {
      get;
      set;
    } = DateTime.MinValue;
    public DateTime DateofclaimSec 
    {
      get;
      set;
    } = DateTime.MinValue;

    // Public fields separate from the Insid column: FillGuesClaimProcedure stores both plan ids
    // here and copies one of them into _insid. _orphanedPrim and _orphanedSec are separate from
    // the OrphanedPrim and OrphanedSec properties, and the Fill methods read and write only these
    // fields.
    public int _primaryInsId;
    public int _secondaryInsId;
    public bool _orphanedPrim;
    public bool _orphanedSec;

    // CompareTo reads this flag only on the instance doing the comparing. When it is true, records
    // of the same guarantor compare equal whatever their ProcedureId.
    public bool SortByGuarId;

    public GuesClaimProcedures() {
    }

    [ColumnMapping("theClaimsClaimId")]
    public int TheClaimsClaimId{
      get{ return _theClaimsClaimId; }
      set{
        // This compare-then-set pattern, repeated in the column setters below, leaves Dirty
        // untouched when a value is written back unchanged, for example 42 over 42.
        if(_theClaimsClaimId != value){
          base.Dirty = true;
          _theClaimsClaimId = value;
        }
      }
    }

    [ColumnMapping("Insid")]
    public int Insid{
      get{ return _insid; }
      set{
        if(_insid != value){
          base.Dirty = true;
          _insid = value;
        }
      }
    }

    [ColumnMapping("Status")]
    public byte Status{
      get{ return _status; }
      set{
        if(_status != value){
          base.Dirty = true;
          _status = value;
        }
      }
    }

    [ColumnMapping("Instype")]
    public byte InsType{
      get{ return _instype; }
      set{
        if(_instype != value){
          base.Dirty = true;
          _instype = value;
        }
      }
    }

    [ColumnMapping("Dateofclaim")]
    public DateTime DateOfClaim{
      get{ return _dateofclaim; }
      set{
        if(_dateofclaim != value){
          base.Dirty = true;
          _dateofclaim = value;
        }
      }
    }

    // Column-mapped but an auto-property, so changing it does not set Dirty. The same holds for
    // the two orphan estimates and AmtPInsPaid below.
    [ColumnMapping("DateSent")]
    public DateTime DateClaimSent {
      get;
      set;
    }

    [ColumnMapping("TotalReceived")]
    public decimal TotalReceived {
      get { return _totalReceived; }
      set {
        if (_totalReceived != value) {
          base.Dirty = true;
          _totalReceived = value;
        }
      }
    }

    [ColumnMapping("Patid")]
    public int PatId{
      get{ return _patid; }
      set{
        if(_patid != value){
          base.Dirty = true;
          _patid = value;
        }
      }
    }

    [ColumnMapping("Guarid")]
    public int GuarId{
      get{ return _guarid; }
      set{
        if(_guarid != value){
          base.Dirty = true;
          _guarid = value;
        }
      }
    }

    [ColumnMapping("Chartstatus")]
    public EChartStatus ChartStatus{
      get{ return _chartstatus; }
      set{
        if(_chartstatus != value){
          base.Dirty = true;
          _chartstatus = value;
        }
      }
    }

    [ColumnMapping("Authstatus")]
    public EPreAuthStatus AuthStatus{
      get{ return _authstatus; }
      set{
        if(_authstatus != value){
          base.Dirty = true;
          _authstatus = value;
        }
      }
    }

    [ColumnMapping("Procdate")]
    public DateTime Date{
      get{ return _procdate; }
      set{
        if(_procdate != value){
          base.Dirty = true;
          _procdate = value;
        }
      }
    }

    [ColumnMapping("Provid")]
    public string ProviderId{
      get{ return _provid; }
      set{
        if(_provid != value){
          base.Dirty = true;
          _provid = value;
        }
      }
    }

    [ColumnMapping("Proccodeid")]
    public int ProcCodeId{
      get{ return _proccodeid; }
      set{
        if(_proccodeid != value){
          base.Dirty = true;
          _proccodeid = value;
        }
      }
    }

    [ColumnMapping("Claimid")]
    public int ClaimId{
      get{ return _claimid; }
      set{
        if(_claimid != value){
          base.Dirty = true;
          _claimid = value;
        }
      }
    }

    [ColumnMapping("Preauthid")]
    public int PreauthId{
      get{ return _preauthid; }
      set{
        if(_preauthid != value){
          base.Dirty = true;
          _preauthid = value;
        }
      }
    }

    [ColumnMapping("Amt")]
    public decimal Amount{
      get{ return _amt; }
      set{
        if(_amt != value){
          base.Dirty = true;
          _amt = value;
        }
      }
    }

    [ColumnMapping("Amtpreauth")]
    public decimal PrPreAuthAmt{
      get{ return _amtpreauth; }
      set{
        if(_amtpreauth != value){
          base.Dirty = true;
          _amtpreauth = value;
        }
      }
    }

    // Derived rather than mapped. With ScPreAuthDollars 12 and ScPreAuthCents 34, the getter
    // returns 12 + 34/100 = 12.34; cents of 0 add nothing.
    public decimal ScPreAuthAmt{
      get{
        decimal preAuth = (decimal)ScPreAuthDollars;
        if(ScPreAuthCents != 0){
          preAuth += (decimal)ScPreAuthCents / 100m;
        }
        return preAuth;
      }
      set{
        // Convert.ToInt16 throws OverflowException when the whole part lies outside the short
        // range.
        ScPreAuthDollars = Convert.ToInt16(decimal.Truncate(value));
        // Reads ScPreAuthDollars back after the line above wrote it, so the order matters. For
        // 12.347 the dollars become 12, and the cents, 0.347 × 100 = 34.7, round to 35. Each part
        // marks Dirty only if it changed.
        ScPreAuthCents = Convert.ToInt16(((decimal)value - (decimal)ScPreAuthDollars) * 100);
      }
    }

    [ColumnMapping("Amtsecpreauthdollar")]
    public short ScPreAuthDollars{
      get{ return _amtsecpreauthdollar; }
      set{
        if(_amtsecpreauthdollar != value){
          base.Dirty = true;
          _amtsecpreauthdollar = value;
        }
      }
    }

    [ColumnMapping("Amtsecpreauthcents")]
    public short ScPreAuthCents{
      // The getter widens the byte field. The setter compares the byte with the short value before
      // narrowing it.
      get{ return _amtsecpreauthcents; }
      set{
        if(_amtsecpreauthcents != value){
          base.Dirty = true;
          _amtsecpreauthcents = (byte)value;
        }
      }
    }

    [ColumnMapping("Authstatus2")]
    public EPreAuthStatus AuthStatus2{
      get{ return _authstatus2; }
      set{
        if(_authstatus2 != value){
          base.Dirty = true;
          _authstatus2 = value;
        }
      }
    }

    [ColumnMapping("Toothrangestart")]
    public short RangeStart{
      get{ return _toothrangestart; }
      set{
        if(_toothrangestart != value){
          base.Dirty = true;
          _toothrangestart = (byte)value;
        }
      }
    }

    [ColumnMapping("Donotbillinsflag")]
    public bool DonotBillIns{
      get{ return _donotbillinsflag; }
      set{
        if(_donotbillinsflag != value){
          base.Dirty = true;
          _donotbillinsflag = value;
        }
      }
    }

    [ColumnMapping("Txcaseid")]
    public int TxCaseId{
      get{ return _txcaseid; }
      set{
        if(_txcaseid != value){
          base.Dirty = true;
          _txcaseid = value;
        }
      }
    }

    // Maps the Proclogorder column under a different name and is held in a byte, like the cents.
    [ColumnMapping("Proclogorder")]
    public short TxCaseVistNumber{
      get{ return _proclogorder; }
      set{
        if(_proclogorder != value){
          base.Dirty = true;
          _proclogorder = (byte)value;
        }
      }
    }

    [ColumnMapping("Procid")]
    public int ProcedureId{
      get{ return _procid; }
      set{
        if(_procid != value){
          base.Dirty = true;
          _procid = value;
        }
      }
    }

    [ColumnMapping("Adacode")]
    public string AdaCode{
      get{ return _adacode; }
      set{
        if(_adacode != value){
          base.Dirty = true;
          _adacode = value;
        }
      }
    }

    [ColumnMapping("PrimEstOverride4Orphaned")]
    public decimal OrphanPrimInsAmt {
      get;
      set;
    }

    [ColumnMapping("SecEstOverride4Orphaned")]
    public decimal OrphanSecInsAmt {
      get;
      set;
    }

    [ColumnMapping("AmtPrimInsPaid")]
    public decimal AmtPInsPaid {
      get;
      set;
    }

    // This property and the two orphan flags below have no ColumnMapping, so they hold only what
    // code assigns to them; FillGuesClaimProcedure, for example, assigns AmtSInsPaid.
    public decimal AmtSInsPaid {
      get;
      set;
    }

    public bool OrphanedPrim {
      get;
      set;
    }

    public bool OrphanedSec {
      get;
      set;
    }
    #region static methods
    // Returns the rows whose theClaimsClaimId equals ClaimId.
    public static EntityCollection<GuesClaimProcedures> SelectByClaimId(IConnection con, int ClaimId) {
      EntityCollection<GuesClaimProcedures> retVal = null;
      IConnection ownCon = null;
      try {
        if (con == null) {
          Manager thisManager = new Manager();
          con = ownCon = thisManager.CreateConnection();
        }
        // A null connection is replaced with a new one from Manager. That connection is only used
        // here and in the catch block, and is disposed in the finally block.
        retVal = EntityCollection<GuesClaimProcedures>.LoadByFilter(con, SELECT_BY_CLAIMID, ClaimId);
      } catch (System.Exception exc) {
        //This is a work around of the Faircom parsing error in GuesClaimProcedures because view contains null results
        retVal = EntityCollection<GuesClaimProcedures>.EmptyCollection();
        //this will fail if no guesclaimprocedure records exist but our query now returns values
        string q = "select count(*) from admin.claimproceduresx_view";
        // The count runs on the same connection whose load just failed. If this query throws, that
        // new exception leaves the method instead of exc.
        int recordCount = (int)con.ExecuteSQLScalarQuery(q);
        System.Console.WriteLine("bypassed Faircom parsing error in GuesClaimProcedures because view contains null results");
        // An empty view is the only case that turns the failure into an empty result. When the
        // view has any rows, the load error is rethrown and the empty collection set above is
        // never returned.
        if (recordCount > 0) {
          throw exc;
        }
      } finally {
        // Runs after the catch block, so a connection made here stays open for the count query and
        // is still closed when exc is rethrown. A connection passed in by the caller is never
        // disposed.
        if (ownCon != null) ownCon.Dispose();
      }
      return retVal;
    }

    // Copies this entity into an existing GuesProcedureRecord, reading backing fields directly.
    // Status, InsType, TheClaimsClaimId and RangeStart are not copied, so those members of procRec
    // keep their earlier values.
    public static void FillGuesProcedureRec(ref GuesProcedureRecord procRec, GuesClaimProcedures guesClaim) {
      procRec.AdaCode = guesClaim._adacode;
      procRec.Amount = guesClaim._amt;
      procRec.AmtPInsPaid = guesClaim.AmtPInsPaid;
      procRec.PrPreAuthAmt = guesClaim._amtpreauth;
      procRec.ScPreAuthCents = guesClaim._amtsecpreauthcents;
      procRec.ScPreAuthDollars = guesClaim._amtsecpreauthdollar;
      procRec.AmtSInsPaid = guesClaim.AmtSInsPaid;
      procRec.AuthStatus = guesClaim._authstatus;
      procRec.AuthStatus2 = guesClaim._authstatus2;
      procRec.ChartStatus = guesClaim._chartstatus;
      procRec.ClaimId = guesClaim._claimid;
      procRec.DateClaimSent = guesClaim.DateClaimSent;
      procRec.DateOfClaim = guesClaim._dateofclaim;
      procRec.DateofclaimPrim = guesClaim.DateofclaimPrim;
      procRec.DateofclaimSec = guesClaim.DateofclaimSec;
      procRec.DonotBillIns = guesClaim._donotbillinsflag;
      procRec.GuarId = guesClaim._guarid;
      procRec._primaryInsId = guesClaim._insid;
      procRec._primaryInsId = guesClaim._primaryInsId;
      procRec._secondaryInsId = guesClaim._secondaryInsId;
      procRec.OrphanedPrim = guesClaim._orphanedPrim;
      procRec.OrphanedSec = guesClaim._orphanedSec;
      procRec.OrphanPrimInsAmt = guesClaim.OrphanPrimInsAmt;
      procRec.OrphanSecInsAmt = guesClaim.OrphanSecInsAmt;
      procRec.PatId = guesClaim._patid;
      procRec.PreauthId = guesClaim._preauthid;
      procRec.PrimaryInsCreated = guesClaim.PrimaryInsCreated;
      procRec.PrimaryInsPaid = guesClaim.PrimaryInsPaid;
      procRec.ProcCodeId = guesClaim._proccodeid;
      procRec.Date = guesClaim._procdate;
      procRec.ProcedureId = guesClaim._procid;
      procRec.TxCaseVistNumber = guesClaim._proclogorder;
      procRec.ProviderId = guesClaim._provid;
      procRec.SecondaryInsCreated = guesClaim.SecondaryInsCreated;
      procRec.SecondaryInsPaid = guesClaim.SecondaryInsPaid;
      procRec.TotalReceived = guesClaim._totalReceived;
      procRec.TxCaseId = guesClaim._txcaseid;
    }

    // The reverse of FillGuesProcedureRec. Every write goes to a backing field or an
    // auto-property, so this call never marks the entity Dirty. isPrimary selects the position:
    // true gives InsType 0, the primary plan id in Insid and the primary claim status; false gives
    // 1 and the secondary values.
    public static void FillGuesClaimProcedure(ref GuesClaimProcedures guesClaim, GuesProcedureRecord procRec, bool isPrimary) {
      //populate guesclaimprocedures...
      guesClaim._adacode = procRec.AdaCode;
      guesClaim._amt = procRec.Amount;
      guesClaim.AmtPInsPaid = procRec.AmtPInsPaid;
      guesClaim._amtpreauth = procRec.PrPreAuthAmt;
      guesClaim._amtsecpreauthcents = (byte)procRec.ScPreAuthCents;
      guesClaim._amtsecpreauthdollar = procRec.ScPreAuthDollars;
      guesClaim.AmtSInsPaid = procRec.AmtSInsPaid;
      guesClaim._authstatus = procRec.AuthStatus;
      guesClaim._authstatus2 = procRec.AuthStatus2;
      guesClaim._chartstatus = procRec.ChartStatus;
      guesClaim._claimid = procRec.ClaimId;
      guesClaim.DateClaimSent = procRec.DateClaimSent;
      guesClaim._dateofclaim =  procRec.DateOfClaim;
      guesClaim.DateofclaimPrim = procRec.DateofclaimPrim;
      guesClaim.DateofclaimSec = procRec.DateofclaimSec;
      guesClaim._donotbillinsflag = procRec.DonotBillIns;
      guesClaim._guarid = procRec.GuarId;
      // Insid takes the plan id of the position that isPrimary selects.
      guesClaim._insid = isPrimary ? procRec._primaryInsId : procRec._secondaryInsId;
      if (isPrimary) {
        guesClaim._instype = 0;
      } else {
        guesClaim._instype = 1;
      }
      guesClaim._primaryInsId = procRec._primaryInsId;
      guesClaim._secondaryInsId = procRec._secondaryInsId;
      guesClaim._orphanedPrim = procRec.OrphanedPrim;
      guesClaim._orphanedSec = procRec.OrphanedSec;
      guesClaim.OrphanPrimInsAmt = procRec.OrphanPrimInsAmt;
      guesClaim.OrphanSecInsAmt = procRec.OrphanSecInsAmt;
      guesClaim._patid = procRec.PatId;
      guesClaim._preauthid = procRec.PreauthId;
      guesClaim.PrimaryInsCreated = procRec.PrimaryInsCreated;
      guesClaim.PrimaryInsPaid = procRec.PrimaryInsPaid;
      guesClaim._proccodeid = procRec.ProcCodeId;
      guesClaim._procdate = procRec.Date;
      guesClaim._procid = procRec.ProcedureId;
      // The visit number is narrowed to a byte on the way in.
      guesClaim._proclogorder = (byte)procRec.TxCaseVistNumber;
      guesClaim._provid = procRec.ProviderId;
      guesClaim.SecondaryInsCreated = procRec.SecondaryInsCreated;
      guesClaim.SecondaryInsPaid = procRec.SecondaryInsPaid;
      if (isPrimary) {
        guesClaim._status = procRec._primaryClaimStatus;
      } else {
        guesClaim._status = procRec._secondaryClaimStatus;
      }
      // RangeStart is reset to 0 here whatever the entity held before, while TheClaimsClaimId is
      // left as it was.
      guesClaim._toothrangestart = 0;
      guesClaim._totalReceived = procRec.TotalReceived;
      guesClaim._txcaseid = procRec.TxCaseId;
    }

    // Builds the result in memory from unpaidProcedures and runs no query. A record whose primary
    // plan id equals InsPlanID becomes a primary entity; otherwise, a secondary match becomes a
    // secondary entity. A record with the plan in both positions therefore yields one primary
    // entity, and records with neither are skipped.
    public static EntityCollection<GuesClaimProcedures> SelectByGuarIdAndInsPlanID(IConnection con, DateTime today, 
        bool primaryInsuranceFlag, int guarId, int InsPlanID, EntityCollection<GuesProcedureRecord> unpaidProcedures, 
        EntityCollection<GuesClaimProcedures> guesClaimProcRecords, out EntityCollection<GuesClaimProcedures> todaysProcedureCollection){
      // An out parameter must be assigned before the method returns; this one is left as this
      // empty collection.
      todaysProcedureCollection = EntityCollection<GuesClaimProcedures>.EmptyCollection();
      EntityCollection<GuesClaimProcedures> retVal = null;
      GuesClaimProcedures guesClaim = null;
      retVal = EntityCollection<GuesClaimProcedures>.EmptyCollection();
      //filter out the procedures by insPlan
      foreach (GuesProcedureRecord procRec in unpaidProcedures) {
        if(procRec._primaryInsId == InsPlanID) {
            // Each match gets a fresh entity, because reusing guesClaim would add the same object
            // to retVal more than once.
            guesClaim = new GuesClaimProcedures();
            bool isPrimary = true;
          FillGuesClaimProcedure(ref guesClaim, procRec, isPrimary);
            retVal.Add(guesClaim);
        } else if(procRec._secondaryInsId == InsPlanID) {
            guesClaim = new GuesClaimProcedures();
            bool isPrimary = false;
            FillGuesClaimProcedure(ref guesClaim, procRec, isPrimary);
            retVal.Add(guesClaim);      }
      }
      //now sort the records by GuarId then ProcId
      retVal.Sort();
      // Under CompareTo, records with (GuarId, ProcedureId) of (7, 30), (5, 12) and (7, 4) are
      // ordered (5, 12), (7, 4), (7, 30), since new entities have SortByGuarId false.
      return retVal;
    }

    // Returns the rows whose Procdate is on or after the given date.
    public static EntityCollection<GuesClaimProcedures> SelectByGTE_Date(IConnection con, DateTime Procdate) {
      // A null connection is handed on: LoadByFilter then uses a new one and disposes it.
      return EntityCollection<GuesClaimProcedures>.LoadByFilter(con, SELECT_BY_GTEDATE, Procdate);
    }

    public static EntityCollection<GuesClaimProcedures> GetGuesClaimProceduresByFamIdAndInsPlanID(int FamilyId, int InsPlanID, EntityCollection<GuesClaimProcedures> guesClaimProcRecords){
      // BinarySearch requires guesClaimProcRecords to be sorted by GuarId, as
      // SelectByGuarIdAndInsPlanID leaves it. The probe has ProcedureId 0 and SortByGuarId false,
      // so it seldom compares equal and the insertion point is used instead, which lands on a
      // record of that guarantor when one exists. The top and
      // bottom scans then widen the range to the whole block.
      int bestMatchIndex = guesClaimProcRecords.BinarySearch(new GuesClaimProcedures(){GuarId = FamilyId});
      // A negative result is the complement of the insertion point, and ~ recovers it. Example:
      // with GuarIds [3, 5, 5, 8], FamilyId 5 and ProcedureIds above 0, the search gives ~1, so
      // the index becomes 1.
      if (bestMatchIndex < 0) {
        bestMatchIndex = ~bestMatchIndex;
      }
      // The Count test runs first, so an insertion point past the end is never used as an index;
      // FamilyId 9 in [3, 5, 5, 8] gives 4. FamilyId 6 lands on index 3, whose GuarId is 8, and
      // both cases return an empty collection.
      if (bestMatchIndex >= guesClaimProcRecords.Count || guesClaimProcRecords[bestMatchIndex].GuarId != FamilyId) {//Records you are looking for were not found
        return EntityCollection<GuesClaimProcedures>.EmptyCollection();
      } else {
        // For [3, 5, 5, 8] starting at index 1, the scans give top 1 and bottom 2, so the loop
        // visits exactly the GuarId 5 records.
        int topIndex = GetTopIndex(guesClaimProcRecords, FamilyId, bestMatchIndex);
        int bottomIndex = GetBottomIndex(guesClaimProcRecords, FamilyId, bestMatchIndex);
        EntityCollection<GuesClaimProcedures> claimRecordsForFamilyMember = EntityCollection<GuesClaimProcedures>.EmptyCollection();
        for(int i = topIndex; i <= bottomIndex; i++) {
          // This compares against Insid, which FillGuesClaimProcedure sets from the plan id of
          // the record's insurance position.
          if (guesClaimProcRecords[i].Insid == InsPlanID) {
            claimRecordsForFamilyMember.Add(guesClaimProcRecords[i]);
          }
        }
        return claimRecordsForFamilyMember;
      }  
    }

    // Walks back from startIndex to the first record with the same GuarId. If it passes index 0
    // without a change, the block starts at 0.
    private static int GetTopIndex(EntityCollection<GuesClaimProcedures> records, int guarId, int startIndex) {
      for (int i = startIndex; i >=0; i--) {
        if (records[i].GuarId != guarId) {
          return i + 1;
        }
      }
      return 0;
    }

    // Walks forward to the last record with the same GuarId, or returns Count - 1 when the block
    // runs to the end.
    private static int GetBottomIndex(EntityCollection<GuesClaimProcedures> records, int guarId, int startIndex){
      for (int i = startIndex; i < records.Count; i++) {
        if(records[i].GuarId != guarId) {
          return i - 1;
        } 
      }
      return records.Count - 1;
    }
    #endregion static methods

    // Explicit implementation, so it is reached only through IComparable<GuesClaimProcedures>.
    // Example: (5, proc 12) against (5, proc 4) gives 1 when this.SortByGuarId is false and 0 when
    // it is true; a GuarId difference decides on its own. other must not be null.
    int System.IComparable<GuesClaimProcedures>.CompareTo(GuesClaimProcedures other){
      int retVal = 0;
      if (GuarId > other.GuarId) {
        retVal = 1;
      } else if (GuarId < other.GuarId) {
        retVal = -1;
      } else if(!SortByGuarId) {
        if(ProcedureId > other.ProcedureId) {
          retVal = 1;
        } else if(ProcedureId < other.ProcedureId) {
          retVal = -1;
        }
      }
      return retVal;
    }

    // Primary returns the single decimal column, Secondary returns the amount rebuilt from dollars
    // and cents, and any other position gives 0.
    public decimal GetAmtPreAuth(EInsurancePosition pos){
      if(pos == EInsurancePosition.Primary)
        return PrPreAuthAmt;
      else if(pos == EInsurancePosition.Secondary)
        return ScPreAuthAmt;

      return 0m;
    }

    // Any position other than Primary or Secondary returns the enum value 0.
    public EPreAuthStatus GetAuthStatus(EInsurancePosition pos){
      if(pos == EInsurancePosition.Primary){
        return AuthStatus;
      } else if(pos == EInsurancePosition.Secondary) {
        return AuthStatus2;
      }
      return 0;
    }
  }
}
