using System;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Settings;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Windows.Forms;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    /// <summary>
    /// Identification information of the Command Broker (Digital Highway).
    /// </summary>
    public class CommandBrokerIdentification
    {
        /// <summary>
        /// Cached by the Id getter; once set it is returned as is on every later read.
        /// </summary>
        private string id; //Unique identifier for this Digital Highway.
        private CommandBrokerIdentificationSettings settings;

        private string address;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CommandBrokerIdentification()
        {
            // Address starts as an empty string, never null.
            this.Address = string.Empty;
        }

        /// <summary>
        /// Unique identifier that tells one Digital Highway from another.  If not set
        /// this will default to a combination of computer name and a GUID.
        /// </summary>
        public string Id
        {
            get 
            {
                // The id is worked out once per instance; later changes to the settings file are
                // not picked up.
                if (!string.IsNullOrEmpty(this.id)) return this.id;
                // An empty CommandBrokerId yields the computer name with a new GUID appended, e.g.
                // "HOST01" followed by a 36-character GUID, so each new instance without a stored
                // id gets a different value.
                if(this.GetSettings().CommandBrokerId == string.Empty)
                    this.id = SystemInformation.ComputerName + Guid.NewGuid();
                else
                    this.id = this.GetSettings().CommandBrokerId;
                
                return this.id;
            }
        }

        /// <summary>
        /// If unique address cannot be guaranteed, an identifying name can be given.
        /// Generally an id should exists and be used as the preferred addressing scheme
        /// but if neither Id nor Address are available this name "should" provide
        /// sufficient information to route to the Digital Highway.
        /// </summary>
        public string IdentifyingName
        {
            get { return this.GetSettings().IdentifyingName; }
        }

        /// <summary>
        /// Endpoint address for this Digital Highway.  Can be relative or fully qualified.
        /// </summary>
        public string Address 
        {
            get { return address; } 
            set { address = value; }
        }

        /// <summary>
        /// Indication from the Settings File if the root node Digital Highway
        /// is installed as a Windows service.  
        /// </summary>
        public bool IsWindowsServiceInstall
        {
            get { return this.GetSettings().IsWindowsServiceInstall; }
        }

        /// <summary>
        /// Indication if the Broker should be an observer
        /// </summary>
        public bool IsObserver
        {
            get { return this.GetSettings().IsObserver; }
        }

        /// <summary>
        /// Returns settings to the Broker
        /// </summary>
        /// <returns>CommandBrokerIdentificationSettings</returns>
        private CommandBrokerIdentificationSettings GetSettings()
        {
            // Settings are loaded lazily on first use and reused for the life of this instance.
            if(this.settings != null) return this.settings;

            // The settings file is found next to the executing assembly, whatever the current
            // directory is.
            System.IO.FileInfo commandBrokerAssemblyFileInfo = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location);
            this.settings = new CommandBrokerIdentificationSettings(new Settings.Settings(System.IO.Path.Combine(commandBrokerAssemblyFileInfo.DirectoryName, "CommandBrokerIdentificationSettings.xml"), StorageType.Standard));
            return this.settings;
        }

    }
}
