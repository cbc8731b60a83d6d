/*
 * Loads dental insurance claims from the Claim table together with the procedure records each
 * claim covers, and also maps them to XML. A claim built by id loads its own row, then chooses the
 * claim id its procedures hang on and fetches them by claim or preauthorization id. The static
 * loader gets a guarantor's claims for one insurance party and splits their procedures into two
 * lists. Procedures of open claims go into one list, and procedures dated today on paid claims go
 * into the other. Property setters raise Dirty only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// The SELECT_BY_GUARID filter binds its two placeholders in order, GuarId then InsId, so
    /// LoadByFilter must pass the guarantor id before the insurance party id.
    /// </summary>
    [TableMapping("Claim")]
    [XMLDocument("GuesClaimAndProcedures")]
    [DefineFilter(SELECT_BY_GUARID, "GuarId = ? AND InsId = ?", "@GuarId", "@InsId")]
    public class GuesClaimAndProcedures : Persistent
    {
        #region Fields
        internal const string SELECT_BY_GUARID = "SelectByGuarId";
        /// <summary>
        /// Stays null until a constructor, one of the static loaders or FillClaimProcedures assigns
        /// it, so GetClaimProcedures can return null.
        /// </summary>
        private EntityCollection<GuesProcedureRecord> _procedures;
        private EClaimType _claimType = default(EClaimType);
        private EClaimStatus _status = default(EClaimStatus);
        private int _claimId = default(int);
        private DateTime _dateOfClaim = DateTime.MinValue;
        private decimal _totalReceived = default(decimal);
        private EClaimInsType _insType = default(EClaimInsType);
        /// <summary>
        /// Holds an EClaimInsType value stored as a short, and is compared against casts of that
        /// enum in GetTheClaimIdThatTheProceduresAreTiedTo.
        /// </summary>
        private short _insCreatedFirst = default(short);
        private int _primClaimId = default(int);
        /// <summary>
        /// Zero here means no other insurance claim id, which the first test in
        /// GetTheClaimIdThatTheProceduresAreTiedTo relies on.
        /// </summary>
        private int _prOtherInsId = default(int);
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its default and _procedures null.
        /// </summary>
        public GuesClaimAndProcedures()
        {
        }

        /// <summary>
        /// Passes a null connection, so the two-argument constructor opens its own connection and
        /// disposes it.
        /// </summary>
        public GuesClaimAndProcedures(int claimId) : this(claimId, null)
        {
        }

        public GuesClaimAndProcedures(int claimId, IConnection conn)
        {
            // A connection supplied by the caller is used but never disposed here, while one
            // opened here is disposed at the end.
            var useCon = conn ?? Manager.GetNewConnection();
            // Load must run first, because InsType, Type, PrimClaimId and DateClaimSent are read
            // from the loaded row in the steps below.
            this.Load<GuesClaimAndProcedures>(claimId, useCon);

            // Only primary and secondary dental claims load procedures; any other InsType leaves
            // _procedures null.
            if (this.InsType == EClaimInsType.PrimaryDentalClaim)
            {
                int claimIdProcForAttachedTo = GetTheClaimIdThatTheProceduresAreTiedTo();
                this.InitializeClaimAndProcedures(useCon, claimIdProcForAttachedTo, true);
            }
            else if (this.InsType == EClaimInsType.SecondaryDentalClaim)
            {
                // A secondary claim reads its procedures from the primary claim it points to,
                // without going through GetTheClaimIdThatTheProceduresAreTiedTo.
                this.InitializeClaimAndProcedures(useCon, this.PrimClaimId, false);
            }
            if (conn == null)
                useCon.Dispose();
        }

        /// <summary>
        /// Type chooses whether claimid is matched against the procedures' claim id or
        /// preauthorization id, and isPrimary chooses which date field gets DateClaimSent.
        /// </summary>
        private void InitializeClaimAndProcedures(IConnection useCon, int claimid, bool isPrimary)
        {
            if (this.Type == EClaimType.Claim)
            {
                this._procedures = GuesProcedureRecord.GetProceduresByClaimId(useCon, claimid);
            }
            else if (this.Type == EClaimType.Preauthorize)
            {
                this._procedures = GuesProcedureRecord.GetProceduresByPreauthId(useCon, claimid);
            }

            // Any Type other than Claim or Preauthorize leaves _procedures as it was, which is
            // null when called from the constructor.
            if (this._procedures != null)
            {
                foreach (GuesProcedureRecord gpr in this._procedures)
                {
                    if (isPrimary)
                    {
                        gpr.DateofclaimPrim = this.DateClaimSent;
                    }
                    else
                    {
                        gpr.DateofclaimSec = this.DateClaimSent;
                    }
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each mapped setter below sets Dirty only when the new value differs, so assigning an
        /// equal value keeps a clean entity clean.
        /// </summary>
        [ColumnMapping("ClaimType")]
        [XMLSingleNode("Type")]
        public EClaimType Type
        {
            get
            {
                return _claimType;
            }
            set
            {
                if (_claimType != value)
                {
                    this.Dirty = true;
                    _claimType = value;
                }
            }
        }

        [ColumnMapping("status")]
        [XMLSingleNode("Status")]
        public EClaimStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    this.Dirty = true;
                    _status = value;
                }
            }
        }

        /// <summary>
        /// Because this is the key, a real change also raises KeyValueChanged along with Dirty.
        /// </summary>
        [ColumnMapping("ClaimId")]
        [XMLSingleNode("ClaimId")]
        [AutoNumber]
        public int ClaimId
        {
            get
            {
                return _claimId;
            }
            set
            {
                if (_claimId != value)
                {
                    KeyValueChanged = true;
                    this.Dirty = true;
                    _claimId = value;
                }
            }
        }

        [ColumnMapping("DateOfClaim")]
        [XMLSingleNode("DateOfClaim")]
        public DateTime DateOfClaim
        {
            get
            {
                return _dateOfClaim;
            }
            set
            {
                if (_dateOfClaim != value)
                {
                    this.Dirty = true;
                    _dateOfClaim = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other mapped properties, this auto-property never sets Dirty; its value is
        /// copied onto each loaded procedure as the primary or secondary claim date.
        /// </summary>
        [ColumnMapping("DateSent")]
        [XMLSingleNode("DateSent")]
        public DateTime DateClaimSent
        {
            get;
            set;
        }

        [ColumnMapping("TotalReceived")]
        [XMLSingleNode("TotalReceived")]
        public decimal TotalReceived
        {
            get
            {
                return _totalReceived;
            }
            set
            {
                if (_totalReceived != value)
                {
                    this.Dirty = true;
                    _totalReceived = value;
                }
            }
        }

        [ColumnMapping("InsType")]
        [XMLSingleNode("InsType")]
        public EClaimInsType InsType
        {
            get
            {
                return _insType;
            }
            set
            {
                if (_insType != value)
                {
                    this.Dirty = true;
                    _insType = value;
                }
            }
        }

        [ColumnMapping("inscreatedfirst")]
        [XMLSingleNode("InsCreatedFirst")]
        public short InsCreatedFirst
        {
            get
            {
                return _insCreatedFirst;
            }
            set
            {
                if (_insCreatedFirst != value)
                {
                    this.Dirty = true;
                    _insCreatedFirst = value;
                }
            }
        }

        [ColumnMapping("PrimClaimId")]
        [XMLSingleNode("PrimClaimId")]
        public int PrimClaimId
        {
            get
            {
                return _primClaimId;
            }
            set
            {
                if (_primClaimId != value)
                {
                    this.Dirty = true;
                    _primClaimId = value;
                }
            }
        }

        [ColumnMapping("PrOtherInsId")]
        [XMLSingleNode("PrOtherInsId")]
        public int PrOtherInsId
        {
            get
            {
                return _prOtherInsId;
            }
            set
            {
                if (_prOtherInsId != value)
                {
                    this.Dirty = true;
                    _prOtherInsId = value;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts from ClaimId and may replace it with PrOtherInsId or PrimClaimId. In the first
        /// test &amp;&amp; binds tighter than ||, so the PrOtherInsId != 0 check guards only the
        /// Tertiary branch. For example, a PrimaryDentalClaim with ClaimId 500, InsCreatedFirst
        /// equal to Tertiary and PrOtherInsId 320 returns 320.
        /// </summary>
        private int GetTheClaimIdThatTheProceduresAreTiedTo()
        {
            var claimIdThatTheProcedureIsAttachedTo = ClaimId;
            if ((PrOtherInsId != 0)
                && EInsType == EClaimInsType.Tertiary
                && InsCreatedFirst == (short)EClaimInsType.SecondaryDentalClaim
                || (EInsType == EClaimInsType.PrimaryDentalClaim && InsCreatedFirst == (short)EClaimInsType.Tertiary))
            {
                claimIdThatTheProcedureIsAttachedTo = PrOtherInsId;
            }
            // This block runs after the first test and can overwrite its result, but only for
            // secondary or quaternary claims whose PrimClaimId is non-zero.
            if ((EInsType == EClaimInsType.SecondaryDentalClaim)
                || EInsType == EClaimInsType.Quaternary)
            {
                if (PrimClaimId != 0)
                {
                    // Same precedence as above. For example, a SecondaryDentalClaim with
                    // PrimClaimId 400, InsCreatedFirst equal to Tertiary and PrOtherInsId 320
                    // returns 320; with any other InsCreatedFirst it returns 400.
                    if ((PrOtherInsId != 0) && EInsType == EClaimInsType.Quaternary
                        && InsCreatedFirst == (short)EClaimInsType.SecondaryDentalClaim
                    || (EInsType == EClaimInsType.SecondaryDentalClaim && InsCreatedFirst == (short)EClaimInsType.Tertiary))
                    {
                        claimIdThatTheProcedureIsAttachedTo = PrOtherInsId;
                    }
                    else
                    {
                        claimIdThatTheProcedureIsAttachedTo = PrimClaimId;
                    }
                }
            }
            return claimIdThatTheProcedureIsAttachedTo;
        }
        #endregion

        #region Seam Methods

        /// <summary>
        /// Returns the same value as InsType; the try block only reads a field.
        /// </summary>
        public EClaimInsType EInsType
        {
            get
            {
                EClaimInsType eInsType = new EClaimInsType();
                try
                {
                    eInsType = this._insType;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("EClaimInsType: " + ex.Message);
                }
                return eInsType;
            }
        }
        #endregion

        #region New Main Methods
        /// <summary>
        /// Returns the guarantor's claims for the insurance party and fills the two out lists as a
        /// side effect. An out list stays null when no claim reaches the branch that builds it.
        /// </summary>
        public static EntityCollection<GuesClaimAndProcedures> LoadClaimByGuarIdAndInsParty(
        IConnection con, int guarId, int InsPartyID, DateTime today,
            out EntityCollection<GuesProcedureRecord> guestimateProcedureCollection,
            out EntityCollection<GuesProcedureRecord> todaysProcedureCollection)
        {
            //Null all out parameters
            guestimateProcedureCollection = null;
            todaysProcedureCollection = null;

            EntityCollection<GuesClaimAndProcedures> claims = null;

            try
            {
                #region Loading claims and procedures

                // Without a caller connection a new one is opened and used for the claim load and
                // every procedure query, and disposed afterwards.
                if (con == null)
                {
                    // With no caller connection, the method calls itself once with a fresh
                    // connection; the using block disposes that connection after the recursive
                    // call returns.
                    using (IConnection ownConnection = Manager.GetNewConnection())
                        return LoadClaimByGuarIdAndInsParty(ownConnection, guarId, InsPartyID, today, out guestimateProcedureCollection, out todaysProcedureCollection);
                }

                claims = EntityCollection<GuesClaimAndProcedures>.LoadByFilter(
                    con, SELECT_BY_GUARID, guarId, InsPartyID);

                #endregion

                #region Getting and saving procedures from claims
                // Go through each claims in the guarantor
                // Add all the procedures that a created for that primary and secondary guarantor to guestimateProcedureCollection
                // Add all the procedures that have the date field to that of todays date
                foreach (GuesClaimAndProcedures claim in claims)
                {
                    // Makes sure the claims are created and not paid
                    if ((claim.Status != EClaimStatus.Closed) && (claim.Status != EClaimStatus.Suspended))
                    {
                        //finds the procedures tied to it
                        guestimateProcedureCollection = GetProceduresFromOutstandingClaims(con, guestimateProcedureCollection, claim);
                    }
                    else //Makes sure the procedures are paid
                    { //Gets all the procedures that have todays date
                        // Closed or suspended claims count as paid, and only their recent
                        // procedures dated today are collected.
                        SaveTodaysProceduresAttachedToPaidClaims(con, today, ref todaysProcedureCollection, claim);
                    }
                }
                #endregion
            }
            catch (Exception)
            {

                // Any failure returns null instead of throwing, and the out lists may already hold
                // procedures gathered before the failure.
                return null;
            }

            return claims;
        }

        /// <summary>
        /// A secondary claim loads the procedures of its primary claim by claim id and marks them
        /// secondary-created. Any other claim loads its own procedures and marks them
        /// primary-created and not yet primary-paid. The result is appended to the aggregate list,
        /// which is returned.
        /// </summary>
        private static EntityCollection<GuesProcedureRecord> GetProceduresFromOutstandingClaims(IConnection con,
            EntityCollection<GuesProcedureRecord> guestimateProcedureCollection, GuesClaimAndProcedures claim)
        {
            if (claim.InsType == EClaimInsType.SecondaryDentalClaim)
            {
                claim._procedures = GuesProcedureRecord.GetProceduresByClaimId(con, claim.PrimClaimId);

                //Sets the SecondaryInsCreated bool to true
                claim._procedures.ForEach((GuesProcedureRecord proc) => { proc.SecondaryInsCreated = true; });
            }
            else
            {
                claim._procedures = GuesProcedureRecord.GetProceduresByClaimId(con, claim.ClaimId);

                //Sets the PrimaryInsCreated bool to true
                for (int i = 0; i < claim._procedures.Count; i++)
                {
                    claim._procedures[i].PrimaryInsCreated = true;
                    claim._procedures[i].PrimaryInsPaid = false;
                }
            }


            //Adds the claim procedures to the procedure collection
            if (guestimateProcedureCollection == null)
            {
                // The first outstanding claim starts a new aggregate list, so that claim's own
                // _procedures is not grown by later AddRange calls.
                guestimateProcedureCollection = EntityCollection<GuesProcedureRecord>.EmptyCollection();
                // Copies the items into the new list instead of reusing the claim's own
                // collection, so later AddRange calls do not grow that claim's _procedures.
                guestimateProcedureCollection.AddRange(claim._procedures);
            }
            else
            {
                guestimateProcedureCollection.AddRange(claim._procedures);
            }

            return guestimateProcedureCollection;
        }

        /// <summary>
        /// Skips claims dated on or before day 1 of the same month one year before today. For
        /// example, if today falls in month M of year Y, a claim dated exactly day 1 of month M in
        /// year Y-1 is skipped and one dated day 2 is kept.
        /// </summary>
        private static void SaveTodaysProceduresAttachedToPaidClaims(IConnection con, DateTime today, ref EntityCollection<GuesProcedureRecord> todaysProcedureCollection, GuesClaimAndProcedures claim)
        {
            var recentHistory = new DateTime(today.Year - 1, today.Month, 1);
            if (claim.DateOfClaim <= recentHistory)
            {
                return;
            }

            if (claim.InsType == EClaimInsType.SecondaryDentalClaim)
            {
                // The procedures come from the primary claim, and both secondary flags are set
                // because this claim is already paid.
                claim._procedures = GuesProcedureRecord.GetProceduresByClaimId(con, claim.PrimClaimId);

                //Sets the SecondaryInsCreated bool to true
                for (int i = 0; i < claim._procedures.Count; i++)
                {
                    claim._procedures[i].SecondaryInsCreated = true;
                    claim._procedures[i].SecondaryInsPaid = true;
                }

            }
            else
            {
                claim._procedures = GuesProcedureRecord.GetProceduresByClaimId(con, claim.ClaimId);

                //Sets the PrimaryInsPaid bool to true
                claim._procedures.ForEach((GuesProcedureRecord proc) => { proc.PrimaryInsPaid = true; });
            }
            //Sets the PrimaryInsCreated bool to true
            claim._procedures.ForEach((GuesProcedureRecord proc) => { proc.PrimaryInsCreated = true; });

            //Adds to todays procedure collection
            if (todaysProcedureCollection == null && claim._procedures != null)
            {
                todaysProcedureCollection = EntityCollection<GuesProcedureRecord>.EmptyCollection();

                //Copies only the procedures from today
                todaysProcedureCollection.AddRange(claim._procedures.Where((GuesProcedureRecord proc) =>
                proc.Date == today));
            }
            else if (claim._procedures != null)
            {
                todaysProcedureCollection.AddRange(claim._procedures.Where((GuesProcedureRecord proc) =>
                proc.Date == today));
            }
        }

        /// <summary>
        /// Method for getting all the procedures that is attached to a 
        /// specific claim.
        /// </summary>
        public EntityCollection<GuesProcedureRecord> GetClaimProcedures()
        {
            // Returns the claim's own list, not a copy, so changes by the caller show up in this
            // claim; the result is null if nothing has loaded or filled it.
            return this._procedures;
        }

        /// <summary>
        /// Rebuilds _procedures from the supplied records and keeps only those tied to this claim.
        /// A null argument leaves an empty list. Claims that are neither primary nor secondary
        /// dental claims also end up with an empty list.
        /// </summary>
        public void FillClaimProcedures(EntityCollection<GuesProcedureRecord> claimProcedures)
        {
            if (this._procedures == null)
            {
                this._procedures = EntityCollection<GuesProcedureRecord>.EmptyCollection();
            }

            // Clearing first keeps repeated calls from piling up duplicates from earlier fills.
            this._procedures.Clear();
            if (claimProcedures == null)
            {
                return;
            }

            foreach (var procedure in claimProcedures)
            {
                var bFound = false;
                if (this.InsType == EClaimInsType.PrimaryDentalClaim)
                {
                    bFound = this.IsProcedureAttachedToClaim(procedure, this.ClaimId);
                }
                else if (this.InsType == EClaimInsType.SecondaryDentalClaim)
                {
                    // As in the constructor, a secondary claim matches procedures against its
                    // primary claim's id.
                    bFound = this.IsProcedureAttachedToClaim(procedure, this.PrimClaimId);
                }
                if (bFound)
                {
                    this._procedures.Add(procedure);
                }
            }
        }

        /// <summary>
        /// For a Claim, the record's ClaimId is compared; for a Preauthorize, its PreauthId is
        /// compared; any other Type never matches.
        /// </summary>
        private bool IsProcedureAttachedToClaim(GuesProcedureRecord record, int claimId)
        {
            var bFound = false;
            if (this.Type == EClaimType.Claim && record.ClaimId == claimId)
            {
                bFound = true;
            }
            else if (this.Type == EClaimType.Preauthorize && record.PreauthId == claimId)
            {
                bFound = true;
            }
            return bFound;
        }
        #endregion
    }
}
