/*
 * Reads and writes deductible definitions and amounts for an insurance plan, its insured and a
 * patient, using the admin.ins_dedmaxdefinitions and admin.ins_dedmaxamts tables together with the
 * carrier, insured and patient records. GetDeductibles builds, for the current and the previous
 * year, the three built-in deductible types with any custom default amounts applied, plus one
 * entry per custom deductible definition, and returns them split by year. AddDeductible,
 * UpdateDeductible and DeleteDeductibles take the same InsPlanCoverageDeductibleAmounts shape
 * back: non-legacy rows go through definition lookup or creation and amount-row inserts, updates
 * or deletes. UpdateDeductible writes legacy rows into fields of PatRecord, InsuredRecord and
 * InsCarrierRecord instead. Each public method uses the given connection or creates one when it is
 * null, and the write methods print any exception to the console before rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Data;
using Rallato.Common.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Insurance;
using Rallato.PORep.Misc.Guestimate;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using IConnection = Rallato.Persist.Common.IConnection;
namespace InsuranceCoverage.Dao
{
    /// <summary>
    /// Holds no fields, so every call works only from its arguments and the database reached
    /// through the connection.
    /// </summary>
    public class InsuranceCoverageDeductibleDao : IInsuranceCoverageDeductibleDao
    {
        /// <summary>
        /// Loads the carrier, insured and patient, collects the custom deductible definitions and
        /// amounts that apply to them, then builds one InsuranceDeductible per year and type before
        /// converting and splitting the results by year.
        /// </summary>
        public InsuranceDeductibleCoverages GetDeductibles(IConnection connection, MaximumDeductibleConditions deductiblesConditions)
        {
            // A null connection is replaced with a newly created one, so callers may pass null.
            IConnection con = connection ?? new Manager().CreateConnection();
            InsuranceDeductibleCoverages result = new InsuranceDeductibleCoverages();
            List<InsuranceDeductible> insuranceDeductibles = new List<InsuranceDeductible>();
            // A carrier id of zero skips the lookup and uses an empty carrier record, so the
            // built-in deductibles are still produced.
            var insCarrier = deductiblesConditions.CarrierId != 0 ? con.GetEntity<InsCarrierRecord>(deductiblesConditions.CarrierId) : new InsCarrierRecord();
            var insured = con.GetEntity<InsuredRecord>(deductiblesConditions.InsuredId);
            var patient = con.GetEntity<PatRecord>(deductiblesConditions.PatientId);
            // Position is Secondary when the patient's ScInsuredId equals the insured's InsuredId.
            // If both the patient and the insured are null, the two nulls compare equal and
            // Secondary is chosen as well.
            var position = patient?.ScInsuredId == insured?.InsuredId
                ? EInsurancePosition.Secondary
                : EInsurancePosition.Primary;

            // Only definitions flagged as deductibles are kept. The Where is deferred, so the
            // filter is applied to the loaded list again each time customDedIds is enumerated
            // below.
            var customDedIds = con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId", deductiblesConditions.CarrierId)
                .Where(rec => rec.IsDeductible == EInsDeductible.Deductible);

            // Plan-level amount rows for the carrier come first. The order matters later, because
            // the first matching row supplies the default amounts for a built-in type.
            var customAmounts = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByPlanIdAndEntityFlag", new object[] { deductiblesConditions.CarrierId, EEntityFlag.Promary });

            if (deductiblesConditions.InsuredId != 0)
            {
                // Rows stored against the insured are appended after the plan-level rows, so they
                // never take precedence over a plan-level row in
                // ApplyCustomDefaultDeductibleAmountsIfApplicable.
                var insuredAmounts = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByInsuredId", deductiblesConditions.InsuredId);
                customAmounts.AddRange(insuredAmounts);
            }

            // Keeps rows that belong to one of the loaded custom definitions and are either
            // plan-level or tied to the requested entity. When an insured is given, the row's
            // InsuredId must match. When no insured is given, the row passes if no patient was
            // requested or its PatientId matches. For example, with InsuredId 0 and PatientId 0,
            // every loaded row whose DescriptionId matches a definition survives.
            customAmounts = customAmounts.Where(rec =>
                customDedIds.Any(customRec => rec.DescriptionId == customRec.DescriptionId) &&
                (rec.EntityFlag == EEntityFlag.Promary ||
                 (deductiblesConditions.InsuredId != 0
                     ? rec.InsuredId == deductiblesConditions.InsuredId
                     : deductiblesConditions.PatientId == 0 || rec.PatientId == deductiblesConditions.PatientId))
            ).ToList();

            var oonFlag = deductiblesConditions.IsOutOfNetwork ? EInsOutOfNetworkFlag.True : EInsOutOfNetworkFlag.False;
            // The nested loops emit entries year by year. With two custom definitions, each year
            // yields 3 built-in plus 2 custom entries, 10 in total.
            var yearFlags = new[] { EInsYearFlag.CurrentYear, EInsYearFlag.PreviousYear };
            var deductibleTypes = new[] { EDeductibleType.Standard, EDeductibleType.Preventive, EDeductibleType.Other };

            foreach (var yearFlag in yearFlags)
            {
                foreach (var deductibleType in deductibleTypes)
                {
                    var deductible = new InsuranceDeductible(insCarrier, deductibleType, insured, patient, position, oonFlag, yearFlag);
                    // Built-in types are overridden only by amounts whose DescriptionId equals the
                    // converted type id. Because customAmounts was already restricted to custom
                    // definition ids, an override applies only when such a definition exists.
                    ApplyCustomDefaultDeductibleAmountsIfApplicable(customAmounts, oonFlag, deductibleType, deductible);
                    insuranceDeductibles.Add(deductible);
                }

                if (customDedIds.Count() > 0)
                    foreach (var customRec in customDedIds)
                    {
                        // Each custom entry receives every surviving amount row for its
                        // definition, whatever its entity or out-of-network flag. Choosing among
                        // them is left to the InsuranceDeductible constructor.
                        var customAmountsPerDefinition = customAmounts.Where(rec => rec.DescriptionId == customRec.DescriptionId).ToList();
                        insuranceDeductibles.Add(new InsuranceDeductible(customRec, customAmountsPerDefinition, yearFlag, oonFlag));
                    }
            }
            // Conversion keeps list order, so each year's list keeps the built-in-then-custom
            // ordering from the loops.
            var results = ConvertDeductibles(insuranceDeductibles);
            result.CurrentYearDeductibles = results.Where(deductible => deductible.IsCurrentYear).ToList();
            result.PreviousYearDeductibles = results.Where(deductible => !deductible.IsCurrentYear).ToList();

            return result;
        }

        /// <summary>
        /// Copies the family annual, individual annual and individual lifetime amounts from the
        /// first matching record onto the deductible. When nothing matches, the constructor's
        /// amounts stay as they were.
        /// </summary>
        private static void ApplyCustomDefaultDeductibleAmountsIfApplicable(List<InsPlanCustomDedMaxAmountsRecord> customAmountsRecords, EInsOutOfNetworkFlag oonFlag, EDeductibleType deductibleType, InsuranceDeductible deductible)
        {
            var defaultCustomDeductibleResults = GetDefaultCustomAmounts(customAmountsRecords, oonFlag, deductibleType);
            if (defaultCustomDeductibleResults.Count > 0)
            {
                deductible.Familyannualamount = defaultCustomDeductibleResults[0].FamilyAnnualAmount;
                deductible.Indvannualamount = defaultCustomDeductibleResults[0].IndvAnnualAmount;
                deductible.Indivlifetimeamount = defaultCustomDeductibleResults[0].IndvLifetimeAmount;
            }
        }
        /// <summary>
        /// A record matches when its DescriptionId equals the database id of the deductible type
        /// and its out-of-network flag equals the requested one.
        /// </summary>
        private static List<InsPlanCustomDedMaxAmountsRecord> GetDefaultCustomAmounts(List<InsPlanCustomDedMaxAmountsRecord> customAmountsRecords, EInsOutOfNetworkFlag oonFlag, EDeductibleType deductibleType)
        {
            return customAmountsRecords.Where(amount => amount.DescriptionId == ConvertEDeductibleTypeToDatabaseDeductibleType(deductibleType) && amount.OutOfNetworkFlag == oonFlag).ToList();
        }

        /// <summary>
        /// Maps the enum to a database description id by adding one to its underlying value, so a
        /// type whose value is 0 maps to id 1.
        /// </summary>
        private static int ConvertEDeductibleTypeToDatabaseDeductibleType(EDeductibleType deductibleType)
        {
            return (byte)deductibleType + 1;
        }

        /// <summary>
        /// Wraps each raw deductible one to one, keeping order, in the amounts shape returned to
        /// callers.
        /// </summary>
        private List<InsPlanCoverageDeductibleAmounts> ConvertDeductibles(List<InsuranceDeductible> rawDeductibles)
        {
            var resultingDeductibles = new List<InsPlanCoverageDeductibleAmounts>();
            foreach (var deductible in rawDeductibles) resultingDeductibles.Add(new InsPlanCoverageDeductibleAmounts(deductible));

            return resultingDeductibles;
        }

        /// <summary>
        /// Persists new deductible rows. Each non-legacy record gets a definition, found or
        /// created, then plan-level required-amount rows and, when a patient is given, patient and
        /// family met rows.
        /// </summary>
        public void AddDeductible(
            IConnection connection,
            List<InsPlanCoverageDeductibleAmounts> deductiblesToAdd,
            MaximumDeductibleConditions deductiblesConditions
        )
        {
            var con = connection ?? new Manager().CreateConnection();
            try
            {
                // The definition list is loaded once and shared across the loop.
                // ProcessDeductibleRecord appends newly inserted definitions to it, so a repeated
                // description later in the same batch reuses the new id instead of inserting
                // again.
                var descriptionDefinitions = InsCustDedMaxRec.LoadAllByType(true);

                foreach (var record in deductiblesToAdd)
                {
                    // Legacy records are skipped here and are not written by this method.
                    if (record.IsLegacy) continue;
                    {
                        ProcessDeductibleRecord(deductiblesConditions, con, descriptionDefinitions, record);
                    }
                }
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace after
                // logging.
                Console.WriteLine(@"[E]" + ex);
                throw;
            }
        }

        /// <summary>
        /// Resolves or creates the definition id for one record, then inserts the amount rows that
        /// reference it. It must run before any amount insert, because every amount row needs that
        /// id.
        /// </summary>
        private void ProcessDeductibleRecord(MaximumDeductibleConditions deductiblesConditions, IConnection con, List<InsCustDedMaxRec> descriptionDefinitions, InsPlanCoverageDeductibleAmounts record)
        {
            var dedMaxDefId = 0;
            // Descriptions match after removing every asterisk and trimming whitespace, and only
            // within the same plan. For example, "Ortho*" and " Ortho " both reduce to "Ortho" and
            // are treated as one definition.
            var existingDescription = descriptionDefinitions.FirstOrDefault(definition =>
                TrimDescriptionAsterisk(definition.Description).Trim() == TrimDescriptionAsterisk(record.Description).Trim() && definition.Planid == record.PlanId);
            if (existingDescription != null)
            {
                dedMaxDefId = existingDescription.DescriptionId;
            }
            else
            {
                // The deductible-or-maximum flag from the conditions is cast directly to
                // EInsDeductible for the new definition.
                var newDescription = new InsCustDedMaxRec()
                {
                    Description = record.Description,
                    IsDeductible = (EInsDeductible)deductiblesConditions.DeductibleOrMaximumFlag,
                    Planid = record.PlanId
                };
                // The new definition is added to the shared list and its id is taken only when
                // Insert reports success.
                if (newDescription.Insert())
                {
                    descriptionDefinitions.Add(newDescription);
                    dedMaxDefId = newDescription.DescriptionId;
                }
            }

            // An id of zero means no existing definition matched and no new one was inserted with
            // an id. The record is then rejected with a DatabaseException before any amount row is
            // written.
            if (dedMaxDefId == 0)
            {
                Console.WriteLine(@"There was a problem getting the identity of the definition: " + record.Description);
                throw new DatabaseException(@"There was a problem getting the identity of the definition: " + record.Description);
            }


            // Plan-level requirement rows are written for every record, whether or not a patient
            // is given.
            InsertDeductibleRequiredColumns(deductiblesConditions, con, record, dedMaxDefId);

            // Patient and family met rows are written only when the conditions name a patient: one
            // row keyed to the patient and one family row with patient id 0.
            if (deductiblesConditions.PatientId != 0)
            {
                InsertDeductibleMetColumns(deductiblesConditions, con, record, dedMaxDefId, EEntityFlag.Patient);
                InsertDeductibleMetColumns(deductiblesConditions, con, record, dedMaxDefId, EEntityFlag.Family);
            }
        }

        /// <summary>
        /// Removes every asterisk. A null description throws when Replace is called on it.
        /// </summary>
        private string TrimDescriptionAsterisk(string description)
        {
            return description.Replace(@"*", "");
        }

        /// <summary>
        /// Inserts one met-amount row for the patient or the family. Amounts are written only for
        /// current-year records and are zero otherwise. The patient row carries the individual
        /// annual and lifetime amounts, and the family row carries only the family amount. For
        /// example, a current-year Family row stores 0, 0 and FamilyAnnualMet with patient id 0.
        /// The out-of-network flag is always 0.
        /// </summary>
        private static void InsertDeductibleMetColumns(MaximumDeductibleConditions deductiblesConditions, IConnection con, InsPlanCoverageDeductibleAmounts record, int dedMaxDefId, EEntityFlag entityFlag)
        {
            var parameters = new[]
            {
                new SPParamTuple("planid", deductiblesConditions.CarrierId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("entityflag", (int)entityFlag),
                new SPParamTuple("inspartyid", deductiblesConditions.InsuredId),
                new SPParamTuple("patientid", entityFlag == EEntityFlag.Patient ? deductiblesConditions.PatientId : 0),
                new SPParamTuple("yearflag", record.IsCurrentYear ? 1 : 0),
                new SPParamTuple("indvannualamount", entityFlag == EEntityFlag.Patient && record.IsCurrentYear ? record.IndividualAnnualMet : decimal.Zero),
                new SPParamTuple("indvlifetimeamount", entityFlag == EEntityFlag.Patient && record.IsCurrentYear ? record.IndividualLifetimeMet : decimal.Zero),
                new SPParamTuple("familyannualamount", entityFlag == EEntityFlag.Family && record.IsCurrentYear ? record.FamilyAnnualMet : decimal.Zero),
                new SPParamTuple("outofnetworkflag", 0)
            };

            // The placeholders are positional, so the tuple order in the array must match the
            // column list exactly.
            con.ExecuteSQLNonQuery(@"INSERT INTO admin.ins_dedmaxamts 
                    (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, indvannualamount, indvlifetimeamount, familyannualamount, outofnetworkflag) 
                    VALUES (?,?,?,?,?,?,?,?,?,?)", parameters);
        }

        /// <summary>
        /// Writes two plan-level rows with the required amounts, entity flag Promary and insured
        /// and patient ids of 0. The two rows differ only in their out-of-network flag.
        /// </summary>
        private static void InsertDeductibleRequiredColumns(MaximumDeductibleConditions deductiblesConditions, IConnection con, InsPlanCoverageDeductibleAmounts record, int dedMaxDefId)
        {
            var parameters = new[]
            {
                new SPParamTuple("planid", deductiblesConditions.CarrierId),
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
                new SPParamTuple("entityflag", (int)EEntityFlag.Promary),
                new SPParamTuple("inspartyid", 0),
                new SPParamTuple("patientid", 0),

                new SPParamTuple("yearflag", record.IsCurrentYear ? 1 : 0),

                new SPParamTuple("indvannualamount", record.IndividualAnnualRequired),
                new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeRequired),
                new SPParamTuple("familyannualamount", record.FamilyAnnualRequired),
                new SPParamTuple("outofnetworkflag", record.IsOutOfNetwork ? 1 : 0)
            };
            con.ExecuteSQLNonQuery(@"INSERT INTO admin.ins_dedmaxamts 
                    (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, indvannualamount, indvlifetimeamount, familyannualamount, outofnetworkflag) 
                    VALUES (?,?,?,?,?,?,?,?,?,?)", parameters);

            // The same parameter array is reused. Only the flag tuple changes before the second
            // insert. For example, IsOutOfNetwork true inserts a row with flag 1 and then a row
            // with flag 0, both carrying the same required amounts.
            var oonTuple = parameters.First(paramTuple => paramTuple.Name == "outofnetworkflag");
            oonTuple.Value = record.IsOutOfNetwork ? 0 : 1;
            con.ExecuteSQLNonQuery(@"INSERT INTO admin.ins_dedmaxamts 
                    (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, indvannualamount, indvlifetimeamount, familyannualamount, outofnetworkflag) 
                    VALUES (?,?,?,?,?,?,?,?,?,?)", parameters);
        }

        /// <summary>
        /// Removes every amount row for each non-legacy record's definition id, then removes the
        /// definition itself once no amount rows refer to it. Legacy records skip both steps.
        /// </summary>
        public void DeleteDeductibles(IConnection connection, List<InsPlanCoverageDeductibleAmounts> deductiblesToRemove)
        {
            var con = connection ?? new Manager().CreateConnection();
            try
            {
                foreach (var record in deductiblesToRemove)
                {
                    if (record.IsLegacy) continue;
                    {
                        var parameters = new[]
                        {
                            new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                        };

                        // Matches on the definition id alone, so rows for all plans, years,
                        // entities and network flags under that definition are removed together.
                        con.ExecuteSQLNonQuery(@"DELETE FROM admin.ins_dedmaxamts WHERE dedmaxdefid = ? ", parameters);
                    }

                    // Runs after the amount delete, so the count reflects the rows that remain for
                    // this id.
                    if (IsDedDefinitionOrphaned(record.DedMaxDefId, con))
                    {
                        var parameters = new[]
                        {
                            new SPParamTuple("id", record.DedMaxDefId)
                        };

                        con.ExecuteSQLNonQuery(@"DELETE FROM admin.ins_dedmaxdefinitions WHERE id = ? ", parameters);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]" + ex);
                throw;
            }
        }
        /// <summary>
        /// Counts amount rows that still reference the definition. A count of zero means the
        /// definition is orphaned.
        /// </summary>
        private bool IsDedDefinitionOrphaned(int dedMaxDefId, IConnection con)
        {
            var parameters = new[]
            {
                new SPParamTuple("dedmaxdefid", dedMaxDefId),
            };

            return (int)con.ExecuteSQLScalarQuery(@"SELECT COUNT(*) FROM admin.ins_dedmaxamts WHERE dedmaxdefid = ? ", parameters) == 0;
        }

        /// <summary>
        /// Updates each record. Legacy records are written into the patient, insured and carrier
        /// records. The others get their definition id resolved, their description renamed for
        /// current-year records, and their plan-level and patient or family amounts updated.
        /// </summary>
        public void UpdateDeductible(IConnection connection, List<InsPlanCoverageDeductibleAmounts> deductiblesToUpdate, MaximumDeductibleConditions deductiblesConditions)
        {
            var con = connection ?? new Manager().CreateConnection();
            try
            {
                foreach (var record in deductiblesToUpdate)
                {
                    // ProcessLegacyDeductible returns true only after it has written a legacy
                    // record, so those records skip the rest of the loop.
                    if (ProcessLegacyDeductible(deductiblesConditions, con, record)) continue;
                    {
                        int planId;
                        // Permanent definitions are looked up and matched with plan id 0 rather
                        // than the carrier id.
                        if (record.IsPermanent)
                        {
                            planId = 0;
                        }
                        else
                        {
                            planId = deductiblesConditions.CarrierId;
                        }

                        // Fills record.DedMaxDefId in place when it is zero. The steps below rely
                        // on that id, and a failed lookup leaves it at 0.
                        GetUpdatedDedMaxDefId(con, record, planId);

                        // The definition is renamed only when handling the current-year record, so
                        // a previous-year record cannot change the shared description.
                        if (record.IsCurrentYear)
                        {
                            var parameters = new[]
                            {
                                new SPParamTuple("description", record.Description),
                                new SPParamTuple("id", record.DedMaxDefId),
                            };

                            con.ExecuteSQLNonQuery(@"UPDATE admin.ins_dedmaxdefinitions SET description = ? WHERE id = ? ", parameters);
                        }

                        UpdateCarrierRequirementFields(con, record, planId);

                        UpdatePatientFieldsForCustomDefintion(deductiblesConditions, con, record, planId);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(@"[E]" + ex);
                throw;
            }
        }

        /// <summary>
        /// Runs only when the record carries a patient id. For both the patient row and the family
        /// row, it inserts the row when none exists for the key, or else overwrites its met
        /// amounts.
        /// </summary>
        private void UpdatePatientFieldsForCustomDefintion(MaximumDeductibleConditions deductiblesConditions, IConnection con, InsPlanCoverageDeductibleAmounts record, int planId)
        {
            if (record.PatientId != 0)
            {
                // Tuples are ordered as the three SET values followed by the seven WHERE keys,
                // matching the placeholder order of the UPDATE.
                var patientMet = new[]
                {
                    new SPParamTuple("indvannualamount", record.IndividualAnnualMet),
                    new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeMet),
                    new SPParamTuple("familyannualamount", 0),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                    new SPParamTuple("entityflag", (int)EEntityFlag.Patient),
                    new SPParamTuple("inspartyid", deductiblesConditions.InsuredId),
                    new SPParamTuple("patientid", deductiblesConditions.PatientId),
                    new SPParamTuple("yearflag", record.IsCurrentYear),
                    new SPParamTuple("outofnetworkflag", 0)
                };

                // The existence check matches on entity, insured, plan, definition, patient and
                // year, but not on the out-of-network flag. The update only touches rows with flag
                // 0.
                if (ArePatMetColumnsMissing(deductiblesConditions, con, planId, record.DedMaxDefId, record.IsCurrentYear)) InsertDeductibleMetColumns(deductiblesConditions, con, record, record.DedMaxDefId, EEntityFlag.Patient);
                else
                    con.ExecuteSQLNonQuery(
                        @"UPDATE admin.ins_dedmaxamts 
                                SET indvannualamount = ?, indvlifetimeamount = ?, familyannualamount = ? WHERE 
                                planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?"
                        , patientMet);

                // The family row is keyed with patient id 0 and stores only the family amount,
                // with both individual amounts set to 0.
                var familyMet = new[]
                {
                    new SPParamTuple("indvannualamount", 0),
                    new SPParamTuple("indvlifetimeamount", 0),
                    new SPParamTuple("familyannualamount", record.FamilyAnnualMet),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                    new SPParamTuple("entityflag", (int)EEntityFlag.Family),
                    new SPParamTuple("inspartyid", deductiblesConditions.InsuredId),
                    new SPParamTuple("patientid", 0),
                    new SPParamTuple("yearflag", record.IsCurrentYear),
                    new SPParamTuple("outofnetworkflag", 0)
                };
                if (AreFamilyColumnsMissing(deductiblesConditions, con, planId, record.DedMaxDefId, record.IsCurrentYear)) InsertDeductibleMetColumns(deductiblesConditions, con, record, record.DedMaxDefId, EEntityFlag.Family);
                else
                    con.ExecuteSQLNonQuery(
                        @"UPDATE admin.ins_dedmaxamts 
                                SET indvannualamount = ?, indvlifetimeamount = ?, familyannualamount = ? WHERE
                                planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?"
                        , familyMet);
            }
        }

        /// <summary>
        /// Overwrites the required amounts on the single plan-level row whose out-of-network flag
        /// matches the record. The row with the opposite flag is left unchanged. If no row matches,
        /// nothing is inserted.
        /// </summary>
        private static void UpdateCarrierRequirementFields(IConnection con, InsPlanCoverageDeductibleAmounts record, int planId)
        {
            var parameters = new[]
            {
                new SPParamTuple("indvannualamount", record.IndividualAnnualRequired),
                new SPParamTuple("indvlifetimeamount", record.IndividualLifetimeRequired),
                new SPParamTuple("familyannualamount", record.FamilyAnnualRequired),
                new SPParamTuple("planid", planId),
                new SPParamTuple("dedmaxdefid", record.DedMaxDefId),
                new SPParamTuple("entityflag", (int)EEntityFlag.Promary),
                new SPParamTuple("inspartyid", 0),
                new SPParamTuple("patientid", 0),
                new SPParamTuple("yearflag", record.IsCurrentYear),
                new SPParamTuple("outofnetworkflag", record.IsOutOfNetwork ? 1 : 0)
            };

            con.ExecuteSQLNonQuery(@"UPDATE admin.ins_dedmaxamts 
                            SET indvannualamount = ?, indvlifetimeamount = ?, familyannualamount = ? WHERE 
                            planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?"
                , parameters);
        }

        /// <summary>
        /// For legacy records, sets the deductible fields on the patient, the chosen insured and
        /// the carrier, saves all three and returns true. For any other record, it returns false
        /// without touching the database.
        /// </summary>
        private bool ProcessLegacyDeductible(MaximumDeductibleConditions deductiblesConditions, IConnection con, InsPlanCoverageDeductibleAmounts record)
        {
            if (record.IsLegacy)
            {
                var patRecord = new PatRecord(deductiblesConditions.PatientId, con);
                var secondaryIns = false;
                InsuredRecord insuredRecord = null;

                // The primary insured is chosen when the requested insured id equals the patient's
                // PrInsuredId. Any other id falls through to the patient's secondary insured.
                if (deductiblesConditions.InsuredId == patRecord.PrInsuredId)
                {
                    insuredRecord = new InsuredRecord(patRecord.PrInsuredId, con);
                }
                else
                {
                    secondaryIns = true;
                    insuredRecord = new InsuredRecord(patRecord.ScInsuredId, con);
                }

                // The cast requires the connection to be the concrete Connection type. Any other
                // IConnection implementation throws InvalidCastException here.
                var carrierRecord = new InsCarrierRecord(deductiblesConditions.CarrierId, (Connection)con);

                UpdatePatientRecord(record.IsCurrentYear, secondaryIns, record, patRecord);

                UpdateInsuredRecord(record.IsCurrentYear, record, insuredRecord);

                UpdateCarrierRecord(con, record, carrierRecord);

                // The three records are saved one after another only after all field updates have
                // been applied in memory.
                patRecord.Update(con);
                insuredRecord.Update(con);
                carrierRecord.Update(con);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up a missing definition id by exact description, plan id and an isdeductible value
        /// of 1. When no row is found, the id is set to 0.
        /// </summary>
        private void GetUpdatedDedMaxDefId(IConnection con, InsPlanCoverageDeductibleAmounts record, int planId)
        {

            if (record.DedMaxDefId != 0) return;
            {
                var parameters = new[]
                {
                    new SPParamTuple("description", record.Description),
                    new SPParamTuple("isdeductible", 1),
                    new SPParamTuple("planid", planId)
                };
                var identity = (int?)con.ExecuteSQLScalarQuery(@"SELECT id FROM admin.ins_dedmaxdefinitions WHERE description = ? AND isdeductible = ? AND planid = ?", parameters);

                record.DedMaxDefId = identity ?? 0;
            }
        }

        /// <summary>
        /// Counts patient rows for the insured, plan, definition, patient and year. A count of zero
        /// means the row must be inserted rather than updated.
        /// </summary>
        private bool ArePatMetColumnsMissing(MaximumDeductibleConditions deductiblesConditions, IConnection con, int planId, int dedMaxDefId, bool isCurrentYear)
        {
            var parameters = new[]
           {
                    new SPParamTuple("entityflag", (int)EEntityFlag.Patient),
                    new SPParamTuple("inspartyid", deductiblesConditions.InsuredId),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", dedMaxDefId),
                    new SPParamTuple("patientid", deductiblesConditions.PatientId),
                    new SPParamTuple("yearflag", isCurrentYear)
                };
            return (int)con.ExecuteSQLScalarQuery(@"SELECT COUNT(planid) FROM admin.ins_dedmaxamts 
                                                        WHERE entityflag = ? AND inspartyid = ? 
                                                        AND planid = ? AND dedmaxdefid = ? AND patientid = ? AND yearflag = ? ", parameters) == 0;
        }

        /// <summary>
        /// Same check as for the patient row, but for the family row, which is keyed with patient
        /// id 0.
        /// </summary>
        private bool AreFamilyColumnsMissing(MaximumDeductibleConditions deductiblesConditions, IConnection con, int planId, int dedMaxDefId, bool isCurrentYear)
        {
            var parameters = new[]
           {
                    new SPParamTuple("entityflag", (int)EEntityFlag.Family),
                    new SPParamTuple("inspartyid", deductiblesConditions.InsuredId),
                    new SPParamTuple("planid", planId),
                    new SPParamTuple("dedmaxdefid", dedMaxDefId),
                    new SPParamTuple("patientid", 0),
                    new SPParamTuple("yearflag", isCurrentYear)
                };
            return (int)con.ExecuteSQLScalarQuery(@"SELECT COUNT(planid) FROM admin.ins_dedmaxamts 
                                                        WHERE entityflag = ? AND inspartyid = ? 
                                                        AND planid = ? AND dedmaxdefid = ? AND patientid = ? AND yearflag = ? ", parameters) == 0;
        }

        /// <summary>
        /// Checks for the current-year, plan-level, out-of-network row of a definition. The integer
        /// values are formatted into the SQL text, so no parameter array is passed.
        /// </summary>
        private bool LegacyCarrierOutOfNetworkExist(IConnection con, int planid, int defId)
        {
            var result = (int)con.ExecuteSQLScalarQuery(@"SELECT COUNT(planid) FROM admin.ins_dedmaxamts " +
                                                        $"WHERE entityflag = {(int)EEntityFlag.Promary} " +
                                                        "AND inspartyid = 0 " +
                                                        $"AND planid = {planid} " +
                                                        $"AND dedmaxdefid = {defId} " +
                                                        "AND patientid = 0 " +
                                                        $"AND yearflag = {(int)EInsYearFlag.CurrentYear} " +
                                                        $"AND outofNetworkFlag = {(int)EInsOutOfNetworkFlag.True}", null);

            return result != 0;
        }

        /// <summary>
        /// Chooses the target by exact, case-sensitive description. In-network amounts go into the
        /// carrier's Std, Prv or Oth fields. Out-of-network amounts go into the amount table. Any
        /// other description changes nothing.
        /// </summary>
        private void UpdateCarrierRecord(IConnection con, InsPlanCoverageDeductibleAmounts record, InsCarrierRecord carrierRecord)
        {
            switch (record.Description)
            {
                case @"Standard":
                    if (!record.IsOutOfNetwork)
                    {
                        carrierRecord.StdDedFamily = record.FamilyAnnualRequired;
                        carrierRecord.StdDedPerson = record.IndividualAnnualRequired;
                        carrierRecord.StdDedPersonLT = record.IndividualLifetimeRequired;
                    }
                    else
                    {
                        UpdateLegacyRequirementObjects(con, record, carrierRecord);
                    }

                    break;
                case @"Preventive":
                    if (!record.IsOutOfNetwork)
                    {
                        carrierRecord.PrvDedFamily = record.FamilyAnnualRequired;
                        carrierRecord.PrvDedPerson = record.IndividualAnnualRequired;
                        carrierRecord.PrvDedPersonLT = record.IndividualLifetimeRequired;
                    }
                    else
                    {
                        UpdateLegacyRequirementObjects(con, record, carrierRecord);
                    }

                    break;
                case @"Other":
                    if (!record.IsOutOfNetwork)
                    {
                        carrierRecord.OthDedFamily = record.FamilyAnnualRequired;
                        carrierRecord.OthDedPerson = record.IndividualAnnualRequired;
                        carrierRecord.OthDedLT = record.IndividualLifetimeRequired;
                    }
                    else
                    {
                        UpdateLegacyRequirementObjects(con, record, carrierRecord);
                    }

                    break;
            }
        }

        /// <summary>
        /// Inserts or updates the plan-level out-of-network row keyed by the carrier's id. The row
        /// is always written as the current year, whatever the record's year. The parameter names
        /// carry an @ prefix, but binding is positional, so order still governs.
        /// </summary>
        private void UpdateLegacyRequirementObjects(IConnection con, InsPlanCoverageDeductibleAmounts record, InsCarrierRecord carrierRecord)
        {
            if (!LegacyCarrierOutOfNetworkExist(con, carrierRecord.CarrierId, record.DedMaxDefId))
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.ins_dedmaxamts(planid,dedmaxdefid,entityflag,inspartyid,patientid,yearflag,indvannualamount,indvlifetimeamount,familyannualamount,outofnetworkflag) VALUES (?,?,?,?,?,?,?,?,?,?)",
                    new[] {
                        new SPParamTuple("@planid", carrierRecord.CarrierId),
                        new SPParamTuple("@dedmaxdefid", record.DedMaxDefId),
                        new SPParamTuple("@entityflag", (int)EEntityFlag.Promary),
                        new SPParamTuple("@inspartyid",0),
                        new SPParamTuple("@patientid",0),
                        new SPParamTuple("@yearflag",(int)EInsYearFlag.CurrentYear),
                        new SPParamTuple("@indvannualamount" , record.IndividualAnnualRequired),
                        new SPParamTuple("@indvlifetimeamount" , record.IndividualLifetimeRequired),
                        new SPParamTuple("@familyannualamount" , record.FamilyAnnualRequired),
                        new SPParamTuple("@outofnetworkflag" , (int)EInsOutOfNetworkFlag.True)
                    });
            }
            else
            {
                con.ExecuteSQLNonQuery(@"UPDATE admin.ins_dedmaxamts SET indvannualamount = ?,indvlifetimeamount = ?,familyannualamount = ? WHERE planid = ? AND dedmaxdefid = ? AND entityflag = ? AND inspartyid = ? AND patientid = ? AND yearflag = ? AND outofnetworkflag = ?",
                    new[] {
                        new SPParamTuple("@indvannualamount" , record.IndividualAnnualRequired),
                        new SPParamTuple("@indvlifetimeamount" , record.IndividualLifetimeRequired),
                        new SPParamTuple("@familyannualamount" , record.FamilyAnnualRequired),
                        new SPParamTuple("@planid", carrierRecord.CarrierId),
                        new SPParamTuple("@dedmaxdefid", record.DedMaxDefId),
                        new SPParamTuple("@entityflag", (int)EEntityFlag.Promary),
                        new SPParamTuple("@inspartyid",0),
                        new SPParamTuple("@patientid",0),
                        new SPParamTuple("@yearflag",(int)EInsYearFlag.CurrentYear),
                        new SPParamTuple("@outofnetworkflag", (int)EInsOutOfNetworkFlag.True)
                    });
            }
        }

        /// <summary>
        /// Writes the family met amount into the current-year or last-year field chosen by
        /// description. Unknown descriptions are ignored.
        /// </summary>
        private void UpdateInsuredRecord(bool isCurrentYear, InsPlanCoverageDeductibleAmounts record, InsuredRecord insuredRecord)
        {
            if (isCurrentYear)
            {
                switch (record.Description)
                {
                    case @"Standard":
                        insuredRecord.FamStdDeductMet = record.FamilyAnnualMet;
                        break;
                    case @"Preventive":
                        insuredRecord.FamPrvDeductMet = record.FamilyAnnualMet;
                        break;
                    case @"Other":
                        insuredRecord.FamOthDeductMet = record.FamilyAnnualMet;
                        break;
                }
            }
            else
            {
                switch (record.Description)
                {
                    case @"Standard":
                        insuredRecord.FamStdDeductLastYr = record.FamilyAnnualMet;
                        break;
                    case @"Preventive":
                        insuredRecord.FamPrvDeductLastYr = record.FamilyAnnualMet;
                        break;
                    case @"Other":
                        insuredRecord.FamOthDeductLastYr = record.FamilyAnnualMet;
                        break;
                }
            }
        }

        /// <summary>
        /// Chooses one of four field groups from the year and the insurance position. The annual
        /// met amount goes to a current-year or last-year field, and the lifetime amount goes to
        /// the same lifetime field for both years. For example, a previous-year secondary Standard
        /// record sets ScStdDedLastYr and SecStdDedLT.
        /// </summary>
        private void UpdatePatientRecord(bool isCurrentYear, bool isSecondary, InsPlanCoverageDeductibleAmounts record, PatRecord patRecord)
        {
            if (isCurrentYear && isSecondary)
            {
                switch (record.Description)
                {
                    case @"Standard":
                        patRecord.ScStdDed = record.IndividualAnnualMet;
                        patRecord.SecStdDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Preventive":
                        patRecord.ScPrvDed = record.IndividualAnnualMet;
                        patRecord.SecPrvDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Other":
                        patRecord.ScOthDed = record.IndividualAnnualMet;
                        patRecord.SecOthDedLT = record.IndividualLifetimeMet;
                        break;
                }
            }
            else if (isCurrentYear && !isSecondary)
            {
                switch (record.Description)
                {
                    case @"Standard":
                        patRecord.PrStdDed = record.IndividualAnnualMet;
                        patRecord.PrStdDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Preventive":
                        patRecord.PrPrvDed = record.IndividualAnnualMet;
                        patRecord.PrPrvDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Other":
                        patRecord.PrOthDed = record.IndividualAnnualMet;
                        patRecord.PrOthDedLT = record.IndividualLifetimeMet;
                        break;
                }
            }
            else if (isSecondary)
            {
                switch (record.Description)
                {
                    case @"Standard":
                        patRecord.ScStdDedLastYr = record.IndividualAnnualMet;
                        patRecord.SecStdDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Preventive":
                        patRecord.ScPrvDedLastYr = record.IndividualAnnualMet;
                        patRecord.SecPrvDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Other":
                        patRecord.ScOthDedLastYr = record.IndividualAnnualMet;
                        patRecord.SecOthDedLT = record.IndividualLifetimeMet;
                        break;
                }
            }
            else
            {
                switch (record.Description)
                {
                    case @"Standard":
                        patRecord.PrStdDedLastYr = record.IndividualAnnualMet;
                        patRecord.PrStdDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Preventive":
                        patRecord.PrPrvDedLastYr = record.IndividualAnnualMet;
                        patRecord.PrPrvDedLT = record.IndividualLifetimeMet;
                        break;
                    case @"Other":
                        patRecord.PrOthDedLastYr = record.IndividualAnnualMet;
                        patRecord.PrOthDedLT = record.IndividualLifetimeMet;
                        break;
                }
            }
        }
    }
}
