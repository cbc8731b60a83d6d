namespace Rallato.POAssist.DTOObjects
{
    /// <summary>
    /// What an attachment is for (the claim or document that the broker's "TargetData" names), as
    /// the broker passes it to the attachment providers.
    /// </summary>
    public partial class AttachmentTargetDataDTO : BasePOAssistDTO<object>
    {
    }
}
