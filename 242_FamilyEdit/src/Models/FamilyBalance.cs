/*
 * Wraps an AgingRecord and exposes its TotalBalance as the family total; if the record is null,
 * reading the property throws.
 */
using Rallato.PORep.Finance;

namespace FamilyEdit.Models
{
    public class FamilyBalance : Rallato.POAssist.Repository.PersistentWrapperBase<AgingRecord>
    {
        public FamilyBalance(AgingRecord record)
        {
            Record = record;
        }

        public decimal TotalFamilyBalance 
        { 
            get 
            { 
                return Record.TotalBalance; 
            } 
        }
    }
}
