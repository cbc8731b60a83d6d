namespace Rallato.Updater.UpdaterServiceClient
{
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaysOfTheWeek", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfService")]
    [System.SerializableAttribute()]
    public class DaysOfTheWeek : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FridayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MondayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SaturdayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool SundayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ThursdayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TuesdayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WednesdayField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Friday {
            get {
                return this.FridayField;
            }
            set {
                if ((this.FridayField.Equals(value) != true)) {
                    this.FridayField = value;
                    this.RaisePropertyChanged("Friday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Monday {
            get {
                return this.MondayField;
            }
            set {
                if ((this.MondayField.Equals(value) != true)) {
                    this.MondayField = value;
                    this.RaisePropertyChanged("Monday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Saturday {
            get {
                return this.SaturdayField;
            }
            set {
                if ((this.SaturdayField.Equals(value) != true)) {
                    this.SaturdayField = value;
                    this.RaisePropertyChanged("Saturday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Sunday {
            get {
                return this.SundayField;
            }
            set {
                if ((this.SundayField.Equals(value) != true)) {
                    this.SundayField = value;
                    this.RaisePropertyChanged("Sunday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Thursday {
            get {
                return this.ThursdayField;
            }
            set {
                if ((this.ThursdayField.Equals(value) != true)) {
                    this.ThursdayField = value;
                    this.RaisePropertyChanged("Thursday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Tuesday {
            get {
                return this.TuesdayField;
            }
            set {
                if ((this.TuesdayField.Equals(value) != true)) {
                    this.TuesdayField = value;
                    this.RaisePropertyChanged("Tuesday");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Wednesday {
            get {
                return this.WednesdayField;
            }
            set {
                if ((this.WednesdayField.Equals(value) != true)) {
                    this.WednesdayField = value;
                    this.RaisePropertyChanged("Wednesday");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AutoInstallTaskSchedule", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfService")]
    [System.SerializableAttribute()]
    public class AutoInstallTaskSchedule : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> BackupTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Rallato.Updater.UpdaterServiceClient.DaysOfTheWeek DaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TaskScheduleTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan TimeOfDayField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> BackupTime {
            get {
                return this.BackupTimeField;
            }
            set {
                if ((this.BackupTimeField.Equals(value) != true)) {
                    this.BackupTimeField = value;
                    this.RaisePropertyChanged("BackupTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rallato.Updater.UpdaterServiceClient.DaysOfTheWeek Days {
            get {
                return this.DaysField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysField, value) != true)) {
                    this.DaysField = value;
                    this.RaisePropertyChanged("Days");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TaskScheduleTime {
            get {
                return this.TaskScheduleTimeField;
            }
            set {
                if ((this.TaskScheduleTimeField.Equals(value) != true)) {
                    this.TaskScheduleTimeField = value;
                    this.RaisePropertyChanged("TaskScheduleTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeOfDay {
            get {
                return this.TimeOfDayField;
            }
            set {
                if ((this.TimeOfDayField.Equals(value) != true)) {
                    this.TimeOfDayField = value;
                    this.RaisePropertyChanged("TimeOfDay");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadLogFileMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadLogFileMessage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string wsName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream LogFile;
        
        public UploadLogFileMessage() {
        }
        
        public UploadLogFileMessage(string wsName, System.IO.Stream LogFile) {
            this.wsName = wsName;
            this.LogFile = LogFile;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadLogFileResponse {
        
        public UploadLogFileResponse() {
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdaterServiceClient : System.ServiceModel.ClientBase<IUpdaterService>, IUpdaterService {
        
        public UpdaterServiceClient() {
        }
        
        public UpdaterServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UpdaterServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpdaterServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UpdaterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.IO.Stream GetUpdatePackage(string updatePackageId) {
            return base.Channel.GetUpdatePackage(updatePackageId);
        }
        
        public bool IsValidPackage(string updatePackageId, string checkSum) {
            return base.Channel.IsValidPackage(updatePackageId, checkSum);
        }
        
        public System.IO.Stream GetServerPatchesFile() {
            return base.Channel.GetServerPatchesFile();
        }
        
        public System.IO.Stream GetAutoDlSettingFile() {
            return base.Channel.GetAutoDlSettingFile();
        }
        
        public System.IO.Stream GetRallatoDataFile() {
            return base.Channel.GetRallatoDataFile();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Rallato.Updater.UpdaterServiceClient.UploadLogFileResponse Rallato.Updater.UpdaterServiceClient.IUpdaterService.UploadLogFile(Rallato.Updater.UpdaterServiceClient.UploadLogFileMessage request) {
            return base.Channel.UploadLogFile(request);
        }
        
        public void UploadLogFile(string wsName, System.IO.Stream LogFile) {
            Rallato.Updater.UpdaterServiceClient.UploadLogFileMessage inValue = new Rallato.Updater.UpdaterServiceClient.UploadLogFileMessage();
            inValue.wsName = wsName;
            inValue.LogFile = LogFile;
            Rallato.Updater.UpdaterServiceClient.UploadLogFileResponse retVal = ((Rallato.Updater.UpdaterServiceClient.IUpdaterService)(this)).UploadLogFile(inValue);
        }
        
        public ScheduledSettings GetScheduledSettings() {
            return base.Channel.GetScheduledSettings();
        }
        
        public bool IsAutoDownloadCriticalEnabled() {
            return base.Channel.IsAutoDownloadCriticalEnabled();
        }
        
        public bool IsAutoDownloadMinorEnabled() {
            return base.Channel.IsAutoDownloadMinorEnabled();
        }
        
        public bool IsAutoDownloadMajorEnabled() {
            return base.Channel.IsAutoDownloadMajorEnabled();
        }
        
        public bool SetAutoDownloadMinorEnabled(bool isEnabled) {
            return base.Channel.SetAutoDownloadMinorEnabled(isEnabled);
        }
        
        public bool SetAutoDownloadMajorEnabled(bool isEnabled) {
            return base.Channel.SetAutoDownloadMajorEnabled(isEnabled);
        }
        
        public bool SetScheduledUpdatesTime(string scheduledUpdatesTime) {
            return base.Channel.SetScheduledUpdatesTime(scheduledUpdatesTime);
        }
        
        public bool ScheduleAutoInstall(System.TimeSpan timeOfDay, Rallato.Updater.UpdaterServiceClient.DaysOfTheWeek days) {
            return base.Channel.ScheduleAutoInstall(timeOfDay, days);
        }
        
        public Rallato.Updater.UpdaterServiceClient.AutoInstallTaskSchedule GetCurrentAutoInstallSchedule() {
            return base.Channel.GetCurrentAutoInstallSchedule();
        }
        
        public bool IsScheduledUpdatesTimeValid(string scheduledUpdatesTime) {
            return base.Channel.IsScheduledUpdatesTimeValid(scheduledUpdatesTime);
        }
        
        public bool IsServiceRunning() {
            return base.Channel.IsServiceRunning();
        }
    }
}
