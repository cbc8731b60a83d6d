/*
 * Maps one ledger row for aging: the procedure date, family, patient, provider, amount and four
 * pre-bucketed balances, exposed to aging code through the two aging source interfaces. The
 * DynamicQueryStatement key ties the row type to its base SQL, which is kept as a resource, and to
 * the filter builder tagged with the same key, which narrows the rows to the requested providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.POAssist.Repository;
using Report.Common.Services;

namespace Report.AccountsReceivableTrends.Models
{
    [DynamicQueryStatement(SelectTransactionsByFamilyPrimaryProviderFilterKey)]
    public class Transaction : Persistent, IAgingSourceTransaction, IAgingSourceInitialBalance
    {
        /// <summary>
        /// The value equals the name of the LedgerTransactionsQuery method below, and the same
        /// constant tags the filter builder.
        /// </summary>
        public const string SelectTransactionsByFamilyPrimaryProviderFilterKey = "LedgerTransactionsQuery";

        public static string LedgerTransactionsQuery()
        {
            return Properties.Resources.SelectLedgerTransactions;
        }

        [ColumnMapping("Id")]
        public int Id { get; set; }

        [ColumnMapping("ProcedureDate")]
        public DateTime ProcedureDate { get; set; }

        [ColumnMapping("FamilyId")]
        public int FamilyId { get; set; }

        [ColumnMapping("PatientId")]
        public int PatientId { get; set; }

        [ColumnMapping("ProviderId")]
        public string ProviderId { get; set; }

        [ColumnMapping("Amount")]
        public decimal Amount { get; set; }

        [ColumnMapping("IsInitialBalance")]
        public bool IsInitialBalance { get; set; }

        [ColumnMapping("Bank0to30")]
        public decimal Bank0to30 { get; set; }

        [ColumnMapping("Bank31to60")]
        public decimal Bank31to60 { get; set; }

        [ColumnMapping("Bank61to90")]
        public decimal Bank61to90 { get; set; }

        [ColumnMapping("Bank91AndHigher")]
        public decimal Bank91AndHigher { get; set; }

        [ColumnMapping("IsOffsettingAdjustment")]
        public bool IsOffsettingAdjustment { get; set; }


        /// <summary>
        /// Explicit implementations: the aging interface reads ProcedureDate as its Date.
        /// </summary>
        string IAgingSourceTransaction.ProviderId => ProviderId;
        DateTime IAgingSourceTransaction.Date => ProcedureDate;


        /// <summary>
        /// Builds the filter clause. It excludes the balance forward rows (financial, class and order
        /// 0), keeps completed procedures and financial rows, and limits rows to the given providers.
        /// The first parameter must be the provider ids, with one placeholder per id.
        /// </summary>
        [AdHocFilterBuilder(SelectTransactionsByFamilyPrimaryProviderFilterKey)]
        private static Tuple<string, object[]> SelectTransactionsByFamilyPrimaryProviderFilterBuilder(object[] @params)
        {
            // A missing first parameter, or one that is not a string sequence, throws
            // ArgumentException before any SQL is built.
            var providers =
                @params.ElementAtOrDefault(0) as IEnumerable<string> ??
                throw new ArgumentException("Firs parameter need to be String[] of Providers IDs.", nameof(@params));
            // Chart, class and order codes are embedded as byte literals, while the chart statuses
            // and provider ids are bound as parameters in placeholder order: Completed, Financial,
            // then the providers. Two providers give t.provid IN (?,?) and four values in all.
            return new Tuple<string, object[]>(
                $@"t.procid NOT IN (SELECT procid from admin.fullproclog 
                        WHERE chartstatus = {(byte)EChartStatus.Financial} AND 
                              proclogclass = {(byte)EProcLogClass.BalanceForward} AND 
                              proclogorder = {(byte)EBalanceClass.BalanceForward})
                   AND t.ChartStatus IN (?,?) 
                   AND t.provid IN ({string.Join(",", providers.Select(p => "?"))})",
                new object[]
                {
                    EChartStatus.Completed, EChartStatus.Financial
                }.Union(providers).ToArray());
        }
    }
}
