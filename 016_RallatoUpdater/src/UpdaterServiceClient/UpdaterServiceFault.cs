namespace Rallato.Updater.UpdaterServiceClient
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;


    /// <summary>Simple Service Fault Container Class</summary>
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Name = "UpdaterServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/TallaZa.WcfService")]
    public class UpdaterServiceFault : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized] private ExtensionDataObject extensionDataField;

        [OptionalField] private string UpdaterServiceErrorField;

        /// <summary>IExtensibleDataObject.ExtensionData property</summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        /// <summary>
        ///     DataMember UpdaterServiceError
        /// </summary>
        [DataMember]
        public string UpdaterServiceError
        {
            get { return UpdaterServiceErrorField; }
            set
            {
                if( ( (object)UpdaterServiceErrorField != (object)value ) )
                {
                    UpdaterServiceErrorField = value;
                    RaisePropertyChanged("UpdaterServiceError");
                }
            }
        }

        /// <summary>
        ///     DataMember Property Changed Event
        ///     Implements INotifyPropertyChanged interface
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Property Changed Event Raiser Method
        /// </summary>
        /// <param name="propertyName">Property that has changed</param>
        protected void RaisePropertyChanged( string propertyName )
        {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if( ( propertyChanged != null ) )
            {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
