/*
 * Four on/off switches for which kinds of notification are displayed: questionnaires, address
 * corrections, patient information and EOB. Each is a plain bool backed by a field that starts
 * false, so a new instance shows none of them until set.
 */
namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    public class NotificationSettingsParameters
    {
        bool displayQuestionnaireNotifications = false;
        public bool DisplayQuestionnaireNotifications
        {
            get { return displayQuestionnaireNotifications; }
            set { displayQuestionnaireNotifications = value; }
        }

        bool displayAddressCorrectionsNotifications = false;

        public bool DisplayAddressCorrectionsNotifications
        {
            get { return displayAddressCorrectionsNotifications; }
            set { displayAddressCorrectionsNotifications = value; }
        }

        bool displayPatientInformationNotifications = false;

        public bool DisplayPatientInformationNotifications
        {
            get { return displayPatientInformationNotifications; }
            set { displayPatientInformationNotifications = value; }
        }

        bool displayEOBNotifications = false;

        public bool DisplayEOBNotifications
        {
            get { return displayEOBNotifications; }
            set { displayEOBNotifications = value; }
        }
    }
}
