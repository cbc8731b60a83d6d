using Rallato.RptArchitect.Treatment;

namespace Rallato.RptArchitect.TxPlanner
{
  public partial class PracticeCaseReportBiz
  {
    /// <summary>The dialog's choices as the practice-wide loader applies them: cases, patients' names, procedures.</summary>
    private TxTreatmentPraticeFilter GetTxTreatmentPraticeFilter()
    {
      TxTreatmentPraticeFilter filter = new TxTreatmentPraticeFilter();
      filter.CaseFilter = FilterTxCase;
      filter.PatientFilter = GetPatRecord;
      filter.ProcedureFilter = FilterProcedureRec;
      return filter;
    }
  }
}
