using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;

namespace Report.NewPatientSummary.Models
{
    /// <summary>
    /// A pending continuing care (recall) of a patient, with its type's name: the recalls that the New Patient
    /// Summary lists for the new patients of the range.
    /// </summary>
    [DynamicQueryStatement(nameof(SelectContinuingCareQuery))]
    public class ContinuingCare : Persistent
    {
        public const string NewPatientContinuingCareFilterKey = "NewPatientContinuingCareFilterKey";

        public static string SelectContinuingCareQuery()
        {
            return "SELECT r.RecallId AS Id, r.PatId AS PatientId, t.Name AS Name, r.DueDate AS DueDate FROM admin.RecallPending r " +
                   "JOIN admin.Patient p ON p.PatId = r.PatId LEFT JOIN admin.RecallType t ON t.RecallId = r.RecallId";
        }

        [ColumnMapping("Id")]
        public short Id { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("Name")]
        public string Name { get; set; }

        [ColumnMapping("DueDate")]
        public DateTime DueDate { get; set; }

        /// <summary>
        /// The recalls of the patients of the selected providers and billing types whose first visit is in the range:
        /// providers, billing types, range start, range end.
        /// </summary>
        [AdHocFilterBuilder(NewPatientContinuingCareFilterKey)]
        public static Tuple<string, object[]> NewPatientContinuingCareFilterBuilder(object[] @params)
        {
            var providers = (@params.ElementAtOrDefault(0) as IEnumerable<string> ?? throw new InvalidOperationException("First item should be providers ids")).ToList();
            var billingTypes = (@params.ElementAtOrDefault(1) as IEnumerable<byte> ?? throw new InvalidOperationException("Second item should be billing types ids")).ToList();
            var start = @params.ElementAtOrDefault(2) as DateTime? ?? throw new InvalidOperationException("Third item should be date start");
            var end = @params.ElementAtOrDefault(3) as DateTime? ?? throw new InvalidOperationException("Fourth item should be date end");

            var query = $"p.ProvId1 IN ({string.Join(",", providers.Select(_ => "?"))}) " +
                        $"AND p.GuarId IN (SELECT a.GuarId FROM admin.Aging a WHERE a.BillingType IN ({string.Join(",", billingTypes.Select(_ => "?"))})) " +
                        "AND p.FirstVisit >= ? AND p.FirstVisit <= ?";
            return new Tuple<string, object[]>(query,
                providers.Cast<object>().Concat(billingTypes.Cast<object>()).Concat(new object[] { start, end }).ToArray());
        }
    }
}
