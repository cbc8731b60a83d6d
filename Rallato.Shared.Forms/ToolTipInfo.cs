namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Tool tip content of the shared forms. 080's UnfiledForm names it in a using alias only; no member is read.
    /// </summary>
    public class ToolTipInfo
    {
    }
}
