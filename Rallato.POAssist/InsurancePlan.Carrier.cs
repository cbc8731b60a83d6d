namespace Rallato.POAssist
{
    public partial class InsurancePlan
    {
        /// <summary>The carrier of the plan (admin.inscarrier insid, the plan's Ins_id).</summary>
        public int CarrierId => PlanId;
    }
}
