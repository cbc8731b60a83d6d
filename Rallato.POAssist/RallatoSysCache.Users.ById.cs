using Rallato.Common.Progress;

namespace Rallato.POAssist
{
    public partial class RallatoSysUsers
    {
        /// <summary>The user whose id, packed into an int (as Document Center attachments keep it), is this; or null.</summary>
        public Provider FindById(int packedId)
        {
            return FindById(packedId.ConvertToProviderId());
        }
    }
}
