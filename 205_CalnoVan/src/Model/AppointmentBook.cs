using System.Runtime.InteropServices;

namespace CalnoVan.Model
{
    /// <summary>
    /// One appointment book view slot of <see cref="ApptBooks"/>: its row text ("03 - F3"), kept
    /// as the characters whose first two digits give the view number.
    /// </summary>
    public struct AppointmentBook
    {
        public char[] Id;

        /// <summary>
        /// An empty slot reads as an empty string.
        /// </summary>
        public string Row
        {
            get { return Id == null ? string.Empty : new string(Id); }
            set { Id = value == null ? null : value.ToCharArray(); }
        }
    }

    /// <summary>
    /// A grid row of the appointment book views page.
    /// </summary>
    public class AppointmentBookContainer
    {
        public AppointmentBook AppointmentBook { get; set; }

        public string AppointmentBookView
        {
            get { return AppointmentBook.Row; }
        }
    }
}
