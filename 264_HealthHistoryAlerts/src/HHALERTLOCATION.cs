namespace HealthHistoryAlerts
{
    /// <summary>
    /// Locations that the popup is enabled or disabled.
    /// Showevrywhere tells the rallatoLaunchHelper.exe program to ignore checking each location.
    /// </summary>
    public enum HHALERTLOCATION : byte 
    {
        /// <summary>
        /// Must stay first. ShowPopupAlertForm treats it as "show in every module", and each other
        /// member needs a matching case there to set the module name.
        /// </summary>
        ShowEverywhere,
        ContinuingCare,
        CreateNewAppointment,
        DocumentCenter,
        EditExistingAppointment,
        FamilyFile,
        LabCaseManager,
        Ledger,
        MoveAppointment,
        OfficeJournal,
        PatientChart,
        Perio,
        Prescriptions,
        Questionnaires,
        SendMessage,
        TreatmentPlanner
    };
}
