using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.DTOObjects
{
    /// <summary>A chart procedure as the broker passes it.</summary>
    public partial class ProcedureContainerDTO : BasePOAssistDTO<ProcedureContainer>
    {
    }
}
