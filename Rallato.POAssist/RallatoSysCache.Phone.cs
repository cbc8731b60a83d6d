using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    /// <summary>The practice's phone number, from the Office section of the settings (as its address).</summary>
    public partial class RallatoSysPractice
    {
        public string Phone => RegFuncs.GetInfString("Office", "Phone", string.Empty);
    }
}
