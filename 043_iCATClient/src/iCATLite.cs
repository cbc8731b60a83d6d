/*
 * Static helpers that Program.Main calls before any window exists. One reads the mode setting
 * through the native profile reader. The other scans the patient file for its first PatID element
 * and appends that element's text to the caller's buffer.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace iCATClient
{
    public class iCATLite
    {
        public iCATLite()
        {
        }

        [DllImport("Rallato32", EntryPoint = "RALLATO_GetPrivateProfileString", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_GetPrivateProfileString(
                                                                string      lpSection,
                                                                string      lpValueName,
                                                                string      lpDefault,
                                                                StringBuilder    lpReturnedString,
                                                                int         nSize,
                                                                string      lpGroupName
                                                               );

        /// <summary>
        /// True only when icatmode is exactly "workstation"; the empty default, and any other
        /// spelling or case, give false.
        /// </summary>
        public static bool IsThisAWorkstation()
        {
            StringBuilder buffer = new StringBuilder(15);
            RALLATO_GetPrivateProfileString("General", "icatmode", "", buffer, buffer.Capacity, "PELNERO");
            if (!buffer.ToString().Equals("workstation"))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static void LoadICATDataPatID(ref StringBuilder id)
        {
            string singleLine;
            string tag;
            int start;
            int end;
            StringBuilder buffer = new StringBuilder(255);

            // The PATH value is a plain prefix with nothing inserted, so it has to end in a path
            // separator for the file name to land inside that folder.
            RALLATO_GetPrivateProfileString("General", "PATH", "", buffer, buffer.Capacity, "PELNERO");
            buffer.Append(@"RallatoInfo\RallatoPatInfo.xml");

            FileInfo xmlInfo = new FileInfo(buffer.ToString());

            using (StreamReader sReader = xmlInfo.OpenText())
            {
                while ((singleLine = sReader.ReadLine()) != null)
                {
                    // A line with no tag is skipped.
                    start = singleLine.IndexOf('<');
                    end = singleLine.IndexOf('>') + 1;
                    if (start < 0 || end <= start)
                    {
                        continue;
                    }
                    tag = singleLine.Substring(start, end - start);
                    start = end;
                    // The value runs from just after the first '>' to the first "</". For
                    // "<PatID>123</PatID>" that is start 7 and end 10, giving "123".
                    end = singleLine.IndexOf("</");
                    try
                    {
                        switch(tag)
                        {
                            case "<PatID>":
                                if (end > start)
                                {
                                    id.Append(singleLine.Substring(start, end - start).ToCharArray());
                                }
                                else
                                {
                                    id.Append(("").ToCharArray());
                                }
                                // Returns at the first PatID line, so any later one is ignored. A
                                // file with no PatID leaves id empty, which Program.Main treats as
                                // no patient.
                                return;
                        }
                    }
                    catch(Exception e)
                    {
                        // An error on one line is shown and the scan moves on to the next line.
                        MessageBox.Show(e.Message + " - 5");
                    }
                }
            }
        }
    }
}
