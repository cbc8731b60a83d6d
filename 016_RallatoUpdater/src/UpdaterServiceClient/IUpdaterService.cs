namespace Rallato.Updater.UpdaterServiceClient {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="UpdaterServiceClient.IUpdaterService")]
    public interface IUpdaterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetUpdatePackage", ReplyAction="http://tempuri.org/IUpdaterService/GetUpdatePackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetUpdatePackageUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        System.IO.Stream GetUpdatePackage(string updatePackageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsValidPackage", ReplyAction="http://tempuri.org/IUpdaterService/IsValidPackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/IsValidPackageUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool IsValidPackage(string updatePackageId, string checkSum);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetServerPatchesFile", ReplyAction="http://tempuri.org/IUpdaterService/GetServerPatchesFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetServerPatchesFileUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        System.IO.Stream GetServerPatchesFile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetAutoDlSettingFile", ReplyAction="http://tempuri.org/IUpdaterService/GetAutoDlSettingFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetAutoDlSettingFileUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        System.IO.Stream GetAutoDlSettingFile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetRallatoDataFile", ReplyAction="http://tempuri.org/IUpdaterService/GetRallatoDataFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetRallatoDataFileUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        System.IO.Stream GetRallatoDataFile();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/UploadLogFile", ReplyAction="http://tempuri.org/IUpdaterService/UploadLogFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/UploadLogFileUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        Rallato.Updater.UpdaterServiceClient.UploadLogFileResponse UploadLogFile(Rallato.Updater.UpdaterServiceClient.UploadLogFileMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetScheduledSettings", ReplyAction="http://tempuri.org/IUpdaterService/GetScheduledSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetScheduledSettingsUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        Rallato.Updater.UpdaterServiceClient.ScheduledSettings GetScheduledSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsAutoDownloadCriticalEnabled", ReplyAction="http://tempuri.org/IUpdaterService/IsAutoDownloadCriticalEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/IsAutoDownloadCriticalEnabledUpdaterServiceFaultFaul" +
            "t", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool IsAutoDownloadCriticalEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsAutoDownloadMinorEnabled", ReplyAction="http://tempuri.org/IUpdaterService/IsAutoDownloadMinorEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/IsAutoDownloadMinorEnabledUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool IsAutoDownloadMinorEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsAutoDownloadMajorEnabled", ReplyAction="http://tempuri.org/IUpdaterService/IsAutoDownloadMajorEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/IsAutoDownloadMajorEnabledUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool IsAutoDownloadMajorEnabled();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/SetAutoDownloadMinorEnabled", ReplyAction="http://tempuri.org/IUpdaterService/SetAutoDownloadMinorEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/SetAutoDownloadMinorEnabledUpdaterServiceFaultFault" +
            "", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool SetAutoDownloadMinorEnabled(bool isEnabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/SetAutoDownloadMajorEnabled", ReplyAction="http://tempuri.org/IUpdaterService/SetAutoDownloadMajorEnabledResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/SetAutoDownloadMajorEnabledUpdaterServiceFaultFault" +
            "", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool SetAutoDownloadMajorEnabled(bool isEnabled);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/SetScheduledUpdatesTime", ReplyAction="http://tempuri.org/IUpdaterService/SetScheduledUpdatesTimeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/SetScheduledUpdatesTimeUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool SetScheduledUpdatesTime(string scheduledUpdatesTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/ScheduleAutoInstall", ReplyAction="http://tempuri.org/IUpdaterService/ScheduleAutoInstallResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/ScheduleAutoInstallUpdaterServiceFaultFault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool ScheduleAutoInstall(System.TimeSpan timeOfDay, Rallato.Updater.UpdaterServiceClient.DaysOfTheWeek days);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/GetCurrentAutoInstallSchedule", ReplyAction="http://tempuri.org/IUpdaterService/GetCurrentAutoInstallScheduleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/GetCurrentAutoInstallScheduleUpdaterServiceFaultFaul" +
            "t", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        Rallato.Updater.UpdaterServiceClient.AutoInstallTaskSchedule GetCurrentAutoInstallSchedule();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsScheduledUpdatesTimeValid", ReplyAction="http://tempuri.org/IUpdaterService/IsScheduledUpdatesTimeValidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Rallato.Updater.UpdaterServiceClient.UpdaterServiceFault), Action="http://tempuri.org/IUpdaterService/IsScheduledUpdatesTimeValidUpdaterServiceFaultF" +
            "ault", Name="UpdaterServiceFault", Namespace="http://schemas.datacontract.org/2004/07/TallaZa.WcfServic" +
            "e")]
        bool IsScheduledUpdatesTimeValid(string scheduledUpdatesTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUpdaterService/IsServiceRunning", ReplyAction="http://tempuri.org/IUpdaterService/IsServiceRunningResponse")]
        bool IsServiceRunning();
    }
}
