using Rallato.Common;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    /// <summary>
    /// The practice-wide values that the modules read again and again, kept once per process.
    /// </summary>
    public static partial class RallatoSysCache
    {
        static readonly RallatoSysPractice practice = new RallatoSysPractice();

        public static RallatoSysPractice Practice
        {
            get { return practice; }
        }
    }

    /// <summary>
    /// The practice that the suite is installed for.
    /// </summary>
    public partial class RallatoSysPractice
    {
        /// <summary>
        /// The business rules' region of this installation (the suite's region setting).
        /// </summary>
        public EBusinessRuleRegion BusinessRegion
        {
            get { return BussinessRegionGetter.BusinessRuleRegion; }
        }

        /// <summary>
        /// The practice's name, from the Office section of the suite's settings.
        /// </summary>
        public string Title
        {
            get { return RegFuncs.GetInfString("Office", "Title", string.Empty); }
        }
    }
}
