/*
 * Records and applies a replacement procedure code for one appointment reason, using the base
 * replacer's bookkeeping, and saves the result through the unit of work inside a single session.
 */
using Rallato.Office.API.ProcedureCodes.Data;
using Rallato.Office.API.ProcedureCodes.Models;
using System;

namespace Rallato.Office.API.ProcedureCodes
{
    public class ApptReasonProcedureCodeReplacer : ProcedureCodeReplacer, IApptReasonProcedureCodeReplacer
    {
        public ApptReasonProcedureCodeReplacer(ApptReason reason) : this(reason, new ProcedureCodesUnitOfWork())
        {
        }

        public ApptReasonProcedureCodeReplacer(ApptReason reason, IProcedureCodesUnitOfWork unitOfWork) : base(unitOfWork)
        {
            Reason = reason;
        }

        public ApptReason Reason { get; }

        public ProcedureCode GetReplacement()
        {
            return GetReplacementFor(Reason.Code);
        }

        public ProcedureCode GetRecommendedReplacement()
        {
            return GetRecommendedReplacementFor(Reason.Code);
        }

        public void SetReplacement(ProcedureCode replacement)
        {
            SetReplacementFor(Reason.Code, replacement);
        }

        public override void SetReplacementFor(ProcedureCode code, ProcedureCode replacement)
        {
            // Rejects any code other than the reason's own, so a replacement can only be set for
            // this reason.
            if (Reason.Code != code)
            {
                throw new ArgumentException("The Code should belong to the Reason", "code");
            }
            base.SetReplacementFor(code, replacement);
        }

        public bool Update()
        {
            // The session is started with true; the body returns true only after both staleness
            // checks pass and the reason update succeeds.
            using (UnitOfWork.StartSession(true))
            {
                try
                {
                    var replacement = GetReplacementFor(Reason.Code);
                    // If the reason's current code is stale, or the replacement is non-null and
                    // stale, the update is abandoned; a null replacement skips its own check.
                    if (UnitOfWork.ProcedureCodes.CheckIsDataStale(Reason.Code) || ((replacement != null) && UnitOfWork.ProcedureCodes.CheckIsDataStale(replacement)))
                    {
                        throw new Exception();
                    }
                    Reason.Code = replacement;
                    if (!UnitOfWork.ApptReasons.Update(Reason))
                    {
                        throw new Exception();
                    }
                    return true;
                }
                catch
                {
                    // Any failure, including the thrown staleness or update errors, rolls back the
                    // session, and the method then returns false.
                    UnitOfWork.Rollback();
                }
                return false;
            }
        }
    }
}
