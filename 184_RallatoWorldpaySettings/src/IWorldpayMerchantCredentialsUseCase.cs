/*
 * Declares the credentials use case, keyed by an IDataId. It loads data, takes a list of
 * ImportCredentialsData, saves GlobalWorldpaySettings with a registration flag and returns a
 * WorldpaySettingsResult, and reports whether there are unsaved changes.
 */
using Pelnero.Common.Entities.Worldpay;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using System.Collections.Generic;

namespace Rallato.WorldpaySettings
{
    public interface IWorldpayMerchantCredentialsUseCase
    {
        void LoadCredentialsList(IDataId dataId, List<ImportCredentialsData> credentialsDataList);
        void Load(IDataId dataId);
        WorldpaySettingsResult Save(bool isWorldpayCredentialsRegistered, GlobalWorldpaySettings worldPaySettings, IDataId dataId);
        bool HasUnsavedChanges();
    }
}
