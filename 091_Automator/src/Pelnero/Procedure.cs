namespace Automator.Pelnero
{
    /// <summary>
    /// A procedure as the chart's broker reports it on "Procedure Add".
    /// </summary>
    public class Procedure
    {
        public string ProcedureId;
        public string AdaCode;
        public string ProviderId;
        public bool DoNotBillInsurance;
        public string Amount;
        public string ProcedureType;
        public string Tooth;
        public string ToothRange;
    }
}
