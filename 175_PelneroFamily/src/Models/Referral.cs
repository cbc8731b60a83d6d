/*
 * Holds a ReferralRecord and an optional AddressRecord as one referral, with ActId and a
 * speciality description kept outside the records. Name and type properties read and write the
 * referral record, and address properties read and write the address record when one was supplied.
 * The three constructors chain, each adding one more value to the previous one.
 */
using System;
using Rallato.PORep.Referral;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;
using Rallato.Common.Referral;

namespace Pelnero.Family.Models
{
    public class Referral
    {

        #region Private Fields

        private readonly ReferralRecord _record;

        private readonly AddressRecord _address;

        #endregion

        #region Constructors

        public Referral(ReferralRecord record, int actId)
        {
            _record = record;
            this.ActId = actId;
        }

        public Referral(ReferralRecord record, int actId, string specialityDescription) : this(record, actId)
        {
            this.SpecialityDescription = specialityDescription;
        }

        public Referral(ReferralRecord record, AddressRecord address,int actId, string specialityDescription) : this(record, actId, specialityDescription)
        {
            this._address = address;
        }

        #endregion

        #region Properties

        public virtual int ActId { get; private set; }

        public EReferralType Type
        {
            get { return _record.Type; }
            set { _record.Type = value; }
        }

        public string FirstName
        {
            get { return _record.FirstName; }
            set { _record.FirstName = value; }
        }

        public string LastName
        {
            get { return _record.LastName; }
            set { _record.LastName = value; }
        }

        public string Street
        {
            // The address getters return an empty string rather than null when no address was
            // given.
            get { return Address == null ? string.Empty : Address.Street; }
            // The setters have no such guard and need an address: with the first two constructors
            // Address is null, so setting throws NullReferenceException.
            set { this.Address.Street = value; }
        }

        public string StreetAlt
        {
            get { return Address == null ? string.Empty : Address.Street2; }
            set { this.Address.Street2 = value; }
        }

        public string City
        {
            get { return Address == null ? string.Empty : Address.City; }
            set { this.Address.City = value; }
        }

        public string State
        {
            get { return Address == null ? string.Empty : Address.State; }
            set { this.Address.State = value; }
        }

        public string ZipCode
        {
            get { return Address == null ? string.Empty : Address.Zip; }
            set { this.Address.Zip = value; }
        }

        public string Phone
        {
            get { return Address == null ? string.Empty : Address.Phone; }
            set { this.Address.Phone = value; }
        }

        /// <summary>
        /// Null unless one of the two longer constructors supplied it.
        /// </summary>
        public string SpecialityDescription { get; }

        /// <summary>
        /// Record and Address expose the wrapped objects themselves, so changes made through them
        /// show in this object's properties.
        /// </summary>
        public ReferralRecord Record
        {
            get { return _record; }
        }

        public AddressRecord Address
        {
            get { return _address; }
        }

        #endregion

    }
}
