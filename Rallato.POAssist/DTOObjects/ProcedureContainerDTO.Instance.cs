using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.DTOObjects
{
    public partial class ProcedureContainerDTO
    {
        /// <summary>The procedure the copy describes (by its id).</summary>
        public ProcedureContainer BOInstance
        {
            get { return new ProcedureContainer { ProcedureId = ProcedureId }; }
        }
    }
}
