using Rallato.Common.Mouth;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist
{
    public partial class RallatoSysPractice
    {
        private EToothNumberingSystem? toothNumberingSystem;

        /// <summary>
        /// The tooth numbering that teeth are shown in: the workstation's setting General\IntlToothNum
        /// (non-zero: international), until a module sets it for its process (243's chart does).
        /// </summary>
        public EToothNumberingSystem ToothNumberingSystem
        {
            get
            {
                return toothNumberingSystem ?? (RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0) != 0
                    ? EToothNumberingSystem.International : EToothNumberingSystem.US);
            }
            set { toothNumberingSystem = value; }
        }
    }
}
