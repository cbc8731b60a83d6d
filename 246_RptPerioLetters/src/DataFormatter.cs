/*
 * Turns the gathered perio letter data into one ordered string array per letter type, and also
 * exposes the template folder and the preview, auto-print and report-selection settings. The
 * letter filler assigns strings to a template's COMMENTS fields strictly by position, so the order
 * of entries in each array must match that template's field order. Every array getter reads the
 * current values from the wrapped data and builds a new array on each call, so nothing is cached
 * between reads. The flags and IsReportSelected pass straight through to the wrapped data.
 */
using System;
using Rallato.ReportBase;
using Rallato.Common.Reports.Perio;

namespace RptPerioLetters
{
  public class DataFormatter: IFormattedData
  {
    /// <summary>
    /// Source of every value. It is not null-checked here, so a null reference surfaces as an
    /// exception on the first property read.
    /// </summary>
    private IPerioLetters m_perioLettersData;
    /// <summary>
    /// Each array field keeps only the array most recently built by its getter. The getter returns
    /// that same instance, and the next read rebuilds it, so a caller that changes a returned array
    /// does not affect later reads.
    /// </summary>
    private System.String[] m_insConsultantStrings;
    private System.String[] m_patFileStrings;
    private System.String[] m_patInitialStrings;
    private System.String[] m_patProgressStrings;
    private System.String[] m_patCompletionStrings;
    private System.String[] m_refDentistInitialStrings;
    private System.String[] m_refDentistProgressStrings;
    private System.String[] m_refDentistCompletionStrings;

    public DataFormatter(IPerioLetters perioLettersData)
    {
      m_perioLettersData = perioLettersData;
    }

    #region IFormattedData Members

    /// <summary>
    /// Eighteen slots for the insurance consultant letter, in this order: patient name, the exam
    /// date turned into text by GetDateString, diagnosis and code, patient status, seven gingiva
    /// findings, two x-ray findings, three oral hygiene findings, and the provider name last.
    /// Adding or moving a slot shifts every later field in the template.
    /// </summary>
    public string[] InsConsultantStrings
    {
      get
      {
        m_insConsultantStrings = new System.String[18];

        m_insConsultantStrings[0] = m_perioLettersData.LetterPatientName;
        m_insConsultantStrings[1] = Rallato.ReportBase.Utilities.GetDateString(m_perioLettersData.ExamDate);
        m_insConsultantStrings[2] = m_perioLettersData.Diagnosis;
        m_insConsultantStrings[3] = m_perioLettersData.DiagnosticCode;
        m_insConsultantStrings[4] = m_perioLettersData.PatientStatus;
        m_insConsultantStrings[5] = m_perioLettersData.GingivaColor;
        m_insConsultantStrings[6] = m_perioLettersData.GingivaTexture;
        m_insConsultantStrings[7] = m_perioLettersData.GingivaMargins;
        m_insConsultantStrings[8] = m_perioLettersData.GingivaAttachment;
        m_insConsultantStrings[9] = m_perioLettersData.GingivaPapillae;
        m_insConsultantStrings[10] = m_perioLettersData.GingivaSulcus;
        m_insConsultantStrings[11] = m_perioLettersData.GingivaContour;
        m_insConsultantStrings[12] = m_perioLettersData.XrayBoneLoss;
        m_insConsultantStrings[13] = m_perioLettersData.XrayBoneDefects;
        m_insConsultantStrings[14] = m_perioLettersData.OralHygienePlaque;
        m_insConsultantStrings[15] = m_perioLettersData.OralHygieneCalculus;
        m_insConsultantStrings[16] = m_perioLettersData.OralHygieneStain;
        m_insConsultantStrings[17] = m_perioLettersData.LetterProviderName;

        return m_insConsultantStrings;
      }
    }
    /// <summary>
    /// Twenty-two slots for the patient file letter. Unlike the insurance array, the exam date
    /// comes first and the name second. It also adds perio status, suppuration, bleeding and the
    /// report notes, so plaque sits at index 17 here but at index 14 in the insurance array.
    /// </summary>
    public string[] PatFileStrings
    {
      get
      {
        m_patFileStrings = new System.String[22];

        m_patFileStrings[0] = Rallato.ReportBase.Utilities.GetDateString(m_perioLettersData.ExamDate);
        m_patFileStrings[1] = m_perioLettersData.LetterPatientName;
        m_patFileStrings[2] = m_perioLettersData.Diagnosis;
        m_patFileStrings[3] = m_perioLettersData.DiagnosticCode;
        m_patFileStrings[4] = m_perioLettersData.PatientStatus;
        m_patFileStrings[5] = m_perioLettersData.PerioStatus;
        m_patFileStrings[6] = m_perioLettersData.GingivaColor;
        m_patFileStrings[7] = m_perioLettersData.GingivaTexture;
        m_patFileStrings[8] = m_perioLettersData.GingivaMargins;
        m_patFileStrings[9] = m_perioLettersData.GingivaAttachment;
        m_patFileStrings[10] = m_perioLettersData.GingivaPapillae;
        m_patFileStrings[11] = m_perioLettersData.GingivaSulcus;
        m_patFileStrings[12] = m_perioLettersData.GingivaContour;
        m_patFileStrings[13] = m_perioLettersData.GingivaSuppuration;
        m_patFileStrings[14] = m_perioLettersData.GingivaBleeding;
        m_patFileStrings[15] = m_perioLettersData.XrayBoneLoss;
        m_patFileStrings[16] = m_perioLettersData.XrayBoneDefects;
        m_patFileStrings[17] = m_perioLettersData.OralHygienePlaque;
        m_patFileStrings[18] = m_perioLettersData.OralHygieneCalculus;
        m_patFileStrings[19] = m_perioLettersData.OralHygieneStain;
        m_patFileStrings[20] = m_perioLettersData.PatfileReportNotes;
        m_patFileStrings[21] = m_perioLettersData.LetterProviderName;

        return m_patFileStrings;
      }
    }
    /// <summary>
    /// Four slots: name, visit date, diagnosis and provider. The visit date is used as text
    /// already, whereas the exam date above goes through GetDateString.
    /// </summary>
    public string[] PatInitialStrings
    {
      get
      {
        m_patInitialStrings = new System.String[4];
        
        m_patInitialStrings[0] = m_perioLettersData.LetterPatientName;
        m_patInitialStrings[1] = m_perioLettersData.LetterVisitDate;
        m_patInitialStrings[2] = m_perioLettersData.Diagnosis;
        m_patInitialStrings[3] = m_perioLettersData.LetterProviderName;

        return m_patInitialStrings;
      }
    }
    /// <summary>
    /// Seven slots: name, visit date, patient condition, the three oral hygiene findings, and
    /// provider.
    /// </summary>
    public string[] PatProgressStrings
    {
      get
      {
        m_patProgressStrings = new System.String[7];
        
        m_patProgressStrings[0] = m_perioLettersData.LetterPatientName;
        m_patProgressStrings[1] = m_perioLettersData.LetterVisitDate;
        m_patProgressStrings[2] = m_perioLettersData.PatientCondition;
        m_patProgressStrings[3] = m_perioLettersData.OralHygienePlaque;
        m_patProgressStrings[4] = m_perioLettersData.OralHygieneCalculus;
        m_patProgressStrings[5] = m_perioLettersData.OralHygieneStain;
        m_patProgressStrings[6] = m_perioLettersData.LetterProviderName;

        return m_patProgressStrings;
      }
    }
    /// <summary>
    /// Only three slots: name, visit date and provider. A template with more COMMENTS fields keeps
    /// the extra fields unfilled.
    /// </summary>
    public string[] PatCompletionStrings
    {
      get
      {
        m_patCompletionStrings = new System.String[3];
        
        m_patCompletionStrings[0] = m_perioLettersData.LetterPatientName;
        m_patCompletionStrings[1] = m_perioLettersData.LetterVisitDate;
        m_patCompletionStrings[2] = m_perioLettersData.LetterProviderName;

        return m_patCompletionStrings;
      }
    }
    /// <summary>
    /// Sixteen slots: name, visit date, diagnosis, seven gingiva findings, two x-ray findings,
    /// three oral hygiene findings, and provider. The progress and completion referring-dentist
    /// arrays below hold the same values in the same order; only the template each is paired with
    /// differs.
    /// </summary>
    public string[] RefDentistInitialStrings
    {
      get
      {
        m_refDentistInitialStrings = new System.String[16];
        
        m_refDentistInitialStrings[0] = m_perioLettersData.LetterPatientName;
        m_refDentistInitialStrings[1] = m_perioLettersData.LetterVisitDate;
        m_refDentistInitialStrings[2] = m_perioLettersData.Diagnosis;
        m_refDentistInitialStrings[3] = m_perioLettersData.GingivaColor;
        m_refDentistInitialStrings[4] = m_perioLettersData.GingivaTexture;
        m_refDentistInitialStrings[5] = m_perioLettersData.GingivaMargins;
        m_refDentistInitialStrings[6] = m_perioLettersData.GingivaAttachment;
        m_refDentistInitialStrings[7] = m_perioLettersData.GingivaPapillae;
        m_refDentistInitialStrings[8] = m_perioLettersData.GingivaSulcus;
        m_refDentistInitialStrings[9] = m_perioLettersData.GingivaContour;
        m_refDentistInitialStrings[10] = m_perioLettersData.XrayBoneLoss;
        m_refDentistInitialStrings[11] = m_perioLettersData.XrayBoneDefects;
        m_refDentistInitialStrings[12] = m_perioLettersData.OralHygienePlaque;
        m_refDentistInitialStrings[13] = m_perioLettersData.OralHygieneCalculus;
        m_refDentistInitialStrings[14] = m_perioLettersData.OralHygieneStain;
        m_refDentistInitialStrings[15] = m_perioLettersData.LetterProviderName;

        return m_refDentistInitialStrings;
      }
    }
    public string[] RefDentistProgressStrings
    {
      get
      {
        m_refDentistProgressStrings = new System.String[16];
        
        m_refDentistProgressStrings[0] = m_perioLettersData.LetterPatientName;
        m_refDentistProgressStrings[1] = m_perioLettersData.LetterVisitDate;
        m_refDentistProgressStrings[2] = m_perioLettersData.Diagnosis;
        m_refDentistProgressStrings[3] = m_perioLettersData.GingivaColor;
        m_refDentistProgressStrings[4] = m_perioLettersData.GingivaTexture;
        m_refDentistProgressStrings[5] = m_perioLettersData.GingivaMargins;
        m_refDentistProgressStrings[6] = m_perioLettersData.GingivaAttachment;
        m_refDentistProgressStrings[7] = m_perioLettersData.GingivaPapillae;
        m_refDentistProgressStrings[8] = m_perioLettersData.GingivaSulcus;
        m_refDentistProgressStrings[9] = m_perioLettersData.GingivaContour;
        m_refDentistProgressStrings[10] = m_perioLettersData.XrayBoneLoss;
        m_refDentistProgressStrings[11] = m_perioLettersData.XrayBoneDefects;
        m_refDentistProgressStrings[12] = m_perioLettersData.OralHygienePlaque;
        m_refDentistProgressStrings[13] = m_perioLettersData.OralHygieneCalculus;
        m_refDentistProgressStrings[14] = m_perioLettersData.OralHygieneStain;
        m_refDentistProgressStrings[15] = m_perioLettersData.LetterProviderName;

        return m_refDentistProgressStrings;
      }
    }
    public string[] RefDentistCompletionStrings
    {
      get
      {
        m_refDentistCompletionStrings = new System.String[16];
        
        m_refDentistCompletionStrings[0] = m_perioLettersData.LetterPatientName;
        m_refDentistCompletionStrings[1] = m_perioLettersData.LetterVisitDate;
        m_refDentistCompletionStrings[2] = m_perioLettersData.Diagnosis;
        m_refDentistCompletionStrings[3] = m_perioLettersData.GingivaColor;
        m_refDentistCompletionStrings[4] = m_perioLettersData.GingivaTexture;
        m_refDentistCompletionStrings[5] = m_perioLettersData.GingivaMargins;
        m_refDentistCompletionStrings[6] = m_perioLettersData.GingivaAttachment;
        m_refDentistCompletionStrings[7] = m_perioLettersData.GingivaPapillae;
        m_refDentistCompletionStrings[8] = m_perioLettersData.GingivaSulcus;
        m_refDentistCompletionStrings[9] = m_perioLettersData.GingivaContour;
        m_refDentistCompletionStrings[10] = m_perioLettersData.XrayBoneLoss;
        m_refDentistCompletionStrings[11] = m_perioLettersData.XrayBoneDefects;
        m_refDentistCompletionStrings[12] = m_perioLettersData.OralHygienePlaque;
        m_refDentistCompletionStrings[13] = m_perioLettersData.OralHygieneCalculus;
        m_refDentistCompletionStrings[14] = m_perioLettersData.OralHygieneStain;
        m_refDentistCompletionStrings[15] = m_perioLettersData.LetterProviderName;

        return m_refDentistCompletionStrings;
      }
    }

    /// <summary>
    /// Folder holding the letter templates. The runner appends file names such as Inscon.doc
    /// directly, so this value must already end with a path separator.
    /// </summary>
    public string PelneroDocumentPath
    {
      get{ return Rallato.Shared.Nondb.RegFuncs.GetDocPath();}
    }

    public bool PreviewReport
    {
      // Read from the wrapped data on every call, like the auto-print flag below.
      get{ return m_perioLettersData.PreviewReport;}
    }

    public bool PrintLettersAutomatically
    {
      get { return m_perioLettersData.PrintAutomatically; }
    }

    /// <summary>
    /// Matching is done by the wrapped data; the caller passes fixed display names such as "Patient
    /// File".
    /// </summary>
    public bool IsReportSelected(string ReportName)
    {
      return m_perioLettersData.IsReportSelected(ReportName);
    }
    #endregion
  }
}
