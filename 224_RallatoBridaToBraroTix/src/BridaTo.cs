using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Rallato.BridaTo.BraroTix
{
    #region Public enums

    /// <summary>
    /// Members after an explicit value count on from it, so RxSignature is 35 and
    /// ElectricAttachment is 42. Inserting a member shifts every implicit value that follows it.
    /// </summary>
    public enum ENoteRecFlavor : byte
    {
        Undefined = 0,	//not specified
        Procedure,		//procedure related note
        Appointment,	//appointment - based note
        Patient,		//note related to a patient account
        ProcedureCode,	//note related to a procedure code entity
        InsurancePlan,	//note related to an insurance plan (carrier)
        Clinical,		//clinical note
        Dunning,		//dunning note
        Statement,		//statement note
        Recall,			//recall system note
        PaymentPlan,	//payment plan note
        InsuranceClaim, //insurance claim note
        Perio,			//perio note
        AutoChart,		//chart note
        Walkout,		//walkout note
        Resource,		//resource note
        Guarantor,		//guarantor note
        Rx = 34,		//Rx note
        RxSignature,	//Signature note attached to RX
        PatAlert = 38,	//Patient alert
        DCenterDocument = 41,//Document center document
        ElectricAttachment,
        WebUpdate = 46,
        TimeClockNote = 51
    }

    /// <summary>
    /// These are bit flags and can be combined. For example, email plus postcard is 1 | 8 = 9, and
    /// 0 means no reminders. The byte underlying type leaves room for only four more single-bit
    /// values.
    /// </summary>
    [Flags]
    public enum ESendAppointReminderType : byte
    {
        DoNotSendReminders = 0,
        EMailCorrespondence = 1,
        TextCorrespondence = 2,
        VoiceCorrespondence = 4,
        PostcardCorrespondence = 8
    }

    #endregion Public enums

    #region Public Interfaces
    /// <summary>
    /// The Guid fixes the COM identity of this interface. Changing it, or reordering the members,
    /// breaks clients that were built against it.
    /// </summary>
    [Guid("6ED830AD-F33C-4FAC-93E9-B69D4BA25FD4")]
    public interface IBraroTixClass
    {
        #region entrance functions
        // run web sync
        bool ShowWebSync(bool isAuto);
        // show patient imports
        bool ShowPatientImports();
        // get updates from Ident
        bool GetUpdates();
        // configure web sync system
        bool ShowWebSyncSettings();
        // configure communication systems
        bool ShowCommServices();
        //retrieves current patient treatment plan
        string GetTreatmentPlanData(Int64 patID, bool bEstimates, bool bNotes, bool bFriendly);
        //WebSync configuration wizard
        bool ShowWebSyncWizard();
        //patient questionnaire upload override
        bool ShowPatQuestUploadOverride();
        #endregion entrance functions

        #region WebSync user options
        void LogWebSyncData(string msg);
        void LogXML(string filepath, string xmlStr, int type);
        void LogSettings(string xmlStr);
        #endregion WebSync user options
    }
    #endregion Public Interfaces
}
