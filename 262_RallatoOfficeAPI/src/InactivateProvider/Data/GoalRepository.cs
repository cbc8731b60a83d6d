namespace Rallato.Office.API.InactivateProvider.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.POAssist.Repository;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Represents a repository for interacting with <see cref="Goal"/>.
    /// </summary>
    public class GoalRepository : BasicRallatoRepository<Goal>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GoalRepository" /> class.
        /// </summary>
        /// <param name="connection">The connection the repository should use.</param>
        public GoalRepository(IConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Loads <see cref="Goal"/> objects for future months in the current year, or any months in future years.
        /// </summary>
        /// <param name="providerId">The provider ID.</param>
        /// <returns>An <see cref="IEnumerable{T}" /> of goals in future months and future years.</returns>
        public virtual IEnumerable<Goal> LoadForFutureMonths(string providerId)
        {
            return EntityCollection<Goal>.LoadByFilter(this.Connection, "ProviderIdFilter", providerId)
                .Where(g => g.Year > DateTime.Now.Year || g.Year == DateTime.Now.Year && g.Month > DateTime.Now.Month);
        }
    }
}
