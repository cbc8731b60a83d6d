namespace Rallato.InstallHelper.Classes.DataObjects
{
    public enum SystemRequirementsCheckResult
    {
        /// <summary>
        /// All requirements have are met and the installation should proceed as expected.
        /// </summary>
        Continue = 0,

        /// <summary>
        /// Some requirements not met, but none are mandatory. Show a warning to the user.
        /// </summary>
        SoftStop = 1,

        /// <summary>
        /// A mandatory requirement was not met. Cancel the installation and notify the user.
        /// </summary>
        HardStop = 2,

        /// <summary>
        /// The user wants to go back to the install type page.
        /// </summary>
        Back = 3
    }
}
