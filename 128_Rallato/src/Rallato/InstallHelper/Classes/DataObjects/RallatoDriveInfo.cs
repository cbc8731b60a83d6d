namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store Drive properties
    /// </summary>
    public class RallatoDriveInfo
    {
        /// <summary>
        /// Drive name
        /// </summary>
        private string drive;
        public string Drive
        {
            get
            {
                return drive;
            }
            set
            {
                // Values are cut to 5 characters and null is kept as null, so a long path such as
                // "C:\Program" is stored as "C:\Pr".
                drive = value?.Length > 5 ? value.Substring(0, 5) : value;
            }
        }

        /// <summary>
        /// Amount of space available
        /// </summary>
        public long SpaceAvailable { get; set; }

        //06/26/2024: Constructor to set default values
        public RallatoDriveInfo()
        {
            // Sets "N/A" so that a drive that is never filled in still shows readable text.
            Drive = "N/A"; // Default value for Drive
        }

    }
}
