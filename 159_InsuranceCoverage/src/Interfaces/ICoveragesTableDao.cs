/*
 * Reads, replaces and names coverage table records by carrier over a caller-supplied connection.
 * In-network and out-of-network entries have their own get, delete and add methods, and default
 * coverage table names are read and saved by id.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
    public interface ICoveragesTableDao
    {
        List<CoverageModel> GetCoverageTableEntries(IConnection con, int carrierId);
        /// <summary>
        /// Both delete methods take a DateTime as well as the carrier id, so callers must pass a
        /// timestamp value in.
        /// </summary>
        void DeleteCoveragesByCarrierId(IConnection connection, int carrierId, DateTime maxOrigAutoModifiedTimestamp);
        void AddCoverageTableEntries(IConnection connection, int carrierId, List<CoverageModel> listToWrite);
        List<string> GetTableNames(IConnection con);
        void DeleteOutOfNetworkCoveragesByCarrierId(IConnection connection, int carrierId, DateTime origAutomodified);
        void AddOutOfNetworkCoverageTableEntries(IConnection connection, int carrierId, List<CoverageModel> listToWrite);
        List<CoverageModel> GetOutOfNetworkCoverageTableEntries(IConnection connection, int carrierId);
        string GetCoverageTableNameByID(IConnection con, int id);
        void SaveDefaultCoverageTableName(IConnection con, int id, string coverageTableName);
    }
}
