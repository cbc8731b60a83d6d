using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.Import
{
    /// <summary>Asks whether an oversized acquired image is downscaled before filing.</summary>
    public static class DowngradeImageResolutionForm
    {
        public static EDowngrageImageResolution Launch()
        {
            DialogResult answer = MessageBox.Show("The acquired image is very large. Reduce its resolution before filing it?",
                "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return answer == DialogResult.Yes ? EDowngrageImageResolution.DowngradeImage : EDowngrageImageResolution.KeepOriginal;
        }
    }
}
