using System;
using Rallato.Common.Claims;
using Rallato.PORep.Progress;

namespace Rallato.POAssist.Progress.Items
{
    public partial class ProcedureContainer
    {
        public ProcedureContainer()
        {
        }

        /// <summary>A procedure over its row (the native modules' procedure record, 278's ProcedureCompleteHelperWrapper), for the insurance side given.</summary>
        public ProcedureContainer(ProcedureRecord record, EClaimInsType claimInsType)
        {
            Record = record;
            ClaimInsType = claimInsType;
            ProcedureId = record.ProcedureId;
            PatientId = record.PatientId;
            ProcedureCodeId = record.ProcCodeId;
            Date = record.Date;
            TpDate = record.TpDate;
            TxCaseId = record.TxCaseId;
            TxCaseVistNumber = record.TxCaseVistNumber;
            ChartStatus = record.ChartStatus;
            Amount = record.Amount;
            ProviderId = (record.ProviderId ?? string.Empty).Trim();
            RangeStart = record.RangeStart;
            RangeEnd = record.RangeEnd;
            Surface = record.Surface ?? string.Empty;
            ReferralType = (short)record.ReferralType;
            ReferralId = record.ReferralId;
            AdaCode = Code = (GetProcedureCode().ADACode ?? string.Empty).Trim();
        }

        /// <summary>The procedure's row as it is written (null for a container read from the progress list).</summary>
        public ProcedureRecord Record { get; private set; }

        public EClaimInsType ClaimInsType { get; private set; }

        /// <summary>The date the procedure was treatment planned (kept when it is completed).</summary>
        public DateTime TpDate { get; set; }

        /// <summary>Set by the native modules for a procedure they hand over whole (their record's values stand).</summary>
        public bool OverrideProcedureFlag { get; set; }

        /// <summary>The row with the container's status, dates, fee and provider.</summary>
        public ProcedureRecord ToRecord()
        {
            ProcedureRecord record = Record ?? new ProcedureRecord(ProcedureId);
            record.ChartStatus = ChartStatus;
            record.Date = Date;
            record.TpDate = TpDate;
            record.Amount = Amount;
            record.ProviderId = ProviderId;
            return Record = record;
        }
    }
}
