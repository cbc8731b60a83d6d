/*
 * Holds the user's report choices and round-trips them through JSON, so they can be stored as the
 * report's settings bytes and rebuilt for generation.
 */
using System;
using Rallato.Common.Helpers;

namespace Rallato.Report.ProcCodeList
{
    public class ProcCodeListSettings
    {
        public DateTime ReportDate { get; set; } = DateTime.Now;
        public string FromCode { get; set; } = "ALL";
        public string ToCode { get; set; } = "ALL";
        public bool ListDiagnostic { get; set; }
        public bool ListAMA { get; set; }

        public ProcCodeListSettings()
        {
        }

        public ProcCodeListSettings(DateTime dt)
        {
            ReportDate = dt;
        }

        public string Serialize()
        {
            return JsonHelper.ToJson(this);
        }

        /// <summary>
        /// Returns a new instance parsed from the JSON; the instance it is called on is left
        /// unchanged.
        /// </summary>
        public ProcCodeListSettings Deserialize(string jsonText)
        {
            return JsonHelper.FromString<ProcCodeListSettings>(jsonText);
        }
    }
}
