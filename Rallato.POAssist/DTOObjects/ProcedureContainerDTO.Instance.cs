using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.DTOObjects
{
    public partial class ProcedureContainerDTO
    {
        /// <summary>The procedure the copy describes: over its row where the copy was loaded from one, else by its id.</summary>
        public ProcedureContainer BOInstance
        {
            get { return record != null && record.ProcedureId == ProcedureId ? new ProcedureContainer(record, Rallato.Common.Claims.EClaimInsType.None) : new ProcedureContainer { ProcedureId = ProcedureId }; }
        }
    }
}
