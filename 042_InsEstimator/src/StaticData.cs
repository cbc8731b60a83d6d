/*
 * Caches one estimating pass's database result sets in public fields, all of which start as null.
 * fillStaticRecords loads a set only while its field is still null, so a repeated call keeps what
 * is already loaded and refills only the fields that ClearStaticRecords has reset. Most
 * collections are sorted right after loading, and the two-year claim loads use a cutoff two years
 * before today. _claimProcIndices is built from _guesClaimProcRecords, so it can only be filled in
 * the same call as that collection or a later one. ClearStaticRecords calls Clear on each loaded
 * set and then nulls its field, which makes the next fill reload everything.
 */
namespace InsEstimator
{

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Insurance;
    using Rallato.PORep.Insurance;
    using Rallato.PORep.Misc.Guestimate;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    public class StaticData
    {

        public EntityCollection<GuesPatientRecord> _guesPatRecords = null;

        public EntityCollection<Gues_da2Record> _gues_da2Records = null;

        public EntityCollection<InsTab2Record> _insTab2Records = null;
        /// <summary>
        /// Each entry ties a claim id and procedure id to that item's position in
        /// _guesClaimProcRecords after that collection has been sorted.
        /// </summary>
        public List<ClaimProcIndice> _claimProcIndices = null;
        public EntityCollection<GuesProcedureRecord> _todaysProcRecords = null;
        public EntityCollection<GuesProcedureRecord> _TxProcedureRecords = null;

        public EntityCollection<PatRecord> _patientRecords = null;

        public EntityCollection<GuesClaimProcedures> _guesClaimProcRecords = null;

        /// <summary>
        /// Loaded with the two-year cutoff, while _guesTodaysClaimRecords is loaded with today's
        /// date.
        /// </summary>
        public EntityCollection<GuesClaimRecord> _guesClaimSentRecords = null;

        public EntityCollection<GuesClaimRecord> _guesTodaysClaimRecords = null;

        public List<InsCarrierRecord> _insCarrierRecords = null;

        public List<InsuranceMaximum> _insuranceMaximums = null;

        public List<InsuranceDeductible> _insuranceDeductibles = null;

        /// <summary>
        /// One row per patient and insured link, filled by the raw SQL query in fillStaticRecords.
        /// </summary>
        public List<Rallato.Insurance.PatInsuredLink> _patInsuredLinks = null;

        public List<GuesClaimAndProcedures> _guesClaimAndProcedures = null;



        public StaticData()
        {

        }



        /// <summary>
        /// Each block checks its own field, so a set that loaded as null is attempted again on the
        /// next call. Only the blocks from _guesClaimSentRecords onward also skip the load when con
        /// is null.
        /// </summary>
        public void fillStaticRecords(IConnection con)
        {

            // Fill the data sets from the database
            DateTime today = System.DateTime.Today;

            // The same calendar day two years back, shared as the cutoff by the claim-procedure
            // load and the sent-claim load.
            DateTime twoYearsBefore = today.AddYears(-2);

            if (_guesPatRecords == null)
            {
                _guesPatRecords = GuesPatientRecord.LoadAllForPayorIdAndAdaCode(con);
                if (_guesPatRecords != null)
                {
                    _guesPatRecords.Sort();
                }
            }


            if (_gues_da2Records == null)
            {
                _gues_da2Records = EntityCollection<Gues_da2Record>.LoadAll(con);
                if (_gues_da2Records != null)
                {
                    _gues_da2Records.Sort();
                }
            }


            if (_insTab2Records == null)
            {
                _insTab2Records = EntityCollection<InsTab2Record>.LoadAll(con);
                if (_insTab2Records != null)
                {
                    _insTab2Records.Sort();
                }
            }


            if (_todaysProcRecords == null)
            {
                _todaysProcRecords = GuesProcedureRecord.GetTodaysProcedures(con, today);
                if (_todaysProcRecords != null)
                {
                    _todaysProcRecords.Sort();
                }
            }


            if (_TxProcedureRecords == null)
            {
                _TxProcedureRecords = GuesProcedureRecord.GetAllTxProcedures(con);
                if (_TxProcedureRecords != null)
                {
                    _TxProcedureRecords.Sort();
                }
            }


            if (_patientRecords == null)
            {
                _patientRecords = PatRecord.LoadAllInsuredPatients(con);
                if (_patientRecords != null)
                {
                    _patientRecords.Sort();
                }
            }


            if (_guesClaimProcRecords == null)
            {
                // Claim procedures come from the two-year window only.
                _guesClaimProcRecords = GuesClaimProcedures.SelectByGTE_Date(con, twoYearsBefore);
                if (_guesClaimProcRecords != null)
                {
                    _guesClaimProcRecords.Sort();
                    // This loop runs only when the collection was loaded, like the Sort call above
                    // it.
                    foreach (GuesClaimProcedures item in _guesClaimProcRecords)
                    {
                        // The flag is set after Sort, so the sort above ran with each item's flag
                        // as it was loaded, and the indices built below record that order.
                        item.SortByGuarId = true;
                    }
                }
            }

            // Skipped when the claim procedures failed to load, which leaves the field null so a
            // later call can try again.
            if (_claimProcIndices == null && _guesClaimProcRecords != null)
            {
                _claimProcIndices = new List<ClaimProcIndice>();
                int index = 0;
                foreach (GuesClaimProcedures item in _guesClaimProcRecords)
                {
                    ClaimProcIndice r = new ClaimProcIndice();
                    r.claimId = item.ClaimId;
                    r.claimProcId = item.ProcedureId;
                    // The index counts in collection order: the first item gets 0 and the third
                    // gets 2, whatever order the index list is sorted into below.
                    r.index = index;
                    index++;
                    _claimProcIndices.Add(r);
                }
                // Sorting reorders the entries by ClaimProcIndice's own comparison, but each entry
                // keeps the collection position it recorded.
                _claimProcIndices.Sort();
            }

            if(_guesClaimSentRecords == null && con != null)
            {
                _guesClaimSentRecords = GuesClaimRecord.SelectClaimsByGTEDateOfClaim(con, twoYearsBefore);
                if(_guesClaimSentRecords != null)
                {
                    _guesClaimSentRecords.Sort();
                }
            }
            if (_guesTodaysClaimRecords == null && con != null)
            {
                _guesTodaysClaimRecords = GuesClaimRecord.SelectClaimsByDateOfClaim(con, today);
                if (_guesTodaysClaimRecords != null)
                {
                    _guesTodaysClaimRecords.Sort();
                }
            }

            if (_insCarrierRecords == null && con != null)
            {
                // These lists come from GetEntities and, unlike the collections above, are not
                // sorted.
                _insCarrierRecords = con.GetEntities<InsCarrierRecord>();
            }

            if (_insuranceMaximums == null && con != null)
            {
                _insuranceMaximums = con.GetEntities<InsuranceMaximum>();
            }

            if (_insuranceDeductibles == null && con != null)
            {
                _insuranceDeductibles = con.GetEntities<InsuranceDeductible>();
            }

            if (_patInsuredLinks == null && con != null)
            {
                // The LEFT JOIN keeps patients with no insured link, whose insured columns come
                // back null. A patient with two links yields two rows.
                string sql = "SELECT patient.guarid, patient.patid, ip.insuredid, ip.inspartyid, planid, position, instype\r\nFROM admin.patient\r\nLEFT JOIN admin.v_insuredpatients ip\r\nON ip.patientid = patient.patid";
                _patInsuredLinks = con.ExecuteSQLQuerySelect<PatInsuredLink>(sql);
            }

            if (_guesClaimAndProcedures == null && con != null)
            {
                _guesClaimAndProcedures = con.GetEntities<GuesClaimAndProcedures>();
            }

        }



        /// <summary>
        /// Calling Clear before nulling a field also empties that collection for any other code
        /// that still holds a reference to it.
        /// </summary>
        public void ClearStaticRecords()
        {

            if (_guesPatRecords != null)
            {
                _guesPatRecords.Clear();
                _guesPatRecords = null;
            }


            if (_gues_da2Records != null)
            {
                _gues_da2Records.Clear();
                _gues_da2Records = null;
            }


            if (_insTab2Records != null)
            {
                _insTab2Records.Clear();
                _insTab2Records = null;
            }


            if (_claimProcIndices != null)
            {
                _claimProcIndices.Clear();
                _claimProcIndices = null;
            }


            if (_todaysProcRecords != null)
            {
                _todaysProcRecords.Clear();
                _todaysProcRecords = null;
            }


            if (_TxProcedureRecords != null)
            {
                _TxProcedureRecords.Clear();
                _TxProcedureRecords = null;
            }


            if (_patientRecords != null)
            {
                _patientRecords.Clear();
                _patientRecords = null;
            }


            if (_guesClaimProcRecords != null)
            {
                _guesClaimProcRecords.Clear();
                _guesClaimProcRecords = null;
            }


            if (_guesClaimSentRecords != null)
            {
                _guesClaimSentRecords.Clear();
                _guesClaimSentRecords = null;
            }


            if (_guesTodaysClaimRecords != null)
            {
                _guesTodaysClaimRecords.Clear();
                _guesTodaysClaimRecords = null;
            }

            if (_insCarrierRecords != null)
            {
                _insCarrierRecords.Clear();
                _insCarrierRecords = null;
            }

            if (_insuranceMaximums != null)
            {
                _insuranceMaximums.Clear();
                _insuranceMaximums = null;
            }

            if (_insuranceDeductibles != null)
            {
                _insuranceDeductibles.Clear();
                _insuranceDeductibles = null;
            }

            if (_patInsuredLinks != null)
            {
                _patInsuredLinks.Clear();
                _patInsuredLinks = null;
            }

            if (_guesClaimAndProcedures != null)
            {
                _guesClaimAndProcedures.Clear();
                _guesClaimAndProcedures = null;
            }

        }
    }
}
