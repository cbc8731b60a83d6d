/*
 * Carries patient identity and demographics into the panel's SelectPatient, which copies each
 * field into its own Patient record.
 */
using System;

namespace Automator.PresenterPanel {
    public class AutomatorPatient {

        public string PatGuid;
        public string PatId;
        public string ChartNum;
        public string Social;
        public string FirstName;
        public string LastName;
        public string MiddleInitial;
        public string PreferredName;
        public DateTime DateOfBirth;
        public Genders Gender;

        /// <summary>
        /// SelectPatient casts these values numerically.
        /// </summary>
        public enum Genders {
            Male = 0x01,
            Female = 0x02,
            Unknown = 0x03
        }

    }

}
