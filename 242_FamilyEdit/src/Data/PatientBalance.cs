/*
 * Computes one patient's aging buckets at construction from a family's completed procedures and
 * payments. Records for other patients are skipped, and each remaining amount is added to exactly
 * one bucket by its age relative to the given date.
 */
using Rallato.Persist;
using Rallato.PORep.Production;
using System;
using System.Collections.Generic;

namespace FamilyEdit.Data
{
    public class PatientBalance
    {
        private readonly DateTime _today;
        private int _patId { get; set; }
        public decimal Aging0to30 { get; set; }
        public decimal Aging31to60 { get; set; }
        public decimal Aging61to90 { get; set; }
        public decimal Aging91plus { get; set; }
        public PatientBalance(
            int patId,
            DateTime today,
            EntityCollection<ProcLogRecord> completedFamilyProcedures,
            EntityCollection<ProcLogRecord> allFamilyPayments)
        {
            _patId = patId;
            _today = today;

            FillAgingBuckets(completedFamilyProcedures);
            FillAgingBuckets(allFamilyPayments);
        }

        private void FillAgingBuckets(EntityCollection<ProcLogRecord> records)
        {
            try
            {
                foreach (ProcLogRecord rec in (List<ProcLogRecord>)records)
                {
                    if (rec.PatId != _patId)
                    {
                        continue;
                    }

                    FillSingleAgingBucket(rec);
                }
            }
            catch (Exception e)
            {
                // The message goes to the console and the exception is rethrown, so callers still
                // see the failure.
                Console.WriteLine("Error Filling Aging Buckets" + e.Message);
                throw e;
            }
        }

        private void FillSingleAgingBucket(ProcLogRecord record)
        {
            // Buckets are checked newest first, with inclusive lower bounds. A record 30 days old
            // goes to Aging0to30, 45 or 60 days to Aging31to60, 90 days to Aging61to90 and 91 days
            // to Aging91plus. Dates after today also land in Aging0to30.
            if (record.Date >= _today.AddDays(-30))
            {
                Aging0to30 += record.Amount;
                return;
            }

            if (record.Date >= _today.AddDays(-60))
            {
                Aging31to60 += record.Amount;
                return;
            }

            if (record.Date >= _today.AddDays(-90))
            {
                Aging61to90 += record.Amount;
                return;
            }

            Aging91plus += record.Amount;
        }
    }
}
