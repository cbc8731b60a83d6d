/*
 * Builds the request header for the payment API. It combines the global settings for the given
 * data id with fixed application details: the developer application id constant, the product's
 * application name and the version of the executing assembly.
 */
using System.Reflection;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.RequestHeaderFiles;

namespace Pelnero.DorroRix.DataAccess.Worldpay
{
    public class TriPosHeaderData : ITriPosHeaderData
    {
        public const string TRI_POS_DEVELOPER_APPLICATION_ID = "<tripos-application-id>";
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;

        public TriPosHeaderData(IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        public HeaderData GetHeaderData(IDataId dataId)
        {
            GlobalWorldpaySettings settings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);

            // Credentials are copied as loaded, so empty settings give empty credential fields;
            // debug logs are always switched off in the header.
            return new HeaderData
            {
                AccountId = settings.AccountId,
                AcceptorId = settings.AcceptorId,
                AccountToken = settings.AccountToken,
                TriPosDebugLogs = false,
                ApplicationName = BrivinoProductFactory.ApplicationName,
                ApplicationId = TRI_POS_DEVELOPER_APPLICATION_ID,
                ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };
        }
    }
}
