using Rallato.PORep.Referral;

namespace Rallato.POAssist
{
    /// <summary>
    /// A referral source or target (admin.referral) with its address, as labels and documents print
    /// it; an id that no row holds gives empty names.
    /// </summary>
    public partial class ReferralEntity
    {
        public ReferralEntity()
        {
        }

        public ReferralEntity(int referralId)
        {
            ReferralRecord record = new ReferralRecord(referralId);
            ReferralId = record.ReferralId;
            LastName = record.LastName ?? string.Empty;
            FirstName = record.FirstName ?? string.Empty;
            MiddleInitial = record.MiddleName ?? string.Empty;
            Title = record.Title ?? string.Empty;
            Salutation = record.Salutation ?? string.Empty;
            Email_Address = record.EmailAddress ?? string.Empty;
            Address = new Address(record.AddressId);
        }

        public int ReferralId { get; set; }

        public string LastName { get; set; } = string.Empty;

        public string FirstName { get; set; } = string.Empty;

        public string MiddleInitial { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;

        public string Salutation { get; set; } = string.Empty;

        public string Email_Address { get; set; } = string.Empty;

        public Address Address { get; set; } = new Address();
    }

    /// <summary>A doctor or other source that referred a patient to the practice.</summary>
    public class ReferredByOtherEntity : ReferralEntity
    {
        public ReferredByOtherEntity()
        {
        }

        public ReferredByOtherEntity(int referralId) : base(referralId)
        {
        }
    }

    /// <summary>A doctor the practice referred a patient to.</summary>
    public class ReferredToEntity : ReferralEntity
    {
        public ReferredToEntity()
        {
        }

        public ReferredToEntity(int referralId) : base(referralId)
        {
        }
    }
}
