using System;
using Rallato.Persist.Common;
using Rallato.PORep.FamilyFile;

namespace Rallato.POAssist
{
    /// <summary>
    /// Saving an address as a new admin.address row (the WebSync imports, 224): DbAdd gives the row's id in
    /// AddressId, and DbUpdate writes the parts back to that row.
    /// </summary>
    public partial class Address
    {
        /// <summary>The admin.address row this address was saved as (0 while it is not saved).</summary>
        public int AddressId { get; set; }

        /// <summary>An address stands for a saved row once it has its id.</summary>
        public bool IsValid
        {
            get { return AddressId != 0; }
        }

        /// <summary>Saved addresses are the same when they are the same row (a family's shared address, 224's phone change); an unsaved one is only itself.</summary>
        public override bool Equals(object obj)
        {
            return obj is Address other && (ReferenceEquals(this, other) || AddressId != 0 && AddressId == other.AddressId);
        }

        public override int GetHashCode()
        {
            return AddressId != 0 ? AddressId : base.GetHashCode();
        }

        public DBOpResult DbAdd()
        {
            return DbAdd(null);
        }

        public DBOpResult DbAdd(IConnection connection)
        {
            try
            {
                AddressRecord record = new AddressRecord();
                CopyTo(record);
                record.Count = 1;
                if (!record.Insert(connection))
                    return new DBOpResult(EDBResult.Failed);
                AddressId = record.AddressId;
                return new DBOpResult(EDBResult.Success);
            }
            catch (Exception)
            {
                return new DBOpResult(EDBResult.Failed);
            }
        }

        public DBOpResult DbUpdate(IConnection connection)
        {
            try
            {
                if (AddressId == 0)
                    return new DBOpResult(EDBResult.Failed);
                AddressRecord record = new AddressRecord(AddressId, connection);
                CopyTo(record);
                return new DBOpResult(record.Update(connection) ? EDBResult.Success : EDBResult.Failed);
            }
            catch (Exception)
            {
                return new DBOpResult(EDBResult.Failed);
            }
        }

        private void CopyTo(AddressRecord record)
        {
            record.Street = Street;
            record.Street2 = Street2;
            record.City = City;
            record.State = State;
            record.Zip = Zip;
            record.Phone = Phone;
        }
    }
}
