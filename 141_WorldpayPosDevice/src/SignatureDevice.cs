/*
 * Connects the signature interface to a Worldpay device by building settings, options and triPOS
 * services. It also assigns process-wide static factories in the constructor and reads a signature
 * through the controller factory set there. GetSignature turns that result into a return object,
 * treats missing image data as a user cancellation, and turns any exception into an error message.
 * Both cases give the caller null, so the message shown is the only way to tell them apart.
 * Connected asks the signature-device use case again on every read.
 */
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Brivino.Core.Ui.WinForms;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Settings;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Worldpay.PosDevice
{
    public class SignatureDevice : IESignatureDevice
    {
        private readonly GetSignatureDevicesUseCase getSignatureDevicesUseCase;
        private readonly MessagePresenter messagePresenter;

        /// <summary>
        /// Execute depends on the static factories assigned here, so an instance must be built
        /// before any signature is requested; building another instance replaces them for the whole
        /// process.
        /// </summary>
        public SignatureDevice()
        {
            BrivinoProductFactory.Instance = new DorroRixProductFactory();
            var localWorldpaySettingsDao = new LocalWorldpaySettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper());
            var dbOptionsProviderService = new DBOptionsProviderService();
            var triPosHeaderData = new TriPosHeaderData(new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())), new OptionsDao(dbOptionsProviderService)));
            getSignatureDevicesUseCase = new GetSignatureDevicesUseCase(localWorldpaySettingsDao, new TriPosDirectService(new TriPosSettingsService()), triPosHeaderData);
            FeatureFlipperService.Factory = new FeatureFlipperServiceFactory();
            GetSignatureFromDeviceController.Factory = new GetSignatureFromDeviceControllerFactory();

            messagePresenter = new MessagePresenter();
        }

        public IESignReturnObject GetSignature()
        {
            try
            {
                var signatureData = Execute();

                // A result without image data is read as the user cancelling at the device, not as
                // a failure, so the user gets an info message rather than an error.
                if (signatureData.Data == null)
                {
                    messagePresenter.DisplayInfoMessage(new Brivino.Core.Entities.MessageDetails { Title = BrivinoProductFactory.ApplicationName, Message = "User canceled signature" });
                    return null;
                }

                return new SignReturnObject(signatureData);
            }
            catch
            {
                // Every exception from Execute or from building the return object ends up here and
                // is not rethrown.
                messagePresenter.DisplayErrorMessage(new Brivino.Core.Entities.MessageDetails { Title = BrivinoProductFactory.ApplicationName, Message = "Could not get signature from device.", ActionStep = "Please check the connection to the device and try again." });
            }

            return null;
        }

        /// <summary>
        /// Each read runs the use case again, so the value can change between two reads.
        /// </summary>
        public bool Connected => getSignatureDevicesUseCase.Execute(new DorroRixDataId());

        /// <summary>
        /// Execute the use case
        /// </summary>
        public SignatureData Execute()
        {
            // A new controller is made on each call, and a fresh DorroRixDataId is passed each
            // time.
            return GetSignatureFromDeviceController.Factory.Make().Execute(new DorroRixDataId());
        }
    }
}
