/*
 * Holds one provider record: paired local ids, name parts, NPI, DEA and state license numbers with
 * their expiry dates, five DEA schedule flags, a display id and an enabled flag. LastFirst is its
 * only computed value.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    #region Using Region
    using System;
    #endregion

    public class Provider
    {
        #region {%region Properties%}

        public string LocalProviderId1 { get; set; }

        public string LocalProviderId2 { get; set; }

        public string Title { get; set; }
        
        public string FirstName { get; set; }
        
        public string LastName { get; set; }
        
        public string MiddleInitial { get; set; }
        
        public string Suffix { get; set; }
        
        public string SpecialtyCd { get; set; }
        
        public string Email { get; set; }
        
        public string Npi { get; set; }

        public string Dea { get; set; }

        public DateTime DeaExpireDate { get; set; }

        public string StateLicenseNumber { get; set; }

        public string IssuingState { get; set; }

        public DateTime StateLicenseExpireDate { get; set; }

        public bool DeaSchedule1 { get; set; }

        public bool DeaSchedule2 { get; set; }

        public bool DeaSchedule3 { get; set; }

        public bool DeaSchedule4 { get; set; }

        public bool DeaSchedule5 { get; set; }

        public string DisplayId { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Produces "FirstName Title, LastName", so FirstName "A", Title "Dr." and LastName "B"
        /// give "A Dr., B". Null parts become empty text, so a null Title leaves "A , B".
        /// </summary>
        public string LastFirst
        {
            get { return string.Format("{0} {1}, {2}",this.FirstName, this.Title, this.LastName); }
        }
        
        #endregion // {%endregion Properties%}
    } // end class Provider
}
