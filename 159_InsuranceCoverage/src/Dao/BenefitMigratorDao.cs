using Rallato.PORep.FamilyFile;
using Rallato.PORep.Insurance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Rallato.Persist.Common;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using Rallato.PORep.Misc.Guestimate;
using System.Linq.Expressions;
using Rallato.Common.Insurance;
using InsuranceCoverage.Helper;

namespace InsuranceCoverage.Dao
{
    // Converts between Models.DedMaxAmount and 
    // Rallato.PORep.Insurance.InsPlanCustomDedMaxAmountsRecord
    internal static class DedMaxAmountConverter
    {
        /// <summary>
        /// Turns persistence records into models, returning a new list that is empty, not null,
        /// when the input is null or empty. Three fields change name on the way: InsuredId becomes
        /// InsPartyId, OutOfNetworkFlag becomes IsOutOfNetwork and DescriptionId becomes
        /// Descriptionid, so InsPartyId on a model holds the insured id.
        /// </summary>
        internal static List<DedMaxAmount> Convert(List<InsPlanCustomDedMaxAmountsRecord> input)
        {
            List<DedMaxAmount> results = new List<DedMaxAmount>();
            // A null list makes Count a null int?, and comparing null with 0 is false, so null
            // skips the loop the same way an empty list does.
            if (input?.Count > 0)
            {
                foreach (var dedmaxamt in input)
                {
                    results.Add(new DedMaxAmount()
                    {
                        DedMaxId = dedmaxamt.DedMaxId,
                        Descriptionid = dedmaxamt.DescriptionId,
                        EntityFlag = dedmaxamt.EntityFlag,
                        FamilyAnnualAmount = dedmaxamt.FamilyAnnualAmount,
                        IndvAnnualAmount = dedmaxamt.IndvAnnualAmount,
                        IndvLifetimeAmount = dedmaxamt.IndvLifetimeAmount,
                        InsPartyId = dedmaxamt.InsuredId,
                        IsOutOfNetwork = dedmaxamt.OutOfNetworkFlag,
                        PatientId = dedmaxamt.PatientId,
                        Planid = dedmaxamt.Planid,
                        YearFlag = dedmaxamt.YearFlag
                    });
                }
            }
            return results;
        }

        /// <summary>
        /// Reverse mapping, used before every insert or update in this class. It builds new record
        /// objects, so callers can restamp Planid, DescriptionId or InsuredId on the results
        /// without touching the caller's models.
        /// </summary>
        internal static List<InsPlanCustomDedMaxAmountsRecord> Convert(List<DedMaxAmount> input)
        {
            List<InsPlanCustomDedMaxAmountsRecord> results = new List<InsPlanCustomDedMaxAmountsRecord>();
            if (input?.Count > 0)
            {
                foreach (var dedmaxamt in input)
                {
                    results.Add(new InsPlanCustomDedMaxAmountsRecord()
                    {
                        DedMaxId = dedmaxamt.DedMaxId,
                        DescriptionId = dedmaxamt.Descriptionid,
                        EntityFlag = dedmaxamt.EntityFlag,
                        FamilyAnnualAmount = dedmaxamt.FamilyAnnualAmount,
                        IndvAnnualAmount = dedmaxamt.IndvAnnualAmount,
                        IndvLifetimeAmount = dedmaxamt.IndvLifetimeAmount,
                        InsuredId = dedmaxamt.InsPartyId,
                        OutOfNetworkFlag = dedmaxamt.IsOutOfNetwork,
                        PatientId = dedmaxamt.PatientId,
                        Planid = dedmaxamt.Planid,
                        YearFlag = dedmaxamt.YearFlag
                    });
                }
            }
            return results;
        }
    }

    /// <summary>
    /// Implements IInsuranceBenefitMigratorDao with no fields, so every method works only on the
    /// connection and arguments it receives and calls can run in any order.
    /// </summary>
    public class BenefitMigratorDao : IInsuranceBenefitMigratorDao
    {
        /// <summary>
        /// Remove the given list of records from the database.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="records"></param>
        public void CleanUpOldRecords(IConnection con, List<DedMaxAmount> records)
        {
            if (records?.Count > 0)
            {
                // Joins the ids into one comma list, for example ids 4, 9 and 12 give "4,9,12", so
                // a single DELETE removes every row. The guard above skips the statement for a
                // null or empty list, which would otherwise produce an empty IN () clause.
                string ids = string.Join(",", records.Select(r => r.DedMaxId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.ins_dedmaxamts WHERE dedmaxid IN ("+ ids + ")");
            }
        }

        /// <summary>
        /// With the given plan id, returns the list of custom deductible or maximum definitions for that plan.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        public List<CustomDeductibleMaxDefintion> GetDexMaxDefinitions(IConnection con, int planId)
        {
            var results = new List<CustomDeductibleMaxDefintion>();
            // The named query filters definitions by a carrier id column but is given the plan id,
            // so here a plan id and a carrier id are the same value.
            var defs = con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId", planId);
            foreach (var def in defs)
            {
                results.Add(new CustomDeductibleMaxDefintion()
                {
                    Description = def.Description,
                    Id = def.DescriptionId,
                    IsDeductible = (byte)def.IsDeductible
                });
            }
            return results;
        }

        /// <summary>
        /// Adds a custom definition unless the plan already has one of the same kind with the same
        /// description, ignoring case. Either way newRec.Id ends up holding the definition id the
        /// caller should use. When a match exists, nothing is inserted, including the requirements
        /// list, so amounts are attached only to a definition created in this call.
        /// </summary>
        public void InsertCustomDefintion(IConnection con, int planId, CustomDeductibleMaxDefintion newRec, List<DedMaxAmount> requirements)
        {
            var saveMe = new InsCustDedMaxRec()
            {
                Planid = planId,
                Description = newRec.Description,
                IsDeductible = (EInsDeductible)((byte)newRec.IsDeductible)
            };
            // For example, an existing deductible described "standard" matches a new deductible
            // "Standard", but an existing maximum with that description does not, because
            // IsDeductible must match as well.
            var original = con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId", planId)
                .FirstOrDefault(rec => rec.IsDeductible == saveMe.IsDeductible && string.Compare(rec.Description, saveMe.Description, StringComparison.InvariantCultureIgnoreCase) == 0);
            if (original == null)
            {
                con.InsertEntity(saveMe);
                // DescriptionId is read from saveMe after InsertEntity, so the newly generated id
                // is expected to be written back onto the inserted object before the amounts are
                // linked to it.
                newRec.Id = saveMe.DescriptionId;
                UpdatePlanAndDefinitionId(con, planId, requirements, saveMe.DescriptionId);
            }
            else
            {
                newRec.Id = original.DescriptionId;
            }
        }

        /// <summary>
        /// Copies each amount to a new record, stamps it with the plan and the new definition id,
        /// and inserts the records one at a time. A null or empty list inserts nothing.
        /// </summary>
        private void UpdatePlanAndDefinitionId(IConnection con, int planId, List<DedMaxAmount> dedMaxAmounts, int defid)
        {
            if (dedMaxAmounts?.Count > 0)
            {
                foreach (var item in DedMaxAmountConverter.Convert(dedMaxAmounts))
                {
                    item.Planid = planId;
                    item.DescriptionId = defid;
                    con.InsertEntity(item);
                }
            }
        }

        /// <summary>
        /// Loads all DedMaxAmount records for the given plan
        /// </summary>
        /// <param name="con"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        public List<DedMaxAmount> LoadAmountsForPlan(IConnection con, int planId)
        {
            // Uses the "DedMaxAmountsByPlanId" named query and returns models, an empty list when
            // nothing matches.
            var results = DedMaxAmountConverter.Convert(con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByPlanId", planId));
            
            return results;
        }

        /// <summary>
        /// Loads all DedMaxAmount records by insured id.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="insuredId"></param>
        /// <returns></returns>
        public List<DedMaxAmount> LoadAmountsForSubscriber(IConnection con, int insuredId)
        {
            // Same as LoadAmountsForPlan, but through the "DedMaxAmountsByInsuredId" named query.
            var results = DedMaxAmountConverter.Convert(con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByInsuredId", insuredId));
            return results;
        }

        /// <summary>
        /// Move standard, pref, and other deductibles/maximums for a given subscriber into custom deductibles/maximums for that subscriber.
        /// </summary>
        /// <param name="records"></param>
        /// <param name="dedMaxDefId"></param>
        /// <param name="subscriber"></param>
        public void MoveToCustom(IConnection con,List<DedMaxAmount> records, int dedMaxDefId, InsuranceSubscriber subscriber)
        {
            // Existing rows are loaded once for the subscriber's insured id and limited to the
            // target definition. The match key is patient, entity flag and year flag only; the
            // out-of-network flag and plan are not part of it.
            if (records?.Count > 0)
            {
                // compare against items already loaded for this insured so we dont duplicate records on customized tables.
                var existingItems = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByInsuredId", subscriber.InsuredId).Where(r => r.DescriptionId == dedMaxDefId).ToList();

                foreach (var saveMe in DedMaxAmountConverter.Convert(records))
                {
                    // On a match the amounts are summed instead of inserted. For example, an
                    // existing IndvAnnualAmount of 50 and an incoming 25 leave the row at 75.
                    var existing = existingItems.FirstOrDefault(r => r.PatientId == saveMe.PatientId && r.EntityFlag == saveMe.EntityFlag && r.YearFlag == saveMe.YearFlag);
                    if (existing == null)
                    {
                        // no existing record, insert it now.
                        saveMe.DescriptionId = dedMaxDefId;
                        // New rows take the insured and carrier from the subscriber rather than
                        // from the incoming record, which moves the amounts onto that subscriber's
                        // plan.
                        saveMe.InsuredId = subscriber.InsuredId;
                        saveMe.Planid = subscriber.CarrierId;
                        con.InsertEntity(saveMe);
                        // Adding the inserted row to the in-memory list lets a later incoming
                        // record with the same key in this call be summed into it instead of
                        // causing a second insert.
                        existingItems.Add(saveMe);
                    }
                    else
                    {
                        // A matched row is restamped with the subscriber's insured and carrier
                        // before the sums are written back.
                        existing.InsuredId = subscriber.InsuredId;
                        existing.Planid = subscriber.CarrierId;
                        existing.IndvAnnualAmount += saveMe.IndvAnnualAmount;
                        existing.IndvLifetimeAmount += saveMe.IndvLifetimeAmount;
                        existing.FamilyAnnualAmount += saveMe.FamilyAnnualAmount;
                        con.UpdateEntity(existing);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the insured from the first record's InsPartyId, which the converter maps from
        /// InsuredId, so all records are expected to belong to that one insured. The key also
        /// requires the existing row to be on planId.
        /// </summary>
        public void MoveToCustom(IConnection con, List<DedMaxAmount> records, int dedMaxDefId, int planId)
        {
            if (records?.Count > 0)
            {
                var insid = records.FirstOrDefault().InsPartyId;
                // No ToList here, so the filter runs again over the loaded rows on each lookup.
                // Rows inserted below are not added to it, so two incoming records with the same
                // key in one call are each inserted.
                var existingItems = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByInsuredId", insid).Where(r => r.DescriptionId == dedMaxDefId);
                foreach (var saveMe in DedMaxAmountConverter.Convert(records))
                {
                    var existing = existingItems.FirstOrDefault(r => r.PatientId == saveMe.PatientId && r.EntityFlag == saveMe.EntityFlag && r.YearFlag == saveMe.YearFlag && r.Planid == planId);
                    if (existing == null)
                    {
                        // no existing record, insert it now.
                        saveMe.DescriptionId = dedMaxDefId;
                        // The InsuredId copied from the incoming record is kept; only the
                        // definition and plan are restamped.
                        saveMe.Planid = planId;
                        con.InsertEntity(saveMe);
                    }
                    else
                    {
                        existing.IndvAnnualAmount += saveMe.IndvAnnualAmount;
                        existing.IndvLifetimeAmount += saveMe.IndvLifetimeAmount;
                        existing.FamilyAnnualAmount += saveMe.FamilyAnnualAmount;
                        con.UpdateEntity(existing);
                    }
                }
            }
        }

        /// <summary>
        /// Rolls a current-year maximum into the destination plan's plan-level rows, those with
        /// DescriptionId 0. It looks for an EEntityFlag.Promary row and an EEntityFlag.Patient row
        /// with the same year and out-of-network flags as saveMe.
        /// </summary>
        private void UpdateLifetimeValue(IConnection con, int destPlanId, InsPlanCustomDedMaxAmountsRecord saveMe)
        {
            var overallDeductible = con.GetEntities<InsPlanCustomDedMaxAmountsRecord>("DedMaxAmountsByPlanId", destPlanId);
            var maximum = overallDeductible.FirstOrDefault(r => r.DescriptionId == 0 && r.EntityFlag == EEntityFlag.Promary &&
                                                                r.YearFlag == saveMe.YearFlag && r.OutOfNetworkFlag == saveMe.OutOfNetworkFlag);
            var deductible = overallDeductible.FirstOrDefault(r => r.DescriptionId == 0 && r.EntityFlag == EEntityFlag.Patient &&
                                                                  r.YearFlag == saveMe.YearFlag && r.OutOfNetworkFlag == saveMe.OutOfNetworkFlag);
            if (maximum == null)
            {
                // With no Promary row, saveMe itself becomes that row: it keeps its own entity
                // flag and amounts and is re-pointed at definition 0 on destPlanId. This changes
                // the object the caller passed in.
                saveMe.DescriptionId = 0;
                saveMe.Planid = destPlanId;
                con.InsertEntity(saveMe);
            }
            else
            {
                // Otherwise only the lifetime amount is added. For example, 1000 already on the
                // plan plus 200 from saveMe gives 1200.
                maximum.IndvLifetimeAmount += saveMe.IndvLifetimeAmount;
                con.UpdateEntity(maximum);
            }
            if (deductible == null)
            {
                // With no Patient row, an empty one is inserted holding only the entity flag, an
                // out-of-network flag of False and the plan; every amount keeps its default value.
                var newdeductible = new InsPlanCustomDedMaxAmountsRecord();
                newdeductible.EntityFlag = EEntityFlag.Patient;
                newdeductible.OutOfNetworkFlag = EInsOutOfNetworkFlag.False;
                newdeductible.Planid = destPlanId;
                con.InsertEntity(newdeductible);
            }
        }

        /// <summary>
        /// Collects (patient property, record property) name pairs from one of four helpers chosen
        /// by position and year, then copies the amounts by reflection. With add true each patient
        /// field is increased by the record's amount; with add false it is overwritten. It returns
        /// true only for a current-year maximum, primary or secondary, which tells callers to roll
        /// the amount up with UpdateLifetimeValue.
        /// </summary>
        private bool UpdatePatientDedMaxAmount(PatientRecord pat, InsPlanCustomDedMaxAmountsRecord saveMe, EInsurancePosition primary, string name,
            EInsDeductible isDeductible, bool add = true)
        {
            var updateFields = new List<Tuple<string, string>>();
            // Passed into the current-year helpers as false and returned, set to true only in
            // their maximum branch.
            bool returnValue = false;
            if (primary == EInsurancePosition.Primary)
            {
                if (saveMe.YearFlag == EInsYearFlag.CurrentYear)
                {
                    returnValue = UpdatePrimaryCurrentYear(name, isDeductible, updateFields, returnValue);
                }
                else //save is for last year
                {
                    UpdatePrimaryPreviousYear(name, isDeductible, updateFields);
                }
            }
            else // save is for secondary field
            {
                if (saveMe.YearFlag == EInsYearFlag.CurrentYear)
                {
                    returnValue = UpdateSecondaryCurrentYear(name, isDeductible, updateFields, returnValue);
                }
                else
                {
                    UpdateSecondaryPreviousYear(name, isDeductible, updateFields);
                }               
            }

            // process the update fields to update the proper record in the database.
            if (updateFields.Count > 0)
            {
                    // use reflection to update the proper property
                foreach (var item in updateFields)
                {
                    // GetProperty returns null for a name that is not on the type, and the decimal
                    // casts below unbox, so every mapped property must exist on PatientRecord and
                    // on the record and must be decimal.
                    PropertyInfo propToChange = pat.GetType().GetProperty(item.Item1);
                    PropertyInfo sourceProp = saveMe.GetType().GetProperty(item.Item2);
                    decimal currentValue = (decimal)propToChange.GetValue(pat);
                    decimal sourceValue = (decimal)sourceProp.GetValue(saveMe);
                    // For example, for the pair ("PrimStandDeduction", "IndvAnnualAmount") with 40
                    // on the patient and 60 on the record, add gives 100 and overwrite gives 60.
                    if (add)
                    {
                        propToChange.SetValue(pat, currentValue + sourceValue);
                    }
                    else
                    {
                        propToChange.SetValue(pat, sourceValue);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Previous-year secondary fields hold only annual amounts. A deductible whose name is not
        /// one of the three listed adds no pair, so it changes nothing, unlike the primary helpers,
        /// which send unknown names to the Other fields. A maximum maps to SecBenefitsLastYr
        /// whatever the name.
        /// </summary>
        private static void UpdateSecondaryPreviousYear(string name, EInsDeductible isDeductible, List<Tuple<string, string>> updateFields)
        {
            if (isDeductible == EInsDeductible.Deductible)
            {
                switch (name)
                {
                    case "Other":
                        updateFields.Add(new Tuple<string, string>("SecOtherDedLastYr", "IndvAnnualAmount"));
                        break;
                    case "Standard":
                        updateFields.Add(new Tuple<string, string>("SecStandDedLastYr", "IndvAnnualAmount"));
                        break;
                    case "Preventive":
                        updateFields.Add(new Tuple<string, string>("SecPrevDedLastYr", "IndvAnnualAmount"));
                        break;
                }
            }
            else
            {
                updateFields.Add(new Tuple<string, string>("SecBenefitsLastYr", "IndvAnnualAmount"));
            }
        }

        /// <summary>
        /// A current-year deductible maps both the annual and the lifetime field for its name, and
        /// an unknown name adds no pair. A maximum maps to SecBenefits and returns true so the
        /// caller rolls up the lifetime value.
        /// </summary>
        private static bool UpdateSecondaryCurrentYear(string name, EInsDeductible isDeductible, List<Tuple<string, string>> updateFields, bool returnValue)
        {
            if (isDeductible == EInsDeductible.Deductible)
            {
                switch (name)
                {
                    case "Other":
                        updateFields.Add(new Tuple<string, string>("SecOtherDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("SecOtherDedLT", "IndvLifetimeAmount"));
                        break;
                    case "Standard":
                        updateFields.Add(new Tuple<string, string>("SecStandDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("SecStandDedLT", "IndvLifetimeAmount"));
                        break;
                    case "Preventive":
                        updateFields.Add(new Tuple<string, string>("SecPrevDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("SecPrevDedLT", "IndvLifetimeAmount"));
                        break;
                }
            }
            else
            {
                updateFields.Add(new Tuple<string, string>("SecBenefits", "IndvAnnualAmount"));
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// The default label shares the Other branch, so any name other than "Standard" or
        /// "Preventive", empty included, updates the Other last-year field.
        /// </summary>
        private static void UpdatePrimaryPreviousYear(string name, EInsDeductible isDeductible, List<Tuple<string, string>> updateFields)
        {
            if (isDeductible == EInsDeductible.Deductible) // is deductible
            {
                switch (name)
                {
                    case "Standard":
                        updateFields.Add(new Tuple<string, string>("PrimStdDedLastYr", "IndvAnnualAmount"));
                        break;
                    case "Preventive":
                        updateFields.Add(new Tuple<string, string>("PrimPrevDedLastYr", "IndvAnnualAmount"));
                        break;
                    case "Other":
                    default:
                        updateFields.Add(new Tuple<string, string>("PrimOtherDedLastYr", "IndvAnnualAmount"));
                        break;
                }
            }
            else //maximum benefit
            {
                updateFields.Add(new Tuple<string, string>("PrimBenefitsLastYr", "IndvAnnualAmount"));
            }
        }

        /// <summary>
        /// Same routing as the secondary current-year helper, except that unknown names fall to the
        /// Other fields through the default label. A maximum returns true.
        /// </summary>
        private static bool UpdatePrimaryCurrentYear(string name, EInsDeductible isDeductible, List<Tuple<string, string>> updateFields, bool returnValue)
        {
            if (isDeductible == EInsDeductible.Deductible) // is deductible
            {
                switch (name)
                {
                    case "Standard":
                        updateFields.Add(new Tuple<string, string>("PrimStandDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("PrimStandDedLT", "IndvLifetimeAmount"));
                        break;
                    case "Preventive":
                        updateFields.Add(new Tuple<string, string>("PrimPrevDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("PrimPrevDedLT", "IndvLifetimeAmount"));
                        break;
                    case "Other":
                    default:
                        updateFields.Add(new Tuple<string, string>("PrimOtherDeduction", "IndvAnnualAmount"));
                        updateFields.Add(new Tuple<string, string>("PrimOtherDedLT", "IndvLifetimeAmount"));
                        break;
                }
            }
            else //maximum benefit
            {
                updateFields.Add(new Tuple<string, string>("PrimBenefits", "IndvAnnualAmount"));
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// For each converted record, finds its definition on the source plan and its patient among
        /// those loaded. Records with a patient update that patient's fields; records without one,
        /// the family-level rows with PatientId 0, go to the insured's family totals.
        /// </summary>
        private void ProcessConvertedOtherRecords(IConnection con, int destPlanId, string name, InsuredRecord insured, List<PatientRecord> patients,
            List<InsCustDedMaxRec> defintions, List<InsPlanCustomDedMaxAmountsRecord> convertedRecords)
        {
            foreach (var saveMe in convertedRecords)
            {
                var def = defintions.FirstOrDefault(d => d.DescriptionId == saveMe.DescriptionId);
                var pat = patients.FirstOrDefault(p => p.PatientId == saveMe.PatientId);
                if (pat != null)
                {
                    // The && short-circuits, so the patient is changed only when the primary
                    // insured id matches. The fields are changed even when the call returns false;
                    // only the roll-up depends on the result. A false result lets the else-if run,
                    // so a patient whose primary and secondary insured ids both equal the record's
                    // gets the amount in both positions.
                    if (pat.PrimInsuredId == saveMe.InsuredId && UpdatePatientDedMaxAmount(pat, saveMe, EInsurancePosition.Primary, name, def.IsDeductible, true))
                    {
                        UpdateLifetimeValue(con, destPlanId, saveMe);
                    }
                    else if (pat.SecInsuredId == saveMe.InsuredId && UpdatePatientDedMaxAmount(pat, saveMe, EInsurancePosition.Secondary, name, def.IsDeductible, true))
                    {
                        UpdateLifetimeValue(con, destPlanId, saveMe);
                    }
                }
                else // save to the insured record
                {
                    // def comes from the source plan's definitions, so the record's DescriptionId
                    // must be one of them, because def.IsDeductible is read.
                    UpdateInsuredContent(name, insured, saveMe, def);
                }
            }
        }

        /// <summary>
        /// Adds the record's FamilyAnnualAmount to one family total on the insured, chosen by year,
        /// kind and name. Names other than "Standard" and "Preventive" fall to the Other totals.
        /// For example, a current-year "Preventive" deductible of 150 on a FamPrvDeductMet of 100
        /// leaves 250.
        /// </summary>
        private static void UpdateInsuredContent(string name, InsuredRecord insured, InsPlanCustomDedMaxAmountsRecord saveMe, InsCustDedMaxRec def)
        {
            if (saveMe.YearFlag == EInsYearFlag.CurrentYear)
            {
                if (def.IsDeductible == EInsDeductible.Deductible) // deductible
                {
                    switch (name)
                    {
                        case "Standard":
                            insured.FamStdDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                        case "Preventive":
                            insured.FamPrvDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                        case "Other":
                        default:
                            insured.FamOthDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                    }
                }
                else
                {
                    // Family maximums are not split by name; every current-year maximum adds to
                    // FamilyBenefits.
                    insured.FamilyBenefits += saveMe.FamilyAnnualAmount; 
                }
            }
            else // last year format.
            {
                if (def.IsDeductible == EInsDeductible.Deductible) // deductible
                {
                    switch (name)
                    {
                        case "Standard":
                            insured.FamStdDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                        case "Preventive":
                            insured.FamPrvDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                        case "Other":
                        default:
                            insured.FamOthDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                    }
                }
                else
                {
                    // Last-year maximums likewise all add to FamBenefitsLastYr.
                    insured.FamBenefitsLastYr += saveMe.FamilyAnnualAmount;
                }
            }
        }

        /// <summary>
        /// Move data from Other deductibles/maximums for the given plan to the specified destination plan's
        /// standard deductibles/maximums.
        /// </summary>
        /// <param name="records"></param>
        /// <param name="oldCarrierId"></param>
        /// <param name="newSubscriber"></param>
        /// <param name="name"></param>
        public void MoveToOther(IConnection con, List<DedMaxAmount> records, int oldCarrierId, InsuranceSubscriber newSubscriber, string name)
        {
            // Loads the new subscriber's insured, each distinct patient named in the records and
            // the old carrier's definitions, then applies each record in memory. Saves happen only
            // after the loop, so several records for one patient add up on the same object and are
            // written with one update.
            if (records?.Count > 0)
            {
                var insured = con.GetEntity<InsuredRecord>(newSubscriber.InsuredId);
                var patients = GetPatientsFromInput(con, records);
                var definitions = con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId", oldCarrierId);

                foreach (var saveMe in DedMaxAmountConverter.Convert(records))
                {
                    var def = definitions.FirstOrDefault(d => d.DescriptionId == saveMe.DescriptionId);
                    var pat = patients.FirstOrDefault(p => p.PatientId == saveMe.PatientId);
                    if (pat != null)
                    {
                        // Matches the patient against the new subscriber, not against the record's
                        // own insured id.
                        UpdatePatientRecord(con, newSubscriber, name, saveMe, def, pat);
                    }
                    else // insured fields
                    {
                        UpdateInsuredPatientRecord(name, insured, saveMe, def);
                    }
                }

                // The insured is saved only when it was found; without it, family-level records
                // are applied to a null insured inside the loop.
                if(insured != null)
                {
                    con.UpdateEntity(insured);
                }

                if (patients != null)
                {
                    // Every loaded patient is written back, including patients whose fields no
                    // matching branch changed.
                    foreach (var item in patients)
                    {
                        con.UpdateEntity(item);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the first record's InsPartyId, which holds the insured id, as the insured for all
        /// records, and reads definitions from the source plan. Lifetime roll-ups go to destPlanId.
        /// Unlike the subscriber overload, the insured is updated without a null check.
        /// </summary>
        public void MoveToOther(IConnection con, List<DedMaxAmount> records, int planId, int destPlanId, string name)
        {
            if (records?.Count > 0)
            {
                var insPartyId = records.FirstOrDefault().InsPartyId;
                var insured = con.GetEntity<InsuredRecord>(insPartyId);
                var patients = GetPatientsFromInput(con, records);
                var definitions = con.GetEntities<InsCustDedMaxRec>("ins_dedmaxdefinitions.CarrierId", planId);

                // Converted once into records that ProcessConvertedOtherRecords can change in
                // place, including the DescriptionId and Planid that UpdateLifetimeValue rewrites.
                var records2 = DedMaxAmountConverter.Convert(records);
                ProcessConvertedOtherRecords(con, destPlanId, name, insured, patients, definitions, records2);
                con.UpdateEntity(insured);

                foreach (var item in patients)
                {
                    con.UpdateEntity(item);
                }
            }
        }

        /// <summary>
        /// Same routing as ProcessConvertedOtherRecords, but the patient's insured ids are compared
        /// with the new subscriber and the record must carry a nonzero InsuredId. A current-year
        /// maximum is rolled up to the new subscriber's CarrierId.
        /// </summary>
        private void UpdatePatientRecord(IConnection con, InsuranceSubscriber newSubscriber, string name, InsPlanCustomDedMaxAmountsRecord saveMe, InsCustDedMaxRec def, PatientRecord pat)
        {
            if (pat.PrimInsuredId == newSubscriber.InsuredId && saveMe.InsuredId != 0 && UpdatePatientDedMaxAmount(pat, saveMe, EInsurancePosition.Primary, name, def.IsDeductible, true))
            {
                UpdateLifetimeValue(con, newSubscriber.CarrierId, saveMe);
            }
            else if (pat.SecInsuredId == newSubscriber.InsuredId && saveMe.InsuredId != 0 && UpdatePatientDedMaxAmount(pat, saveMe, EInsurancePosition.Secondary, name, def.IsDeductible, true))
            {
                UpdateLifetimeValue(con, newSubscriber.CarrierId, saveMe);
            }
        }

        /// <summary>
        /// Same family-total mapping as UpdateInsuredContent, used by the subscriber overload of
        /// MoveToOther.
        /// </summary>
        private void UpdateInsuredPatientRecord(string name, InsuredRecord insured, InsPlanCustomDedMaxAmountsRecord saveMe, InsCustDedMaxRec def)
        {
            if (saveMe.YearFlag == EInsYearFlag.CurrentYear)
            {
                if (def.IsDeductible == EInsDeductible.Deductible) // deductible
                {
                    switch (name)
                    {
                        case "Standard":
                            insured.FamStdDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                        case "Preventive":
                            insured.FamPrvDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                        case "Other":
                        default:
                            insured.FamOthDeductMet += saveMe.FamilyAnnualAmount;
                            break;
                    }
                }
                else
                {
                    insured.FamilyBenefits += saveMe.FamilyAnnualAmount;
                }
            }
            else // last year format.
            {
                if (def.IsDeductible == EInsDeductible.Deductible) // deductible
                {
                    switch (name)
                    {
                        case "Standard":
                            insured.FamStdDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                        case "Preventive":
                            insured.FamPrvDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                        case "Other":
                        default:
                            insured.FamOthDeductLastYr += saveMe.FamilyAnnualAmount;
                            break;
                    }
                }
                else 
                {
                    insured.FamBenefitsLastYr += saveMe.FamilyAnnualAmount;
                }
            }
        }

        /// <summary>
        /// Loads each distinct nonzero patient id once, for example ids 7, 7, 0 and 9 load patients
        /// 7 and 9. Id 0 marks a family-level record, which updates the insured instead. A null
        /// list gives an empty list.
        /// </summary>
        private List<PatientRecord> GetPatientsFromInput(IConnection con, List<DedMaxAmount> records)
        {
            List<PatientRecord> patients = new List<PatientRecord>();
            if (records != null)
            {
                records
                    .Where(r => r.PatientId != 0)
                    .Select(r => r.PatientId)
                    .Distinct()
                    .ToList()
                    .ForEach((id) => patients.Add(con.GetEntity<PatientRecord>(id)));
            }
            return patients;
        }

        /// <summary>
        /// Returns the list of subscribers for the given origin plan id.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="originPlanId"></param>
        /// <returns></returns>
        public List<InsuranceSubscriber> GetAllSubscribersForPlan(IConnection con, int originPlanId)
        {
            var results = new List<InsuranceSubscriber>();
            // Insureds come from the "SelectByCarrierId" named query, given originPlanId as the
            // carrier id.
            var insureds = con.GetEntities<InsuredRecord>("SelectByCarrierId", originPlanId);
            if (insureds?.Count > 0)
            {
                foreach (var insured in insureds)
                {
                    // The insured party's own patient record supplies the subscriber's name and
                    // employer.
                    var pat = con.GetEntity<PatientRecord>(insured.InsPartyId);
                    var newSub = TranslateInsuredToSubscriber(insured, pat);
                    results.Add(newSub);
                }
            }
            return results;
        }

        /// <summary>
        /// Copies the insured's ids, id number and benefit begin date, and takes the name and
        /// employer from the patient. A null patient leaves EmployerId at 0, and the name collapses
        /// to "," after Trim. For example, last name "L", first "F" and an empty middle name give
        /// "L, F", with the trailing space trimmed.
        /// </summary>
        private InsuranceSubscriber TranslateInsuredToSubscriber(InsuredRecord record, PatientRecord pat)
        {
            var results = new InsuranceSubscriber();
            results.CarrierId = record.CarrierId;
            results.InsuredId = record.InsuredId;
            results.InsPartyId = record.InsPartyId;
            results.EmployerId = pat?.EmployerId ?? 0;
            results.SubscriberIdNum = record.IdNum;
            results.SubscriberName = $"{pat?.LastName}, {pat?.FirstName} {pat?.MiddleName}".Trim();
            results.SubscriberBenefitBeginDate = record.BenefitBeginDate;
            return results;
        }

        public InsuranceCarrier LoadCarrier(IConnection connection, int carrierId)
        {
            // The carrier is read by id and used without a null check, so carrierId must exist.
            var plan = connection.GetEntity<InsCarrierRec>(carrierId);
            var results = new InsuranceCarrier()
            {
                CarrierName = plan.CompanyName,
                CarrierId = plan.CarrierId,
                EmployerId = plan.EmployerId
            };
            return results;
        }

        public void SaveSubscriberRecord(IConnection con, InsuranceSubscriber sub)
        {
            // Only CarrierId and BenefitBeginDate are copied onto the stored insured; other
            // subscriber fields are not written. A null begin date is stored as DateTime.MinValue.
            var dbSub = con.GetEntity<InsuredRecord>(sub.InsuredId);
            dbSub.CarrierId = sub.CarrierId;
            dbSub.BenefitBeginDate = sub.SubscriberBenefitBeginDate.GetValueOrDefault(DateTime.MinValue);

            con.UpdateEntity(dbSub);
        }

        public InsuranceSubscriber GetSubscriberRecord(IConnection con, int insuredId)
        {
            var dbSub = con.GetEntity<InsuredRecord>(insuredId);
            // A missing insured gives null instead of a subscriber.
            if (dbSub == null)
            {
                return null;
            }

            var pat = con.GetEntity<PatientRecord>(dbSub.InsPartyId);
            return TranslateInsuredToSubscriber(dbSub, pat);
        }

        /// <summary>
        /// Builds the patient's benefit view from a PatRecord. Each position gets three
        /// current-year deductibles carrying annual and lifetime amounts, three previous-year
        /// deductibles with a lifetime of 0, and one current and one previous maximum. The
        /// descriptions "Standard", "Preventive" and "Other" are the names the mapping helpers
        /// route on, so SavePatientRecord can write each entry back to the field it came from.
        /// </summary>
        public InsurancePatientBenefits GetPatientRecord(IConnection con, int patid)
        {
            var pat = con.GetEntity<PatRecord>(patid);
            var results = new InsurancePatientBenefits() { Patid = pat.PatId };
            // A missing insured gives 0 as the carrier id through the ?. and ?? in each entry
            // below.
            var primIns = con.GetEntity<InsuredRecord>(pat.PrInsuredId);
            var secIns = con.GetEntity<InsuredRecord>(pat.ScInsuredId);
            // The four containers are set before any Add, because each Add below goes through
            // these dictionary entries.
            results.DentalDeductibles[EInsurancePosition.Primary] = new InsuranceDeductibleCoverages();
            results.DentalDeductibles[EInsurancePosition.Secondary] = new InsuranceDeductibleCoverages();
            results.DentalMaximums[EInsurancePosition.Primary] = new InsuranceMaximumCoverages();
            results.DentalMaximums[EInsurancePosition.Secondary] = new InsuranceMaximumCoverages();

            results.DentalDeductibles[EInsurancePosition.Primary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Standard", 0, pat.PrStdDed, 0, pat.PrStdDedLT, 0, 0, primIns?.CarrierId ?? 0, true, true, patid, pat.PrInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Primary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Preventive", 0, pat.PrPrvDed, 0, pat.PrPrvDedLT, 0, 0, primIns?.CarrierId ?? 0, true, true, patid, pat.PrInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Primary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Other", 0, pat.PrOthDed, 0, pat.PrOthDedLT, 0, 0, primIns?.CarrierId ?? 0, true, true, patid, pat.PrInsuredId, false));
            // Previous-year entries differ from current-year ones only in the lifetime amount,
            // which is 0, and in the boolean after the carrier id, which is false here and true
            // for current-year entries.
            results.DentalDeductibles[EInsurancePosition.Primary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Standard", 0, pat.PrStdDedLastYr, 0, 0, 0, 0, primIns?.CarrierId ?? 0, true, false, patid, pat.PrInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Primary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Preventive", 0, pat.PrPrvDedLastYr, 0, 0, 0, 0, primIns?.CarrierId ?? 0, true, false, patid, pat.PrInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Primary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Other", 0, pat.PrOthDedLastYr, 0, 0, 0, 0, primIns?.CarrierId ?? 0, true, false, patid, pat.PrInsuredId, false));
            results.DentalMaximums[EInsurancePosition.Primary].CurrentYearMaximums.Add(new InsPlanCoverageMaximumAmounts(0, true, "", "Standard", 0,
                pat.PrBenefits, 0, 0, 0, 0, primIns?.CarrierId ?? 0, true, true, patid, pat.PrInsuredId, false));
            results.DentalMaximums[EInsurancePosition.Primary].PreviousYearMaximums.Add(new InsPlanCoverageMaximumAmounts(0, true, "", "Standard", 0,
                pat.PrBenefitsLastYr, 0, 0, 0, 0, primIns?.CarrierId ?? 0, true, false, patid, pat.PrInsuredId, false));

            // The secondary lifetime amounts come from properties with a Sec prefix, while the
            // annual amounts use the Sc prefix.
            results.DentalDeductibles[EInsurancePosition.Secondary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Standard", 0, pat.ScStdDed, 0, pat.SecStdDedLT, 0, 0, secIns?.CarrierId ?? 0, true, true, patid, pat.ScInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Secondary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Preventive", 0, pat.ScPrvDed, 0, pat.SecPrvDedLT, 0, 0, secIns?.CarrierId ?? 0, true, true, patid, pat.ScInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Secondary].CurrentYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Other", 0, pat.ScOthDed, 0, pat.SecOthDedLT, 0, 0, secIns?.CarrierId ?? 0, true, true, patid, pat.ScInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Secondary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Standard", 0, pat.ScStdDedLastYr, 0, 0, 0, 0, secIns?.CarrierId ?? 0, true, false, patid, pat.ScInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Secondary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Preventive", 0, pat.ScPrvDedLastYr, 0, 0, 0, 0, secIns?.CarrierId ?? 0, true, false, patid, pat.ScInsuredId, false));
            results.DentalDeductibles[EInsurancePosition.Secondary].PreviousYearDeductibles.Add(new InsPlanCoverageDeductibleAmounts(0, true, "",
                "Other", 0, pat.ScOthDedLastYr, 0, 0, 0, 0, secIns?.CarrierId ?? 0, true, false, patid, pat.ScInsuredId, false));
            results.DentalMaximums[EInsurancePosition.Secondary].CurrentYearMaximums.Add(new InsPlanCoverageMaximumAmounts(0, true, "", "Standard", 0,
                pat.ScBenefits, 0, 0, 0, 0, secIns?.CarrierId ?? 0, true, true, patid, pat.ScInsuredId, false));
            results.DentalMaximums[EInsurancePosition.Secondary].PreviousYearMaximums.Add(new InsPlanCoverageMaximumAmounts(0, true, "", "Standard", 0,
                pat.ScBenefitsLastYr, 0, 0, 0, 0, secIns?.CarrierId ?? 0, true, false, patid, pat.ScInsuredId, false));
            return results;
        }

        /// <summary>
        /// Writes the view from GetPatientRecord back to the patient, overwriting each mapped field
        /// because add is false. A missing patient returns without writing anything. All changes
        /// are made in memory and saved with one update at the end.
        /// </summary>
        public void SavePatientRecord(IConnection con, InsurancePatientBenefits benefitDetail)
        {
            var pat = con.GetEntity<PatientRecord>(benefitDetail.Patid);
            if(pat == null) { return; }
            foreach (var ded in benefitDetail.DentalDeductibles[EInsurancePosition.Primary].CurrentYearDeductibles)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(ded, EInsYearFlag.CurrentYear), EInsurancePosition.Primary, ded.Description, EInsDeductible.Deductible, false);
            }
            foreach (var ded in benefitDetail.DentalDeductibles[EInsurancePosition.Primary].PreviousYearDeductibles)
            {
                // Previous-year helpers map only the annual amount, so the lifetime value copied
                // into the record is not used for these entries.
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(ded, EInsYearFlag.PreviousYear), EInsurancePosition.Primary, ded.Description, EInsDeductible.Deductible, false);
            }
            foreach (var ded in benefitDetail.DentalDeductibles[EInsurancePosition.Secondary].CurrentYearDeductibles)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(ded, EInsYearFlag.CurrentYear), EInsurancePosition.Secondary, ded.Description, EInsDeductible.Deductible, false);
            }
            foreach (var ded in benefitDetail.DentalDeductibles[EInsurancePosition.Secondary].PreviousYearDeductibles)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(ded, EInsYearFlag.PreviousYear), EInsurancePosition.Secondary, ded.Description, EInsDeductible.Deductible, false);
            }

            foreach (var max in benefitDetail.DentalMaximums[EInsurancePosition.Primary].CurrentYearMaximums)
            {
                // Maximums go to the Benefits fields whatever the description. The true result for
                // a current-year maximum is ignored here, so no lifetime roll-up happens on this
                // path.
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(max, EInsYearFlag.CurrentYear), EInsurancePosition.Primary, max.Description, EInsDeductible.Maximum, false);
            }
            foreach (var max in benefitDetail.DentalMaximums[EInsurancePosition.Primary].PreviousYearMaximums)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(max, EInsYearFlag.PreviousYear), EInsurancePosition.Primary, max.Description, EInsDeductible.Maximum, false);
            }
            foreach (var max in benefitDetail.DentalMaximums[EInsurancePosition.Secondary].CurrentYearMaximums)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(max, EInsYearFlag.CurrentYear), EInsurancePosition.Secondary, max.Description, EInsDeductible.Maximum, false);
            }
            foreach (var max in benefitDetail.DentalMaximums[EInsurancePosition.Secondary].PreviousYearMaximums)
            {
                UpdatePatientDedMaxAmount(pat, ConvertToDedMaxAmount(max, EInsYearFlag.PreviousYear), EInsurancePosition.Secondary, max.Description, EInsDeductible.Maximum, false);
            }
            con.UpdateEntity(pat);
        }

        /// <summary>
        /// Fills only the annual and lifetime amounts and the year. That is enough for
        /// UpdatePatientDedMaxAmount, which reads only YearFlag and the mapped amount properties;
        /// every other field keeps its default value.
        /// </summary>
        private InsPlanCustomDedMaxAmountsRecord ConvertToDedMaxAmount(InsPlanCoverageMaxDedBase ded, EInsYearFlag yearFlag)
        {
            return new InsPlanCustomDedMaxAmountsRecord()
            {
                IndvAnnualAmount = ded.IndividualAnnualMet,
                IndvLifetimeAmount = ded.IndividualLifetimeMet,
                YearFlag = yearFlag
            };
        }

        /// <summary>
        /// Deletes patient coverage rows for an insured. A patientId of 0 selects every row for the
        /// insured through "LoadByInsured"; any other value limits it to that patient and insured.
        /// Rows are deleted one at a time, and no matches deletes nothing.
        /// </summary>
        public void ClearInsuredForBenefitBeginDate(IConnection con, int patientId, int insuredId)
        {
            var recs = new List<InsPatientInsuranceCoverageRecord>();
            if (patientId != 0)
            {
                recs.AddRange(con.GetEntities<InsPatientInsuranceCoverageRecord>("LoadByPatientAndInsured", patientId, insuredId));
            }
            else
            {
                recs.AddRange(con.GetEntities<InsPatientInsuranceCoverageRecord>("LoadByInsured", insuredId));
            }
            foreach (var reco in recs)
            {
                con.DeleteEntity(reco);
            }
        }
    }
}
