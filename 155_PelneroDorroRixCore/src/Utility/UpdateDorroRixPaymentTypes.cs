/*
 * Replaces one payment type id with another in a data id's global settings and saves only when
 * something changed. It returns false when loading, updating or saving throws, logging the error,
 * and true otherwise, including when nothing matched.
 */
using Pelnero.Common.DataAccess;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using System;
using System.Linq;

namespace Pelnero.DorroRix.Core.Utility {
    public class UpdateDorroRixPaymentTypes {

        private readonly ILog Log = Logging.MakeLogger(typeof(UpdateDorroRixPaymentTypes));
        private readonly IGlobalSettingsDao globalSettingsDao;

        public static IFactory<UpdateDorroRixPaymentTypes> Factory { get; set; }

        public UpdateDorroRixPaymentTypes(IGlobalSettingsDao globalSettingsDao) {
            this.globalSettingsDao = globalSettingsDao;
        }

        public bool UpdateToNewPaymentType(IDataId dataId, byte oldPaymentTypeId, byte newPaymentTypeId) {
            try {
                var updated = false;
                var settings = globalSettingsDao.Load(dataId);
                for (var x = 0; x < settings.PaymentTypeIDs.Count; ++x) {
                    if (settings.PaymentTypeIDs[x] == oldPaymentTypeId) {
                        settings.PaymentTypeIDs[x] = newPaymentTypeId;
                        updated = true;
                    }
                }

                if (updated) {
                    // Removes duplicates, keeping first occurrences in order. For example, [3, 7,
                    // 5] with 3 replaced by 5 becomes [5, 7, 5] and then [5, 7]. Duplicates that
                    // existed before are removed too, but only when a replacement happened.
                    settings.PaymentTypeIDs = settings.PaymentTypeIDs.Distinct().ToList();
                }

                // This is checked apart from the list, so the payment agreement type changes even
                // when the list did not hold the old id.
                if (settings.PaymentAgreementPaymentType == oldPaymentTypeId) {
                    settings.PaymentAgreementPaymentType = newPaymentTypeId;
                    updated = true;
                }

                if (updated) {
                    // A single save covers both the list and the payment agreement type.
                    globalSettingsDao.Save(dataId, settings);
                }
            } catch (Exception ex) {
                Log.Error(string.Format("Unable to convert payment type [{0} to {1}]", oldPaymentTypeId, newPaymentTypeId), ex);
                return false;
            }
            return true;
        }
    }
}
