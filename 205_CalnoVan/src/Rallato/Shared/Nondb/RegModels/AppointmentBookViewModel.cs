namespace Rallato.Shared.Nondb.RegModels
{
    /// <summary>
    /// One appointment book view of this workstation (APPTBOOK\View1 to View12): the value that the
    /// Appointment Book keeps for it, copied with the workstation's settings.
    /// </summary>
    public class AppointmentBookViewModel
    {
        private const string SECTION = "APPTBOOK";

        /// <summary>
        /// For the XML reader of the workstation settings.
        /// </summary>
        public AppointmentBookViewModel() { }

        public AppointmentBookViewModel(int viewNumber)
        {
            ViewNumber = viewNumber;
            SelectDays = RegFuncs.GetAppSettingsString(SECTION, Key, string.Empty);
        }

        public int ViewNumber { get; set; }

        /// <summary>
        /// Empty when the workstation has no such view.
        /// </summary>
        public string SelectDays { get; set; }

        private string Key
        {
            get { return "View" + ViewNumber; }
        }

        public void WriteToReg()
        {
            RegFuncs.WriteAppSettings(SECTION, Key, SelectDays);
        }

        public void DeleteFromReg()
        {
            RegFuncs.DeleteRegistryObject(SECTION, Key);
        }
    }
}
