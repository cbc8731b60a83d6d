/*
 * Input and output shapes for the list report. The options carry the date range and the notes to
 * print, and each part is one printed row with every column already turned into text.
 */
namespace SignatureManager.Reports
{
    using System;
    using System.Collections.Generic;

    using SignatureManager.Entities;

    public class ListReportOptionsData
    {
        public DateTime? RangeStartDate { get; set; }

        public DateTime? RangeEndDate { get; set; }

        /// <summary>
        /// Must be non-null when the report is generated, because every entry is mapped into a row.
        /// </summary>
        public List<SignatureManagerListData> Notes { get; set; }
    }

    /// <summary>
    /// One report row. The dates and the status arrive as strings already formatted by ListReport,
    /// so the template does no formatting.
    /// </summary>
    public class ListReportPartData
    {
        public ListReportPartData(string appointmentDate, string noteDate, string patient, string provider, string status)
        {
            this.AppointmentDate = appointmentDate;
            this.NoteDate = noteDate;
            this.Patient = patient;
            this.Provider = provider;
            this.Status = status;
        }

        public ListReportPartData()
        {
        }

        public string AppointmentDate { get; set; }

        public string NoteDate { get; set; }

        public string Patient { get; set; }

        public string Provider { get; set; }

        public string Status { get; set; }
    }
}
