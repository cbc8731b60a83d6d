/*
 * Loads one ProviderRecord by its string id and copies its name, title, address and phone fields
 * into a ProviderInfo.
 */
using Rallato.PORep.Practice;
using Brivino.Core;
using Brivino.Core.Entities;

namespace Pelnero.DataAccess.Faircom
{
    public class ProviderInfoDao : IProviderInfoDao
    {
        public ProviderInfo Load(string id)
        {
            var practiceRecord = new ProviderRecord(id);
            // Id is taken from the loaded record's ProviderId, not from the id passed in.
            return new ProviderInfo()
            {
                FirstName = practiceRecord.First,
                LastName = practiceRecord.Last,
                MI = practiceRecord.Initial,
                Title = practiceRecord.Title,
                Street1 = practiceRecord.Street,
                Street2 = practiceRecord.Street2,
                City = practiceRecord.City,
                State = practiceRecord.State,
                Zip = practiceRecord.Zip,
                Phone = practiceRecord.Phone,
                Id = practiceRecord.ProviderId
            };
        }
    }
}
