using System;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace InsEstimator.Tests
{
    /// <summary>
    /// One guarantor (904201) with a dental plan (80 %, deductible 50, yearly maximum 1000) and a resin filling
    /// of 200 done today, in the practice database stand-in; the estimates are asked for as a host asks them
    /// (188's balance estimate): through EstimatorSingleton's output numbers, money in cents.
    /// </summary>
    public class EstimateTests : IDisposable
    {
        const int Pat = 904201, Today = 904240, TxProc = 904241, ClaimProc = 904242, TxCase = 904260;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        static void Clean()
        {
            foreach (var t in new[] { "patient:patid", "insured:insuredid", "inscarrier:insid", "instab2:instabid", "proccode:proccodeid",
                                      "guestimatepatientx_view:patid", "fullproclog:procid", "claim:claimid", "claimproceduresx_view:procid" })
                Sql($"DELETE FROM admin.{t.Split(':')[0]} WHERE {t.Split(':')[1]} BETWEEN 904200 AND 904299");
        }

        /// <param name="deductibleMet">standard deductible the patient met this year</param>
        /// <param name="benefitsUsed">benefits the plan paid for the patient this year</param>
        static void Family(int deductibleMet = 0, int benefitsUsed = 0)
        {
            Clean();
            Sql(@"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid, primbenefits, primstdded, primprvded, primotherded, secbenefits)
                   VALUES (?, ?, ?, true, 0, 'Estimate', 'Ina', 904210, 0, 0, 0, ?, ?, 0, 0, 0)", Pat, Pat, Pat, benefitsUsed, deductibleMet);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, fambenefits, famstddedmet, famprvdedmet, famotherdedmet) VALUES (904210, 904220, 904201, 0, 0, 0, 0)");
            Sql(@"INSERT INTO admin.inscarrier (insid, insconame, instableid, maxcovperson, maxcovfam, renewmon, inscov, stddedperperson, stddedperfam, prvdedperperson, otherdedperperson, insflag, instype)
                  VALUES (904220, 'Test Dental', 904230, 1000, 3000, 1, 0, 50, 150, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.instab2 (instabid, begproc, endproc, percentpay, dedtype, copayment, preauthreq, cutoffage) VALUES (904230, 'D0000', 'D9999', 80, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (904250, 'D2391', 'Resin one surface')");
            Sql(@"INSERT INTO admin.guestimatepatientx_view (patid, guarid, famid, priminsuredid, priminsuredinsplanid, primicinstableid, primicmaxcovperson, primicmaxcovfam, primicrenewmon, primicinscov, primicstddedperson, primicstddedfamily, primicprvdedperson, primicotherdedperson, primbenefits, primstdded, secinsuredid)
                   VALUES (?, ?, ?, 904210, 904220, 904230, 1000, 3000, 1, 0, 50, 150, 0, 0, ?, ?, 0)", Pat, Pat, Pat, benefitsUsed, deductibleMet);
            Proc(Today, 102, 0, 200, 0, 0);
        }

        static void Proc(int procId, int chartStatus, int daysAgo, int amount, int claimId, int txCase)
        {
            Sql(@"INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, amt, claimid, txcaseid, proclogclass, proclogorder, provid, donotbillinsflag, authstatus, authstatus2, history)
                   VALUES (?, ?, ?, ?, CURRENT_DATE - ?, 904250, ?, ?, ?, 9, 0, 'DDS1', false, 0, 0, false)", procId, Pat, Pat, chartStatus, daysAgo, amount, claimId, txCase);
        }

        static int Output(GuesEnums.EstOutputType type, int input = 0) => EstimatorSingleton.GetInsEstOutput((int)type, input);

        public EstimateTests() => EstimatorSingleton.SetDB_Connection(true);

        public void Dispose()
        {
            EstimatorSingleton.SetDB_Connection(false);
            Clean();
        }

        static void Estimate(int caseId = 0) => EstimatorSingleton.SetInsEstimator(Pat, caseId, GuesEnums.GuestimateOptions.Default, true);

        [Fact]
        public void TodaysProcedureIsEstimatedAfterTheDeductible()
        {
            Family();
            Estimate();
            Assert.Equal(12000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));   // (200 - 50) * 80 %
            Assert.Equal(0, EstimatorSingleton.GetInsEstOutput(99, 0));                // an output number that does not exist
        }

        [Fact]
        public void PatientPaysNoDeductibleOnceItIsMet()
        {
            Family(deductibleMet: 50);
            Estimate();
            Assert.Equal(16000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));
            Assert.Equal(4000, Output(GuesEnums.EstOutputType.TodaysPatientGuarEst));
        }

        [Fact]
        public void EstimateStopsAtTheBenefitsLeftThisYear()
        {
            Family(deductibleMet: 50, benefitsUsed: 900);
            Estimate();
            Assert.Equal(10000, Output(GuesEnums.EstOutputType.TotalPatPrBenefitRemain));
            Assert.Equal(10000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));
            Assert.Equal(10000, Output(GuesEnums.EstOutputType.TodaysPatientGuarEst));
        }

        [Fact]
        public void TreatmentPlanIsTotalledWithItsOwnEstimate()
        {
            Family(deductibleMet: 50);
            Proc(TxProc, 105, 0, 300, 0, TxCase);
            Estimate(TxCase);
            Assert.Equal(24000, Output(GuesEnums.EstOutputType.TotalTxInsEstWMax));
            Assert.Equal(30000, Output(GuesEnums.EstOutputType.TotalTxProcAmount));
            Assert.Equal(16000 + 24000, Output(GuesEnums.EstOutputType.FamilyInsEst));
        }

        [Fact]
        public void SentClaimIsOutstandingAndTakesTheDeductible()
        {
            Family();
            Proc(ClaimProc, 102, 10, 100, 904270, 0);
            Sql(@"INSERT INTO admin.claim (claimid, patid, guarid, inspartyid, insuredid, secinsuredid, secinsid, insid, instype, claimtype, status, dateofclaim, datesent, totalreceived, totalbilled, primclaimid, protherinsid, inscreatedfirst, partialpaidflag, insflags, est, stdded, prvded, otherded)
                  VALUES (904270, 904201, 904201, 904201, 904210, 0, 0, 904220, 0, 2, 1, CURRENT_DATE - 10, CURRENT_DATE - 10, 0, 100, 0, 0, 0, false, 1, 80, 0, 0, 0)");
            Sql(@"INSERT INTO admin.claimproceduresx_view (theclaimsclaimid, insid, status, instype, dateofclaim, datesent, totalreceived, patid, guarid, chartstatus, authstatus, procdate, provid, proccodeid, claimid, preauthid, amt, amtpreauth, amtsecpreauthdollar, amtsecpreauthcents, authstatus2, toothrangestart, donotbillinsflag, txcaseid, proclogorder, procid, adacode, primestoverride4orphaned, secestoverride4orphaned, amtpriminspaid)
                  VALUES (904270, 904220, 1, 0, CURRENT_DATE - 10, CURRENT_DATE - 10, 0, 904201, 904201, 102, 0, CURRENT_DATE - 10, 'DDS1', 904250, 904270, 0, 100, 0, 0, 0, 0, 0, false, 0, 0, 904242, 'D2391', 0, 0, 0)");
            Estimate();
            Assert.Equal(1, Output(GuesEnums.EstOutputType.HasOutstandingClaim));
            Assert.Equal(16000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));      // the claim's procedure met the deductible
            Assert.Equal(4000 + 16000, Output(GuesEnums.EstOutputType.FamilyInsEst));      // (100 - 50) * 80 % on the claim, 160 today
        }

        [Fact]
        public void NewEstimatesEngineGivesTheSameEstimate()
        {
            bool wasOn = FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("NewEstimates");
            FeatuerFlipperHelper.FeatureFlipperHelper.EnableFeature("NewEstimates");
            EstimateHelper.ResetFeatureFlipperFlags();
            try
            {
                Family();
                Estimate();
                Assert.Equal(12000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));
                Assert.Equal(8000, Output(GuesEnums.EstOutputType.TodaysPatientGuarEst));
                Assert.Equal(88000, Output(GuesEnums.EstOutputType.TotalPatPrBenefitRemain));   // this engine counts today's estimate as used
            }
            finally
            {
                if (!wasOn) FeatuerFlipperHelper.FeatureFlipperHelper.DisableFeature("NewEstimates");
                EstimateHelper.ResetFeatureFlipperFlags();
            }
        }

        [Fact]
        public void AmountTooLargeForCentsGivesZero()
        {
            Assert.Equal(0, EstimatorSingleton.DecimalToMoney(30000000m));               // 3 billion cents overflows an int
            Assert.Equal(2147483600, EstimatorSingleton.DecimalToMoney(21474836m));
        }

        static void WithNewEngine(Action run)
        {
            bool wasOn = FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("NewEstimates");
            FeatuerFlipperHelper.FeatureFlipperHelper.EnableFeature("NewEstimates");
            EstimateHelper.ResetFeatureFlipperFlags();
            try { run(); }
            finally
            {
                if (!wasOn) FeatuerFlipperHelper.FeatureFlipperHelper.DisableFeature("NewEstimates");
                EstimateHelper.ResetFeatureFlipperFlags();
            }
        }

        [Fact]
        public void NewEngineReportsTheBenefitsLeftThisYear()
        {
            WithNewEngine(() =>
            {
                Family();
                var benefits = new EstimateHelper(Pat, 0, GuesEnums.GuestimateOptions.Default).GetInsuranceBenefits(Pat, Rallato.Common.Insurance.EInsurancePosition.Primary, false);
                Assert.Equal(880m, benefits.EstBenefitsRemainingYTD);   // 1000 less today's 120
            });
        }

        [Fact]
        public void NewEngineEstimatesThePrimaryWhenTheSecondaryPlanIsMissing()
        {
            WithNewEngine(() =>
            {
                Family();
                Sql("UPDATE admin.patient SET secinsuredid = 904211 WHERE patid = ?", Pat);
                Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, fambenefits, famstddedmet, famprvdedmet, famotherdedmet) VALUES (904211, 904221, 904201, 0, 0, 0, 0)");
                Estimate();
                Assert.Equal(12000, Output(GuesEnums.EstOutputType.TodaysPatientInsEst));
            });
        }

        [Fact]
        public void HelpTextExplainsTheEstimate()
        {
            Family(deductibleMet: 50);
            Estimate();
            string text = EstimatorSingleton.GetProcedureHelpText(Today, 1, 0);
            Assert.Contains("no deductible is applied", text);
            Assert.Contains("Primary Estimate = Fee * Coverage %", text);
        }
    }
}
