using Rallato.InstallHelper.Classes.DataObjects;
using System.Windows.Forms;
using Rallato.InstallHelper.Classes.UI;

namespace Rallato.InstallHelper.Classes.BL
{
    /// <summary>
    /// Pelnero Custom Action for Wix Installer for reading system metrics. 
    /// This is the equivalent to the .Net custom action and is the code 
    /// you would put in a .Net installer class for you project.
    /// </summary>
    public class PelneroSystemRequirements 
    {
        private string RegistryResultString;
        private readonly int InstallType;

        private readonly string ProgramDrive;
        private readonly string DataDrive;
        private readonly string ProductName;
        private readonly string DialogTitle;

        public PelneroSystemRequirements() : this("")
        {
        }

        /// <summary>
        /// Without a ';' the fields keep their defaults, and InstallType stays 0, which the dialog
        /// has no case for. With fewer than five parts, indexing throws IndexOutOfRangeException,
        /// and a non-numeric first part makes int.Parse throw.
        /// </summary>
        public PelneroSystemRequirements(string commandlineparam) : base()
        {
            RegistryResultString = string.Empty;
            //Expecting the param to come in as "InstallType;ProgramDrive;DataDrive;DialogTitle;ProductName"
            if (!string.IsNullOrWhiteSpace(commandlineparam) && commandlineparam.Contains(";"))
            {
                string[] p = commandlineparam.Split(';');
                InstallType = int.Parse(p[0]);
                ProgramDrive = p[1];
                DataDrive = p[2];
                DialogTitle = p[3];
                ProductName = p[4];
            }
        }

        /// <summary>
        /// Call the ReadSystemMetrics procedure.
        /// </summary>
        public void ReadSystemMetrics()
        {
            SystemRequirements frm = new SystemRequirements(InstallType, ProgramDrive, DataDrive, DialogTitle, ProductName);

            // ShowDialog runs even in silent mode; that dialog's own Shown handler does the
            // auto-closing.
            frm.ShowDialog(StaticFuncs.GetInstallWindowHandle());

            // Any result other than Yes, including an unset result, is recorded as "back".
            if (frm.DialogResult == DialogResult.Yes)
            {
                RegistryResultString = "continue";
            }
            else
            {
                RegistryResultString = "back";
            }
            // The installer reads this registry value to decide whether to continue or go back.
            StaticFuncs.SetHklmInstallRegistryObject("InstallHelperStringResult", RegistryResultString);
        }

        /// <summary>
        /// Call the ReadNetworkSystemMetrics procedure.
        /// </summary>
        public void ReadNetworkSystemMetrics()
        {
            string forceReqsString = StaticFuncs.GetHklmInstallString("ForceReqs");
            NetworkSystemRequirements frm = new NetworkSystemRequirements(forceReqsString == "1");

            //skip showing form if silent mode
            if (StaticFuncs.IsSilentMode)
            {
                // In silent mode the results are processed without showing the form, and
                // DialogResult is expected to be set by that call.
                frm.ProcessRequirementsResults();
            }
            else
            {
                frm.ShowDialog(StaticFuncs.GetInstallWindowHandle());
            }

            RegistryResultString = frm.DialogResult == DialogResult.Yes ? "continue" : "back";

            StaticFuncs.SetHklmInstallRegistryObject("InstallHelperStringResult", RegistryResultString);
        }
    }
}
