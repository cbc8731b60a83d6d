/*
 * Two plain property bags with no behavior: one holds metadata (version, export date, product name
 * and version), the other a single questionnaire form record whose content is kept as a string.
 */
using Rallato.Common.Tracker;
using Rallato.Shared.Legacy;

using System;
using System.Windows.Forms;

namespace QuestionnaireUtility
{
    public class QuestFormInfo
    {
        public string version { get; set; }
        public DateTime exportDate { get; set; }
        public string productName { get; set; }
        public string productVersion { get; set; }
    }

    public class QuestionnaireFormData
    {
        public string name { get; set; }
        public DateTime date { get; set; }
        public string type { get; set; }
        public string category { get; set; }
        public string formData { get; set; }
        /// <summary>
        /// Stored as a string rather than a bool, so callers must compare text values.
        /// </summary>
        public string active { get; set; }
        public int formID { get; set; }
    }
}
