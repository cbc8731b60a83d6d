using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.LogFile;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.Settings;
using Newtonsoft.Json;

namespace Brivino.Pos.Worldpay.Core.Tests
{
    /// <summary>
    /// The practice program's part (077 binds these, 120 keeps them in the database): settings, stored
    /// signatures, saved cards and messages, kept in memory.
    /// </summary>
    public class Host : ILocalWorldpaySettingsDao, IGlobalWorldpaySettingsDao, ITriPosHeaderData, IJsonConvertService, ISignatureDao,
        IPosFeatureFlipperDao, IMessagePresenter, ITokenDao, ISupportedPinPadsDao, INextLaneIdDao, ICreditCardTokenDao, IConsentFormService,
        IVerboseLogFileDao, ITriPosSettingsService, IOptionsDao, IDataId
    {
        public LocalWorldpaySettings Local = new LocalWorldpaySettings { LaneId = 1, InitialWaitTimeAfterLaneCreate = 0, WaitTimeBetweenLaneCreateStatusCheck = 0, NumberOfTimesToCheckLaneCreateStatus = 2 };
        public GlobalWorldpaySettings Global = new GlobalWorldpaySettings { AccountId = "1012345", AcceptorId = "3928907", AccountToken = null };
        public readonly List<MessageDetails> Errors = new List<MessageDetails>();
        public readonly List<SignatureData> Signatures = new List<SignatureData>();
        public readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
        public readonly List<TokenizedCardResponse> SavedCards = new List<TokenizedCardResponse>();
        private int nextLaneId = 1;

        static Host()
        {
            BrivinoProductFactory.Instance = new ProductFactory("Practice", "Support", "555-0100");
        }

        public bool IsNew => false;
        public bool IsDorroRixActivated { get; set; } = true;
        public bool IsDorroRixActivatedInSiebel { get; set; } = true;
        public string DatabaseGuid => "5f0c7a52-8f0e-4c1b-9a51-0d3e2b7c6a10";

        LocalWorldpaySettings ILocalWorldpaySettingsDao.Load(IDataId dataId) => Local;
        public void Save(LocalWorldpaySettings settings) => Local = settings;
        GlobalWorldpaySettings IGlobalWorldpaySettingsDao.Load(IDataId dataId) => Global;
        public void Save(IDataId dataId, GlobalWorldpaySettings settings) => Global = settings;
        public void Remove(IDataId dataId) => Global = null;
        public Dictionary<IDataId, GlobalWorldpaySettings> LoadAll() => new Dictionary<IDataId, GlobalWorldpaySettings> { [this] = Global };

        public HeaderData GetHeaderData(IDataId dataId) => new HeaderData
        {
            ApplicationId = "1", ApplicationName = "Practice", ApplicationVersion = "1.0",
            AccountId = Global.AccountId, AcceptorId = Global.AcceptorId, AccountToken = Global.AccountToken
        };

        public TriPosSettings GetSettings() => new TriPosSettings { DeveloperKey = "k", DeveloperSecret = "s", Port = "47816" };

        public string SerializeObject(object jsonObject) => JsonConvert.SerializeObject(jsonObject);
        public void LogInfo(ILog logger, string title, object jsonObject) => logger.Info(title + SerializeObject(jsonObject));

        public SignatureData AddSignature(SignatureData signature)
        {
            Signatures.Add(signature);
            return signature;
        }

        public SignatureData GetSignature(IDataId signatureId) => Signatures.LastOrDefault();

        public PosProvider GetPosProvider() => PosProvider.Worldpay;
        public bool IsDorroRixFeatureAvailable() => true;
        public bool IsDorroRixVoidFeatureAvailable() => true;
        public bool IsDorroRixRefundFeatureAvailable() => true;
        public bool IsDorroRixSaveCardFeatureAvailable() => true;
        public bool IsDorroRixReprintFeatureAvailable() => true;
        public bool IsDorroRixPaymentAgreementFeatureAvailable() => true;

        public void DisplayErrorMessage(MessageDetails errorDetails) => Errors.Add(errorDetails);
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails) => BrivinoDialogResult.Yes;
        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails) => BrivinoDialogResult.Yes;
        public void DisplayInfoMessage(MessageDetails messageDetails) { }

        public bool UpdateToken(string originalToken, string newToken, string expectedLastFour, DateTime expectedExpiration)
        {
            if (!Tokens.ContainsKey(originalToken)) return false;
            Tokens[originalToken] = $"{newToken} {expectedLastFour} {expectedExpiration:yyyy-MM}";
            return true;
        }

        IEnumerable<string> ITokenDao.Load() => Tokens.Keys;

        List<PinPad> ISupportedPinPadsDao.Load() => new List<PinPad>
        {
            new PinPad { Driver = "IngenicoRba", Description = "Ingenico iPP320", BaudRate = "115200", DataBits = "8", Parity = "None", StopBits = "One", Handshake = "None" }
        };

        public int GetNextId() => nextLaneId++;

        public TokenizedCardResponse Save(TokenizedCardResponse response)
        {
            SavedCards.Add(response);
            return response;
        }

        public List<CreditCardTokenData> LoadSavedCards(IDataId dataId) => new List<CreditCardTokenData>();
        public bool DeleteToken(IDataId dataId, int token) => true;
        public List<CreditCardTokenData> LoadActiveCards(IDataId dataId) => new List<CreditCardTokenData>();

        public int NewConsentForm(string patientName, string creditCardLastFour) => SavedCards.Count + 1;
        public void ShowConsentForm(int signedConsentId) { }

        public long GetInitialFilePosition() => 0;
        public string ReadFile() => string.Empty;
    }

    /// <summary>
    /// The host's triPOS client (TriPosDirectService). Its running check asks Windows's service
    /// control manager, which Mono does not implement; here the service is taken as running.
    /// </summary>
    public class LocalTriPos : TriPosDirectService
    {
        public LocalTriPos(ITriPosSettingsService settings) : base(settings) { }
        public override bool IsTriPosRunning() => true;
    }
}

namespace Brivino.Pos.Worldpay.Core.Tests
{
    /// <summary>
    /// The commands that the host hands to the view models (BaseViewModel.CommandFactory).
    /// </summary>
    public class Commands : Brivino.Gui.Mvvm.ICommandFactory
    {
        private class Command : System.Windows.Input.ICommand
        {
            private readonly Action<object> execute;
            private readonly Func<object, bool> canExecute;
            public Command(Action<object> execute, Func<object, bool> canExecute) { this.execute = execute; this.canExecute = canExecute; }
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => canExecute(parameter);
            public void Execute(object parameter) => execute(parameter);
        }

        public System.Windows.Input.ICommand Make(Action execute) => new Command(p => execute(), p => true);
        public System.Windows.Input.ICommand Make(Action execute, Func<bool> canExecute) => new Command(p => execute(), p => canExecute());
        public System.Windows.Input.ICommand Make<T>(Action<T> execute) => new Command(p => execute((T)p), p => true);
        public System.Windows.Input.ICommand Make<T>(Action<T> execute, Func<T, bool> canExecute) => new Command(p => execute((T)p), p => canExecute((T)p));
    }
}
