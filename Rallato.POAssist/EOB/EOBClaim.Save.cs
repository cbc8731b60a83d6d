using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.PORep.EOB;

namespace Rallato.POAssist.EOB
{
    /// <summary>
    /// A new remittance claim filled from a received 835 (214's EOB import): DbAdd gives its EOBClaimID.
    /// </summary>
    public partial class EOBClaim
    {
        public EOBClaim()
        {
            record = new EOBClaimRecord();
            Procedures = new List<EOBClaimProc>();
        }

        EOBClaim(EOBClaimRecord record)
        {
            this.record = record;
            Procedures = new List<EOBClaimProc>();
        }

        public int EOBClaimID => record.EOBClaimID;
        public string ClaimGUID { get => record.ClaimGUID; set => record.ClaimGUID = value; }
        public int EOBID { get => record.EOBID; set => record.EOBID = value; }
        public EEOBProcessStatusType StatusCode { get => record.StatusCode; set => record.StatusCode = value; }
        public byte SplitFlag { get => record.SplitFlag; set => record.SplitFlag = value; }
        public int RallatoClaimID { get => record.RallatoClaimID; set => record.RallatoClaimID = value; }
        public int DCAttachID { get => record.DCAttachID; set => record.DCAttachID = value; }
        public string PatLastName { get => record.PatLastName; set => record.PatLastName = value; }
        public string PatFirstName { get => record.PatFirstName; set => record.PatFirstName = value; }
        public string PatMIName { get => record.PatMIName; set => record.PatMIName = value; }
        public string SubScLastName { get => record.SubScLastName; set => record.SubScLastName = value; }
        public string SubScFirstName { get => record.SubScFirstName; set => record.SubScFirstName = value; }
        public string SubScMIName { get => record.SubScMIName; set => record.SubScMIName = value; }
        public string SubscriberID { get => record.SubscriberID; set => record.SubscriberID = value; }
        public decimal EOBClaimAmount { get => record.EOBClaimAmount; set => record.EOBClaimAmount = value; }
        public decimal ClaimPayAmount { get => record.ClaimPayAmount; set => record.ClaimPayAmount = value; }
        public byte ClaimAdjFlag { get => record.ClaimAdjFlag; set => record.ClaimAdjFlag = value; }
        public EEOBeStatusType EStatus { get => record.EStatus; set => record.EStatus = value; }
        public EEOBClaimType ClaimType { get => record.ClaimType; set => record.ClaimType = value; }
        public DateTime ClaimDateOfServ { get => record.ClaimDateOfServ; set => record.ClaimDateOfServ = value; }

        public DBOpResult DbAdd(IConnection connection)
        {
            return EOBSave.Run(() => record.Insert(connection));
        }

        public DBOpResult DbUpdate(IConnection connection)
        {
            return EOBSave.Run(() => record.Update(connection));
        }

        /// <summary>The claims of one remittance batch, read through a connection of their own.</summary>
        public static List<EOBClaim> LoadByEOBID(int eobId)
        {
            return EOBClaimRecord.SelectByEOBId(null, eobId).Select(r => new EOBClaim(r)).ToList();
        }
    }

    public partial class EOBClaimProc
    {
        public EOBClaimProc() : this(new EOBClaimProcRecord())
        {
        }

        public int EOBProcID => record.EOBProcID;
        public int EOBClaimID { get => record.EOBClaimID; set => record.EOBClaimID = value; }
        public byte EOBClaimProcOrder { get => record.EOBClaimProcOrder; set => record.EOBClaimProcOrder = value; }
        public decimal ProcPmtAmt { get => record.ProcPmtAmt; set => record.ProcPmtAmt = value; }
        public DateTime EOBProcDate { get => record.EOBProcDate; set => record.EOBProcDate = value; }
        public byte ProcAdjFlag { get => record.ProcAdjFlag; set => record.ProcAdjFlag = value; }
        public decimal EOBAllowedAmount { get => record.AllowedAmount; set => record.AllowedAmount = value; }

        public DBOpResult DbAdd(IConnection connection)
        {
            return EOBSave.Run(() => record.Insert(connection));
        }
    }

    /// <summary>A received remittance (one 835 payment): DbAdd gives its EOBID.</summary>
    public class EOBClaimBatch
    {
        readonly EOBClaimBatchRecord record = new EOBClaimBatchRecord();

        public int EOBID => record.EOBID;
        public DateTime ReceiveDate { get => record.ReceiveDate; set => record.ReceiveDate = value; }
        public string PayorName { get => record.PayorName; set => record.PayorName = value; }
        public string PayorID { get => record.PayorID; set => record.PayorID = value; }
        public decimal Amount { get => record.Amount; set => record.Amount = value; }
        public string RefNumber { get => record.RefNumber; set => record.RefNumber = value; }
        public EEOBPaymentMethodType Method { get => record.Method; set => record.Method = value; }
        public EEOBTransactionHandlingType Transcode { get => record.Transcode; set => record.Transcode = value; }
        public string BankNum { get => record.BankNum; set => record.BankNum = value; }
        public DateTime ProdDate { get => record.ProdDate; set => record.ProdDate = value; }
        public EEOBStatusType Status { get => record.Status; set => record.Status = value; }
        public bool DocCenter { get => record.DocCenter; set => record.DocCenter = value; }
        public int DCAttachID { get => record.DCAttachID; set => record.DCAttachID = value; }

        public DBOpResult DbAdd(IConnection connection)
        {
            return EOBSave.Run(() => record.Insert(connection));
        }

        public DBOpResult DbUpdate(IConnection connection)
        {
            return EOBSave.Run(() => record.Update(connection));
        }
    }

    /// <summary>One adjustment (group, reason, amount) of a remittance claim or of one of its procedures.</summary>
    public partial class EOBClaimAdj
    {
        EOBClaimAdjRecord record = new EOBClaimAdjRecord();

        public int EOBClaimID { get => record.EOBClaimID; set => record.EOBClaimID = value; }
        public EEOBClaimLevelType ClaimProcType { get => record.ClaimProcType; set => record.ClaimProcType = value; }
        public int EOBProcID { get => record.EOBProcID; set => record.EOBProcID = value; }
        public EEOBClaimAdjGroupType ClaimAdjGroup { get => record.ClaimAdjGroup; set => record.ClaimAdjGroup = value; }
        public string ClaimAdjReason { get => record.ClaimAdjReason; set => record.ClaimAdjReason = value; }
        public decimal ClaimAdjAmount { get => record.ClaimAdjAmount; set => record.ClaimAdjAmount = value; }

        /// <summary>
        /// Adds the adjustment as a new row; the object can then be changed and added again as another row.
        /// </summary>
        public DBOpResult DbAdd(IConnection connection)
        {
            DBOpResult result = EOBSave.Run(() => record.Insert(connection));
            record = new EOBClaimAdjRecord
            {
                EOBClaimID = record.EOBClaimID, ClaimProcType = record.ClaimProcType, EOBProcID = record.EOBProcID,
                ClaimAdjGroup = record.ClaimAdjGroup, ClaimAdjReason = record.ClaimAdjReason, ClaimAdjAmount = record.ClaimAdjAmount
            };
            return result;
        }
    }

    static class EOBSave
    {
        /// <summary>A failed or throwing save gives Failed with its reason.</summary>
        public static DBOpResult Run(Func<bool> save)
        {
            try
            {
                return save() ? new DBOpResult(EDBResult.Success)
                    : new DBOpResult(EDBResult.Failed) { AdditionalInfoText = "The row was not saved." };
            }
            catch (Exception e)
            {
                return new DBOpResult(EDBResult.Failed) { AdditionalInfoText = e.Message };
            }
        }
    }
}
