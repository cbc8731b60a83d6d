using System.Windows.Forms;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    public partial class SelectPatientForm
    {
        /// <summary>
        /// Shows the picker over a module's dialog; isSelected tells whether a patient was picked, and
        /// patient is then the one picked (left as it was otherwise): SelectExist on a pick, Abandon on a cancel.
        /// </summary>
        public static ReturnValueEnum Launch(IWin32Window owner, ref Patient patient, ref bool isSelected, string userId, EPelneroModule module)
        {
            Patient picked;
            Launch(out picked, out isSelected, userId);
            if (!isSelected)
                return ReturnValueEnum.Abandon;
            patient = picked;
            return ReturnValueEnum.SelectExist;
        }
    }
}
