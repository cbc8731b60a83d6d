/*
 * Carries one fetch's result: the list rows plus two string lists of provider filter entries, one
 * for active and one for inactive providers.
 */
using System.Collections.Generic;
using SignatureManager.Entities;

namespace SignatureManager
{
    public class SignatureManagerModel
    {
        public List<SignatureManagerListData> ListData { get; set; }
        public List<string> ProviderFilters { get; set; }
        public List<string> InactiveProviderFilters { get; set; }
    }
}
