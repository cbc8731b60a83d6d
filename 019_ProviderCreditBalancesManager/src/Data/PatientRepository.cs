using Rallato.Common.Helpers;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.POAssist.Repository;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Finance;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ProviderCreditBalancesManager.Business;
using ProviderCreditBalancesManager.Business.ProviderBalances;
using ProviderCreditBalancesManager.Models;
using System.Collections;

namespace ProviderCreditBalancesManager.Data
{
	public class PatientRepository : PersistentBaseRepository<Patient, PatientRecord>
	{
		public PatientRepository(IConnection connection)
			: base(connection) { }

		/// <summary>
		/// Loads every member of the guarantor's family and stamps each with the billing type from
		/// that guarantor's aging row, or 0 when none exists.
		/// </summary>
		public virtual IEnumerable<Patient> LoadFamily(int guarantorId)
		{
			var family = PatientRecord
				.LoadFamily(Connection, guarantorId)
				.Select(p => Convert(p))
				.ToList();

			UpdateGuarantorsWithBillingTypes(family);

			return family;
		}

		/// <summary>
		/// Loads all guarantors from the database
		/// </summary>
		public virtual IEnumerable<Patient> LoadAllGuarantors()
		{
			// An empty settings object means no name, billing type, provider or balance condition
			// is added, so only the guarantor flag and archive setting shape the query.
			var sqlStatement = BuildSelectGuarantorsSqlString(ProviderCreditBalancesSettings.Empty(), out IList arrayList);
			// The placeholders are positional, so the parameter list must stay in the same order
			// the conditions were appended to the SQL.
			var records = EntityCollection<PatientRecord>.LoadBySqlStatement(Connection, sqlStatement, arrayList.Cast<object>().ToArray());
			// A null result from the load becomes an empty sequence rather than null.
			var guarantors = records?.Select(g => Convert(g)).ToList() ?? Enumerable.Empty<Patient>();

			UpdateGuarantorsWithBillingTypes(guarantors);

			return guarantors;
		}

		public virtual IEnumerable<Patient> LoadGuarantorsByFilter(IProviderCreditBalancesSettings filter)
		{
			var guarantorFilterSqlStatement = BuildSelectGuarantorsSqlString(filter, out IList arrayList);
			var records = EntityCollection<PatientRecord>.LoadBySqlStatement(Connection, guarantorFilterSqlStatement, arrayList.Cast<object>().ToArray());
			var guarantors = records?.Select(g => Convert(g)).ToList() ?? Enumerable.Empty<Patient>();

			UpdateGuarantorsWithBillingTypes(guarantors);

			return guarantors;
		}

		/// <summary>
		/// Loads all guarantors from the database
		/// </summary>
		public virtual async Task<IEnumerable<Patient>> LoadAllGuarantorsAsync()
		{
			// Runs the synchronous load on a thread-pool thread so the caller's thread is not
			// blocked by the database query.
			return await Task.Run(() => LoadAllGuarantors());
		}

		public virtual async Task<IEnumerable<Patient>> LoadGuarantorsByFilterAsync(IProviderCreditBalancesSettings filter)
		{
			return await Task.Run(() => LoadGuarantorsByFilter(filter));
		}

		public virtual async Task<Patient> LoadByIDAsync(int id)
		{
			return await Task.Run(() =>
			{
				// If no patient has this ID, the array passed on holds a single null element.
				var patient = base.LoadByID(id);
				UpdateGuarantorsWithBillingTypes(new[] { patient });
				return patient;
			});
		}

		/// <summary>
		/// Finds the first guarantor whose name starts with the given param.
		/// </summary>
		/// <returns> First matching guarantor if any match found or null if there are no guarantors matching query. </returns>
		public virtual Patient SearchGuarantorByName(string name)
		{
			// The trailing % makes this a prefix match, so "Sm" matches every last name starting
			// with "Sm".
			var queryResult = EntityCollection<PatientRecord>.LoadBySqlStatement(Connection,
				"SELECT * FROM admin.Patient WHERE LastName LIKE ? AND isguar = 1", new object[] { name + "%" });

			if (queryResult == null || !queryResult.Any())
			{
				return null;
			}

			// With several matches, whichever row the database returns first is used, because the
			// query has no ORDER BY.
			return Convert(queryResult.First());
		}

		protected override Patient Convert(PatientRecord persistentObject)
		{
			return new Patient(persistentObject);
		}

		#region Private

		/// <summary>
		/// Builds the guarantor query and fills parameters with one value per ? in the exact order
		/// the placeholders appear.
		/// </summary>
		private string BuildSelectGuarantorsSqlString(IProviderCreditBalancesSettings filter, out IList parameters)
		{
			parameters = new ArrayList();
			var shouldJoinAgingTable = ShouldJoinAgings(filter.FamiliesWithCreditBalance, filter.FamiliesWithChargeBalance, filter.FamiliesWithZeroBalance);
			var hasProviderFilter = filter.Providers?.Any() == true;
			var hasNameFilter = !string.IsNullOrWhiteSpace(filter.GuarantorFrom) || !string.IsNullOrWhiteSpace(filter.GuarantorTo);
			var billingTypeFrom = filter.BillingTypeFrom;
			var billingTypeTo = filter.BillingTypeTo;
			// A billing type of 0 on both ends means no billing type filter is applied.
			var hasBillingTypeFilter = billingTypeFrom != 0 || billingTypeTo != 0;

			//bounder values to an alphabet range in case we got empty strings, if String.Empty.CompareTo("a") => string.Empty is first in a natural lexicographic order and thus skews the comparer results
			var guarantorFrom = string.IsNullOrWhiteSpace(filter.GuarantorFrom) ? "a" : filter.GuarantorFrom.Split(',').FirstOrDefault();
			// Only the text before the first comma is used, so "Smith, John" becomes "Smith".
			var guarantorTo = string.IsNullOrWhiteSpace(filter.GuarantorTo) ? "z" : filter.GuarantorTo.Split(',').FirstOrDefault();

			//assert the from and to value are in the right order result would be wrong for sql statement otherwise
			if (guarantorFrom.CompareTo(guarantorTo) > 0)
			{
				var swap = guarantorTo;
				guarantorTo = guarantorFrom;
				guarantorFrom = swap;
			}

			var sqlBuilder = new StringBuilder("SELECT DISTINCT p.* FROM admin.Patient as p");
			// The aging join is also needed for a billing type filter, since the BillingType
			// condition reads the aging alias a.
			sqlBuilder.AppendIf(shouldJoinAgingTable || hasBillingTypeFilter, " JOIN admin.Aging AS a ON a.guarid = p.guarid");
			sqlBuilder.AppendIf(hasProviderFilter, " RIGHT JOIN admin.FullProcLog AS t ON t.guarid = p.guarid");

			sqlBuilder.Append(" WHERE");
			// The other conditions all start with AND, so this base condition has to come first.
			sqlBuilder.Append(" p.isGuar = 1"); //gets record marked as the primary guarantor. 

			if (hasNameFilter)
			{
				sqlBuilder.Append(" AND p.LastName BETWEEN ? AND ?");
				parameters.Add(guarantorFrom);
				parameters.Add(guarantorTo);
			}

			if(hasBillingTypeFilter)
			{
				InsertBillingTypeCondition(sqlBuilder, billingTypeFrom, billingTypeTo, parameters);
			}

			// Status 4 is excluded when archived records are hidden; it is a literal, not a
			// parameter.
			sqlBuilder.AppendIf(filter.ExcludeArchived, string.Format(" AND p.Status != {0}", 4));

			if (hasProviderFilter)
			{
				// This must stay after the name and billing type conditions so the provider
				// parameters follow theirs in the list.
				BuildTransactionsJoinWhereStatement(ref sqlBuilder, ref parameters, filter.Providers);
			}

			if (shouldJoinAgingTable)
			{
				BuildBalancesJoinWhereStatement(ref sqlBuilder, filter.FamiliesWithCreditBalance, filter.FamiliesWithChargeBalance, filter.FamiliesWithZeroBalance);
			}

			//order by guarantor name, prefixed to prevent an ambiguous column in the joined query.
			sqlBuilder.Append(" ORDER BY p.LastName");

			return sqlBuilder.ToString();
		}

		/// <summary>
		/// Loads the whole aging table once and matches rows in memory, so the cost grows with the
		/// full table, not with the number of guarantors.
		/// </summary>
		private void UpdateGuarantorsWithBillingTypes(IEnumerable<Patient> guarantors)
		{
			var agings = EntityCollection<AgingRecord>.LoadAll(Connection);
			foreach (var guarantor in guarantors)
			{
				var aging = agings.FirstOrDefault(a => a.GuarantorId == guarantor.GuarantorId);
				// A guarantor without an aging row gets billing type 0.
				guarantor.BillingType = aging?.BillingType ?? 0;
			}
		}

		/// <summary>
		/// A reversed range is corrected by swapping the values, so 5 to 2 becomes BETWEEN 2 AND 5.
		/// </summary>
		private static void InsertBillingTypeCondition(StringBuilder sqlCondition, byte billingTypeFrom, byte billingTypeTo, IList parameters)
		{
			//if billingTypeTo is 0 user choose "Select From {0}-All", so we need only to append condition query from first option
			if (billingTypeTo > 0)
			{
				sqlCondition.Append(" AND a.BillingType BETWEEN ? AND ?");
				if(billingTypeFrom > billingTypeTo)
				{
					parameters.Add(billingTypeTo);
					parameters.Add(billingTypeFrom);
				}
				else
				{
					parameters.Add(billingTypeFrom);
					parameters.Add(billingTypeTo);
				}
			}
			else
			{
				sqlCondition.Append(" AND a.BillingType >= ?");
				parameters.Add(billingTypeFrom);
			}
		}

		/// <summary>
		/// Builds a where condition to see if a guarantor+family has a certain balance.
		/// Allows users to input multiple kind of balances so we need to wrap this into some parenthesis.
		/// </summary>
		private static void BuildBalancesJoinWhereStatement(ref StringBuilder sqlBuilder, bool hasCrediBalance, bool hasDebitBalance, bool hasZeroBalance)
		{
			// The group stays in parentheses so its ORs cannot bind to the surrounding AND
			// conditions.
			sqlBuilder.Append(" AND (");
			sqlBuilder.AppendIf(hasCrediBalance, " (a.aging0to30 < 0 OR a.aging31to60 < 0 OR a.aging61to90 < 0 OR a.aging91plus < 0)");
			sqlBuilder.AppendIf(hasDebitBalance && hasCrediBalance, " OR");
			sqlBuilder.AppendIf(hasDebitBalance, " (a.aging0to30 > 0 OR a.aging31to60 > 0 OR a.aging61to90 > 0 OR a.aging91plus > 0)");
			sqlBuilder.AppendIf(hasZeroBalance && (hasCrediBalance || hasDebitBalance), " OR");
			sqlBuilder.AppendIf(hasZeroBalance, " (a.aging0to30 = 0 AND a.aging31to60 = 0 AND a.aging61to90 = 0 AND a.aging91plus = 0)");
			sqlBuilder.Append(")");
		}

		/// <summary>
		/// Callers must pass at least one provider. The first placeholder is written without a
		/// leading comma and the rest with one, giving "IN (?,?,?)" for three providers.
		/// </summary>
		private static void BuildTransactionsJoinWhereStatement(ref StringBuilder sqlBuilder, ref IList parameters, IEnumerable<string> providers)
		{
			sqlBuilder.Append(" AND t.provid IN (");
			sqlBuilder.Append("?"); // first transaction will be without comma.
			parameters.Add(providers.FirstOrDefault());
			foreach (var provider in providers.Skip(1))
			{
				sqlBuilder.AppendNext("?", ",");
				parameters.Add(provider);
			}

			sqlBuilder.Append(")");
		}

		/// <summary>
		/// Returns true only for a mixed selection, such as credit alone or credit with zero. All
		/// on, or all off, applies no balance filter.
		/// </summary>
		private static bool ShouldJoinAgings(bool hasCrediBalance, bool hasDebitBalance, bool hasZeroBalance)
		{
			// true & true & true get us the same result
			var areAllBalancesSelected = new[] { hasCrediBalance, hasDebitBalance, hasZeroBalance }
				.Distinct()
				.Count() == 1;

			if (areAllBalancesSelected)
			{
				//if all are the same (true or false) there is no need to do an extra join on the aging table. So we can skip this step and correct the result output.
				return false;
			}

			return hasCrediBalance || hasDebitBalance || hasZeroBalance;
		}

		#endregion
	}
}
