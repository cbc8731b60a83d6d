namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// This class defines a model object for the parameters required to modify the Practice Type
    /// based on the practice id.
    /// </summary>
    public class PracticeTypeModificationParameters
    {
        /// <summary>
        /// Contains the PracticeId
        /// </summary>
        private int practiceID;

        /// <summary>
        /// Contains the PracticeTypeId
        /// </summary>
        private int practiceTypeID;

        private bool installDefaultPlugins = false;
        
        /// <summary>
        /// Gets or sets the PracticeId
        /// </summary>
        public int PracticeID
        {
            get
            {
                return this.practiceID;
            }
            set
            {
                this.practiceID = value;
            }
        }

        /// <summary>
        /// Gets or sets the PracticeTypeId
        /// </summary>
        public int PracticeTypeID
        {
            get
            {
                return this.practiceTypeID;
            }
            set
            {
                this.practiceTypeID = value;
            }
        }

        public bool InstallDefaultPlugins
        {
            get { return this.installDefaultPlugins; }
            set { this.installDefaultPlugins = value; }
        }
    }
}
