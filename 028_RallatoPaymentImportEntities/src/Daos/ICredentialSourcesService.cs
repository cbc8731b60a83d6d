/*
 * Contract for loading named credential sets, either every one of them or a single set picked by
 * source name and data id.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;

namespace Rallato.PaymentImport.Entities.Daos
{
    public interface ICredentialSourcesService
    {
        List<ImportCredentialsData> LoadAll();
        ImportCredentialsData LoadMerchantCredentials(string sourceName, IDataId dataId);
    }
}
