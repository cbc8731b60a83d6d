/*
 * Makes sure a payor ID has at least one payor record flagged as default.
 * EnsurePayorIdHasDefaultSelected first reads every payor through the insurance DAO and filters
 * them in memory for a matching PayorId with IsDefault set. Only when none matches does it open a
 * new connection and have the DAO update the default flag for the given payor, so a payor ID that
 * already has a default is left untouched.
 */
using System.Linq;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Core;
using Brivino.Core;

namespace Rallato.AttachmentAPI.Controllers
{
    public class InsurancePayorController : IInsurancePayorController
    {
        public static IFactory<IInsurancePayorController> Factory { get; set; }

        private readonly IInsuranceDao insuranceDao;
        private readonly IMessagePresenter messagePresenter;

        public InsurancePayorController(IMessagePresenter messagePresenter)
        {
            insuranceDao = new InsuranceDao();
            this.messagePresenter = messagePresenter;
        }

        public void EnsurePayorIdHasDefaultSelected(Payor selectedPayor)
        {
            if (!DefaultForPayorIdExists(selectedPayor))
            {
                SetDefaultForAttachmentsWithoutDefaultSelected(selectedPayor);
            }
        }

        private void SetDefaultForAttachmentsWithoutDefaultSelected(Payor selectedPayor)
        {
            using (var connection = Rallato.Persist.Core.Manager.GetNewConnection())
            {
                connection.Open(true);
                insuranceDao.UpdateIsDefault(connection, selectedPayor);
                connection.Close();
            }
        }

        private bool DefaultForPayorIdExists(Payor selectedPayor)
        {
            return insuranceDao
                .GetPayors()
                .Where(p => p.PayorId == selectedPayor.PayorId && p.IsDefault).ToList()
                .Count > 0;
        }
    }
}
