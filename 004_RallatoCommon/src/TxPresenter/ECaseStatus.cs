namespace Rallato.Common.TxPresenter
{
    /// <summary>
    /// Describes the status of a quote in the ETreatmentPlanPresenters_dx
    /// </summary>
    public enum ECaseStatus : byte
    {
        /// <summary>
        /// The values are fixed from 0 to 10 because they are stored as bytes, so keep each number
        /// stable.
        /// </summary>
        Undefined = 0,
        Created = 1,
        Printed = 2,
        PreAuthPrim = 3,
        PreAuthSec = 4,
        FollowUpMade = 5,
        Referred = 6,
        Proposed = 7,
        Accepted = 8,
        Rejected = 9,
        Completed = 10
    }
}
