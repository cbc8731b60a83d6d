#region File Information
/**********************************************************************
Description:    Note: this is not a "Standard" DAL, it just describes
                one License Record

**********************************************************************/
#endregion

namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    #endregion

    /// <summary>
    /// Holds one licence record. It is not a data access class.
    /// </summary>
    public class License
    {
        #region Properties

        public DateTime ExpirationDate;

        public int AllowedProviders;

        public int InUseProviders;

        public int AvailableUsers
        {
            get
            {
                int dif = AllowedProviders - InUseProviders;
                // Clamped at zero, so using more providers than allowed reports 0 available rather
                // than a negative count. For example, 5 allowed and 7 in use gives 0.
                return dif < 0 ? 0 : dif;
            }
        }


        /// <summary>
        /// Whether the license Agreement has been accepted
        /// </summary>
        public bool AgreementAccepted;

        /// <summary>
        /// LocalId for user who accepted the Agreement.
        /// </summary>
        public string AgreementUserId1;

        /// <summary>
        /// LocalId for user who accepted the Agreement.
        /// </summary>
        public string AgreementUserId2;

        private int savedWarningDays;

        /// <summary>
        /// The setter keeps the value within 10 to 90. For example, 5 is stored as 10, 120 as 90,
        /// and 30 stays 30.
        /// </summary>
        public int WarningDays
        {
            get { return savedWarningDays; }
            set
            {
                if (value < 10)
                {
                    savedWarningDays = 10;
                }
                else if (value > 90)
                {
                    savedWarningDays = 90;
                }
                else
                {
                    savedWarningDays = value;
                }
            }
        }

        #endregion

    }
}
