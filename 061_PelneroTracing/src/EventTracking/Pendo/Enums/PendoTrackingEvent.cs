/*
 * Lists the event names and property keys that tracking code can send. Each member carries a
 * DescriptionAttribute whose text is what GetDescription returns, so the description is the
 * outgoing string and not the member name. Editing a description changes what is sent, while
 * renaming a member does not. Members take implicit values by position, so inserting one shifts
 * the numeric value of every member after it.
 */
using System.ComponentModel;

namespace Pelnero.Tracing.EventTracking.Pendo.Enums
{
    /// <summary>
    /// Event names. Several descriptions group by area with a dotted prefix such as Patient_Search.
    /// or Open., while others use underscores only.
    /// </summary>
    public enum PendoTrackingEventEnum
    {
        #pragma warning disable 1591

        //Patient Search Events
        [Description("New_Select_Patient_Window_Used")]
        NewSelectPatientWindowUsed,
        /// <summary>
        /// Counterpart of the member above; the two descriptions differ only in their New_ or
        /// Legacy_ prefix.
        /// </summary>
        [Description("Legacy_Select_Patient_Window_Used")]
        LegacySelectPatientWindowUsed,
        /// <summary>
        /// The patient search events share the Patient_Search. prefix, and the property enum has
        /// members named after them, such as PatientSearch_TabUsed_TabName.
        /// </summary>
        [Description("Patient_Search.Tab_Used")]
        PatientSearch_TabUsed,
        [Description("Patient_Search.On_Screen_Keyboard")]
        PatientSearch_OnScreenKeyboard,
        [Description("Patient_Search.More_Info_New_Family_Buttons")]
        PatientSearch_MoreInfo_NewFamily_Buttons,
        [Description("Patient_Search.Search_Parameters_Used")]
        PatientSearch_SearchParametersUsed,
        [Description("Patient_Search.Advanced_Search_Parameters_Used")]
        PatientSearch_AdvancedSearchParametersUsed,
        [Description("Patient_Search.Include_NonPatient_Inactive")]
        PatientSearch_Include_NonPatient_Inactive,

        //Toolbar Events
        [Description("Toolbar.Infragistics_ButtonClicked")]
        ToolBarItem_ItemClicked_Executed,

        //AutoUpdate Events
        [Description("UpdateManager.AutoUpdate.Status_Tracking.On")]
        UpdateManager_AutoUpdate_StatusTracking_On,
        /// <summary>
        /// Status_Tracking here carries an underscore while the ChangeTracking pair below does not,
        /// and each sent name keeps its spelling as written.
        /// </summary>
        [Description("UpdateManager.AutoUpdate.Status_Tracking.Off")]
        UpdateManager_AutoUpdate_StatusTracking_Off,
        [Description("UpdateManager.AutoUpdate.ChangeTracking.On")]
        UpdateManager_AutoUpdate_ChangeTracking_On,
        [Description("UpdateManager.AutoUpdate.ChangeTracking.Off")]
        UpdateManager_AutoUpdate_ChangeTracking_Off,
        [Description("UpdateManager.AutoUpdate.Error")]
        UpdateManager_AutoUpdate_Error,

        //Installer
        [Description("Installer.Error")]
        Installer_Error,

        //Passwords
        [Description("Pelnero_Passwords_Enabled_or_Disabled")]
        Pelnero_Passwords_Enabled_or_Disabled,
        [Description(" User_Email_Address_Trends")]
        User_Email_Address_Trends,

        //Product Usage Insights

        [Description("Open.Chart")]
        OpenChart,

        /// <summary>
        /// Like Open.Chart above, every member in this group uses the Open. prefix followed by a
        /// single word.
        /// </summary>
        [Description("Open.DocumentCenter")]
        OpenDocumentCenter,

        [Description("Open.Perio")]
        OpenPerio,

        [Description("Open.HealthHistory")]
        OpenHealthHistory,

        [Description("Open.PatientPicture")]
        OpenPatientPicture,

        [Description("Open.TxPlanner")]
        OpenTxPlanner,

        [Description("Open.PatientQuestionnaire")]
        OpenPatientQuestionnaire,

        [Description("Open.SignatureManager")]
        OpenSignatureManager,

        [Description("Open.ClaimsManager")]
        OpenClaimsManager,

        [Description("Open.PelneroReports")]
        OpenPelneroReports,

        [Description("Open.eDex")]
        OpenEDex,

        [Description("Open.ServerAdmin")]
        OpenServerAdmin,

        [Description("Open.PelneroChat")]
        OpenPelneroChat,

        /// <summary>
        /// These two descriptions match their member names exactly and carry no area prefix.
        /// </summary>
        [Description("InterproximalBleedingClicked")]
        InterproximalBleedingClicked,

        [Description("InterproximalSuppurationClicked")]
        InterproximalSuppurationClicked,

        /// <summary>
        /// The Yes and No answers are separate events, told apart by a .Yes or .No suffix and not
        /// by a property.
        /// </summary>
        [Description("ClearAllBleedingClicked.Yes")]
        ClearAllBleedingClickedYes,

        [Description("ClearAllBleedingClicked.No")]
        ClearAllBleedingClickedNo,

        //Weekly configuration status (061's scheduled jobs)
        [Description("Pelnero_AutoUpdate_Is_On")]
        Pelnero_AutoUpdate_Is_On,
        /// <summary>
        /// Paired with the member above, so the on or off state is reported by choosing one of two
        /// events instead of by a property value.
        /// </summary>
        [Description("Pelnero_AutoUpdate_Is_Off")]
        Pelnero_AutoUpdate_Is_Off,
        [Description("Pelnero_SimpleSelectPatient_Enabled")]
        Pelnero_SimpleSelectPatient_Enabled,
        [Description("Pelnero_OldClassicSelectPatient_Enabled")]
        Pelnero_OldClassicSelectPatient_Enabled,

        // The Server Administration Utility (086) was started.
        [Description("Server_Admin_Launched")]
        ServerAdminLaunched

    #pragma warning restore 1591
    }

    /// <summary>
    /// Property names. They are read the same way as events: GetDescription yields the text, so the
    /// keys stay stable if members are renamed.
    /// </summary>
    public enum PendoTrackingEventPropertyEnum
    {
        #pragma warning disable 1591

        //COMMON PROPERTIES
        [Description("EventId")]
        Common_Property_EventId,
        /// <summary>
        /// The first four members are the common properties, and ClientModuleId matches the
        /// property name on PelneroTrackingEventContext.
        /// </summary>
        [Description("ClientId")]
        Common_Property_ClientId,
        [Description("Version")]
        Common_Property_Version,
        [Description("ClientModuleId")]
        Common_ClientModuleId,

        //Patient Search Properties
        [Description("Tab_Name")]
        PatientSearch_TabUsed_TabName,
        /// <summary>
        /// Members here are named after an event plus the property, e.g.
        /// PatientSearch_TabUsed_TabName for PatientSearch_TabUsed, while their descriptions keep
        /// only the short property name.
        /// </summary>
        [Description("Button_Clicked")]
        PatientSearch_MoreInfoNewFamilyButtons_ButtonClick,
        [Description("Parameter_Used")]
        PatientSearch_SearchParametersUsed_ParameterUsed,
        /// <summary>
        /// Each advanced-search field has its own member, and Home_Phone and Phone are separate
        /// keys.
        /// </summary>
        [Description("Last_Name")]
        PatientSearch_AdvancedSearchParametersUsed_LastName,
        [Description("First_Name")]
        PatientSearch_AdvancedSearchParametersUsed_FirstName,
        [Description("Preferred_Name")]
        PatientSearch_AdvancedSearchParametersUsed_PreferredName,
        [Description("Home_Phone")]
        PatientSearch_AdvancedSearchParametersUsed_HomePhone,
        [Description("Chart_Number")]
        PatientSearch_AdvancedSearchParametersUsed_ChartNumber,
        [Description("SSN")]
        PatientSearch_AdvancedSearchParametersUsed_SSN,
        [Description("Birthday")]
        PatientSearch_AdvancedSearchParametersUsed_Birthday,
        [Description("Phone")]
        PatientSearch_AdvancedSearchParametersUsed_Phone,
        [Description("Non_Patient")]
        PatientSearch_IncludeNonPatientInactive_NonPatient,
        [Description("Inactive")]
        PatientSearch_IncludeNonPatientInactive_Inactive,

        //Toolbar Properties 
        [Description("Tooltip")]
        ToolBarItem_ToolTip,

        //Passwords
        [Description("Password_Status")]
        Password_Status,
        /// <summary>
        /// From this group onward, the descriptions repeat the member names unchanged.
        /// </summary>
        [Description("Pelnero_UserID")]
        Pelnero_UserID,
        [Description("Email_Value")]
        Email_Value,
        [Description("Email_Uniqueness")]
        Email_Uniqueness,

        // Chat
        [Description("Chat_launch_option")]
        Chat_launch_option,

        //AutoUpdate Client Properties
        [Description("Date")]
        Date,
        [Description("Current_Version")]
        Current_Version,
        [Description("Target_Version")]
        Target_Version,
        [Description("Error_Message")]
        Error_Message,

        //AddIn's Properties
        [Description("PackageID")]
        PackageID,

        //CommonProperties
        [Description("Computer_Name")]
        Computer_Name

    #pragma warning restore 1591
    }
}
