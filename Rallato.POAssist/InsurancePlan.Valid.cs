namespace Rallato.POAssist
{
    /// <summary>A plan stands for an insurance plan row once it has its id (the WebSync insurance review, 224).</summary>
    public partial class InsurancePlan
    {
        public bool IsValid
        {
            get { return PlanId != 0; }
        }
    }
}
