/*
 * Lists the display names of the .rx template files and finds which entry matches the saved form
 * name. A caller creates one helper, calls AddNamesToComboBoxStrings once, then reads
 * ComboBoxStrings.
 */
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace Rallato.Rx
{
    public class PrintSetupHelper
    {
        internal const string standardRx = "Standard";

        public List<string> ComboBoxStrings { get; private set; }
        public PrintSetupHelper()
        {
            this.ComboBoxStrings = new List<string>();
        }

        public int AddNamesToComboBoxStrings(string[] forms, string form)
        {
            bool standardRxFound = false;
            int index = -1;

            foreach (string formPath in forms)
            {
                string formName = Path.GetFileName(formPath);
                // Names of three characters or fewer are skipped. Longer ones lose their last
                // three characters, so "Custom.rx" becomes "Custom".
                if (formName.Length > 3)
                {
                    formName = formName.Substring(0, formName.Length - 3);
                    index = this.GetSelectedIndex(form, ref standardRxFound, ref index, formName);
                }
            }
            return index;
        }

        public int GetSelectedIndex(string form, ref bool standardRxFound, ref int selectedIndex, string formname)
        {
            CultureInfo en_US_Ci = new CultureInfo("en-US");
            int index = -1;
            // The first name that starts with "Standard", ignoring case, adds the fixed spelling
            // "Standard" exactly once, and selects it when the saved form is exactly "Standard".
            if (!standardRxFound && string.Compare(formname, 0, standardRx, 0, standardRx.Length, true, en_US_Ci) == 0)
            {
                standardRxFound = true;
                this.ComboBoxStrings.Add(standardRx);
                index = this.ComboBoxStrings.Count - 1;
                if (standardRx == form)
                {
                    selectedIndex = index;
                }
            }
            // The name itself is added unless it equals "Standard" in full, so "standard" is not
            // listed twice, while "StandardWide" lists both entries.
            if (!standardRxFound || (string.Compare(formname, standardRx, true, en_US_Ci) != 0))
            {
                this.ComboBoxStrings.Add(formname);
                index = this.ComboBoxStrings.Count - 1;
            }
            // Only the first exact, case-sensitive match sets the result. index is -1 when nothing
            // was added for this name.
            if ((selectedIndex == -1) && (formname == form))
            {
                selectedIndex = index;
            }
            return selectedIndex;
        }
     }
}
