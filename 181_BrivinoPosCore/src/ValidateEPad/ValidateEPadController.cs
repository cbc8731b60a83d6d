/*
 * Answers whether an ePad is connected by delegating to the use case, either without a device ID
 * or for a given device ID. Each result is returned unchanged.
 */
using Brivino.Core;

namespace Brivino.Pos.Core.ValidateEPad
{
    public class ValidateEPadController
    {
        private readonly ValidateEPadUseCase validateEPadUseCase;

        public static IFactory<ValidateEPadController> Factory { get; set; }

        public ValidateEPadController(ValidateEPadUseCase validateEPadUseCase)
        {
            this.validateEPadUseCase = validateEPadUseCase;
        }

        public bool Execute()
        {
            return validateEPadUseCase.IsEPadConnected();
        }

        public bool Execute(string deviceId)
        {
            return validateEPadUseCase.IsEPadConnected(deviceId);
        }
    }
}
