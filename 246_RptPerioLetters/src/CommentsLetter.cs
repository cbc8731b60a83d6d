/*
 * Fills a Word letter template by position. Word is started and shown, a new document is made from
 * the template file, and each COMMENTS field, in the document's field order, takes the next string
 * from the array. With automatic printing on, the letter is printed, the code waits until Word
 * reports no background printing, and then Word closes without saving. Otherwise the filled
 * document stays open in the visible Word window.
 */
using System;
using System.Reflection;

using Word;
using Reflection = System.Reflection;
using WordApp = Word;

namespace RptPerioLetters
{
  public class CommentsLetter
  {
    private string m_wordDocumentName;
    private bool m_preview;
    private string[] m_commentStringArray;
    private bool m_printLettersAutomatically;

    public CommentsLetter(string wordDocumentNameAndPath, 
                        bool preview,
                        System.String[] commentStringArray,
                        bool printLettersAutomatically)
    {
      m_wordDocumentName = wordDocumentNameAndPath;
      m_preview = preview;
      m_commentStringArray = commentStringArray;
      m_printLettersAutomatically = printLettersAutomatically;
    }

    public Boolean ProcessLetter()
    {
      // These are the only inputs checked, and this is the only path that returns false; every
      // later path returns true, even when Documents.Add gives back no document.
      if( (m_wordDocumentName == null) || (m_commentStringArray == null) )
      {
        return false;
      }

      WordApp.ApplicationClass wordApp = new WordApp.ApplicationClass();
      WordApp.Document wordDocument = new WordApp.DocumentClass();

      Object oMissing = Reflection.Missing.Value;
      Object oFileName = m_wordDocumentName;
      Object backgroundPrint = false;

      wordApp.Visible = true;
      // The file is passed as the template argument of Documents.Add, so a new unsaved document
      // based on it is filled and the template file itself is not changed.
      wordDocument = wordApp.Documents.Add(
                                            ref oFileName,
                                            ref oMissing,
                                            ref oMissing,
                                            ref oMissing);

      if( (wordDocument != null) )
      {
        // i counts the COMMENTS fields that have received a string; other field types are skipped
        // without advancing it. With a 4-element array and 5 COMMENTS fields, the fifth is
        // selected but keeps its field.
        int i = 0;

        foreach (WordApp.Field field in wordDocument.Fields)
        {
          if( field.Type == WordApp.WdFieldType.wdFieldComments )
          {
            field.Select();
            if( i < m_commentStringArray.Length )
            {
              // A null entry still uses up its slot and puts empty text in place of the field, so
              // later strings stay aligned with later fields.
              if( m_commentStringArray[i] == null )
              {
                wordApp.Selection.TypeText("");
              }
              else
              {
                wordApp.Selection.TypeText(m_commentStringArray[i]);
              }
              i++;
            }
          }
        }
        if (m_printLettersAutomatically)
        {
          
            wordDocument.PrintOut(ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing,
                                    ref oMissing);

          // Quitting while a background print job is pending could cut the job off, so the status
          // is polled every 250 ms until it reaches zero.
          while (wordApp.Application.BackgroundPrintingStatus > 0)
          {
            System.Threading.Thread.Sleep(250);
          }

          // backgroundPrint holds false and is passed as Quit's save-changes argument, so the
          // filled copy is discarded.
          wordApp.Application.Quit(ref backgroundPrint, ref oMissing, ref oMissing);
        }
      }

      return true; 
    }

  }
}
