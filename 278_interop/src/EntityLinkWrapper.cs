/*
 * Copies a patient's contact from the old guarantor's family to the new guarantor's family,
 * passing null as the last argument.
 */
using Rallato.Shared;
using Brivino.Core.Entities;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared.VALDETIA;
using Rallato.POAssist.eDexEntities;

public class EntityLinkWrapper
{
    public void CopyContactToNewFamily(int patId, int oldGuarId, int newGuardId)
    {
        EntityLinkRecord.CopyContactToNewFamily(patId, oldGuarId, newGuardId, null);
    }
}
