using System;

namespace Rallato.Common.Referral
{
	/// <summary>
	/// Type of referral (from patient, from other dr, to dr)
	/// </summary>
    public enum EReferralType : byte
    {
        /// <summary>
        /// Explicit values 0 to 2; keep them unchanged because they are stored.
        /// </summary>
        ByPatient = 0
        ,
        ByOther = 1
        ,
        To = 2
    }
}
