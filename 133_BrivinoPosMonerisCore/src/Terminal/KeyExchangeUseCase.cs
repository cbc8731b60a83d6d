/*
 * Runs a terminal key exchange while holding the terminal service's sync root. It connects without
 * configuring an EcrId. Only if that connection succeeds does it report set-up status, read the
 * global store id and API token, run the exchange for the given ecrId and close the connection.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using static Brivino.Pos.Moneris.Core.ConnectToTerminal.ConnectionResponse;
using Brivino.Pos.Moneris.Core.Settings;

namespace Brivino.Pos.Moneris.Core.Terminal
{
    public class KeyExchangeUseCase
    {
        private readonly MonerisTerminalActionService terminalService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;

        public KeyExchangeUseCase(MonerisTerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter, IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.terminalService = terminalService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public KeyExchangeRequestResponse Execute(string ecrId)
        {
            // Holding TerminalSyncRoot keeps other code that locks it from driving the terminal's
            // shared wait flag and response fields mid-exchange.
            lock (terminalService.TerminalSyncRoot)
            {
                KeyExchangeRequestResponse response = new KeyExchangeRequestResponse();
                deviceStatusPresenter.DeviceConnecting();
                // On a failed connection the response returns with only ConnectionResponse set,
                // and no close is issued.
                response.ConnectionResponse = terminalService.ConnectToTerminalWithoutEcrId();
                if (response.ConnectionResponse.Result == ConnectionResult.Connected)
                {
                    deviceStatusPresenter.DeviceIsSettingUp();
                    var globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
                    response.KeyExchangeResponse = terminalService.RunKeyExchange(globalMonerisSettings.StoreId, globalMonerisSettings.ApiToken, ecrId);
                    terminalService.CloseConnectionToTerminal();
                }
                return response;
            }
        }
    }
}
