/*
 * Reads and writes coverage maximums for a carrier, an insured party and a patient, stored in two
 * forms. Non-legacy maximums are a definition row in admin.ins_dedmaxdefinitions plus amount rows
 * in admin.ins_dedmaxamts. Amount rows are keyed by definition id, entity flag, party, patient,
 * year flag and out-of-network flag. Legacy maximums are written to fields on the patient, insured
 * and carrier records, and their lifetime amounts go to amount rows with definition id 0. Add,
 * update and delete take an optional connection, create one when it is null, and check each record
 * for legacy before anything else. Get loads the entities, filters the amount rows and splits the
 * results by year.
 */
#region Namespace References

using Rallato.Persist.Common;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Insurance;
using Rallato.Persist.Core;
using Rallato.PORep.Insurance;
using Rallato.PORep.Misc.Guestimate;

#endregion

namespace InsuranceCoverage.Dao
{
    #region Class Declaration

    /// <summary>
    /// Declares no fields, so each method depends only on its arguments and the connection it is
    /// given or creates.
    /// </summary>
    public class InsuranceCoverageMaximumDao : IInsuranceCoverageMaximumsDao
    {
        #region Add Maximum

        /// <summary>
        /// For each record, either writes the legacy fields and lifetime rows, or finds or creates
        /// a matching definition and inserts its amount rows. An exception stops the loop. Rows
        /// written for earlier records are not undone by this method.
        /// </summary>
        public void AddMaximum(IConnection connection,
                              List<InsPlanCoverageMaximumAmounts> maximumsToAdd,
                              MaximumDeductibleConditions maximumConditions)
        {
            // A caller-supplied connection is used as is. When it is null, a new one is created
            // from Manager and used for every record in the list.
            IConnection con = connection??new Manager().CreateConnection();

            try
            {
                // Loaded once before the loop and extended inside it. A definition created for one
                // record is then found by later records with the same description and plan, so it
                // is not inserted twice.
                var descriptionDefinitions = InsCustDedMaxRec.LoadAllByType(false);

                foreach (InsPlanCoverageMaximumAmounts record in maximumsToAdd)
                {
                    // Legacy records are handled entirely by ProcessLegacyMaximumRecords and
                    // skipped here, so they never get a definition row.
                    bool isLegacyRecord = ProcessLegacyMaximumRecords(maximumConditions, con, record);

                    if (isLegacyRecord)
                        continue;
                    
                    UpdateCustomDeductibleFields(maximumConditions, con, descriptionDefinitions, record);
                }
            }
            catch (Exception exception)
            {
                // Logs the exception to the console, then uses a bare throw so the caller receives
                // the original exception and stack trace.
                Console.WriteLine(@"[E]" + exception);
                throw;
            }
        }

        /// <summary>
        /// Resolves the definition id for one non-legacy record by match or by insert. It then
        /// inserts the in-network and out-of-network required rows and, when a patient is set, the
        /// patient and subscriber met rows.
        /// </summary>
        private void
            UpdateCustomDeductibleFields(MaximumDeductibleConditions maximumConditions,
                                         IConnection con,
                                         List<InsCustDedMaxRec> descriptionDefinitions,
                                         InsPlanCoverageMaximumAmounts record)
        {
            int insertedDedMaxDefId = 0;

            // Two descriptions match when they are equal after Trim and after every asterisk is
            // removed, compared ordinally and so case-sensitively, and the plan ids are equal.
            // Example: " Ortho* " matches "Ortho", but "ortho" does not.
            InsCustDedMaxRec matchingDefinition = descriptionDefinitions.FirstOrDefault(definition =>
                                                                              string
                                                                                 .CompareOrdinal(TrimDescriptionAsterisk(definition.Description.Trim()),
                                                                                                 TrimDescriptionAsterisk(record.Description.Trim())) == 0
                                                                           && definition.Planid ==
                                                                              record.PlanId);

            if (matchingDefinition != null)
            {
                // An existing definition is reused, so no new definition row is written.
                insertedDedMaxDefId = matchingDefinition.DescriptionId;
            }
            else
            {
                // The new definition keeps the record's description untrimmed and with its
                // asterisks. Its deductible-or-maximum value is a cast of the condition's integer
                // flag.
                matchingDefinition = new InsCustDedMaxRec
                                     {
                                          Description = record.Description,
                                          IsDeductible = (EInsDeductible)maximumConditions.DeductibleOrMaximumFlag,
                                          Planid = record.PlanId
                                     };

                // The id is read from the object only after Insert returns true. If Insert returns
                // false, the id stays 0 and the check below throws.
                if (matchingDefinition.Insert())
                {
                    // Added to the cached list so later records in the same AddMaximum call match
                    // this definition instead of inserting another.
                    descriptionDefinitions.Add(matchingDefinition);
                    insertedDedMaxDefId = matchingDefinition.DescriptionId;
                }
            }

            // 0 here means neither a match nor a successful insert produced an id. The
            // DatabaseException is caught, logged and rethrown by AddMaximum, which ends the loop.
            if (insertedDedMaxDefId == 0)
            {
                Console.WriteLine(@"There was a problem getting the identity of the definition: " +
                                  record.Description);
                throw new Rallato.Common.Data.DatabaseException("There was a problem getting the identity of the definition: "
                                           + record.Description);
            }

            // Required rows are written for every non-legacy record, whether or not a patient is
            // set.
            InsertMaximumRequiredColumns(maximumConditions, con, record, insertedDedMaxDefId);

            // Met rows need a patient. A call with PatientId 0 writes only the required rows.
            if (maximumConditions.PatientId != 0)
            {
                // One row carries the patient's individual amounts. The next carries the insured's
                // family amount, with patient id 0.
                InsertMaximumMetColumns(maximumConditions, con, record, insertedDedMaxDefId,
                                        EEntityFlag.Patient);
                InsertMaximumMetColumns(maximumConditions, con, record, insertedDedMaxDefId,
                                        EEntityFlag.Subscriber);
            }
        }

        /// <summary>
        /// Returns true when the record is legacy, after writing any lifetime rows it needs, so the
        /// caller skips the definition path.
        /// </summary>
        private bool ProcessLegacyMaximumRecords(MaximumDeductibleConditions maximumConditions,
                                                 IConnection con,
                                                 InsPlanCoverageMaximumAmounts record)
        {
            if (record.IsLegacy)
            {
                // A lifetime requirement is written only when it is above zero. A zero or negative
                // amount writes nothing for the requirement.
                if (record.IndividualLifetimeRequired > decimal.Zero)
                    InsertLegacyLifetimeRequirement(maximumConditions, con, record);

                // A lifetime met amount needs both a positive amount and a patient, since met rows
                // are keyed by patient.
                if (record.IndividualLifetimeMet > decimal.Zero && maximumConditions.PatientId != 0)
                    InsertLegacyLifetimeMet(maximumConditions, con, record);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every asterisk, wherever it appears. For example "Basic*Max*" becomes
        /// "BasicMax".
        /// </summary>
        private string TrimDescriptionAsterisk(string description)
        {
            return description.Replace("*", "");
        }

        /// <summary>
        /// Writes a legacy lifetime met amount as a patient met row. It inserts with definition id
        /// 0 when no lifetime met row is loaded for the patient, insured and carrier, and otherwise
        /// updates through UPDATEPatientMetColumns.
        /// </summary>
        private void
            InsertLegacyLifetimeMet(MaximumDeductibleConditions maximumConditions,
                                    IConnection con,
                                    InsPlanCoverageMaximumAmounts record)
        {
            // This guard is needed because UpdateLifetimeRecordsForLegacyMaximums calls this
            // method without checking the patient id first.
            if (maximumConditions.PatientId == 0)
                return;

            if (InsuranceMaximum.LoadLifetimeMaximumMetForPatient(maximumConditions.PatientId,
                                                              maximumConditions.InsuredId, maximumConditions.CarrierId,
                                                              con) == null)
                InsertMaximumMetColumns(maximumConditions, con, record, 0,
                                        EEntityFlag.Patient);
            else
                UPDATEPatientMetColumns(maximumConditions, con, record, maximumConditions.CarrierId);
        }

        /// <summary>
        /// Writes a legacy lifetime requirement. It inserts required rows with definition id 0 when
        /// none is loaded for the carrier and network. Otherwise it updates the row matched by
        /// carrier id and the record's definition id.
        /// </summary>
        private void
            InsertLegacyLifetimeRequirement(MaximumDeductibleConditions maximumConditions,
                                            IConnection con,
                                            InsPlanCoverageMaximumAmounts record)
        {
            //Planid is always the id of the carrier when selecting or updating Lifetime requirements.
            if (InsuranceMaximum.LoadLifetimeRequirementForCarrier(maximumConditions.CarrierId,
                                                               maximumConditions.IsOutOfNetwork, con) == null)
                InsertMaximumRequiredColumns(maximumConditions, con, record,
                                             0);
            else
                UpdateRequiredColumns(con, record, maximumConditions.CarrierId);
        }

        /// <summary>
        ///     Creates a record in the ins_dedmaxamts table with the target maximum values that
        ///     are provided by the list of InsPlanCoverageMaximumAmounts.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="record">An InsPlanCoverageMaximumAmounts object holding all data needed to create the record.</param>
        /// <param name="dedMaxDefId">An int representing the ID of the InsCustDedMaxRef record that holds the description.</param>
        /// <param name="entityFlag">An int representing whether this record represents patient or insured maximums.</param>
        private void
            InsertMaximumMetColumns(MaximumDeductibleConditions maximumConditions,
                                    IConnection con,
                                    InsPlanCoverageMaximumAmounts record,
                                    int dedMaxDefId,
                                    EEntityFlag entityFlag)
        {
            // A met row carries only the amounts for its entity. Patient rows hold individual
            // annual and individual lifetime. Insured rows hold family annual. All other amounts
            // are stored as zero. The patient id is set only on patient rows.
            SPParamTuple[] paramTuples =
            {
                new SPParamTuple("planid", maximumConditions.CarrierId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("entityflag", (int)entityFlag),
                new SPParamTuple("inspartyid", maximumConditions.InsuredId),
                new SPParamTuple("patientid",
                                 entityFlag == EEntityFlag.Patient
                                     ? maximumConditions.PatientId
                                     : 0),
                new SPParamTuple("yearflag", record.IsCurrentYear ? 1 : 0),
                new SPParamTuple("indvannualamount",
                                 entityFlag == EEntityFlag.Patient
                                     ? record.IndividualAnnualMet
                                     : decimal.Zero),
                new SPParamTuple("familyannualamount",
                                 entityFlag ==
                                 EEntityFlag.Subscriber
                                     ? record.FamilyAnnualMet
                                     : decimal.Zero),
                new SPParamTuple("indvlifetimeamount",
                                 entityFlag == EEntityFlag.Patient
                                     ? record.IndividualLifetimeMet
                                     : decimal.Zero),
                new SPParamTuple("outofnetworkflag", 0)
            };

            // Writes one row. Unlike the required rows, met rows are never duplicated for the
            // other network.
            con.ExecuteSQLNonQuery(
                                   "INSERT INTO admin.ins_dedmaxamts " +
                                   " (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, " +
                                   "indvannualamount, familyannualamount, indvlifetimeamount, outofnetworkflag) " +
                                   "VALUES (?,?,?,?,?,?,?,?,?,?)", paramTuples);
        }

        /// <summary>
        ///     Creates a record in the ins_dedmaxamts table with the target maximum values that
        ///     are provided by the list of InsPlanCoverageMaximumAmounts.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="record">An InsPlanCoverageMaximumAmounts object holding all data needed to create the record.</param>
        /// <param name="dedMaxDefId">An int representing the ID of the InsCustDedMaxRef record that holds the description.</param>
        private void
            InsertMaximumRequiredColumns(MaximumDeductibleConditions maximumConditions,
                                         IConnection con,
                                         InsPlanCoverageMaximumAmounts record,
                                         int dedMaxDefId)
        {
            // Required rows describe the plan, not a person, so entity flag, insured party and
            // patient are all 0. The amounts are the three required values.
            SPParamTuple[] paramTuples =
            {
                new SPParamTuple("planid", maximumConditions.CarrierId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("entityflag", 0),
                new SPParamTuple("inspartyid", 0),
                new SPParamTuple("patientid", 0),
                new SPParamTuple("yearflag", record.IsCurrentYear ? 1 : 0),
                new SPParamTuple("indvannualamount", record.IndividualAnnualRequired),
                new SPParamTuple("familyannualamount", record.FamilyAnnualRequired),
                new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeRequired),
                new SPParamTuple("outofnetworkflag", record.IsOutOfNetwork ? 1 : 0)
            };

            // The first insert uses the record's own network flag.
            con.ExecuteSQLNonQuery(
                                   "INSERT INTO admin.ins_dedmaxamts " +
                                   " (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, " +
                                   "indvannualamount, familyannualamount, indvlifetimeamount, outofnetworkflag) " +
                                   "VALUES (?,?,?,?,?,?,?,?,?,?)", paramTuples);

            // The same array is changed in place, with only the network flag inverted, so both
            // networks get a row with identical amounts. Example: IsOutOfNetwork false writes a
            // row with flag 0, then a row with flag 1.
            paramTuples.First(paramTuple => paramTuple.Name == "outofnetworkflag").Value =
                record.IsOutOfNetwork ? 0 : 1;
            con.ExecuteSQLNonQuery(
                                   "INSERT INTO admin.ins_dedmaxamts " +
                                   " (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, " +
                                   "indvannualamount, familyannualamount, indvlifetimeamount, outofnetworkflag) " +
                                   "VALUES (?,?,?,?,?,?,?,?,?,?)", paramTuples);
        }

        #endregion

        #region Delete Maximum

        /// <summary>
        /// Removes the amount rows of each non-legacy definition, and then the definition row once
        /// none of its amount rows remain. Records are handled in list order, and a failure stops
        /// the loop after logging and rethrowing.
        /// </summary>
        public void
            DeleteMaximums(IConnection connection, List<InsPlanCoverageMaximumAmounts> maximumsToDelete)
        {
            IConnection con = connection??new Manager().CreateConnection();

            try
            {
                foreach (InsPlanCoverageMaximumAmounts record in maximumsToDelete)
                {
                    // A record with DedMaxDefId 0 has no definition to delete and is skipped
                    // silently, like a legacy record.
                    if (!record.IsLegacy && record.DedMaxDefId != 0) //Legacy deductibles cannot be deleted.
                    {
                        //All records for deleted maximums must be deleted First to maintain
                        //referential integrity.

                        SPParamTuple[] paramTuples = { new SPParamTuple("dedmaxdefid", record.DedMaxDefId) };
                        // Deletes every amount row for the definition across all plans, parties,
                        // patients, years and networks, not only those of the current carrier.
                        con.ExecuteSQLNonQuery("DELETE FROM admin.ins_dedmaxamts WHERE dedmaxdefid = ? ",
                                               paramTuples);

                        // Checked after the amount rows are removed, so the definition row is
                        // deleted only when its count of amount rows reads zero.
                        if (IsMaxDefinitionOrphaned(record.DedMaxDefId, con))
                        {
                            paramTuples = new[]
                            {
                                new SPParamTuple("id", record.DedMaxDefId)
                            };
                            con.ExecuteSQLNonQuery("DELETE FROM admin.ins_dedmaxdefinitions WHERE id = ? ",
                                                   paramTuples);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(@"[E]" + exception);
                throw;
            }
        }

        /// <summary>
        /// Returns true when no amount row refers to the definition id. The scalar COUNT result is
        /// unboxed straight to int.
        /// </summary>
        private bool IsMaxDefinitionOrphaned(int dedMaxDefId, IConnection con)
        {
            int count;

            SPParamTuple[] paramTuples = {new SPParamTuple("dedmaxdefid", dedMaxDefId)};
            count = (int)con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.ins_dedmaxamts WHERE dedmaxdefid = ? ",
                                                   paramTuples);

            return count == 0;
        }

        #endregion

        #region Get Maximum

        /// <summary>
        /// Builds the maximums view for the given carrier, insured and patient. Legacy maximums
        /// come from the entity records and the amount rows with description id 0, and custom
        /// maximums from each definition and its rows. Each appears once per year flag.
        /// </summary>
        public InsuranceMaximumCoverages
            GetMaximums(IConnection connection, MaximumDeductibleConditions maximumConditions)
        {
            IConnection con = connection??new Manager().CreateConnection();

            InsuranceMaximumCoverages maximums = new InsuranceMaximumCoverages();
            List<InsuranceMaximum> rawMaximums = new List<InsuranceMaximum>();

            //Get database objects for maximums.
            InsCarrierRecord insuranceCarrierRecord =
                maximumConditions.CarrierId == 0
                    ? new InsCarrierRecord()
                    : con.GetEntity<InsCarrierRecord>(maximumConditions.CarrierId);

            // GetEntity is called with the ids as given, including 0. The null-conditional
            // comparisons below allow for a missing record.
            InsuredRecord insuredRecord =
                con.GetEntity<InsuredRecord>(maximumConditions.InsuredId);

            PatRecord patientRecord = con.GetEntity<PatRecord>(maximumConditions.PatientId);

            // Secondary when the patient's secondary insured id equals this insured's id,
            // otherwise Primary. If both records are null, both sides are null, compare equal, and
            // give Secondary.
            EInsurancePosition insurancePos = patientRecord?.ScInsuredId == insuredRecord?.InsuredId
                                                  ? EInsurancePosition.Secondary
                                                  : EInsurancePosition.Primary;

            // Keeps only definitions flagged as maximums for the carrier. Where is deferred, so
            // this filter runs again each time customMaxRecords is enumerated below.
            IEnumerable<InsCustDedMaxRec> customMaxRecords =
                    con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId",
                                                      maximumConditions.CarrierId)
                       .Where(rec => rec.IsDeductible == EInsDeductible.Maximum);

            // Starts from the carrier's plan-level rows, those with the Insurance entity flag.
            // AddRange below shows the result is a List that can be extended.
            var customMaxAmountsRecords = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByPlanIdAndEntityFlag",
                                                                                            maximumConditions.CarrierId,
                                                                                            EEntityFlag.Insurance);

            // With an insured set, that insured's own rows are added. They are later narrowed to
            // that insured by the party filter.
            if (maximumConditions.InsuredId != 0)
            {
                var insCarrierCustomMaxAmountsRecords =
                    con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByInsuredId",
                                                                      maximumConditions.InsuredId);

                customMaxAmountsRecords.AddRange(insCarrierCustomMaxAmountsRecords);
            }

            // First filter: keep rows tied to a maximum definition of this carrier, or with
            // description id 0, which feeds the legacy maximum. Second filter: decide by party.
            customMaxAmountsRecords = customMaxAmountsRecords.Where(
                                                                    rec => customMaxRecords.Any(customRec =>
                                                                                   rec.DescriptionId ==
                                                                                   customRec.DescriptionId) ||
                                                                           rec.DescriptionId == 0
                                                                )
                                                             .Where(
                                                                    rec =>
                                                                    {
                                                                        // Plan-level rows pass regardless of insured or
                                                                        // patient.
                                                                        if (rec.EntityFlag ==
                                                                            EEntityFlag.Insurance)
                                                                            return true;

                                                                        // With no insured, rows are matched by patient. With
                                                                        // neither insured nor patient, every remaining row
                                                                        // passes.
                                                                        if (maximumConditions.InsuredId == 0)
                                                                        {
                                                                            if (maximumConditions.PatientId == 0)
                                                                                return true;

                                                                            return rec.PatientId ==
                                                                                   maximumConditions.PatientId;
                                                                        }

                                                                        // With an insured set, any row of that insured
                                                                        // passes, for every patient under it, because the
                                                                        // patient id is not compared here.
                                                                        return rec.InsuredId ==
                                                                               maximumConditions.InsuredId;
                                                                    })
                                                             .ToList();

            //Create maximums for each combination of year and network flags for legacy maximums.
            EInsOutOfNetworkFlag outOfNetworkFlag = maximumConditions.IsOutOfNetwork
                                                        ? EInsOutOfNetworkFlag.True
                                                        : EInsOutOfNetworkFlag.False;

            // Each year yields one legacy maximum plus one per custom definition with a non-zero
            // id. Example: three such definitions give (1 + 3) × 2 = 8 entries.
            EInsYearFlag[] yearFlags = { EInsYearFlag.CurrentYear, EInsYearFlag.PreviousYear };
            foreach (EInsYearFlag yearFlag in yearFlags)
            {
                // The same rows are selected for both years. The year flag is passed to the
                // constructor alongside them.
                var dedMaxAmountsForLegacy =
                        customMaxAmountsRecords.Where(rec => rec.DescriptionId == 0).ToList();

                // The legacy maximum is built from the entity records, the position and the rows
                // with description id 0.
                rawMaximums.Add(new InsuranceMaximum(insuranceCarrierRecord, insuredRecord, patientRecord,
                                                     insurancePos, outOfNetworkFlag, yearFlag, dedMaxAmountsForLegacy));

                //Create maximums for the custom definitions for each combination of year and network flags.
                if (customMaxRecords.Count() > 0)
                {
                    // Definitions with description id 0 are excluded here because id 0 is reserved
                    // for the legacy maximum built above.
                    foreach (InsCustDedMaxRec customRec in customMaxRecords.Where(rec => rec.DescriptionId != 0))
                    {
                        // Selects the rows for this definition. A definition with no rows still
                        // produces a maximum, given an empty list.
                        List<InsPlanCustomDedMaxAmountsRecord>
                            amountsRecords = customMaxAmountsRecords?.Where(rec => rec.DescriptionId ==
                                                                                   customRec.DescriptionId)
                                                                     .ToList();

                        // This constructor takes the year flag before the network flag, the
                        // reverse of the legacy constructor above.
                        rawMaximums.Add(new InsuranceMaximum(customRec, amountsRecords, yearFlag, outOfNetworkFlag));
                    }
                }
            }

            // Splits the converted list by IsCurrentYear, keeping the build order within each
            // year.
            List<InsPlanCoverageMaximumAmounts> maximumsToSend = ConvertMaximums(rawMaximums);
            maximums.CurrentYearMaximums = maximumsToSend.Where(maximum => maximum.IsCurrentYear)
                                                         .ToList();
            maximums.PreviousYearMaximums = maximumsToSend.Where(maximum => !maximum.IsCurrentYear)
                                                          .ToList();

            return maximums;
        }

        /// <summary>
        ///     Converts a list of InsuranceMaximum Models to a list of InsurancePlanCoverageMaximumsAmounts objects that
        ///     can be handled by the views.
        /// </summary>
        /// <param name="rawMaximums">A list of InsuranceMaximum objects loaded out of the database.</param>
        /// <returns>A list of InsPlanCoverageMaximumsAmounts objects.</returns>
        private List<InsPlanCoverageMaximumAmounts>
            ConvertMaximums(List<InsuranceMaximum> rawMaximums)
        {
            // Converts one to one, in input order, so the year split in GetMaximums keeps the
            // build order.
            List<InsPlanCoverageMaximumAmounts> amounts = new List<InsPlanCoverageMaximumAmounts>();

            foreach (InsuranceMaximum maximum in rawMaximums)
            {
                amounts.Add(new InsPlanCoverageMaximumAmounts(maximum));
            }

            return amounts;
        }

        #endregion

        #region Update Maximum

        /// <summary>
        /// Saves edited maximums. Legacy records go to entity fields. Other records get their
        /// definition id resolved if it is 0, the definition renamed for the current year, their
        /// required row updated and, with a patient, their met rows upserted.
        /// </summary>
        public void
            UpdateMaximums(IConnection connection,
                     List<InsPlanCoverageMaximumAmounts>
                         maximumsToUpdate, MaximumDeductibleConditions maximumConditions)
        {
            IConnection con=connection??new Manager().CreateConnection();

            try
            {
                foreach (InsPlanCoverageMaximumAmounts record in maximumsToUpdate)
                {
                    // Legacy records are written to the patient, insured and carrier records and
                    // then skipped.
                    bool isLegacyRecord = UpdateLegacyMaximums(maximumConditions, con, record);

                    if (isLegacyRecord)
                        continue;

                    int planId;

                    // Permanent maximum definitions are stored under plan id 0 rather than the carrier id.
                    if (record.IsPermanent)
                    {
                        planId = 0;
                    }
                    else
                    {
                        planId = maximumConditions.CarrierId;
                    }

                    // planId matters only when the record has no definition id yet. The amount
                    // rows below are always keyed by the carrier id.
                    GetUpdatedDedMaxDefId(con, record, planId);

                    // Still 0 after the lookup means no definition matched the description,
                    // maximum flag and plan id. The thrown exception ends the loop through
                    // UpdateMaximums' catch.
                    if (record.DedMaxDefId == 0)
                    {
                        Console.WriteLine(@"There was a problem getting the identity of the definition: " +
                                          record.Description);
                        throw new Rallato.Common.Data.DatabaseException("There was a problem getting the identity of the definition: "
                                                   + record.Description);
                    }

                    // Only current-year records rename the definition, so a previous-year record
                    // never changes the shared description.
                    if (record.IsCurrentYear)
                        UpdateInsDedMaxDefinitions(con, record);

                    // Updates only the row for the record's own network flag. The opposite-network
                    // row written at insert time keeps its amounts. An UPDATE that matches no row
                    // changes nothing, and no insert follows.
                    UpdateRequiredColumns(con, record, maximumConditions.CarrierId);

                    // Tests the record's own PatientId, while the met rows themselves are keyed by
                    // the patient and insured in the conditions.
                    if (record.PatientId != 0)
                    {
                        UPDATEPatientMetColumns(maximumConditions, con, record, maximumConditions.CarrierId);
                        UpdateFamilyMetColumns(maximumConditions, con, record, maximumConditions.CarrierId);
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(@"[E]" + exception);
                throw;
            }
        }

        /// <summary>
        /// For a legacy record, loads the patient, the insured that matches the conditions and the
        /// carrier. It copies the edited amounts into their fields, saves all three and, for the
        /// current year, writes the lifetime rows. Returns true so the caller skips the definition
        /// path.
        /// </summary>
        private bool
            UpdateLegacyMaximums(MaximumDeductibleConditions maximumConditions,
                                 IConnection con,
                                 InsPlanCoverageMaximumAmounts record)
        {
            if (record.IsLegacy)
            {
                PatRecord patientRecord = new PatRecord(maximumConditions.PatientId, con);
                bool isSecondary = false;

                // The patient's primary insured is tried first. When it differs from the insured
                // in the conditions, the secondary insured is loaded and the patient's secondary
                // fields are targeted.
                InsuredRecord insuredRecord = new InsuredRecord(patientRecord.PrInsuredId, con);

                if (insuredRecord.InsuredId != maximumConditions.InsuredId)
                {
                    isSecondary = true;
                    insuredRecord = new InsuredRecord(patientRecord.ScInsuredId, con);
                }

                InsCarrierRecord insuranceCarrierRecord =
                    new InsCarrierRecord(maximumConditions.CarrierId, (Connection)con);

                // Fields are set in memory first, then the three Update calls below write them in
                // patient, insured, carrier order.
                UpdatePatientRecord(record, isSecondary, patientRecord);
                UpdateInsuredRecord(record, insuredRecord);
                UpdateCarrierRecord(record, insuranceCarrierRecord);

                patientRecord.Update(con);
                insuredRecord.Update(con);
                insuranceCarrierRecord.Update(con);

                // Lifetime amounts have no previous-year form here, so only current-year records
                // write them.
                if (record.IsCurrentYear)
                    UpdateLifetimeRecordsForLegacyMaximums(record, maximumConditions, con);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the definition id by exact description, maximum flag 0 and plan id, but only
        /// when the record has none. It writes the result back into the caller's record. A null
        /// scalar, meaning no matching row, becomes 0.
        /// </summary>
        private void
            GetUpdatedDedMaxDefId(IConnection con,
                              InsPlanCoverageMaximumAmounts record,
                              int planId)
        {
            if (record.DedMaxDefId == 0)
            {
                SPParamTuple[] paramTuples =
                {
                    new SPParamTuple("description", record.Description),
                    new SPParamTuple("isdeductible", 0),
                    new SPParamTuple("planid", planId)
                };

                record.DedMaxDefId = ((int?)con.ExecuteSQLScalarQuery(
                                                                    "SELECT id FROM admin.ins_dedmaxdefinitions WHERE description = ? AND isdeductible = ? AND planid = ?",
                                                                    paramTuples)).GetValueOrDefault();
            }
        }

        /// <summary>
        /// Both lifetime writes run unconditionally, unlike the add path, which checks for positive
        /// amounts. A zero amount is still written, and the met write still needs a patient id.
        /// </summary>
        private void
            UpdateLifetimeRecordsForLegacyMaximums(InsPlanCoverageMaximumAmounts record,
                                                   MaximumDeductibleConditions conditions,
                                                   IConnection con)
        {
            InsertLegacyLifetimeRequirement(conditions, con, record);

            InsertLegacyLifetimeMet(conditions, con, record);
        }

        /// <summary>
        /// Renames the definition by id. Every amount row keeps pointing at the same definition.
        /// </summary>
        private static void
            UpdateInsDedMaxDefinitions(IConnection con, InsPlanCoverageMaximumAmounts record)
        {
            SPParamTuple[] paramTuples;
            paramTuples = new[]
                          {
                              new SPParamTuple("description", record.Description),
                              new SPParamTuple("id", record.DedMaxDefId)
                          };
            con.ExecuteSQLNonQuery(
                                   "UPDATE admin.ins_dedmaxdefinitions SET description = ? WHERE id = ? ",
                                   paramTuples);
        }

        private static void
            UpdateRequiredColumns(IConnection con, InsPlanCoverageMaximumAmounts record, int planId)
        {
            // Tuples are listed in the order of the ? marks in the statement below, with the three
            // SET values first. Keep that order when adding columns.
            SPParamTuple[] paramTuples =
            {
                new SPParamTuple("indvannualamount", record.IndividualAnnualRequired),
                new SPParamTuple("familyannualamount", record.FamilyAnnualRequired),
                new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeRequired),
                new SPParamTuple("planid", planId),
                new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                new SPParamTuple("entityflag", 0),
                new SPParamTuple("inspartyid", 0),
                new SPParamTuple("patientid", 0),
                new SPParamTuple("yearflag", record.IsCurrentYear),
                new SPParamTuple("outofnetworkflag", record.IsOutOfNetwork ? 1 : 0)
            };
            con.ExecuteSQLNonQuery(
                                   "UPDATE admin.ins_dedmaxamts " +
                                   " SET indvannualamount = ?, familyannualamount = ?, indvlifetimeamount = ? " +
                                   "WHERE planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? " +
                                   "AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?", paramTuples);
        }

        /// <summary>
        ///     Checks to see if the patient columns exist in the ins_dedmaxamts table that need to be updated.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="planId">An int representing the ID of the InsCarrier the maximums belong to.</param>
        /// <returns>True if the patient columns are missing, otherwise False.</returns>
        private bool
            ArePatMetColumnsMissing(MaximumDeductibleConditions maximumConditions,
                                    IConnection con,
                                    int planId,
                                    int dedMaxDefId,
                                    bool isCurrentYear)
        {
            int count = 0;

            // Looks only at in-network patient rows, because met rows are always inserted with
            // outofnetworkflag 0.
            SPParamTuple[] paramTuples =
            {
                new SPParamTuple("entityflag", (int)EEntityFlag.Patient),
                new SPParamTuple("inspartyid", maximumConditions.InsuredId),
                new SPParamTuple("planid", planId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("patientid", maximumConditions.PatientId),
                new SPParamTuple("yearflag", isCurrentYear),
                new SPParamTuple("outofnetworkflag", 0)
            };

            // A count of zero means the row is missing, and UPDATEPatientMetColumns inserts it
            // instead of updating.
            count = (int)con.ExecuteSQLScalarQuery(
                                                   "SELECT COUNT(patientid) FROM admin.ins_dedmaxamts " +
                                                   "WHERE entityflag = ? AND inspartyid = ? AND planid = ? AND dedmaxdefid = ? AND " +
                                                   "patientid = ? AND yearflag = ? AND outofnetworkflag = ?", paramTuples);

            return count == 0;
        }

        /// <summary>
        ///     Checks to see if the family columns exist in the ins_dedmaxamts table that need to be updated.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="planId">An int representing the ID of the InsCarrier the maximums belong to.</param>
        /// <returns>True if the family columns are missing, otherwise False.</returns>
        private bool
            AreFamilyMetColumnsMissing(MaximumDeductibleConditions maximumConditions, 
                                       IConnection con,
                                       int planId,
                                       int dedMaxDefId, bool isCurrentYear)
        {
            int count = 0;

            // Family rows are keyed by the insured with patient id 0, matching how
            // InsertMaximumMetColumns writes subscriber rows.
            SPParamTuple[] paramTuples =
            {
                new SPParamTuple("entityflag", (int)EEntityFlag.Subscriber),
                new SPParamTuple("inspartyid", maximumConditions.InsuredId),
                new SPParamTuple("planid", planId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("patientid", 0),
                new SPParamTuple("yearflag", isCurrentYear),
                new SPParamTuple("outofnetworkflag", 0)
            };

            count = (int)con.ExecuteSQLScalarQuery(
                                                   "SELECT COUNT(inspartyid) FROM admin.ins_dedmaxamts " +
                                                   "WHERE entityflag = ? AND inspartyid = ? AND planid = ? AND dedmaxdefid = ? AND " +
                                                   "patientid = ? AND yearflag = ? AND outofnetworkflag = ?", paramTuples);

            return count == 0;
        }

        /// <summary>
        ///     Updates the Maximum_Met columns in the ins_dedmaxamts table with the target maximum values
        ///     that are provided by the list of InsPlanCoverageMaximumAmounts.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="record">An InsPlanCoverageMaximumAmounts object holding all data needed to create the record.</param>
        /// <param name="planId">An int representing the ID of the InsCarrier the maximums belong to.</param>
        private void
            UPDATEPatientMetColumns(MaximumDeductibleConditions maximumConditions, 
                                    IConnection con,
                                    InsPlanCoverageMaximumAmounts record,
                                    int planId)
        {
            // Upsert for the patient met row: check for the row, then insert or update. Both
            // branches key on the conditions' insured and patient and on the record's definition
            // id.
            bool rowCountIsZero = ArePatMetColumnsMissing(maximumConditions, con, planId, record.DedMaxDefId,
                                                          record.IsCurrentYear);

            if (rowCountIsZero)
            {
                InsertMaximumMetColumns(maximumConditions, con, record,
                                        record.DedMaxDefId, EEntityFlag.Patient);
            }
            else
            {
                // Family amount is forced to 0 on the patient row, matching what the insert
                // writes. Patient rows hold only individual amounts.
                SPParamTuple[] paramTuples =
                {
                    new SPParamTuple("indvannualamount", record.IndividualAnnualMet),
                    new SPParamTuple("familyannualamount", 0),
                    new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeMet),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                    new SPParamTuple("entityflag", (int)EEntityFlag.Patient),
                    new SPParamTuple("inspartyid", maximumConditions.InsuredId),
                    new SPParamTuple("patientid", maximumConditions.PatientId),
                    new SPParamTuple("yearflag", record.IsCurrentYear),
                    new SPParamTuple("outofnetworkflag", 0)
                };
                con.ExecuteSQLNonQuery(
                                       "UPDATE admin.ins_dedmaxamts " +
                                       " SET indvannualamount = ?, familyannualamount = ?, indvlifetimeamount = ? " +
                                       "WHERE planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? " +
                                       "AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?", paramTuples);
            }
        }

        /// <summary>
        ///     Updates the Maximum_Met columns in the ins_dedmaxamts table with the target maximum values
        ///     that are provided by the list of InsPlanCoverageMaximumAmounts.
        /// </summary>
        /// <param name="con">A Rallato.Persist.Common.IConnection object that will be used to send queries to the database.</param>
        /// <param name="record">An InsPlanCoverageMaximumAmounts object holding all data needed to create the record.</param>
        /// <param name="planId">An int presenting the ID of the InsCarrier the maximums belong to.</param>
        private void
            UpdateFamilyMetColumns(MaximumDeductibleConditions maximumConditions,
                                   IConnection con,
                                   InsPlanCoverageMaximumAmounts record,
                                   int planId)
        {
            // Upsert for the family met row, keyed by insured with patient id 0.
            bool rowCountIsZero = AreFamilyMetColumnsMissing(maximumConditions, con, planId, record.DedMaxDefId,
                                                             record.IsCurrentYear);

            if (rowCountIsZero)
            {
                InsertMaximumMetColumns(maximumConditions, con, record,
                                        record.DedMaxDefId, EEntityFlag.Subscriber);
            }
            else
            {
                // Only the annual columns are set. The individual lifetime amount on an existing
                // family row is left unchanged.
                SPParamTuple[] paramTuples =
                {
                    new SPParamTuple("indvannualamount", 0),
                    new SPParamTuple("familyannualamount", record.FamilyAnnualMet),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                    new SPParamTuple("entityflag", (int)EEntityFlag.Subscriber),
                    new SPParamTuple("inspartyid", maximumConditions.InsuredId),
                    new SPParamTuple("patientid", 0),
                    new SPParamTuple("yearflag", record.IsCurrentYear),
                    new SPParamTuple("outofnetworkflag", 0)
                };
                con.ExecuteSQLNonQuery(
                                       "UPDATE admin.ins_dedmaxamts " +
                                       " SET indvannualamount = ?, familyannualamount = ? " +
                                       "WHERE planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? " +
                                       "AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?", paramTuples);
            }
        }

        /// <summary>
        /// Legacy plan maxima live on the carrier: the individual and family annual required
        /// amounts map to the per-person and per-family fields.
        /// </summary>
        private void
            UpdateCarrierRecord(InsPlanCoverageMaximumAmounts record,
                                InsCarrierRecord carrierRecord)
        {
            carrierRecord.MaxCovPerson = record.IndividualAnnualRequired;
            carrierRecord.MaxCovFamily = record.FamilyAnnualRequired;
        }

        private void
            UpdateInsuredRecord(InsPlanCoverageMaximumAmounts record,
                                InsuredRecord insuredRecord)
        {
            // The year flag selects the field: the current year writes FamilyBenefits, and the
            // previous year writes FamBenefitsLastYr.
            if (record.IsCurrentYear)
            {
                insuredRecord.FamilyBenefits = record.FamilyAnnualMet;
            }
            else
            {
                insuredRecord.FamBenefitsLastYr = record.FamilyAnnualMet;
            }
        }

        private void
            UpdatePatientRecord(InsPlanCoverageMaximumAmounts record,
                                bool isSecondary,
                                PatRecord patRecord)
        {
            // Four cases from year and position. Current secondary sets ScBenefits, current
            // primary sets PrBenefits, previous secondary sets ScBenefitsLastYr, and previous
            // primary sets PrBenefitsLastYr.
            if (record.IsCurrentYear && isSecondary)
            {
                patRecord.ScBenefits = record.IndividualAnnualMet;
            }
            else if (record.IsCurrentYear && !isSecondary)
            {
                patRecord.PrBenefits = record.IndividualAnnualMet;
            }
            else if (!record.IsCurrentYear && isSecondary)
            {
                patRecord.ScBenefitsLastYr = record.IndividualAnnualMet;
            }
            else
            {
                patRecord.PrBenefitsLastYr = record.IndividualAnnualMet;
            }
        }

        #endregion
    }

    #endregion
}
