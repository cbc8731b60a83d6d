/*
 * Reports whether practice passwords are enabled by reading the passwordsdisabled flag of the rsc
 * row keyed '-PR-'.
 */
using Pelnero.Tracing.JobScheduler.Jobs.Interfaces;
using Rallato.Persist.Core;

namespace Pelnero.Tracing.JobScheduler.Jobs
{
    public class ProviderAccountService : IProviderAccountService
    {
        private const string SelectProvaccountQuery = @"SELECT passwordsdisabled FROM ADMIN.rsc where rscid = '-PR-'";

        public bool ArePasswordsEnabled()
        {
            var result = Manager
                .GetNewConnection()
                .ExecuteSQLScalarQuery(SelectProvaccountQuery);

            // Unboxing needs the scalar to be exactly a boxed sbyte: null or any other type
            // throws. A flag of 0 means enabled, so a flag of 1 returns false.
            var resultByte = (sbyte) result;
            return resultByte == 0;
        }
    }
}
