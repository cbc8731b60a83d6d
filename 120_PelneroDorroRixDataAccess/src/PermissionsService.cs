using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class PermissionsService : IPermissionsService
    {
        public static IFactory<PermissionsService> Factory { get; set; }

        /// <summary>
        /// Maps this module's permission values onto the host application's rights; any value that
        /// is not listed is refused.
        /// </summary>
        public bool CheckPermissions(EPermission permission)
        {
            switch (permission)
            {
                case EPermission.AllPermissions:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.AllPermissions);

                case EPermission.CanAccess:
                    // CanAccess is checked against the Digital Highway access right, not against a
                    // right of its own.
                    return Password.CheckRights(Rallato.Common.Security.EPermission.CanAccessDigitalHighway);

                case EPermission.AccessesDigitalHighway:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.AccessesDigitalHighway);

                case EPermission.Creator:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.DigitalHighwayCreator);

                case EPermission.SecuredActions:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.PosSecuredActions);

                case EPermission.CanSetupPOS:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.CanSetupPOS);

                default:
                    return false;
            }

        }

        /// <summary>
        /// Passes a host permission straight through, for rights that have no local mapping.
        /// </summary>
        public bool CheckPermissions(Rallato.Common.Security.EPermission permission)
        {
            return Password.CheckRights(permission);
        }
    }
}
