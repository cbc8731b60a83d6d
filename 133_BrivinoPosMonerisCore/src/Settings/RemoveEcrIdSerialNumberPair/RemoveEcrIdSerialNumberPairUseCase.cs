/*
 * Unlinks one PINpad serial number from its ECR ID. It shows a Yes/No warning and keeps the answer
 * in a field. Only on Yes does it load the global Moneris settings, remove the serial number from
 * their terminal IDs and save them, and the result tells the caller whether the pair was removed.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Entities;


namespace Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair
{
    public class RemoveEcrIdSerialNumberPairUseCase
    {
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly IMessagePresenter messagePresenter;
        /// <summary>
        /// Written by the warning step and read by TheUserChooseToProceed, so Excute has to warn
        /// before it checks; the field keeps the last answer between calls.
        /// </summary>
        private BrivinoDialogResult warningMessageResult;

        public RemoveEcrIdSerialNumberPairUseCase(IGlobalMonerisSettingsService globalMonerisSettingsService, IMessagePresenter messagePresenter)

        {
            this.globalMonerisSettingsService = globalMonerisSettingsService;
            this.messagePresenter = messagePresenter;
        }

        public RemoveEcrIdSerialNumberPairResult Excute(string serialNumber)
        {
            WarnTheUserAboutRemovingEcrIdAndSerialNumberPair();
            if (TheUserChooseToProceed())
            {
                RemoveEcrIdSerialNumberPairFromGlobalSettings(serialNumber);
                return RemoveEcrIdSerialNumberPairResult.Removed;
            }
            return RemoveEcrIdSerialNumberPairResult.NotRemoved;
        }

        private void WarnTheUserAboutRemovingEcrIdAndSerialNumberPair()
        {
            warningMessageResult = messagePresenter.WarnUserWithQuestion(CreateWarningMessageDetails());
        }

        private static MessageDetails CreateWarningMessageDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
@"By unlinking a PINpad serial # with an ECR ID, the PINpad will need to be setup and linked again to an ECR ID before it can perform transactions.",
                ActionStep = "Are you sure you want to unlink the PINpad with the ECR ID?"
            };
        }

        private bool TheUserChooseToProceed()
        {
            // Yes is the only answer that proceeds; every other dialog result leaves the settings
            // untouched.
            return warningMessageResult == BrivinoDialogResult.Yes;
        }

        private void RemoveEcrIdSerialNumberPairFromGlobalSettings(string serialNumber)
        {
            // The removal works on freshly loaded settings and persists only through the save that
            // follows.
            var globalSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            globalSettings.TerminalIds.Remove(serialNumber);
            globalMonerisSettingsService.SaveGlobalMonerisSettings(globalSettings);
        }
    }
}
