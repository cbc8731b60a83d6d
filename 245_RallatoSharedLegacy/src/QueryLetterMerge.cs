// The letter merge of Quick Letters and the List Manager (041): it stands in for the word processor's
// mail merge, which is not here. Each «Field» or <<Field>> of the template takes the row's value.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Rallato.Shared
{
    public static class QueryLetterMerge
    {
        /// <summary>
        /// Merges the template with every row of the data file (tab-separated, its first line the
        /// column names) and writes the letters, one after another with a page break between them, to
        /// "<template>_merged<ext>" beside the data file; sendToPrinter prints that file. Returns the
        /// number of letters, -1 when the template or the data file can't be read. This stand-in makes
        /// no office journal entries (bAddJournalEntries, journalTitle).
        /// </summary>
        public static int LetterMerge(string template, string data, bool sendToPrinter, bool bAddJournalEntries, string journalTitle)
        {
            string templateText;
            string[] lines;
            try
            {
                templateText = File.ReadAllText(template, Encoding.Default);
                lines = File.ReadAllLines(data).Where(l => l.Length > 0).ToArray();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Letter merge: " + ex.Message);
                return -1;
            }
            if (lines.Length == 0)
                return 0;
            string[] names = lines[0].Split('\t');
            bool rtf = templateText.StartsWith(@"{\rtf", StringComparison.Ordinal);
            int end = templateText.LastIndexOf('}');
            string body = rtf && end > 0 ? templateText.Substring(1, end - 1) : templateText;
            var letters = new List<string>();
            foreach (string line in lines.Skip(1))
            {
                string[] values = line.Split('\t');
                string letter = body;
                for (int i = 0; i < names.Length; i++)
                {
                    string value = i < values.Length ? values[i] : string.Empty;
                    letter = letter.Replace("«" + names[i] + "»", value).Replace("<<" + names[i] + ">>", value);
                }
                letters.Add(letter);
            }
            string merged = rtf ? "{" + string.Join(@"\page ", letters) + "}" : string.Join("\f", letters);
            string output = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(data)) ?? string.Empty,
                Path.GetFileNameWithoutExtension(template) + "_merged" + Path.GetExtension(template));
            File.WriteAllBytes(output, Encoding.Default.GetBytes(merged));
            if (sendToPrinter)
            {
                try
                {
                    Process.Start(new ProcessStartInfo(output) { Verb = "print", UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Letter merge: the letters could not be printed [" + ex.Message + "]");
                }
            }
            return letters.Count;
        }
    }
}
