using System;
using Rallato.Common.Documents;
using Rallato.Common.Progress;
using Rallato.POAssist.Insurance;
using Rallato.PORep;

namespace Rallato.POAssist
{
    // The entities that Document Center documents are filed under (admin.docattach: attachtotype, attachtoentityid).

    public partial class Provider : IDocumentAttachmentEntity
    {
        public string MiddleName => _middleInitial;

        public DocumentAttachmentKey AttachmentKey => new DocumentAttachmentKey { Type = EAttachmentEntityType.Provider, ForiegnKey = ProviderId.ConvertProviderIdToInt() };

        public string Name_AttachmentNode => Name_LFM;

        public string Name_TitleBar => Name_LFM;

        public string Email_Address => string.Empty;
    }

    public partial class Employer : IDocumentAttachmentEntity
    {
        /// <summary>No employer yet (the employer picker fills one in).</summary>
        public Employer() : this((EmployerRecord)null)
        {
        }

        public int EmployerId => record?.EmployerId ?? 0;

        public DocumentAttachmentKey AttachmentKey => new DocumentAttachmentKey { Type = EAttachmentEntityType.Employer, ForiegnKey = EmployerId };

        public string Name_AttachmentNode => Name;

        public string Name_TitleBar => Name;

        public string Email_Address => string.Empty;
    }

    public partial class ReferralEntity : IDocumentAttachmentEntity
    {
        public bool IsValid => ReferralId != 0;

        /// <summary>"Last, First M".</summary>
        public string Name_LFM
        {
            get
            {
                string name = LastName;
                if (!string.IsNullOrEmpty(FirstName))
                    name += ", " + FirstName;
                if (!string.IsNullOrEmpty(MiddleInitial))
                    name += " " + MiddleInitial;
                return name.Trim();
            }
        }

        public DocumentAttachmentKey AttachmentKey => new DocumentAttachmentKey
        {
            Type = this is ReferredToEntity ? EAttachmentEntityType.ToReferral : EAttachmentEntityType.ByReferral,
            ForiegnKey = ReferralId
        };

        public string Name_AttachmentNode => Name_TLFM;

        public string Name_TitleBar => Name_TLFM;
    }
}

namespace Rallato.POAssist.Insurance
{
    public abstract partial class InsuranceCarrier : IDocumentAttachmentEntity
    {
        public DocumentAttachmentKey AttachmentKey => new DocumentAttachmentKey
        {
            Type = IsDental ? EAttachmentEntityType.DentalCarrier : EAttachmentEntityType.MedicalCarrier,
            ForiegnKey = CarrierId
        };

        public string Name_AttachmentNode => CompanyName;

        public string Name_TitleBar => CompanyName;

        public string Email_Address => string.Empty;
    }
}
