/*
 * Runs a letter merge of template and data, optionally printing and adding journal entries, and
 * returns the merge's int result.
 */
using Rallato.Shared;

public class QueryLetterMergeWrap
{
    public int DoLetterMerge(string _template, string _data, bool sendToPrinter, bool bAddJournalEntries, string journalTitle)
    {
        return QueryLetterMerge.LetterMerge(_template, _data, sendToPrinter, bAddJournalEntries, journalTitle);
    }
}
