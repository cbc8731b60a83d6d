/*
 * Holds decimal current and history balances for a family and for its moved patients, an
 * IsThisFamily1 flag, and per-provider rows; the row list starts empty, not null.
 */
using System.Collections.Generic;

namespace FamilyEdit.DTO
{
    public class EditBalancesDto
    {
        public decimal FamilyCurrent { get; set; }
        public decimal FamilyHistory { get; set; }
        public decimal MovedPatientsCurrent { get; set; }
        public decimal MovedPatientsHistory { get; set; }
        public bool IsThisFamily1 { get; set; }

        public List<ProviderBalancesByPatientDto> MovedPatientsTransactions { get; set; }

        public EditBalancesDto()
        {
            MovedPatientsTransactions = new List<ProviderBalancesByPatientDto>();
        }
    }
}
