namespace Rallato.Questionnaire
{
    /// <summary>
    /// Whose responses the manager lists. The patient and provider values are the respondent types
    /// (EQFormRespondentTypes) that SelectQForm filters the forms by; the management view, 0, lists
    /// the forms of every type.
    /// </summary>
    public enum ERespondentState
    {
        ManageNewResponses = 0,
        ResponsesForPatient = 1,
        ResponsesForProvider = 2
    }

    /// <summary>Which responses the lists show (kept in the user's settings as QMVSTATE).</summary>
    public enum EViewState
    {
        All = 0,
        MostRecentOnly,
        Manage,
        Results
    }

    /// <summary>Whether QForm fills in a new response set or edits a saved one.</summary>
    public enum EQUsabilityMode
    {
        New = 0,
        Edit
    }

    /// <summary>The groups of the patient and provider lists, in the order they are shown.</summary>
    public enum EPatientGroupKeys
    {
        Expired = 0,
        Completed,
        NoResponses,
        SignedPatientForm
    }

    /// <summary>The entries of the management view's "since" list, by index.</summary>
    public enum ESinceDateCriteria
    {
        OneWeek = 0,
        TwoWeeks,
        ThreeWeeks,
        OneMonth,
        TwoMonths,
        ThreeMonths,
        Date
    }

    /// <summary>The "since" list's indices as kept in the user's settings (SINCEDATECMB).</summary>
    public enum EQDateOffsetIndices
    {
        ONE_WEEK = 0,
        TWO_WEEKS,
        THREE_WEEKS,
        ONE_MONTH,
        TWO_MONTHS,
        THREE_MONTHS,
        SPECIFIC_DATE
    }

    /// <summary>How NewPatientForm files a new patient: into the chosen guarantor's family, or as a family of its own.</summary>
    public enum ENewPatientType
    {
        NewPatient = 0,
        CreateNewFamily
    }
}
