using Rallato.PORep;

namespace Rallato.POAssist.Insurance
{
    /// <summary>
    /// An insurance carrier of the practice (InsCarrier), dental or medical; IsValid once it stands for
    /// a stored carrier (the carrier pickers fill it with the one chosen).
    /// </summary>
    public abstract partial class InsuranceCarrier
    {
        protected InsuranceCarrier()
        {
        }

        protected InsuranceCarrier(int carrierId)
        {
            Load(carrierId);
        }

        public abstract bool IsDental { get; }

        public bool IsValid { get; private set; }

        public int CarrierId { get; private set; }

        public string CompanyName { get; private set; }

        public string GroupName { get; private set; }

        public string GroupNum { get; set; }

        public string CompanyStreet { get; set; }

        public string CompanyCity { get; set; }

        public string CompanyState { get; set; }

        public string CompanyZip { get; set; }

        /// <summary>Reads the carrier with the given id; false (and not valid) when there is none.</summary>
        public bool Load(int carrierId)
        {
            var record = new InsCarrierRecord(carrierId);
            IsValid = record.CarrierId == carrierId && carrierId != 0;
            if (IsValid)
                Fill(record);
            return IsValid;
        }

        public void Fill(InsCarrierRecord record)
        {
            CarrierId = record.CarrierId;
            CompanyName = record.CompanyName;
            GroupName = record.GroupName;
            GroupNum = record.GroupNum;
            CompanyStreet = record.Street;
            CompanyStreet2 = record.Street2;
            CompanyCity = record.City;
            CompanyState = record.State;
            CompanyZip = record.Zipcode;
            IsValid = true;
        }
    }

    public class DentalCarrier : InsuranceCarrier
    {
        public DentalCarrier() { }

        public DentalCarrier(int carrierId) : base(carrierId) { }

        public override bool IsDental => true;
    }

    public class MedicalCarrier : InsuranceCarrier
    {
        public MedicalCarrier() { }

        public MedicalCarrier(int carrierId) : base(carrierId) { }

        public override bool IsDental => false;
    }
}
