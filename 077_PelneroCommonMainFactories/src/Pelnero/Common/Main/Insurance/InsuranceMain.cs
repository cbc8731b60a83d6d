/*
 * Provides static entry points that open insurance screens or fetch alert details from plain int
 * arguments. Each first runs a container setup, then makes a controller through its static Factory
 * and calls it. The position and page ints are cast to EInsurancePosition and EInsurancePage, and
 * such casts accept any int, including one with no named member. Claim detail, claim status list
 * and coverage table editing catch exceptions and write them to the console; the other three let
 * them reach the caller.
 */
using System;
using ClaimsApi.Business;
using Rallato.Common.Insurance;
using InsuranceCoverage.Controllers;

namespace Pelnero.Common.Main.Insurance
{
    public class InsuranceMain
    {
        public static void CallExecute(int patId, int position, bool isEditMode, int defaultPage)
        {
            InsuranceIOCContainer.Initialize();
            InsurancePlanController.Factory.Make().Execute(patId, (EInsurancePosition)position, isEditMode, (EInsurancePage)defaultPage);
        }

        public static void CallExecuteWithoutPatient(int carrierId, int claimId, bool isEditMode)
        {
            InsuranceIOCContainer.Initialize();
            InsurancePlanController.Factory.Make().ExecuteWithoutPatient(carrierId, claimId, isEditMode);
        }

        public static void CallClaimDetail(int claimId, bool isEditMode)
        {
            InsuranceIOCContainer.Initialize();
            try
            {
                InsurancePlanController.Factory.Make().ExecuteClaimDetail(claimId, isEditMode);
            }
            catch (Exception ex)
            {
                // The message includes the stack trace; the method then returns normally, so the
                // caller cannot tell that the screen failed.
                Console.WriteLine("Failed to execute Claim Detail: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public static void CallClaimStatusList(int claimId)
        {
            // Only this entry point skips InsuranceIOCContainer.Initialize and runs the claims API
            // setup instead, so this call does not install the insurance factories.
            IocContainerClaimsApi.Initialize();
            try
            {
                ClaimStatusListController.Factory.Make().Execute(claimId);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to execute Claim Status List: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public static void CallEditDefaultCoverageTable(int coverageTableId)
        {
            InsuranceIOCContainer.Initialize();
            try
            {
                InsurancePlanController.Factory.Make().ExecuteDefaultCoverageTableEditor(coverageTableId);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to execute Coverage Table Edit: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        public static int GetInsuranceAlertDetails(int patId, int position)
        {
            InsuranceIOCContainer.Initialize();
            return InsuranceAlertController.Factory.Make().GetInsuranceAlertDetail(patId, (EInsurancePosition) position);
        }
    }
}
