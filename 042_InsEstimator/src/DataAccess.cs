/*
 * Serves patient, guarantor, claim, procedure and insurance-plan lookups through IDataAccess. Each
 * lookup first tries an in-memory cache held in a static StaticData object, which is shared by
 * every DataAccess instance, and reads the database through the Persist connection when the cache
 * collection is null. For some lookups the database is also read when the cache holds no match.
 * Several lookups binary-search a sorted cache and then widen the hit to the whole run of records
 * with the same key. Call FillStaticRecords before lookups to get cache hits, and
 * ClearStaticRecords to drop them. Each instance also keeps its own "today" date for query windows
 * and a per-patient memo of claim query results.
 */
using Rallato.Common.Claims;
using Rallato.Common.Progress;
using Rallato.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc.Guestimate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsEstimator
{

    /// <summary>
    /// Implements IDataAccess. Most methods follow the same pattern: read the staticData
    /// collection, filter or search it when it is loaded, and otherwise call the matching static
    /// loader on the record type with _connection.
    /// </summary>
    public class DataAccess : IDataAccess
    {

        #region Private Variables
        /// <summary>
        /// Set from the constructor argument; when that is null, ConstructorStuff creates one
        /// through a new Manager. All database fallbacks go through this connection.
        /// </summary>
        private IGenerationConnection _connection;
        /// <summary>
        /// Static, so every instance in the process reads and appends to the same cached
        /// collections. A null collection inside it means that cache is not loaded, which sends
        /// callers to the database.
        /// </summary>
        private static StaticData staticData = new StaticData();
        /// <summary>
        /// Fixed at construction. The one-year and two-year claim windows and the Date stamped on
        /// treatment-plan procedures all come from this value rather than the clock, so an instance
        /// built with a given date behaves the same on every call.
        /// </summary>
        private readonly DateTime m_todaysDate;
        /// <summary>
        /// Probe record for BinarySearch in GetGuesPatRecordByID. Its Patid is overwritten on each
        /// call, so one object is reused instead of allocating a new key per lookup.
        /// </summary>
        private GuesPatientRecord _tmpGuesPatRec;
        #endregion

        #region Public Instance Properties
        /// <summary>
        /// Gets the Persist IConnection object.
        /// </summary>
        public IConnection Connection
        {
            // Exposes the same object as _connection, typed as the base IConnection.
            get { return _connection; }
        }
        #endregion


        /// <summary>
        /// Pins the instance date to today at construction time.
        /// </summary>
        public DataAccess(IGenerationConnection connection)
            : this(DateTime.Today, connection)
        {

        }

        /// <summary>
        /// Per-instance memo used by GetClaimRecordsByPatIdAndStatus. It holds one entry per
        /// patient id that was queried from the database, and ClearClaimList empties it.
        /// </summary>
        readonly List<ClaimIdTuple> claimListTuples = new List<ClaimIdTuple>();



        /// <summary>
        /// A todaysDate of DateTime.MinValue (the default for an unset DateTime) is replaced with
        /// today. Any other value is kept as given, which lets callers estimate as of another date.
        /// </summary>
        public DataAccess(DateTime todaysDate, IGenerationConnection connection)
        {

            if (todaysDate == DateTime.MinValue)
            {
                m_todaysDate = DateTime.Today;
            }
            else
            {
                m_todaysDate = todaysDate;
            }
            _connection = connection;
            // Must run after _connection is assigned, because it tests that field for null.
            ConstructorStuff();


        }

        /// <summary>
        /// Completes construction: supplies a connection when none was passed and builds the
        /// reusable patient probe. Its Famid is fixed at 0 and only Patid changes per lookup.
        /// </summary>
        private void ConstructorStuff()
        {
            if (_connection == null)
            {
                Manager manager = new Manager();

                _connection = manager.CreateConnection();
            }
            _tmpGuesPatRec = new GuesPatientRecord();
            _tmpGuesPatRec.Famid = 0;
        }

        /// <summary>
        /// Loads every cached collection through this instance's connection. Because staticData is
        /// static, the load is visible to all instances.
        /// </summary>
        public void FillStaticRecords()
        {
            if (staticData != null)
            {
                staticData.fillStaticRecords(_connection);
            }
        }

        /// <summary>
        /// Empties the shared cache for every instance, so later lookups fall back to the database
        /// again.
        /// </summary>
        public void ClearStaticRecords()
        {
            if (staticData != null)
            {
                staticData.ClearStaticRecords();
            }
        }

        /// <summary>
        /// Returns the cached patient with this id, or loads one from the database. When the
        /// patient cache is loaded, the new record is appended so that the next call finds it. When
        /// the cache is not loaded, every call builds a fresh record.
        /// </summary>
        public PatRecord GetPatRecordByID(int patId)
        {
            PatRecord patRec = staticData._patientRecords?.FirstOrDefault(p => p.PatId == patId);

            if (patRec == null)
            {
                patRec = new PatRecord(patId, _connection);
                if (staticData._patientRecords != null)
                {
                    staticData._patientRecords.Add(patRec);
                }
            }

            return patRec;
        }

        /// <summary>
        /// Looks up the patient-level estimate record by patient id using a binary search over the
        /// cached collection, keyed through the shared probe record.
        /// </summary>
        public GuesPatientRecord GetGuesPatRecordByID(int patId)
        {
            EntityCollection<GuesPatientRecord> guesPatRecs = staticData._guesPatRecords;
            int recIndex = -1;

            if (guesPatRecs != null)
            {
                _tmpGuesPatRec.Patid = patId;
                // BinarySearch finds the match only if the cache is ordered by the comparison
                // GuesPatientRecord uses. A negative result counts as a miss.
                recIndex = guesPatRecs.BinarySearch(_tmpGuesPatRec);
            }

            // When the cache is null, recIndex stays -1, so the && short-circuits before
            // guesPatRecs.Count is read.
            if (recIndex >= 0 && recIndex < guesPatRecs.Count)
            { return guesPatRecs[recIndex]; }


            // On a miss, the record is loaded from the database. If the cache is loaded, the
            // record is appended to the end of it.
            GuesPatientRecord guesPatRec = new GuesPatientRecord(patId, _connection);
            if (staticData._guesPatRecords != null)
            {
                staticData._guesPatRecords.Add(guesPatRec);
            }

            return guesPatRec;
        }

        /// <summary>
        /// Returns the patients tied to an insured id and family, plus any patient who has a sent
        /// claim in the family since a fixed date but is not already in that list. Each such extra
        /// patient carries the claim's insured ids as its orphaned-claim insured ids.
        /// </summary>
        public EntityCollection<PatRecord> PatRecordSelectByInsuredId(int InsuredId, int famId)
        {
            EntityCollection<PatRecord> patRecords = staticData._patientRecords;
            EntityCollection<GuesClaimRecord> claimRecords = staticData._guesClaimSentRecords;
            EntityCollection<PatRecord> selectedPatients = PatRecord.SelectByInsuredId(_connection, InsuredId, famId, patRecords);

            EntityCollection<GuesClaimRecord> orphanedClaimsTemp = null;
            // The extra-patient step runs only when the sent-claims cache is loaded. Without it,
            // the result is just what PatRecord.SelectByInsuredId returns.
            if (claimRecords != null)
            {
                // A fixed cutoff of 1 January 1990, which in practice takes the family's full
                // claim history instead of a window based on m_todaysDate.
                DateTime sinceDate = new DateTime(1990, 1, 1);
                orphanedClaimsTemp = GuesClaimRecord.SelectClaimsByGrarIdAndGreaterThanDate(_connection, sinceDate, famId, claimRecords);
                foreach (GuesClaimRecord ClaimRec in orphanedClaimsTemp)
                {
                    bool found = false;
                    // A linear scan over the result. Because patients found from earlier claims
                    // are appended to selectedPatients, a second claim for the same patient finds
                    // that patient here, so each patient is added at most once.
                    foreach (PatRecord selectedRec in selectedPatients)
                    {
                        if (ClaimRec.PatId == selectedRec.PatId)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == false)
                    {
                        PatRecord Rec = new PatRecord(ClaimRec.PatId, _connection);
                        // A loaded record whose PatId comes back as 0 is not added.
                        if (Rec.PatId != 0)
                        {
                            // Only fills in insured ids that are still 0. A value already on the
                            // loaded record is kept, and a 0 on the claim leaves the field at 0.
                            if (Rec._orphanedClaimPrInsuredId == 0)
                            {
                                Rec._orphanedClaimPrInsuredId = ClaimRec.InsuredId;
                            }

                            if (Rec._orphanedClaimScInsuredId == 0)
                            {
                                Rec._orphanedClaimScInsuredId = ClaimRec.SecInsuredId;
                            }
                            selectedPatients.Add(Rec);
                        }
                    }
                }
            }

            return selectedPatients;
        }

        /// <summary>
        /// This uses the static data where it can.  If static data is empty, the DB is hit.
        /// </summary>
        /// <param name="GuarId">Guarantor ID</param>
        /// <returns>Collection of PatRecords</returns>
        public EntityCollection<PatRecord> SelectByGuarId(int GuarId, bool useAllClaims)
        {
            // SelectByGuarId: loads the guarantor's patients and, for each one, sets the primary
            // and secondary orphaned-claim insured ids from the first matching claim of the past
            // year. When useAllClaims is false, the first patient's insured ids act as a family
            // key for narrower, pre-filtered claim sets.
            EntityCollection<PatRecord> patRecords = staticData._patientRecords;

            EntityCollection<GuesClaimRecord> claimRecords = staticData._guesClaimSentRecords;


            EntityCollection<PatRecord> patientRecords = PatRecord.SelectByGuarId(GuarId, patRecords, _connection);
            // A one-year window counted back from the instance date. For example, 2024-03-15 gives
            // 2023-03-15.
            DateTime queryDate = m_todaysDate.AddYears(-1);
            EntityCollection<GuesClaimRecord> sentClaims = null;
            EntityCollection<GuesClaimRecord> resultSentClaims = null;
            EntityCollection<GuesClaimRecord> resultSentSecClaims = null;

            // Must come before the filtering below, because that code reads patientRecords[0].
            if (patientRecords.Count == 0)
                return patientRecords;


            // Builds three narrowed sets from the cache, all based on the first patient:
            // resultSentClaims holds primary claims under that patient's primary insured;
            // resultSentSecClaims holds primary-type claims under the secondary insured;
            // sentClaims holds secondary claims under the secondary insured. When useAllClaims is
            // true, all three stay null.
            if (!useAllClaims)
            {
                resultSentClaims = GuesClaimRecord.SelectByOrphanedClaimsGuar(_connection, 0, GuarId, patientRecords[0].PrInsuredId,
                                                EClaimInsType.PrimaryDentalClaim, queryDate, claimRecords);


                resultSentSecClaims = GuesClaimRecord.SelectByOrphanedClaimsGuar(_connection, 0, GuarId, patientRecords[0].ScInsuredId,
                                                                 EClaimInsType.PrimaryDentalClaim, queryDate, claimRecords);


                sentClaims = GuesClaimRecord.SelectByOrphanedClaimsGuar(_connection, 0, GuarId, patientRecords[0].ScInsuredId,
                                                                EClaimInsType.SecondaryDentalClaim, queryDate, claimRecords);

            }

            foreach (PatRecord PatRec in patientRecords)
            {
                EClaimInsType insType = new EClaimInsType();

                //First Do primary
                insType = EClaimInsType.PrimaryDentalClaim;
                EntityCollection<GuesClaimRecord> claims;
                // A patient who shares the first patient's primary insured searches only the
                // narrowed set. Every other patient, and every patient when useAllClaims is true,
                // searches the whole sent-claims cache.
                if (PatRec.PrInsuredId == patientRecords[0].PrInsuredId && !useAllClaims)
                {


                    claims = GuesClaimRecord.SelectByOrphanedClaims(_connection, PatRec.PatId, GuarId, PatRec.PrInsuredId, insType, queryDate, resultSentClaims);
                }
                else
                {
                    claims = GuesClaimRecord.SelectByOrphanedClaims(_connection, PatRec.PatId, GuarId, PatRec.PrInsuredId, insType, queryDate, claimRecords);
                }
                // Only the first claim returned is used, so the order of the callee's result
                // decides which InsuredId is recorded. When no claim is found, the patient keeps
                // its current value.
                if (claims != null && claims.Count > 0)
                {
                    PatRec.SetOrphanedClaimPrInsuredId(claims[0].InsuredId);
                }

                //Do Secondary

                insType = EClaimInsType.SecondaryDentalClaim;
                // When both narrowed secondary sets are non-empty, every patient searches
                // sentClaims, even one whose secondary insured differs from the first patient's.
                // The comparison of secondary insured ids applies only when either set is empty.
                if (sentClaims != null && sentClaims.Count > 0 && resultSentSecClaims != null && resultSentSecClaims.Count > 0)
                {
                    claims = GuesClaimRecord.SelectByOrphanedClaims(_connection, PatRec.PatId, GuarId, PatRec.ScInsuredId, insType, queryDate, sentClaims);
                }
                else if (PatRec.ScInsuredId == patientRecords[0].ScInsuredId && !useAllClaims)
                {

                    claims = GuesClaimRecord.SelectByOrphanedClaims(_connection, PatRec.PatId, GuarId, PatRec.ScInsuredId, insType, queryDate, resultSentSecClaims);

                }
                else
                {
                    // Reached whenever useAllClaims is true, because the narrowed sets are null
                    // then.
                    claims = GuesClaimRecord.SelectByOrphanedClaims(_connection, PatRec.PatId, GuarId, PatRec.ScInsuredId, insType, queryDate, claimRecords);
                }

                if (claims != null && claims.Count > 0)
                {
                    PatRec.SetOrphanedClaimScInsuredId(claims[0].InsuredId);
                }

            }

            return patientRecords;
        }

        /// <summary>
        /// Forwards to GuesClaimProcedures.SelectByGuarIdAndInsPlanID together with the cached
        /// claim-procedure rows (null when the cache is not loaded). The callee fills both the
        /// returned collection and todaysProcedureCollection.
        /// </summary>
        public EntityCollection<GuesClaimProcedures> SelectClaimProceduresByGuarId(DateTime today,
                                                                                    bool primaryInsuranceFlag,
                                                                                    int guarId,
                                                                                    int InsPlanID,
                                                                                    EntityCollection<GuesProcedureRecord> unpaidProcedures,
                                                                                    out EntityCollection<GuesClaimProcedures> todaysProcedureCollection)
        {

            EntityCollection<GuesClaimProcedures> claimProcRecords = staticData._guesClaimProcRecords;
            EntityCollection<GuesClaimProcedures> result =
                GuesClaimProcedures.SelectByGuarIdAndInsPlanID(_connection, today,
                                                                                        primaryInsuranceFlag,
                                                                                        guarId,
                                                                                        InsPlanID,
                                                                                        unpaidProcedures,
                                                                                        claimProcRecords,
                                                                                        out todaysProcedureCollection);
            return result;

        }

        /// <summary>
        /// Returns every cached da2 row with this InsId. When the cache is loaded but holds no row
        /// for the id, the result is an empty collection and the database is not queried. The
        /// database is read only when the cache itself is null.
        /// </summary>
        public EntityCollection<Gues_da2Record> Gues_da2RecordSelectByInsId(int InsId)
        {

            EntityCollection<Gues_da2Record> da2Records = staticData._gues_da2Records;

            int recIndex = -1;
            Gues_da2Record rec = new Gues_da2Record();
            int InsIndex = InsId;

            if (da2Records != null)
            {
                rec.InsId = InsIndex;
                // BinarySearch lands on any one row of the run of equal InsIds, not necessarily
                // the first, so the two loops below walk outward to the run's edges. Example:
                // InsIds [3,5,5,5,8], search 5, hit at index 2; the backward walk stops at index
                // 0, so StartIndex is 1; the forward walk stops at index 4, so EndIndex is 3; rows
                // 1 to 3 are copied.
                recIndex = da2Records.BinarySearch(rec);

                EntityCollection<Gues_da2Record> da2RecordsCol = EntityCollection<Gues_da2Record>.EmptyCollection();
                if (recIndex >= 0 && recIndex < da2Records.Count)
                {
                    // These defaults apply when the run reaches the start or the end of the
                    // collection, because then the matching walk never finds a different key.
                    int StartIndex = 0;
                    int EndIndex = da2Records.Count - 1;
                    bool found = false;
                    for (int i = recIndex; i >= 0 && found == false; i--)
                    {
                        if (da2Records[i].InsId != InsIndex)
                        {
                            StartIndex = i + 1;
                            found = true;
                        }
                    }

                    found = false;
                    for (int i = recIndex; i < da2Records.Count && found == false; i++)
                    {
                        if (da2Records[i].InsId != InsIndex)
                        {
                            EndIndex = i - 1;
                            found = true;
                        }
                    }

                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        da2RecordsCol.Add(da2Records[i]);
                    }
                }

                return da2RecordsCol;
            }
            return Gues_da2Record.SelectByInsId(_connection, InsId);
        }

        //Called as factory pattern
        public void UpdateStalenessFlags(List<ProcedureEstData> procs)
        {
            procs.ForEach(proc => _connection.UpdateStalenessFlag((IPersistData)proc._GuesProcedureRec));
        }

        //Called as factory pattern
        public EntityCollection<GuesProcedureRecord> GetProceduresByClaimIds(int guarId, List<int> claimIds)
        {
            // Forwards to GuesProcedureRecord with the cached claim-procedure rows and their index
            // list. Both are null when the cache is not loaded.
            EntityCollection<GuesClaimProcedures> claimprocRecords = staticData._guesClaimProcRecords;
            List<ClaimProcIndice> claimProcIndices = staticData._claimProcIndices;
            EntityCollection<GuesProcedureRecord> procRecords = GuesProcedureRecord.GetProceduresByClaimIds(_connection, guarId, claimIds, claimprocRecords, claimProcIndices);
            return procRecords;
        }

        /// <summary>
        /// Family-wide variant of GetProceduresByClaimIds, keyed on a list of patient ids instead
        /// of one guarantor. It passes the same two cached inputs.
        /// </summary>
        public EntityCollection<GuesProcedureRecord> GetFamilyProceduresByClaimIds(List<int> patIds, List<int> claimIds)
        {
            EntityCollection<GuesClaimProcedures> claimprocRecords = staticData._guesClaimProcRecords;
            List<ClaimProcIndice> claimProcIndices = staticData._claimProcIndices;
            EntityCollection<GuesProcedureRecord> procRecords = GuesProcedureRecord.GetFamilyProceduresByClaimIds(_connection, patIds, claimIds, claimprocRecords, claimProcIndices);
            return procRecords;
        }


        /// <summary>
        /// Returns a guarantor's procedures done on the given day, minus those already on a primary
        /// claim sent that day. On the cache path, Date is not used, because the cache is taken to
        /// be that day's records. Date matters only for the two database queries.
        /// </summary>
        public EntityCollection<GuesProcedureRecord> GetProceduresByGuarAndDate(int GuarId, DateTime Date)
        {

            EntityCollection<GuesProcedureRecord> doneProcRecords = staticData._todaysProcRecords;
            EntityCollection<GuesClaimRecord> todaysClaims = staticData._guesTodaysClaimRecords;

            int recIndex = -1;
            GuesProcedureRecord findRec = new GuesProcedureRecord();
            EntityCollection<GuesProcedureRecord> procRecords = EntityCollection<GuesProcedureRecord>.EmptyCollection();
            int searchGuarId = GuarId;


            if (doneProcRecords != null)
            {
                findRec.GuarId = searchGuarId;
                // Same run-widening search as in Gues_da2RecordSelectByInsId, keyed on GuarId. A
                // loaded cache with no match leaves procRecords empty, and the database is not
                // read.
                recIndex = doneProcRecords.BinarySearch(findRec);


                if (recIndex >= 0 && recIndex < doneProcRecords.Count)
                {
                    int StartIndex = 0;
                    int EndIndex = doneProcRecords.Count - 1;
                    bool found = false;
                    for (int i = recIndex; i >= 0 && found == false; i--)
                    {
                        if (doneProcRecords[i].GuarId != searchGuarId)
                        {
                            StartIndex = i + 1;
                            found = true;
                        }
                    }

                    found = false;
                    for (int i = recIndex; i < doneProcRecords.Count && found == false; i++)
                    {
                        if (doneProcRecords[i].GuarId != searchGuarId)
                        {
                            EndIndex = i - 1;
                            found = true;
                        }
                    }

                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        procRecords.Add(doneProcRecords[i]);
                    }
                }
            }
            else
            {
                procRecords = GuesProcedureRecord.GetProceduresByGuarAndDate(_connection, GuarId, Date);
            }
            EntityCollection<GuesClaimRecord> todaysClaimCollectionFilter = EntityCollection<GuesClaimRecord>.EmptyCollection();

            // The guarantor's claims of that day come from the database when the today's-claims
            // cache is null. Otherwise they come from a linear filter of that cache by GuarId.
            if (todaysClaims == null)
            {
                todaysClaimCollectionFilter = GuesClaimRecord.SelectClaimsByDateOfClaimAndGrarId(_connection, Date, GuarId);
            }
            else
            {
                foreach (GuesClaimRecord claimRec in todaysClaims)
                {
                    if (claimRec.GuarId == GuarId)
                    {
                        todaysClaimCollectionFilter.Add(claimRec);
                    }
                }
            }

            //if primary claims has already been sent remove that proc

            foreach (GuesClaimRecord todaysclaimrecord in todaysClaimCollectionFilter)
            {
                // Only primary claims can remove a procedure. Secondary claims are looked at only
                // in the inner loop that cancels removals.
                if (todaysclaimrecord.InsType == EClaimInsType.PrimaryDentalClaim)
                {
                    // Walks backward so that RemoveAt(i) never shifts an item that has not been
                    // visited yet.
                    for (int i = procRecords.Count - 1; i >= 0; i--)
                    {
                        bool remove = false;
                        if (procRecords[i].ClaimId == todaysclaimrecord.ClaimId)
                        {
                            // A procedure goes only when its ClaimId matches a primary claim that
                            // is not Deleted. Example: a procedure on claim 7 is removed if claim
                            // 7 is a primary Sent claim, unless another claim of that day has
                            // PrimClaimId 7 and status Deleted or Created.
                            if (todaysclaimrecord.status != EClaimStatus.Deleted)
                            { remove = true; }
                        }

                        if (remove)
                        {
                            // The removal is cancelled when any of today's claims names this claim
                            // as its primary and is Deleted or Created. Such procedures stay in
                            // the result.
                            foreach (GuesClaimRecord nextClaimrec in todaysClaimCollectionFilter)
                            {
                                if (nextClaimrec.PrimClaimId == todaysclaimrecord.ClaimId)
                                {
                                    if (nextClaimrec.status == EClaimStatus.Deleted ||
                                        nextClaimrec.status == EClaimStatus.Created)
                                    {
                                        remove = false;
                                    }
                                }
                            }
                        }
                        
                        if (remove)
                        {
                            procRecords.RemoveAt(i);
                        }
                    }
                }
            }

            return procRecords;
        }

        //Called as factory pattern
        public EntityCollection<GuesProcedureRecord> GetTxProceduresByGuar(int GuarId, int TxCaseId)
        {
            int recIndex = -1;
            EntityCollection<GuesProcedureRecord> TxProcRecords = staticData._TxProcedureRecords;
            GuesProcedureRecord rec = new GuesProcedureRecord();
            int searchGuarId = GuarId;
            EntityCollection<GuesProcedureRecord> procRecords = EntityCollection<GuesProcedureRecord>.EmptyCollection();

            if (TxProcRecords != null)
            {
                rec.GuarId = searchGuarId;
                // Same run-widening search on GuarId over the treatment-plan cache. TxCaseId only
                // matters for the Completed filter below.
                recIndex = TxProcRecords.BinarySearch(rec);

                if (recIndex >= 0 && recIndex < TxProcRecords.Count)
                {
                    int StartIndex = 0;
                    int EndIndex = TxProcRecords.Count - 1;
                    bool found = false;
                    for (int i = recIndex; i >= 0 && found == false; i--)
                    {
                        if (TxProcRecords[i].GuarId != searchGuarId)
                        {
                            StartIndex = i + 1;
                            found = true;
                        }
                    }

                    found = false;
                    for (int i = recIndex; i < TxProcRecords.Count && found == false; i++)
                    {
                        if (TxProcRecords[i].GuarId != searchGuarId)
                        {
                            EndIndex = i - 1;
                            found = true;
                        }
                    }

                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        procRecords.Add(TxProcRecords[i]);
                    }
                }

                // With TxCaseId 0, procedures already completed (charged) are removed on both the
                // cached and the database paths.
                if (TxCaseId == 0)
                {
                    for (int i = procRecords.Count - 1; i >= 0; i--)
                    {
                        if (procRecords[i].ChartStatus == EChartStatus.Completed)
                        {
                            procRecords.RemoveAt(i);
                        }
                    }
                }
            }
            else
            {
                // The database path applies the same Completed filter as the cache path, so
                // TxCaseId 0 gives the same kind of result either way.
                procRecords = GuesProcedureRecord.GetTxByGuar(_connection, GuarId);
                if (TxCaseId == 0)
                {
                    for (int i = procRecords.Count - 1; i >= 0; i--)
                    {
                        if (procRecords[i].ChartStatus == EChartStatus.Completed)
                        {
                            procRecords.RemoveAt(i);
                        }
                    }
                }
            }

            // Sets Date to m_todaysDate on every record returned, whichever path loaded it, which
            // overwrites the date stored on those record objects.
            foreach (GuesProcedureRecord rec1 in procRecords)
            {
                rec1.Date = m_todaysDate;
            }

            return procRecords;
        }

        /// <summary>
        /// Returns every InsTab2 row with this InsTabId by binary search and run widening over the
        /// cache, the same way as Gues_da2RecordSelectByInsId. A loaded cache with no match returns
        /// an empty collection. Only a null cache falls back to the database.
        /// </summary>
        public EntityCollection<InsTab2Record> LoadInsTab2ByInsTabId(int insTabId)
        {
            EntityCollection<InsTab2Record> insTab2Records = staticData._insTab2Records;

            int recIndex = -1;
            InsTab2Record rec = new InsTab2Record();
            int insTabIdSearch = insTabId;

            if (insTab2Records != null)
            {
                rec.InsTabId = insTabIdSearch;
                recIndex = insTab2Records.BinarySearch(rec);

                EntityCollection<InsTab2Record> records = EntityCollection<InsTab2Record>.EmptyCollection();
                if (recIndex >= 0 && recIndex < insTab2Records.Count)
                {
                    int StartIndex = 0;
                    int EndIndex = insTab2Records.Count - 1;
                    bool found = false;
                    for (int i = recIndex; i >= 0 && found == false; i--)
                    {
                        if (insTab2Records[i].InsTabId != insTabIdSearch)
                        {
                            StartIndex = i + 1;
                            found = true;
                        }
                    }

                    found = false;
                    for (int i = recIndex; i < insTab2Records.Count && found == false; i++)
                    {
                        if (insTab2Records[i].InsTabId != insTabIdSearch)
                        {
                            EndIndex = i - 1;
                            found = true;
                        }
                    }

                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        records.Add(insTab2Records[i]);
                    }
                }
                return records;
            }
            else
            {
                return InsTab2Record.LoadInsTab2ByInsTabId(_connection, insTabId);
            }
        }

        /// <summary>
        /// This is a slow query if static data isn't used.
        /// </summary>
        /// <param name="guarId"></param>
        /// <returns></returns>
        public EntityCollection<GuesClaimRecord> GetAllOrphanClaims(PatRecord patRec, int guarId)
        {
            EntityCollection<GuesClaimRecord> sentClaimRecords = staticData._guesClaimSentRecords;

            int recIndex = -1;
            GuesClaimRecord findRec = new GuesClaimRecord();
            EntityCollection<GuesClaimRecord> resultsSentClaimRecords = null;
            EntityCollection<GuesClaimRecord> claimRecords = EntityCollection<GuesClaimRecord>.EmptyCollection();
            int searchGuarId = guarId;

            // The cache path widens the binary-search hit on GuarId, then keeps only this
            // patient's Deleted claims, with no date limit. The database path queries by patient
            // and status within a two-year window.
            if (sentClaimRecords != null)
            {
                findRec.GuarId = searchGuarId;
                recIndex = sentClaimRecords.BinarySearch(findRec);
                resultsSentClaimRecords = EntityCollection<GuesClaimRecord>.EmptyCollection();
                if (recIndex >= 0 && recIndex < sentClaimRecords.Count)
                {
                    int StartIndex = 0;
                    int EndIndex = sentClaimRecords.Count - 1;
                    bool found = false;
                    for (int i = recIndex; i >= 0 && found == false; i--)
                    {
                        if (sentClaimRecords[i].GuarId != searchGuarId)
                        {
                            StartIndex = i + 1;
                            found = true;
                        }
                    }

                    found = false;
                    for (int i = recIndex; i < sentClaimRecords.Count && found == false; i++)
                    {
                        if (sentClaimRecords[i].GuarId != searchGuarId)
                        {
                            EndIndex = i - 1;
                            found = true;
                        }
                    }

                    for (int i = StartIndex; i <= EndIndex; i++)
                    {
                        if (sentClaimRecords[i].PatId == patRec.PatId && sentClaimRecords[i].status == EClaimStatus.Deleted)
                        {
                            resultsSentClaimRecords.Add(sentClaimRecords[i]);
                        }
                    }
                }
            }
            else
            {
                DateTime queryDate = m_todaysDate.AddYears(-2);
                resultsSentClaimRecords = GuesClaimRecord.SelectByPatIdAndStatus(_connection, patRec.PatId, EClaimStatus.Deleted, queryDate);
            }

            // Keeps a claim when the patient has no insured at all and the claim names one.
            // Otherwise keeps a primary claim whose InsuredId differs from the patient's primary,
            // or a secondary claim whose InsuredId differs from the secondary. Example: with
            // patient primary 10 and secondary 0, a primary claim on 12 is kept, a primary claim
            // on 10 is dropped, a secondary claim on 15 is kept, and a secondary claim on 0 is
            // dropped.
            foreach (GuesClaimRecord claim in resultsSentClaimRecords)
            {
                int primInsuredId = patRec.PrInsuredId;
                int secInsuredId = patRec.ScInsuredId;

                if (claim.InsuredId != 0 && primInsuredId == 0 && secInsuredId == 0)
                {
                    claimRecords.Add(claim);
                }
                else if (claim.InsType == EClaimInsType.PrimaryDentalClaim && claim.InsuredId != primInsuredId)
                {
                    claimRecords.Add(claim);
                }
                else if (claim.InsType == EClaimInsType.SecondaryDentalClaim && claim.InsuredId != secInsuredId)
                {
                    claimRecords.Add(claim);
                }
            }

            return claimRecords;
        }

        /// <summary>
        /// Empties this instance's memo of database claim results, so the next
        /// GetClaimRecordsByPatIdAndStatus call for any patient goes back to the database.
        /// </summary>
        public void ClearClaimList()
        {
            if (claimListTuples.Count > 0)
            {
                claimListTuples.Clear();
            }
        }

        /// <summary>
        /// Returns a patient's claims with the given status, searching the cached sent claims and
        /// the claims of that day together.
        /// </summary>
        public EntityCollection<GuesClaimRecord> GetClaimRecordsByPatIdAndStatus(int patId, EClaimStatus status)
        {
            EntityCollection<GuesClaimRecord> sentClaimRecords = staticData._guesClaimSentRecords;

            // When the sent-claims cache is null, the ?. chain yields null, the Count check is
            // false, and the database path is taken. Distinct drops repeats according to
            // GuesClaimRecord's own equality, for a claim found in both caches.
            var CombinedClaims = sentClaimRecords
                ?.Concat(staticData._guesTodaysClaimRecords)
                ?.Where(c => c.PatId == patId && c.status == status)
                ?.Distinct();
            // Zero matches in a loaded cache also fall through to the database path below, unlike
            // the binary-search lookups.
            if (CombinedClaims?.Count() > 0)
            {
                EntityCollection<GuesClaimRecord> combinedResults = EntityCollection<GuesClaimRecord>.EmptyCollection();
                combinedResults.AddRange(CombinedClaims);
                return combinedResults;
            }

            // If the List is Empty or has Nothing in it, query the database for the data
            DateTime queryDate = m_todaysDate.AddYears(-2);
            EntityCollection<GuesClaimRecord> queryResults = null;
            // The memo is keyed by patient id only. Status is not part of the key, and the first
            // result stored for a patient is the one returned on later calls until ClearClaimList
            // runs.
            ClaimIdTuple claimIdTupPatId = claimListTuples.FirstOrDefault(ClaimIdTuple => ClaimIdTuple.ClaimPatId == patId);

            if (claimIdTupPatId == null)
            {
                // Get the Claims from the DB
                queryResults = GuesClaimRecord.SelectByPatIdAndStatus(_connection, patId, status, queryDate);

                // Save the results for future calls
                claimIdTupPatId = new ClaimIdTuple(patId, queryResults);
                claimListTuples.Add(claimIdTupPatId);
            }
            else
            {
                queryResults = claimIdTupPatId.ClaimList;
            }
            return queryResults;
        }

        /// <summary>
        /// Forwards to the claim loader with the sent-claims cache, which is null when the cache is
        /// not loaded. Which source is used is decided by the callee.
        /// </summary>
        public EntityCollection<GuesClaimRecord> GetClaimsByGuarIdAndGreaterThanDate(DateTime DateOfClaim, int GuarId)
        {

            EntityCollection<GuesClaimRecord> sentClaimRecords = staticData._guesClaimSentRecords;

            return GuesClaimRecord.SelectClaimsByGrarIdAndGreaterThanDate(_connection, DateOfClaim, GuarId, sentClaimRecords);
        }

        /// <summary>
        /// Filters cached claim-procedure rows by ClaimId. When there are no rows, or the cache is
        /// not loaded, the rows are read from the database.
        /// </summary>
        public EntityCollection<GuesClaimProcedures> GetClaimProceduresByClaimId(int ClaimId)
        {
            EntityCollection<GuesClaimProcedures> claimProcRecords = staticData._guesClaimProcRecords;
            var queryCollection = claimProcRecords?.Where(c => c.ClaimId == ClaimId);
            if (queryCollection?.Count() > 0)
            {
                EntityCollection<GuesClaimProcedures> results = EntityCollection<GuesClaimProcedures>.EmptyCollection();
                results.AddRange(queryCollection);
                return results;
            }
            return GuesClaimProcedures.SelectByClaimId(_connection, ClaimId);
        }

        /// <summary>
        /// Returns the first cached entry for the claim. If none is found, it builds a new one from
        /// the database through the constructor.
        /// </summary>
        public GuesClaimAndProcedures GetGuesClaimAndProceduresByClaimId(int claimId)
        {
            var queryCollection = staticData._guesClaimAndProcedures?.Where(c => c.ClaimId == claimId);
            if (queryCollection?.Count() > 0)
            {
                return queryCollection.First();
            }
            return new GuesClaimAndProcedures(claimId, _connection);
        }

        /// <summary>
        /// Returns the date fixed at construction, not the current clock time.
        /// </summary>
        public DateTime GetCurrentDate()
        {
            return m_todaysDate;
        }

        /// <summary>
        /// Lists, for every patient in the guarantor's family, each insured slot with its
        /// subscription, party, plan, position and type.
        /// </summary>
        public List<PatInsuredLink> GetAllInsuredLinkedToGuarId(int guarId)
        {
            var queryCollection = staticData._patInsuredLinks?.Where(l => l.GuarantorId == guarId);
            if (queryCollection?.Count() > 0)
            {
                return queryCollection.ToList();
            }
            // The query finds the row whose patid equals guarId, takes every patient with the same
            // famid, and joins each of them to a union of four insured slots. Position is 1 for
            // the primary columns and 2 for the secondary columns. InsType is 0 for
            // priminsuredid/secinsuredid and 1 for primmedinsuredid/secmedinsuredid. A family
            // member with no slots still yields one row, with null insurance columns. The five ?
            // placeholders are each bound to guarId in order.
            return _connection.ExecuteSQLQuerySelect<PatInsuredLink>(@"SELECT patient.guarid, o.patid, ip.subscriptionid as insuredid, ip.inspartyId, ip.planid, ip.position, ip.instype
			FROM admin.Patient
			RIGHT JOIN admin.patient o
			ON o.famid = patient.famid
			LEFT JOIN 
			(SELECT
			  patient.patid as patientid
			  , patient.guarid as guarId
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyId
			  , insured.insplanid as planid
			  , 1 as Position
			  , 0 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.priminsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.priminsuredid != 0
			UNION ALL
			SELECT 
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 2 as Position
			  , 0 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.secinsuredid = insured.insuredid
			WHERE patient.guarid = ? and  patient.secinsuredid != 0
			UNION ALL
			 SELECT
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 1 as Position
			  , 1 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.primmedinsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.primmedinsuredid != 0
			UNION ALL
			 SELECT
			  patient.patid as patientid
			  , patient.guarid as guarid
			  , insured.insuredid as subscriptionId
			  , insured.inspartyid as inspartyid
			  , insured.insplanid as planid
			  , 2 as Position
			  , 1 as InsType
			FROM admin.patient
			LEFT JOIN admin.insured
			ON patient.secmedinsuredid = insured.insuredid
			WHERE patient.guarid = ? and patient.secmedinsuredid != 0) ip
			ON ip.patientid = o.patid
			WHERE patient.patid = ?
			", new SPParamTuple("patid", guarId), new SPParamTuple("patid", guarId), new SPParamTuple("patid", guarId),
                new SPParamTuple("patid", guarId), new SPParamTuple("patid", guarId));
        }

        /// <summary>
        /// When at least one cached carrier matches, only the cached matches are returned, even if
        /// some ids are not in the cache. The database is read only when nothing matches or the
        /// cache is not loaded.
        /// </summary>
        public List<InsCarrierRecord> LoadCarrierRecsByIds(IEnumerable<int> carrierIds)
        {
            var queryCollection = staticData._insCarrierRecords?.Where(r => carrierIds.Contains(r.CarrierId));
            if (queryCollection?.Count() > 0)
            {
                return queryCollection.ToList();
            }
            return InsCarrierRecord.LoadByInsuranceIdList(carrierIds.ToList(), _connection);
        }

        /// <summary>
        /// Returns the guarantor's cached patients. On a miss, it loads them with the cache passed
        /// in and appends what was loaded to the shared cache, so the next call is a cache hit.
        /// </summary>
        public List<PatRecord> GetPatientsByGuarId(int guarId)
        {
            var queryCollection = staticData._patientRecords?.Where(rec => rec.GuarId == guarId);
            if (queryCollection?.Count() > 0)
            {
                return queryCollection.ToList();
            }
            var patRecords = PatRecord.SelectByGuarId(guarId, staticData._patientRecords, Connection);
            if (staticData._patientRecords != null)
            {
                staticData._patientRecords.AddRange(patRecords);
            }
            return patRecords.ToList();
        }

        /// <summary>
        /// Always reads the database. The ids are joined into an IN list, for example [4, 9]
        /// becomes "WHERE insuredid IN (4,9)", and appended to the generated base SELECT for
        /// InsuredRecord.
        /// </summary>
        public List<InsuredRecord> GetInsuredByIds(List<int> insuredIds)
        {
            string commandString = _connection.GenerateBaseSelectStatementStringForAdhocQuery<InsuredRecord>();
            commandString += " WHERE insuredid IN (" + string.Join(",", insuredIds) + ")";
            return _connection.ExecuteSQLQuerySelect<InsuredRecord>(commandString);
        }

        /// <summary>
        /// Runs the named query "PaymentMapRecWithAda.ByCarrier". The parameters go in the order
        /// carrierId, then outOfNetwork, which must match the order of the query's placeholders.
        /// </summary>
        public List<Data.PaymentMapRecWithAda> GetPaymentMapRecsForCarrier(int carrierId, bool outOfNetwork)
        {
            object[] parameters = new object[] { carrierId, outOfNetwork };
            return _connection.GetEntities<Data.PaymentMapRecWithAda>("PaymentMapRecWithAda.ByCarrier", parameters);
        }
    }
}
