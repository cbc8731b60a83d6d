/*
 * Reads the insurance payor list and marks a payor as default, making sure a catch-all "<ALL OTHER
 * PAYORS NOT LISTED>" entry exists for both dental and medical claims. GetPayors loads every payor
 * record, then checks each of the two catch-all IDs. When an ID has no matching entry, GetPayors
 * inserts a new default record for it and adds that record to the returned list, so a database
 * without these entries gains rows on the first call.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.PORep.Claims;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.DataAccess.Faircom
{
    /// <inheritdoc />
    public class InsuranceDao : IInsuranceDao
    {
        /// <summary>
        /// Name and payor IDs of the two catch-all payors, one dental and one medical, that
        /// GetPayors guarantees.
        /// </summary>
        private const string AllOtherPayorName = "<ALL OTHER PAYORS NOT LISTED>";
        private const string AllOtherDental = "06126";
        private const string AllOtherMedical = "SPRNT";

        /// <summary>
        /// Returns every stored payor plus any catch-all entries that had to be inserted; dental is
        /// checked before medical, so new entries appear at the end in that order.
        /// </summary>
        public List<Payor> GetPayors()
        {
            var payors = new List<Payor>();
            EntityCollection<InsurancePayorRecord>.LoadAll().ToList().ForEach(ipr => payors.Add(MakePayorModel(ipr)));

            //if we did not load an Others records, lets create it.
            VerifyAllOtherPayor(payors, AllOtherDental, false);
            VerifyAllOtherPayor(payors, AllOtherMedical, true);

            return payors;
        }

        /// <summary>
        /// Picks the first record under the payor ID whose medical flag and name both match. No
        /// match gives false; otherwise it returns the result of saving that record with IsDefault
        /// set, and other records' IsDefault values are left unchanged.
        /// </summary>
        public bool UpdateIsDefault(IConnection conn, Payor selectedPayor)
        {
            var ipr = InsurancePayorRecord.GetByPayorId(conn,selectedPayor.PayorId).FirstOrDefault(f => f.IsMedical == selectedPayor.IsMedical && f.PayorName == selectedPayor.Name);
            if (ipr == null)
            {
                return false;
            }

            ipr.IsDefault = true;
            return ipr.Update(conn);
        }

        /// <summary>
        /// A catch-all counts as present only when its name, payor ID and medical flag all match.
        /// Otherwise a default record with real-time off and source "F" is inserted and added to
        /// the list.
        /// </summary>
        private void VerifyAllOtherPayor(List<Payor> payors, string payorId, bool isMedical)
        {
            // Create other payors if didnt find them
            var payor = payors.FirstOrDefault(p => p.Name == AllOtherPayorName && p.PayorId == payorId && p.IsMedical == isMedical);
            if (payor == null)
            {
                var ipr = new InsurancePayorRecord
                {
                    PayorId = payorId,
                    IsMedical = isMedical,
                    IsRealTime = false,
                    SourceOfPayment = "F",
                    PayorName = AllOtherPayorName,
                    IsDefault =  true
                };
                ipr.Insert();
                payors.Add(MakePayorModel(ipr));
            }
        }

        /// <summary>
        /// Converts a database record to a Payor model
        /// </summary>
        /// <param name="ipr">The InsurancePayorRecord</param>
        /// <returns>The resulting payor model</returns>
        private Payor MakePayorModel(InsurancePayorRecord ipr)
        {
            return new Payor
                   {
                       Id = ipr.Id,
                       PayorId = ipr.PayorId,
                       Name = ipr.PayorName,
                       IsMedical = ipr.IsMedical,
                       IsRealTime = ipr.IsRealTime,
                       IsDefault = ipr.IsDefault,
                       SourceOfPayment = ipr.SourceOfPayment
                   };
        }
    }
}
