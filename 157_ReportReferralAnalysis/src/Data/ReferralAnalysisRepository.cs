/*
 * Loads the referral analysis by running three filtered selects and turning every row into a
 * Referral model. Load fetches the ad hoc filter builders declared on ReferralAnalysisPersistent
 * and PatientReferralsPersistent by key. GetRecords then calls one builder with the caller's
 * parameters and appends its clause to the generated select for that row type.
 */
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.POAssist.Repository;
using Report.Common.Properties;
using Report.ReferralAnalysis.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.ReferralAnalysis.Data
{ 
    public class ReferralAnalysisRepository : DBRepositoryBase<Report.ReferralAnalysis.Models.Referral>
    {

        public ReferralAnalysisRepository(IConnection connection) : base(connection) {

        }

        /// <summary>
        /// filterName is not read, and the same filterParams go to all three builders. Rows are
        /// added in a fixed order: linked transactions first, flagged true so the model takes the
        /// linked id and amount. Charge transactions come next, then patient referrals, which carry
        /// an empty Transaction.
        /// </summary>
        public override IEnumerable<Report.ReferralAnalysis.Models.Referral> 
            Load(string filterName, params object[] filterParams) 
        {
            var transactionFilters = GetFilterBuildersForType(typeof(ReferralAnalysisPersistent));
            var patientReferralFilters = GetFilterBuildersForType(typeof(PatientReferralsPersistent));

            var linkedTransaction = transactionFilters["LinkedTransactionsFilterKey"];
            var chargeTransaction = transactionFilters["TransactionsFilterKey"];
            var patient = patientReferralFilters["PatientReferralsFilterKey"];

            var results = new List<Report.ReferralAnalysis.Models.Referral>();
            var raResults = this.GetRecords<ReferralAnalysisPersistent>(linkedTransaction, filterParams);
            results.AddRange(raResults.Select(r => new Report.ReferralAnalysis.Models.Referral(r, true)));

            raResults = this.GetRecords<ReferralAnalysisPersistent>(chargeTransaction, filterParams);
            results.AddRange(raResults.Select(r => new Report.ReferralAnalysis.Models.Referral(r)));

            var patientResults = this.GetRecords<PatientReferralsPersistent>(patient, filterParams);
            results.AddRange(patientResults.Select(r => new Report.ReferralAnalysis.Models.Referral(r)));

            return results;
        }

        protected override string GetTableName() { throw new NotSupportedException(); }

        /// <summary>
        /// The builder returns the clause and its positional values. The clause is joined after
        /// WHERE, so it must be a complete condition. The values pass through BuildSQLParameters
        /// before the query runs.
        /// </summary>
        protected List<T> GetRecords<T>(Func<object[], Tuple<string, object[]>> cmd, params object[] filterParams) where T : IPersistData, new()
        {
            var (filter, parameters) = cmd(filterParams);
            var sql = BuildDynamicSelectStatement(typeof(T)) + " WHERE " + filter;
            return Connection.ExecuteSQLQuerySelect<T>(sql, BuildSQLParameters(parameters));
        }

    }
}
