// The host's part (077 wires these, 120 keeps the settings in XML files): in-memory settings, a
// device status presenter that shows nothing, the gateway and PIN pad stand-ins, and the Moneris
// services built as the program builds them.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Terminal;
using MonerisStandIn;

namespace Brivino.Pos.Moneris.Terminals.Tests
{
    public sealed class MonerisRig : IDisposable,
        IGlobalMonerisSettingsDao, ITerminalMonerisSettingsDao, IMerchantHostSettingsDao, IResponseMessagesDao, IOptionsDao, IPowerPayLeSettingsDao, IDeviceStatusPresenter
    {
        public readonly GatewayStandIn Gateway;
        public readonly PinPadStandIn Pad;
        public GlobalMonerisSettings Global = new GlobalMonerisSettings();
        public LocalMonerisSettings Local;
        public readonly GlobalMonerisSettingsService GlobalService;
        public readonly LocalMonerisSettingsService LocalService;
        public readonly ResponseMessagesService Messages;
        public readonly Ipp320Terminal Terminal;
        public readonly MonerisTerminalActionService Actions;
        public readonly List<string> Status = new List<string>();

        public MonerisRig()
        {
            BrivinoProductFactory.Instance = new Brivino.Core.Entities.ProductFactory("Pelnero", "Support", "555-0100");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Gateway = new GatewayStandIn(port);
            Environment.SetEnvironmentVariable("MonerisGatewayAddress", Gateway.Address);
            Pad = new PinPadStandIn("66000001");
            Local = new LocalMonerisSettings { ComPort = Pad.ComPort, CommandTimeout = 20000, ConnectionTimeout = 20000, InitializeWaitTime = 0 };
            GlobalService = new GlobalMonerisSettingsService(this, this, this);
            LocalService = new LocalMonerisSettingsService(this);
            Messages = new ResponseMessagesService(this);
            var settings = new GlobalMonerisSettings { StoreId = "monca00392", ApiToken = "qYdISUhHiOdfTr1CLNpN" };
            settings.TerminalIds.Set(Pad.SerialNumber, Pad.EcrId);
            GlobalService.SaveGlobalMonerisSettings(settings);
            Terminal = new Ipp320Terminal(GlobalService, LocalService, new EvtedorTerminalWrapper(), Messages, this);
            Actions = new MonerisTerminalActionService(Terminal);
        }

        public void Dispose()
        {
            Terminal.CloseConnection();
            Pad.Dispose();
            Gateway.Dispose();
        }

        public static PatientData Patient => new PatientData { PatientName = "Jane Sample", ZipCode = "84604-1234", PatientId = 7 };

        GlobalMonerisSettings IGlobalMonerisSettingsDao.Load() => GlobalMonerisSettings.Copy(Global);
        void IGlobalMonerisSettingsDao.Save(GlobalMonerisSettings settings) => Global = GlobalMonerisSettings.Copy(settings);
        LocalMonerisSettings ITerminalMonerisSettingsDao.Load() => Local;
        void ITerminalMonerisSettingsDao.Save(LocalMonerisSettings settings) => Local = settings;
        IMerchantHostSettings IMerchantHostSettingsDao.Load() => new MonerisHostSettings { Host = "esqa.moneris.com" };
        ResponseMessages IResponseMessagesDao.Load() => new ResponseMessages(new ResponseMessage[0]);
        bool IOptionsDao.IsDorroRixActivated { get; set; } = true;
        string IOptionsDao.DatabaseGuid => "{5A0B6C33-2F4E-4B8A-9E37-0C6D2E1F7A11}";
        bool IOptionsDao.IsDorroRixActivatedInSiebel { get; set; }
        PowerPayLeSettings IPowerPayLeSettingsDao.Load() => throw new InvalidOperationException("no PowerPay LE settings");

        void IDeviceStatusPresenter.PresentDeviceStatus() => Status.Add("present");
        void IDeviceStatusPresenter.CloseDeviceStatus() => Status.Add("close");
        void IDeviceStatusPresenter.DeviceConnecting() => Status.Add("connecting");
        void IDeviceStatusPresenter.DeviceIsSettingUp() => Status.Add("setting up");
        void IDeviceStatusPresenter.DeviceIsReadyForPayment(DeviceReadyModel m) => Status.Add("payment " + m.Amount);
        void IDeviceStatusPresenter.DeviceIsReadyForRefund(DeviceReadyModel m) => Status.Add("refund " + m.Amount);
        void IDeviceStatusPresenter.DeviceIsReadyForVoidTransaction(DeviceReadyModel m) => Status.Add("void " + m.Amount);
        void IDeviceStatusPresenter.DeviceIsReadyForPreAuthorization() => Status.Add("preauth");
        void IDeviceStatusPresenter.DeviceIsUpdating() => Status.Add("updating");
        void IDeviceStatusPresenter.Processing() => Status.Add("processing");
        void IDeviceStatusPresenter.SetUserInputButtonCommand(Action action) { }
    }
}
