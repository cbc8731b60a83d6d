/*
 * Passes an unlink request for one serial number straight to
 * RemoveEcrIdSerialNumberPairUseCase.Excute, which asks the user and does the removal; the
 * controller adds no logic of its own.
 */
using Brivino.Core;

namespace Brivino.Pos.Moneris.Core.Settings.RemoveEcrIdSerialNumberPair
{
    public class RemoveEcrIdSerialNumberPairController
    {
        /// <summary>
        /// Static factory the settings view model uses to obtain this controller.
        /// </summary>
        public static IFactory<RemoveEcrIdSerialNumberPairController> Factory { get; set; }

        private readonly RemoveEcrIdSerialNumberPairUseCase removeEcrIdSerialNumberPairUseCase;

        public RemoveEcrIdSerialNumberPairController(RemoveEcrIdSerialNumberPairUseCase removeEcrIdSerialNumberPairUseCase)
        {
            this.removeEcrIdSerialNumberPairUseCase = removeEcrIdSerialNumberPairUseCase;
        }

        public RemoveEcrIdSerialNumberPairResult Execute(string serialNumber)
        {
            return    removeEcrIdSerialNumberPairUseCase.Excute(serialNumber);
        }
    }
}
