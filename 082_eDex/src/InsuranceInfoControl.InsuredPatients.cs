using Rallato.Common.Patient;
using Rallato.POAssist.eDexEntities;

namespace eDex
{
    public partial class InsuranceInfoControl
    {
        /// <summary>Lists the patients insured by the carrier; a double-click opens one as an active patient.</summary>
        private void GetInsurancePatients()
        {
            ContactCategory patients = FindCatByPatientStatus(EPatientStatus.Patient);
            InsuredPatLB.SetData(_ins.GetInsuredPatientList(patients), patients);
        }
    }
}
