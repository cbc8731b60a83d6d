/*
 * Read-only adapter that exposes a v_Referral record as IRallatoReferral. Most properties pass
 * straight through. ReferralType casts the stored Ref_type to EReferralType. SpecialtyText looks
 * up the specialty description in the database on first use and caches it.
 */
using System;
using Rallato.PORep;
using ValtaNix.Common.Interfaces;
using Rallato.PORep.ViewBasedClasses;
using Rallato.Common.Referral;
using Rallato.Persist.Core;



namespace ValtaNix.Common.Classes
{
    internal class Referral : IRallatoReferral
    {
        private v_Referral _referral;
        /// <summary>
        /// Cache for the trimmed specialty description; null until the first lookup.
        /// </summary>
        private string _specialtyText;

        public string FirstName => _referral.First_name;

        public string LastName => _referral.Last_name;

        public string MI => _referral.Mi;

        public string Email => _referral.Email_address1;

        public string Email2 => _referral.Email_address2;

        public string Contact => _referral.Contact_id;

        public bool IsNonPerson => _referral.Non_person_flag;

        public string Salutation => _referral.Salutation;

        public string Title => _referral.Title;

        public bool SendEmail => _referral.Send_email;

        public bool UseEmail => _referral.Use_email;

        public int SpecialtyID => _referral.Specialty_id;

        /// <summary>
        /// Queries only when nothing is cached and SpecialtyID is positive; an id of 0 or below
        /// returns null without touching the database. Each lookup creates its own connection from
        /// a new Manager. The stored description is trimmed, so "  Surgery " is cached as
        /// "Surgery", and later reads return the cached text.
        /// </summary>
        public string SpecialtyText
        {
            get
            {
                if ((_specialtyText == null) && (SpecialtyID > 0))
                {
                    Manager manager = new Manager();
                    Connection connection = manager.CreateConnection();
                    v_DEF_Specialty defSpecRec = connection.GetEntity<v_DEF_Specialty>(SpecialtyID);
                    _specialtyText = defSpecRec.Description.Trim();
                }
                return (_specialtyText);
            }
        }

        public int ReferralID => _referral.Ref_id;

        /// <summary>
        /// A plain cast, so a stored number that EReferralType does not define still becomes an
        /// enum value, just one with no name.
        /// </summary>
        public EReferralType ReferralType => (EReferralType)_referral.Ref_type;

        public string Note => _referral.Note;

        public string Address_Line1 => _referral.Address_line1;

        public string Address_line2 => _referral.Address_line2;

        public string City => _referral.City;

        public string State => _referral.State;

        public string Zip => _referral.Zip;

        public string Phone => _referral.Phone;

        public string Phone_ext => _referral.Phone_ext;

        public string OtherPhone => _referral.Other_phone;

        public string Fax => _referral.Fax;

        public DateTime Automodifiedtimestamp => _referral.Automodifiedtimestamp;

        public Referral()
        {
        }

        public Referral(v_Referral r)
        {
            _referral = r;
        }
    }
}
