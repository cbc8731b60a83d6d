/*
 * Sends pay-feature availability reads and writes to a data-access object chosen by feature name.
 * The constructor builds a name-to-DAO map with one insurance DAO. Both methods act only when the
 * data id is an InsurancePayDataId, and they look up its PayFeatureName in that map.
 */
using System.Collections.Generic;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Brivino.Core.Entities;
using Brivino.Pos.Core.PayFeatureService;

namespace Pelnero.Common.Services
{
    public class PayFeatureService : IPayFeatureService
    {
        private readonly Dictionary<string, IPayFeatureDao> payFeatureDaoDictionary;
        public PayFeatureService()
        {
            var insurancePayFeatureDao = new InsurancePayFeatureDao();
            payFeatureDaoDictionary = new Dictionary<string, IPayFeatureDao>
            {
                { insurancePayFeatureDao.PayFeatureName, insurancePayFeatureDao }
            };
        }

        public bool IsPayFeatureAvailable(IDataId payFeature)
        {
            // Any other IDataId type, or null, makes the cast yield null, so the method returns
            // false without touching a DAO.
            var castedPayFeature = payFeature as InsurancePayDataId;
            return castedPayFeature != null &&
                   payFeatureDaoDictionary[castedPayFeature.PayFeatureName].IsPayFeatureAvailable();
        }

        public void SetPayFeatureAvailableTo(IDataId payFeature, bool setEnabled)
        {
            var castedPayFeature = payFeature as InsurancePayDataId;
            if (castedPayFeature != null)
            {
                // Other id types are ignored without error; a PayFeatureName missing from the map
                // makes the indexer throw KeyNotFoundException.
                payFeatureDaoDictionary[castedPayFeature.PayFeatureName].SetPayFeatureAvailableTo(setEnabled);
            }
        }
    }
}
