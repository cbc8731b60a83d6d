using Rallato.Common.Mouth;
using Rallato.Common.Progress;

namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        private static readonly string[] Arches = { "UP", "LO" };
        private static readonly string[] Quadrants = { "UR", "UL", "LL", "LR" };

        /// <summary>
        /// The tooth column of a completed procedure, in the US numbering that the chart writes (see
        /// <see cref="GetToothString(ERallatoToothNumber, ERallatoToothNumber, EProcedureTreatmentArea, EAdditionalCodesFlag, EToothNumberingSystem)"/>).
        /// </summary>
        public static string GetToothString(ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd, EProcedureTreatmentArea treatmentArea, EAdditionalCodesFlag additionalCodes)
        {
            return GetToothString(rangeStart, rangeEnd, treatmentArea, additionalCodes, EToothNumberingSystem.US);
        }

        /// <summary>
        /// The tooth column of a completed procedure: the arch, sextant or quadrant that
        /// <see cref="TreatmentAreaExtentions.ParseAdditionalCode"/> read from the procedure's surfaces
        /// (its position 1, 2, ... in EAdditionalCodesFlag), otherwise the tooth or the tooth range
        /// ("3" or "3-5"); empty for the whole mouth or where no tooth is charted.
        /// </summary>
        public static string GetToothString(ERallatoToothNumber rangeStart, ERallatoToothNumber rangeEnd, EProcedureTreatmentArea treatmentArea, EAdditionalCodesFlag additionalCodes, EToothNumberingSystem system)
        {
            var position = (int)additionalCodes;
            switch (treatmentArea)
            {
                case EProcedureTreatmentArea.Arch:
                    return position >= 1 && position <= Arches.Length ? Arches[position - 1] : string.Empty;
                case EProcedureTreatmentArea.Sextant:
                    return position >= 1 && position <= 6 ? "S" + position : string.Empty;
                case EProcedureTreatmentArea.Quadrant:
                    return position >= 1 && position <= Quadrants.Length ? Quadrants[position - 1] : string.Empty;
                case EProcedureTreatmentArea.Mouth:
                    return string.Empty;
            }

            if ((short)rangeStart <= 0)
                return string.Empty;
            var start = rangeStart.StringValue(system);
            return (short)rangeEnd <= 0 || rangeEnd == rangeStart ? start : start + "-" + rangeEnd.StringValue(system);
        }
    }
}
