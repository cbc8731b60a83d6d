using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Referral;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.PORep;
using Rallato.Common.Referral;
using Pelnero.Family.Models;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Represents the repository for Referrals
    /// </summary>
    public class ReferralRepository : PersistentBaseRepository<Models.Referral, ReferralRecord>
    {
        #region Constructor
        public ReferralRepository(IConnection connection) : base(connection) { }
        #endregion

        #region Methods

        /// <summary>
        /// Gets all the referrals as Referral model given a patient ID
        /// </summary>
        /// <param name="patientId">Id of the patient</param>
        /// <returns>Enumerable List of Model.Referral</returns>
        public virtual IEnumerable<Models.Referral> LoadAllForPatient(Int32 patientId)
        {
            List<Models.Referral> referrals = new List<Models.Referral>();
            var referralActsRecords = ReferralActsRecord.LoadAllReferralForPatient(Connection, patientId);
            if (referralActsRecords != null)
            {
                foreach (var referralAct in referralActsRecords)
                {
                    var referralRecord = new ReferralRecord();
                    // For each act, the referral and its specialty are loaded by the ids the act
                    // holds.
                    referralRecord.Load<ReferralRecord>(referralAct.ReferralId, Connection);

                    var spec = new ReferralSpecialtyRecord();
                    spec.Load<ReferralSpecialtyRecord>(referralAct.ReferralSpecialtyId, Connection);

                    int addressId = referralRecord.AddressId;
                    // For a patient referral, AddressId holds a patient id, so the real address
                    // comes from that patient's record.
                    if (referralRecord.Type == EReferralType.ByPatient)
                    {
                        PatientRecord patRec = new PatientRecord(referralRecord.AddressId, Connection);
                        addressId = patRec.AddressId;
                    }

                    var address = new AddressRecord();
                    address.Load<AddressRecord>(addressId, Connection);

                    // The act id is kept so DeleteActs can remove this exact link later.
                    referrals.Add(new Models.Referral(referralRecord, address, referralAct.ReferralActsId, spec.Description));

                }
            }
            return referrals;
        }

        /// <summary>
        /// Deletes the referral acts of the given referrals
        /// </summary>
        /// <param name="referrals">The referrals whose acts are deleted</param>
        /// <returns>True if any referral act was deleted, otherwise false</returns>
        public virtual bool DeleteActs(IEnumerable<Models.Referral> referrals)
        {
            var actStringBuilder = new System.Text.StringBuilder();

            // Act ids of 0 are left out of the list. If none remain, nothing is deleted.
            foreach (var referral in referrals.Where(r => r.ActId != 0))
            {
                Rallato.Common.Helpers.StringBuilderHelpers.AppendNext(actStringBuilder, referral.ActId.ToString(), ", ");
            }

            if (actStringBuilder.Length == 0)
            {
                return false;
            }

            // This returns true only if at least one RefActs row was deleted.
            return (Connection.ExecuteSQLNonQuery(
                       @"DELETE FROM admin.RefActs WHERE refactsid IN (" + actStringBuilder + ")") > 0);
        }

        /// <summary>
        /// Converts a ReferralRecord to Model.Referral (ReferralActs won't be available, thus set to 0).
        /// </summary>
        /// <param name="persistentObject">The persisted object to convert</param>
        /// <returns>Model.Referral</returns>
        protected override Models.Referral Convert(ReferralRecord persistentObject)
        {
            // Records converted here have no act, so ActId is 0 and DeleteActs skips them.
            return new Models.Referral(persistentObject, 0);
        }

        /// <summary>
        /// Converts a Model.Referral to Rallato.PORep.Referral.ReferralRecord.
        /// </summary>
        /// <param name="entity">The referral to convert</param>
        /// <returns>ReferralRecord</returns>
        protected override ReferralRecord ConvertBack(Models.Referral entity)
        {
            // The model's own record is returned, so saving writes back that same object.
            return entity.Record; 
        }

        #endregion

    }
}
