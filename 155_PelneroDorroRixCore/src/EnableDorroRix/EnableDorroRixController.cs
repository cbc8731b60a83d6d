#region

using Brivino.Core;

#endregion

namespace Pelnero.DorroRix.Core.EnableDorroRix
{
    /// <summary>
    /// Controller for enabling DorroRix
    /// </summary>
    public class EnableDorroRixController
    {
        /// <summary>
        /// Static factory slot that the host sets. It is null until assigned.
        /// </summary>
        public static IFactory<EnableDorroRixController> Factory { get; set; }

        public EnableDorroRixController(EnableDorroRixUseCase enableDorroRixUseCase)
        {
            this.enableDorroRixUseCase = enableDorroRixUseCase;
        }

        public void Execute()
        {
            enableDorroRixUseCase.EnableDorroRix();
        }

        /// <summary>
        /// convert user's existing ppleWW emv assets to dorrorix assets.
        /// </summary>
        public void UpdatePPLeEmvToDorroRix()
        {
            enableDorroRixUseCase.UpdatePPLEEmvAssetsToDorroRix();
        }

        private readonly EnableDorroRixUseCase enableDorroRixUseCase;
    }
}
