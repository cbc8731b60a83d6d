/*
 * Passes ePad connection checks straight to the signature service's ValidateEPad. The overload
 * taking a device ID is internal, so it is reachable only within this assembly, for example from
 * the controller.
 */
namespace Brivino.Pos.Core.ValidateEPad
{
    public class ValidateEPadUseCase
    {
        private readonly ISignatureService validateEPadService;

        public ValidateEPadUseCase(ISignatureService validateEPadService)
        {
            this.validateEPadService = validateEPadService;
        }

        public bool IsEPadConnected()
        {
            return validateEPadService.ValidateEPad();
        }

        internal bool IsEPadConnected(string deviceId)
        {
            return validateEPadService.ValidateEPad(deviceId);
        }
    }
}
