using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep
{
    /// <summary>
    /// The appointment book's note for one day (admin.apptdaynote); empty when the day has none.
    /// </summary>
    public class AppointmentDayNote
    {
        public AppointmentDayNote() { }

        public AppointmentDayNote(DateTime day)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                AppointmentDayNote note = con.ExecuteSQLQuerySelect<AppointmentDayNote>(
                    "select notedate, notetext from admin.apptdaynote where notedate = ?",
                    new SPParamTuple("@noteDate", day.Date)).FirstOrDefault();
                NoteDate = day.Date;
                Notetext = note != null ? note.Notetext : string.Empty;
            }
        }

        [ColumnMapping("notedate")]
        public DateTime NoteDate { get; set; }

        [ColumnMapping("notetext")]
        public string Notetext { get; set; }
    }
}
