using System;
using Rallato.Common.Progress;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>
    /// One line of the patient's progress notes: an item of the chart progress (a procedure, a
    /// clinical note, a perio exam, ...) with the values that the notes show for it.
    /// </summary>
    public class ProgressNotesDisplayItem
    {
        private readonly ProcedureContainer _procedure;

        public ProgressNotesDisplayItem(IProgressItemContainer container, Patient patient)
        {
            ContainerClass = container;
            Patient = patient;
            _procedure = container as ProcedureContainer;
        }

        /// <summary>The progress item shown.</summary>
        public IProgressItemContainer ContainerClass { get; private set; }

        public Patient Patient { get; private set; }

        public DateTime Date { get { return ContainerClass.Date; } }
        public string ProviderId { get { return _procedure != null ? _procedure.ProviderId : string.Empty; } }
        public string ToothString { get { return _procedure != null ? _procedure.ToothString : string.Empty; } }
        public string Surface { get { return _procedure != null ? _procedure.Surface : string.Empty; } }
        public string AdaCode { get { return _procedure != null ? _procedure.AdaCode : string.Empty; } }
        public decimal AmountDecimal { get { return _procedure != null ? _procedure.Amount : 0m; } }
        public string Note { get { return _procedure != null ? _procedure.Note ?? string.Empty : string.Empty; } }

        public string Description
        {
            get { return _procedure != null ? _procedure.GetProcedureCode().Description : string.Empty; }
        }

        /// <summary>The procedure's chart status as the notes abbreviate it.</summary>
        public string StatusString
        {
            get
            {
                if (_procedure == null)
                    return string.Empty;
                switch (_procedure.ChartStatus)
                {
                    case EChartStatus.Completed: return "C";
                    case EChartStatus.Existing: return "E";
                    case EChartStatus.ExistingOther: return "EO";
                    case EChartStatus.Condition: return "Cond";
                    case EChartStatus.TreatmentPlanA:
                    case EChartStatus.TreatmentPlanB:
                    case EChartStatus.TreatmentPlanC: return "TP";
                    default: return _procedure.ChartStatus.ToString();
                }
            }
        }
    }
}
