/*
 * Maps this module's own permission values onto the legacy rights enum and asks
 * Password.CheckRights for the answer. A second overload passes a legacy permission straight
 * through. The static Factory property is settable from outside and is not read in this class.
 */
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Pos.Core.Security;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class PermissionsService : IPermissionsService
    {
        public static IFactory<PermissionsService> Factory { get; set; }

        public bool CheckPermissions(EPermission permission)
        {
            // Only five values are mapped, and any other value falls to default and is denied
            // rather than checked, so a new permission stays refused until it gets a case here.
            switch (permission)
            {
                case EPermission.Settings:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.PracticePaySetup);

                case EPermission.DeletePayment:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.GuarPmtsDelete);

                case EPermission.AddPayment:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.GuarPmtsAdd);

                case EPermission.EditPayment:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.GuarPmtsEdit);

                case EPermission.AddAdjustment:
                    return Password.CheckRights(Rallato.Common.Security.EPermission.AdjustmentsAdd);

                default:
                    return false;
            }

        }

        public bool CheckPermissions(Rallato.Common.Security.EPermission permission)
        {
            return Password.CheckRights(permission);
        }
    }
}
