namespace Rallato.POAssist
{
    public partial class Patient
    {
        /// <summary>
        /// Drops the patient's cached referrals, so that the next read loads what a referral dialog has just saved.
        /// </summary>
        public void Kludge_RefreshPatientReferral()
        {
            _referrals = null;
        }
    }
}
