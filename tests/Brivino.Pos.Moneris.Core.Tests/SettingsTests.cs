using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.DetectDevice;
using Brivino.Pos.Moneris.Core.RemoveMonerisAccount;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair;
using Xunit;

namespace Brivino.Pos.Moneris.Core.Tests
{
    /// <summary>Moneris store settings and ECR ids, kept as the settings file (120's DAO, here in memory) holds them.</summary>
    public class SettingsTests : IGlobalMonerisSettingsDao, IOptionsDao, IPowerPayLeSettingsDao, IMessagePresenter, IInvoker
    {
        private GlobalMonerisSettings stored;
        private BrivinoDialogResult answer;
        private readonly GlobalMonerisSettingsService service;

        public SettingsTests()
        {
            BrivinoProductFactory.Instance = new ProductFactory("Pelnero", "Support", "555-0100");
            service = new GlobalMonerisSettingsService(this, this, this);
            var settings = new GlobalMonerisSettings { StoreId = "monca00392", ApiToken = "qYdISUhHiOdfTr1CLNpN" };
            settings.TerminalIds.Set("12345678", "66000001");
            settings.TerminalIds.Set("87654321", "66000002");
            service.SaveGlobalMonerisSettings(settings);
        }

        [Fact]
        public void StoreSettingsAreValidatedSavedWithAnEncryptedTokenAndShownAgain()
        {
            var model = new MonerisSettingsModel { StoreId = "", ApiToken = "newtoken" };
            Assert.False(new ValidateMonerisSettingsUseCase().AreSettingsValid(model));

            model.StoreId = "monca00500";
            Assert.True(new ValidateMonerisSettingsUseCase().AreSettingsValid(model));
            Assert.Equal(SaveSettingsResult.Saved, new SaveMonerisSettingsUseCase(service).Execute(model).Result);
            Assert.NotEqual("newtoken", stored.ApiToken);
            Assert.Equal(2, stored.TerminalIds.Count);

            var presenter = new MonerisSettingsPresenter();
            new MonerisSettingsUseCase(service).Execute(null, this, presenter);
            var viewModel = (MonerisMerchantSettingsViewModel)presenter.GetViewModel();
            Assert.Equal("monca00500", viewModel.StoreId);
            Assert.Equal("newtoken", viewModel.ApiToken);
            Assert.Equal(2, viewModel.EcrIdAndSerialNumberPairs.Count);
        }

        [Fact]
        public void AnEcrIdIsUnlinkedOnlyWhenTheUserSaysYes()
        {
            var useCase = new RemoveEcrIdSerialNumberPairUseCase(service, this);
            answer = BrivinoDialogResult.No;
            Assert.Equal(RemoveEcrIdSerialNumberPairResult.NotRemoved, useCase.Excute("12345678"));
            Assert.Equal("66000001", service.GetGlobalMonerisSettings().TerminalIds.GetEcrId("12345678"));

            answer = BrivinoDialogResult.Yes;
            Assert.Equal(RemoveEcrIdSerialNumberPairResult.Removed, useCase.Excute("12345678"));
            var ids = service.GetGlobalMonerisSettings().TerminalIds;
            Assert.True(string.IsNullOrEmpty(ids.GetEcrId("12345678")));
            Assert.Equal("66000002", ids.GetEcrId("87654321"));
        }

        [Fact]
        public void RemovingTheAccountClearsStoreTokenAndEcrIds()
        {
            new RemoveMonerisAccountUseCase(service).RemoveMonerisAccount();
            var settings = service.GetGlobalMonerisSettings();
            Assert.Equal("", settings.StoreId);
            Assert.Equal("", settings.ApiToken);
            Assert.Equal(0, settings.TerminalIds.Count);
        }

        [Fact]
        public void DeviceDetectionTriesOnlyPortsNamedAsIngenicoDevices()
        {
            // The names come from Windows' device manager (WMI), which Mono lacks: no port is
            // named, so none is tried and the search ends in Error.
            var detection = new DeviceDetectionService(new IDeviceFriendlyNameService[] { new IngenicoDeviceFriendlyNameService() }, new Ports());
            var useCase = new DetectDeviceUseCase(detection, null, null, service);
            var results = useCase.DetectDevice();
            Assert.Equal(DetectDeviceResults.DetectDeviceResult.Error, results.Result);
        }

        private class Ports : IComPortDao
        {
            public IEnumerable<string> GetAvailablePorts() => new[] { "COM3" };
        }

        GlobalMonerisSettings IGlobalMonerisSettingsDao.Load() => stored == null ? throw new InvalidOperationException("no settings file") : GlobalMonerisSettings.Copy(stored);
        void IGlobalMonerisSettingsDao.Save(GlobalMonerisSettings settings) => stored = GlobalMonerisSettings.Copy(settings);
        bool IOptionsDao.IsDorroRixActivated { get; set; } = true;
        string IOptionsDao.DatabaseGuid => "{5A0B6C33-2F4E-4B8A-9E37-0C6D2E1F7A11}";
        bool IOptionsDao.IsDorroRixActivatedInSiebel { get; set; }
        PowerPayLeSettings IPowerPayLeSettingsDao.Load() => throw new InvalidOperationException("no PowerPay LE settings");
        void IMessagePresenter.DisplayErrorMessage(MessageDetails errorDetails) { }
        BrivinoDialogResult IMessagePresenter.DisplayWarnMessage(MessageDetails messageDetails) => answer;
        BrivinoDialogResult IMessagePresenter.WarnUserWithQuestion(MessageDetails messageDetails) => answer;
        void IMessagePresenter.DisplayInfoMessage(MessageDetails messageDetails) { }
        public void ExecuteOrInvoke(Action action) => action();
    }
}
