using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Generate;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;

namespace Pelnero.BillingStatements.Generate
{
    /// <summary>
    /// Queues a billing statement request for each chosen guarantor in the report batch (admin.reports, the
    /// statements layout), as the Office's statement task does: to the batch, or (the record's default output)
    /// to be printed; the print module renders it. Statements dated today, every balance, all ranges open.
    /// </summary>
    public class SendBillingStatementsToBatchOrPrintUseCase : ISendBillingStatementsToBatchOrPrintUseCase
    {
        private const string StatementsLayout = "STMT.rtc";
        private const string Description = "Billing Statements";

        public void SendToPrint(List<int> guarantorIds)
        {
            Queue(guarantorIds, false);
        }

        public void SendToBatch(List<int> guarantorIds)
        {
            Queue(guarantorIds, true);
        }

        private static void Queue(List<int> guarantorIds, bool toBatch)
        {
            if (guarantorIds == null || guarantorIds.Count == 0)
                return;

            foreach (var guarantorId in guarantorIds)
            {
                var record = new ReportBasicRecord { Rptname = StatementsLayout, Descript = Description, Rptdate = DateTime.Today, Rptstatus = 0 };
                var doda = record.GetCopyOfDodaRec();
                doda.Report_Date = DateTime.Today.ToRallatoDate();
                doda.Date_End = doda.Report_Date;
                doda.Date_Start = DateTime.Today.AddMonths(-1).ToRallatoDate();
                doda.Transactions_Start = guarantorId;
                doda.Transactions_End = guarantorId;
                doda.SetPatient_Start(" ");
                doda.SetPatient_End(new string('~', 59));
                doda.SetProvider_Start(" ");
                doda.SetProvider_End("~~~~");
                doda.Bill_Code_Start = 1;
                doda.Bill_Code_End = 99;
                doda.Balance_Due_Start = -99999999;
                doda.Referral_Start = 1;
                doda.Referral_End = 1;
                doda.Test_Pattern = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram);
                if (toBatch)
                    doda.Output_Option = (int)EDodaOutputOption.Batch;
                record.SetDodaRec(doda);
                record.Insert(null);
            }

            LegacyFuncs.RefreshLegacyWindow(Rallato.Common.EPelneroModule.PrintModule);
        }
    }
}
