/*
 * Declares a boolean check of a single EPermission value.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Security
{
    public interface IPermissionsService
    {
        bool CheckPermissions(EPermission permission);
    }
}
