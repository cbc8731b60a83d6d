/*
 * Plain data carrier linking one install to another install it requires. It uses numeric IDs that
 * stay 0 until set, and holds no object references.
 */
namespace BRIVINO.Common.EntityFramework.DataTransferObjects
{
    public class InstallRequirementDTO
    {
        private int installRequirementID = 0;
        private int installID = 0;
        private int requiredInstallID = 0;

        public int InstallRequirementID
        {
            get { return installRequirementID; }
            set { installRequirementID = value; }
        }

        public int InstallID
        {
            get { return installID; }
            set { installID = value; }
        }

        public int RequiredInstallID
        {
            get { return requiredInstallID; }
            set { requiredInstallID = value; }
        }
    }
}
