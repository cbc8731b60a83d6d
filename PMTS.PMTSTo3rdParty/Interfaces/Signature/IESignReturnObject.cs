using System.Drawing;

namespace PMTS.PMTSTo3rdParty.Interfaces.Signature
{
    /// <summary>
    /// A captured signature: ReturnType tells what Signature holds, Size its width and height.
    /// </summary>
    public interface IESignReturnObject
    {
        ESignReturnObjectType ReturnType { get; }

        Size Size { get; }

        object Signature { get; }
    }
}
