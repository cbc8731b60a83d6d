/*
 * Carries F1 and F2 balance strings, before and after the edit, plus the moved patients'
 * per-provider rows; the constructor starts that list empty, so it is not null until reassigned.
 */
using System.Collections.Generic;

namespace FamilyEdit.DTO
{
    public class EditBalancesDisplayDto
    {
        public string F1BalanceAfterMovingCurrentTransactions { get; set; }
        public string F1BalanceAfterFamilyEdit { get; set; }
        public string F2BalanceAfterMovingCurrentTransactions { get; set; }
        public string F2BalanceAfterFamilyEdit { get; set; }
        public List<ProviderBalancesByPatientDto> MovedPatientsTransactions { get; set; }

        public EditBalancesDisplayDto()
        {
            MovedPatientsTransactions = new List<ProviderBalancesByPatientDto>();
        }
    }
}
