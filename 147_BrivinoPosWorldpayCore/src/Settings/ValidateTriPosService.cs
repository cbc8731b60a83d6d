/*
 * Answers whether triPOS is installed by returning ITriPosService.IsInstalled directly, with no
 * logic of its own.
 */
using Brivino.TriPos.Api;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class ValidateTriPosService : IValidateTriPosService
    {
        private readonly ITriPosService triPosService;

        public ValidateTriPosService(ITriPosService triPosService)
        {
            this.triPosService = triPosService;
        }

        public bool IsInstalled()
        {
            return triPosService.IsInstalled();
        }
    }
}
