/*
 * Maps insurance carrier records to Insurance models, loads the carrier that belongs to an insured
 * record, and removes insured rows with one batched DELETE. LoadByInsuredId and DeleteInsured both
 * go through the repository's connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc.Guestimate;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;

namespace Pelnero.Family.Data
{
    public class InsuranceRepository : PersistentBaseRepository<Pelnero.Family.Models.Insurance, InsCarrierRec>
    {
        #region constructor
        public InsuranceRepository(IConnection connection) : base(connection) { }
        #endregion

        #region Methods

        public virtual Models.Insurance LoadByInsuredId(int insuredId)
        {
            // There are two loads in sequence. The insured row supplies the carrier id, and that
            // id picks the carrier row. The model gets the carrier plus the insured id and the
            // insured party id.
            var insured = new InsuredRecord();
            insured.Load<InsuredRecord>(insuredId, Connection);

            var insCarrier = new InsCarrierRec();
            insCarrier.Load<InsCarrierRec>(insured.CarrierId, Connection);

            return new Pelnero.Family.Models.Insurance(insCarrier, insured.InsuredId, insured.InsPartyId);
        }

        public virtual bool DeleteInsured(IEnumerable<Models.Insurance> insurances)
        {
            //get here when there is no active insurance attached to the patient
            if (insurances.Any() == false) return true;

            var insuredIdStringBuilder = new StringBuilder();
            
            // Insured ids of 0 are skipped. The remaining ids are appended with ", " as the
            // separator to build the list inside IN (...).
            foreach (var ins in insurances.Where(r=>r.InsuredId != 0))
            {
                Rallato.Common.Helpers.StringBuilderHelpers.AppendNext(insuredIdStringBuilder, ins.InsuredId.ToString(), ", ");
            }

            // An empty sequence already returned true above. A sequence whose ids are all 0
            // returns false here without running any SQL.
            if (insuredIdStringBuilder.Length == 0) return false;

            // Returns true only when the DELETE affects at least one row.
            return (Connection.ExecuteSQLNonQuery(
                @"DELETE FROM admin.Insured 
                                                    WHERE insuredid IN (" + insuredIdStringBuilder.ToString()+ ")") > 0);
        }
        #endregion

        #region Protected Methods

        protected override Models.Insurance Convert(InsCarrierRec persistentObject)
        {
            return new Models.Insurance(persistentObject);
        }
        #endregion
    }
}
