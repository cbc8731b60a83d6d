/*
 * Wraps an InsCarrierRec whose carrier name, group, payer, address and phone fields are read and
 * written directly on the record. InsuredId and PartyId are not stored in the record: they are
 * fixed when the object is built and stay 0 when the single-argument constructor is used.
 */
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;

namespace Pelnero.Family.Models
{
    public class Insurance : PersistentWrapperBase<InsCarrierRec>
    {
        #region Constructors

        public Insurance(InsCarrierRec record)
        {
            Record = record;
        }

        /// <summary>
        /// Chains to the record constructor first so that Record is set, then keeps the insured and
        /// party ids on this object only.
        /// </summary>
        public Insurance(InsCarrierRec record, int insuredid, int partyId): this(record)
        {
            InsuredId = insuredid;
            PartyId = partyId;
        }
        #endregion

        #region Properties

        public virtual int Id => Record.CarrierId;

        /// <summary>
        /// Private setters mean these ids can only be set by the constructor.
        /// </summary>
        public virtual int InsuredId { get; private set; }

        public virtual int PartyId { get; private set; }

        public string PayerId
        {
            get { return Record.PayerId; }
            set { Record.PayerId = value; }
        }

        public string CompanyName
        {
            get { return Record.CompanyName; }
            set { Record.CompanyName = value; }
        }

        public string GroupName
        {
            get { return Record.GroupName; }
            set { Record.GroupName = value; }
        }

        public string GroupNum
        {
            get { return Record.GroupNum; }
            set { Record.GroupNum = value; }
        }

        public string City
        {
            get { return Record.City; }
            set { Record.City = value; }
        }

        public string State
        {
            get { return Record.State; }
            set { Record.State = value; }
        }

        public string Street
        {
            get { return Record.Street; }
            set { Record.Street = value; }
        }

        public string StreetAlt
        {
            get { return Record.Street2; }
            set { Record.Street2 = value; }
        }

        public string Phone
        {
            get { return Record.Phone; }
            set { Record.Phone = value; }
        }

        /// <summary>
        /// PhoneExt is stored in the record's Extension field.
        /// </summary>
        public string PhoneExt
        {
            get { return Record.Extension; }
            set { Record.Extension = value; }
        }
        
        /// <summary>
        /// ZipCode maps to the record's Zipcode field.
        /// </summary>
        public string ZipCode
        {
            get { return Record.Zipcode; }
            set { Record.Zipcode = value; }
        }

        #endregion
    }
}
