/*
 * Loads the payment types and, when DorroRix is enabled, marks those whose ids appear in the
 * global settings' PaymentTypeIDs list. GetPaymentTypes reads from the DAO, then passes the loaded
 * list to the mapping step. The mapping step changes the loaded objects in place and returns the
 * same list. Global settings are read per data id only on the enabled path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class PaymentTypeService : IPaymentTypeService
    {
        private readonly IPaymentTypeDao paymentTypeDao;
        private readonly IGlobalSettingsService globalSettingsService;

        public static IFactory<IPaymentTypeService> Factory { get; set; }

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(PaymentTypeService));

        public PaymentTypeService(IPaymentTypeDao paymentTypeDao, IGlobalSettingsService globalSettingsService)
        {
            this.paymentTypeDao = paymentTypeDao;
            this.globalSettingsService = globalSettingsService;
        }

        /// <summary>
        /// Any load failure is logged and gives an empty list, so callers never see an exception.
        /// When isDorroRixEnabled is false, no type gets its DorroRixPayment flag set here.
        /// </summary>
        public List<IPaymentType> GetPaymentTypes(bool isDorroRixEnabled, IDataId dataId)
        {
            try
            {
                var paymentTypes = paymentTypeDao.Load();

                if (isDorroRixEnabled)
                {
                    // If the global settings come back null, the ?. passes a null id list on, and
                    // the mapping step then leaves every type unflagged.
                    return DetermineMappedDorroRixPaymentTypes(paymentTypes, globalSettingsService.GetGlobalSettings(dataId)?.PaymentTypeIDs);
                }

                return paymentTypes;
            }
            catch(Exception ex)
            {
                log.Error("Unable to load payment settings" + ex.Message);
                return new List<IPaymentType>();
            }

        }

        /// <summary>
        /// Only sets DorroRixPayment to true and never clears it, so a flag already true on a
        /// loaded type stays true. Example: mapped ids {2, 5} and types with Id 2 and 3 mark only
        /// type 2. A null id list skips the loop and returns the list unchanged.
        /// </summary>
        private List<IPaymentType> DetermineMappedDorroRixPaymentTypes(List<IPaymentType> paymentTypes, List<byte> dorroRixMappedIds)
        {
            if (dorroRixMappedIds != null)
            {
                foreach (var paymentType in paymentTypes)
                {
                    if (dorroRixMappedIds.Any(mappedId => mappedId == paymentType.Id))
                    {
                        paymentType.DorroRixPayment = true;
                    }
                }
            }
          
            return paymentTypes;
        }
    }
}
