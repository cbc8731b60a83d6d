using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist.DTOObjects
{
    /// <summary>A chart procedure as the broker passes it.</summary>
    public class ProcedureContainerDTO : BasePOAssistDTO<ProcedureContainer>
    {
    }
}
