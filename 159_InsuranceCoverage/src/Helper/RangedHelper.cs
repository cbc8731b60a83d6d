/*
 * Detects overlapping procedure-code ranges in a list and flags every row involved. Ranges are
 * compared as text, case-insensitively and with inclusive ends. A range with a blank begin or end
 * never overlaps anything. CheckForOverlaps clears every IsOverlapped flag first, so afterwards
 * the flags reflect only the current list.
 */
using System;
using System.Collections.Generic;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Helper
{
    public static class RangedHelper
    {      

        /// <summary>
        /// Three tests are made: the source begin lies inside the target, the source end lies
        /// inside the target, or the source covers the target. Touching ends count, so D1000–D2000
        /// and D2000–D3000 overlap at D2000. The comparison goes character by character, not by
        /// numeric value.
        /// </summary>
        private static bool IntersectsOrIncludes(IRangedProcedureObject source, IRangedProcedureObject target)
        {
            bool foundError = false;
            if (!string.IsNullOrWhiteSpace(source.BeginProc) && !string.IsNullOrWhiteSpace(source.EndProc) &&
                !string.IsNullOrWhiteSpace(target.BeginProc) && !string.IsNullOrWhiteSpace(target.EndProc))
            {
                bool isSourceBeginAfterTargetBegin = string.Compare(source.BeginProc, target.BeginProc, StringComparison.OrdinalIgnoreCase) >= 0;
                bool isSourceBeginBeforeTargetEnd = string.Compare(source.BeginProc, target.EndProc, StringComparison.OrdinalIgnoreCase) <= 0;

                bool isSourceEndAfterTargetBegin = string.Compare(source.EndProc, target.BeginProc, StringComparison.OrdinalIgnoreCase) >= 0;
                bool isSourceEndBeforeTargetEnd = string.Compare(source.EndProc, target.EndProc, StringComparison.OrdinalIgnoreCase) <= 0;

                bool encapsulatesSourceStart = string.Compare(source.BeginProc, target.BeginProc, StringComparison.OrdinalIgnoreCase) <= 0;
                bool encapsulatesSourceEnd = string.Compare(source.EndProc, target.EndProc, StringComparison.OrdinalIgnoreCase) >= 0;

                foundError = (isSourceBeginAfterTargetBegin && isSourceBeginBeforeTargetEnd) ||
                         (isSourceEndAfterTargetBegin && isSourceEndBeforeTargetEnd) ||
                         (encapsulatesSourceStart && encapsulatesSourceEnd);
            }

            return foundError;
        }

        /// <summary>
        /// Each pair is tested once, because j starts at i and the case j == i is skipped. Both
        /// rows of an overlapping pair are flagged. An empty or single-item list returns false.
        /// </summary>
        public static bool CheckForOverlaps(List<IRangedProcedureObject> targetList)
        {
            bool foundError = false;

            foreach (var source in targetList)
            {
                source.IsOverlapped = false;
            }           
            for (int i = 0; i < targetList.Count; i++)
            {
                IRangedProcedureObject source = targetList[i];                
                for (int j = i; j < targetList.Count; j++)
                {
                    IRangedProcedureObject target = targetList[j];
                    if (j != i && IntersectsOrIncludes(source, target))
                    {
                        foundError = true;
                        source.IsOverlapped = true;
                        target.IsOverlapped = true;
                    }
                }
            }

            return foundError;
        }
    }

    public class MaximumDeductibleConditions
    {
        public int PatientId { get; set; }
        public int InsuredId { get; set; }
        public int CarrierId { get; set; }
        public int DeductibleOrMaximumFlag { get; set; }
        public bool IsOutOfNetwork { get; set; }
    }
}
