/*
 * Each public method runs one letter. It joins the template folder with a fixed document name,
 * builds a CommentsLetter with that letter's string array and the preview and auto-print flags,
 * and processes it. Every call reads the formatted data again, so the arrays are rebuilt for each
 * letter. Each letter object is kept in its own field and replaced the next time the same letter
 * runs.
 */
namespace RptPerioLetters
{
  public class ReportRunner
  {
    private CommentsLetter m_insConsultantLetter;
    private CommentsLetter m_patFileLetter;
    private CommentsLetter m_patInitialLetter;
    private CommentsLetter m_patProgressLetter;
    private CommentsLetter m_patCompletionLetter;
    private CommentsLetter m_refDentistInitialLetter;
    private CommentsLetter m_refDentistProgressLetter;
    private CommentsLetter m_refDentistCompletionLetter;
    /// <summary>
    /// Supplies the paths, strings and flags. It is read again in each run method, not copied at
    /// construction.
    /// </summary>
    private IFormattedData m_formattedData;

    public ReportRunner(IFormattedData formattedData)
    {
      m_formattedData = formattedData;
    }

    public void RunInsuranceConsultant()
    {
      // Plain concatenation: if the folder is C:\Docs\, this gives C:\Docs\Inscon.doc. Without a
      // trailing separator, the file name runs straight onto the folder name.
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Inscon.doc";

      m_insConsultantLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.InsConsultantStrings,
        m_formattedData.PrintLettersAutomatically);

      // The true or false result of ProcessLetter is not used here. Exceptions from Word reach the
      // caller, which then skips the remaining letters.
      m_insConsultantLetter.ProcessLetter();
    }

    public void RunPatientFile()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Patfile.doc";

      m_patFileLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.PatFileStrings,
        m_formattedData.PrintLettersAutomatically);

      m_patFileLetter.ProcessLetter();
    }

    public void RunPatientInitial()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Patinit.doc";

      m_patInitialLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.PatInitialStrings,
        m_formattedData.PrintLettersAutomatically);

      m_patInitialLetter.ProcessLetter();
    }

    public void RunPatientProgress()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Patprog.doc";

      m_patProgressLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.PatProgressStrings,
        m_formattedData.PrintLettersAutomatically);

      m_patProgressLetter.ProcessLetter();
    }

    public void RunPatientCompletion()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Patcomp.doc";

      m_patCompletionLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.PatCompletionStrings,
        m_formattedData.PrintLettersAutomatically);

      m_patCompletionLetter.ProcessLetter();
    }

    public void RunReferringDentistInitial()
    {
      // The remaining run methods follow the same pattern; only the file name and the string array
      // differ.
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Refinit.doc";    
  
      m_refDentistInitialLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.RefDentistInitialStrings,
        m_formattedData.PrintLettersAutomatically);

      m_refDentistInitialLetter.ProcessLetter();
    }

    public void RunReferringDentistProgress()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Refprog.doc";

      m_refDentistProgressLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.RefDentistProgressStrings,
        m_formattedData.PrintLettersAutomatically);

      m_refDentistProgressLetter.ProcessLetter();
    }

    public void RunReferringDentistCompletion()
    {
      string wordDocumentNameAndPath = m_formattedData.PelneroDocumentPath + "Refcomp.doc";

      m_refDentistCompletionLetter = new CommentsLetter(
        wordDocumentNameAndPath,
        m_formattedData.PreviewReport,
        m_formattedData.RefDentistCompletionStrings,
        m_formattedData.PrintLettersAutomatically);

      m_refDentistCompletionLetter.ProcessLetter();
    }
    
  }

}
