namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class UpdateParentBrokerParameters
    {
        #region Fields

        private string parentBroker;

        #endregion Fields

        #region Properties

        /// <summary>Gets or Sets the address of the new parent broker</summary>
        public string ParentBroker
        {
            get { return parentBroker; }
            set { parentBroker = value; }
        }

        #endregion Properties
    }
}
