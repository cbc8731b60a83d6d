namespace Rallato.Updater.UpdaterServiceClient
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;


    /// <summary>Scheduled Settings Container Class</summary>
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Serializable]
    [DataContract(Name = "ScheduledSettings", Namespace = "http://schemas.datacontract.org/2004/07/TallaZa.WcfService")]
    public class ScheduledSettings : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized] private ExtensionDataObject extensionDataField;

        [OptionalField] private Nullable<Int32> _backupTime;

        [OptionalField] private Int32 _scheduledUpdatesTime;

        [OptionalField] private Nullable<Int32> _taskScheduleTime;

        /// <summary>IExtensibleDataObject.ExtensionData property</summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        /// <summary>
        ///     DataMember BackupTime
        /// </summary>
        [DataMember]
        public Nullable<Int32> BackupTime
        {
            get { return _backupTime; }
            set
            {
                if( ( !Nullable.Equals( _backupTime , value ) ) )
                {
                    _backupTime = value;
                    RaisePropertyChanged("BackupTime");
                }
            }
        }

        /// <summary>
        ///     DataMember ScheduledUpdatesTime
        /// </summary>
        [DataMember]
        public Int32 ScheduledUpdatesTime
        {
            get { return _scheduledUpdatesTime; }
            set
            {
                if( ( !Equals( _scheduledUpdatesTime , value ) ) )
                {
                    _scheduledUpdatesTime = value;
                    RaisePropertyChanged("ScheduledUpdatesTime");
                }
            }
        }

        /// <summary>
        ///     DataMember TaskScheduleTime
        /// </summary>
        [DataMember]
        public Nullable<Int32> TaskScheduleTime
        {
            get { return _taskScheduleTime; }
            set
            {
                if( ( !Nullable.Equals( _taskScheduleTime , value ) ) )
                {
                    _taskScheduleTime = value;
                    RaisePropertyChanged("TaskScheduleTime");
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
        protected void RaisePropertyChanged( String propertyName )
        {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if( ( propertyChanged != null ) )
            {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
