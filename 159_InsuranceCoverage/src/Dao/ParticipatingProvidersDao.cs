using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.PORep;
using Rallato.PORep.Insurance;
using Rallato.PORep.Practice;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Dao
{
    /// <summary>
    /// A carrier's participating providers: the ins_networkproviders rows of the plan, split from the
    /// practice's other providers by LoadInsurance; the plan's ProviderParticipation flag says whether
    /// the list applies.
    /// </summary>
    public class ParticipatingProvidersDao : IParticipatingProvidersDao
    {
        private List<ParticipatingProvider> _all = new List<ParticipatingProvider>();
        private List<ParticipatingProvider> _participating = new List<ParticipatingProvider>();

        public bool LoadInsurance(IConnection connection, int carrierId)
        {
            var inNetwork = new HashSet<int>(connection.GetEntities<InsNetworkProviderRecord>()
                .Where(r => r.Planid == carrierId).Select(r => r.UniqueProvId));
            _all = connection.GetEntities<ProviderRecord>()
                .Select(p => new ParticipatingProvider
                {
                    ProviderId = p.ProviderId,
                    LastNameFirstName = $"{p.Last}, {p.First}".Trim(' ', ','),
                    UniqueProvId = p.UniqueRscId,
                    Inactive = p.Inactive,
                    Status = p.Inactive ? "Inactive" : "Active"
                }).ToList();
            _participating = _all.Where(p => inNetwork.Contains(p.UniqueProvId)).ToList();
            var carrier = connection.GetEntity<InsCarrierRecord>(carrierId);
            return carrier != null && carrier.ProviderParticipation != 0;
        }

        public List<ParticipatingProvider> GetParticipatingProvidersList(IConnection connection) => _participating.ToList();

        public List<ParticipatingProvider> GetNonParticipatingProvidersList(IConnection connection) =>
            _all.Where(p => !_participating.Contains(p)).ToList();

        public List<ParticipatingProvider> GetAllProvidersList(IConnection connection) => _all.ToList();

        /// <summary>
        /// Replaces the plan's network rows by the given providers and stores whether the list applies.
        /// </summary>
        public bool Save(IConnection connection, int carrierId, bool useList, List<ParticipatingProvider> participating)
        {
            foreach (var rec in connection.GetEntities<InsNetworkProviderRecord>().Where(r => r.Planid == carrierId).ToList())
                rec.Delete(connection);
            foreach (var provider in participating ?? new List<ParticipatingProvider>())
                new InsNetworkProviderRecord { Planid = carrierId, UniqueProvId = provider.UniqueProvId }.Insert(connection);
            var carrier = connection.GetEntity<InsCarrierRecord>(carrierId);
            if (carrier == null)
                return false;
            carrier.ProviderParticipation = (byte)(useList ? 1 : 0);
            carrier.Update(connection);
            _participating = (participating ?? new List<ParticipatingProvider>()).ToList();
            return true;
        }
    }
}
