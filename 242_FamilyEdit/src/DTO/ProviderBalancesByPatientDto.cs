/*
 * One display row holding a patient name, a formatted balance, a provider and a family, all as
 * strings.
 */
using FamilyEdit.Interfaces;

namespace FamilyEdit.DTO
{
    public class ProviderBalancesByPatientDto : IProviderBalancesByPatientDto
    {
        public string Name { get; set; }
        public string Balance { get; set; }
        public string Prov { get; set; }
        public string Family { get; set; }
    }
}
