using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Data.Insurance;
using Rallato.Persist.Common;
using Rallato.PORep;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Dao
{
    /// <summary>
    /// Coverage tables: a carrier's in-network and out-of-network rows of ins_coverages (PlanId is
    /// the carrier, or the default table's id), and the default tables' names, the practice's
    /// insurance percent definitions (fulldef type 20).
    /// </summary>
    public class InsuranceCoverageDao : ICoveragesTableDao
    {
        public List<CoverageModel> GetCoverageTableEntries(IConnection con, int carrierId) => Load(con, carrierId, false);

        public List<CoverageModel> GetOutOfNetworkCoverageTableEntries(IConnection connection, int carrierId) => Load(connection, carrierId, true);

        public void DeleteCoveragesByCarrierId(IConnection connection, int carrierId, DateTime maxOrigAutoModifiedTimestamp) =>
            Delete(connection, carrierId, false);

        public void DeleteOutOfNetworkCoveragesByCarrierId(IConnection connection, int carrierId, DateTime origAutomodified) =>
            Delete(connection, carrierId, true);

        public void AddCoverageTableEntries(IConnection connection, int carrierId, List<CoverageModel> listToWrite) =>
            Add(connection, carrierId, listToWrite, false);

        public void AddOutOfNetworkCoverageTableEntries(IConnection connection, int carrierId, List<CoverageModel> listToWrite) =>
            Add(connection, carrierId, listToWrite, true);

        public List<string> GetTableNames(IConnection con) =>
            InsPercentDefs(con).Select(d => d.Descript).ToList();

        public string GetCoverageTableNameByID(IConnection con, int id) =>
            InsPercentDefs(con).FirstOrDefault(d => d.Defid == id)?.Descript;

        public void SaveDefaultCoverageTableName(IConnection con, int id, string coverageTableName)
        {
            var def = InsPercentDefs(con).FirstOrDefault(d => d.Defid == id);
            if (def == null)
                return;
            def.Descript = coverageTableName;
            def.Update(con);
        }

        private static List<FullDefRecord> InsPercentDefs(IConnection con) =>
            con.GetEntities<FullDefRecord>(FullDefRecord.ByType, (byte)EDefTypes.InsPercent).OrderBy(d => d.Defid).ToList();

        private static List<CoverageModel> Load(IConnection con, int planId, bool outOfNetwork)
        {
            return con.GetEntities<CoverageRecord>("SelectByPlanId", planId)
                .Where(r => (r.Outofnetworkflag != 0) == outOfNetwork)
                .OrderBy(r => r.Beginproc, StringComparer.Ordinal)
                .Select(r => new CoverageModel
                {
                    BeginProc = r.Beginproc,
                    EndProc = r.Endproc,
                    Category = r.Description,
                    CoveragePercent = r.CoveragePercent,
                    DeductibleType = (EDeductibleType)r.DeductibleType,
                    CoPay = r.Copayamount,
                    PreAuthRequired = r.Preauthreq != 0,
                    IsDirty = false
                }).ToList();
        }

        private static void Delete(IConnection con, int planId, bool outOfNetwork)
        {
            foreach (var r in con.GetEntities<CoverageRecord>("SelectByPlanId", planId).Where(r => (r.Outofnetworkflag != 0) == outOfNetwork).ToList())
                con.DeleteEntity(r);
        }

        private static void Add(IConnection con, int planId, List<CoverageModel> rows, bool outOfNetwork)
        {
            foreach (var m in rows ?? new List<CoverageModel>())
            {
                con.InsertEntity(new CoverageRecord
                {
                    Planid = planId,
                    Beginproc = m.BeginProc,
                    Endproc = m.EndProc,
                    Description = m.Category,
                    Copayamount = m.CoPay,
                    CoveragePercent = m.CoveragePercent,
                    DeductibleType = (int)m.DeductibleType,
                    Preauthreq = (byte)(m.PreAuthRequired ? 1 : 0),
                    Outofnetworkflag = (byte)(outOfNetwork ? 1 : 0)
                });
            }
        }
    }
}
